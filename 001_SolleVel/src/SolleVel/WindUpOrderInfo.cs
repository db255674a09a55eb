/*
 * Holds the four Text fields of an order row: numbering, cost, result and order time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class WindUpOrderInfo : MonoBehaviour
    {
        public Text numberingText;
        public Text costText;
        public Text windUpResultText;
        public Text orderTimeText;
    }
}
