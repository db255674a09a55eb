/*
 * Store home page. OnInit creates pools for goods items and banner buttons. OnOpen requests the
 * goods list and the home-page banners, pulls wallet data, shows the ID verification tip for
 * uncertified users and resets both scroll positions. Goods arrive through InitGoodsUI, which
 * fills the pool and only then, after a short tween, closes the loading hint and calls
 * base.OnOpen. Selecting a goods item opens GoodsInfoPage, and clicking a banner downloads its
 * article images and opens BannerInfoPage.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace SolleVel
{
    public class StoreUICtrl : BaseUICtrl
    {
        private ObjPoolMono<GoodsItem> GoodsItemPool;
        private ObjPoolMono<BannerItem> BannerItemPool;
        StoreUIView view;
      
        LoginDataMgr ldMgr;

        ScrollRect scrollRect;

        protected override void OnInit(IData uiData = null)
        {
            ldMgr = Singleton<AppDataMgr>.Inst.ldMgr;
            // The vertical ScrollRect sits on the first child of this object, not on the view.
            scrollRect = transform.GetChild(0).GetComponent<ScrollRect>();
            
            view = View as StoreUIView;
            GoodsItemPool = new ObjPoolMono<GoodsItem>(view.GoodsItemTemplate, view.GoodsList.transform);
            BannerItemPool = new ObjPoolMono<BannerItem>(view.BannerItemTemplate, view.BannerContainer.transform);

            base.OnInit(uiData);
        }

        protected override void OnOpen(IData uiData = null)
        {
            InitGoods();
            InitBanners();
            Singleton<WebMallShow>.Inst.PullWalletNeedData();
            if (!Singleton<AppDataMgr>.Inst.udMgr.IsCertification())
            {
                // The tip is shown on each open while the user is uncertified and hidden again in
                // OnClose.
                SendMsg(GMonoMsg.TOGGLE_ID_VERTIFY_TIP, true);
            }
            // 1 puts the goods list at the top and 0 puts the banner strip at its left end.
            scrollRect.verticalNormalizedPosition = 1;
            view.Scroll.horizontalNormalizedPosition = 0;
        }
        protected override void OnClose()
        {
            base.OnClose();

            SendMsg(GMonoMsg.TOGGLE_ID_VERTIFY_TIP, false);
            GoodsItemPool.RecyleAll();
            BannerItemPool.RecyleAll();
        }

        /// <summary>
        /// 请求主页横幅banner数据
        /// </summary>
        private void InitBanners()
        {
            Singleton<HomePageMsgLogic>.Inst.GetHomePageInfo((S2C_HomePage_Data.S2C_Data data) =>
            {
                List<BannerModule> list = Singleton<AppDataMgr>.Inst.hpMgr.bannerList;
                for (int i = 0; i < list.Count; i++)
                {
                    // Copied into locals so each click action keeps its own banner's image and url
                    // rather than reading list[i] later.
                    Texture2D tex = list[i].img;
                    string url = list[i].url;
                    BannerItemPool.Allocate(new BannerItemData(tex,()=> {
                        // The loading hint closes when the article images arrive, then the banner
                        // page opens with them.
                        DynamicBaseUI<GameHints>.Inst.OpenLoading();
                        //根据主页的url请求横幅文章列表
                        Singleton<AppDataMgr>.Inst.hpMgr.DownLoadChildPic(url, (List<NextBanner> texList) => {
                            DynamicBaseUI<GameHints>.Inst.CloseLoading();
                            view.BannerInfoPage.Open(new BannerInfoData(texList));
                        });
                    }));
                }
            }, null); 
        }
        /// <summary>
        /// 请求商品列表并显示
        /// </summary>
        private void InitGoods()
        {
            DynamicBaseUI<GameHints>.Inst.OpenLoading();
            // Success and failure both close the loading hint: success through InitGoodsUI after
            // its tween, failure in GetGoodsListErrorHandle.
            Singleton<MallComMsgLogic>.Inst.GetGoodsList((S2C_GoodsList_Data.S2C_Data data) => {
                /// 通过AppdataMgr.Inst.mdMgr.pageDataList中的字段数据来初始化商品列表
                InitGoodsUI();
            }, GetGoodsListErrorHandle, "1", "10", "", "");
        }
        /// <summary>
        /// 初始化商品列表UI
        /// </summary>
        private void InitGoodsUI()
        {
            List < S2C_GoodsList_Data.S2C_Data> dataList = Singleton<AppDataMgr>.Inst.mdMgr.pageDataList;
            for (int i = 0; i < dataList.Count; i++)
            {
                // Every goods entry of every stored page gets a pooled item.
                foreach (var item in dataList[i].list)
                {
                    GoodsItemPool.Allocate(new GoodsItemData(item, OnSelectGoodsItemHandle));
                }
            }

            //滚动条归一，且不会一次回调里所有的都重新计算布局（因为商品多会持续卡顿）。随着时间推移滚动条有了变化而刷新界面，这样显示出来的界面后面的图片加载个等待让人认为时加载很快。
            //在ui刷新新跟上前使ui渐变消失
            float timeCount = 0;
            // A 0 to 1 tween over 0.2 seconds whose value is never read; it only delays the
            // OnComplete work.
            DOTween.To(() => {
                return timeCount;
            }, a =>
            {
                timeCount = a;
            }, 1,0.2f).OnComplete(()=> {
                DynamicBaseUI<GameHints>.Inst.CloseLoading();
                // base.OnOpen runs here rather than in OnOpen, so it waits for the goods list; if
                // the request fails it runs only after a retry succeeds.
                base.OnOpen();
                LayoutRebuilder.ForceRebuildLayoutImmediate(view.Content.GetComponent<RectTransform>());
                // State badges are rebuilt after the whole list layout, one per item in use.
                GoodsItemPool.ForEachUsing(goodsItem =>
                {
                    goodsItem.ReBuildStateText();
                });
            });
        }
        /// <summary>
        /// 请求商品列表失败时提示重试
        /// </summary>
        /// <param name="errCode"></param>
        /// <param name="errValue"></param>
        private void GetGoodsListErrorHandle(string errCode, string errValue)
        {
            DynamicBaseUI<GameHints>.Inst.CloseLoading();
            // Confirming the hint calls InitGoods again, which reopens the loading hint and
            // repeats the request.
            DynamicBaseUI<GameHints>.Inst.OpenSelectHint("请求失败：" + errValue, () => {
                InitGoods();
            }, null,true, "重试");
        }
        /// <summary>
        /// 商品列表元素点击按钮最终打开GoodsInfo的地方
        /// </summary>
        /// <param name="goodsInfoData">State信息和商品id信息</param>
        public void OnSelectGoodsItemHandle(GoodsInfoData goodsInfoData)
        {
            view.GoodsInfoPage.Open(goodsInfoData);
        }
        



    }
}
