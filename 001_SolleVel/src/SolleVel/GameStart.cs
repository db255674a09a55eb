/*
 * Defines holders for user and identity data, plus a starter component. On Start, the starter
 * shows a loading hint and requests user info. It starts the UI through UIMgr when the request
 * succeeds, and also when the request fails and the user declines to retry.
 */
using UnityEngine;

namespace SolleVel
{
    public class IdInfo : IData
    {
        public string realName;
        public string id;
        public IdInfo(string realName, string id)
        {
            this.realName = realName;
            this.id = id;
        }
    }
    public class UserData
    {
        public string openId;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName;
        /// <summary>
        /// UID
        /// </summary>
        public string UID;
        /// <summary>
        /// 用户图像
        /// </summary>
        public Sprite HeaderSpr;
        /// <summary>
        /// 手机号
        /// </summary>
        public string Phone;
        /// <summary>
        /// 是否实名认证
        /// </summary>
        public bool IsCertification;
        /// <summary>
        /// 实名认证信息
        /// </summary>
        public IdInfo IdInfo;

        /// <summary>
        /// 收藏数量
        /// </summary>
        public string OwnCollectionCount;

        public UserData(string openid,string userName, string uid, Sprite headerSpr, string phone, bool isCertification,IdInfo idInfo)
        {
            this.openId = openid;
            this.UserName = userName;
            UID = uid;
            HeaderSpr = headerSpr;
            Phone = phone;
            IsCertification = isCertification;
            IdInfo = idInfo;
        }
    }

    public class GameStarter : MonoBehaviour
    {
        private void Start()
        {
            GetUserInfo();
        }

        public void GetUserInfo()
        {
            DynamicBaseUI<GameHints>.Inst.OpenLoading();

            // The success callback ignores the returned data; it only closes the loading hint and
            // starts the UI.
            Singleton<ServerComm>.Inst.GetUserInfo((data) => {

                DynamicBaseUI<GameHints>.Inst.CloseLoading();
                UIMgr.Inst.StartUI();

            }, GetUserInfoErrorHandle);
        }

        private void GetUserInfoErrorHandle(string code, string value)
        {
            DynamicBaseUI<GameHints>.Inst.CloseLoading();
            // The retry button calls GetUserInfo again, which reopens the loading hint; the other
            // choice starts the UI without user info.
            DynamicBaseUI<GameHints>.Inst.OpenSelectHint($"请求失败：" + value
         , () =>
         {
             GetUserInfo();
         }, () =>
         {
             UIMgr.Inst.StartUI();
         },
         false, "重试");
        }
    }
}
