/*
 * Downloads one remote file straight to disk and reports the outcome through an event.
 * DownLoadRemoteFile rewrites the url with WSNetMgr.ToServer and streams the response into
 * savePath with a DownloadHandlerFile. It polls every 20 ms until the request ends, records
 * progress and byte count, and raises ResourceDownloadCompleted with an error flag. Dispose
 * records the same two values before releasing the request, so DownloadProgress and
 * downloadedBytes still answer afterwards.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// 下载完成的信息
    /// </summary>
    public class ResourceDownloadCompletedEventArgs : EventArgs
    {
        private string mRemoteUrl;
        private string mError;

        /// <summary>
        /// 本地保存路径
        /// </summary>
        public string LocalUrl { get; private set; }

        public ResourceDownloadCompletedEventArgs(string remoteUrl, string localUrl, string error)
        {
            mRemoteUrl = remoteUrl;
            LocalUrl = localUrl;
            mError = error;
        }

        public override string ToString()
        {
            return string.Format("url:{0} path:{1} error:{2}", mRemoteUrl, LocalUrl, mError);
        }
    }

    public delegate void ResourceDownloadCompletedEventHandle(bool error, ResourceDownloadCompletedEventArgs args);

    /// <summary>
    /// 异步下载远程文件到本地（UnityWebRequest + DownloadHandlerFile）
    /// 释放后仍可读到最后的进度和字节数
    /// </summary>
    public class AsyncResourceUD : IDisposable
    {
        private UnityWebRequest mRequest;
        private float mProgress;
        private ulong mDownloadedBytes;

        /// <summary>
        /// 每次下载结束时触发，error 为 true 表示失败
        /// </summary>
        public event ResourceDownloadCompletedEventHandle ResourceDownloadCompleted;

        /// <summary>
        /// 下载进度 0~1
        /// </summary>
        public float DownloadProgress
        {
            get { return mRequest != null ? mRequest.downloadProgress : mProgress; }
        }

        /// <summary>
        /// 已下载的字节数
        /// </summary>
        public ulong downloadedBytes
        {
            get { return mRequest != null ? mRequest.downloadedBytes : mDownloadedBytes; }
        }

        public async Task DownLoadRemoteFile(string url, string savePath)
        {
            // Starting a new download on the same object drops the previous request, and the
            // properties then report the new one.
            mRequest?.Dispose();
            // 指向默认服务器的地址（如图片验证码）同样换成 SOLLEVEL_SERVER
            mRequest = new UnityWebRequest(WSNetMgr.ToServer(url), UnityWebRequest.kHttpVerbGET);
            mRequest.downloadHandler = new DownloadHandlerFile(savePath);
            UnityWebRequestAsyncOperation operation = mRequest.SendWebRequest();
            // Waits in 20 ms steps, so the method returns only after the request has ended,
            // whether it succeeded or not.
            while (!operation.isDone)
            {
                await Task.Delay(20);
            }
            // These fields are what the properties fall back to once the request has been
            // disposed.
            mProgress = mRequest.downloadProgress;
            mDownloadedBytes = mRequest.downloadedBytes;
            string error = mRequest.error;
            if (!string.IsNullOrEmpty(error))
            {
                Debug.LogWarning("下载失败 " + url + " " + error);
            }
            // The flag is true whenever the error text is non-empty. LocalUrl carries savePath, so
            // a handler can remove what was written there, as FunUtils.AsyncDownLoadRes does.
            ResourceDownloadCompleted?.Invoke(!string.IsNullOrEmpty(error), new ResourceDownloadCompletedEventArgs(url, savePath, error));
        }

        public void Dispose()
        {
            // A call before any download, or a second call, finds no request and keeps the values
            // recorded last.
            if (mRequest == null)
            {
                return;
            }
            mProgress = mRequest.downloadProgress;
            mDownloadedBytes = mRequest.downloadedBytes;
            mRequest.Dispose();
            mRequest = null;
        }
    }
}
