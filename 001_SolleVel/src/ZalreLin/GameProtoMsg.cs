/*
 * Wraps one request/response pair: Send stores callbacks and passes the message to WSNetMgr, and
 * Complete takes an error string or a JSON body and routes it to those callbacks. GetRequestUri
 * joins Method and the GetHttpReqeust table into a query-string address, and subclasses may
 * override Type and GetRequestWWWForm to send a POST form.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

namespace ZalreLin
{
    public abstract class BaseProtoMsg
    {
        public abstract WSNetSendType Type { get; }

        public abstract string GetRequestUri();
        public abstract WWWForm GetRequestWWWForm();

        public abstract void Send();
        public abstract void Complete(string err, string jsonData);
    }

    //带返回值
    public class GameProtoMsg<C2S, S2C> : BaseProtoMsg where C2S : BaseC2SProtoData
        where S2C : BaseS2CProtoData //S2C 需要声明数据类型
    {
        public override WSNetSendType Type
        {
            get { return WSNetSendType.Get; }
        }

        public C2S SendData;
        public S2C ResponseData;

        private Action<S2C> _onComplete;

        private ErrCodeEventHandle _onErrCode;

        public GameProtoMsg(C2S c2sData)
        {
            SendData = c2sData;
        }

        public override string GetRequestUri()
        {
            Hashtable para = GetHttpReqeust();
            string head = "http://test.example/tcs/" + SendData.Method;
            string param = "";
            // Values are escaped but keys are not, and Hashtable order is unspecified; a null
            // value becomes an empty one, e.g. id null gives "?id=".
            foreach (var key in para.Keys)
            {
                string value = Uri.EscapeDataString(Convert.ToString(para[key]));
                if (String.IsNullOrEmpty(param))
                {
                    param = "?" + String.Format("{0}={1}", key, value);
                }
                else
                {
                    param += String.Format("&{0}={1}", key, value);
                }
            }

            return head + param;
        }


        public override WWWForm GetRequestWWWForm()
        {
            return null;
        }


        public virtual Hashtable GetHttpReqeust()
        {
            return new Hashtable();
        }

        /// <summary>
        /// Because these use +=, each extra Send adds callbacks, and all of them fire on every
        /// later Complete.
        /// </summary>
        public void Send(Action<S2C> complete, ErrCodeEventHandle errCode = null)
        {
            _onComplete += complete;
            _onErrCode += errCode;
            Send();
        }

        public override void Send()
        {
            SingletonMono<WSNetMgr>.Inst.Send(this);
        }

        public override void Complete(string err, string jsonData)
        {
            // On a transport error, the mapped text goes out with code "-1" and ResponseData keeps
            // its prior value.
            if (!String.IsNullOrEmpty(err))
            {
                string desc = WSNetErrCode.GetWSNetErrCode(err);
                _onErrCode?.Invoke("-1", desc);
            }
            else
            {
                // Malformed JSON throws here, and then no callback runs.
                ResponseData = JsonConvert.DeserializeObject<S2C>(jsonData);
                if (ResponseData != null)
                {
                    if (!ResponseData.success)
                    {
                        //如果不成功
                        //存在返回值 并且错误代码不为空 发回错误信息
                        _onErrCode?.Invoke(ResponseData.code, ResponseData.message);
                        ResponseData = null;
                    }
                }
            }

            // Always runs, so a null argument means failure or an empty reply.
            _onComplete?.Invoke(ResponseData);
        }
    }
}
