/*
 * References for one order row: preview image, the gift and online detail blocks that OrderItem
 * toggles, and the enter button.
 */
using UnityEngine;
using UnityEngine.UI;
using UIKit;
using QFramework;

namespace SolleVel
{
    public class OrderItemView : ViewController
    { 
        public RawImage Preview;
        public GiveOrderDetial GiveOrder;
        public WindUpOrderDetial WindUpOrder;
        public Button EnterBtn;

        void Start()
        {
          
        }
    }
}
