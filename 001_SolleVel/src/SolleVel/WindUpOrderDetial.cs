/*
 * Text fields that OrderItem fills for an online-order row: name, number, fee and order time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class WindUpOrderDetial : MonoBehaviour
    {
        public Text nameText;
        public Text numberingText;
        public Text costText;
        public Text orderTimeText;
    }
}
