/*
 * Requests one page of the goods list, which can be narrowed by item id or by name, and sends it
 * as a POST. The data record holds all four values as strings, and the message copies each one
 * into the base table under its own name.
 */
using System;
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_GoodsList_Data : BaseC2SProtoData
    {
        public string pageNo; // 页码;
        public string pageSize; // 展示数量;
        public string id; // 藏品id;
        public string name; // 藏品名称;
        public override string Method { get => "api/goods/list"; }
        /// <summary>
        /// The argument order is id, pageSize, pageNo, name, which differs from the field order.
        /// Swapping pageSize and pageNo still compiles because both are strings.
        /// </summary>
        public C2S_GoodsList_Data(string _id , string _pageSize , string _pageNo , string _name) {
            id = _id ; // 藏品id
            pageSize = _pageSize ; // 展示数量
            pageNo = _pageNo ; // 页码
            name = _name ; // 藏品名称
        }
    }

    public class C2S_GoodsList_Msg : GameProtoMsg<C2S_GoodsList_Data,S2C_GoodsList_Data>
    {
        public C2S_GoodsList_Msg(C2S_GoodsList_Data c2sData) : base(c2sData)
        {
        }
        public override WSNetSendType Type => WSNetSendType.Post;

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("id", SendData.id); // 藏品id
            reqDic.Add("pageSize", SendData.pageSize); // 展示数量
            reqDic.Add("pageNo", SendData.pageNo); // 页码
            reqDic.Add("name", SendData.name); // 藏品名称
            return reqDic;
        }
    }

}
