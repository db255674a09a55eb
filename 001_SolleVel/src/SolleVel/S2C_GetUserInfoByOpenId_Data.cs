/*
 * Profile returned for an openid. Because checkstate is a string, the unverified case can arrive
 * as null. GetUserInfo hands data to the user-data manager through SetUserInfo.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_GetUserInfoByOpenId_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public string phone; // 手机号
            public string openid; // openid
            public string wxopenid; // 微信openid
            public string uid; // 用户id
            public string name; // 昵称
            public string headpic; // 封面图
            public string checkstate; // 实名状态 null：未实名，1：已实名
            public string realname; // 真实姓名
            public string idcard; // 身份证
        }
        public S2C_Data data;
    }


}
