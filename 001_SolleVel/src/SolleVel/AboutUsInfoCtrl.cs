/*
 * Sub-page controller whose only behavior is closing itself from its return button.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;


namespace SolleVel
{
	public class AboutUsInfoCtrl : BaseUICtrl
	{
		AboutUsInfoView view;
		protected override void OnInit(IData uiData = null)
		{
			view = View as AboutUsInfoView;
			view.ReturnBtn.onClick.AddListener(Close);
			base.OnInit(uiData);
		}
	}
}
