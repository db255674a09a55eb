/*
 * Styles a goods sale-state badge: ChangeSaleState picks the text color and icon sprite set in the
 * inspector for the given GoodsState and writes the tip text, and RebuildLayout forces the badge's
 * layout to update.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SolleVel
{
    public class GoodsStateChanger : MonoBehaviour
    {
        public Color onSaleColor;
        public Color waitSaleColor;
        public Color saleOutColor;
        public Sprite onSaleSpr;
        public Sprite waitSaleSpr;
        public Sprite saleOutSpr;
        public Text text;
        public Image icon;
        public void ChangeSaleState(GoodsState goodsState, string tip)
        {
            switch (goodsState)
            {
                case GoodsState.OnSale:
                    text.color = onSaleColor;
                    icon.sprite = onSaleSpr;
                    break;
                case GoodsState.WaitSale:
                    text.color = waitSaleColor;
                    icon.sprite = waitSaleSpr;
                    break;
                case GoodsState.SaleOut:
                    text.color = saleOutColor;
                    icon.sprite = saleOutSpr;
                    break;
                // An unlisted state keeps the previous color and sprite, but the tip text below is
                // still replaced.
                default:
                    break;
            }
            text.text = tip;
        }
        /// <summary>
        /// Fetched on the first RebuildLayout call and reused after that.
        /// </summary>
        RectTransform rectTran;
        public void RebuildLayout()
        {
            if (rectTran == null)
            {
                rectTran = GetComponent<RectTransform>();
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTran);
        }
    }
}
