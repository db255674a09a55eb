/*
 * Requests the configuration list for an id as a GET with id in the query string, and receives
 * dataContent.configList entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLin
{
    //获取配置列表
    public class C2S_ConfigList_Data : BaseC2SProtoData
    {
        public override string Method
        {
            get { return API.ApiConfigList; }
        }

        public string id;
    }

    //获取配置列表
    public class C2S_ConfigList_Msg : GameProtoMsg<C2S_ConfigList_Data, S2C_ConfigList_Data>
    {
        public C2S_ConfigList_Msg(C2S_ConfigList_Data c2sData) : base(c2sData)
        {
        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable hashtable = base.GetHttpReqeust();
            hashtable.Add("id", SendData.id);
            return hashtable;
        }
    }

    //响应
    public class S2C_ConfigList_Data : BaseS2CProtoData
    {
        public S2C_configList dataContent;


        public class S2C_configList
        {
            /// <summary>
            /// Stays null when the reply omits configList, since Newtonsoft leaves missing members
            /// at their defaults.
            /// </summary>
            public List<S2C_configData> configList;
        }


        /// <summary>
        /// Newtonsoft fills these fields by JSON property name, so renaming one stops it being
        /// read; length arrives as text and needs parsing before arithmetic.
        /// </summary>
        public class S2C_configData
        {
            public string updatedAt;
            public string username;
            public string url;
            public string md5;
            public string length;
        }
    }
}
