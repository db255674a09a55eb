/*
 * Turns an error code string into a message for ErrCodeEventHandle callbacks, using a table that
 * the static constructor fills once and a public static field shares.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLin
{
    public delegate void ErrCodeEventHandle(string code, string desc);

    public static class WSNetErrCode
    {
        public static Dictionary<string, string> ErrCodeDic;

        public static string GetWSNetErrCode(string code)
        {
            // A null code throws from TryGetValue; an unknown code falls through to the generic
            // message below.
            ErrCodeDic.TryGetValue(code, out var v);

            if (v == null)
                v = "请求服务器失败！发生未知错误。";

            return v;
        }

        static WSNetErrCode()
        {
            // Each key must be unique, because Dictionary.Add throws on a duplicate and the type
            // would then fail to initialize.
            ErrCodeDic = new Dictionary<string, string>();
            ErrCodeDic.Add("1", "请求成功");
            ErrCodeDic.Add("404", "网络错误!请检查网络设置");
            ErrCodeDic.Add("6206", "登陆失效!");
            ErrCodeDic.Add("-100", "服务器错误!");
            ErrCodeDic.Add("10010", "用户未登录或登陆信息过期!");
            ErrCodeDic.Add("10011", "未找到用户工作组或工作组被禁用!");
            ErrCodeDic.Add("11010", "用户名或密码错误!");
            ErrCodeDic.Add("12020", "资源编号错误/资源已删除!");
            ErrCodeDic.Add("12021", "操作平台参数错误!");
            ErrCodeDic.Add("13020", "文件不存在或格式有误!");
            ErrCodeDic.Add("13021", "点位编号错误/点位已被禁用!");
            ErrCodeDic.Add("13031", "点位编号错误/点位已被禁用!");
            ErrCodeDic.Add("13043", "这个点位未上传过任何配置!");
        }
    }
}
