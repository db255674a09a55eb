/*
 * Logs out by sending the topopenid to the logout endpoint. Nothing else is added to the base
 * table, and the reply's data type declares no fields.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_Logout_Data : BaseC2SProtoData
    {
        public string topopenid; // 取消绑定关系的openid;
        public override string Method { get => "api/logout"; }
        public C2S_Logout_Data(string _topopenid) {
            topopenid = _topopenid ; // 取消绑定关系的openid
        }
    }

    public class C2S_Logout_Msg : GameProtoMsg<C2S_Logout_Data,S2C_Logout_Data>
    {
        public C2S_Logout_Msg(C2S_Logout_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("topopenid", SendData.topopenid); // 取消绑定关系的openid
            return reqDic;
        }
    }

}
