/*
 * Shows the currently bound phone from the login data, set once at init, and opens the
 * phone-verify page from its bind button. PhoneBindUIData only carries a phone string.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
	public class PhoneBindUIData : IData
	{
		public string Phone;
		public PhoneBindUIData(string phone)
		{
			Phone = phone;
		}
	}
	
	public class PhoneBindCtrl : BaseUICtrl
	{
		PhoneBindView view;
		protected override void OnInit(IData uiData = null)
		{
			view = View as PhoneBindView;
			view.ReturnBtn.onClick.AddListener(ReturnBtnOnClick);
			view.SetBindBtn.onClick.AddListener(SetBindBtnOnClick);
			view.Phone.text = Singleton<AppDataMgr>.Inst.ldMgr.userLoginData.phone;
			base.OnInit(uiData);
		}
		void ReturnBtnOnClick()
		{
			Close();
		}
		void SetBindBtnOnClick()
		{
			view.PhoneVerifyPage.Open();
		}
	}
}
