/*
 * Bottom menu bar with four tab buttons kept in a SingleSelector so one is marked selected; each
 * click marks its button and opens the matching UI. Other code can switch tabs through the Enter
 * methods, which fire the button's own click, and a TOGGLE_ID_VERTIFY_TIP message shows or hides
 * the verification tip.
 */
using System;
using GF.SimpleUIKit;
using QFramework;

namespace SolleVel
{
	public class MenuUICtrl : BaseUICtrl
	{
		SingleSelector singleSelector;
		MenuUIView view;

		protected override void OnInit(IData uiData = null)
		{
			base.OnInit(uiData);
			
			view = View as MenuUIView;
			var menuBtns = new MenuBtn[]
			{
				view.FrontBtn, 
				view.StoreBtn,
				view.CollectionBtn,
				view.MineBtn
			};
			
			singleSelector = new SingleSelector(menuBtns);
			view.FrontBtn.AddOnClickListener(FrontBtnOnClick);
			view.StoreBtn.AddOnClickListener(StoreBtnOnClick);
			view.CollectionBtn.AddOnClickListener(CollectionBtnOnClick);
			view.MineBtn.AddOnClickListener(MineBtnOnClick);
			// The verify tip's button opens the Mine tab rather than a page of its own.
			view.Go2IdVertifyBtn.onClick.AddListener(EnterMineUI);

			RegisterMsg(GMonoMsg.TOGGLE_ID_VERTIFY_TIP, ToggleIdVertifyTip);
		}

		void ToggleIdVertifyTip(object obj)
		{
			// Convert.ToBoolean gives false for null, so a message without a payload hides the
			// tip.
			var active = Convert.ToBoolean(obj);
			view.IdVertifyTip.gameObject.SetActive(active);
		}

		void SetSelectedItem(ISelectable iSelectable)
		{
			singleSelector.SelectItem(iSelectable);
		}

		void MineBtnOnClick()
		{
			SetSelectedItem(view.MineBtn);
			UIMgr.Inst.OpenUI(UIName.MineUI);
		}

		void CollectionBtnOnClick()
		{
			SetSelectedItem(view.CollectionBtn);
			UIMgr.Inst.OpenUI(UIName.CollectionUI);
		}

		void StoreBtnOnClick()
		{
			SetSelectedItem(view.StoreBtn);
			UIMgr.Inst.OpenUI(UIName.StoreUI);
		}

		void FrontBtnOnClick()
		{
			SetSelectedItem(view.FrontBtn);
			UIMgr.Inst.OpenUI(UIName.FrontUI);
		}
		
		public void EnterFrontUI() => view.FrontBtn.onClick?.Invoke();

		public void EnterMineUI() => view.MineBtn.onClick?.Invoke();
		
		public void EnterStoreUI() => view.StoreBtn.onClick?.Invoke();
	}
}
