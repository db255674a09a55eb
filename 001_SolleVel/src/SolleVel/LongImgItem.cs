/*
 * Pooled item that shows a texture in a RawImage at the texture's own size; OnAllocate and
 * OnRecyle rely on OnCreate having cached the RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class LongImgItemData : IData
    {
        public Texture2D tex;
        public LongImgItemData(Texture2D tex)
        {
            this.tex = tex;
        }
    }
    public class LongImgItem : BaseUICtrl, IObj
    {
        private RawImage rawImage;

        public void OnAllocate(IData initData)
        {
            // initData must be a LongImgItemData; any other type makes the cast null, and the next
            // line throws.
            var itemData = initData as LongImgItemData;
            rawImage.texture = itemData.tex;
            rawImage.SetNativeSize();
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
