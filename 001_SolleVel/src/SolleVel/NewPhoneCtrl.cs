/*
 * Page for binding a new phone number, opened from the phone-verify page. Its return button closes
 * it, and the code and bind buttons are wired to their own handlers.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class NewPhoneCtrl : BaseUICtrl
	{
		NewPhoneView view;
		protected override void OnInit(IData uiData = null)
		{
			view = View as NewPhoneView;
			view.ReturnBtn.onClick.AddListener(ReturnBtnOnClick);
			view.GetCodeBtn.onClick.AddListener(GetCodeBtnOnClick);
			view.BindBtn.onClick.AddListener(BindBtnOnClick);
			base.OnInit(uiData);
		}
		
		void ReturnBtnOnClick()
		{
			Close();
		}
		
		void GetCodeBtnOnClick()
		{
			
		}
		
		void BindBtnOnClick()
		{
			
		}
	}
}
