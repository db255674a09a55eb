/*
 * Home-page reply. Its data holds an array of banners, and each banner has a name, an image and a
 * link path.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_HomePage_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public BannerList[] bannerList;
        }

        public class BannerList
        {
            public string name; // 名称
            public string img; // 图片
            public string path; // 链接
        }
        public S2C_Data data;
    }


}
