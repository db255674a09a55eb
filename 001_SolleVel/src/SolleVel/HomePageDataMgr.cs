/*
 * Keeps the home page carousel: banner records from the server, the child image urls listed under
 * each banner, and the textures loaded for both. SetBannerData merges new banner records and
 * rebuilds the parent-to-child and child-to-parent url maps from each record's comma-separated
 * path. It then starts DownloadBannerRes, which loads every banner image through PageFileResMgr
 * and fires the stored finish callback once all of them have returned. DownLoadChildPic later
 * loads one banner's child images on demand and returns them in path order. OnRelease destroys the
 * textures held in mBannerList and mMuitePicDic.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

namespace SolleVel
{
    /// <summary>
    /// 轮播图的数据管理 app层
    /// </summary>
    public class HomePageDataMgr : AppData
    {
        /// <summary>
        /// Banner records with distinct img urls, in first-seen order; bannerList and the download
        /// count both follow this list.
        /// </summary>
        List<S2C_HomePage_Data.BannerList> mBannerDataList = new List<S2C_HomePage_Data.BannerList>();
        /// <summary>
        /// Parent banner img url to the child urls split from its path field.
        /// </summary>
        private Dictionary<string, List<string>> mSinglePicUrlDic = new Dictionary<string, List<string>>();
        /// <summary>
        /// Parent banner img url to the child images loaded for it, with at most one entry per
        /// child url.
        /// </summary>
        private Dictionary<string, List<NextBanner>> mMuitePicDic = new Dictionary<string, List<NextBanner>>();
        
        //储存当前子轮播图数值对应得父级轮播图
        private Dictionary<string, string> mChildAndUrlDic = new Dictionary<string, string>();

        private Action mDownloadFinish;
        /// <summary>
        /// Callbacks received in the current DownloadBannerRes batch; the finish callback fires
        /// when this reaches mBannerDataList.Count.
        /// </summary>
        private int mCount = 0;
        /// <summary>
        /// One module per distinct loaded banner texture, matched back to its record by url.
        /// </summary>
        private List<BannerModule> mBannerList = new List<BannerModule>();

        public override void OnInit()
        {
            base.OnInit();
            mBannerDataList = new List<S2C_HomePage_Data.BannerList>();
        }
        public override void OnRelease()
        {
            base.OnRelease();
            DelTexImg();
        }

        //销毁对象
        private void DelTexImg()
        {
            for (int i = 0; i < mBannerList.Count; i++)
            {
                Texture2D target = mBannerList[i].img;
                if (target!=null)
                {
                    UnityEngine.Object.Destroy(target);
                }
            }
            mBannerList.Clear();
            foreach (var item in mMuitePicDic)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    Texture2D target = item.Value[i].img;
                    if (target!=null)
                    {
                        UnityEngine.Object.Destroy(target);
                    }
                }
            }
            mMuitePicDic.Clear();
        }

        public List<BannerModule> bannerList
        {
            get
            { 
                // Builds the list in mBannerDataList order. Find returns null for a record whose
                // image has not loaded, so before the downloads finish the result can hold nulls;
                // for example, three records with two loaded give a list of three with one null.
                List<BannerModule> tList = new List<BannerModule>();
                for (int count = 0; count < mBannerDataList.Count; count++)
                {
                    string downLoadUrl = mBannerDataList[count].img;
                    BannerModule target = mBannerList.Find((a) =>a.url == downLoadUrl);
                    tList.Add(target);
                }              
                return tList;
            }
        }

        /// <summary>
        /// 设置轮播图的信息
        /// </summary>
        /// <param name="homePageData"></param>
        /// <param name="action"></param>
        public void SetBannerData(S2C_HomePage_Data.S2C_Data homePageData, System.Action action)
        {
            int length = homePageData.bannerList.Length;
            //单轮播好友链接
            for (int count = 0; count < length; count++)
            {
                string downLoadUrl = homePageData.bannerList[count].img;
                // Records are de-duplicated by img url, but the child url maps below are rewritten
                // for every record, duplicates included.
                int index = mBannerDataList.FindIndex((a) => a.img == downLoadUrl);
                //储存每个父轮播图对应的子轮播图链接列表，使用‘，’分割
                string[] childArr = homePageData.bannerList[count].path.Split(',');
                if (childArr!=null && childArr.Length>0)
                {
                    List<string> childUrlList = new List<string>();
                    for (int i = 0; i < childArr.Length; i++)
                    {
                        string url = childArr[i];
                        childUrlList.Add(url);
                        // A child url shared by two banners ends up mapped to whichever banner was
                        // written last.
                        mChildAndUrlDic[url] = downLoadUrl;
                    }                  
                    mSinglePicUrlDic[downLoadUrl] = childUrlList;
                }
                if (index<0)
                {
                    mBannerDataList.Add(homePageData.bannerList[count]);
                }
            }
            // Only one finish callback is kept. A second call before the downloads finish replaces
            // the first caller's batch, whose late callbacks are then dropped.
            mDownloadFinish = action;
            DownloadBannerRes();
        }
        
        /// <summary>
        /// 下载轮播图资源文件  遍历列表，批量存储本地，下载成功后加入列表中
        /// </summary>
        private void DownloadBannerRes()
        {
            // The counter restarts on every call, and callbacks from an earlier batch are dropped, so
            // they can neither fire the finish early nor miscount.
            mCount = 0;
            Action finish = mDownloadFinish;
            for (int i = 0; i < mBannerDataList.Count; i++)
            {
                string downLoadUrl = mBannerDataList[i].img;
                string root = GetRoot(downLoadUrl);
                // The lambda's downLoadUrl is the url the loader hands back, not the loop
                // variable; it keys the new module and its record.
                Singleton<PageFileResMgr>.Inst.LoadLocalImgFile(root, downLoadUrl, (tex,downLoadUrl) => 
                {
                    if (finish != mDownloadFinish) return;
                    BannerModule bannerTarget = null;
                    // Matching is by texture instance: a callback that returns a texture already
                    // in mBannerList is counted but adds no module.
                    int findIndex = mBannerList.FindIndex((a) => a.img == tex);
                    mCount++;
                    if (findIndex<0)
                    {
                        //存储本地的数据
                        bannerTarget = new BannerModule();
                        bannerTarget.img = tex;
                        bannerTarget.url = downLoadUrl;
                        // bannerIndex is looked up by the url the loader returns, which has to be
                        // one of the record img urls for the index to be valid.
                        int bannerIndex = mBannerDataList.FindIndex((a) => a.img == downLoadUrl);
                        bannerTarget.bannerData = mBannerDataList[bannerIndex];
                        mBannerList.Add(bannerTarget);
                    }
                    // The count covers every callback, new or repeated, so with three records the
                    // finish fires on the third callback whatever order they arrive in.
                    if (mCount == mBannerDataList.Count)
                    {
                        mDownloadFinish?.Invoke();
                    }
                },true);
            }
        }


        /// <summary>
        /// 这里的路径存储根路径只能到child文件目录格式
        /// banner/请求大轮播图的图片名称/请求子轮播图链接顺序/请求子轮播图图片名称
        /// </summary>
        /// <param name="url"></param>
        /// <param name="action"></param>
        public void DownLoadChildPic(string url,Action<List<NextBanner>> action)
        {
            // An unknown parent url returns without calling action.
            if(!mSinglePicUrlDic.ContainsKey(url)){
                return;
            }
            string root = GetRoot(url);
            List<string> remoteUrlList = mSinglePicUrlDic[url];
            // Counts arrivals for this call only; action fires once the count matches the number
            // of child urls.
            List<Texture2D> tList = new List<Texture2D>();
            for (int i = 0; i < remoteUrlList.Count; i++)
            {
                var downLoadUrl = remoteUrlList[i];
                Singleton< PageFileResMgr>.Inst.LoadLocalImgFile(root,downLoadUrl,  (tex,downLoadUrl) =>{                
                    
                    //如果是父轮播图对应的子轮播图
                    if (remoteUrlList.FindIndex((a)=>a == downLoadUrl)>=0)
                    {
                        tList.Add(tex);
                    }
                    // SetBannerData added the child urls of every banner to mChildAndUrlDic, so a
                    // url from remoteUrlList has a parent entry here.
                    string parentUrl = mChildAndUrlDic[downLoadUrl];
                    List<NextBanner> parentTargetList = null;
                    if (mMuitePicDic.ContainsKey(parentUrl))
                    {
                        parentTargetList = mMuitePicDic[parentUrl];
                    }else{
                        parentTargetList = new List<NextBanner>();
                    }
                    NextBanner nextBanner = new NextBanner();
                    nextBanner.img = tex;
                    nextBanner.url = downLoadUrl;
                    // A repeated request replaces the earlier entry for the same url.
                    parentTargetList.RemoveAll((a) => a.url == downLoadUrl);
                    parentTargetList.Add(nextBanner);
                    mMuitePicDic[parentUrl]= parentTargetList;

                    // Assembles the result in path order rather than arrival order: for a path
                    // "a.png,b.png" where b loads first, action still receives [a, b].
                    if (tList.Count == remoteUrlList.Count)
                    {
                        List<NextBanner> tTarget = new List<NextBanner>();
                        for (int i = 0; i < remoteUrlList.Count; i++)
                        {
                            string url = remoteUrlList[i];
                            NextBanner target = parentTargetList.Find((a) => a.url == url);
                            tTarget.Add(target);
                        }
                        action?.Invoke(tTarget);
                    }
                },true);
            }
        }

        /// <summary>
        /// 获取存储到本地的子目录
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string GetRoot(string url){
            // Uses the last directory of the url. For example, ".../x/y/p.png" gives "banner/y".
            //最后的文件名
            string fileName = Path.GetFileName(url);
            //上一级目录名称
            string parentDirName = Path.GetFileName(url.Replace("/" + fileName,""));
            return "banner/" + parentDirName;           
        }

        
    }

    public class NextBanner
    {
        public Texture2D img;
        public string url;
    }

    public class BannerModule
    {
        public Texture2D img;
        public string url;
        public S2C_HomePage_Data.BannerList bannerData;
    }

    
}
