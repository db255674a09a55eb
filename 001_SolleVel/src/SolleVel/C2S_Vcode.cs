/*
 * Requests a verification code for a phone number, sending the phone and a rancode value on top of
 * the base parameters. The reply echoes the phone together with a code.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_Vcode_Data : BaseC2SProtoData
    {
        public string phone; // 手机号;
        public string rancode; // 随机数;
        public override string Method { get => "api/vcode"; }
        /// <summary>
        /// The order is phone, then rancode, and both are strings.
        /// </summary>
        public C2S_Vcode_Data(string _phone , string _rancode) {
            phone = _phone ; // 手机号
            rancode = _rancode ; // 随机数
        }
    }

    public class C2S_Vcode_Msg : GameProtoMsg<C2S_Vcode_Data,S2C_Vcode_Data>
    {
        public C2S_Vcode_Msg(C2S_Vcode_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("phone", SendData.phone); // 手机号
            reqDic.Add("rancode", SendData.rancode); // 随机数
            return reqDic;
        }
    }

}
