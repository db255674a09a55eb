/*
 * Holds the text fields that OrderInfoCtrl fills in the detail panel of a gift-transfer order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
    public class GiveOrderInfo : MonoBehaviour
    {
        public Text numberingText;
        public Text receiverUIDText;
        public Text giverUIDText;
        public Text countText;
        public Text orderTimeText;
    }
}
