using ZalreLin;
namespace SolleVel
{
    /// <summary>
    /// Paged goods reply. For example, totalCount 25 with pageSize 10 gives totalPage 3.
    /// </summary>
    public class S2C_GoodsList_Data : BaseS2CProtoData
    {
        public class S2C_Data
        {
            public int pageSize; // 每页数量
            public int currentPage; // 当前页码
            public int prePage; // 上一页
            public int nextPage; // 下一页
            public int totalPage; // 总页数
            public int totalCount; // 总条数
            public int start; // 起始数
            public CurrentPageData[] list; // PageData数组
        }

        public class CurrentPageData
        {
            public string id; // 商品id
            public string skuno; // skuno
            public string name; // 标题
            public string remarks; // 副标题
            public string labels; // 标签
            public string icons; // 标TAB
            public string publisher; // 发售主体
            public string publisherinclud; // 发售方资质信息
            public string publisherimg; // 平台LOGO
            public int price; // 价格
            public string img; // 商品封面图
            public string shareimg; // 分享图标
            public string info; // 藏品介绍文案
            public string video; // 商品视频
            public string arPath; // AR资源地址
            public int sumCount; // 发行数量
            public string limitCount; // 限购数量
            public string beginTime; // 开售时间
            public int remain; // 可认购数量
        }
        public S2C_Data data;
    }


}
