// Stand-in for QFramework's ViewController: the MonoBehaviour base of the generated *View classes (the code
// generator's field bindings). The views only inherit from it; BaseUICtrl finds it with GetComponent.
using UnityEngine;

namespace QFramework
{
    public class ViewController : MonoBehaviour
    {
    }
}
