/*
 * Drives the about-us screen: it shows the app version, opens an info sub-page, and runs an update
 * check whose download progress is polled into a progress hint. Opening the screen closes the menu
 * bar and closing it reopens the menu. Download stores the package handle in a field and starts
 * the polling loop, which reads that shared handle until its progress passes the cutoff.
 */
using System.Threading.Tasks;
using QFramework;
using UnityEngine;

namespace SolleVel
{
	public class AboutUsCtrl : BaseUICtrl
	{
		AboutUsView view;
		AsyncResourceUD mAsyncResourceUDPkg;
		bool mShowPro;
		
		protected override void OnInit(IData uiData)
		{
			view = View as AboutUsView;
			view.ReturnBtn.onClick.AddListener(ReturnBtnOnClick);
			view.VersionUpdateBtn.onClick.AddListener(VersionUpdateBtnOnClick);
			view.AboutSolleVelBtn.onClick.AddListener(AboutSolleVelBtnOnClick);
			view.Version.text = "V" + Application.version;
			base.OnInit(uiData);
		}

		protected override void OnOpen(IData uiData = null)
		{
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

		void AboutSolleVelBtnOnClick()
		{
			view.AboutUsInfoPage.Open();
		}
		
		void VersionUpdateBtnOnClick()
		{
			// Download receives the package handle, the second callback shows a hint, and
			// ErrorHanle shows the failure text.
			Singleton<VersionResComMsgLogic>.Inst.GetAppVerToCheckUpdata(Download, () => 
				DynamicBaseUI<GameHints>.Inst.OpenGameHint("当前已是最新版本！"),
				ErrorHanle);
		}

		void Download(AsyncResourceUD asyncResourceUD)
		{
			DynamicBaseUI<GameHints>.Inst.OpenProgressHint("正在更新...", true);
			
			mAsyncResourceUDPkg = asyncResourceUD;
			mShowPro = true;
			UpdateHintsProgress();
		}
		
		/// <summary>
		/// Polls every 100 ms, and a progress of 0 or less skips the update. With progress 0.5 the
		/// hint shows 0.5 and polling continues; at 0.996 the hint updates once more and the loop
		/// stops.
		/// </summary>
		async void UpdateHintsProgress()
		{
			while (mShowPro)
			{
				await Task.Delay(100);
				if (mAsyncResourceUDPkg != null)
				{
					if(mAsyncResourceUDPkg.DownloadProgress > 0)
					{
						DynamicBaseUI<GameHints>.Inst.UpdateProgressHint(mAsyncResourceUDPkg.DownloadProgress);
						mShowPro = !(mAsyncResourceUDPkg.DownloadProgress > 0.995);
					}
				}
			}
		}
		
		void ErrorHanle(string code, string value)
		{
			DynamicBaseUI<GameHints>.Inst.OpenGameHint("请求失败：" + value);
		}
	}
}
