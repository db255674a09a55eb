/*
 * Declares a controller type that adds nothing beyond BaseUICtrl.
 */
using UnityEngine;

namespace SolleVel
{
    public class WebViewCtrl : BaseUICtrl
    {
    }
}
