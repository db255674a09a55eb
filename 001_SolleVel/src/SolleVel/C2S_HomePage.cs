/*
 * Fetches home-page content. The data record carries only the endpoint path, and the message sends
 * the base parameter table unchanged, so the banner reply depends on no client input.
 */
using System.Collections;
using ZalreLin;

namespace SolleVel
{
    public class C2S_HomePage_Data : BaseC2SProtoData
    {
        public override string Method { get => "api/homepage"; }
        public C2S_HomePage_Data() {
        }
    }

    public class C2S_HomePage_Msg : GameProtoMsg<C2S_HomePage_Data,S2C_HomePage_Data>
    {
        public C2S_HomePage_Msg(C2S_HomePage_Data c2sData) : base(c2sData)
        {

        }

        public override Hashtable GetHttpReqeust()
        {
            Hashtable reqDic = base.GetHttpReqeust();
            return reqDic;
        }
    }

}
