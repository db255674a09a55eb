/*
 * Fills one pooled entry of the collection list: OnCreate caches the data manager and view once,
 * and OnAllocate binds the entry to new data each time it is reused. The entry shows name,
 * publisher and copy count, plus two images loaded by callback; mCollectionData lets a late image
 * callback check that the entry still shows the data it was started for. The enter button sends
 * ON_SELECT_COLLECTION_ITEM with the allocation data, and the interact button downloads the AR
 * file with a progress hint before opening the AR screen.
 */
using BRIRETO.TencentCloud.Game.Server.Personal;
using SolleVel;
using UnityEngine;

public class CollectionItem : BaseUICtrl, IObj
{
    private CollectionItemView view;
    MallDataMgr mdMgr;
    //当前显示的藏品，图片回调只对它生效
    S2C_CollectList_Data.S2C_Data mCollectionData;
    public void OnCreate()
    {
        mdMgr = AppDataMgr.Inst.mdMgr;
        view = View as CollectionItemView;
    }

    public void OnAllocate(IData initData)
    {
        CollectionItemData data = initData as CollectionItemData;
        S2C_CollectList_Data.S2C_Data collectionData = data.itemData;
        mCollectionData = collectionData;
        // Listeners are cleared because a reused entry would otherwise keep handlers bound to its
        // previous data.
        view.EnterBtn.onClick.RemoveAllListeners();
        view.EnterBtn.onClick.AddListener(() => { SendMsg(GMonoMsg.ON_SELECT_COLLECTION_ITEM, initData); });
        //点击进入AR模式
        view.InteractBtn.onClick.RemoveAllListeners();
        view.InteractBtn.onClick.AddListener(()=> 
        {
            string themeScenesID = collectionData.goods.id;
            Debug.Log("id:" + themeScenesID);
            DynamicBaseUI<GameHints>.Inst.OpenProgressHint("");
                AppDataMgr.Inst.mdMgr.LoadGoodsArFile(
            themeScenesID, (float pro) => { DynamicBaseUI<GameHints>.Inst.UpdateProgressHint(pro); }, true, (ArFile file) =>
            {
                DynamicBaseUI<GameHints>.Inst.CloseProgressHint();
                ArThemeDataInfo arDataInfo = new ArThemeDataInfo();
                arDataInfo.themeid = themeScenesID;
                UIMgr.Inst.OpenUI(UIName.ArSceneUI, arDataInfo);
                UIMgr.Inst.MenuUI.Close();
            });
        });
        gameObject.name = collectionData.goods.name;
        view.Name.text = collectionData.goods.name;
        mdMgr.LoadIcoImgFile(collectionData.goods.id, collectionData.goods.img, 
                        (Texture2D texture)=> { if (mCollectionData == collectionData) view.Preview.texture = texture;});

        view.CompanyName.text = collectionData.goods.publisher;
        mdMgr.LoadIcoImgFile(collectionData.goods.id, collectionData.goods.publisherimg,
                        (Texture2D texture) => { if (mCollectionData == collectionData) view.CompanyIcon.texture = texture; });


        // The count is the number of owned copies, e.g. a list of 3 shows "数量 x 3".
        view.Number.text = $"数量 x { collectionData.list.Length}";
    }

    public void OnRecyle()
    {

    }
   
}
