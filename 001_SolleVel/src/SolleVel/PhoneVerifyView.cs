/*
 * References for the verify page, including its code input and the new-phone page that NextBtn
 * opens.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class PhoneVerifyView : ViewController
	{
		public Button ReturnBtn;
		public InputField CodeInpt;
		public global::SolleVel.UI.GetCodeBtn GetCodeBtn;
		public Text Phone;
		public Button NextBtn;
		public global::SolleVel.UI.ErrorTip obj_ErrorTip;
		public NewPhoneCtrl NewPhonePage;
	}
}
