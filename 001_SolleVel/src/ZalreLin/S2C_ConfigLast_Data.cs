/*
 * Requests the latest configuration for an id and receives one point record plus one configuration
 * record, reusing the nested types of the points and list responses.
 */
using System.Collections;
using UnityEngine;

namespace ZalreLin
{
    //获取最新配置
    public class C2S_ConfigLast_Data : BaseC2SProtoData
    {
        public override string Method
        {
            get { return API.ApiConfigLast; }
        }

        /// <summary>
        /// No constructor sets id, so assign it before sending; a null id is sent as an empty "id="
        /// parameter.
        /// </summary>
        public string id;
    }

    //获取最新配置
    public class C2S_ConfigLast_Msg : GameProtoMsg<C2S_ConfigLast_Data, S2C_ConfigLast_Data>
    {
        public C2S_ConfigLast_Msg(C2S_ConfigLast_Data c2sData) : base(c2sData)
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
    public class S2C_ConfigLast_Data : BaseS2CProtoData
    {
        public S2C_configList dataContent;

        public class S2C_configList
        {
            public S2C_ConfigPoints_Data.S2C_pointData point;
            public S2C_ConfigList_Data.S2C_configData config;
        }
    }
}
