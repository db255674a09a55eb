/*
 * Keeps a single page open at a time by closing the old page before opening the new one.
 */
using UnityEngine;

namespace SolleVel
{
    public class UISwitcher
    {
        private IUI currentUI;


        public void Switch2NewUI(IUI iui, IData uiData = null)
        {
            currentUI?.Close();
            // A null page leaves nothing open and is safely skipped on the next switch.
            currentUI = iui;
            currentUI?.Open(uiData);
        }
    }
}
