/*
 * Holds the collection list fetched by CollectComMsgLogic and loads collection images through
 * PageFileResMgr; OnRelease clears the list when AppDataMgr is disposed.
 */
using System;
using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// 藏品数据管理：用户持有的藏品列表，藏品和订单的图片
    /// </summary>
    public class CollectDataMgr : AppData
    {
        /// <summary>
        /// 藏品列表（api/collect/list），每项是一个商品和持有的份数
        /// </summary>
        public S2C_CollectList_Data.S2C_Data[] collectListData;

        public override void OnRelease()
        {
            // The list is null afterwards, so readers must expect no list until the next fetch.
            collectListData = null;
        }

        /// <summary>
        /// 取商品图片，本地有就读取，没有就下载到 pageres/商品id 下
        /// </summary>
        public void GetTargetImgData(string id, string url, Action<Texture2D> action)
        {
            Singleton<PageFileResMgr>.Inst.LoadLocalImgFile(id, url, action, true);
        }
    }
}
