/*
 * Shows the detail page for one collected goods item. OnOpen fills a dropdown with one option per
 * owned copy, plus a dictionary from serial number to that copy. Each handler turns the selected
 * option back into a serial number to look the copy up. Selecting a copy refreshes the id, hash,
 * times and on-chain button, and the gift and on-chain buttons open sub-pages with the goods and
 * the chosen copy. Opening hides the main menu and starts the goods video; closing reopens the
 * menu and closes the video.
 */
using System.Collections.Generic;
using BRIRETO.TencentCloud.Game.Server.Personal;
using SolleVel;
using UnityEngine;
using UnityEngine.UI;

//CollectionInfoCtrl 收藏夹藏品信息界面
public class CollectionInfoCtrl : BaseUICtrl
{
	CollectionInfoView view;
	Dictionary<string, GoodsOwerList> userCollectionDic;//藏品列表
	UISwitcher uiSwitcher;
	ScrollRect scrollRect;
	CollectionItemData collectionItemData;
	GoodsData goodsData;
	Text slTip;
	protected override void OnInit(IData uiData = null)
	{
		uiSwitcher = new UISwitcher();
		view = View as CollectionInfoView;
		userCollectionDic = new Dictionary<string, GoodsOwerList>();
		scrollRect = GetComponent<ScrollRect>();
		view.Dropdown.onValueChanged.AddListener(DropdownOnValueChanged);
		view.SLBtn.onClick.AddListener(SLBtnOnClick);
		view.ZZBtn.onClick.AddListener(ZZBtnOnClick);
		view.ReturnBtn.onClick.AddListener(ReturnBtnOnClick);
		view.DropDownBtn.onClick.AddListener(DropDownBtnOnClick);
		view.ShareBtn.onClick.AddListener(ShareBtnOnClick);
		view.SetHeaderBtn.onClick.AddListener(SetHeaderBtnOnClick);
		view.GivePage.giveSucessAction += GivePage_giveSucessAction;
		base.OnInit(uiData);
	}

	private void GivePage_giveSucessAction()
	{
		// After a successful gift, the page closes and the collection reloads the owner's list.
		Close();
		UIMgr.Inst.OpenUI(UIName.CollectionUI);
	}

	private void ShareBtnOnClick()
	{
        // The share page opens only after the goods image has loaded; arguments map by position to
        // tex, name, ownerName, createrName, seqno and createTime, so seqno receives the whole
        // caption, such as "#12/100".
        AppDataMgr.Inst.mdMgr.LoadIcoImgFile(goodsData.id, goodsData.img, (Texture2D texture) =>
        {
            view.CollectionSharePage.Open(
                new CollectionShareData(
                    texture, goodsData.name,
                    ServerComm.Inst.LoginDataMgr.userLoginData.name,
                    goodsData.publisher,
                    view.Dropdown.captionText.text,
                    goodsData.beginTime));
        });
	}

	private void DropDownBtnOnClick()
	{
		GameObject dropDownBox = view.DropDownBox.gameObject;
		dropDownBox.SetActive(!dropDownBox.activeSelf);
	}
	//设置头像
	private void SetHeaderBtnOnClick()
	{
		// The loading hint is closed by both the success callback and UpdateUserHeadErrorHandle.
		DynamicBaseUI<GameHints>.Inst.OpenLoading();

        string userOpenid = AppDataMgr.Inst.ldMgr.userLoginData.openid;
        UserInfoComMsgLogic.Inst.UpdateUserHead(userOpenid, goodsData.img, (S2C_UpdateUserHead_Data.S2C_Data data, Texture2D tex) =>
        {
            DynamicBaseUI<GameHints>.Inst.CloseLoading();
            DynamicBaseUI<GameHints>.Inst.OpenGameHint("设置头像成功！");
            // Keeps the new head texture on UIMgr.
            UIMgr.Inst.headerTex = tex;
        }, UpdateUserHeadErrorHandle);
	}

    void UpdateUserHeadErrorHandle(string code, string value)
    {
        DynamicBaseUI<GameHints>.Inst.CloseLoading();
        DynamicBaseUI<GameHints>.Inst.OpenGameHint("设置头像失败！");
    }
	private void ReturnBtnOnClick()
	{
		Close();
	}

	private void ZZBtnOnClick()
	{
		// Option text has the form "#seqno/total"; splitting on '#' and '/' gives an empty first
		// part, so index 1 is the serial, e.g. "#12/100" gives "12".
		string numbering =
			view.Dropdown.options[view.Dropdown.value].text.Split('#', '/')[1];
		if (!userCollectionDic.ContainsKey(numbering))
		{
			Debug.Log("查找不到该编号的藏品！");
			return;
		}
		GoodsOwerList goodsOwerList = userCollectionDic[numbering];
		// A copy marked as not giftable shows the server-supplied message instead of opening the
		// gift page.
		if(goodsOwerList.giftState == (int)GifttState.CanNotGift)
        {
            DynamicBaseUI<GameHints>.Inst.OpenGameHint(goodsOwerList.giftMessage);
			return;
        }

        uiSwitcher.Switch2NewUI(view.GivePage, new GiveUIData(goodsData, userCollectionDic[numbering]));
	}

