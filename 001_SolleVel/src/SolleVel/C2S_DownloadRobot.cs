/*
 * Describes the request for one model's file list: the data class names the api/robot/download
 * method and holds the model id, and the message adds that id to the base request table, expecting
 * an S2C_DownloadRobot_Data reply.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// 一个模型（机器人）的文件列表
    /// </summary>
    public class C2S_DownloadRobot_Data : BaseC2SProtoData
    {
        public string id; // 模型id
        public override string Method { get => "api/robot/download"; }
        public C2S_DownloadRobot_Data(string _id) {
            id = _id;
        }
    }

    public class C2S_DownloadRobot_Msg : GameProtoMsg<C2S_DownloadRobot_Data,S2C_DownloadRobot_Data>
    {
        public C2S_DownloadRobot_Msg(C2S_DownloadRobot_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("id", SendData.id); // 模型id
            return reqDic;
        }
    }

}
