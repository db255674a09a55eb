/*
 * Logs in with a phone number and a verification code, and also passes an openid. The message puts
 * all three into the base table, and the reply returns the user profile.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_Login_Data : BaseC2SProtoData
    {
        public string phone; // 手机号;
        public string vcode; // 验证码;
        public string openid; // openid;
        public override string Method { get => "api/login"; }
        /// <summary>
        /// Takes vcode first, then phone, then openid, which is not the field order. All three are
        /// strings, so the compiler will not catch a swap.
        /// </summary>
        public C2S_Login_Data(string _vcode , string _phone , string _openid) {
            vcode = _vcode ; // 验证码
            phone = _phone ; // 手机号
            openid = _openid ; // openid
        }
    }

    public class C2S_Login_Msg : GameProtoMsg<C2S_Login_Data,S2C_Login_Data>
    {
        public C2S_Login_Msg(C2S_Login_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("vcode", SendData.vcode); // 验证码
            reqDic.Add("phone", SendData.phone); // 手机号
            reqDic.Add("openid", SendData.openid); // openid
            return reqDic;
        }
    }

}
