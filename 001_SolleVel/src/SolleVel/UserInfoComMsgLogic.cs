/*
 * Wraps the user-account requests behind one singleton. Each method builds a request record and a
 * message, sends it, and handles the reply the same way. A null reply is dropped without running
 * either callback. A reply whose success flag is false goes to errAction with its code and
 * message. Any other reply is passed to AppDataMgr's udMgr before succAction runs, except on
 * logout, where nothing is stored. errAction is also handed to Send itself, so the caller's
 * handler is wired both to Send and to the reply check. The class keeps no state of its own.
 */
using System;
using UnityEngine;
using ZalreLin;

namespace SolleVel
{
    public class UserInfoComMsgLogic : Singleton<UserInfoComMsgLogic>
    {
        public void CheckIdCard(string name, string cardid, string openid, Action<S2C_IdCardCheck_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null)
        {
            // Stores the card number and name locally before the request goes out, so udMgr holds
            // them even when the check later fails.
            Singleton<AppDataMgr>.Inst.udMgr.SetCardAndName(openid, cardid, name);
            // The arguments are reordered here: this method takes name first, but the data
            // constructor expects cardid first.
            C2S_IdCardCheck_Msg msg = new C2S_IdCardCheck_Msg(new C2S_IdCardCheck_Data(cardid, name, openid));
            msg.Send((S2C_IdCardCheck_Data data) =>
            {
                if (data == null)
                    return;
                if (!data.success)
                {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                // On success, the returned profile replaces the stored card data before the caller
                // is told.
                Singleton<AppDataMgr>.Inst.udMgr.SetCardData(data.data);
                succAction?.Invoke(data.data);
            }, errAction);
        }

        public void GetWalletData(string openid, Action<S2C_Wallet_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null)
        {
            C2S_Wallet_Msg msg = new C2S_Wallet_Msg(new C2S_Wallet_Data(openid));
            msg.Send((S2C_Wallet_Data data) =>
            {
                if (data == null)
                    return;
                if (!data.success)
                {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                // The wallet data is stored with no callback, so succAction runs straight after.
                Singleton<AppDataMgr>.Inst.udMgr.SetWalletData(data.data);
                succAction?.Invoke(data.data);
            }, errAction);
        }

        public void GetUserInfo(string openid, Action<S2C_GetUserInfoByOpenId_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null)
        {
            C2S_GetUserInfoByOpenId_Msg msg = new C2S_GetUserInfoByOpenId_Msg(new C2S_GetUserInfoByOpenId_Data(openid));
            msg.Send((S2C_GetUserInfoByOpenId_Data data) =>
            {
                if (data == null)
                    return;
                if (!data.success)
                {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                // succAction waits for SetUserInfo's callback, so the caller sees the result only
                // after udMgr has handled it. If that callback never runs, succAction never runs
                // either.
                Singleton<AppDataMgr>.Inst.udMgr.SetUserInfo(data.data, () =>
                {
                    succAction?.Invoke(data.data);
                });
            }, errAction);
        }

        /// <summary>
        /// Nothing is stored or cleared locally here. On success only succAction runs, and it takes
        /// no arguments.
        /// </summary>
        public void UserLogout(string openId, Action succAction, ErrCodeEventHandle errAction = null)
        {
            C2S_Logout_Msg msg = new C2S_Logout_Msg(new C2S_Logout_Data(openId));
            msg.Send((S2C_Logout_Data data) =>
            {
                if (data == null)
                    return;
                if (!data.success)
                {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                succAction?.Invoke();
            }, errAction);
        }

        public void UpdateUserHead(string openid, string img, Action<S2C_UpdateUserHead_Data.S2C_Data, Texture2D> succAction, ErrCodeEventHandle errAction = null)
        {
            C2S_UpdateUserHead_Msg msg = new C2S_UpdateUserHead_Msg(new C2S_UpdateUserHead_Data(openid, img));
            msg.Send((S2C_UpdateUserHead_Data data) =>
            {
                if (data == null)
                    return;
                if (!data.success)
                {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                // The Texture2D given to succAction comes from SetUserHeadData's callback, not
                // from the reply.
                Singleton<AppDataMgr>.Inst.udMgr.SetUserHeadData(data.data, (Texture2D tex) =>
                {
                    succAction?.Invoke(data.data, tex);
                });
            }, errAction);
        }

        public void GetShareInfo(string openid, Action<S2C_ShareList_Data.S2C_Data> succAction, ErrCodeEventHandle errAction = null)
        {
            C2S_ShareList_Msg msg = new C2S_ShareList_Msg(new C2S_ShareList_Data(openid));
            msg.Send((S2C_ShareList_Data data) =>
            {
                if (data == null)
                    return;
                if (!data.success)
                {
                    errAction?.Invoke(data.code, data.message);
                    return;
                }
                // As in GetUserInfo, succAction runs only inside SetUserShareData's callback.
                Singleton<AppDataMgr>.Inst.udMgr.SetUserShareData(data.data, () =>
                {
                    succAction?.Invoke(data.data);
                });
            }, errAction);
        }
    }
}
