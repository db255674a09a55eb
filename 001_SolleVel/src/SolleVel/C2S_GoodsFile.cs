/*
 * Asks the goods-file endpoint for the files of one collection item on one platform, and overrides
 * the send type to POST. The data record holds both values as strings, and the reply is an array
 * of file records.
 */
using System;
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_GoodsFile_Data : BaseC2SProtoData
    {
        public string id; // 藏品id;
        public string platform; // 平台：1：android，2：ios，3：windows，4：mac;
        
        public override string Method { get => "api/goods/file"; }
        /// <summary>
        /// Arguments go in as id, then platform. Platform is a string code such as "1", not a
        /// number.
        /// </summary>
        public C2S_GoodsFile_Data(string _id , string _platform) {
            id = _id ; // 藏品id
            platform = _platform ; // 平台：1：android，2：ios，3：windows，4：mac
        }
    }

    public class C2S_GoodsFile_Msg : GameProtoMsg<C2S_GoodsFile_Data,S2C_GoodsFile_Data>
    {
        public C2S_GoodsFile_Msg(C2S_GoodsFile_Data c2sData) : base(c2sData)
        {
        }
        public override WSNetSendType Type => WSNetSendType.Post;

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("id", SendData.id); // 藏品id
            reqDic.Add("platform", SendData.platform); // 平台：1：android，2：ios，3：windows，4：mac
            return reqDic;
        }
    }

}
