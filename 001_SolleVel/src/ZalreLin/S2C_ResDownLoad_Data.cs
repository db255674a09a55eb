/*
 * Asks for the resource packages of an id on a given platform and receives a list of file records
 * with name, checksum, size, URL and storage path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLin
{
    //下载资源包
    public class C2S_ResDownLoad_Data : BaseC2SProtoData
    {
        public override string Method
        {
            get { return "resources/download"; }
        }

        public string id;
        public string platform;

        public C2S_ResDownLoad_Data(string _id, string _platform)
        {
            id = _id;
            platform = _platform;
        }
    }

    //获取资源包
    public class C2S_ResDownLoad_Msg : GameProtoMsg<C2S_ResDownLoad_Data, S2C_ResDownload_Data>
    {
        public C2S_ResDownLoad_Msg(C2S_ResDownLoad_Data c2sData) : base(c2sData)
        {
        }

        /// <summary>
        /// Both values go into the query string; e.g. id "7" and platform "Android" yield
        /// resources/download?id=7&amp;platform=Android, in either parameter order.
        /// </summary>
        public override Hashtable GetHttpReqeust()
        {
            Hashtable hashtable = base.GetHttpReqeust();
            hashtable.Add("id", SendData.id);
            hashtable.Add("platform", SendData.platform);
            return hashtable;
        }
    }

    //响应
    public class S2C_ResDownload_Data : BaseS2CProtoData
    {
        public S2C_resDataList dataContent;

        public class S2C_resDataList
        {
            /// <summary>
            /// Null when the reply omits fileList.
            /// </summary>
            public List<S2C_resData> fileList;
        }

        //MD5: MD5 值
        //Length: 资源包大小（字节）
        //URL: 资源包的链接地址
        //Name: 资源包的文件名
        //Path: 资源包的存储路径
        public class S2C_resData
        {
            public string name;
            public string md5;
            /// <summary>
            /// Size arrives as a string, so parse it before doing arithmetic with it.
            /// </summary>
            public string length;
            public string url;
            public string path;
        }
    }
}
