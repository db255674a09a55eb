/*
 * Share reply with a QR image address, the share text, the link to open, and one entry per listed
 * user. Each entry holds a name, an avatar, a phone number, a registration time and an int
 * real-name state.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_ShareList_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public string shareImgUrl; // 分享二维码地址
            public string shareText; // 分享文案
            public string sharePath; // 分享链接背后的实际分享链接（可以存在微信浏览器，以便直接点击可以打开）
            public ShareInfo[] shareList;
        }

        public class ShareInfo
        {
            public string name; // 昵称
            public string headpic; // 用户图像
            public string phone; // 手机号
            public string createdAt; // 注册时间
            public int checkstate; // 实名状态 0或null未实名，1已实名
        }
        public S2C_Data data;
    }


}
