/*
 * Holds Inspector references for the collection detail screen and its nested pages.
 * CollectionInfoCtrl reads the name, dropdown, DDCID, trade, owner, author and time texts and the
 * media player. It also uses the buttons for gift, on-chain, return, dropdown, share and
 * set-avatar, and opens GivePage, WindUpPage and CollectionSharePage as sub-pages. The remaining
 * fields cover preview and price, a UID input, count and cost values, account energy and recharge,
 * phone and verification code, a give button, SLCostValue, and a share layout with image, names,
 * serial, creation time and download.
 */
using SolleVel;
using SolleVel.UI;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

public class CollectionInfoView : ViewController
{
	public RenderHeads.Media.AVProVideo.MediaPlayer MediaPlayer;
	public UnityEngine.UI.Text NameText;
	public UnityEngine.UI.Dropdown Dropdown;
	public UnityEngine.UI.Button SLBtn;
	public UnityEngine.UI.Button ZZBtn;
	public UnityEngine.UI.Text DDCIDValue;
	public UnityEngine.UI.Text TradeValue;
	public UnityEngine.UI.Text OwnerValue;
	public UnityEngine.UI.Text AuthorName;
	public UnityEngine.UI.RawImage AuthorIcon;
	public UnityEngine.UI.Text FXTimeValue;
	public UnityEngine.UI.Text SLTimeValue;
	public UnityEngine.UI.Button ReturnBtn;
	public UnityEngine.UI.Button DropDownBtn;
	public UnityEngine.RectTransform DropDownBox;
	public UnityEngine.UI.Button ShareBtn;
	public UnityEngine.UI.Button SetHeaderBtn;
	public GiveCtrl GivePage;
	public UnityEngine.UI.RawImage Preview;
	public UnityEngine.UI.Text PriceText;
	public UnityEngine.UI.Text NumberingText;
	public ErrorTip obj_ErrorTip;
	public UnityEngine.UI.InputField UIDInputField;
	public UnityEngine.UI.Text CountValue;
	public UnityEngine.UI.Text CostValue;
	public UnityEngine.UI.Text AccuntEnergyValue;
	public UnityEngine.UI.Button RechargeBtn;
	public UnityEngine.UI.Text PhoneValue;
	public UnityEngine.UI.InputField CodeInputField;
	public GetCodeBtn GetCodeBtn;
	public UnityEngine.UI.Button GiveBtn;
	public WindUpCtrl WindUpPage;
	public UnityEngine.UI.Text SLCostValue;
	public CollectionShareCtrl CollectionSharePage;
	public UnityEngine.RectTransform Content;
	public UnityEngine.UI.RawImage CollectionImg;
	public UnityEngine.UI.Text TopName;
	public UnityEngine.UI.Text CreaterName;
	public UnityEngine.UI.Text OwnerName;
	public UnityEngine.UI.Text NumberingValue;
	public UnityEngine.UI.Text CreateTimeValue;
	public UnityEngine.UI.Button DownloadBtn;


	void Start()
	{
		
	}
}
