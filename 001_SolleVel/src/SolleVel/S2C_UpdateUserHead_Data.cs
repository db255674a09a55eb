/*
 * Profile returned after an avatar update. UpdateUserHead passes it to the user-data manager,
 * whose callback supplies the Texture2D given to the success callback.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_UpdateUserHead_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public string phone; // 手机号
            public string openid; // openid
            public string wxopenid; // 微信openid
            public string uid; // 用户id
            public string name; // 昵称
            public string headpic; // 封面图
            public int checkstate; // 实名状态 null：未实名，1：已实名
            public string realname; // 真实姓名
            public string idcard; // 身份证
        }
        public S2C_Data data;
    }


}
