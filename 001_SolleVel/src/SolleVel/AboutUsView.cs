/*
 * View references for the about-us screen, including the embedded info page that AboutUsCtrl opens
 * from its button.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class AboutUsView : ViewController
	{
		public Text Version;
		public Button ReturnBtn;
		public Button VersionUpdateBtn;
		public Button AboutSolleVelBtn;
		public AboutUsInfoCtrl AboutUsInfoPage;
	}
}
