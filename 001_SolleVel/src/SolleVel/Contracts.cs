namespace SolleVel
{
    /// <summary>Data handed to a page (Open/Init) or to a pooled item (Allocate).</summary>
    public interface IData { }

    /// <summary>Life cycle of an item kept by ObjPoolMono.</summary>
    public interface IObj
    {
        void OnCreate();
        void OnAllocate(IData initData);
        void OnRecyle();
    }

    /// <summary>A page that UIMgr and UISwitcher open and close.</summary>
    public interface IUI
    {
        IUI Open(IData uiData = null);
        void Close();
    }

    public enum UIState { Close, Open }

    /// <summary>The top-level pages that UIMgr switches between.</summary>
    public enum UIName { FrontUI, StoreUI, CollectionUI, MineUI, ArSceneUI }
}
