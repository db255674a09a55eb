/*
 * Carries a goods id and the sale state chosen by the list item, so the detail page shows that
 * state instead of working it out again.
 */
using UnityEngine;

namespace SolleVel
{
    public class GoodsInfoData:IData
    {
        public string goodsItemId;
        public GoodsState goodsState;
        public GoodsInfoData(string goodsItemId,GoodsState goodsState)
        {
            this.goodsItemId = goodsItemId;
            this.goodsState = goodsState;
        }
    }
    
}
