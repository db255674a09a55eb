/*
 * Hosts the real-name verification flow and switches between three child pages through a
 * UISwitcher: submit, failed and finished. On open, a certified user goes straight to the finished
 * page with the stored name and ID, and others to the submit page. A VERTIFY_SUCCESS message moves
 * to the finished page, a failed submit moves to the failed page carrying the entered info, and
 * re-verify returns to submit.
 */
using QFramework;

namespace SolleVel
{
	public class IdVertifyCtrl : BaseUICtrl
	{
		private IdVertifyView view;
		private UISwitcher uiSwitcher;

		protected override void OnInit(IData uiData)
		{
			uiSwitcher = new UISwitcher();
			view = View as IdVertifyView;
			RegisterMsg(GMonoMsg.VERTIFY_SUCCESS, OnVertifySuccess);
			view.ReturnBtn.onClick.AddListener(ReturnBtnOnClick);
			view.SubmitVertifyPage.OnVertifyFailed += SubmitVertifyPage_OnVertifyFailed;
			view.VerifyFailedPage.OnReVerify += VerifyFailedPage_OnReVerify;
			base.OnInit(uiData);
		}

		void OnVertifySuccess(object obj)
		{
			uiSwitcher.Switch2NewUI(view.VerifyFinishPage);
		}

		protected override void OnOpen(IData uiData = null)
		{
			var udMgr = Singleton<AppDataMgr>.Inst.udMgr;
			if(udMgr.IsCertification())
			{
				uiSwitcher.Switch2NewUI(view.VerifyFinishPage, new IdInfo(udMgr.userInfoData.realname, udMgr.userInfoData.idcard));
			}
			else
			{
				uiSwitcher.Switch2NewUI(view.SubmitVertifyPage);
			}

			UIMgr.Inst.MenuUI.Close();
			base.OnOpen(uiData);
		}

		protected override void OnClose()
		{
			UIMgr.Inst.MenuUI.Open();
			base.OnClose();
		}

		void VerifyFailedPage_OnReVerify()
		{
			uiSwitcher.Switch2NewUI(view.SubmitVertifyPage);
		}

		void SubmitVertifyPage_OnVertifyFailed(IdInfo data)
		{
			uiSwitcher.Switch2NewUI(view.VerifyFailedPage, data);
		}

		void ReturnBtnOnClick()
		{
			Close();
		}
	}
}
