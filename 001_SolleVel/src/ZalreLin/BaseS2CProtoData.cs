using UnityEngine;

namespace ZalreLin
{
    public abstract class BaseS2CProtoData
    {
        public bool success;

        public string code;

        public string message;
    }
}
