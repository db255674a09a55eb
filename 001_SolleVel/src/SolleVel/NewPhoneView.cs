/*
 * References for the new-phone page: phone and code inputs, code button, bind button and error
 * tip.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class NewPhoneView : ViewController
	{
		public Button ReturnBtn;
		public InputField PhoneInpt;
		public InputField CodeInpt;
		public global::SolleVel.UI.GetCodeBtn GetCodeBtn;
		public Button BindBtn;
		public global::SolleVel.UI.ErrorTip obj_ErrorTip;
	}
}
