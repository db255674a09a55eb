/*
 * Builds the order-history request by adding the openid and a type filter to the base table. The
 * type value chooses between the two kinds of record noted beside it.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_CollectGoddsOrder_Msg : GameProtoMsg<C2S_CollectGoddsOrder_Data , S2C_CollectGoddsOrder_Data>
    {
        public C2S_CollectGoddsOrder_Msg(C2S_CollectGoddsOrder_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("openid", SendData.openid); // openid
            reqDic.Add("type", SendData.type); // 类型 0:订购 1:分赠
            return reqDic;
        }
    }

}
