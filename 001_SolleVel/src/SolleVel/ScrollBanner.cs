/*
 * Horizontal scroll view that snaps to an evenly spaced stop after a drag. The normalized distance
 * between children is computed from the child count. Starting a drag cancels any running snap, and
 * releasing starts an eased glide to the nearest stop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SolleVel
{
    public class ScrollBanner : ScrollRect
    {
        /// <summary>
        /// Normalized distance between neighbouring children: 5 children give 0.25, while one child
        /// or none gives 1.
        /// </summary>
        private float interval; //item间的间隔


        // Start is called before the first frame update
        protected override void Start()
        {
            base.Start();
            int count = content.childCount;
            interval = count > 1 ? 1f / (count - 1) : 1f;
        }

        /// <summary>
        /// Start computes the spacing only once, so call this again after adding or removing
        /// content children.
        /// </summary>
        public void Init()
        {
            int count = content.childCount;
            interval = count > 1 ? 1f / (count - 1) : 1f;
        }


        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            // Stops a running snap so it does not pull against the finger.
            StopAllCoroutines();
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            StartCoroutine(ScrollIE());
        }

        //无论滑动多少个item，最终都会停靠到有序位置
        IEnumerator ScrollIE(float duration = 1f)
        {
            // With spacing 0.25 and position 0.6, 0.6 / 0.25 = 2.4 rounds to 2, so the target is
            // 0.5.
            var index = Mathf.RoundToInt(horizontalNormalizedPosition / interval);
            var endPos = index * interval;

            float time = 0;
            while (time <= duration)
            {
                // Lerping from the current value each frame with a growing fraction makes the
                // motion ease out toward the target.
                horizontalNormalizedPosition =
                    Mathf.Lerp(horizontalNormalizedPosition, endPos, time / duration);
                time += Time.deltaTime;
                yield return null;
            }
        }
    }
}
