/*
 * Response data that lists one robot model's files, each given as a download path with its MD5.
 */
using ZalreLin;
namespace SolleVel
{
    /// <summary>
    /// 一个模型（机器人）的文件列表，也是本地模型表的一项
    /// </summary>
    public class S2C_DownloadRobot_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public string path; // 下载地址
            public string md5; // 文件md5
        }
        public S2C_Data[] data;
    }


}
