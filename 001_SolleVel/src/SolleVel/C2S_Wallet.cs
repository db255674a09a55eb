/*
 * Requests wallet data for one openid by adding that openid to the base table. The reply holds the
 * balances and two page addresses, which GetWalletData stores in the user-data manager.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_Wallet_Data : BaseC2SProtoData
    {
        public string openid; // openid;
        public override string Method { get => "api/wallet"; }
        public C2S_Wallet_Data(string _openid) {
            openid = _openid ; // openid
        }
    }

    public class C2S_Wallet_Msg : GameProtoMsg<C2S_Wallet_Data,S2C_Wallet_Data>
    {
        public C2S_Wallet_Msg(C2S_Wallet_Data c2sData) : base(c2sData)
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
