/*
 * Scene references for the store page and its sub-pages. StoreUICtrl reads Content and Scroll for
 * layout and scrolling, the two templates with BannerContainer and GoodsList as pool parents, and
 * GoodsInfoPage and BannerInfoPage to open details.
 */
using QFramework;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class StoreUIView : ViewController
	{
        /// <summary>
        /// Rebuilt by StoreUICtrl after the goods list is filled.
        /// </summary>
        public VerticalLayoutGroup Content;
        /// <summary>
        /// Its horizontal position is reset to 0 on each open.
        /// </summary>
        public ScrollBanner Scroll;
        
        /// <summary>
        /// Banner buttons are cloned from this template into BannerContainer.
        /// </summary>
        public BannerItem BannerItemTemplate;
        public HorizontalLayoutGroup BannerContainer;
        //对应商品列表子项的View
        public GoodsItem GoodsItemTemplate;
		public RawImage PreviewImg;
		public Text NameText;
		public Text PriceText;
		public RectTransform LabelList;
		public RectTransform IconList;
		public RawImage CompanyIcon;
		public Text CompanyText;
		public GoodsState State;
		public Button EnterBtn;
		//商品列表
		public VerticalLayoutGroup GoodsList;

        //商品详情页UI
        public GoodsInfoCtrl GoodsInfoPage;
        public LongImgItem GoodsInfoTemplate;
        public RawImage GoodsInfo;
		public MediaPlayer MediaPlayer;
		public Text Name;
		public Text Price;
		public Button PosBtn;
		public Button BuyBtn;
		public Button ReturnBtn;
		public Button DropDownBtn;
		public RectTransform DropDownBox;
		public Button ShareBtn;
		public Button SetHeaderBtn;
		public GoodsShareCtrl GoodsSharePage;
        public RawImage GoodsImg;
        public Text NumberingText;

        //横幅详情界面
        public BannerInfoCtrl BannerInfoPage;
        public RectTransform MenuHeight;
        public LongImgItem BannerInfoImgTemplate;
        // Use this for initialization
        void Start()
		{
		}
	}
    

    
}
