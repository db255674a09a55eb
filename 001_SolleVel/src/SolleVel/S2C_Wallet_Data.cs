/*
 * Wallet reply with the balance and the online holdings value as strings, plus two page addresses.
 * GetWalletData stores it with SetWalletData.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_Wallet_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public string openid; // openid
            public string uid; // uid
            public string amountAvailable; // 可用余额
            public string onlineFee; // 线上藏品价值
            public string mailUrl; // 打开i智地址
            public string goodsUrl; // 广宣页地址
        }
        public S2C_Data data;
    }


}
