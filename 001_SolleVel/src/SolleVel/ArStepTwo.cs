/*
 * Downloads the files of one id into a per-id folder under the persistent data path and reads them
 * back as a texture, text or an AssetBundle. ModelResDownAndLoader queues each file as an
 * ArFileModule and starts the queued files one after another, without waiting for a transfer to
 * finish. Every 50 ms it sums the byte counts of its per-md5 ModelSingleDownAndLoader instances to
 * report overall progress. The per-file callback fires only on a successful download, and the load
 * methods reuse the same md5-keyed loaders to read a saved file back. Clearing hasDownload, from
 * here or from a caller, ends the progress polling.
 */
using QFramework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

namespace SolleVel
{
    public class ModelResDownAndLoader
    {
        /// <summary>
        /// Gates the progress loop; the loop, Dispose and callers clear it to stop progress
        /// reports.
        /// </summary>
        public bool hasDownload = false;
        /// <summary>
        /// One loader per file md5. GetMsdl does not store new loaders, so each caller writes its
        /// loader back after use.
        /// </summary>
        Dictionary<string, ModelSingleDownAndLoader> mSingleDownAndLoaderDic = new Dictionary<string, ModelSingleDownAndLoader>();
        private ArFileInfo mArFileInfo;
        /// <summary>
        /// Sum of the server-given lengths of every file queued by this instance, across calls; it
        /// is the denominator of the progress ratio.
        /// </summary>
        private float mTotalLen;
        private System.Action<float> mCurDownLoadProgress;
        private System.Action<ArFile> mLoadAction;
        /// <summary>
        /// Index of the next module to start. It is never reset, so a later
        /// AddDataToCollectAndDownload starts only the modules it added.
        /// </summary>
        private int mCurrIndex = 0;

        public ModelResDownAndLoader()
        {
            Dispose();
            mArFileInfo = new ArFileInfo();
            hasDownload = true;
        }

        public void Dispose()
        {
            mCurDownLoadProgress = null;
            mLoadAction = null;
            hasDownload = false;
        }

        public void AddDataToCollectAndDownload(string id, S2C_GoodsFile_Data.S2C_Data[] dataArr, Action<ArFileModule> downloadFinish, Action<ArFile> loadAction, Action<float> downLoadProgress)
        {
            for (int i = 0; i < dataArr.Length; i++)
            {
                S2C_GoodsFile_Data.S2C_Data fileData = dataArr[i];
                string dir = PathUtil.GetPersistentDataPath(CommondConst.modelres, id);
                string savePath = dir + "/" + fileData.name;
                // Rejects names that resolve outside the id folder, such as one starting with
                // "../". The file is skipped and adds nothing to the total length.
                if (!IsPathInsideDir(dir, savePath))
                {
                    Debug.LogWarning("文件名无效: " + fileData.name);
                    continue;
                }
                ArFileModule afm = new ArFileModule();
                afm.dir = dir;//存储目标文件夹
                afm.id = id;
                afm.savePath = savePath;
                afm.data = fileData;//传入文件信息
                mArFileInfo.arFileList.Add(afm);
                mTotalLen += fileData.length;
            }
            mCurDownLoadProgress = downLoadProgress;
            mLoadAction = loadAction;
            hasDownload = true;

            // Downloads start before the poll, so the loaders are already in the dictionary; the
            // while condition ends the poll at once if the dictionary is empty.
            GetDownloadData(downloadFinish);
            CheckDownloadToShowProgress();
        }


        void GetDownloadData(System.Action<ArFileModule> downloadFinish)
        {
            // Past the end of the list: every queued module has been started.
            if (mCurrIndex >= mArFileInfo.arFileList.Count)
            {
                Debug.Log("下载器实例完成");
                return;
            }

            // StartDownloadRes calls back into this method, so each call starts one module and the
            // recursion walks the rest of the list.
            StartDownloadRes(mArFileInfo.arFileList[mCurrIndex], downloadFinish);
        }

