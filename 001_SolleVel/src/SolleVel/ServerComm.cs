/*
 * Singleton giving short access to the data managers held by AppDataMgr; each property reads
 * AppDataMgr.Inst on every call rather than caching it. GetUserInfo passes the stored openid of
 * the logged-in user to UserInfoComMsgLogic, along with the caller's success and optional error
 * callbacks, so login data must already be set.
 */
using BRIRETO.TencentCloud.Game.Server.Login;
using BRIRETO.TencentCloud.Game.Server.Mall;
using BRIRETO.TencentCloud.Game.Server.Personal;
using BRIRETO.TencentCloud.Game.Server.Collect;
using BRIRETO.TencentCloud.Game.Server.Home;
using ZalreLin;

namespace SolleVel
{
    public class ServerComm : Singleton<ServerComm>
    {
        #region ServerDataMgr
        public LoginDataMgr LoginDataMgr { get { return AppDataMgr.Inst.ldMgr; } }
        public MallDataMgr MallDataMgr { get { return AppDataMgr.Inst.mdMgr; } }
        public UserInfoDataMgr UserInfoDataMgr { get { return AppDataMgr.Inst.udMgr; } }
        public CollectDataMgr CollectDataMgr { get { return AppDataMgr.Inst.cdMgr; } }
        public HomePageDataMgr HomePageDataMgr { get { return AppDataMgr.Inst.hpMgr; } }
        #endregion


        //获取某赞客户信息
        public void GetUserInfo(System.Action<S2C_GetUserInfoByOpenId_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null)
        {
            string openId = LoginDataMgr.userLoginData.openid;
            UserInfoComMsgLogic.Inst.GetUserInfo(openId, succAction, errAction);

        }
    }
}
