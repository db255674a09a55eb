/*
 * Inspector references for the login screen, including the graphic check-code button, SMS code
 * button, agreement toggle with its two sprite sources, error tip and the embedded agreement and
 * policy pages.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class LoginUIView : ViewController
	{
		public InputField PhoneInpt;
		public InputField CheckCodeInpt;
		public global::SolleVel.GetCheckCodeBtn GetCheckCodeBtn;
		public InputField CodeInpt;
		public global::SolleVel.UI.GetCodeBtn GetCodeBtn;
		public Toggle ConfirmToggle;
		public Button UserAgreementBtn;
		public Button PrivacyPolicyBtn;
		public Image CheckImg;
		public Image UnCheckImg;
		public Button LoginBtn;
		public global::SolleVel.UI.ErrorTip ErrorTip;
		public global::SolleVel.UserAgreementCtrl UserAgreementPage;
		public Button ReturnBtn;
		public global::SolleVel.PrivacyPolicyCtrl PrivacyPolicyPage;
	}
}
