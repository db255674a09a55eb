using UnityEngine;
using UnityEngine.Networking;
using ZalreLin;


namespace SolleVel
{
    public class CommondConst
    {
        /// <summary>
        /// ar下载资源文件配置文件
        /// </summary>
        public static string arfiletable = "arfiletable";
        /// <summary>
        /// 页面资源文件夹名
        /// </summary>
        public static string pageres = "pageres";
        /// <summary>
        /// 模型存储文件夹名
        /// </summary>
        public static string modelres = "modelres";
        /// <summary>
        /// 随机数验证码
        /// </summary>
        public static string noralres = "noralres";
    }
    /// <summary>
    /// 收藏品检查     http://xx/api/collect/check
    /// </summary>
    public class C2S_CollectCheck_Data : BaseC2SProtoData
    {
        /*
        * 请求参数：
         */
        public string type;				//类型， nft藏品  goods物品
                                        /**
              * 请求地址和请求方式
              * @return
              */
        public override string Method
        {
            get
            {
                // Relative path that is appended to the request base address.
                return "api/collect/check";
            }
        }

        public C2S_CollectCheck_Data(string _type)
        {
            this.type = _type;
        }
    }
}
