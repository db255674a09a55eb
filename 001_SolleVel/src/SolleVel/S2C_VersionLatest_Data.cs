/*
 * Version reply holding two records of the same shape: the latest version and the required one.
 * The necessary flag is a string, while type and status are ints, and type uses the same platform
 * codes as the request.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_VersionLatest_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public S2C_VerData lastVersion;
            public S2C_VerData necessaryVersion;
        }

        public class S2C_VerData
        {
            public string id;
            public string necessary; // "必要更新：1，非必要：0", 
            public int type; // "客户端平台 1:webGL 2:安卓APK 3:IOS 4:安卓AAB", 
            public string remarks; // "备注", 
            public int status; // "状态1：有效 0：无效", 
            public string path; // "下载地址", 
            public string createdBy; // "创建人", 
            public string createdAt; // "创建时间", 
            public string updatedBy; // "修改人", 
            public string updatedAt; // "修改时间"
        }
        public S2C_Data data;
    }


}
