/*
 * Holds the button that NoCollectionTipCtrl wires to open the store.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class NoCollectionTipView : ViewController
	{
		public Button EnterStoreBtn;

		void Start()
		{
		}
	}
}
