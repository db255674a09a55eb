using ZalreLin;
namespace SolleVel
{
    /// <summary>
    /// Collection list reply. Each entry pairs one goods item with the copies the user holds of it.
    /// </summary>
    public class S2C_CollectList_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public GoodsData goods; // 商品信息
            public GoodsOwerList[] list; // NFT收藏信息
        }
        public S2C_Data[] data;
    }

    public class GoodsData
    {
        public string id; // ID
        public string name; // 标题
        public string publisher; // 发售主体
        public string publisherinclud; // 发售方资质信息
        public string publisherimg; // 平台LOGO
        public string img; // 商品封面图
        public string video; // 商品视频
        public int sumCount; // 发行数量
        public string beginTime; // 开售时间
    }

    public class GoodsOwerList
    {
        public string seqno; // 期号
        /// <summary>
        /// The nftid is the goods skuno followed by a four-digit issue id.
        /// </summary>
        public string nftid; // NFTID=商品skuno+后四位的期号id
        public string childid; // 唯一id
        public string goodsid; // 商品id
        public string ddcid; // ddc商品id
        public string hash; // ddc插入返回的hash值
        public string createTime; // 插入时间
        /// <summary>
        /// onlineState runs 0 to 3 and giftState runs 0 to 2; 2 means already given away.
        /// </summary>
        public int onlineState; // 上线状态 0：未请求上线 1：上线中 2：已上线 3：上线失败
        public int giftState; // 赠送状态 0：尚未赠予状态 1：赠予中 2： 已被赠予
        public string giftMessage; // 赠予寄语
    }

}
