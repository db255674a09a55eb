/*
 * Requests the share data for one openid. The message adds that openid to the base table, and the
 * reply holds the share image, the text, the link and a list of users.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_ShareList_Data : BaseC2SProtoData
    {
        public string openid; // openid;
        public override string Method { get => "api/sharelist"; }
        public C2S_ShareList_Data(string _openid) {
            openid = _openid ; // openid
        }
    }

    public class C2S_ShareList_Msg : GameProtoMsg<C2S_ShareList_Data,S2C_ShareList_Data>
    {
        public C2S_ShareList_Msg(C2S_ShareList_Data c2sData) : base(c2sData)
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
