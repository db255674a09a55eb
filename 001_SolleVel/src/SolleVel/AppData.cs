/*
 * Keeps one instance of each of the app's five data managers. The first read of AppDataMgr.Inst
 * runs Init, which builds each manager through Create, so every manager has had OnInit before it
 * is stored. Dispose calls OnRelease on each in the same order and then clears the singleton, so
 * the next Inst access builds a fresh set.
 */
namespace SolleVel
{
    /// <summary>
    /// 数据管理的基类，AppDataMgr 创建后调用 OnInit，释放时调用 OnRelease
    /// </summary>
    public abstract class AppData
    {
        public virtual void OnInit()
        {
        }

        public virtual void OnRelease()
        {
        }
    }

    /// <summary>
    /// App 层的数据总管，每个数据管理各持有一份
    /// </summary>
    public class AppDataMgr : Singleton<AppDataMgr>
    {
        /// <summary>
        /// 登录数据
        /// </summary>
        public LoginDataMgr ldMgr { get; private set; }
        /// <summary>
        /// 商城数据
        /// </summary>
        public MallDataMgr mdMgr { get; private set; }
        /// <summary>
        /// 用户信息、钱包、分享数据
        /// </summary>
        public UserInfoDataMgr udMgr { get; private set; }
        /// <summary>
        /// 藏品数据
        /// </summary>
        public CollectDataMgr cdMgr { get; private set; }
        /// <summary>
        /// 轮播图数据
        /// </summary>
        public HomePageDataMgr hpMgr { get; private set; }

        public override void Init()
        {
            ldMgr = Create<LoginDataMgr>();
            mdMgr = Create<MallDataMgr>();
            udMgr = Create<UserInfoDataMgr>();
            cdMgr = Create<CollectDataMgr>();
            hpMgr = Create<HomePageDataMgr>();
        }

        /// <summary>
        /// 释放所有数据，下次取 Inst 时重新创建
        /// </summary>
        public override void Dispose()
        {
            ldMgr.OnRelease();
            mdMgr.OnRelease();
            udMgr.OnRelease();
            cdMgr.OnRelease();
            hpMgr.OnRelease();
            // Clearing the singleton last means any code the OnRelease calls run that reads Inst
            // still gets this instance, not a newly built one.
            base.Dispose();
        }

        /// <summary>
        /// Building and initialising in one place means no manager is exposed before its OnInit has
        /// run.
        /// </summary>
        T Create<T>() where T : AppData, new()
        {
            T data = new T();
            data.OnInit();
            return data;
        }
    }
}
