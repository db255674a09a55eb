/*
 * Step after phone binding: the return button closes the page and the next button opens the
 * new-phone page. PhoneVerifyUIData just wraps a phone string, and the code button has its own
 * handler.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class PhoneVerifyUIData : IData
	{
		public string Phone;
		public PhoneVerifyUIData(string phone)
		{
			Phone = phone;
		}
	}
	
	public class PhoneVerifyCtrl : BaseUICtrl
	{
		PhoneVerifyView view;
		protected override void OnInit(IData uiData = null)
		{
			view = View as PhoneVerifyView;
			view.ReturnBtn.onClick.AddListener(ReturnBtnOnClick);
			view.GetCodeBtn.onClick.AddListener(GetCodeBtnOnClick);
			view.NextBtn.onClick.AddListener(NextBtnOnClick);
			base.OnInit(uiData);
		}
		
		void ReturnBtnOnClick()
		{
			Close();
		}
		
		void GetCodeBtnOnClick()
		{
			
		}
		
		void NextBtnOnClick()
		{
			view.NewPhonePage.Open();
		}
	}
}
