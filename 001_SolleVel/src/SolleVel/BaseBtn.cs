/*
 * A Button subclass whose AddOnClickListener adds a handler to onClick.
 */
using UnityEngine.Events;
using UnityEngine.UI;

namespace SolleVel
{
    public class BaseBtn : Button
    {
        public void AddOnClickListener(UnityAction call)
        {
            onClick.AddListener(call);
        }
    }


}
