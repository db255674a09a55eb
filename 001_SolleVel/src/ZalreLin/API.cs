/*
 * Relative paths of the configuration endpoints: the latest config and the config list.
 */
namespace ZalreLin
{
    /// <summary>
    /// 配置接口的地址
    /// </summary>
    public static class API
    {
        public const string ApiConfigLast = "config/last";
        public const string ApiConfigList = "config/list";
    }
}
