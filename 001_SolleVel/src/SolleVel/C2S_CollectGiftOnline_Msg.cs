/*
 * Builds the request that puts one NFT online. It takes the base parameter table and adds the
 * caller's openid, the nftid and a vcode, each read from SendData.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_CollectGiftOnline_Msg : GameProtoMsg<C2S_CollectGiftOnline_Data , S2C_CollectGiftOnline_Data>
    {
        public C2S_CollectGiftOnline_Msg(C2S_CollectGiftOnline_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("openid", SendData.openid); // 本人openid
            reqDic.Add("nftid", SendData.nftid); // NFTID
            reqDic.Add("vcode", SendData.vcode); // 验证码
            return reqDic;
        }
    }

}
