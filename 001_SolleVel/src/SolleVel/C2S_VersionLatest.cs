/*
 * Asks for the latest client version for one platform and sends it as a POST. The platform type is
 * an int, so it goes into the table boxed as a number, not as a string like most other parameters
 * here.
 */
using System;
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_VersionLatest_Data : BaseC2SProtoData
    {
        public int type; // 客户端平台 1:webGL 2:安卓APK 3:IOS 4:安卓AAB;
        public override string Method { get => "api/version/latest"; }
        /// <summary>
        /// Pass one of the platform codes listed on the field.
        /// </summary>
        public C2S_VersionLatest_Data(int _type) {
            type = _type ; // 客户端平台 1:webGL 2:安卓APK 3:IOS 4:安卓AAB
        }
    }

    public class C2S_VersionLatest_Msg : GameProtoMsg<C2S_VersionLatest_Data,S2C_VersionLatest_Data>
    {
        public C2S_VersionLatest_Msg(C2S_VersionLatest_Data c2sData) : base(c2sData)
        {

        }
        public override WSNetSendType Type => WSNetSendType.Post;

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            reqDic.Add("type", SendData.type); // 客户端平台 1:webGL 2:安卓APK 3:IOS 4:安卓AAB
            return reqDic;
        }
    }

}
