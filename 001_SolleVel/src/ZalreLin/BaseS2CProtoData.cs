using UnityEngine;

namespace ZalreLin
{
    public abstract class BaseS2CProtoData
    {
        public string returnCode;

        public string returnMsg;
    }
}
