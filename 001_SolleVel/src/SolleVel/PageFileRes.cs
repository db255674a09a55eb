/*
 * Plain holders for one page's remote resources. ResCollect groups the ResFile entries of one
 * resource id, and PageFileResMgr finds a file's local path by its download url in resImgFileList.
 * An info entry keeps comma-separated url and path lists paired by position.
 */
using System.Collections.Generic;

namespace SolleVel
{
    public class ResCollect
    {
        public string resId;
        public List<ResFile> resImgFileList = new List<ResFile>();
        public ResFile imgFile;
        public ResFile infoFile;
        public ResFile publisherimgFile;
        public ResFile shareimgFile;
        public ResFile videoFile;
    }

    public class ResFile
    {
        public RemoteResEnum resType;
        public string downloadUrl;
        public string filePath;
        public ResFile(RemoteResEnum _resType, string _url, string _path)
        {
            this.resType = _resType;
            this.downloadUrl = _url;
            this.filePath = _path;
        }
    }

    public class UrlWithPath
    {
        public string url;
        public string path;
    }
}
