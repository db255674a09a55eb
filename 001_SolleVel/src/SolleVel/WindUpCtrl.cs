/*
 * Runs the on-chain page for one owned collectible. OnOpen fetches the wallet, loads the preview,
 * and fills the name, number, phone and owner. The wallet reply decides which action shows: if the
 * fee exceeds the balance, the balance turns red and the recharge area replaces the chain button.
 * Submitting needs a non-empty SMS code and sends the chain request with the item's nftid and the
 * user's openid. Recharge opens the web mall, first showing a one-time notice whose confirmation
 * is stored per phone number.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
	public class WindUpUIData : IData
	{
		public GoodsData goodsData;
		public GoodsOwerList goodsOwerList;

		public WindUpUIData(GoodsData goodsData, GoodsOwerList goodsOwerList) {
			this.goodsData = goodsData;
			this.goodsOwerList = goodsOwerList;
		}
	}

	// Generate Id:5c3819da-20a8-4385-991f-2796a214804d
	public class WindUpCtrl : BaseUICtrl
	{
		private LoginDataMgr ldMgr;
		private UserInfoDataMgr udMgr;
		private WindUpView view;
		private WindUpUIData windUpUIData;

		protected override void OnInit(IData uiData = null)
		{
			ldMgr = Singleton<AppDataMgr>.Inst.ldMgr;
			udMgr = Singleton<AppDataMgr>.Inst.udMgr;
			view = View as WindUpView;

			view.SLBtn.onClick.AddListener(SLBtnOnClick);
			view.GetCodeBtn.onClick.AddListener(GetCodeBtnOnClick);
			view.RechargeBtn.onClick.AddListener(RechargeBtnOnClick);
			view.ReturnBtn.onClick.AddListener(Close);
			base.OnInit(uiData);
		}

		private void RechargeBtnOnClick() {

			string mobile = this.ldMgr.userLoginData.phone;
			// The flag is keyed by the phone number, so each account on this device sees the
			// notice until it confirms it once.
			bool ok = GF.PlayerPrefsPlus.GetBool(mobile);
			if (!ok)
			{
				DynamicBaseUI<GameHints>.Inst.OpenSelectHint(SysConst.YouZanTip, () =>
				{
					GF.PlayerPrefsPlus.SetBool(mobile, true);
					this.Close();
					Singleton<WebMallShow>.Inst.OpenMallInWeb();
				});
				return;
			}
			Singleton<WebMallShow>.Inst.OpenMallInWeb();
		}

		private void GetCodeBtnOnClick()
		{
			Singleton<LoginComMsgLogic>.Inst.GetMoblieCodeAndRanCode(ldMgr.userLoginData.phone, null, (data) =>
			{
				view.GetCodeBtn.CountDown();
			}, null);
		}

		private void SLBtnOnClick()
		{
			string code = view.CodeInputField.text;
			if (string.IsNullOrEmpty(code))
			{
				view.obj_ErrorTip.Show("验证码不能为空!");
				return;
			}
			string nftid = windUpUIData.goodsOwerList.nftid;
			string openid = ldMgr.userLoginData.openid;
			DynamicBaseUI<GameHints>.Inst.OpenLoading();
			Singleton<CollectComMsgLogic>.Inst.CollectGiftOnline(nftid, openid, code, (data) =>
			{
				DynamicBaseUI<GameHints>.Inst.CloseLoading();
				DynamicBaseUI<GameHints>.Inst.OpenSelectHint("已提交成功，请耐心等待，进度请查看订单详情", () =>
				{
					Close();
				});
			}, CollectGiftOnlineErrorHandle);
		}

		private void CollectGiftOnlineErrorHandle(string code, string value) {
			DynamicBaseUI<GameHints>.Inst.CloseLoading();
			DynamicBaseUI<GameHints>.Inst.OpenSelectHint("上链失败：" + value, null);
		}

		protected override void OnOpen(IData uiData = null)
		{
			// The wallet request starts before windUpUIData is assigned; its callback uses only
			// the reply and the view.
			GetWalletData();
			windUpUIData = uiData as WindUpUIData;
			Singleton<AppDataMgr>.Inst.mdMgr.LoadIcoImgFile(windUpUIData.goodsData.id, windUpUIData.goodsData.img, (Texture2D texture) =>
			{
				view.Preview.texture = texture;
			});
			view.PhoneValue.text = ldMgr.userLoginData.phone;
			view.NameText.text = windUpUIData.goodsData.name;
			view.NumberingText.text = $"#{windUpUIData.goodsOwerList.seqno}/{windUpUIData.goodsData.sumCount}";
			view.OwnerValue.text = ldMgr.userLoginData.name;
			base.OnOpen(uiData);
		}

		private void GetWalletData()
		{
			DynamicBaseUI<GameHints>.Inst.OpenLoading();
			Singleton<UserInfoComMsgLogic>.Inst.GetWalletData(ldMgr.userLoginData.openid, (data) =>
			{
				// Both amounts are parsed as float only for the comparison; the texts show the
				// strings as received. float.Parse throws if either string is not a number.
				float accountEnergy = float.Parse(data.amountAvailable);
				view.AccuntEnergyValue.text = data.amountAvailable;
				float orderCost = float.Parse(data.onlineFee);
				view.SLCostValue.text = data.onlineFee;

				GameObject rechargeParent = view.RechargeBtn.transform.parent.gameObject;
				// For example, a balance of 5 and a fee of 8 hides the chain button and shows
				// recharge; equal values count as enough.
				if (orderCost > accountEnergy)
				{
					view.AccuntEnergyValue.color = Color.red;
					rechargeParent.SetActive(true);
					view.SLBtn.gameObject.SetActive(false);
				}
				else
				{
					view.AccuntEnergyValue.color = Color.white;
					rechargeParent.SetActive(false);
					view.SLBtn.gameObject.SetActive(true);
				}

				DynamicBaseUI<GameHints>.Inst.CloseLoading();
			}, GetWalletDataErrorHandle);
		}

		private void GetWalletDataErrorHandle(string code, string value)
		{
			DynamicBaseUI<GameHints>.Inst.CloseLoading();
			// Besides the retry, the hint's other callback closes this page.
			DynamicBaseUI<GameHints>.Inst.OpenSelectHint("请求失败：" + value, () => GetWalletData(), () => Close(), true, "重试");
		}
	}
}
