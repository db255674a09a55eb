namespace SolleVel
{
    /// <summary>
    /// 有赞商城的地址，由 api/wallet 返回
    /// </summary>
    public static class YZMallInfo
    {
        public static string mall_Url;
        public static string goods_Url;
    }
}
