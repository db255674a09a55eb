/*
 * A button that fetches an image check code and shows it on its own RawImage, once on start and
 * again on each click. After a code arrives, further requests are blocked for about one second,
 * counted in Update. Enabling the object clears the block.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class GetCheckCodeBtn : Button
    {

        RawImage img;
        bool canUpdate = true;
        float limit = 1f;
        float count;
        protected override void Awake()
        {
            base.Awake();

            img = GetComponent<RawImage>();
            onClick.AddListener(UpdateCheckCode);
        }

        protected override void Start()
        {
            base.Start();

            UpdateCheckCode();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            canUpdate = true;
            count = 0;
        }

        void Update()
        {
            if (!canUpdate)
            {
                count += Time.deltaTime;
                // With limit 1 and frames of 0.016 s, the block ends on the frame that pushes
                // count past 1, which is about the 63rd frame.
                if (count > limit)
                {
                    canUpdate = true;
                    count = 0;
                }
            }
        }

        void UpdateCheckCode()
        {
            if (!canUpdate) return;

            Singleton<LoginComMsgLogic>.Inst.GetImgCode((Texture2D tex) =>
            {
                SetCodeImg(tex);

                canUpdate = false;

                MonoBehaviour.print("UpdateCheckCode");
            });
        }

        public void SetCodeImg(Texture2D tex) {
            if (tex == null) return;

            img.texture = tex;
        }

    }
}
