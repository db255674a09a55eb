/*
 * Holds the scene references that CollectionShareCtrl fills from share data; Content is the region
 * captured to an image that is later saved to the gallery.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class CollectionShareView : ViewController
	{
		public RectTransform Content;
		public RawImage      CollectionImg;
		public Text          TopName;
		public Text          CreaterName;
		public Text          OwnerName;
		//编号值
		public Text NumberingValue;

		public Text CreateTimeValue;
		public Text NameText;
		public Text NumberingText;

		public Button ReturnBtn;
		public Button DownloadBtn;

		void Start()
		{
			
		}
	}
}
