/*
 * State of one NFT as the server returns it. The isonline and giftable values arrive as strings,
 * not as booleans.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_CollectloadNftState_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public string nftid; // nft标记id
            public string isonline; // 是否上线
            public string giftable;
            public string giftMessage; // 礼物寄语
        }
        public S2C_Data data;
    }

}
