/*
 * Requests the resource catalogue with no parameters and receives themes, each holding its own
 * list of resources.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLin
{
    //获取资源列表
    public class C2S_ResList_Data : BaseC2SProtoData
    {
        public override string Method
        {
            get { return "resources/list"; }
        }
    }

    /// <summary>
    /// No overrides, so this is a GET to resources/list with an empty query string.
    /// </summary>
    public class C2S_ResList_Msg : GameProtoMsg<C2S_ResList_Data, S2C_ResList_Data>
    {
        public C2S_ResList_Msg(C2S_ResList_Data c2sData) : base(c2sData)
        {
        }
    }

    //响应
    public class S2C_ResList_Data : BaseS2CProtoData
    {
        /// <summary>
        /// Reach a resource through dataContent.themeList[i].resourcesList[j]; any level is null
        /// when the reply omits it, as Newtonsoft leaves missing members at their defaults.
        /// </summary>
        public S2C_resList dataContent;


        //THEMELIST: 主题列表
        public class S2C_resList
        {
            public List<S2C_themeData> themeList;
        }

        //Name: 类型名称
        //REMARK: 类型描述
        //Icon: 类型图标链接
        //Resourcelist: 该类型下的资源列表
        public class S2C_themeData
        {
            public string name;
            public string remark;
            public string icon;
            public List<S2C_resData> resourcesList;
        }

        //ID: 资源编号
        //Name: 展示的名称
        //REMARK: 资源描述
        //Type: 类型（视频：video 图片：image）
        //Classifier: 分类（通用：common，“分发/采购”：dispatch，“收银台/点位”:point,我的视频:myvideo）
        public class S2C_resData
        {
            public string id;
            public string name;
            public string remark;
            /// <summary>
            /// type and classifier are plain strings, so values outside those listed above pass
            /// through unchecked.
            /// </summary>
            public string type;
            public string classifier;
        }
    }
}
