/*
 * Sends the goods list and AR file requests and passes the replies on. Goods list replies are also
 * stored in the app's MallDataMgr before the caller sees them.
 */
using System;
using UnityEngine;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// NFT 发行中 和 交易平台的数据类型 
    /// </summary>
    public class MallComMsgLogic : Singleton<MallComMsgLogic>
    {
        /// <summary>
        /// 获取NFT 发行中 和 交易平台的商品列表
        /// </summary>
        /// <param name="succAction"></param>
        public void GetGoodsList(Action<S2C_GoodsList_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null,
        string pageNo="1", string pageSize = "10",string id="",string name="") {
            // The defaults fetch page 1 with 10 items; the arguments go to C2S_GoodsList_Data in
            // the order id, pageSize, pageNo, name.
            C2S_GoodsList_Msg msg = new C2S_GoodsList_Msg(new C2S_GoodsList_Data(id, pageSize, pageNo,name));
            msg.Send((data) => {
                if (data == null) return;
                if (!data.success) {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                S2C_GoodsList_Data.S2C_Data msgData = data.data;
                var appMgr = Singleton<AppDataMgr>.Inst;
                var goodsmgr = appMgr.mdMgr;
                // Stored first so that succAction finds the page in mdMgr, for example through
                // GetTargetDataById.
                goodsmgr.SetData(msgData);
                succAction?.Invoke(msgData);

            },errAction);
        }

        /// <summary>
        /// 获取拍卖中的ar图片
        /// </summary>
        /// <param name="succAction"></param>
        public void GetArGoodsFile(string id,GoodsPlatformEnum platform, Action<S2C_GoodsFile_Data.S2C_Data[]> succAction, ErrCodeEventHandle errAction = null) {
            //请求关联资源信息
            C2S_GoodsFile_Msg msg = new C2S_GoodsFile_Msg(new C2S_GoodsFile_Data(id, platform.GetEnumName()));
            // The platform is sent as its enum name; the reply array is passed on without being
            // stored.
            msg.Send((data) => {
                if (data == null) return;
                if (!data.success) {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                S2C_GoodsFile_Data.S2C_Data[] msgData = data.data;
                succAction?.Invoke(msgData);
            },errAction);
        }
    }
}
