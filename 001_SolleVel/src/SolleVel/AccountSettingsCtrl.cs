/*
 * Account settings screen: it shows the logged-in user's name, phone and avatar, opens the
 * phone-binding page, and logs out after a confirm prompt. Name and phone are read from the login
 * data once, at init, while the avatar is re-read on every open. Opening it closes the menu bar
 * and closing it reopens the menu.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class AccountSettingsCtrl : BaseUICtrl
	{
		AccountSettingsView view;
		LoginDataMgr ldMgr;

		protected override void OnInit(IData uiData = null)
		{
			ldMgr = Singleton<AppDataMgr>.Inst.ldMgr;
			view = View as AccountSettingsView;
			view.ReturnBtn.onClick.AddListener(ReturnBtnOnClick);
			view.SetHeaderBtn.onClick.AddListener(SetHeaderBtnOnClick);
			view.SetNameBtn.onClick.AddListener(SetNameBtnOnClick);
			view.SetPhoneBtn.onClick.AddListener(SetPhoneBtnOnClick);
			view.UnRegisterAccountBtn.onClick.AddListener(UnRegisterAccountBtnOnClick);
			view.LogoutBtn.onClick.AddListener(LogoutBtnOnClick);
			
			InitUserInfoUI();
			base.OnInit(uiData);
		}

		/// <summary>
		/// Runs only from OnInit, so the name and phone are not refreshed by later opens.
		/// </summary>
		void InitUserInfoUI()
		{
			view.Name.text = ldMgr.userLoginData.name;
			view.Phone.text = ldMgr.userLoginData.phone;
		}

		protected override void OnOpen(IData uiData = null)
		{
			view.Header.texture = Singleton<ServerComm>.Inst.UserInfoDataMgr.headPic;
			UIMgr.Inst.MenuUI.Close();
			base.OnOpen(uiData);
		}

		protected override void OnClose()
		{
			UIMgr.Inst.MenuUI.Open();
			base.OnClose();
		}
		
		void ReturnBtnOnClick()
		{
			Close();
		}
        
		void SetHeaderBtnOnClick()
		{
			
		}
        
		void SetNameBtnOnClick()
		{
			
		}
        
		void SetPhoneBtnOnClick()
		{
			view.PhoneBindPage.Open();
		}
        
		void UnRegisterAccountBtnOnClick()
		{
			
		}
        
		void LogoutBtnOnClick()
		{
			// Logout is handed to the prompt as its callback rather than called here.
			DynamicBaseUI<GameHints>.Inst.OpenSelectHint("确定要退出登录吗？", Logout);
		}

		void Logout()
		{
			// The server is told (api/logout) without waiting; login info is cleared before the login scene loads.
			Singleton<UserInfoComMsgLogic>.Inst.UserLogout(Singleton<AppDataMgr>.Inst.ldMgr.userLoginData.openid, null);
			Singleton<AppDataMgr>.Inst.ldMgr.ClearLoginInfo();
			SingletonMono<SceneLoader>.Inst.Load(SceneName.LOGIN);
		}
	}
}
