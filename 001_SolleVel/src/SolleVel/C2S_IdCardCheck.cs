/*
 * Submits a real-name check. The data record holds the name, the ID card number and the openid,
 * and the message copies all three into the base table. The reply returns the user profile with
 * its real-name fields.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_IdCardCheck_Data : BaseC2SProtoData
    {
        public string name; // 姓名;
        public string idCard; // 身份证号;
        public string openid; // openid;
        public override string Method { get => "api/idCardCheck"; }
        /// <summary>
        /// The order is idCard, name, openid. All three are strings, so swapping the first two
        /// would compile without warning.
        /// </summary>
        public C2S_IdCardCheck_Data(string _idCard , string _name , string _openid) {
            idCard = _idCard ; // 身份证号
            name = _name ; // 姓名
            openid = _openid ; // openid
        }
    }

    public class C2S_IdCardCheck_Msg : GameProtoMsg<C2S_IdCardCheck_Data,S2C_IdCardCheck_Data>
    {
        public C2S_IdCardCheck_Msg(C2S_IdCardCheck_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("idCard", SendData.idCard); // 身份证号
            reqDic.Add("name", SendData.name); // 姓名
            reqDic.Add("openid", SendData.openid); // openid
            return reqDic;
        }
    }

}
