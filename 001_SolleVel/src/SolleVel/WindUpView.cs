/*
 * Scene references for the on-chain page; WindUpCtrl fills its texts, toggles the chain button and
 * the recharge button's parent, and reads the code input.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class WindUpView : ViewController
	{
		public RawImage Preview;
		public Text NameText;
		public Text NumberingText;
		public Text OwnerValue;

		public Text CountValue;
		public Text AccuntEnergyValue;
		public Button RechargeBtn;
		public Text SLCostValue;

		public Text PhoneValue;
		public InputField CodeInputField;
		public SolleVel.UI.GetCodeBtn GetCodeBtn;
	
		public Button SLBtn;
		public SolleVel.UI.ErrorTip obj_ErrorTip;
		public Button ReturnBtn;

		void Start()
		{
		}
	}
}
