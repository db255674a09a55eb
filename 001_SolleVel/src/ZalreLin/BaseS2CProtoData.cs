/*
 * Common response fields; GameProtoMsg.Complete checks success and reports code and message on
 * failure.
 */
using UnityEngine;

namespace ZalreLin
{
    public abstract class BaseS2CProtoData
    {
        public string returnCode;

        public string returnMsg;

        public bool success;

        public string code;

        public string message;
    }
}
