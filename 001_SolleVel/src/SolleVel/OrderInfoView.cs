/*
 * References for the order detail panel: preview, name, number, the two order-type sections that
 * OrderInfoCtrl toggles, and the return button.
 */
using UnityEngine;
using UnityEngine.UI;
using UIKit;
using QFramework;

namespace SolleVel
{
    public class OrderInfoView : ViewController
    {
        public RawImage Preview;
        public Text NameText;
        public Text NumberingText;
        public GiveOrderInfo GiveOrderInfo;
        public WindUpOrderInfo WindUpOrderInfo;
        public Button ReturnBtn;

        void Start()
        {
        
        }
    }
}
