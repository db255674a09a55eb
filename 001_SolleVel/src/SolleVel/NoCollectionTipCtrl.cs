/*
 * Empty-collection tip whose only action is its button, which hands off to the store screen
 * through UIMgr.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	// Generate Id:ffcd6db5-85d4-4c22-90db-c8bedff8891b
	public class NoCollectionTipCtrl : BaseUICtrl
	{
		private NoCollectionTipView view;

		protected override void OnInit(IData uiData = null)
		{
			view = View as NoCollectionTipView;

			view.EnterStoreBtn.onClick.AddListener(()=> 
			{ 
				UIMgr.Inst.EnterStoreUI();
			});

			base.OnInit(uiData);
		}
	}
}
