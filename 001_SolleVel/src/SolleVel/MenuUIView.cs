/*
 * References for the menu bar: four tab buttons plus the ID-verify tip and its button.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public partial class MenuUIView : ViewController
	{
		public RectTransform IdVertifyTip;
		public Button Go2IdVertifyBtn;
		public MenuBtn FrontBtn;
		public MenuBtn StoreBtn;
		public MenuBtn CollectionBtn;
		public MenuBtn MineBtn;
	}
}