        void StartDownloadRes(ArFileModule fileModule, Action<ArFileModule> downloadFinish)
        {
            //从字典中获取下载器 如果有则返回 没有则新建
            string md5 = fileModule.data.md5;
            ModelSingleDownAndLoader modelSingleDownAndLoader = GetMsdl(md5);

            DirectoryUtil.CreateFolder(fileModule.dir, false);
            string url = fileModule.data.path;
            string fileName = fileModule.data.name; //文件名
            string savePath = fileModule.savePath;
            // On success, downloadFinish runs with this module. A failure reaches only the second
            // callback, which just logs, so downloadFinish never runs for a failed file.
            modelSingleDownAndLoader.DownloadRes(url, savePath, fileName, () =>
            {
                downloadFinish?.Invoke(fileModule);
            }, (AssetBundle asset) =>
            {
                Debug.Log("加载资源");
            });
            mSingleDownAndLoaderDic[md5] = modelSingleDownAndLoader; //存储值 确保正确
            // DownloadRes is async void and does not hold this method until the transfer ends, so
            // the next file starts while this one may still be transferring.
            mCurrIndex++;
            GetDownloadData(downloadFinish);
        }


        async void CheckDownloadToShowProgress()
        {
            await CalTotalProgressToShow();
        }

        async Task CalTotalProgressToShow()
        {
            // The loop ends when hasDownload is cleared, for example by a local load, when
            // progress reaches the threshold, or when no file is downloading any more.
            while (mSingleDownAndLoaderDic.Count > 0 && hasDownload)
            {
                float currCount = 0;
                await Task.Delay(50);
                // The enumerator is advanced once before the loop so that Current is the first
                // entry; the loop then reads Count entries in order.
                Dictionary<string, ModelSingleDownAndLoader>.Enumerator enumerator = mSingleDownAndLoaderDic.GetEnumerator();
                enumerator.MoveNext();
                for (int i = 0; i < mSingleDownAndLoaderDic.Count; i++)
                {
                    currCount += enumerator.Current.Value.downloadedBytes;
                    enumerator.MoveNext();
                }
                // Example: files of 400 and 600 bytes give mTotalLen 1000; with 300 and 600 bytes
                // received, the report is 0.9.
                float progress = currCount / mTotalLen;
                mCurDownLoadProgress?.Invoke(progress);
                // Progress stops at 97.5% rather than 100%; a failed file or a length of 0 never
                // gets there, so the loop also ends once every download has finished.
                if (progress >= 0.975f || !mSingleDownAndLoaderDic.Values.Any((ModelSingleDownAndLoader m) => m.isDownLoading))
                {
                    hasDownload = false;
                    break;
                }
            }
        }

        public void LoadTargetTexture(ArFileModule fileModule, Action<Texture2D> finishAction)
        {
            string md5 = fileModule.data.md5;
            // Reads the saved file through the loader kept for this md5, then stores that loader
            // back so later lookups find it.
            ModelSingleDownAndLoader modelSingleDownAndLoader = GetMsdl(md5);

            string filePath = fileModule.savePath;
            modelSingleDownAndLoader.LoadTargetTexture(filePath, (Texture2D tex) =>
            {
                finishAction?.Invoke(tex); //返回贴图信息
            });
            mSingleDownAndLoaderDic[md5] = modelSingleDownAndLoader; //存储值 确保正确
        }

        public void LoadTargetFile(ArFileModule fileModule, Action<string> finishAction)
        {
            string md5 = fileModule.data.md5;
            ModelSingleDownAndLoader modelSingleDownAndLoader = GetMsdl(md5);

            string filePath = fileModule.savePath;
            modelSingleDownAndLoader.LoadTargetFile(filePath, (string str) =>
            {
                finishAction?.Invoke(str);  //回传字符串
            });
            mSingleDownAndLoaderDic[md5] = modelSingleDownAndLoader; //存储值 确保正确
        }

        public void LoadTargetRes(ArFileModule fileModule, Action<AssetBundle> finishAction)
        {
            string md5 = fileModule.data.md5;
            ModelSingleDownAndLoader modelSingleDownAndLoader = GetMsdl(md5);
            string filePath = fileModule.savePath;
            modelSingleDownAndLoader.LoadTargetAssetbundle(filePath, (AssetBundle asset) =>
            {
                finishAction?.Invoke(asset);
            });
            mSingleDownAndLoaderDic[md5] = modelSingleDownAndLoader; //存储值 确保正确
        }

