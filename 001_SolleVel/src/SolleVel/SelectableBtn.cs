/*
 * A button for a SingleSelector group. Selecting raises M_OnSelect and then disables interaction,
 * so the chosen button cannot be pressed until deselected. Deselecting raises M_OnDeselect and
 * re-enables it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using BRIRETO.SimpleUIKit;

namespace SolleVel
{
    public class SelectableBtn : BaseBtn, ISelectable
    {
        public UnityEvent M_OnSelect  = new UnityEvent();
        public UnityEvent M_OnDeselect = new UnityEvent();

        public SingleSelector SingleSelector { get; set; }

        public void M_Select()
        {
            M_OnSelect?.Invoke();
            interactable = false;
        }

        public void M_Deselect()
        {
            M_OnDeselect?.Invoke();
            interactable = true;
        }
    }
}
