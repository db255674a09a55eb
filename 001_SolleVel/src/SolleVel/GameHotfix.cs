/*
 * Drives the startup screen: after an AR availability check it resets the loading UI, waits for
 * network access, runs an Android package version check, prepares the model library and then loads
 * the Login scene. Each step hands control to the next through callbacks: NetworkDetector,
 * CheckNetwork, LuancherApp, UpdatePkgDetector, UpdateModelDetector, then StartGame. Download
 * loaders are kept in fields so that OnUpdate can poll their progress into the progress hint or
 * the bound progress bar each frame. The model-list path fills _modelRobotDic from server replies,
 * compares it with ModelSys.baseDic by md5 and downloads only the changed models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.XR.ARFoundation;

namespace SolleVel
{
    public class GameHotfix : HotfixDynamicUI<GameHotfix>
    {
        private AsyncResourceUD mAsyncResourceUDPkg = null;

        /// <summary>
        /// 历任用户打开APP时控制需要较长时间初始化的处理流程都放在Start
        /// </summary>
        /// <returns></returns>
        IEnumerator Start()
        {

            // CheckAvailability is awaited only while the state is unknown, and Install only when
            // the device reports it needs one; startup continues whatever the final state is,
            // Unsupported included.
            if (ARSession.state == ARSessionState.CheckingAvailability || ARSession.state == ARSessionState.None)
                yield return ARSession.CheckAvailability();

            if (ARSession.state == ARSessionState.NeedsInstall)
                yield return ARSession.Install();

            //AR
            Debug.Log("当前手机的支持情况为 "+(ARSession.state != ARSessionState.Unsupported));

            // Reading Inst makes the ModelSys singleton exist before the UI flow starts using it.
            _ = Singleton<ModelSys>.Inst;

            OnEnterUI();

        }
        
        public override void OnEnterUI()
        {
            // base.OnEnterUI runs first because it chooses the horizontal or vertical bind that
            // InitTran then writes to.
            base.OnEnterUI();
            InitTran();
            NetworkDetector();
        }
        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Both progress pollers run every frame and do nothing until their loader exists and
            // reports progress above zero.
            UpdateHintsProgress();
            UpdateModelProgress();
        }

        /// <summary>
        /// 做是否可以联网的检查，如果不可以联网就弹窗提示重试
        /// 如果可以联网，则进入检查版本是否有强制更新
        /// </summary>
        public void NetworkDetector()
        {
            CheckNetwork();
        }

        /// <summary>
        /// 检查网络是否可用，不可用就弹窗提示重试
        /// 可用就启动app
        /// </summary>
        void CheckNetwork()
        {
            // When the network is unreachable, the hint's retry action calls NetworkDetector
            // again, so the check repeats and nothing else proceeds until the network is
            // reachable.
            if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)           //网络不可用   
            {
                DynamicBaseUI<GameHints>.Inst.OpenSelectHint("请检查设备网络情况后重试", NetworkDetector, null, true, "重试");
                return;
            }
            LuancherApp();
        }

        /// <summary>
        /// 启动app
        /// </summary>
        void LuancherApp()
        {
            UpdatePkgDetector();
        }


        public string iosHotfixPath = "https://apps.apple.com/cn/app/sample-ar/id0000000000";
        /// <summary>
        /// 检查大包更新
        /// 下载完成后就校验
        /// 如果校验没有更新就进行接下来的流程
        /// 如果校验要更新就弹窗提示强制更新
        /// </summary>
        public void UpdatePkgDetector()
        {
            // 2 marks iOS and 1 marks every other platform; the value is passed to CheckAppVersion
            // as is.
            int platform = UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer ? 2 : 1;

            if (platform == 2) //苹果不走大包更新
            {
                UpdateModelDetector();
                return;
            }

            // The first callback receives a url and a forced flag and passes them to
            // TipToDownloadApk together with SetDownloader, which receives a loader, and
            // UpdateModelDetector. The second callback goes straight to UpdateModelDetector.
            // Failures go to ErrorHandle, and the flow stops there.
            Singleton<VersionResComMsgLogic>.Inst.CheckAppVersion(platform, (url, forced) => {

                Singleton<VersionResComMsgLogic>.Inst.TipToDownloadApk(url, forced, SetDownloader, UpdateModelDetector);

            }, () => {

                UpdateModelDetector();

            }, ErrorHandle);
        }

        private void SetDownloader(AsyncResourceUD resLoad)
        {
            SetProgressState(true);
            // Storing the loader lets UpdateHintsProgress drive the bound progress bar from its
            // DownloadProgress.
            mAsyncResourceUDPkg = resLoad;

            SetLoadTips("正在更新...");
        }


        AsyncResourceUD _loader;
        private AsyncResourceBD _modelLoader;
        async private void UpdatePkg(string path)
        {
            DynamicBaseUI<GameHints>.Inst.OpenProgressHint("正在下载更新包···", true);
            // The file keeps its remote name, so a path ending in "app.apk" is saved as
            // persistentDataPath + "/app.apk".
            string savePath = UnityEngine.Application.persistentDataPath + "/" + System.IO.Path.GetFileName(path);

            using (_loader = new AsyncResourceUD())
            {
                // Only when err is false does the handler pass the saved path to a static
                // installAPK method on an Android Java class; otherwise it does nothing.
                _loader.ResourceDownloadCompleted += ((err, args) =>
                {
                    if (!err)
                    {
                        AndroidJavaClass jc = new AndroidJavaClass("example.administrator.myapplication.MainActivity");
                        if (jc.CallStatic<bool>("installAPK", savePath))
                        {
                            Debug.Log("安装成功");
                        }
                        return;
                    }
                });

                // The using block ends only after this await, so the handler above stays attached
                // for the whole download.
                await _loader.DownLoadRemoteFile(path, savePath);
            }

            DynamicBaseUI<GameHints>.Inst.CloseProgressHint();

        }

        /// <summary>
        /// 更新下载包的进度
        /// </summary>
        private void UpdateHintsProgress()
        {
            if (_loader != null && _loader.DownloadProgress > 0)
            {
                DynamicBaseUI<GameHints>.Inst.UpdateProgressHint(_loader.DownloadProgress);
            }

            if (mAsyncResourceUDPkg != null && mAsyncResourceUDPkg.DownloadProgress > 0)
            {
                // Once the package download reports progress, the loading panel's second child is
                // hidden and the bar shows the fraction.
                bind.obj_Loading.transform.GetChild(1).gameObject.SetActive(false);
                SetProgress(mAsyncResourceUDPkg.DownloadProgress);
            }
        }

        /// <summary>
        /// 初始化模型库资源并进入应用
        /// </summary>
        public void UpdateModelDetector()
        {
            // InitModelResMgr runs before StartGame, so model resources are set up before the
            // Login scene starts loading.
            Singleton<AppDataMgr>.Inst.mdMgr.InitModelResMgr();

            StartGame();
        }

        /// <summary>
        /// 请求获取机器人列表服务
        /// </summary>
        private void RequestResForNeed()
        {
            C2S_GetRobotList_Msg msg = new C2S_GetRobotList_Msg(new C2S_GetRobotList_Data("1", "10"));
            msg.Send((s2c_data) => {
                if (s2c_data != null && s2c_data.success)
                {
                    if (s2c_data.data != null)
                    {
                        // Entries whose id cannot serve as a single folder name are dropped; when
                        // nothing remains, or the list is null, the game starts without any
                        // download.
                        var chanage_list = s2c_data.data.list?.Where(item => IsValidModelId(item.id)).ToList();
                        if (chanage_list == null || chanage_list.Count == 0)
                        {
                            StartGame();
                            return;
                        }
                        // The dictionary is cleared before refilling so that entries from an
                        // earlier request do not count toward completion.
                        _modelRobotDic.Clear();
                        foreach (var item in chanage_list)
                        {
                            C2S_DownloadRobot_Msg downloadMsg = new C2S_DownloadRobot_Msg(new C2S_DownloadRobot_Data(item.id));

                            // StartUpdateList runs once the number of stored replies reaches the
                            // filtered list's size. Ids must be distinct, because Dictionary.Add
                            // throws on a repeated key.
                            downloadMsg.Send((s2c_dData => {
                                _modelRobotDic.Add(item.id, s2c_dData);
                                if (_modelRobotDic.Count >= chanage_list.Count)
                                {
                                    StartUpdateList();
                                }
                            }));
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 检查更新列表
        /// </summary>
        private void StartUpdateList()
        {
            var updateList = GetUpdateModelList();
            if (updateList.Count == 0)
            {
                StartGame();
                return;
            }
            // Accepting downloads the changed models; declining enters the game without
            // downloading.
            DynamicBaseUI<GameHints>.Inst.OpenSelectHint($"检测到模型库有更改，是否更新", () =>
            {
                DownloadModelRes(updateList);

            }, () => {
                StartGame();
            });
        }

        /// <summary>
        /// 下载模型库资源
        /// </summary>
        /// <param name="updateKeys"></param>
        private void DownloadModelRes(List<string> updateKeys)
        {
            DynamicBaseUI<GameHints>.Inst.OpenProgressHint("正在更新模型库资源...", true);

            List<string> remotePathList = new List<string>();
            List<string> localPathList = new List<string>();
            for (int i = 0; i < updateKeys.Count; i++)
            {
                // Every file of each changed model is queued, not only the files whose md5
                // changed.
                var data = _modelRobotDic[updateKeys[i]];
                for (int j = 0; j < data.data.Length; j++)
                {
                    remotePathList.Add(data.data[j].path);
                    // Files go into a folder named after the model id. For example, id "r1" with a
                    // remote path ending in "body.fbx" gives ModelSys.ModelUrl + "r1/body.fbx".
                    // IsValidModelId stops an id from naming any other folder.
                    localPathList.Add(ModelSys.ModelUrl + updateKeys[i] + "/" + Path.GetFileName(data.data[j].path));
                }
            }

            // The returned batch loader is kept so that UpdateModelProgress can show its progress;
            // LoadModelCompleted runs when the batch finishes.
            this._modelLoader = Singleton<ResourceAsyncMgr>.Inst.DownLoadBatchResrouces(remotePathList.ToArray(), localPathList.ToArray(), LoadModelCompleted);
        }

        private Dictionary<string, S2C_DownloadRobot_Data> _modelRobotDic = new Dictionary<string, S2C_DownloadRobot_Data>();

        /// <summary>
        /// 模型id作为本地目录名，只允许单级目录名
        /// </summary>
        private static bool IsValidModelId(string id)
        {
            // Rejects empty ids, "." and "..", characters invalid in file names, and both kinds of
            // slash, so an id such as "a/b" or ".." cannot lead outside ModelSys.ModelUrl.
            return !string.IsNullOrEmpty(id) && id != "." && id != ".."
                && id.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && id.IndexOf('/') < 0 && id.IndexOf('\\') < 0;
        }

        /// <summary>
        /// 获得需要更新的模型列表
        /// </summary>
        /// <returns></returns>
        List<string> GetUpdateModelList()
        {
            List<string> updateKeys = new List<string>();
            Dictionary<string, S2C_DownloadRobot_Data> baseDic = Singleton<ModelSys>.Inst.baseDic;
            // A model needs updating when baseDic lacks it or when its new md5 list holds any
            // value absent from the stored list. For stored {a,b} and new {a,c}, Except leaves
            // {c}, so the id is listed. A new list of just {a} leaves nothing, so removed files
            // alone never trigger an update.
            foreach (var item in _modelRobotDic)
            {
                //将新列表的与基础比较

                //1、如果基础没有该数据，就需要更新
                if (!baseDic.ContainsKey(item.Key))
                {
                    updateKeys.Add(item.Key);
                }
                else
                {
                    //存在数据，比较md5列表,取出现在的数据的列表
                    List<string> curList = baseDic[item.Key].data.Select(s => s.md5).ToList();

                    //比较new的列表，去除旧列表后包含数量就不一样，就代表需要更新
                    if (item.Value.data.Select(s => s.md5).ToList().Except(curList).ToList().Count > 0)
                    {
                        updateKeys.Add(item.Key);
                    }
                }
            }

            return updateKeys;
        }

        /// <summary>
        /// 更新模型库比例进度
        /// </summary>
        private void UpdateModelProgress()
        {
            if (this._modelLoader != null && _modelLoader.DownloadProgress > 0)
            {
                DynamicBaseUI<GameHints>.Inst.UpdateProgressHint(_modelLoader.DownloadProgress);
            }
        }

        /// <summary>
        /// 模型库的列表下载完成后刷新模型库并存储列表
        /// </summary>
        /// <param name="args"></param>
        private void LoadModelCompleted(List<ResourceDownloadCompletedEventArgs> args)
        {
            // The new dictionary then replaces baseDic by reference, so both fields name the same
            // dictionary object; it is saved and the local models are reread.
            DynamicBaseUI<GameHints>.Inst.OpenProgressHint("更新完成，准备进入应用", true);

            //存储新的列表
            Singleton<ModelSys>.Inst.baseDic = this._modelRobotDic;
            //将新的列表存本地
            Singleton<ModelSys>.Inst.SaveModelTable();
            //再刷新模型库
            Singleton<ModelSys>.Inst.ReadLocalModel();

            GC.Collect();

            // A delay of 2.0 runs through a coroutine and waits two seconds before loading Login,
            // leaving the completion hint on screen meanwhile.
            StartGame(2.0f);
        }

        public void StartGame(float time = 0)
        {
            // Any positive time defers the load through OnDelayStartGame; zero or a negative value
            // loads Login at once.
            if (time > 0)
            {
                StartCoroutine(OnDelayStartGame(time));
                return;
            }
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( "Login" );
        }

        private IEnumerator OnDelayStartGame(float time)
        {
            yield return new WaitForSeconds(time);
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Login");
        }


        /// <summary>
        /// 错误处理，输出日志并弹窗提示
        /// </summary>
        /// <param name="code"></param>
        /// <param name="value"></param>
        private void ErrorHandle(string code, string value)
        {
            Debug.LogWarning("code:" + code + " value:" + value);
            // The error value is shown to the user, and the startup flow does not continue from
            // here.
            DynamicBaseUI<GameHints>.Inst.OpenGameHint(value);
        }

    /// <summary>
    /// 界面初始化内容
    /// </summary>
    private void InitTran()
        {
            // The loading panel starts visible, and the progress bar starts hidden at 0%.
            SetLoadingState(true);
            SetProgressState(false);
            SetProgress(0);
        }


        private void SetLoadingState(bool state)
        {
            bind.obj_Loading.SetActive(state);
        }

        private void SetProgressState(bool state)
        {
            bind.obj_Progress.SetActive(state);
        }

        private void SetLoadTips(string tips = "正在加载，请稍后！")
        {
            bind.text_LoadWord.text = tips;
        }

        //0~100进度条设置参数就要在0~1
        private void SetProgress(float pro)
        {
            bind.img_progress.fillAmount = pro;
            // pro is a 0 to 1 fraction. For example, 0.456 fills the image to 0.456, and "f0"
            // rounds 45.6 so both labels show "46%".
            string proValue = (pro * 100).ToString("f0") + "%";
            bind.text_provalue_b.text = proValue;
            bind.text_provalue_w.text = proValue;
        }
    }
}
