using ZalreLin;
namespace SolleVel
{
    /// <summary>
    /// data is an array with one entry per order or gift record.
    /// </summary>
    public class S2C_CollectGoddsOrder_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public string id; // 商品id
            public string name; // 订单分享内容
            public string img; // 订单分享图
            public int seqno; // 期号
            public string sumCount; // 数量
            public string totalFee; // 总价
            public int state; // 订单状态 0：已支付 1：支付失败
            public int type; // 类型 0：订购 1：分赠
            /// <summary>
            /// from and target are "name|phone", so split on the pipe.
            /// </summary>
            public string from; // name|phone
            public string target; // name|phone
            /// <summary>
            /// Two time formats occur, so any parsing must accept both.
            /// </summary>
            public string createdAt; // 获得时间 yyyy-MM-dd HH mm ss， 或yyyy-MM-dd HH:mm:ss
        }
        public S2C_Data[] data;
    }

}
