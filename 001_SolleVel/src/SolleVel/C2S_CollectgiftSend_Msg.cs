/*
 * Builds the gift-send request from SendData. It adds uid, the recipient's openid, the nftid and a
 * vcode to the base table, each under its own field name and each added once.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_CollectgiftSend_Msg : GameProtoMsg<C2S_CollectgiftSend_Data , S2C_CollectgiftSend_Data>
    {
        public C2S_CollectgiftSend_Msg(C2S_CollectgiftSend_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("uid", SendData.uid); // openid
            reqDic.Add("openid", SendData.openid); // 被送人openid
            reqDic.Add("nftid", SendData.nftid); // NFTID
            reqDic.Add("vcode", SendData.vcode); // 验证码
            return reqDic;
        }
    }

}
