/*
 * Requests the home page data and passes it to the app's HomePageDataMgr. The success callback is
 * held back until that manager reports its banner images loaded.
 */
using System;
using UnityEngine;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// 滚动图的逻辑层
    /// </summary>
    public class HomePageMsgLogic : Singleton<HomePageMsgLogic>
    {
        /// <summary>
        /// 获取轮播图信息
        /// </summary>
        /// <param name="succAction"></param>
        /// <param name="errAction"></param>
        public void GetHomePageInfo(Action<S2C_HomePage_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null) {
            C2S_HomePage_Msg msg = new C2S_HomePage_Msg(new C2S_HomePage_Data());
            msg.Send((data)=> {
                // A null response ends silently; a response without data goes to errAction with
                // its code and message.
                if (data == null) return;
                if (data.data == null) {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                var appDataMgr = Singleton<AppDataMgr>.Inst;
                var hpMgr = appDataMgr.hpMgr;
                hpMgr.SetBannerData(data.data, () => {
                    succAction?.Invoke( data.data);
                });
            }, errAction);
        }
    }
}
