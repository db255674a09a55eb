/*
 * Builds the state query for a single NFT, sending only its nftid on top of the base parameters.
 * The reply carries the online and gift flags.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_CollectloadNftState_Msg : GameProtoMsg<C2S_CollectloadNftState_Data , S2C_CollectloadNftState_Data>
    {
        public C2S_CollectloadNftState_Msg(C2S_CollectloadNftState_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("nftid", SendData.nftid); // nft标记id
            return reqDic;
        }
    }

}
