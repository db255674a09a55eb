/*
 * Shows the order list with two tabs, gift transfers and online orders, held in one
 * SingleSelector. Selecting a tab sets orderType, returns every row to the pool and requests that
 * type's orders, and each returned record becomes a pooled OrderItem. OnOpen selects the tab named
 * by OrderUIData and uses gift transfers when no data is passed. A loading indicator stays open
 * from the request until either the success or the error callback closes it.
 */
using UnityEngine;
using UIKit;
using UnityEngine.UI;
using GF.SimpleUIKit;
using QFramework;

namespace SolleVel
{    public class OrderUIData : IData
    {
        public OrderEnum orderEnum;

        public OrderUIData(OrderEnum orderEnum)
        {
            this.orderEnum = orderEnum;
        }
    }
    public class OrderUICtrl : BaseUICtrl
    {
        OrderUIView view;
        SingleSelector singleSelector;
        ObjPoolMono<OrderItem> pool;
        OrderEnum orderType;

        protected override void OnInit(IData uiData = null)
        {
            view = View as OrderUIView;
            // Rows are cloned from OrderItemTemplate and placed under OrderList.
            pool = new ObjPoolMono<OrderItem>(view.OrderItemTemplate, view.OrderList.GetComponent<RectTransform>());

            SelectableBtn zzbtn = view.ZZBtn;
            zzbtn.M_OnSelect.AddListener(GiveOnSelect);

            SelectableBtn slbtn = view.SLBtn;
            slbtn.M_OnSelect.AddListener(WindUpOnSelect);

            view.ReturnBtn.onClick.AddListener(() => {  Close(); });

            singleSelector = new SingleSelector(zzbtn, slbtn);

            // Tab clicks are routed through singleSelector rather than calling the select handlers
            // directly.
            zzbtn.onClick.AddListener(() => { singleSelector.SelectItem(zzbtn); });
            slbtn.onClick.AddListener(() => { singleSelector.SelectItem(slbtn); });

            base.OnInit(uiData);
        }

        protected override void OnOpen(IData uiData = null)
        {
            // A null uiData falls back to the gift-transfer tab.
            OrderUIData tData = uiData == null? new OrderUIData(OrderEnum.GiftSend): uiData as OrderUIData;
            switch (tData.orderEnum)
            {
                case OrderEnum.GiftSend:
                    singleSelector.SelectItem(view.ZZBtn);
                    break;
                case OrderEnum.Online:
                    singleSelector.SelectItem(view.SLBtn);
                    break;
            }

            base.OnOpen(uiData);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        void GiveOnSelect()
        {
            orderType = OrderEnum.GiftSend;
            // Rows are recycled before fetching so the other tab's orders do not stay in the list.
            pool.RecyleAll();
            GetOrder();
        }
        void WindUpOnSelect()
        {
            orderType = OrderEnum.Online;
            pool.RecyleAll();
            GetOrder();
        }

        public void GetOrder()
        {
            DynamicBaseUI<GameHints>.Inst.OpenLoading();
            string openId = AppDataMgr.Inst.ldMgr.userLoginData.openid;
            CollectComMsgLogic.Inst.GetCollectGoodsOrder(openId, orderType, (data) => {
                // The no-order tip is shown only when the reply holds no records.
                if(data.Length == 0)
                {
                    view.NoOrderTip.gameObject.SetActive(true);
                }
                else
                {
                    view.NoOrderTip.gameObject.SetActive(false);
                }
                for (int i = 0; i < data.Length; i++)
                    pool.Allocate(new OrderItemData(orderType,data[i]));
                DynamicBaseUI<GameHints>.Inst.CloseLoading();
            },GetCollectGoodsOrderErrorHandle);
        }

        void GetCollectGoodsOrderErrorHandle(string code, string value)
        {
            DynamicBaseUI<GameHints>.Inst.CloseLoading();
            // The error prompt offers a retry that calls GetOrder again with the current
            // orderType, or closes the page.
            DynamicBaseUI<GameHints>.Inst.OpenSelectHint(SysConst.ErrorTip, GetOrder, Close, false, "重试");
        }
    }
}
