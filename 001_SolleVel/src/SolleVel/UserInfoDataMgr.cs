/*
 * Holds the signed-in user's profile, wallet and share list as the server returned them, along
 * with avatar textures loaded through PageFileResMgr. Setters store the response data. Where an
 * avatar URL is involved, they fire their callback only after LoadHeadPic delivers the texture, or
 * null when there is no URL. SetCardAndName, SetCardData and SetUserHeadData write into
 * userInfoData, so SetUserInfo has to run before them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// 用户信息的数据管理：用户资料、实名状态、钱包、分享信息和头像
    /// 头像都经 PageFileResMgr 下载缓存到 pageres 下
    /// </summary>
    public class UserInfoDataMgr : AppData
    {
        /// <summary>
        /// 用户资料（api/getUserInfoByOpenid）
        /// </summary>
        public S2C_GetUserInfoByOpenId_Data.S2C_Data userInfoData { get; private set; }
        /// <summary>
        /// 钱包（api/wallet）
        /// </summary>
        public S2C_Wallet_Data.S2C_Data walletData { get; private set; }
        /// <summary>
        /// 分享信息（api/sharelist）
        /// </summary>
        public S2C_ShareList_Data.S2C_Data shareListData { get; private set; }
        /// <summary>
        /// 邀请的好友，每项带已下载的头像
        /// </summary>
        public List<FirendInfoCollect> backInfoList { get; private set; }
        /// <summary>
        /// 用户头像
        /// </summary>
        public Texture2D headPic { get; private set; }

        public override void OnInit()
        {
            // Created here so that OnRelease can clear it even if no share list was ever loaded.
            backInfoList = new List<FirendInfoCollect>();
        }

        public override void OnRelease()
        {
            userInfoData = null;
            walletData = null;
            shareListData = null;
            // The list is cleared rather than set to null, so it stays usable after release.
            backInfoList.Clear();
            headPic = null;
        }

        /// <summary>
        /// 是否已实名，checkstate 为 "1" 是已实名
        /// </summary>
        public bool IsCertification()
        {
            // Any other checkstate value counts as not verified, and so does having no profile
            // yet.
            return userInfoData != null && userInfoData.checkstate == "1";
        }

        /// <summary>
        /// 保存用户资料，头像加载完成后回调
        /// </summary>
        public void SetUserInfo(S2C_GetUserInfoByOpenId_Data.S2C_Data data, Action action)
        {
            userInfoData = data;
            // The id passed in is the user's openid; action runs only after the texture or null
            // arrives.
            LoadHeadPic(data.openid, data.headpic, (tex) =>
            {
                headPic = tex;
                action?.Invoke();
            });
        }

        public void SetWalletData(S2C_Wallet_Data.S2C_Data data)
        {
            walletData = data;
        }

        /// <summary>
        /// 提交实名前先记下填写的身份证和姓名
        /// </summary>
        public void SetCardAndName(string openid, string cardid, string name)
        {
            // userInfoData must already be set by SetUserInfo, since these writes go into it.
            userInfoData.idcard = cardid;
            userInfoData.realname = name;
        }

        /// <summary>
        /// 实名校验的结果
        /// </summary>
        public void SetCardData(S2C_IdCardCheck_Data.S2C_Data data)
        {
            // Overwrites the locally recorded values with what the check returned, so
            // IsCertification follows the server's result.
            userInfoData.checkstate = data.checkstate;
            userInfoData.realname = data.realname;
            userInfoData.idcard = data.idcard;
        }

        /// <summary>
        /// 更换头像后下载新头像，回传新头像
        /// </summary>
        public void SetUserHeadData(S2C_UpdateUserHead_Data.S2C_Data data, Action<Texture2D> action)
        {
            // The new URL is stored before the download, so userInfoData points at it even while
            // the texture is still loading.
            userInfoData.headpic = data.headpic;
            LoadHeadPic(userInfoData.openid, data.headpic, (tex) =>
            {
                headPic = tex;
                action?.Invoke(tex);
            });
        }

        /// <summary>
        /// 保存分享信息，好友头像全部加载后回调
        /// </summary>
        public void SetUserShareData(S2C_ShareList_Data.S2C_Data data, Action action)
        {
            shareListData = data;
            // A new list replaces the old one instead of clearing it, so a list handed out earlier
            // keeps its previous entries.
            backInfoList = new List<FirendInfoCollect>();
            S2C_ShareList_Data.ShareInfo[] shareList = data.shareList;
            int count = 0;
            // With no friends no avatar load would run, so the callback is called at once.
            if (shareList.Length == 0)
            {
                action?.Invoke();
                return;
            }
            for (int i = 0; i < shareList.Length; i++)
            {
                FirendInfoCollect single = new FirendInfoCollect();
                single.si = shareList[i];
                backInfoList.Add(single);
                // 好友没有 openid，头像按手机号分目录存放
                LoadHeadPic(single.si.phone, single.si.headpic, (tex) =>
                {
                    // All the closures share count, and action fires only on the last callback,
                    // whatever order they finish in. Example: with three friends, only the third
                    // callback to arrive sees count == 3.
                    single.headpic = tex;
                    count++;
                    if (count == shareList.Length)
                    {
                        action?.Invoke();
                    }
                });
            }
        }

        /// <summary>
        /// 没有头像地址时直接回调 null
        /// </summary>
        void LoadHeadPic(string id, string url, Action<Texture2D> action)
        {
            // A null or empty URL calls back with null right away and skips the download.
            if (string.IsNullOrEmpty(url))
            {
                action?.Invoke(null);
                return;
            }
            // Every avatar in this class is loaded through this one call.
            Singleton<PageFileResMgr>.Inst.LoadLocalImgFile(id, url, action, true);
        }
    }

    /// <summary>
    /// 一个邀请的好友：分享列表里的信息和下载好的头像
    /// </summary>
    public class FirendInfoCollect
    {
        /// <summary>
        /// Null when the friend has no avatar URL.
        /// </summary>
        public Texture2D headpic;
        public S2C_ShareList_Data.ShareInfo si;
    }
}
