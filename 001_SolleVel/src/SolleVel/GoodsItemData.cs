/*
 * Hands one goods record and the store's selection callback to a pooled GoodsItem; the callback
 * gets a GoodsInfoData with the goods id and the state the item computed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace SolleVel
{
    public class GoodsItemData : IData
    {
        public S2C_GoodsList_Data.CurrentPageData itemData;
        public Action<GoodsInfoData> onSelectGoodsItem;
        public GoodsItemData(S2C_GoodsList_Data.CurrentPageData itemData, Action<GoodsInfoData> onSelectGoodsItem)
        {
            this.itemData = itemData;
            this.onSelectGoodsItem = onSelectGoodsItem;
        }
    }

}
