/*
 * Inspector references for the account settings screen. Besides its own buttons and labels it
 * holds the nested phone-binding, phone-verify and new-phone pages with their inputs;
 * AccountSettingsCtrl uses only the top-level ones and PhoneBindPage.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class AccountSettingsView : ViewController
	{
		public Button ReturnBtn;
		public Button SetHeaderBtn;
		public RawImage Header;
		public Button SetNameBtn;
		public Text Name;
		public Button SetPhoneBtn;
		public Text Phone;
		public Button UnRegisterAccountBtn;
		public Button LogoutBtn;
		public PhoneBindCtrl PhoneBindPage;
		public Button SetBindBtn;
		public PhoneVerifyCtrl PhoneVerifyPage;
		public InputField CodeInpt;
		public global::SolleVel.UI.GetCodeBtn GetCodeBtn;
		public Button NextBtn;
		public global::SolleVel.UI.ErrorTip obj_ErrorTip;
		public NewPhoneCtrl NewPhonePage;
		public InputField PhoneInpt;
		public Button BindBtn;
	}
}
