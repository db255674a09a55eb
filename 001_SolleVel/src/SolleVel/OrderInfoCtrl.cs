/*
 * Shows the detail panel for one order. OnOpen takes an OrderItemData, loads its preview image by
 * callback, and fills the name and sequence number. It then shows either the gift-transfer or the
 * online-order section, chosen by orderEnum, and fills that section's fields.
 */
using UnityEngine;
using UIKit;
using UnityEngine.UI;
using QFramework;

namespace SolleVel
{
    public class OrderInfoCtrl : BaseUICtrl
    {
        OrderInfoView view;
        CollectDataMgr cdMgr;

        protected override void OnInit(IData uiData = null)
        {
            view = View as OrderInfoView;
            cdMgr = AppDataMgr.Inst.cdMgr;
            view.ReturnBtn.onClick.AddListener(Close);
            base.OnInit(uiData);
        }

        protected override void OnOpen(IData uiData = null)
        {
            // uiData is expected to be an OrderItemData; OrderItem's enter button passes one.
            OrderItemData itemData = uiData as OrderItemData;
            var data = itemData.itemData;
            // The texture arrives through a callback, so the preview may update after the text
            // fields are filled.
            cdMgr.GetTargetImgData(data.id, data.img, (tex) => {
                view.Preview.texture = tex;
            });
            view.NameText.text = data.name;
            view.NumberingText.text = data.seqno.ToString();

            // Only GiftSend and Online are handled; any other value leaves both sections as they
            // were.
            switch (itemData.orderEnum)
            {
                case OrderEnum.GiftSend:
                    view.GiveOrderInfo.gameObject.SetActive(true);
                    view.WindUpOrderInfo.gameObject.SetActive(false);

                    view.GiveOrderInfo.numberingText.text = "订单编号：" + data.id;
                    view.GiveOrderInfo.receiverUIDText.text = "赠送人：" + data.from;
                    view.GiveOrderInfo.giverUIDText.text = "接收人：" + data.target;
                    view.GiveOrderInfo.orderTimeText.text = "订单时间：" + data.createdAt;
                    break;
                case OrderEnum.Online:
                    view.GiveOrderInfo.gameObject.SetActive(false);
                    view.WindUpOrderInfo.gameObject.SetActive(true);

                    view.WindUpOrderInfo.numberingText.text = "订单编号：" + data.id;
                    view.WindUpOrderInfo.costText.text = "手续费：" + data.totalFee;
                    view.WindUpOrderInfo.orderTimeText.text = "订单时间：" + data.createdAt;
                    string str = "";
                    // A state of 1 shows success, -1 in progress and 0 failed; any other value
                    // leaves the result text empty.
                    switch (data.state)
                    {
                        case 1:
                            str = "操作成功";
                            break;
                        case -1:
                            str = "操作中";
                            break;
                        case 0:
                            str = "操作失败";
                            break;
                    }
                    view.WindUpOrderInfo.windUpResultText.text = str;
                    break;
            }
            // base.OnOpen runs only after every field has been filled.
            base.OnOpen(uiData);
        }
    }
}
