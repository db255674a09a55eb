using SolleVel;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The collection tab: the list and the no-collection tip in its scroll page, the item page over it with the
        /// gift, on-chain and share pages inside; and the orders page opened from the Mine tab, with its detail page.
        /// A page's own widgets whose names a page inside it also uses are made first, so that each view finds its own;
        /// the on-chain page's recharge button sits in a holder that the page shows or hides; the orders' tab labels, and
        /// their empty-list tip, hidden until a reply shows it.
        /// </summary>
        static partial void BuildCollection(Transform main)
        {
            Transform ui = Wiring.Child(main, "CollectionUI", typeof(CollectionUICtrl)).transform;
            Wiring.Child(ui, "ScrollPage", typeof(ScrollRect));
            Wiring.Child(ui, "ScrollPage/Content", typeof(VerticalLayoutGroup));
            Wiring.Child(ui, "ScrollPage/Content/NoCollectionTip", typeof(NoCollectionTipCtrl));
            Wiring.Child(ui, "ScrollPage/Content/CollectionsList", typeof(CollectionsListCtrl));

            Transform info = Wiring.Child(ui, "CollectionInfoScrollPage", typeof(ScrollRect), typeof(CollectionInfoCtrl)).transform;
            foreach (var (name, widget) in new[] { ("NameText", typeof(Text)), ("Dropdown", typeof(Dropdown)), ("SLBtn", typeof(Button)),
                         ("ZZBtn", typeof(Button)), ("OwnerValue", typeof(Text)), ("ReturnBtn", typeof(Button)) })
                Wiring.Child(info, name, widget);
            Wiring.Child(info, "GivePage", typeof(GiveCtrl));
            Wiring.Child(info, "WindUpPage", typeof(WindUpCtrl));
            Wiring.Child(info, "WindUpPage/Recharge/RechargeBtn", typeof(Button));
            Wiring.Child(info, "CollectionSharePage", typeof(CollectionShareCtrl));

            Transform order = Wiring.Child(main, "OrderUI", typeof(OrderUICtrl)).transform;
            Wiring.Child(order, "ReturnBtn", typeof(Button));
            foreach (var (tab, label) in new[] { ("ZZBtn", "转赠"), ("SLBtn", "上链") })
                Wiring.Child(order, tab, typeof(SelectableBtn)).GetComponentInChildren<Text>(true).text = label;
            Wiring.Child(order, "NoOrderTip/Text", typeof(Text)).GetComponent<Text>().text = "暂无订单";
            order.Find("NoOrderTip").gameObject.SetActive(false);
            Wiring.Child(order, "OrderList", typeof(VerticalLayoutGroup));
            Wiring.Child(order, "OrderInfo", typeof(OrderInfoCtrl));
        }
    }
}
