/*
 * Fetches the wallet's mall and goods urls for the logged-in openid into YZMallInfo, then opens
 * them with Application.OpenURL.
 */
using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// 动态链接库链接地址
    /// 藏品库地址
    /// 藏品地址
    /// </summary>
    public class WebMallShow:Singleton<WebMallShow>
    {
        /// <summary>
        /// 拉取钱包动态链接库需要的信息
        /// </summary>
        public void PullWalletNeedData()
        {
            var currOpenId = AppDataMgr.Inst.ldMgr.userLoginData.openid;
            UserInfoComMsgLogic.Inst.GetWalletData(currOpenId, (data) => {
                YZMallInfo.mall_Url = data.mailUrl;
                YZMallInfo.goods_Url = data.goodsUrl;
            });
        }

        /// <summary>
        /// 打开商城地址
        /// </summary>
        public void OpenGoodsInWeb()
        {
            // Opens whatever YZMallInfo holds, so the reply to PullWalletNeedData must have
            // arrived first.
            Application.OpenURL(YZMallInfo.goods_Url);
        }
        public void OpenMallInWeb()
        {
            Application.OpenURL(YZMallInfo.mall_Url);
        }
    }
}
