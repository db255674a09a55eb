/*
 * Wraps the collection requests so that pages get either typed result data or an error code and
 * message. Each method builds its C2S message and sends it. In the reply callback, a null reply is
 * dropped silently, an unsuccessful reply goes to errAction, and otherwise data.data goes to
 * succAction. errAction is also passed to Send itself. Only the collection list is kept locally:
 * it is written into AppDataMgr's cdMgr before the success callback runs.
 */
using System;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// 藏品的逻辑层
    /// </summary>
    public class CollectComMsgLogic : Singleton<CollectComMsgLogic>
    {
        /// <summary>
        /// 获取用户持有的藏品列表，存入 cdMgr.collectListData 后回调
        /// </summary>
        public void GetCollectList(string openid, Action<S2C_CollectList_Data.S2C_Data[]> succAction, ErrCodeEventHandle errAction = null)
        {
            C2S_CollectList_Msg msg = new C2S_CollectList_Msg(new C2S_CollectList_Data(openid));
            msg.Send((data) => {
                // A null reply reaches neither callback, so a caller waiting on one of them gets
                // no answer.
                if (data == null) return;
                if (!data.success) {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                // Because the list is stored before the callback runs, a success handler can
                // already read it from cdMgr.
                Singleton<AppDataMgr>.Inst.cdMgr.collectListData = data.data;
                succAction?.Invoke(data.data);
            }, errAction);
        }

        /// <summary>
        /// 转赠藏品
        /// </summary>
        /// <param name="nftid">藏品的 NFTID</param>
        /// <param name="openid">本人 openid</param>
        /// <param name="uid">接收人 UID</param>
        /// <param name="vcode">验证码</param>
        public void CollectGiftSend(string nftid, string openid, string uid, string vcode, Action<S2C_CollectgiftSend_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null)
        {
            // The data constructor takes uid, openid, nftid, vcode, an order that differs from
            // this method's parameters.
            C2S_CollectgiftSend_Msg msg = new C2S_CollectgiftSend_Msg(new C2S_CollectgiftSend_Data(uid, openid, nftid, vcode));
            msg.Send((data) => {
                if (data == null) return;
                if (!data.success) {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                succAction?.Invoke(data.data);
            }, errAction);
        }

        /// <summary>
        /// 藏品上链
        /// </summary>
        /// <param name="nftid">藏品的 NFTID</param>
        /// <param name="openid">本人 openid</param>
        /// <param name="vcode">验证码</param>
        public void CollectGiftOnline(string nftid, string openid, string vcode, Action<S2C_CollectGiftOnline_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null)
        {
            // Replies are handled as in the other calls, and nothing is stored locally.
            C2S_CollectGiftOnline_Msg msg = new C2S_CollectGiftOnline_Msg(new C2S_CollectGiftOnline_Data(openid, nftid, vcode));
            msg.Send((data) => {
                if (data == null) return;
                if (!data.success) {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                succAction?.Invoke(data.data);
            }, errAction);
        }

        /// <summary>
        /// 获取订单列表，type 为 OrderEnum 的值：0 上链（订购） 1 转赠（分赠）
        /// </summary>
        public void GetCollectGoodsOrder(string openid, OrderEnum orderType, Action<S2C_CollectGoddsOrder_Data.S2C_Data[]> succAction, ErrCodeEventHandle errAction = null)
        {
            // The enum's numeric value becomes the request's type text: GiftSend gives "1" and
            // Online gives "0".
            string type = ((int)orderType).ToString();
            C2S_CollectGoddsOrder_Msg msg = new C2S_CollectGoddsOrder_Msg(new C2S_CollectGoddsOrder_Data(openid, type));
            msg.Send((data) => {
                if (data == null) return;
                if (!data.success) {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                succAction?.Invoke(data.data);
            }, errAction);
        }
    }
}
