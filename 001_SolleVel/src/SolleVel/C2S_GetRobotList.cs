/*
 * Describes the paged model-list request on api/robot/list: the data class holds page number and
 * page size as strings, and the message copies both into the base request table, expecting an
 * S2C_GetRobotList_Data reply.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// 模型（机器人）列表，分页
    /// </summary>
    public class C2S_GetRobotList_Data : BaseC2SProtoData
    {
        public string pageNo; // 页码
        public string pageSize; // 每页数量
        public override string Method { get => "api/robot/list"; }
        public C2S_GetRobotList_Data(string _pageNo, string _pageSize) {
            pageNo = _pageNo;
            pageSize = _pageSize;
        }
    }

    public class C2S_GetRobotList_Msg : GameProtoMsg<C2S_GetRobotList_Data,S2C_GetRobotList_Data>
    {
        public C2S_GetRobotList_Msg(C2S_GetRobotList_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            // Hashtable.Add throws if the base table already holds one of these keys.
            reqDic.Add("pageNo", SendData.pageNo); // 页码
            reqDic.Add("pageSize", SendData.pageSize); // 每页数量
            return reqDic;
        }
    }

}
