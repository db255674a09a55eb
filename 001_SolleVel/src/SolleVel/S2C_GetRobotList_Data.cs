/*
 * Response data for the robot model list: data.list holds one RobotData per model, identified only
 * by id.
 */
using ZalreLin;
namespace SolleVel
{
    /// <summary>
    /// 模型（机器人）列表
    /// </summary>
    public class S2C_GetRobotList_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public RobotData[] list;
        }

        public class RobotData
        {
            public string id; // 模型id
        }
        public S2C_Data data;
    }


}
