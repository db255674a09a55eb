/*
 * Reply listing an item's files. Each entry gives a name, a path, an md5 string and a size held as
 * a long.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_GoodsFile_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public string name; // 文件名
            public string path; // 路径
            public string md5; // md5值
            public long length; // 文件大小
        }
        public S2C_Data[] data;
    }


}
