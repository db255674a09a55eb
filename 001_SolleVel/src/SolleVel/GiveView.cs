/*
 * Scene references for the transfer page; GiveCtrl uses the preview, name, numbering, UID and code
 * inputs, phone text, error tip, and the code, give and return buttons.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class GiveView : ViewController
	{
		public RawImage Preview;
		public Text NameText;
		public Text PriceText;
		public Text NumberingText;
		public SolleVel.UI.ErrorTip obj_ErrorTip;

		public InputField UIDInputField;
		public Text CountValue;
		public Text CostValue;
		public Text AccuntEnergyValue;
		public Button RechargeBtn;
		public Text PhoneValue;
		public InputField CodeInputField;
		public SolleVel.UI.GetCodeBtn GetCodeBtn;

		public Button GiveBtn;
		public Button ReturnBtn;

		void Start()
		{
		}
	}
}
