/*
 * Pairs a request record that holds one openid with the message that sends it to the user-info
 * endpoint. The message copies that openid into the base parameter table under the same key.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_GetUserInfoByOpenId_Data : BaseC2SProtoData
    {
        public string openid; // openid;
        /// <summary>
        /// Endpoint path used for this request.
        /// </summary>
        public override string Method { get => "api/getUserInfoByOpenid"; }
        public C2S_GetUserInfoByOpenId_Data(string _openid) {
            openid = _openid ; // openid
        }
    }

    public class C2S_GetUserInfoByOpenId_Msg : GameProtoMsg<C2S_GetUserInfoByOpenId_Data,S2C_GetUserInfoByOpenId_Data>
    {
        public C2S_GetUserInfoByOpenId_Msg(C2S_GetUserInfoByOpenId_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("openid", SendData.openid); // openid
            return reqDic;
        }
    }

}
