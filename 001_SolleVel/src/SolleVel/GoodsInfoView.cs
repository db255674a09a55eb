/*
 * Scene references for the goods detail page read by GoodsInfoCtrl: the image template and the
 * Content it fills, the GoodsInfo block placed on the first image, the MediaPlayer for the video,
 * text fields, the buttons it wires and the GoodsSharePage opened by sharing.
 */
using QFramework;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	public class GoodsInfoView : ViewController
	{
        public LongImgItem GoodsInfoTemplate;
        public VerticalLayoutGroup Content;
		public RectTransform GoodsInfo;
		public MediaPlayer MediaPlayer;
		public Text Name;
		/// <summary>
		/// Needs at least five children, each holding a Text, for the label slots.
		/// </summary>
		public RectTransform LabelList;
		public RectTransform MenuHeight;
		public Text Price;
		public Text State;
		public Button PosBtn;
		public Button BuyBtn;
		public Button ReturnBtn;
		public Button DropDownBtn;
		public RectTransform DropDownBox;
		public Button ShareBtn;
		public Button SetHeaderBtn;
		public GoodsShareCtrl GoodsSharePage;
		public RawImage GoodsImg;
		public Text NameText;
		public Text NumberingText;

		// Use this for initialization
		void Start()
		{
		}
	}
    

    
}
