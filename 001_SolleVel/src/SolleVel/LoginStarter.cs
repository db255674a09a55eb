using UnityEngine;

namespace SolleVel
{
	public class LoginStarter : MonoBehaviour
	{
		public BaseUICtrl loginUI;

		// Start is called before the first frame update
		private void Start()
		{
			//默认边缘登录
			if (Singleton<AppDataMgr>.Inst.ldMgr.EdgeLoginInfo())
			{
				SingletonMono<SceneLoader>.Inst.Load(SceneName.MAIN);
				return;
			}
			loginUI?.Open();
		}
	}
}
