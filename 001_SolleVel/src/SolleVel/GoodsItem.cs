/*
 * One entry in the store's goods list, reused through a pool. OnCreate caches the view, five label
 * texts and two icon objects by child index. OnAllocate works out the sale state from CompareTime
 * and the remaining stock, fills the texts, starts the async image loads, shows labels and icons,
 * and binds the enter button. OnRecyle hides the labels and icons so the next allocation starts
 * blank. StoreUICtrl calls ReBuildStateText once the whole list has been laid out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    /// <summary>
    /// 商品列表中的子item
    /// </summary>
    public class GoodsItem : BaseUICtrl, IObj
    {
        GoodsItemView view;

        //标签显示
        Text[] labelList = new Text[5];

        //商品型号显示
        GameObject[] iconList = new GameObject[2];

        //布局失效，强制重新布局（刷新）
        RectTransform parentRect;

        MallDataMgr mdMgr;

        //当前显示的商品，图片回调只对它生效
        S2C_GoodsList_Data.CurrentPageData mGoodsData;
        public void OnCreate()
        {
            mdMgr = Singleton<AppDataMgr>.Inst.mdMgr;

            view = View as GoodsItemView;

            // LabelList needs at least five children and IconList at least two; each label Text is
            // found under its slot.
            Transform labelParent = view.LabelList.transform;
            for (int i = 0; i < labelList.Length; i++)
            {
                labelList[i] = labelParent.GetChild(i).GetComponentInChildren<Text>();
            }

            Transform iconParent = view.IconList.transform;
            for (int i = 0; i < iconList.Length; i++)
            {
                iconList[i] = iconParent.GetChild(i).gameObject;
            }

            parentRect = transform.parent.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(parentRect);
        }

        public void OnAllocate(IData initData)
        {
            GoodsItemData goodsItemData = initData as GoodsItemData;
            S2C_GoodsList_Data.CurrentPageData goodsData = goodsItemData.itemData;
            mGoodsData = goodsData;

            //设置商品相关的所有数据（售空，开售，即将开售一系列状态之间的转换）
            GoodsState goodsState;



            // Example: cv 1 with remain 0 gives SaleOut, cv 1 with remain 3 gives OnSale, and any
            // other cv gives WaitSale with the bt text as the label.
            ComTimeStru comTimeStru = mdMgr.CompareTime(goodsData.id);
            string stateTx;

            //已开售
            if (comTimeStru.cv==1)
            {
                // Zero or negative stock both count as sold out.
                if (goodsData.remain<=0)
                {
                    goodsState = GoodsState.SaleOut;
                    stateTx = "已售罄";
                }
                else
                {
                    goodsState = GoodsState.OnSale;
                    stateTx = "开售中";
                }

            }
            //即将开售
            else
            {
                goodsState = GoodsState.WaitSale;

                //显示多久开售，用于不打开详情界面，便于刷新状态开启
                stateTx = comTimeStru.bt;
            }

            view.State.ChangeSaleState(goodsState,stateTx);

            //进入详情界面，同样传入状态值
            view.EnterBtn.onClick.RemoveAllListeners();
            // Certification is checked on each click, while the state passed on is the one fixed
            // when this item was filled.
            view.EnterBtn.onClick.AddListener(delegate {
                if (Singleton<AppDataMgr>.Inst.udMgr.IsCertification() == false)
                {
                    DynamicBaseUI<GameHints>.Inst.OpenGameHint("请先实名认证后再操作！");
                    return;
                }
                // The store's handler receives the id and state; a null handler does nothing.
                goodsItemData.onSelectGoodsItem?.Invoke(new GoodsInfoData(goodsData.id, goodsState));
            });



            //商品相应的信息，如名称，标签，价格，设计商logo图等（因为网上下载图的等待时间不同，会有商品对应其他图的情况）
            view.NameText.text = goodsData.name;
            view.PriceText.text = "￥" + (goodsData.price / SysConst.PriceConvert).ToString();
            // Image loads finish asynchronously, so a late callback for goods this reused item no
            // longer shows is dropped.
            mdMgr.LoadIcoImgFile(goodsData.id, goodsData.img, (Texture2D texture) => {
                if (mGoodsData == goodsData) view.PreviewImg.texture = texture;
            });
            view.CompanyText.text = goodsData.publisher;
            mdMgr.LoadIcoImgFile(goodsData.id, goodsData.publisherimg, (Texture2D texture) => {
                if (mGoodsData == goodsData) view.CompanyIcon.texture = texture;
            });
            // Same five-slot cap as the detail page: extra labels are skipped.
            string[] strArr = goodsData.labels.Split(',');
            for (int i = 0; i < strArr.Length; i++)
            {
                if (i > labelList.Length-1)
                {
                    break;
                }
                labelList[i].text = strArr[i];
                labelList[i].transform.parent.gameObject.SetActive(true);
            }
            for (int i = 0; i < iconList.Length; i++)
            {
                // 0x31 is the character '1', so icon 0 shows when icons contains '1' and icon 1
                // when it contains '2'; for example "12" shows both.
                char c = System.Convert.ToChar(0x31+i);
                if (goodsData.icons.Contains(c))
                {
                    // Icons are only switched on here; OnRecyle switches them all off.
                    iconList[i].SetActive(true);
                }
            }

            // Rebuilt after the label slots change so the row fits the visible labels.
            LayoutRebuilder.ForceRebuildLayoutImmediate(view.LabelList);


            //布局排序用，如果滚动时相同范围不会创建新的，也不会被回收刷新，直接把超出刷新范围的部分放到后面，而不是想经典模式那样把可视范围的部分放到后面。
            transform.SetAsLastSibling();

        }

        public void OnRecyle()
        {
            // Only visibility is reset; texts, textures and the stored goods stay until the next
            // OnAllocate overwrites them.
            foreach (var item in labelList)
            {
                item.transform.parent.gameObject.SetActive(false);
            }
            foreach (var item in iconList)
            {
                item.SetActive(false);
            }
        }
        /// <summary>
        /// 重新布局ui，解决ui不刷新的问题。
        /// </summary>
        public void ReBuildStateText()
        {
            // Forces the state badge to lay out again; StoreUICtrl calls this on every in-use item
            // after rebuilding the list.
            view.State.RebuildLayout();
        }
    }
}
