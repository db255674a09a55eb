/*
 * Static message strings, the app title used as the share title, and a PriceConvert factor of 100.
 */
using UnityEngine;

namespace SolleVel
{
    public class SysConst
    {
        public static string ErrorTip = "网络异常！请检查设备网络情况后重试。";
        public static float PriceConvert = 100;
        public static string YouZanTip = "即将前往星河藏馆官方有赞商城，请使用当前手机号注册登录";
        public static string MetaBlaz = "星河藏馆";
    }
}
