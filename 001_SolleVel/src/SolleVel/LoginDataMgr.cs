/*
 * Holds the logged-in user's data, persists it as JSON in PlayerPrefs, and loads avatar images.
 * SetData stores a login result, starts its avatar download and saves it; EdgeLoginInfo restores a
 * saved login and ClearLoginInfo removes it. Avatars are cached on disk in a directory built from
 * pageres and the current user's openid. They are then tracked in two maps, one from remote url to
 * local file path and one from file path to texture, which GetTargetHeadPic checks before
 * downloading.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using System.IO;

namespace SolleVel
{
    /// <summary>
    /// 登录和手机号码验证的数据转换
    /// </summary>
    public class LoginDataMgr: AppData
    {
        private Texture2D mHeadPic;
        public S2C_Login_Data.S2C_Data userLoginData { get; private set; }
        public Texture2D headPic
        {
            get
            {
                // The first read starts a load and returns null; mHeadPic is filled when the
                // texture arrives, so later reads return it.
                if (mHeadPic == null)
                {
                    string remoteUrlPath = userLoginData.headpic;
                    DownLoadHeadPic(remoteUrlPath, tex => mHeadPic = tex);
                }
                return mHeadPic;
            }
        }
        public bool IsCertification()
        {
            // checkstate值含义0未认证1已认证2审核中3未通过
            if(userLoginData.checkstate != 1){
                return false;
            }
            return true;
        }
        public override void OnInit() {
            // Starts with an empty record so userLoginData is non-null before any login.
            userLoginData = new S2C_Login_Data.S2C_Data();
            mHeadIconPathDic = new Dictionary<string, string>();
            mHeadIconDic = new Dictionary<string, Texture2D>();
        }

        public override void OnRelease() {
            userLoginData = null;
            mHeadIconPathDic.Clear();
             UnityEngine.Object.Destroy(mHeadPic);
            foreach (var item in mHeadIconDic)
            {
                UnityEngine.Object.DestroyImmediate(item.Value);
            }
        }

        public void ClearLoginInfo() {
            PlayerPrefs.DeleteKey(mStoreLoginKey);
        }
        public bool EdgeLoginInfo() {
            // Returns false when nothing is saved; otherwise it replaces userLoginData with the
            // saved record without fetching the avatar.
            string loginJson = PlayerPrefs.GetString(mStoreLoginKey, string.Empty);
            if (string.IsNullOrEmpty(loginJson)) return false;
            userLoginData = JsonConvert.DeserializeObject<S2C_Login_Data.S2C_Data>(loginJson);
           
            return true;
        }

        /// <summary>
        /// 信息保存到本地
        /// </summary>
        private void LoginInfoSaveToPrefs() {
            var jsonStr = JsonConvert.SerializeObject(userLoginData);
            PlayerPrefs.SetString(mStoreLoginKey, jsonStr);
        }
        
        /// <summary>
        /// userLoginData must be set before DownLoadHeadPic, which reads openid for the cache
        /// directory.
        /// </summary>
        public void SetData(S2C_Login_Data.S2C_Data _loginData){
            this.userLoginData = _loginData;
            DownLoadHeadPic(userLoginData.headpic, tex => mHeadPic = tex); 
            LoginInfoSaveToPrefs();
        }

        private string mStoreLoginKey = "SaveLoginData";
        Dictionary<string, string> mHeadIconPathDic = new Dictionary<string, string>();
        /// <summary>
        /// 资源文件的 key 是路径，;vlue 是 texture对象
        /// </summary>
        Dictionary<string, Texture2D> mHeadIconDic = new Dictionary<string, Texture2D>();

        /// <summary>
        /// 下载资源文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="action"></param>
        void DownLoadHeadPic(string url,Action<Texture2D> action = null){
            // Files go under the current user's openid, both for the user's own avatar and for any
            // url passed through GetTargetHeadPic.
            string openId = userLoginData.openid;
            string rootDirPath = PathUtil.GetPersistentDataPath(CommondConst.pageres,openId);
            //判断文件夹是否存在
            if (!Directory.Exists(rootDirPath)) {
                Directory.CreateDirectory(rootDirPath);
            }
            // The local name is only the url's file name, so two urls ending in the same name
            // share one file and the second is read from disk without downloading.
            string filePath = rootDirPath + "/" + Path.GetFileName(url);
            // An existing file skips the download; both branches then record the same two map
            // entries and pass on the texture.
            if (File.Exists(filePath)) {
                LoadHeadPic(filePath,(tex)=>{
                    if (!mHeadIconPathDic.ContainsKey(url)) {
                        mHeadIconPathDic.Add(url,filePath);
                    }else{
                        mHeadIconPathDic[url] = filePath;
                    }
                    if (!mHeadIconDic.ContainsKey(filePath)) {
                        mHeadIconDic.Add(filePath,tex);
                    }else{
                        mHeadIconDic[filePath] = tex;
                    }
                    action?.Invoke(tex);
                });
                return;
            }
            FunUtils.AsyncDownLoadRes(url,filePath,()=>{
                LoadHeadPic(filePath,(tex)=>{
                    if (!mHeadIconPathDic.ContainsKey(url)) {
                        mHeadIconPathDic.Add(url,filePath);
                    }else{
                        mHeadIconPathDic[url] = filePath;
                    }
                    if (!mHeadIconDic.ContainsKey(filePath)) {
                        mHeadIconDic.Add(filePath,tex);
                    }else{
                        mHeadIconDic[filePath] = tex;
                    }
                    action?.Invoke(tex);
                });
            });
      
        }
        /// <summary>
        /// 加载图片资源
        /// </summary>
        /// <param name="path"></param>
        /// <param name="action"></param>
        async void LoadHeadPic(string path,Action<Texture2D> action){
            
            using (AsyncResourceUR ur = new AsyncResourceUR())
            {
                // Rewrites the Application.persistentDataPath prefix to the path
                // PathUtil.GetPersistentDataPath returns before reading.
                path = path.Replace(Application.persistentDataPath, PathUtil.GetPersistentDataPath());
                // Only the user's own avatar requests set mHeadPic, through their action.
                Texture2D tex = await ur.ReadTexture2D(path);
                action?.Invoke(tex);
            }
        }

        //通过key值获取本地的路径
        public void GetTargetHeadPic(string url, Action<Texture2D> action) {
            string localPath = null;
            // Served from memory only when both the url's path and that path's texture are cached;
            // any other case reloads through DownLoadHeadPic.
            if (mHeadIconPathDic.ContainsKey(url)) {
                localPath = mHeadIconPathDic[url];
            }else{
                DownLoadHeadPic(url,action);
                return;
            }
            if (mHeadIconDic.ContainsKey(localPath)) {
                var tex = mHeadIconDic[localPath];
                action?.Invoke(tex);
            }
            else {
                DownLoadHeadPic(url,action);
            }
        }
    }

    public class CodeData
    {
        public string phone;
        public string code;
    }
    public class LoginData
    {
        public string phone;
        public string openid;
    }
}
