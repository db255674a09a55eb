/*
 * Central hub for the app's screens. Inspector-assigned fields hold every page controller and
 * widget, and a static instance is set in Awake so other code can reach them. StartUI opens the
 * menu and then the store. OpenUI maps a UIName to one of five page controllers and hands it to a
 * UISwitcher, which closes the previous page before opening the new one. Awake must run before
 * Inst or OpenUI is used.
 */
using NatSuite.Examples;
using QFramework;
using RenderHeads.Media.AVProVideo;
using SolleVel.UI;
using UIFrame;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    /// <summary>
    /// Its public fields are plain references for other code, reached through Inst; this class
    /// reads only the page controllers and MenuUI.
    /// </summary>
    public class UIMgr : ViewController
    {
        public FrontUICtrl FrontUI;
        public StoreUICtrl StoreUI;
        public VerticalLayoutGroup Content;
        /// <summary>
        /// Call Init on this banner after changing its content children, so snap stops match the
        /// new child count.
        /// </summary>
        public ScrollBanner Scroll;
        public GoodsItem GoodsItemTemplate;
        public RawImage PreviewImg;
        public Text NameText;
        public Text PriceText;
        public RectTransform LabelList;
        public RectTransform IconList;
        public RawImage CompanyIcon;
        public Text CompanyText;
        public GoodsStateChanger State;
        public Button EnterBtn;
        public VerticalLayoutGroup GoodsList;
        public GoodsInfoCtrl GoodsInfoPage;
        public RawImage GoodsInfo;
        public MediaPlayer MediaPlayer;
        public Text Name;
        public Text Price;
        public Button PosBtn;
        public Button BuyBtn;
        public Button ReturnBtn;
        public RawImage CollectionImg;
        public Text NumberingText;
        public CollectionUICtrl CollectionUI;
        public ScrollRect ScrollPage;
        public NoCollectionTipCtrl NoCollectionTip;
        public Button EnterStoreBtn;

        public CollectionItem CollectionItemTemplate;
        public RawImage Preview;
        public Text Number;
        public Text CompanyName;
        public Button InteractBtn;

        public CollectionsListCtrl CollectionsList;
        public CollectionInfoCtrl CollectionInfoScrollPage;
        public Dropdown Dropdown;
        public Button SLBtn;
        public Button ZZBtn;
        public Text DDCIDValue;
        public Text TradeValue;
        public Text OwnerValue;
        public Text AuthorName;
        public RawImage AuthorIcon;
        public Text FXTimeValue;
        public Text SLTimeValue;
        public Button DropDownBtn;
        public RectTransform DropDownBox;

        public Button ShareBtn;
        public Button SetHeaderBtn;
        public GiveCtrl GivePage;
        /// <summary>
        /// Show on this component displays a message for three seconds.
        /// </summary>
        public ErrorTip obj_ErrorTip;
        public Text UID;
        public InputField UIDInputField;
        public Text CountValue;
        public Text CostValue;
        public Text AccuntEnergyValue;
        public Button RechargeBtn;
        public Button GiveBtn;
        public PhoneVertifyDialogCtrl PhoneVertifyDialog;
        public Text Phone;
        public Text PhoneValue;
        public Text Code;
        public InputField InputField;
        /// <summary>
        /// CountDown on this button locks it for about 59 seconds.
        /// </summary>
        public GetCodeBtn GetCodeBtn;
        public Button OKBtn;
        public Button CancelBtn;

        public WindUpCtrl WindUpPage;
        public Text SLCostValue;
        
        public CollectionShareCtrl CollectionSharePage;

        public MineUICtrl MineUI;
        public RawImage Header;
        public Text IsCertification;
        public Text UserName;
        public Button CopyBtn;//点击复制
        public Text OwnCollectionCount;
        public Button EnergyBtn;
        public Text EnergyText;
        public Button SetAccountBtn;//账户设置按钮
        public Button SetIDBtn;//实名认证按钮
        public Button InviteFriendBtn;//邀请链接按钮
        public Button MsgCenterBtn;//消息中心按钮
        public Button AboutBtn;//关于我们按钮

        public AccountSettingsCtrl AccountSettingsPage;//账户设置页面
        public Button SetNameBtn;//设置昵称按钮
        public Button SetPhoneBtn;//设置手机号按钮
        public Button UnRegisterAccountBtn;//注销账户按钮
        public Button LogoutBtn;//退出登录按钮
        public PhoneBindCtrl PhoneBindPage;//绑定手机页面
        public Button SetBindBtn;//设置绑定
        public PhoneVerifyCtrl PhoneVerifyPage; //验证页面
        public InputField CodeInpt;
        public Button NextBtn;
        public NewPhoneCtrl NewPhonePage;
        public InputField PhoneInpt;
        public Button BindBtn;
        public IdVertifyCtrl IdVertifyPage; //实名认证页面
        public RectTransform VertifyFinishPage;
        public Text ID;
        public SubmitVertifyCtrl SubmitVertifyPage;
        public InputField NameInpt;
        public InputField IDInpt;
        public Button SubmitBtn;
        public RectTransform VertifyFailedPage;
        public Text IDText;
        public Button ReVerifyBtn;

        public AboutUsCtrl AboutUsPage; //关于我们页面
        public Text Version;
        public Button VersionUpdateBtn;
        public Button AboutSolleVelBtn;

        /// <summary>
        /// StartUI opens the menu directly rather than through uiSwitcher, and GetUI never returns
        /// it, so page switches never close it.
        /// </summary>
        public MenuUICtrl MenuUI;
        public RectTransform IdVertifyTip;
        public Button Go2IdVertifyBtn;
        
        public MenuBtn FrontBtn;
        public MenuBtn StoreBtn;
        public MenuBtn CollectionBtn;
        public MenuBtn MineBtn;

        /// <summary>
        /// Order, web view and dialog controllers such as this one are not mapped in GetUI, so
        /// OpenUI cannot open them.
        /// </summary>
        public OrderUICtrl OrderUI;
        public OrderItem OrderItemTemplate;
        public GiveOrderDetial GiveOrder;
        public WindUpOrderDetial WindUpOrder;
        public VerticalLayoutGroup OrderList;

        public OrderInfoCtrl OrderInfo;
        public GiveOrderInfo GiveOrderInfo;
        public WindUpOrderInfo WindUpOrderInfo;

        public WebViewCtrl WebView;

        public ArSceneUICtrl ArSceneUI;
        public Image SceneImg;
        public RectTransform Bottom;
        /// <summary>
        /// Set only in Awake, so Inst returns null before then, and a later UIMgr replaces it.
        /// </summary>
        private static UIMgr inst;

        public static UIMgr Inst
        {
            get { return inst; }
        }

        /// <summary>
        /// Tracks the single open page; OpenUI routes every switch through it.
        /// </summary>
        private UISwitcher uiSwitcher;
        
        public Texture2D headerTex;

        private void Awake()
        {
            inst = this;
            uiSwitcher = new UISwitcher();
        }


        /// <summary>
        /// 启动UI进入首页
        /// </summary>
        public void StartUI()
        {
            // Null data is passed because the menu is opened directly, with nothing to configure.
            MenuUI.Open(null);
            MenuUI.EnterStoreUI();
        }

        public void EnterStoreUI()
        {
            MenuUI.EnterStoreUI();
        }

        public void OpenUI(UIName uiName)
        {
            // Calling this for the page already open closes that page and then reopens it.
            uiSwitcher.Switch2NewUI(GetUI(uiName));
        }

        public void OpenUI(UIName uiName, IData uiData)
        {
            // The data is forwarded to the new page's Open, e.g. a WebViewData carrying a URL.
            uiSwitcher.Switch2NewUI(GetUI(uiName), uiData);
        }

        /// <summary>
        /// Resolves a name to one of five page controllers: front, store, collection, mine and AR
        /// scene.
        /// </summary>
        public IUI GetUI(UIName uiName)
        {
            IUI uiCtrl = null;
            switch (uiName)
            {
                case UIName.FrontUI:
                    uiCtrl = FrontUI;
                    break;
                case UIName.StoreUI:
                    uiCtrl = StoreUI;
                    break;
                case UIName.CollectionUI:
                    uiCtrl = CollectionUI;
                    break;
                case UIName.MineUI:
                    uiCtrl = MineUI;
                    break;
                case UIName.ArSceneUI:
                    uiCtrl = ArSceneUI;
                    break;
                default:
                    // For any other name this returns null; OpenUI then closes the current page
                    // and opens nothing.
                    Debug.Log("No such ui name!");
                    break;
            }

            return uiCtrl;
        }
    }
}
