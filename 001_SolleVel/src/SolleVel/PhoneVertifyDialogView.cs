/*
 * Scene references for the phone-code dialog; PhoneVertifyDialogCtrl wires its code, OK and cancel
 * buttons and its error tip.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class PhoneVertifyDialogView : ViewController
	{
		public Text Phone;
		public Text PhoneValue;

		public Text Code;
		public InputField InputField;

		public SolleVel.UI.GetCodeBtn GetCodeBtn;
		public SolleVel.UI.ErrorTip obj_ErrorTip;
		public Button OKBtn;
		public Button CancelBtn;

		void Start()
		{
		}
	}
}
