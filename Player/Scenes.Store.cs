using SolleVel;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        static partial void BuildStore(Transform main)
        {
            Wiring.Child(main, "StoreUI/ScrollView", typeof(ScrollRect));
            Wiring.Child(main, "StoreUI/Templates/BannerItemTemplate", typeof(RawImage));
            Transform goods = Wiring.Child(main, "StoreUI/Templates/GoodsItemTemplate", typeof(GoodsItem)).transform;
            Rows(goods, "LabelList/label", 5, typeof(Text));
            Rows(goods, "IconList/icon", 2, null);
        }
    }
}