	private void SLBtnOnClick()
	{
		// Same serial lookup as ZZBtnOnClick, but with no gift-state check before opening the
		// on-chain page.
		string numbering =
			view.Dropdown.options[view.Dropdown.value].text.Split('#', '/')[1];
		if (!userCollectionDic.ContainsKey(numbering))
		{
			Debug.Log("查找不到该编号的藏品！");
			return;
		}
		uiSwitcher.Switch2NewUI(view.WindUpPage, new WindUpUIData(goodsData, userCollectionDic[numbering]));
	}

	protected override void OnOpen(IData uiData = null)
	{
		MallDataMgr mdMgr = AppDataMgr.Inst.mdMgr;
		collectionItemData = uiData as CollectionItemData;
		// uiData is expected to be a CollectionItemData; with as, any other type yields null here.
		goodsData = collectionItemData.itemData.goods;
		view.DropDownBox.gameObject.SetActive(false);
		view.NameText.text = goodsData.name;
		view.AuthorName.text = goodsData.publisher;
		AppDataMgr.Inst.mdMgr.LoadIcoImgFile(goodsData.id, goodsData.publisherimg, (Texture2D texture) =>
		{
			view.AuthorIcon.texture = texture;
		});
		GoodsOwerList[] list = collectionItemData.itemData.list;
		// Both are cleared before refilling so a reopened page shows only this item's copies; a
		// repeated seqno adds two options that both map to the later copy.
		userCollectionDic.Clear();
		view.Dropdown.options.Clear();
		foreach (GoodsOwerList item in list)
		{
			userCollectionDic[item.seqno] = item;
			view.Dropdown.options.
				Add(new Dropdown.OptionData(
					$"#{item.seqno}/{goodsData.sumCount}"));
		}
		// Setting value to 0 raises onValueChanged only if it differs from the previous value, so
		// SetInfoUI is called directly to fill the fields either way.
		view.Dropdown.value = 0;
		view.Dropdown.RefreshShownValue();
		SetInfoUI(
			view.Dropdown.options[0].text.Split('#', '/')[1]);
		// A value of 1 scrolls the ScrollRect to its top.
		scrollRect.verticalNormalizedPosition = 1;
		UIMgr.Inst.MenuUI.Close();
		base.OnOpen(uiData);
		// The video path arrives in a callback and is opened as an absolute path or URL, then
		// played.
		mdMgr.GetTargetVideData(goodsData.id, goodsData.video, (string str) =>
		   {
			   view.MediaPlayer.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.AbsolutePathOrURL, str);
			   view.MediaPlayer.Control.Play();
		   });
	}
	protected override void OnClose()
	{
		UIMgr.Inst.MenuUI.Open();
		// Closes the video started in OnOpen.
		view.MediaPlayer.Control.CloseVideo();
		base.OnClose();
	}

	private void DropdownOnValueChanged(int num)
	{
		SetInfoUI(
			view.Dropdown.options[num].text.Split('#', '/')[1]);
	}

	//更加编号初始化藏品信息
	private void SetInfoUI(string numbering)
	{
		// A serial missing from the dictionary leaves the fields as they were.
		if (!userCollectionDic.ContainsKey(numbering))
		{
			Debug.Log($"查找不到编号{numbering}的藏品！");
			return;
		}
		GoodsOwerList goodsOwerList = userCollectionDic[numbering];
		view.DDCIDValue.text = goodsOwerList.ddcid;
		view.TradeValue.text = goodsOwerList.hash;
		// The owner field shows the logged-in user's name, not a value taken from the copy.
		view.OwnerValue.text = 
			AppDataMgr.Inst.ldMgr.userLoginData.name;
		// goodsData is the item's goods, shown as the issue time; goodsOwerList is the owned copy,
		// which supplies createTime.
		view.FXTimeValue.text = goodsData.beginTime;
		view.SLTimeValue.text = goodsOwerList.createTime;
		InitSLBtnState(goodsOwerList.onlineState);
	}
	//初始化上链按钮
	public void InitSLBtnState(int onlineState)
    {
		// The label is looked up once, including inactive children, and then cached.
		if (slTip == null)
			slTip = view.SLBtn.GetComponentInChildren<Text>(true);
		// IsOnline and Onlining disable the button, NotOnline enables it, and any other value
		// leaves it as it was.
		switch ((OnlineState)onlineState)
		{
			case OnlineState.IsOnline:
				slTip.text = "已上链";
				slTip.color = Color.white;
				view.SLBtn.interactable = false;
				break;
			case OnlineState.NotOnline:
				slTip.text = "一键上链";
				// If the colour string fails to parse, color is left at its default.
				ColorUtility.TryParseHtmlString("#403F5F", out Color color);
				slTip.color = color;
				view.SLBtn.interactable = true;
				break;
			case OnlineState.Onlining:
				slTip.text = "上链中";
				slTip.color = Color.white;
				view.SLBtn.interactable = false;
				break;
			default:
				break;
		}
	}
}
