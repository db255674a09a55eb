/*
 * Button for requesting a verification code. Calling CountDown locks the button and shows a
 * seconds countdown in its label. When the count ends it restores the default label, white text
 * and interactivity. Enabling the object restores the same default state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel.UI
{
    public class GetCodeBtn:Button
    {
        private string btnName = "获取验证码";

        private Text text;
        protected override void Awake()
        {
            base.Awake();
            text = GetComponentInChildren<Text>();
        }

        protected override void Start()
        {
            base.Start();
            text.text = btnName;
        }

        /// <summary>
        /// Handle to the running countdown, so a new call restarts it rather than running two at
        /// once.
        /// </summary>
        private Coroutine cor;
        public void CountDown()
        {
            if (cor != null)
            {
                StopCoroutine(cor);
            }

            cor = StartCoroutine(CountDownIE());
        }

        IEnumerator CountDownIE()
        {
            interactable = false;
            text.color = Color.black;
            float count = 60;
            // The loop ends once the count reaches 1, so the label shows 59 down to 1, about 59
            // seconds in total.
            while (count > 1)
            {
                count -= Time.deltaTime;
                text.text = (int)count + "秒后重发";
                yield return null;
            }
            
            interactable = true;
            text.text = btnName;
            text.color = Color.white;
        }

        /// <summary>
        /// Deactivating the object stops its coroutines mid-count, so re-enabling resets the button
        /// instead of leaving it locked.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            interactable = true;
            text.text = btnName;
            text.color = Color.white;
        }
    }
}
