namespace SolleVel
{
    /// <summary>
    /// 订单类型，值即 api/collect/GoodsOrder 的 type：0 订购（上链） 1 分赠（转赠）
    /// </summary>
    public enum OrderEnum
    {
        Online = 0,
        GiftSend = 1,
    }

    /// <summary>
    /// 商品的售卖状态
    /// </summary>
    public enum GoodsState
    {
        OnSale,
        WaitSale,
        SaleOut,
    }

    /// <summary>
    /// 藏品的赠送状态，对应 giftState（0 尚未赠予 1 赠予中 2 已被赠予）
    /// </summary>
    public enum GifttState
    {
        CanNotGift = 2,
    }

    /// <summary>
    /// 藏品的上链状态，对应 onlineState（0 未请求上线 1 上线中 2 已上线）
    /// </summary>
    public enum OnlineState
    {
        NotOnline = 0,
        Onlining = 1,
        IsOnline = 2,
    }

    /// <summary>
    /// AR 配置里的交互方式（ArResConfig.interaction）：1 点击位置放置 2 固定位置进入
    /// </summary>
    public enum InteractionEnum
    {
        Point = 1,
        Enter = 2,
    }

    /// <summary>
    /// 请求 AR 文件的平台，值即 api/goods/file 的 platform：1 android 2 ios
    /// </summary>
    public enum GoodsPlatformEnum
    {
        安卓 = 1,
        苹果 = 2,
    }

    public static class GoodsPlatformEnumExtension
    {
        /// <summary>
        /// 平台在请求里的写法
        /// </summary>
        public static string GetEnumName(this GoodsPlatformEnum platform)
        {
            return ((int)platform).ToString();
        }
    }

    /// <summary>
    /// 商品的远程资源类型
    /// </summary>
    public enum RemoteResEnum
    {
        img,
        info,
        publisherimg,
        video,
    }

    /// <summary>
    /// 登录类型：员工、代理
    /// </summary>
    public enum LoginType
    {
        Internal,
        External,
    }

    /// <summary>
    /// 登录状态，默认未登录
    /// </summary>
    public enum LoginState
    {
        None,
        Login,
    }
}
