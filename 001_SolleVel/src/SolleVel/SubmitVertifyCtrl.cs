/*
 * Form page for real-name verification. Each open clears the name and ID inputs; submit requires
 * both, logging an error and stopping if either is empty, then sends them with the user's openid
 * to the ID card check. Success broadcasts VERTIFY_SUCCESS, which the hosting screen uses to
 * switch pages; failure raises OnVertifyFailed with the entered values and shows the server
 * message in a prompt.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class SubmitVertifyCtrl : BaseUICtrl
	{
		SubmitVertifyView view;

		public event System.Action<IdInfo> OnVertifyFailed;

		protected override void OnInit(IData uiData = null)
		{
			view = View as SubmitVertifyView;
			view.SubmitBtn.onClick.AddListener(SubmitBtnOnClick);
			base.OnInit(uiData);
		}

		protected override void OnOpen(IData uiData = null)
		{
			view.NameInpt.text = null;
			view.IDInpt.text = null;
			base.OnOpen(uiData);
		}

		void SubmitBtnOnClick()
		{
			string name = view.NameInpt.text;
			string id = view.IDInpt.text;
			if (string.IsNullOrEmpty(name))
			{
				Debug.LogError("姓名不能为空！");
				return;
			}

			if (string.IsNullOrEmpty(id))
			{
				Debug.LogError("输入身份证号码或名称！");
				return;
			}

			string openId = Singleton<AppDataMgr>.Inst.ldMgr.userLoginData.openid;
			Singleton<UserInfoComMsgLogic>.Inst.CheckIdCard(name, id, openId,
				(S2C_IdCardCheck_Data.S2C_Data data) =>
				{
					// CheckIdCard stores the data before this runs, so the finished page reads the
					// new values when it opens.
					SendMsg(GMonoMsg.VERTIFY_SUCCESS);
				},
				CheckIdCardErrorHandle);
		}

		void CheckIdCardErrorHandle(string code, string value)
		{
			OnVertifyFailed?.Invoke(new IdInfo(view.NameInpt.text, view.IDInpt.text));
			// A null message becomes an empty string before it reaches the prompt.
			DynamicBaseUI<GameHints>.Inst.OpenSelectHint(value ?? "", null);
		}
	}
}
