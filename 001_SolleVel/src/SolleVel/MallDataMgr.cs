/*
 * Sits between the request layer and the goods mall pages. SetData takes each goods list page,
 * keeps it as the current page, indexes its goods by id, and registers every item's image, info,
 * publisher image and video files with PageFileResMgr. AR files go through ModelAndFileMgr, which
 * can fall back to a server request for the platform's file list. The remaining methods forward
 * image and video loads to PageFileResMgr, load a comma-separated image list one at a time, and
 * compare a goods item's begin time with a given time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ZalreLin;

namespace SolleVel
{
    /// <summary>
    /// 技术数据逻辑处理类，这个类里面主要是做数据转化的层在逻辑层的中间
    /// </summary>
    public class MallDataMgr : AppData
    {
        /// <summary>
        /// 当前页面的数据
        /// </summary>
        /// <value></value>
        public S2C_GoodsList_Data.S2C_Data currPageData { get; private set; }
        /// <summary>
        /// 可展示的所有数据
        /// </summary>
        /// <value></value>
        public List<S2C_GoodsList_Data.S2C_Data> pageDataList { get; private set; }
        /// <summary>
        /// 所有的数据
        /// </summary>
        /// <value></value>
        public Dictionary<string,OnePageData> goodsPageDataDic { get; private set; }

        public override void OnInit()
        {
            pageDataList = new List<S2C_GoodsList_Data.S2C_Data>();
            goodsPageDataDic = new Dictionary<string, OnePageData>();
        }
        public override void OnRelease() {
            // goodsPageDataDic is left null, so OnInit has to run again before SetData or
            // GetTargetDataById.
            pageDataList.Clear();
            goodsPageDataDic.Clear();
            goodsPageDataDic = null;
            Singleton<ModelAndFileMgr>.Inst.Dispose();
        }
        /// <summary>
        /// 设置页面数据
        /// </summary>
        /// <param name="_goodsData"></param>
        public void SetData(S2C_GoodsList_Data.S2C_Data _goodsData) {
            currPageData = _goodsData;
            // Pages are kept once per currentPage: fetching page 1 twice leaves the first copy in
            // pageDataList, while currPageData and the id map take the second.
            int index = pageDataList.FindIndex((a) => a.currentPage == _goodsData.currentPage);
            if (index < 0) {
                pageDataList.Add(_goodsData);
            }
            var goodsList = _goodsData.list;
            for (int i = 0, length = goodsList.Length; i < length; i++) {
                var goods = goodsList[i];
                // Each goods id maps to its latest OnePageData, so an item returned on page 1 and
                // then on page 2 ends with pageIndex 2.
                OnePageData single = new OnePageData();
                single.pageIndex = _goodsData.currentPage;
                single.pageData = goods;
                var goodsId = goods.id;
                if (!goodsPageDataDic.ContainsKey(goodsId)) {
                    goodsPageDataDic.Add(goodsId, single);
                }else{
                    goodsPageDataDic[goodsId] = single;
                }
                
            }
            // Must follow the assignment of currPageData, which SetResInfoToList reads.
            SetResInfoToList();
        }


        /// <summary>
        /// 将资源文件的信息填充到列表里面
        /// </summary>
        void SetResInfoToList() {

            for (int i = 0; i < currPageData.list.Length; i++) {
                S2C_GoodsList_Data.CurrentPageData single = currPageData.list[i];
                //首先将资源列表保存起来
                ResCollect tSingle = new ResCollect();
                tSingle.resId = single.id;

                // Each item's files live in a directory built from pageres and its id.
                string root = PathUtil.GetPersistentDataPath(CommondConst.pageres, tSingle.resId);

                // Each ResFile pairs a resource kind with its remote url and the local path from
                // CombinePath; a null url gives a null local path.
                ResFile imgfile = new ResFile(RemoteResEnum.img,single.img,CombinePath(single.img,root));
                ResFile infofile = new ResFile(RemoteResEnum.info,single.info,CombinePath(single.info,root));
                ResFile publisherimgfile = new ResFile(RemoteResEnum.publisherimg, single.publisherimg,CombinePath(single.publisherimg,root));
                ResFile videofile = new ResFile(RemoteResEnum.video,single.video,CombinePath(single.video,root));
                tSingle.imgFile = imgfile;
                tSingle.infoFile = infofile;
                tSingle.publisherimgFile = publisherimgfile;
                tSingle.videoFile = videofile;
                // The video file is added to resImgFileList along with the three images.
                tSingle.resImgFileList.Add(imgfile);
                tSingle.resImgFileList.Add(infofile);
                tSingle.resImgFileList.Add(publisherimgfile);
                tSingle.resImgFileList.Add(videofile);
                Singleton< PageFileResMgr>.Inst.SetResToList(tSingle);
            }
        } 
        /// <summary>
        /// 指定对应的id
        /// </summary>
        /// <param name="targetId"></param>
        /// <returns></returns>
        public OnePageData GetTargetDataById(string targetId) {
            OnePageData single = null;
            // Returns null for an id not loaded through SetData.
            goodsPageDataDic.TryGetValue(targetId, out single);
            return single;
        }
        /// <summary>
        /// 下载目标数据的所有资源
        /// </summary>
        /// <param name="id"></param>
        public void DownLoadTargetDataRes(string id, Action action = null) {
            Singleton<PageFileResMgr>.Inst.DownLoadTargetDataRes(id, action);
        }
        /// <summary>
        /// 读取本地的模型配置数据
        /// </summary>
        public void InitModelResMgr(){
            Singleton<ModelAndFileMgr>.Inst.ReadLocalFileConfig();            
        }

        /// <summary>
        /// 只负责下载需要下载的文件如果本地有则由读取函数进行处理
        /// </summary>
        /// <param name="id"></param>
        /// <param name="loadAction"></param>
        public void LoadGoodsArFile(string id, Action<ArFile> loadAction) {
            if (string.IsNullOrEmpty(id)) return;
            // The callback handed over here is empty, so this overload never requests file data
            // from the server; the overload below passes RequestArFileData instead.
            Singleton<ModelAndFileMgr>.Inst.LoadGoodsArFile(id, loadAction, () => {
            });
        }
        /// <summary>
        /// 加载ar图片
        /// 先从本地查找，如果没有再请求区块链平台的数据
        /// </summary>
        /// <param name="id">商品id</param>
        /// <param name="downLoadProgress"></param>
        /// <param name="needLoad"></param>
        /// <param name="loadAction"></param>
        /// <param name="errAction"></param>
        public void LoadGoodsArFile(string id,Action<float> downLoadProgress = null, bool needLoad = false,
        Action<ArFile> loadAction = null, ErrCodeEventHandle errAction =null) {
            if (string.IsNullOrEmpty(id)) return;
            // The third argument is the server request step: it fetches the platform's AR file
            // list and hands it, with the caller's callbacks and needLoad, to ModelAndFileMgr.
            Singleton<ModelAndFileMgr>.Inst.LoadGoodsArFile(id, loadAction, () => {
                RequestArFileData(id, loadAction, downLoadProgress, errAction,needLoad);
            });
        }

        /// <summary>
        /// 请求后台的Ar文件数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="loadAction"></param>
        /// <param name="downLoadProgress"></param>
        /// <param name="errAction"></param>
        /// <param name="needLoad"></param>
        void RequestArFileData(string id, Action<ArFile> loadAction, Action<float> downLoadProgress, ErrCodeEventHandle errAction, bool needLoad) {
            // Android and the Windows editor request the 安卓 files; every other platform, the macOS
            // editor and iOS included, requests 苹果.
            var platform = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) ? GoodsPlatformEnum.安卓 : GoodsPlatformEnum.苹果;
            Singleton<MallComMsgLogic>.Inst.GetArGoodsFile(id, platform, (dataArr)=> {
                Singleton<ModelAndFileMgr>.Inst.SetFileDataTOCollect(id, dataArr, loadAction, downLoadProgress, needLoad);
            }, errAction);
        }
        /// <summary>
        /// 比较当前时间值
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ComTimeStru CompareTime(string id)
        {
            return CompareTime(id, System.DateTime.Now);
        }
        
        /// <summary>
        /// 比较时间输入比较值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="comTime"></param>
        /// <returns></returns>
        public ComTimeStru CompareTime(string id, System.DateTime comTime)
        {
            return CompareTime(id, comTime, "MM.dd HH:mm:ss");
        }
        /// <summary>
        /// 比较的最终结果
        /// </summary>
        /// <param name="id"></param>
        /// <param name="comTime"></param>
        /// <param name="backFormat"></param>
        /// <returns></returns>
        public ComTimeStru CompareTime(string id, System.DateTime comTime,string backFormat)
        {
            // id must be in goodsPageDataDic; an unknown id leaves goodsData null and the next
            // line throws NullReferenceException.
            var goodsData = GetTargetDataById(id);
            // beginTime is parsed as yyyy-MM-dd HH:mm:ss and rendered with backFormat, which is
            // MM.dd HH:mm:ss when called through the shorter overloads.
            var targetTime = FunUtils.StringToDateTime( goodsData.pageData.beginTime,"yyyy-MM-dd HH:mm:ss");
            var beginTimeText = targetTime.ToString(backFormat);
            
            // The struct carries FunUtils.CompareTime's result as cv, the parsed time as dt and
            // the formatted text as bt.
            return new ComTimeStru(FunUtils.CompareTime(comTime, targetTime), targetTime, beginTimeText);
        }

        /// <summary>
        /// 将图片的url路径和父路径进行合并
        /// </summary>
        /// <param name="url"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public string CombinePath(string url,string dir){
            // Logs this warning on every call, whatever the url.
            Debug.LogWarning("这里注意判断下是否为空null");
            // A missing url has no local path.
            if (url == null) return null;
            // A comma marks a field holding several urls; those take the array form of the path
            // join.
            if(url.Contains(","))
            {
               return Singleton<PageFileResMgr>.Inst.CombinePathArr(url, dir);
            }
            else{
              return Singleton<PageFileResMgr>.Inst.CombinePath(url, dir);
            }
        }
        #region 对外提供的请求资源文件的方法
        public void LoadIcoImgFile(string id,string url,Action<Texture2D> action) {
            // The id takes the place of the root directory that HomePageDataMgr passes in the same
            // position.
            Singleton<PageFileResMgr>.Inst.LoadLocalImgFile(id,url,action);
        }

        public void GetTargetImgData(string id, string url, Action<Texture2D> action) {
            Singleton<PageFileResMgr>.Inst.GetTargetImgData(id, url,action);
        }

        /// <summary>
        /// mTexList, mTargetUrlArr, mUrlIndex and mDowaloadAll track one list load at a time;
        /// GetTargetImgDataList resets all four.
        /// </summary>
        private List<Texture2D> mTexList = new List<Texture2D>();

        private string[] mTargetUrlArr;
        private int mUrlIndex;

        private System.Action<List<Texture2D>> mDowaloadAll;
        public void GetTargetImgDataList(string id, string url, Action<List<Texture2D>> action){
            // Split on commas; a url without a comma becomes a single-element array and yields a
            // one-texture list.
            mTargetUrlArr = url.Split(',');
            mUrlIndex = 0;
            mTexList.Clear();
            mDowaloadAll = action;
            GetTexOneByOne(id, url);
        }

        /// <summary>
        /// 依次读取
        /// </summary>
        /// <param name="id"></param>
        /// <param name="url"></param>
        void GetTexOneByOne(string id, string url) {
            // Ends once every url has been handled; the callback receives the shared mTexList,
            // which the next GetTargetImgDataList call clears.
            if (mUrlIndex >= mTargetUrlArr.Length) {
                mDowaloadAll?.Invoke(mTexList);
                return;
            }
            var itemUrl = mTargetUrlArr[mUrlIndex];
            // The next url is requested only from inside this callback, so loads run one after
            // another and textures land in url order: for "a,b,c", a is loaded, then b, then c.
            GetTargetImgData(id, itemUrl, (tex) =>
            {
                mTexList.Add(tex);
                mUrlIndex++;
                GetTexOneByOne(id, url);
            }, url);
        }

        public void GetTargetImgData(string id, string url, Action<Texture2D> action, string totalUrl) {
            // The full comma-separated url goes along as totalUrl together with the single item
            // url.
            Singleton<PageFileResMgr>.Inst.GetTargetImgArrData(id, url, totalUrl, action);
        }

        public void GetTargetVideData(string id, string url, Action<string> action) {
            Singleton<PageFileResMgr>.Inst.GetTargetVideData(id, url, action);
        }

        #endregion
    }
    /// <summary>
    /// 单页面的数据
    /// </summary>
    public class OnePageData
    {
        /// <summary>
        /// The currentPage of the response the goods came from.
        /// </summary>
        public int pageIndex;
        public S2C_GoodsList_Data.CurrentPageData pageData;
    }

    public struct ComTimeStru 
    {
        /// <summary>
        /// The properties have private setters, so values are set only through the constructor; a
        /// default ComTimeStru has cv 0 and a null bt.
        /// </summary>
        public int cv {
            get; private set;
        }
        public System.DateTime dt {
            get; private set;
        }
        public string bt
        {
            get; private set;
        }
        public ComTimeStru(int _c, System.DateTime _dt,string _bt) {
            cv = _c;
            dt = _dt;
            bt = _bt;
        }
    }

    /// <summary>
    /// 下载之后存储着对应的资源
    /// </summary>
    public class PageDataRes
    {
        public Texture2D img;
        public Texture2D info;
        public Texture2D publisherimg;
        public Texture2D shareimg;
        /// <summary>
        /// 这个值是文件夹路径名
        /// </summary>
        public string videoPath;
        /// <summary>
        /// 资源字典 key 是内部指代资源值，vlue是对应的值
        /// </summary>
        Dictionary<string, Texture2D> mResDic = new Dictionary<string, Texture2D>();
        /// <summary>
        /// 设置资源文件
        /// </summary>
        /// <param name="key"></param>
        /// <param name="texture"></param>
        public void SetResTODic(string key, Texture2D texture) {
            // Overwrites any texture already stored under key.
            mResDic[key] = texture;
        }
        /// <summary>
        /// 资源释放
        /// </summary>
        public void DelAllRes() {
            // videoPath is a path string, so only the four textures are destroyed.
            DelRes(img);
            DelRes(info);
            DelRes(publisherimg);
            DelRes(shareimg);
        }

        void DelRes(Texture2D target) {
            if (target != null) {
                UnityEngine.Object.DestroyImmediate(target);
            }
            // The first DelRes call clears and drops the dictionary, and the null-conditional
            // makes the other three calls skip it. SetResTODic needs the dictionary, so DelAllRes
            // ends this object's use.
            mResDic?.Clear();
            mResDic = null;
        }
    }
}
