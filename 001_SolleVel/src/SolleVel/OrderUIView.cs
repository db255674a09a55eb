/*
 * References for the order list page. OrderUICtrl reads ZZBtn, SLBtn, OrderItemTemplate,
 * OrderList, ReturnBtn and NoOrderTip; the other fields repeat the row and detail references held
 * by OrderItemView and OrderInfoView.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
    public class OrderUIView : ViewController
    {
        public VerticalLayoutGroup Content;
        public SelectableBtn ZZBtn;
        public SelectableBtn SLBtn;
        public OrderItem OrderItemTemplate;
        public RawImage Preview;
        public GiveOrderDetial GiveOrder;
        public WindUpOrderDetial WindUpOrder;
        public Button EnterBtn;
        public VerticalLayoutGroup OrderList;
        public Button ReturnBtn;
        public OrderInfoCtrl OrderInfo;
        public Text NameText;
        public Text NumberingText;
        public GiveOrderInfo GiveOrderInfo;
        public WindUpOrderInfo WindUpOrderInfo;
        public RectTransform NoOrderTip;

        void Start()
        {
            
        }
    }
}
