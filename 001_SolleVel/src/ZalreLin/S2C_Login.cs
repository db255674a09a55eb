/*
 * Logs in with a username and password and receives the user's record in dataContent.
 */
using System.Collections;
using UnityEngine;

namespace ZalreLin
{
    //登陆
    public class C2S_Login_Data : BaseC2SProtoData
    {
        public override string Method
        {
            get { return "api/login"; }
        }

        public string username;
        public string password;

        public C2S_Login_Data(string _username, string _password)
        {
            username = _username;
            password = _password;
        }
    }

    public class C2S_Login_Msg : GameProtoMsg<C2S_Login_Data, S2C_Login_Data>
    {
        public C2S_Login_Msg(C2S_Login_Data c2sData) : base(c2sData)
        {
        }

        /// <summary>
        /// Type stays Get and no form is built, so both values travel in the query string, escaped
        /// by GetRequestUri; e.g. password "p&amp;q" becomes password=p%26q.
        /// </summary>
        public override Hashtable GetHttpReqeust()
        {
            Hashtable hashtable = base.GetHttpReqeust();
            hashtable.Add("username", SendData.username);
            hashtable.Add("password", SendData.password);
            return hashtable;
        }
    }

    //响应
    public class S2C_Login_Data : BaseS2CProtoData
    {
        public S2C_userData dataContent;

        public class S2C_userData
        {
            public string userId;
            public string nickname;
            public string headimg;
            /// <summary>
            /// isonline is text, not a bool, so compare it as a string.
            /// </summary>
            public string isonline;
        }
    }
}
