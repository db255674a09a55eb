/*
 * Labels for the submitted name and ID, plus return and re-verify buttons.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class VertifyFailedView : ViewController
	{
		public Button ReturnBtn;
		public Text NameText;
		public Text IDText;
		public Button ReVerifyBtn;
	}
}
