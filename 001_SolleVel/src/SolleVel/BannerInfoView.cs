/*
 * Scene references for the banner article page; BannerInfoCtrl spawns image items from
 * BannerInfoImgTemplate under Content and closes on ReturnBtn.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class BannerInfoView : ViewController
	{
		public RectTransform MenuHeight;
        public LongImgItem BannerInfoImgTemplate;
        public VerticalLayoutGroup Content;
        public Button ReturnBtn;

        // Use this for initialization
        void Start()
		{
		}
	}
    

    
}
