/*
 * Scene references for the share panel; Content is the area captured into the shared picture, and
 * GoodsImg and NameText are filled before the capture.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class GoodsShareView : ViewController
	{
		public RectTransform Content;
		public RawImage GoodsImg;
		public Text NameText;
		public Text NumberingText;
		public Button ReturnBtn;
		public Button DownloadBtn;

		// Use this for initialization
		void Start()
		{
		}
	}
    

    
}
