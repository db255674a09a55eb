using SolleVel;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static partial void BuildStore(Transform main)
        {
            // The store's scroll view is its first child; the list it lays out again is inside.
            Wiring.Child(main, "StoreUI/ScrollView", typeof(ScrollRect));
            Wiring.Child(main, "StoreUI/ScrollView/Content", typeof(VerticalLayoutGroup));
            Wiring.Child(main, "StoreUI/Templates/BannerItemTemplate", typeof(RawImage));
            // A goods row: its label rows are read (active) as it is made; its tag icons wait hidden until its goods has them.
            Transform goods = Wiring.Child(main, "StoreUI/Templates/GoodsItemTemplate", typeof(GoodsItem)).transform;
            Rows(goods, "LabelList/label", 5, typeof(Text));
            Rows(goods, "IconList/icon", 2, typeof(Image));
            HideRows(goods, "IconList");
            // The goods page and the banner page open from the store and scroll on their own object; both show long
            // pictures copied from the scene's one template (a RawImage). The goods page's info block (name, price,
            // state, labels read by index) is what it moves to the top of its pictures.
            Transform info = Wiring.Child(main, "StoreUI/GoodsInfoPage", typeof(ScrollRect), typeof(GoodsInfoCtrl)).transform;
            foreach (string text in new[] { "Name", "Price", "State" }) Wiring.Child(info, "GoodsInfo/" + text, typeof(Text));
            Rows(info, "GoodsInfo/LabelList/label", 5, typeof(Text));
            HideRows(info, "GoodsInfo/LabelList");
            // Its own list and return button, not the like-named ones of the share page inside it.
            Wiring.Child(info, "Content", typeof(VerticalLayoutGroup));
            Wiring.Child(info, "ReturnBtn", typeof(Button));
            Wiring.Child(main, "StoreUI/BannerInfoPage", typeof(ScrollRect), typeof(BannerInfoCtrl));
            Wiring.Child(main, "StoreUI/Templates/LongImgItemTemplate", typeof(RawImage), typeof(LongImgItem));
            // The menu's ID-verify strip holds its button; the store shows it for a user not verified.
            Wiring.Child(main, "MenuUI/IdVertifyTip/Go2IdVertifyBtn", typeof(Button));
            main.Find("MenuUI/IdVertifyTip").gameObject.SetActive(false);
        }

        /// <summary>Hides the rows under each list.</summary>
        static void HideRows(Transform parent, params string[] lists)
        {
            foreach (string list in lists)
                foreach (Transform row in parent.Find(list)) row.gameObject.SetActive(false);
        }
    }
}
