/*
 * Scene references for one goods list entry; GoodsItem fills the texts and images, and LabelList
 * and IconList must hold at least five and two children.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class GoodsItemView : ViewController
	{
		public RawImage PreviewImg;
        public Text NameText;
        public Text PriceText;
        public RectTransform LabelList;
		public RectTransform IconList;
		public RawImage CompanyIcon;
		public Text CompanyText;
		public GoodsStateChanger State;
		public Button EnterBtn;

        // Use this for initialization
        void Start()
		{
		}
	}
    

    
}
