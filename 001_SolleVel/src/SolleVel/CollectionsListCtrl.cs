/*
 * Builds the collection list from pooled items. The template handed in at init seeds an object
 * pool parented to this transform. Each open allocates one item per entry in the collect data
 * manager's list, and each close returns every item to the pool.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
	public class CollectionsListData : IData
	{
		public CollectionItem CollectionItemTemplate;

		public CollectionsListData(CollectionItem collectionItemTemplate) {
			this.CollectionItemTemplate = collectionItemTemplate;
		}
	}

	// Generate Id:3a6cf49e-db9d-414b-8f3a-fe7d0e271574
	public class CollectionsListCtrl : BaseUICtrl
	{
		private ObjPoolMono<CollectionItem> CollectionItemPool;
		private CollectDataMgr cdMgr;

		protected override void OnInit(IData uiData = null)
		{
			cdMgr = Singleton<AppDataMgr>.Inst.cdMgr;
			CollectionsListData p = uiData as CollectionsListData;
			CollectionItemPool = new ObjPoolMono<CollectionItem>(p.CollectionItemTemplate, transform);
			base.OnInit(uiData);
		}

		protected override void OnOpen(IData uiData = null)
		{
			InitCollectionsListUI();
			base.OnOpen(uiData);
		}

		protected override void OnClose()
		{
			// Recycling on close keeps the next open from adding a second copy of every item.
			CollectionItemPool.RecyleAll();
			base.OnClose(); 
		}

		private void InitCollectionsListUI()
		{
			S2C_CollectList_Data.S2C_Data[] allGoodsData = cdMgr.collectListData;
			for (int i = 0; i < allGoodsData.Length; i++)
			{
				CollectionItemPool.Allocate(new CollectionItemData(allGoodsData[i]));
			}
		}
	}
}
