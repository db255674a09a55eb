/*
 * User agreement page that closes itself from its return button; OnOpen only defers to the base
 * class.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class UserAgreementCtrl : BaseUICtrl
	{
		UserAgreementView view;
		protected override void OnInit(IData uiData = null)
		{
			view = View as UserAgreementView;
			view.ReturnBtn.onClick.AddListener(ReturnBtnOnClick);
			base.OnInit(uiData);
		}
		protected override void OnOpen(IData uiData = null)
		{
			base.OnOpen(uiData);
		}
		void ReturnBtnOnClick()
		{
			Close();
		}
	}
}
