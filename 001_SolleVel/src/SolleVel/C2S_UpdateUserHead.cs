/*
 * Sends a new avatar for a user. The data record holds the openid and the image value, and the
 * message copies both into the base table under the same names. The reply returns the updated
 * profile.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_UpdateUserHead_Data : BaseC2SProtoData
    {
        public string openid; // openid;
        public string img; // 用户头像;
        public override string Method { get => "api/updateUserHead"; }
        /// <summary>
        /// The order is openid, then img.
        /// </summary>
        public C2S_UpdateUserHead_Data(string _openid , string _img) {
            openid = _openid ; // openid
            img = _img ; // 用户头像
        }
    }

    public class C2S_UpdateUserHead_Msg : GameProtoMsg<C2S_UpdateUserHead_Data,S2C_UpdateUserHead_Data>
    {
        public C2S_UpdateUserHead_Msg(C2S_UpdateUserHead_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("openid", SendData.openid); // openid
            reqDic.Add("img", SendData.img); // 用户头像
            return reqDic;
        }
    }

}
