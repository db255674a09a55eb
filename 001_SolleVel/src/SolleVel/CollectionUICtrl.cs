/*
 * Drives the collection screen. On open it shows the identity-verification tip if the user is not
 * certified, then fetches the user's collection list by openid. It shows either the empty-state
 * tip or the list through a UISwitcher. A loading overlay covers the request, and a failure offers
 * a retry that repeats the fetch. A selected item arrives as a message and opens the detail page.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
	// Generate Id:5fd72ded-c11f-4a1f-ac10-323204b06b99
	public class CollectionUICtrl : BaseUICtrl
	{
		private CollectDataMgr cdMgr;
		private CollectionUIView view;
		private UISwitcher uiSwitcher;

		protected override void OnInit(IData uiData = null)
		{
			cdMgr = Singleton<AppDataMgr>.Inst.cdMgr;
			uiSwitcher = new UISwitcher();

			view = View as CollectionUIView;
			//注册消息
			RegisterMsg(GMonoMsg.ON_SELECT_COLLECTION_ITEM, OnSelectCollectionItemHandle);
			base.OnInit(uiData);
		}

		protected override void OnOpen(IData uiData = null)
		{
			// The verification tip is shown here and hidden again in OnClose, so it stays up only
			// while this screen is open.
			if (!Singleton<AppDataMgr>.Inst.udMgr.IsCertification())
			{
				SendMsg(GMonoMsg.TOGGLE_ID_VERTIFY_TIP, true);
			}
			GetCollectList();
			base.OnOpen(uiData);
			// The rebuild waits 0.1 seconds so newly shown content is in place before layout sizes
			// are recomputed; a vertical normalized position of 1 starts the scroll at the top.
			Delay(0.1f, () => { LayoutRebuilder.ForceRebuildLayoutImmediate(view.Content.GetComponent<RectTransform>()); });
			view.ScrollPage.verticalNormalizedPosition = 1;
		}

		protected override void OnClose()
		{
			base.OnClose();
			SendMsg(GMonoMsg.TOGGLE_ID_VERTIFY_TIP, false);
		}

		private void GetCollectList()
		{
			DynamicBaseUI<GameHints>.Inst.OpenLoading();
			string openid = Singleton<AppDataMgr>.Inst.ldMgr.userLoginData.openid;
			Singleton<CollectComMsgLogic>.Inst.GetCollectList(openid, (data) =>
			{
				// The callback reads the list from cdMgr, not from data, so it relies on the
				// request having stored its result there first.
				if (cdMgr.collectListData.Length == 0)
				{
					uiSwitcher.Switch2NewUI(view.NoCollectionTip, null);
				}
				else
				{
					uiSwitcher.Switch2NewUI(view.CollectionsList, new CollectionsListData(view.CollectionItemTemplate));
				}
				DynamicBaseUI<GameHints>.Inst.CloseLoading();
			}, GetCollectListErrorHandle);
		}

		private void GetCollectListErrorHandle(string code, string value)
		{
			DynamicBaseUI<GameHints>.Inst.CloseLoading();
			DynamicBaseUI<GameHints>.Inst.OpenSelectHint("请求失败：" + value, () => GetCollectList(), null, true, "重试");
		}

		private void OnSelectCollectionItemHandle(object obj)
		{
			view.CollectionInfoScrollPage.Open(obj as IData);
		}
		public string TestOpenid="";
	}
}
