/*
 * Verification-code reply holding the phone number and the code issued for it.
 */
using ZalreLin;
namespace SolleVel
{
    public class S2C_Vcode_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public string phone; // 手机号
            public string code; // 验证码
        }
        public S2C_Data data;
    }


}
