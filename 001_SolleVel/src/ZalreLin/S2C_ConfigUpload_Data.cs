/*
 * Reply to config/upLoad: configList sits directly on the reply rather than inside a dataContent
 * object.
 */
using System.Collections.Generic;

namespace ZalreLin
{
    //响应
    public class S2C_ConfigUpload_Data : BaseS2CProtoData
    {
        public List<S2C_configData> configList;

        public class S2C_configData
        {
            public string updateAt;
            public string username;
            public string url;
            public string md5;
            public string length;
        }
    }
}
