/*
 * Shows a message in the first child Text, makes the object visible, and schedules it to hide
 * again after three seconds.
 */
using GF.UI;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel.UI
{
    public class ErrorTip: GF.GMono
    {
        private Text tip;
        
        public void Show(string msg)
        {
            if (tip == null)
            {
                // The Text is looked up on the first call only and cached for later calls.
                tip = GetComponentInChildren<Text>();
            }

            tip.text = msg;
            gameObject.SetActive(true);

            Delay(3f, () => { gameObject.SetActive(false); });
        }

        protected override void OnBeforeDestroy()
        {
        }
    }
}
