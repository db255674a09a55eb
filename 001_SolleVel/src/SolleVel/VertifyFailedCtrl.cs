/*
 * Failed-verification page showing the name and ID that were submitted. OnOpen needs an IdInfo in
 * uiData. Both the return and re-verify buttons raise OnReVerify, which sends the host back to the
 * submit page.
 */
using QFramework;

namespace SolleVel
{
	public class VertifyFailedCtrl : BaseUICtrl
	{
		VertifyFailedView view;

		public event System.Action OnReVerify;

		protected override void OnInit(IData uiData = null)
		{
			view = View as VertifyFailedView;
			view.ReturnBtn.onClick.AddListener(ReturnBtnOnClick);
			view.ReVerifyBtn.onClick.AddListener(ReVerifyBtnOnClick);
			base.OnInit(uiData);
		}

		protected override void OnOpen(IData uiData = null)
		{
			var idInfo = uiData as IdInfo;
			view.NameText.text = idInfo.realName;
			view.IDText.text = idInfo.id;
			base.OnOpen(uiData);
		}

		void ReturnBtnOnClick()
		{
			OnReVerify?.Invoke();
		}

		void ReVerifyBtnOnClick()
		{
			OnReVerify?.Invoke();
		}
	}
}
