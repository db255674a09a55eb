/*
 * Pairs a banner texture with the action BannerItem runs on click; the action may be null, because
 * the click uses ?.Invoke.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace SolleVel
{
    public class BannerItemData : IData
    {
        public Texture2D tex;
        public Action onSelect;

        public BannerItemData(Texture2D tex, Action onSelect)
        {
            this.tex = tex;
            this.onSelect = onSelect;
        }
    }

}
