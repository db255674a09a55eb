/*
 * Requests an image verification code. Neither the data record nor the message adds any parameter,
 * so only the base table is sent, and the reply declares no fields to read.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// 获取图片验证码
    /// </summary>
    public class C2S_ImgCode_Data : BaseC2SProtoData
    {
        public override string Method { get => "api/imgcode"; }
        public C2S_ImgCode_Data() {
        }
    }

    public class C2S_ImgCode_Msg : GameProtoMsg<C2S_ImgCode_Data,S2C_ImgCode_Data>
    {
        public C2S_ImgCode_Msg(C2S_ImgCode_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            return reqDic;
        }
    }

}
