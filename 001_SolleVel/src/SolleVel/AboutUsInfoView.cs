/*
 * View field for the info sub-page; AboutUsInfoCtrl wires ReturnBtn to Close.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class AboutUsInfoView : ViewController
	{
		public Button ReturnBtn;
	}
}
