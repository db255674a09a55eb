/*
 * Reply to the image-code request. Its data type declares no fields.
 */
using ZalreLin;
namespace SolleVel
{
    /// <summary>
    /// 获取图片验证码
    /// </summary>
    public class S2C_ImgCode_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {

        }
        public S2C_Data data;
    }


}
