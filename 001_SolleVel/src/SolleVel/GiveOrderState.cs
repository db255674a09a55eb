/*
 * Shows whether a gift order moved in or out by swapping one badge sprite and its label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class GiveOrderState:MonoBehaviour
    {
        public Image img;
        public Text text;
        public Sprite inSpr;
        public Sprite outSpr;

        /// <summary>
        /// True shows inSpr with the transfer-in label; false shows outSpr with the transfer-out
        /// label.
        /// </summary>
        public void ChangeState(bool isIn)
        {
            if (isIn)
            {
                img.sprite = inSpr;
                text.text = "转入";
            }
            else
            {
                img.sprite = outSpr;
                text.text = "转出";
            }
        }
    }
}
