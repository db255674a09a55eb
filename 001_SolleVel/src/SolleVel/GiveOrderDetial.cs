/*
 * Holds the text fields and transfer-state badge that OrderItem fills for one gift-transfer row in
 * the order list.
 */
using UnityEngine;
using UnityEngine.UI;
using UIKit;
using QFramework;

namespace SolleVel
{
    public class GiveOrderDetial : MonoBehaviour
    {
        public Text nameText;
        public Text numberingText;
        public Text giverUIDText;
        public Text receiverUIDText;
        public Text orderTimeText;
        public GiveOrderState giveOrderState;
    }
}
