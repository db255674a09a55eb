/*
 * Asks for the newest version of a given integer type and receives lastVersion and
 * necessaryVersion records.
 */
using System.Collections;
using UnityEngine;

namespace ZalreLin
{
    //版本列表
    public class C2S_VersionLatest_Data : BaseC2SProtoData
    {
        public override string Method
        {
            get { return "version/latest"; }
        }

        public int type;

        public C2S_VersionLatest_Data(int _type)
        {
            type = _type;
        }
    }

    public class C2S_VersionLatest_Msg : GameProtoMsg<C2S_VersionLatest_Data, S2C_VersionLatest_Data>
    {
        public C2S_VersionLatest_Msg(C2S_VersionLatest_Data c2sData) : base(c2sData)
        {
        }

        /// <summary>
        /// 消息的所属性。默认是Type.Get.
        /// </summary>
        public override WSNetSendType Type
        {
            // Switches to POST but keeps the base null form, so type is still sent in the query
            // string built by GetRequestUri.
            get { return WSNetSendType.Post; }
        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable hashtable = base.GetHttpReqeust();
            // The int is boxed into the table and written as decimal text; type 2 gives type=2.
            hashtable.Add("type", SendData.type);
            return hashtable;
        }
    }

    //响应
    public class S2C_VersionLatest_Data : BaseS2CProtoData
    {
        public S2C_Data dataContent;

        public class S2C_Data
        {
            public S2C_VerData lastVersion;
            public S2C_VerData necessaryVersion;
        }

        public class S2C_VerData
        {
            public string id;
            public string necessary;
            /// <summary>
            /// type and status are ints, so a non-numeric JSON value makes deserialization in
            /// Complete throw.
            /// </summary>
            public int type;
            public string remarks;
            public int status;
            public string path;
            public string createdBy;
            public string createdAt;
            public string version;
        }
    }
}
