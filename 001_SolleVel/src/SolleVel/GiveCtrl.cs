/*
 * Runs the transfer page for one owned collectible. OnOpen stores the GiveUIData, loads the
 * preview icon, fills the name, phone and #seqno/sumCount label, and clears both inputs. The code
 * button asks for an SMS code for the logged-in phone and starts the button countdown on success.
 * Giving checks that the code and recipient UID are not empty, then sends the gift request with
 * the item's nftid and the user's openid under a loading overlay. Confirming the success hint
 * closes the page and raises giveSucessAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
	/// <summary>
	/// Carries the item and its ownership record; OnOpen reads fields of both, so neither may be
	/// null.
	/// </summary>
	public class GiveUIData : IData
	{
		public GoodsData goodsData;
		public GoodsOwerList goodsOwerList;

		public GiveUIData(GoodsData goodsData, GoodsOwerList goodsOwerList) {
			this.goodsData = goodsData;
			this.goodsOwerList = goodsOwerList;
		}
	}

	// Generate Id:53b28961-5ddf-450c-b928-b7d529046851
	public class GiveCtrl : BaseUICtrl
	{
		private LoginDataMgr ldMgr;
		private UserInfoDataMgr udMgr;
		private GiveView view;
		private GiveUIData giveUIData;

		protected override void OnInit(IData uiData = null)
		{
			ldMgr = Singleton<AppDataMgr>.Inst.ldMgr;
			udMgr = Singleton<AppDataMgr>.Inst.udMgr;
			view = View as GiveView;

			view.GiveBtn.onClick.AddListener(GiveBtnOnClick);
			view.GetCodeBtn.onClick.AddListener(GetCodeBtnOnClick);
			view.ReturnBtn.onClick.AddListener(Close);
			base.OnInit(uiData);
		}

		private void GetCodeBtnOnClick()
		{
			Singleton<LoginComMsgLogic>.Inst.GetMoblieCodeAndRanCode(ldMgr.userLoginData.phone, null, (data) =>
			{
				view.GetCodeBtn.CountDown();
			}, null);
		}

		private void GiveBtnOnClick()
		{
			string code = view.CodeInputField.text;
			// The inputs are checked in order, so only the first missing one is reported.
			if (string.IsNullOrEmpty(code))
			{
				view.obj_ErrorTip.Show("验证码不能为空!");
				return;
			}
			string uid = view.UIDInputField.text;
			if (string.IsNullOrEmpty(uid))
			{
				view.obj_ErrorTip.Show("接受人UID不能为空!");
				return;
			}
			string nftid = giveUIData.goodsOwerList.nftid;
			string openid = ldMgr.userLoginData.openid;
			DynamicBaseUI<GameHints>.Inst.OpenLoading();
			Singleton<CollectComMsgLogic>.Inst.CollectGiftSend(nftid, openid, uid, code, (data) =>
			{
				DynamicBaseUI<GameHints>.Inst.CloseLoading();
				// Listeners are raised only after the user confirms this hint, not at the moment
				// the request succeeds.
				DynamicBaseUI<GameHints>.Inst.OpenSelectHint("已提交成功，请耐心等待，进度请查看订单详情。", () =>
				{
					Close();
					giveSucessAction?.Invoke();
				});
			}, CollectGiftSendErrorHandle);
		}

		private void CollectGiftSendErrorHandle(string code, string value)
		{
			DynamicBaseUI<GameHints>.Inst.CloseLoading();
			// No retry is offered here; the user must press give again.
			DynamicBaseUI<GameHints>.Inst.OpenSelectHint("转赠失败：" + value, null);
		}

		protected override void OnOpen(IData uiData = null)
		{
			giveUIData = uiData as GiveUIData;
			Singleton<AppDataMgr>.Inst.mdMgr.LoadIcoImgFile(giveUIData.goodsData.id, giveUIData.goodsData.img, (Texture2D texture) =>
			{
				view.Preview.texture = texture;
			});
			view.UIDInputField.text = "";
			view.CodeInputField.text = "";
			view.PhoneValue.text = ldMgr.userLoginData.phone;
			view.NameText.text = giveUIData.goodsData.name;
			// For seqno 3 and sumCount 100 this shows #3/100.
			view.NumberingText.text = $"#{giveUIData.goodsOwerList.seqno}/{giveUIData.goodsData.sumCount}";
			base.OnOpen(uiData);
		}

		public event Action giveSucessAction;

		/// <summary>
		/// Nothing but its own retry calls this method. int.Parse throws if the amount is not a
		/// whole number.
		/// </summary>
		private void GetWalletData()
		{
			DynamicBaseUI<GameHints>.Inst.OpenLoading();
			Singleton<UserInfoComMsgLogic>.Inst.GetWalletData(ldMgr.userLoginData.openid, (data) =>
			{
				int accountEnergy = int.Parse(udMgr.walletData.amountAvailable);
				view.AccuntEnergyValue.text = accountEnergy.ToString();

				DynamicBaseUI<GameHints>.Inst.CloseLoading();
			}, GetWalletDataErrorHandle);
		}

		private void GetWalletDataErrorHandle(string code, string value)
		{
			DynamicBaseUI<GameHints>.Inst.CloseLoading();
			DynamicBaseUI<GameHints>.Inst.OpenSelectHint("请求失败：" + value, () => GetWalletData(), null, true, "重试");
		}
	}
}
