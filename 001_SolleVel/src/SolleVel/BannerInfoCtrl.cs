/*
 * Shows a banner's article as a vertical scroll of images. OnInit builds a LongImgItem pool under
 * the view's Content and wires the return button to Close. OnOpen spawns one item per image in the
 * BannerInfoData and hides the menu UI, and it expects uiData to be a BannerInfoData. OnClose
 * recycles every item and reopens the menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class BannerInfoCtrl : BaseUICtrl
    {
        BannerInfoView view;
        ObjPoolMono<LongImgItem> pool;
        ScrollRect scrollRect;
        protected override void OnInit(IData uiData = null)
        {
            view = View as BannerInfoView;
            pool = new ObjPoolMono<LongImgItem>(view.BannerInfoImgTemplate, view.Content.transform);
            scrollRect = GetComponent<ScrollRect>();
            view.ReturnBtn.onClick.AddListener(Close);
            base.OnInit(uiData);
        }
        protected override void OnOpen(IData uiData = null)
        {
            BannerInfoData data = uiData as BannerInfoData;

            for (int i = 0; i < data.texsArr.Count; i++)
            {
                pool.Allocate(new LongImgItemData(data.texsArr[i].img));
            }

            LayoutRebuilder.ForceRebuildLayoutImmediate(view.Content.GetComponent<RectTransform>());//立即所有的pool创建后重新计算布局
            // A normalized position of 1 is the top; it is set after the rebuild so it applies to
            // the final content height.
            scrollRect.verticalNormalizedPosition = 1;
            UIMgr.Inst.MenuUI.Close();
            base.OnOpen(uiData);
        }
        protected override void OnClose()
        {
            pool.RecyleAll();
            UIMgr.Inst.MenuUI.Open(null);
            base.OnClose();
        }
    }
    
}
