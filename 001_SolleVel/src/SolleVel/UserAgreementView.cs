/*
 * Holds the return button that UserAgreementCtrl wires to Close.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class UserAgreementView : ViewController
	{
		public Button ReturnBtn;
	}
}
