/*
 * Declares the scene references of the collection screen: the scroll list and its item template,
 * the empty-state tip, the detail page, and the give, phone-verify and wind-up sub-pages, plus
 * their texts and buttons. CollectionUICtrl reads ScrollPage, Content, NoCollectionTip,
 * CollectionsList, CollectionItemTemplate and CollectionInfoScrollPage.
 */
using QFramework;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class CollectionUIView : ViewController
	{
		public ScrollRect ScrollPage;
		/// <summary>
		/// CollectionUICtrl rebuilds this object's RectTransform shortly after the screen opens.
		/// </summary>
		public VerticalLayoutGroup Content;
		public NoCollectionTipCtrl NoCollectionTip;
		public Button EnterStoreBtn;
		/// <summary>
		/// Passed to CollectionsListCtrl as the template its pool clones for each collection entry.
		/// </summary>
		public CollectionItem CollectionItemTemplate;
		public RawImage Preview;
		public Text Name;
		public Text Number;
		public RawImage CompanyIcon;
		public Text CompanyName;
		public Button EnterBtn;
		public Button InteractBtn;
		public CollectionsListCtrl CollectionsList;
		public CollectionInfoCtrl CollectionInfoScrollPage;
		public MediaPlayer MediaPlayer;
		public Text NameText;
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


		public Button ReturnBtn;


		public GiveCtrl GivePage;
		public Text PriceText;
		public Text NumberingText;
		public SolleVel.UI.ErrorTip obj_ErrorTip;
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
		public SolleVel.UI.GetCodeBtn GetCodeBtn;
		public Button OKBtn;
		public Button CancelBtn;
		public WindUpCtrl WindUpPage;
		public Text SLCostValue;

		private void Start()
		{
		}
	}
}
