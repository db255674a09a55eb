/*
 * Builds the request for a user's collection list: the base parameter table with the openid added
 * under the key "openid".
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_CollectList_Msg : GameProtoMsg<C2S_CollectList_Data , S2C_CollectList_Data>
    {
        public C2S_CollectList_Msg(C2S_CollectList_Data c2sData) : base(c2sData)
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
