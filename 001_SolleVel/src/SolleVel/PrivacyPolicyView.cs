/*
 * Holds the return button that PrivacyPolicyCtrl wires to Close.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class PrivacyPolicyView : ViewController
	{
		public Button ReturnBtn;
	}
}
