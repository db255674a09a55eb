using SolleVel;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The AR page with its AR world (the wiring makes the session and the plane manager, which makes "Trackables"):
        /// the camera the user holds down at the floor; the invisible ground, tagged "Ground", whose box collider's top
        /// is its position; the marker prefab (FlagTouch and a box collider) waiting under the hidden templates; the
        /// video background inside its container.
        /// </summary>
        static partial void BuildAr(Transform main)
        {
            Transform ar = Wiring.Child(main, "ArSceneUI", typeof(ArSceneUICtrl)).transform;
            Wiring.Child(ar, "arCamera", typeof(Camera), typeof(HeldPhone));
            GameObject ground = Wiring.Child(ar, "ground", typeof(BoxCollider));
            ground.tag = "Ground";
            BoxCollider box = ground.GetComponent<BoxCollider>();
            box.size = new Vector3(100, 1, 100);
            box.center = new Vector3(0, -0.5f, 0);
            Wiring.Child(ar, "Templates/plane_Prefab", typeof(FlagTouch), typeof(BoxCollider));
            Wiring.Child(ar, "VideoContainer/VideoBgImg", typeof(Image));
        }
    }

    /// <summary>
    /// The phone as the user holds it, pitched 45° down at the floor: AR Foundation's pose driver gives the AR camera
    /// the device's pose each frame.
    /// </summary>
    public class HeldPhone : MonoBehaviour
    {
        void Update()
        {
            transform.localEulerAngles = new Vector3(45, 0, 0);
        }
    }
}
