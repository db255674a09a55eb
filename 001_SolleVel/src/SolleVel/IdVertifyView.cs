/*
 * The three verification pages IdVertifyCtrl switches between, plus its return button.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class IdVertifyView : ViewController
	{
		public VertifyFinishCtrl VerifyFinishPage;
		public SubmitVertifyCtrl SubmitVertifyPage;
		public Button ReturnBtn;
		public VertifyFailedCtrl VerifyFailedPage;
	}
}
