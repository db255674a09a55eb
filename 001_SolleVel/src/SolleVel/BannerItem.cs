/*
 * Pooled banner button: OnCreate caches its RawImage, OnAllocate shows the texture from
 * BannerItemData and binds the click to its onSelect action, and OnRecyle clears the texture.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class BannerItem : Button, IObj
    {
        RawImage rawImage;
        public void OnAllocate(IData initData)
        {
            BannerItemData data = initData as BannerItemData;
            rawImage.texture = data.tex;
            // Cleared first so a reused button does not also fire the previous banner's action.
            onClick.RemoveAllListeners();
            onClick.AddListener(() =>
            {
                data.onSelect?.Invoke();
            });
        }

        public void OnCreate()
        {
            rawImage = GetComponent<RawImage>();
        }

        public void OnRecyle()
        {
            rawImage.texture = null;
        }
    }
}
