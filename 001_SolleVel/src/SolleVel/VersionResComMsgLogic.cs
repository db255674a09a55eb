/*
 * Asks the server for the latest app version for the running platform and leads the user through
 * updating. CheckAppVersion compares version numbers and ends in either needUpdate, with the
 * package URL and whether the update is forced, or upToDate. TipToDownloadApk shows a confirm
 * popup whose confirm runs DownloadPkg. On iPhone DownloadPkg opens the URL. Elsewhere it
 * downloads the package into the persistent folder, passes the downloader to startDownload for
 * progress, then installs it through an Android Java call, and offers a retry when a forced update
 * fails.
 */
using System;
using System.IO;
using UnityEngine;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// 版本检查和安装包更新的逻辑层
    /// </summary>
    public class VersionResComMsgLogic : Singleton<VersionResComMsgLogic>
    {
        /// <summary>
        /// 检查当前平台的最新版本
        /// </summary>
        /// <param name="platform">1 安卓 2 苹果</param>
        /// <param name="needUpdate">有新版本：下载地址，是否强制更新</param>
        /// <param name="upToDate">已是最新版本</param>
        /// <param name="errAction"></param>
        public void CheckAppVersion(int platform, Action<string, bool> needUpdate, Action upToDate, ErrCodeEventHandle errAction = null)
        {
            // 服务器的客户端平台 2:安卓APK 3:IOS
            int type = platform == 2 ? 3 : 2;
            C2S_VersionLatest_Msg msg = new C2S_VersionLatest_Msg(new C2S_VersionLatest_Data(type));
            // A null response ends the check here without calling upToDate, needUpdate or
            // errAction.
            msg.Send((data) => {
                if (data == null) return;
                if (!data.success) {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                // Each of these counts as up to date: missing data, a missing latest version, or a
                // server version no newer than Application.version (which includes one IsNewer
                // cannot parse).
                if (data.data == null || data.data.lastVersion == null || !IsNewer(data.data.lastVersion.id))
                {
                    upToDate?.Invoke();
                    return;
                }
                // 最新版本标记为必要更新，或当前版本低于必须安装的版本时强制更新
                bool forced = data.data.lastVersion.necessary == "1"
                    || (data.data.necessaryVersion != null && IsNewer(data.data.necessaryVersion.id));
                // Example: installed 1.2.0, latest 1.4.0 marked optional, necessary 1.3.0;
                // IsNewer("1.3.0") is true, so forced is true.
                needUpdate?.Invoke(data.data.lastVersion.path, forced);
            }, errAction);
        }

        /// <summary>
        /// 关于页的检查更新：有新版本就提示下载，下载开始时回传下载器
        /// </summary>
        public void GetAppVerToCheckUpdata(Action<AsyncResourceUD> startDownload, Action upToDate, ErrCodeEventHandle errAction = null)
        {
            // Maps the runtime to CheckAppVersion's platform codes: 2 for iPhone, 1 for anything
            // else.
            int platform = Application.platform == RuntimePlatform.IPhonePlayer ? 2 : 1;
            CheckAppVersion(platform, (url, forced) => {
                // No skip action is given, so nothing more runs after an optional update is
                // declined or fails.
                TipToDownloadApk(url, forced, startDownload, null);
            }, upToDate, errAction);
        }

        /// <summary>
        /// 提示有新版本，确认后下载安装包，强制更新时不能取消
        /// </summary>
        /// <param name="url">安装包地址</param>
        /// <param name="forced">是否强制更新</param>
        /// <param name="startDownload">开始下载，回传下载器用于显示进度</param>
        /// <param name="skip">不更新，继续使用</param>
        public void TipToDownloadApk(string url, bool forced, Action<AsyncResourceUD> startDownload, Action skip)
        {
            string title = forced ? "发现新版本，需要更新后才能继续使用" : "发现新版本，是否现在更新？";
            // The confirm lambda captures all four arguments, so DownloadPkg can call itself again
            // with them for a retry.
            DynamicBaseUI<GameHints>.Inst.OpenSelectHint(title, () => DownloadPkg(url, forced, startDownload, skip), skip, forced);
        }

        /// <summary>
        /// 苹果打开商店地址；安卓下载安装包后安装，失败时强制更新可重试，否则继续使用
        /// </summary>
        async void DownloadPkg(string url, bool forced, Action<AsyncResourceUD> startDownload, Action skip)
        {
            // On iPhone the update goes through the URL, which is only opened and never
            // downloaded.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL(url);
                return;
            }
            // The package is saved under its own file name in the persistent folder, so a retry
            // writes to the same path.
            string savePath = Application.persistentDataPath + "/" + Path.GetFileName(url);
            bool downloaded = false;
            using (AsyncResourceUD asyncResourceUD = new AsyncResourceUD())
            {
                // downloaded stays false unless the completion event reports no error.
                asyncResourceUD.ResourceDownloadCompleted += (error, args) => downloaded = !error;
                // The downloader is handed out before the await, so the caller can show its
                // progress while it runs.
                startDownload?.Invoke(asyncResourceUD);
                await asyncResourceUD.DownLoadRemoteFile(url, savePath);
            }
            // The progress popup closes whatever the outcome.
            DynamicBaseUI<GameHints>.Inst.CloseProgressHint();
            // Installing is tried only after a successful download, and a successful install ends
            // the update.
            if (downloaded && InstallApk(savePath))
            {
                return;
            }
            if (forced)
            {
                // A forced update offers only a retry, which runs DownloadPkg again with the same
                // arguments.
                DynamicBaseUI<GameHints>.Inst.OpenSelectHint("更新失败，请重试", () => DownloadPkg(url, forced, startDownload, skip));
                return;
            }
            // On an optional update the failure is reported and the app carries on through skip.
            DynamicBaseUI<GameHints>.Inst.OpenGameHint("更新失败");
            skip?.Invoke();
        }

        bool InstallApk(string path)
        {
            // Calls a static installAPK method on the app's Android activity class; the bool it
            // returns decides whether the install counts as done.
            AndroidJavaClass jc = new AndroidJavaClass("example.administrator.myapplication.MainActivity");
            return jc.CallStatic<bool>("installAPK", path);
        }

        /// <summary>
        /// 服务器版本是否比当前版本新，按数字比较（1.10.0 比 1.9.0 新）
        /// </summary>
        bool IsNewer(string version)
        {
            // If System.Version cannot parse either string, an error is logged and the version
            // counts as not newer, so the check reports up to date.
            try
            {
                Debug.Log("当前版本:" + Application.version + "...服务器版本:" + version);
                return new Version(Application.version) < new Version(version);
            }
            catch (Exception e)
            {
                Debug.LogError("请检查版本号格式是否有误!" + e);
                return false;
            }
        }
    }
}