        public string GetFileType(string fielName)
        {
            // The part after the last dot is returned, so "a.b.png" gives "png".
            string[] arr = fielName.Split('.');  //默认只有后缀名
            // A name without a dot gives one element and is treated as a bundle. "file." gives an
            // empty type, and the match is case-sensitive, so "a.PNG" returns "PNG".
            if (arr.Length <= 1)
            {
                return "ab"; //如果没找到后缀名 默认为ab文件
            }
            return arr[arr.Length - 1];
        }

        private static bool IsPathInsideDir(string dir, string path)
        {
            try
            {
                // The trailing separator stops a sibling folder whose name begins with the same
                // text, such as "123x" next to "123", from counting as inside.
                string fullDir = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                // Ordinal comparison, so the check is case-sensitive.
                return fullPath.StartsWith(fullDir, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                // Paths that GetFullPath rejects count as outside.
                return false;
            }
        }

        private ModelSingleDownAndLoader GetMsdl(string md5)
        {
            if (!mSingleDownAndLoaderDic.ContainsKey(md5))
            {
                // The new loader is not added here; the callers store it under the md5.
                return new ModelSingleDownAndLoader();
            }
            return mSingleDownAndLoaderDic[md5];
        }




    }


    /// <summary>
    /// 下载处理者
    /// </summary>
    public class ModelSingleDownAndLoader : IDisposable
    {
        //当前状态
        public bool isDownLoading;
        /// <summary>
        /// Set by each DownloadRes call and not cleared when its using block ends, so
        /// downloadedBytes still reads from the last downloader.
        /// </summary>
        private AsyncResourceUD mAsyncResourceUD;

        public ModelSingleDownAndLoader()
        {
            isDownLoading = false;
        }

        public void Dispose()
        {
            mAsyncResourceUD.Dispose();
            isDownLoading = false;
        }


        //文件下载方法
        public async void DownloadRes(string url, string savePath, string fileName, Action downloadAction, Action<UnityEngine.AssetBundle> finishAction)
        {
            using (mAsyncResourceUD = new AsyncResourceUD())
            {
                isDownLoading = true;
                // The handler is attached before the download is awaited, so the completion event
                // is caught; isDownLoading goes false only when that event fires.
                mAsyncResourceUD.ResourceDownloadCompleted += (error, args) =>
                {
                    isDownLoading = false;
                    if (!error)
                    {
                        downloadAction?.Invoke();
                    }
                    else
                    {
                        // A failed download calls finishAction with no bundle.
                        finishAction?.Invoke(null);
                    }
                };
                await mAsyncResourceUD.DownLoadRemoteFile(url, savePath);
            }
        }

        //统一获取资源包文件的方法
        public async void LoadTargetAssetbundle(string filePath, Action<UnityEngine.AssetBundle> finishAction)
        {
            using (AsyncResourceUR asyncResourceUR = new AsyncResourceUR())
            {
                // Only the persistent data path prefix is swapped for the path PathUtil returns; a
                // path without that prefix is read as given.
                string path = filePath.Replace(Application.persistentDataPath, PathUtil.GetPersistentDataPath());
                UnityEngine.AssetBundle assetBundle = await asyncResourceUR.ReadAssetBundle(path);
                // The callback runs before the reader is disposed.
                finishAction?.Invoke(assetBundle);
            }
        }

        public async void LoadTargetTexture(string filePath, Action<Texture2D> finishAction)
        {
            using (AsyncResourceUR asyncResourceUR = new AsyncResourceUR())
            {
                string path = filePath.Replace(Application.persistentDataPath, PathUtil.GetPersistentDataPath());
                Texture2D tex = await asyncResourceUR.ReadTexture2D(path);
                finishAction?.Invoke(tex);
            }
        }

        public async void LoadTargetFile(string filePath, Action<string> finishAction)
        {
            using (AsyncResourceUR asyncResourceUR = new AsyncResourceUR())
            {
                string path = filePath.Replace(Application.persistentDataPath, PathUtil.GetPersistentDataPath());
                string readStr = await asyncResourceUR.ReadFileText(path);
                finishAction?.Invoke(readStr);
            }
        }

        public float downloadedBytes
        {
            get
            {
                // Before the first download there is no downloader, so the count is 0.
                if (mAsyncResourceUD != null)
                {
                    // Returns bytes received for the current file.
                    return mAsyncResourceUD.downloadedBytes;
                }
                else
                {
                    return 0f;
                }
            }
        }


    }



}
