/*
 * Keeps, for each id, the AR files that have been downloaded and whatever has been loaded from
 * them, and writes the file list to a JSON table after every download. ReadLocalFileConfig
 * restores that table at start-up. GetFileInfoConfig then groups its modules by id into mArFileDic
 * and reads each id's json config early. SetFileDataTOCollect drives a per-id
 * ModelResDownAndLoader and, when asked, loads the id once all its files are in the table.
 * LoadGoodsArFile serves an id from memory, reloads it from disk, or asks the caller to download
 * it, and loading pairs a bundle with its config in either order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SolleVel
{
    public class ModelAndFileMgr : Singleton<ModelAndFileMgr>
    {
        //存储最终状态的列表
        Dictionary<string, ArFile> mArFileDic = new Dictionary<string, ArFile>();
        /// <summary>
        /// One downloader per id, kept for the lifetime of the manager.
        /// </summary>
        Dictionary<string, ModelResDownAndLoader> mModelResDownAndLoaderDic = new Dictionary<string, ModelResDownAndLoader>();
        /// <summary>
        /// Every recorded module of every id; this is what the table file holds.
        /// </summary>
        ArFileInfo mArFileInfo = new ArFileInfo();
        /// <summary>
        /// A bundle action waiting for its id's config. There is one slot per id, so a later bundle
        /// replaces an earlier waiting one.
        /// </summary>
        Dictionary<string, Action> mWaitCfgBundleDic = new Dictionary<string, Action>();

        string mArFileTableDir = string.Empty;
        string mArFileTablePath = string.Empty;

        public override void Init()
        {
            base.Init();
            //确保文件路径是准确的
            mArFileTableDir = PathUtil.GetPersistentDataPath(CommondConst.modelres);
            // The two parts are joined without a separator, so any separator has to come from the
            // constant.
            mArFileTablePath = mArFileTableDir + CommondConst.arfiletable;
        }

        public override void Dispose()
        {
            DisposeDownloader();
            ClearFile();
        }

        void ClearFile()
        {
            foreach (var item in mArFileDic)
            {
                GameObject gameObject = item.Value.targetFile;
                if (gameObject != null)
                {
                    UnityEngine.Object.DestroyImmediate(gameObject);
                }


                foreach (var packet in item.Value.targetTexFile)
                {
                    if (packet.Value != null)
                    {
                        UnityEngine.Object.DestroyImmediate(packet.Value);
                    }
                }
            }

            mArFileDic.Clear();
            // The dictionary is left null and Init does not recreate it, so no other member should
            // run after Dispose.
            mArFileDic = null;
        }

        void DisposeDownloader()
        {
            foreach (var item in mModelResDownAndLoaderDic)
            {
                // This only clears each downloader's callbacks and hasDownload, which ends its
                // progress poll; downloads already running are not cancelled here.
                item.Value.Dispose();
            }
        }

        /// <summary>
        /// The instantiated model and the loaded textures are destroyed with the entry.
        /// </summary>
        public void DelArRes(string id)
        {
            // The modules stay in mArFileInfo, so a later LoadGoodsArFile for this id finds them
            // with no dictionary entry and loads them again from disk.
            if (mArFileDic.ContainsKey(id))
            {
                ArFile arFile = mArFileDic[id];
                if (arFile != null && arFile.targetFile != null)
                {
                    UnityEngine.Object.DestroyImmediate(arFile.targetFile);//删除目标实例
                }
                foreach (var packet in arFile.targetTexFile)
                {
                    if (packet.Value != null) UnityEngine.Object.DestroyImmediate(packet.Value);
                }

                //要从字典中清除
                mArFileDic.Remove(id);
            }
        }

        public void LoadGoodsArFile(string id, Action<ArFile> loadAction, Action downLoadAction)
        {
            // Example: after DelArRes, the id still has modules here but no entry, so the first
            // branch reloads it; an id in neither place goes to downLoadAction.
            List<ArFileModule> tempList = mArFileInfo.arFileList.FindAll((ArFileModule a) => { return a.id == id; });
            if (tempList.Count > 0 && !mArFileDic.ContainsKey(id))
            {
                BatchLoadFileWithCfg(tempList, loadAction);
            }
            else if (mArFileDic.ContainsKey(id))
            {
                ArFile arFile = mArFileDic[id];
                // targetFile is set only when a bundle has been loaded, so an entry made by
                // GetFileInfoConfig alone takes the reload branch.
                if (arFile.targetFile != null)
                {
                    loadAction?.Invoke(arFile);
                }
                else
                {
                    BatchLoadFileWithCfg(arFile.fileInfo.arFileList, loadAction);
                }
            }
            else
            {
                downLoadAction?.Invoke();
            }
        }

        void ResExitsToLoad(ArFileModule afm, Action<ArFile> loadAction)
        {
            string id = afm.id;
            // True when the id is already loaded, and only then is the md5 comparison done.
            bool isLoaded = mArFileDic.ContainsKey(id);
            // A new ArFile made here is stored only by the last line of this method.
            ArFile af = GetTargetAF(id);

            //以下步骤用来检测是否更改了资源
            bool fileChanged = false;
            if (isLoaded)
            {
                string url = afm.data.path;
                // An entry made by an earlier module of this load has no file list yet, and then
                // there is nothing to compare with.
                ArFileModule localAfm = af.fileInfo?.arFileList.Find((ArFileModule a) => { return a.data.path == url; });
                fileChanged = localAfm != null && afm.data.md5 != localAfm.data.md5; //true  为文件修改过
            }

            string fileName = afm.data.name;
            ModelResDownAndLoader mrdl = CreateOrGetDownloader(afm.id);
            mrdl.hasDownload = false; //强制说明不需要下载了 转到本地加载
            string fileType = mrdl.GetFileType(fileName);
            switch (fileType)
            {
                case "png"://是png 贴图
                    // A changed file is left unloaded, and because the method returns here, af is
                    // not stored back either.
                    if (fileChanged) return;
                    mrdl.LoadTargetTexture(afm, (Texture2D tex) =>
                    {
                        // Textures are keyed by save path, so loading the same file again replaces
                        // the entry.
                        af.targetTexFile[afm.savePath] = tex;
                    });
                    break;
                case "json"://是json 加载config
                    if (fileChanged) return;
                    mrdl.LoadTargetFile(afm, (string str) =>
                    {
                        af.config = Newtonsoft.Json.JsonConvert.DeserializeObject<ArResConfig>(str);
                        // Runs and removes a bundle action that arrived before this config.
                        if (mWaitCfgBundleDic.Remove(id, out Action waitingBundle)) waitingBundle();
                    });
                    break;
                case "ab"://是ab 加载asset
                    if (fileChanged) return;
                    mrdl.LoadTargetRes(afm, (AssetBundle asset) =>
                    {
                        Action makeModel = () =>
                        {
                            string asName = af.config.assetName;
                            // LoadAsset returns the asset held in the bundle; nothing here
                            // instantiates it, and the cast expects that asset to be a GameObject.
                            GameObject go = (GameObject)asset.LoadAsset(asName);
                            af.targetFile = go;
                            // loadAction runs only from this branch, so an id without a bundle
                            // file never reports as loaded, and an id with two bundles reports
                            // twice.
                            loadAction?.Invoke(af);
                            // Unload(false) frees the bundle while keeping the object already
                            // loaded from it.
                            asset.Unload(false); //销毁断开与包体的连接
                        };
                        // A bundle read before its json config waits for the config's callback.
                        if (af.config != null) makeModel();
                        else mWaitCfgBundleDic[id] = makeModel;
                    });
                    break;
                default:
                    break;
            }
            // Stores an ArFile that GetTargetAF may have just made; the loads above fill it in
            // later through the captured af.
            mArFileDic[id] = af;
        }

        /// <summary>
        /// 当开启app后 读取本地文件进来
        /// </summary>
        public void ReadLocalFileConfig()
        {
            string path = PathUtil.GetPersistentDataPathForRead(mArFileTablePath);
            // With no table, or with empty content, the index stays as it was, which is empty on a
            // first run.
            if (!IOUtil.ExistsFile(path))
            {
                return;
            }
            string jsonContent = IOUtil.ReadFile(path); //读取数据
            if (string.IsNullOrEmpty(jsonContent))
            {
                return;
            }
            // Replaces the whole in-memory index with the table's content.
            mArFileInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<ArFileInfo>(jsonContent);
            GetFileInfoConfig();
        }


        void BatchLoadFileWithCfg(List<ArFileModule> tempList, Action<ArFile> loadAction)
        {
            // Each module's load is only started here. The loads finish in no set order, which is
            // why ResExitsToLoad lets a bundle wait for its config.
            for (int i = 0; i < tempList.Count; i++)
            {
                ArFileModule afm = tempList[i];
                ResExitsToLoad(afm, loadAction);
            }
        }

        /// <summary>
        /// 获取配置信息
        /// </summary>
        void GetFileInfoConfig()
        {
            // Each module takes the place of the one with the same save path in its id's fileInfo,
            // so calling this again after each download adds no duplicates.
            List<ArFileModule> afmList = mArFileInfo.arFileList;
            //最开始加载需要加载到一个数据结构中去
            for (int i = 0; i < afmList.Count; i++)
            {
                ArFileModule afm = afmList[i];
                string id = afm.id;
                ArFile arf = GetTargetAF(id);
                if (arf.fileInfo == null)
                {
                    arf.fileInfo = new ArFileInfo();
                }
                arf.fileInfo.arFileList.RemoveAll((ArFileModule a) => { return a.savePath == afm.savePath; });
                arf.fileInfo.arFileList.Add(afm);
                mArFileDic[id] = arf;
                // Every module is walked on each call, so every json config is read again, not
                // only the new one.
                LoadArCfgFile(afm);
            }
        }

        /// <summary>
        /// 因为配置文件跟着版本走，每次游玩时加载之前已加载的数据配置
        /// </summary>
        /// <param name="afm"></param>
        void LoadArCfgFile(ArFileModule afm)
        {
            string id = afm.id;
            ModelResDownAndLoader mrdl = CreateOrGetDownloader(id);
            string fileName = afm.data.name;
            ArFile af = GetTargetAF(id);
            string fileType = mrdl.GetFileType(fileName);
            // Only json is read at this stage; textures and bundles wait until the id is loaded.
            switch (fileType)
            {
                case "png"://是png 贴图
                    break;
                case "json"://是json 加载config
                    mrdl.LoadTargetFile(afm, (string str) =>
                    {
                        af.config = Newtonsoft.Json.JsonConvert.DeserializeObject<ArResConfig>(str);
                    });
                    break;
                case "ab"://是ab 加载asset
                    //不加载预载模型
                    break;
                default:
                    break;
            }
            // Stores the ArFile in case GetTargetAF made a new one.
            mArFileDic[id] = af;
        }

        /// <summary>
        /// 单一文件下载器管理 根据Id添加下载内容数据
        /// </summary>
        public void SetFileDataTOCollect(string id, S2C_GoodsFile_Data.S2C_Data[] dataArr, Action<ArFile> loadAction, Action<float> downLoadProgress, bool needLoad)
        {
            ModelResDownAndLoader mrdl = CreateOrGetDownloader(id);
            // Cleared here, then set again by AddDataToCollectAndDownload before it starts a new
            // progress poll.
            mrdl.hasDownload = false;
            // Captured by the per-file callback so that the load runs at most once per call.
            bool loaded = false;
            mrdl.AddDataToCollectAndDownload(id, dataArr, (ArFileModule arFileModel) =>
            {
                // Each successful file is written to the table and regrouped before checking
                // whether the set is complete.
                RemInfoAfterDownload(arFileModel); //每加载一个就记录一次
                GetFileInfoConfig();
                if (needLoad)
                {
                    // Example: a json, a bundle and a png with three different md5s need three
                    // matches, so the third finished file triggers the load.
                    List<ArFileModule> tempList = new List<ArFileModule>();
                    for (int i = 0; i < dataArr.Length; i++)
                    {
                        S2C_GoodsFile_Data.S2C_Data temp = dataArr[i];
                        // Modules are matched by md5 anywhere in the index, and a module is kept
                        // only once per md5.
                        ArFileModule module = mArFileInfo.arFileList.Find((ArFileModule a)=> { return a.data.md5 == temp.md5; });
                        if (module != null && tempList.FindIndex((ArFileModule a) => { return a.data.md5 == module.data.md5; }) < 0)
                        {
                            tempList.Add(module);
                        }
                    }
                    // Loading starts once, when every distinct md5 of dataArr has a matching entry in
                    // the index, that is after the last file is done.
                    if (!loaded && tempList.Count == dataArr.Select((S2C_GoodsFile_Data.S2C_Data d) => d.md5).Distinct().Count())
                    {
                        loaded = true;
                        BatchLoadFileWithCfg(tempList, loadAction);
                    }
                }
            }, (ArFile asset) =>
            {
            }, downLoadProgress);
        }

        /// <summary>
        /// 单个文件下载完成后 记录写入到本地
        /// </summary>
        /// <param name="afm"></param>
        void RemInfoAfterDownload(ArFileModule afm)
        {
            // The entry is matched by save path, so a file with new content replaces the old entry.
            int fileInfoIndex = mArFileInfo.arFileList.FindIndex((ArFileModule a) => { return a.savePath == afm.savePath; });
            if (fileInfoIndex < 0)
            {
                mArFileInfo.arFileList.Add(afm);
            }
            else
            {
                mArFileInfo.arFileList[fileInfoIndex] = afm;
            }

            // The whole index is rewritten after each file, so the table lists every recorded
            // file.
            string targetContent = Newtonsoft.Json.JsonConvert.SerializeObject(mArFileInfo);
            FileUtil.WriteFile(mArFileTablePath, targetContent);
        }

        #region 工具方法
        ArFile GetTargetAF(string id)
        {
            // A missing id gets a fresh ArFile that is not stored here; the callers store it.
            if (!mArFileDic.ContainsKey(id))
            {
                return new ArFile();
            }
            else
            {
                return mArFileDic[id]; //如果在最终库中存在则返回
            }
        }

        ModelResDownAndLoader CreateOrGetDownloader(string id)
        {
            ModelResDownAndLoader back = null;

            ModelResDownAndLoader Create()
            {
                back = new ModelResDownAndLoader();
                mModelResDownAndLoaderDic[id] = back;

                return back;
            }

            // A new downloader is stored by Create; an existing one is reused for later downloads
            // and loads of the id.
            if (!mModelResDownAndLoaderDic.ContainsKey(id))
            {
                return Create();
            }
            back = mModelResDownAndLoaderDic[id];
            return back;
        }

        #endregion
    }
}
