/*
 * Downloads page images and other files to local paths, loads images as textures and caches them
 * by local path in mImgDic. Groups are registered with SetResToList, and GetLocalPath maps an id
 * and url to the path recorded in that group. The "other" variants instead build a path from the
 * url's file name inside a per-id page resource folder. Most getters use a cached texture, read
 * the file if it exists, or download it first and then read it; a failed single download deletes
 * the local file and skips the callback. DownLoadTargetDataRes fetches a whole group in sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SolleVel
{
    public class PageFileResMgr : Singleton<PageFileResMgr>
    {
        /// <summary>
        /// Registered groups, one per resId; SetResToList replaces a group with the same id.
        /// </summary>
        List<ResCollect> mResCollectList = new List<ResCollect>();
        /// <summary>
        /// Textures keyed by the local path as passed to LoadLocalImg; an entry can hold null or a
        /// destroyed texture.
        /// </summary>
        Dictionary<string, Texture2D> mImgDic = new Dictionary<string, Texture2D>();

        public override void Init()
        {
            // Starts with an empty group list; textures already cached are kept.
            mResCollectList = new List<ResCollect>();
        }

        public override void Dispose()
        {
            mResCollectList.Clear();
            ClearImgRes();
        }

        /// <summary>
        /// The textures are destroyed and the dictionary is cleared, so later lookups load them
        /// again.
        /// </summary>
        void ClearImgRes()
        {
            foreach (KeyValuePair<string, Texture2D> item in mImgDic)
            {
                if (item.Value != null)
                {
                    UnityEngine.Object.DestroyImmediate(item.Value);
                }
            }
            mImgDic.Clear();
        }

        public async void DownLoadTargetDataRes(string id, Action action = null)
        {
            // If the id has no group, the method returns without calling action.
            int index = mResCollectList.FindIndex(a => a.resId == id);
            if (index < 0)
            {
                Debug.LogWarning("不存在这个" + id + "的信息");
                return;
            }
            List<ResFile> resList = mResCollectList[index].resImgFileList;
            // One downloader serves every file of the group, and the files are fetched one at a
            // time because each one is awaited.
            using (AsyncResourceUD asyncResourceUD = new AsyncResourceUD())
            {
                for (int i = 0; i < resList.Count; i++)
                {
                    RemoteResEnum resType = resList[i].resType;
                    string url = resList[i].downloadUrl;
                    string savePath = resList[i].filePath;

                    // An info entry holds comma-separated lists. The path at position j is used
                    // for the url at position j, so the path list needs at least as many entries
                    // as the url list.
                    if (resType == RemoteResEnum.info)
                    {
                        string[] urlArr = url.Split(',');
                        string[] saveArr = savePath.Split(',');
                        for (int j = 0; j < urlArr.Length; j++)
                        {
                            string tUrl = urlArr[j];
                            string tPath = saveArr[j];
                            if (string.IsNullOrEmpty(tUrl))
                            {
                                continue;
                            }
                            // A file already on disk, or a texture already cached under its path,
                            // is not fetched again.
                            if (CheckResExists(id, tUrl))
                            {
                                continue;
                            }
                            if (mImgDic.ContainsKey(tPath))
                            {
                                continue;
                            }
                            string dir = Path.GetDirectoryName(tPath);
                            if (!Directory.Exists(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }

                            // Each handler is taken off the one downloader after its file, so a later
                            // completion runs only its own.
                            ResourceDownloadCompletedEventHandle onCompleted = (bool error, ResourceDownloadCompletedEventArgs args) =>
                            {
                                if (!error)
                                {
                                    // On success the texture is read and cached; on failure the
                                    // local file is deleted and the loop goes on.
                                    LoadLocalImg(tPath);
                                }
                                else
                                {
                                    FileUtil.DeleteFile(args.LocalUrl);
                                }
                            };
                            asyncResourceUD.ResourceDownloadCompleted += onCompleted;
                            await asyncResourceUD.DownLoadRemoteFile(tUrl, tPath);
                            asyncResourceUD.ResourceDownloadCompleted -= onCompleted;
                        }
                    }
                    else
                    {
                        string tUrl = url;
                        string tPath = savePath;
                        if (string.IsNullOrEmpty(tUrl))
                        {
                            continue;
                        }
                        if (CheckResExists(id, tUrl))
                        {
                            continue;
                        }
                        if (mImgDic.ContainsKey(tPath))
                        {
                            continue;
                        }
                        string dir = Path.GetDirectoryName(tPath);
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }

                        ResourceDownloadCompletedEventHandle onCompleted = (bool error, ResourceDownloadCompletedEventArgs args) =>
                        {
                            if (!error)
                            {
                                LoadLocalImg(tPath);
                            }
                            else
                            {
                                FileUtil.DeleteFile(args.LocalUrl);
                            }
                        };
                        asyncResourceUD.ResourceDownloadCompleted += onCompleted;
                        await asyncResourceUD.DownLoadRemoteFile(tUrl, tPath);
                        asyncResourceUD.ResourceDownloadCompleted -= onCompleted;
                    }
                }
            }
            // Runs after every file has been tried, whether or not each download succeeded.
            action?.Invoke();
        }

        public void ClearTargetGoodsDetailData(string targetId)
        {
            int index = mResCollectList.FindIndex(a => a.resId == targetId);
            if (index < 0)
            {
                Debug.LogWarning("不存在这个" + targetId + "的信息");
                return;
            }
            List<ResFile> tempList = mResCollectList[index].resImgFileList;
            for (int i = 0; i < tempList.Count; i++)
            {
                string filePath = tempList[i].filePath;
                // Only textures cached under a listed filePath are destroyed. The files on disk
                // remain, so the next request reads them again.
                if (mImgDic.ContainsKey(filePath))
                {
                    // Destroy is deferred by Unity to the end of the frame, unlike the
                    // DestroyImmediate used by ClearImgRes.
                    UnityEngine.Object.Destroy(mImgDic[filePath]);
                    mImgDic.Remove(filePath);
                }
            }
        }

        public string CombinePath(string url, string dir)
        {
            string fileName = Path.GetFileName(url);
            return dir + "/" + fileName;
        }

        public string CombinePathArr(string url, string dir)
        {
            // Each url is mapped in order, so the result pairs with the input by position:
            // "u/a.png,u/b.png" with dir "D" gives "D/a.png,D/b.png".
            string[] tempArr = url.Split(',');
            string str = string.Empty;
            for (int i = 0; i < tempArr.Length; i++)
            {
                string temp = tempArr[i];
                if (i == 0)
                {
                    str = CombinePath(temp, dir);
                }
                else if (i == tempArr.Length - 1)
                {
                    str = str + "," + CombinePath(temp, dir);
                }
                else
                {
                    str = str + "," + CombinePath(temp, dir);
                }
            }
            return str;
        }

        public void LoadLocalImgFile(string id, string url, Action<Texture2D> action)
        {
            LoadLocalImgFile(id, url, action, false);
        }

        public void LoadLocalImgFile(string id, string url, Action<Texture2D> action, bool other)
        {
            // With other, the path is built from the url's file name in the per-id page resource
            // folder; otherwise the path recorded for the url in the registered group is used.
            string path = other ? GetOtherPath(id, url) : GetLocalPath(id, url);
            LoadOrDownloadImg(path, id, url, action, other);

        }

        void LoadOrDownloadImg(string path, string id, string url, Action<Texture2D> action, bool other)
        {
            // The existence check recomputes the same path from id, url and other.
            bool exists = CheckResExists(id, url, other);
            if (exists)
            {
                if (!mImgDic.ContainsKey(path))
                {
                    LoadLocalImg(path, action);
                }
                else
                {
                    Texture2D texture2D = mImgDic[path];
                    // Unity's null check is also true for a destroyed texture, so a texture
                    // destroyed elsewhere is read again.
                    if (texture2D == null)
                    {
                        LoadLocalImg(path, action);
                    }
                    else
                    {
                        action?.Invoke(texture2D);
                    }
                }
            }
            else
            {
                // If the download fails, the file is deleted and action is never called.
                DownLoadRemoteRes(url, path, () =>
                {
                    LoadLocalImg(path, action);
                });
            }
        }

        /// <summary>
        /// Same flow as LoadOrDownloadImg, but the callback also receives the requested url.
        /// </summary>
        public void LoadLocalImgFile(string id, string url, Action<Texture2D, string> action, bool other = false)
        {
            string path = other ? GetOtherPath(id, url) : GetLocalPath(id, url);
            if (CheckResExists(id, url, other))
            {
                if (!mImgDic.ContainsKey(path))
                {
                    ActionLoad(path, url, action);
                }
                else
                {
                    if (mImgDic[path] == null)
                    {
                        ActionLoad(path, url, action);
                    }
                    else
                    {
                        action?.Invoke(mImgDic[path], url);
                    }
                }
            }
            else
            {
                DownLoadRemoteRes(url, path, () =>
                {
                    ActionLoad(path, url, action);
                });
            }
        }

        private void ActionLoad(string path, string url ,Action<Texture2D, string> action) {
            LoadLocalImg(path, (Texture2D tex) => 
            {
                action?.Invoke(tex, url);
            });
        }

        bool CheckResExists(string id, string url)
        {
            // Calls with two arguments bind to this overload, which checks the path recorded in
            // the group.
            return CheckResExists(id, url, false);
        }



        bool CheckResExists(string id, string url, bool other = false)
        {
            // GetOtherPath also creates the folder as a side effect, even for this existence
            // check.
            return FileUtil.ExistsFile(other ? GetOtherPath(id, url) : GetLocalPath(id, url));
        }

        public async void DownLoadRemoteRes(string url, string savePath, Action action)
        {
            // A new downloader for each call, disposed once the awaited download ends.
            using (AsyncResourceUD asyncResourceUD = new AsyncResourceUD())
            {
                asyncResourceUD.ResourceDownloadCompleted += (bool error, ResourceDownloadCompletedEventArgs args) =>
                {
                    if (error)
                    {
                        Debug.LogWarning("args:" + args.ToString());
                        FileUtil.DeleteFile(args.LocalUrl);
                    }
                    else
                    {
                        action?.Invoke();
                    }
                };
                await asyncResourceUD.DownLoadRemoteFile(url, savePath);
            }
        }

        /// <summary>
        /// 根据传入路径加载本地图片
        /// </summary>
        public async void LoadLocalImg(string path, Action<Texture2D> action = null)
        {
            using (AsyncResourceUR asyncResourceUR = new AsyncResourceUR())
            {
                string tempPath = path;
                // Only the persistent data path prefix is replaced, and only for reading.
                path = path.Replace(Application.persistentDataPath, PathUtil.GetPersistentDataPath());
                Texture2D tex = await asyncResourceUR.ReadTexture2D(path);
                // The cache key is the path as passed, before the prefix swap, so later lookups by
                // that path find it; whatever the read returns, even null, is cached.
                mImgDic[tempPath] = tex;
                action?.Invoke(tex);
            }
        }

        public void GetTargetVideData(string id, string url, Action<string> action, bool other = false)
        {
            string path = other ? GetOtherPath(id, url) : GetLocalPath(id, url);
            // Without other, a url not registered under the id gives null, and the call ends
            // without a callback.
            if (path == null)
            {
                Debug.LogWarning(id + "资源错误，请检查！");
                return;
            }

            if (CheckResExists(id, url, other))
            {
                // Gives back the local path rather than loading anything.
                action?.Invoke(path);
            }
            else
            {
                DownLoadRemoteRes(url, path, () =>
                {
                    action?.Invoke(path);
                });
            }
        }

        public void GetTargetImgData(string id, string url, Action<Texture2D> action)
        {
            string path = GetLocalPath(id, url);
            if (path == null)
            {
                Debug.LogWarning("资源错误，请检查 !");
                return;
            }

            if (CheckResExists(id, url))
            {
                if (!mImgDic.ContainsKey(path))
                {
                    LoadLocalImg(path, action);
                }
                else
                {
                    // Here a cached entry is returned as it is, even if null or destroyed, unlike
                    // in LoadOrDownloadImg.
                    action?.Invoke(mImgDic[path]);
                }
            }
            else
            {
                DownLoadRemoteRes(url, path, () =>
                {
                    LoadLocalImg(path, action);
                });
            }
        }

        public void GetTargetImgArrData(string id, string url, string totalUrl, Action<Texture2D> action)
        {
            // totalUrl must be the whole comma-separated url string stored in the group, so that
            // the path found is the matching path list.
            string totalPath = GetLocalPath(id, totalUrl);
            if (totalPath == null)
            {
                Debug.LogWarning("资源错误，请检查 !");
                return;
            }

            string[] urlArr = totalUrl.Split(',');
            string[] pathArr = totalPath.Split(',');
            // Paths are walked by position against urlArr, so the url list needs at least as many
            // entries as the path list. A cache hit stops the loop but a load does not, so a url
            // listed twice is read twice; no download is attempted.
            for (int i = 0; i < pathArr.Length; i++)
            {
                string path = pathArr[i];
                if (url == urlArr[i])
                {
                    if (mImgDic.ContainsKey(path))
                    {
                        action?.Invoke(mImgDic[path]);
                        break;
                    }
                    else
                    {
                        LoadLocalImg(path, action);
                    }
                }
            }
        }

        public void GetTargetImgData(string id, string url, Action<Texture2D> action, bool other)
        {
            string path = other ? GetOtherPath(id, url) : GetLocalPath(id, url);
            if (path == null)
            {
                Debug.LogWarning("资源错误，请检查 !");
                return;
            }
            // No existence check and no download: an uncached path is read directly.
            if (mImgDic.ContainsKey(path))
            {
                action?.Invoke(mImgDic[path]);
            }
            else
            {
                LoadLocalImg(path, action);
            }
        }

        string GetOtherPath(string id, string url)
        {
            // The folder comes from PathUtil for pageres and this id, and it is created if
            // missing.
            string saveUIDir = PathUtil.GetPersistentDataPath(CommondConst.pageres, id);
            if (!System.IO.Directory.Exists(saveUIDir))
            {
                System.IO.Directory.CreateDirectory(saveUIDir);
            }
            string fileName = Path.GetFileName(url);
            return saveUIDir + "/" + fileName;
        }

        string GetLocalPath(string id, string url)
        {
            string path = null;
            // Uses the first group with this id and the first file with this exact url; the result
            // is null when either is missing.
            ResCollect rc = mResCollectList.Find(a => a.resId == id);
            if (rc != null)
            {
                ResFile rf = rc.resImgFileList.Find(a => a.downloadUrl == url);
                if (rf != null)
                {
                    path = rf.filePath;
                }
            }
            return path;
        }

        public void SetResToList(ResCollect res)
        {
            // A group with the same resId is replaced in place, keeping its position.
            int index = mResCollectList.FindIndex(a => a.resId == res.resId);
            if (index < 0)
            {
                mResCollectList.Add(res);
            }
            else
            {
                mResCollectList[index] = res;
            }
        }
    }
}
