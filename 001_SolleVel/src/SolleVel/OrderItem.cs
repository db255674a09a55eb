/*
 * OrderItemData pairs one order record with its order type and carries it from OrderUICtrl's pool
 * into each row. OrderItem is a pooled list row. OnCreate caches the view and the collect data
 * manager, and OnAllocate rebinds the enter button and redraws the row for the new data. OnCreate
 * must therefore run before OnAllocate.
 */
using UnityEngine;
using UIKit;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
    public class OrderItemData : IData
    {
        public OrderEnum orderEnum;
        public S2C_CollectGoddsOrder_Data.S2C_Data itemData;

        public OrderItemData(OrderEnum orderEnum, S2C_CollectGoddsOrder_Data.S2C_Data itemData)
        {
            this.orderEnum = orderEnum;
            this.itemData = itemData;
        }
    }
    /// <summary>
    /// 订单列表存档项
    /// </summary>
    public class OrderItem : BaseUICtrl,IObj
    {
        OrderItemView view;
        CollectDataMgr cdMgr;

        public void OnAllocate(IData initData)
        {
            OrderItemData tData = initData as OrderItemData;
            view.EnterBtn.onClick.RemoveAllListeners();
            // Listeners are cleared first because pooled rows are reused; the captured tData makes
            // the button open this row's current order.
            view.EnterBtn.onClick.AddListener(() => { UIMgr.Inst.OrderInfo.Open(tData); });
            ShowOrder(tData);
        }
        public void ShowOrder(OrderItemData orderItemData)
        {
            S2C_CollectGoddsOrder_Data.S2C_Data data = orderItemData.itemData;

            cdMgr.GetTargetImgData(data.id, data.img, (tex) => {
                view.Preview.texture = tex;
            });

            switch (orderItemData.orderEnum)
            {
                case OrderEnum.GiftSend:
                    view.GiveOrder.gameObject.SetActive(true);
                    view.WindUpOrder.gameObject.SetActive(false);
                    view.GiveOrder.nameText.text =data.name;
                    // Formats as ID：#seqno/sumCount, so seqno 3 with sumCount 10 shows ID：#3/10.
                    view.GiveOrder.numberingText.text = string.Format("ID：#{0}/{1}",data.seqno,data.sumCount);
                    view.GiveOrder.giverUIDText.text = "赠送人：" + data.from;
                    view.GiveOrder.receiverUIDText.text = "接收人：" + data.target;
                    view.GiveOrder.orderTimeText.text = "订单时间：" + data.createdAt;
                    // A type of 2 marks an incoming transfer; any other type shows as outgoing.
                    bool isIn = data.type == 2;
                    view.GiveOrder.giveOrderState.ChangeState(isIn);
                    break;
                case OrderEnum.Online:
                    view.GiveOrder.gameObject.SetActive(false);
                    view.WindUpOrder.gameObject.SetActive(true);
                    view.WindUpOrder.nameText.text = data.name;
                    view.WindUpOrder.numberingText.text = string.Format("ID：#{0}/{1}", data.seqno, data.sumCount);
                    // The fee is shown with the energy unit appended.
                    view.WindUpOrder.costText.text = "手续费：" + data.totalFee + " 能量值";
                    view.WindUpOrder.orderTimeText.text = "订单时间：" + data.createdAt;
                    break;
            }
        }

        public void OnCreate()
        {
            view = View as OrderItemView;
            cdMgr = AppDataMgr.Inst.cdMgr;
        }

        public void OnRecyle()
        {

        }
    }
}
