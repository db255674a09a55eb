/*
 * Verified page that, on each open, shows the real name and ID card from the user info data rather
 * than from uiData.
 */
using QFramework;

namespace SolleVel
{
	public class VertifyFinishCtrl : BaseUICtrl
	{
		VertifyFinishView view;
		UserInfoDataMgr udMgr;

		protected override void OnInit(IData uiData = null)
		{
			udMgr = Singleton<AppDataMgr>.Inst.udMgr;
			view = View as VertifyFinishView;
			base.OnInit(uiData);
		}

		protected override void OnOpen(IData uiData = null)
		{
			view.Name.text = udMgr.userInfoData.realname;
			view.ID.text = udMgr.userInfoData.idcard;
			base.OnOpen(uiData);
		}

	}
}
