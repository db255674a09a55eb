using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// 通用方法：时间、下载、加载图片
    /// </summary>
    public static class FunUtils
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 时间戳(毫秒)
        /// </summary>
        public static long DateTimeToStamp(DateTime time)
        {
            return (long)(time.ToUniversalTime() - UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// 按格式解析时间字符串
        /// </summary>
        public static DateTime StringToDateTime(string time, string format)
        {
            return DateTime.ParseExact(time, format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 1: a is later than b, 0: the same time, -1: a is earlier.
        /// </summary>
        public static int CompareTime(DateTime a, DateTime b)
        {
            return a > b ? 1 : (a < b ? -1 : 0);
        }

        /// <summary>
        /// Downloads url into savePath (making its folder), then calls action. A failed download
        /// leaves no file, so the caller can tell by whether the file exists.
        /// </summary>
        public static async void AsyncDownLoadRes(string url, string savePath, Action action)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(savePath));
            using (AsyncResourceUD asyncResourceUD = new AsyncResourceUD())
            {
                asyncResourceUD.ResourceDownloadCompleted += (bool error, ResourceDownloadCompletedEventArgs args) =>
                {
                    if (error)
                    {
                        FileUtil.DeleteFile(args.LocalUrl);
                    }
                };
                await asyncResourceUD.DownLoadRemoteFile(url, savePath);
            }
            action?.Invoke();
        }

        /// <summary>
        /// Loads a local image file into a texture.
        /// </summary>
        public static async void AsyncLoadTextureRes(string path, Action<Texture2D> action)
        {
            using (AsyncResourceUR asyncResourceUR = new AsyncResourceUR())
            {
                path = path.Replace(Application.persistentDataPath, PathUtil.GetPersistentDataPath());
                Texture2D tex = await asyncResourceUR.ReadTexture2D(path);
                action?.Invoke(tex);
            }
        }
    }
}
