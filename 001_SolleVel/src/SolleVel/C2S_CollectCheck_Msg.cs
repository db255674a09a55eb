/*
 * Builds the request for a collection check: the shared base parameter table plus one "type" value
 * read from SendData.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_CollectCheck_Msg : GameProtoMsg<C2S_CollectCheck_Data , S2C_CollectCheck_Data>
    {
        public C2S_CollectCheck_Msg(C2S_CollectCheck_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("type", SendData.type); // 礼物类型
            return reqDic;
        }
    }

}
