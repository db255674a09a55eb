/*
 * References for the phone-binding page and its nested verify page.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class PhoneBindView : ViewController
	{
		public Button ReturnBtn;
		public Text Phone;
		public Button SetBindBtn;
		public PhoneVerifyCtrl PhoneVerifyPage;
	}
}
