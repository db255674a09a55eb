/*
 * Downloads a batch of remote files one after another to local paths, then hands back the
 * collected completion arguments once the whole batch ends. ResourceAsyncMgr only creates an
 * AsyncResourceBD and starts it. The batch awaits one AsyncResourceUD at a time and keeps it in
 * mCurrent, so DownloadProgress can blend the finished files with the progress of the running one.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SolleVel
{
    /// <summary>
    /// 资源的异步下载管理
    /// </summary>
    public class ResourceAsyncMgr : Singleton<ResourceAsyncMgr>
    {
        /// <summary>
        /// 批量下载，remoteUrls 与 localPaths 一一对应，依次下载，全部结束后回传每个文件的结果
        /// </summary>
        public AsyncResourceBD DownLoadBatchResrouces(string[] remoteUrls, string[] localPaths, Action<List<ResourceDownloadCompletedEventArgs>> completed)
        {
            AsyncResourceBD batch = new AsyncResourceBD();
            batch.DownLoad(remoteUrls, localPaths, completed);
            return batch;
        }
    }

    /// <summary>
    /// 一批文件的下载，DownloadProgress 为整批的进度 0~1
    /// </summary>
    public class AsyncResourceBD
    {
        /// <summary>
        /// The downloader in flight, read by DownloadProgress; null between files and after the
        /// batch ends.
        /// </summary>
        private AsyncResourceUD mCurrent;
        private int mFinishCount;
        private int mTotalCount;

        public float DownloadProgress
        {
            get
            {
                // An empty batch counts as complete instead of dividing by zero.
                if (mTotalCount == 0)
                {
                    return 1;
                }
                float current = mCurrent != null ? mCurrent.DownloadProgress : 0;
                // Example: with 4 files, 1 finished and the current one at 0.5, the result is (1 +
                // 0.5) / 4 = 0.375.
                return (mFinishCount + current) / mTotalCount;
            }
        }

        /// <summary>
        /// Because the method is async void, the caller gets control back at the first await, so
        /// the end of the batch is only reported through completed.
        /// </summary>
        public async void DownLoad(string[] remoteUrls, string[] localPaths, Action<List<ResourceDownloadCompletedEventArgs>> completed)
        {
            mTotalCount = remoteUrls.Length;
            List<ResourceDownloadCompletedEventArgs> results = new List<ResourceDownloadCompletedEventArgs>();
            for (int i = 0; i < remoteUrls.Length; i++)
            {
                // The target folder is created first; CreateDirectory does nothing if the folder
                // already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(localPaths[i]));
                using (mCurrent = new AsyncResourceUD())
                {
                    // Each download is awaited before the next starts, so results fill in file
                    // order.
                    mCurrent.ResourceDownloadCompleted += (error, args) => results.Add(args);
                    await mCurrent.DownLoadRemoteFile(remoteUrls[i], localPaths[i]);
                }
                // Cleared before mFinishCount grows, so a finished file is not counted twice by
                // DownloadProgress.
                mCurrent = null;
                mFinishCount++;
            }
            completed?.Invoke(results);
        }
    }
}
