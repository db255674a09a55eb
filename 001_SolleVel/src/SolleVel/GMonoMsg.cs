namespace SolleVel
{
    /// <summary>
    /// 消息ID (GMono.RegisterMsg / SendMsg)
    /// </summary>
    public static class GMonoMsg
    {
        /// <summary>选中收藏夹里的一项，数据为 CollectionItemData</summary>
        public const string ON_SELECT_COLLECTION_ITEM = "ON_SELECT_COLLECTION_ITEM";
        /// <summary>显示/隐藏实名认证提示，数据为 bool</summary>
        public const string TOGGLE_ID_VERTIFY_TIP = "TOGGLE_ID_VERTIFY_TIP";
        /// <summary>实名认证成功，无数据</summary>
        public const string VERTIFY_SUCCESS = "VERTIFY_SUCCESS";
    }
}
