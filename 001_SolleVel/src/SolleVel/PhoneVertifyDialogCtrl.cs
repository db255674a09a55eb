/*
 * Phone-code confirm dialog. It shows the logged-in phone, requests an SMS code for it, and on OK
 * passes the typed code to okEvent subscribers without checking it further. Opening and closing
 * scale the dialog over 0.3 seconds with DOTween, and the base close runs only when the shrink
 * ends.
 */
using DG.Tweening;
using System;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class PhoneVertifyDialogData : IData
	{
		public PhoneVertifyDialogData() {
		}
	}

	// Generate Id:01a8ff05-977f-430d-9136-fa1b7b5ef55b
	public class PhoneVertifyDialogCtrl : BaseUICtrl
	{
		private PhoneVertifyDialogView view;
		private LoginDataMgr ldMgr;

		protected override void OnInit(IData uiData = null)
		{
			ldMgr = Singleton<AppDataMgr>.Inst.ldMgr;

			view = View as PhoneVertifyDialogView;
			view.OKBtn.onClick.AddListener(OKBtnOnClick);
			view.CancelBtn.onClick.AddListener(CancelBtnOnClick);
			view.GetCodeBtn.onClick.AddListener(GetCodeBtnOnClick);

			base.OnInit(uiData);
		}

		public void ShowErrorTip(string msg)
		{
			view.obj_ErrorTip.Show(msg);
		}

		/// <summary>
		/// 获取验证码
		/// </summary>
		private void GetCodeBtnOnClick() {
			string phone = ldMgr.userLoginData.phone;
			Singleton<LoginComMsgLogic>.Inst.GetMoblieCode(phone, (data) =>
			{
				view.GetCodeBtn.CountDown();
			}, GetMoblieCodeErrorHandle);
		}

		private void GetMoblieCodeErrorHandle(string code, string value) {
			view.obj_ErrorTip.Show("获取验证码失败：[" + code + "]" + value);
		}

		private void OKBtnOnClick() {
			string code = view.InputField.text;
			if (string.IsNullOrEmpty(code)) {
				// Only an empty input is caught here; whether the code is right is left to whoever
				// handles okEvent.
				view.obj_ErrorTip.Show("您输入的验证码有误，请重新输入。");
				return;
			}
			okEvent?.Invoke(code);
		}

		public event Action<string> okEvent;

		private void CancelBtnOnClick() {
			Close();
		}

		protected override void OnOpen(IData uiData = null)
		{
			// The base open runs first and without uiData; the scale is then set to zero so the
			// dialog grows in from nothing.
			base.OnOpen();
			view.PhoneValue.text = ldMgr.userLoginData.phone;
			transform.localScale = Vector3.zero;
			transform.DOScale(Vector3.one, 0.3f).onComplete += OpenOnComplete;
		}

		protected override void OnClose()
		{
			transform.localScale = Vector3.one;
			transform.DOScale(Vector3.zero, 0.3f).onComplete += CloseOnComplete;
		}

		/// <summary>
		/// 关闭动画完成
		/// </summary>
		private void CloseOnComplete() {
			base.OnClose();
		}

		private void OpenOnComplete() {

		}
	}
}
