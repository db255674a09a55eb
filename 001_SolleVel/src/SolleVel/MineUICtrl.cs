/*
 * Runs the user profile page. On open it requests user info and wallet data, and each reply writes
 * its own fields into the view: avatar, name, verification state, UID and energy. Buttons open the
 * order list, copy the UID, or switch to a sub-page (account settings, ID verification, invites,
 * about) through one shared UISwitcher. A VERTIFY_SUCCESS message refreshes the verification
 * label. The energy button shows a notice once per phone number before it opens the web mall.
 */
using UnityEngine;
using UIKit;
using DG.Tweening;
using System;
using UnityEngine.UI;
using QFramework;
using NatSuite.Recorders;
using GF;

namespace SolleVel
{
    public class MineUICtrl:BaseUICtrl
    {
        MineUIView view;
        LoginDataMgr ldMgr;
        UserInfoDataMgr udMgr;
        UISwitcher uiSwitcher;

        protected override void OnInit(IData uiData = null)
        {
            ldMgr = AppDataMgr.Inst.ldMgr;
            udMgr = AppDataMgr.Inst.udMgr;

            RegisterMsg(GMonoMsg.VERTIFY_SUCCESS, OnVertifySuccess);

            uiSwitcher = new UISwitcher();
            view = View as MineUIView;
            
            view.CopyBtn.onClick.AddListener(CopyBtnOnClick);
            view.EnergyBtn.onClick.AddListener(EnergyBtnOnClick);
            view.OrderBtn.onClick.AddListener(OrderBtnOnClick);
            view.SetAccountBtn.onClick.AddListener(SetAccountBtnOnClick);
            view.SetIDBtn.onClick.AddListener(SetIDBtnOnClick);
            view.InviteFriendBtn.onClick.AddListener(InviteFriendBtnOnClick);
            view.MsgCenterBtn.onClick.AddListener(MsgCenterBtnOnClick);
            view.AboutBtn.onClick.AddListener(AboutBtnOnClick);
            
            base.OnInit(uiData);
        }

        void EnergyBtnOnClick()
        {
            string phone = ldMgr.userLoginData.phone;
            // The phone number is used as the PlayerPrefs key, and the flag is set only when the
            // user confirms, so cancelling shows the notice again next time.
            if(!PlayerPrefsPlus.GetBool(phone))
            {
                DynamicBaseUI<GameHints>.Inst.OpenSelectHint(SysConst.YouZanTip, () => {

                    PlayerPrefsPlus.SetBool(phone, true);
                    Singleton<WebMallShow>.Inst.OpenMallInWeb();
                });
            }
            else
                Singleton<WebMallShow>.Inst.OpenMallInWeb();
        }

        void OnVertifySuccess(object obj)
        {
            // Shows the verified label when IsCertification is true, otherwise the unverified
            // label.
            view.IsCertification.text = udMgr.IsCertification()?"已认证":"未认证";
        }

        protected override void OnOpen(IData uiData = null)
        {
            base.OnOpen(uiData);

            // The user-info and wallet requests run independently, and each updates only its own
            // fields when it returns.
            Singleton<ServerComm>.Inst.GetUserInfo((data)=> {

                view.Header.texture = udMgr.headPic;
                view.UserName.text = udMgr.userInfoData.name;
                view.IsCertification.text = udMgr.IsCertification()?"已认证":"未认证";
                view.UID.text = "UID:" + udMgr.walletData.uid;

            });

            UserInfoComMsgLogic.Inst.GetWalletData(udMgr.userInfoData.openid, (value) => {

                view.EnergyText.text = "能量值："+ value.amountAvailable;

            });
        }

        void CopyBtnOnClick()
        {
            // Strips the UID: prefix that OnOpen adds, so only the raw uid is copied.
            GUIUtility.systemCopyBuffer = view.UID.text.Replace("UID:","");
            DynamicBaseUI<GameHints>.Inst.OpenGameHint("复制成功！");
        }

        void OrderBtnOnClick()
        {
            UIMgr.Inst.OrderUI.Open();
        }
        void SetAccountBtnOnClick()
        {
            uiSwitcher.Switch2NewUI(view.AccountSettingsPage);
        }
        void SetIDBtnOnClick()
        {
            uiSwitcher.Switch2NewUI(view.IdVertifyPage);
        }
        void InviteFriendBtnOnClick()
        {
            uiSwitcher.Switch2NewUI(view.InviteFriendsPage);
        }
        void MsgCenterBtnOnClick()
        {
        }
        void AboutBtnOnClick()
        {
            uiSwitcher.Switch2NewUI(view.AboutUsPage);
        }

    }
}
