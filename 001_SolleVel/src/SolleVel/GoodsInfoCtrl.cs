/*
 * Goods detail page. OnInit caches the mall data manager, builds a LongImgItem pool under Content,
 * collects five label texts and wires the buttons. OnOpen looks the goods up by id in mdMgr and
 * fills state, labels, name and price at once; after DownLoadTargetDataRes finishes, it spawns the
 * detail images and starts the video. OnClose hides the labels, closes the video, returns
 * MenuHeight to this object and recycles the pool, so the next OnOpen starts from the same layout.
 */
using DG.Tweening;
using RenderHeads.Media.AVProVideo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class GoodsInfoCtrl : BaseUICtrl
    {
        ObjPoolMono<LongImgItem> pool;
        GoodsInfoView view;
        MallDataMgr mdMgr;
        ScrollRect scrollRect;
        GoodsInfoData goodsInfoData;
        /// <summary>
        /// Five label slots; a goods item with more comma-separated labels shows only the first
        /// five.
        /// </summary>
        Text[] labelList = new Text[5];

        public Sprite onSaleSpr;
        public Sprite waitSaleSpr;
        public Sprite saleOutSpr;
        protected override void OnInit(IData uiData = null)
        {
            mdMgr = Singleton<AppDataMgr>.Inst.mdMgr;
            
            view = View as GoodsInfoView;
            pool = new ObjPoolMono<LongImgItem>(view.GoodsInfoTemplate, view.Content.transform);
            Transform labelParent = view.LabelList.transform;

            for (int i = 0; i < labelList.Length; i++)
            {
                // Inactive objects are searched too, because OnClose deactivates each slot's
                // parent; LabelList needs at least five children.
                labelList[i] = labelParent.GetChild(i).GetComponentInChildren<Text>(true);
            }
            scrollRect = GetComponent<ScrollRect>();

            view.ReturnBtn.onClick.AddListener(()=> { Close(); });
            view.DropDownBtn.onClick.AddListener(DropDownBtnOnClick);
            view.ShareBtn.onClick.AddListener(ShareBtnOnClick);
            view.BuyBtn.onClick.AddListener(BuyBtnOnClick);
            
            base.OnInit(uiData);
        }

        /// <summary>
        /// 跳转有赞的购买界面
        /// </summary>
        private void BuyBtnOnClick()
        {
            string phone = Singleton<AppDataMgr>.Inst.ldMgr.userLoginData.phone;
            // The flag is stored under the logged-in user's phone, so the prompt keeps appearing
            // until that user confirms once on this device; cancelling leaves it unset.
            if (!GF.PlayerPrefsPlus.GetBool(phone))//是否跳转过有赞购买界面
            {
                DynamicBaseUI<GameHints>.Inst.OpenSelectHint(SysConst.YouZanTip, () => {
                    GF.PlayerPrefsPlus.SetBool(phone, true);
                    Singleton<WebMallShow>.Inst.OpenGoodsInWeb();
                }, null);
            }
            else
            {
                Singleton<WebMallShow>.Inst.OpenGoodsInWeb();
            }
        }
        /// <summary>
        /// 加载商品图，打开分享界面显示商品图和商品名
        /// </summary>
        private void ShareBtnOnClick()
        {
            // Uses the id saved by OnOpen, so it only works after the page has been opened.
            S2C_GoodsList_Data.CurrentPageData goodsData = mdMgr.GetTargetDataById(goodsInfoData.goodsItemId).pageData;

            Singleton<AppDataMgr>.Inst.mdMgr.LoadIcoImgFile(goodsData.id, goodsData.img, (Texture2D texture) => {
                view.GoodsSharePage.Open(new GoodsShareData(texture,goodsData.name));
            });
        }

        /// <summary>
        /// 打开底部更多按钮
        /// </summary>
        private void DropDownBtnOnClick()
        {
            GameObject obj = view.DropDownBox.gameObject;
            obj.SetActive(!obj.activeSelf);
        }
        protected override void OnOpen(IData uiData = null)
        {
            // The loading hint stays up until the detail images arrive in the inner callback
            // below.
            DynamicBaseUI<GameHints>.Inst.OpenLoading();
            goodsInfoData = uiData as GoodsInfoData;
            view.DropDownBox.gameObject.SetActive(false);//初始化关闭底部更多按钮
            string id = goodsInfoData.goodsItemId;
            S2C_GoodsList_Data.CurrentPageData goodsItemData = mdMgr.GetTargetDataById(id).pageData;

            ///设置显示出来的属性信息(是否开售，是否已售完，是否即将开售)
            switch (goodsInfoData.goodsState)
            {
                case GoodsState.OnSale:
                    view.State.text = "开售中";
                    break;
                case GoodsState.WaitSale:
                    // Only the waiting state adds a second line, the bt string that CompareTime
                    // returns for this id.
                    view.State.text = "即将开售\n"+mdMgr.CompareTime(id).bt;
                    break;
                case GoodsState.SaleOut:
                    view.State.text = "已售罄";
                    break;
                default:
                    break;
            }

            //显示标签的地方
            string[] strArr = goodsItemData.labels.Split(',');
            for (int i = 0; i < strArr.Length; i++)
            {
                // Stops at the slot count: with labels "a,b,c,d,e,f" the first five fill slots 0
                // to 4 and "f" is dropped.
                if (i > labelList.Length-1)
                {
                    break;
                }
                labelList[i].text = strArr[i];
                labelList[i].transform.parent.gameObject.SetActive(true);
            }

            view.Name.text = goodsItemData.name;
            // The price is divided by SysConst.PriceConvert before display.
            view.Price.text = "￥" + (goodsItemData.price / SysConst.PriceConvert).ToString();

            //设置商品内容图，视频内容图，调整布局等操作
            mdMgr.DownLoadTargetDataRes(id, () => {
                // Images are added in list order; the layout steps below run only after all of
                // them exist.
                mdMgr.GetTargetImgDataList(id, goodsItemData.info, (List<Texture2D> list) => {
                    for (int i = 0; i < list.Count; i++)
                    {
                        pool.Allocate(new LongImgItemData(list[i]));
                    }

                    // MenuHeight becomes the last child of Content, after every image; OnClose
                    // moves it back to this object.
                    view.MenuHeight.SetParent(view.Content.transform);
                    view.MenuHeight.SetAsLastSibling();
                    // Content must already hold a child here; GoodsInfo is re-parented into the
                    // first one and pinned at its anchor.
                    Transform firstItem = view.Content.transform.GetChild(0);
                    view.GoodsInfo.SetParent(firstItem);
                    view.GoodsInfo.anchoredPosition = Vector2.zero;
                    // Scrolls to the top once the content is complete, then drops the loading
                    // hint.
                    scrollRect.verticalNormalizedPosition = 1;
                    DynamicBaseUI<GameHints>.Inst.CloseLoading();
                });
                // These run as soon as the image request is made, without waiting for the images.
                UIMgr.Inst.MenuUI.Close();
                base.OnOpen(uiData);// 刷新布局等操作
                // Labels were just switched on, so the label row is rebuilt to size them.
                LayoutRebuilder.ForceRebuildLayoutImmediate(view.LabelList);

                //初始化视频播放（在mediaPlayer显示，autoPlay设置为true）
                string videoPath = goodsItemData.video;
                // The path from GetTargetVideData is opened with autoplay on, and Play is also
                // called directly.
                mdMgr.GetTargetVideData(id, videoPath, (str) => {
                    view.MediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, str, true);
                    view.MediaPlayer.Control.Play();
                });
            });

        }
        /// <summary>
        /// Hides all label slots so the next goods item only shows its own.
        /// </summary>
        protected override void OnClose()
        {
            foreach (var item in labelList)
            {
                item.transform.parent.gameObject.SetActive(false);
            }
            view.MediaPlayer.Control.CloseVideo();
            UIMgr.Inst.MenuUI.Open(null);
            // Returning MenuHeight lets the next OnOpen move it to the end of Content again.
            view.MenuHeight.SetParent(transform);
            pool.RecyleAll();
            base.OnClose();
        }
    }
}
