// Stand-in for AR Foundation (UnityEngine.XR.ARFoundation): the session and the plane manager. There is no camera
// feed or tracking; the availability check finds AR supported, so the session reports ready.
using System.Collections;

namespace UnityEngine.XR.ARFoundation
{
    public enum ARSessionState { None, Unsupported, CheckingAvailability, NeedsInstall, Installing, Ready, SessionInitializing, SessionTracking }

    public class ARSession : MonoBehaviour
    {
        public static ARSessionState state { get; private set; } = ARSessionState.None;

        // Yielded by a coroutine: checks over one frame, then the device counts as supporting AR.
        public static IEnumerator CheckAvailability()
        {
            state = ARSessionState.CheckingAvailability;
            yield return null;
            state = ARSessionState.Ready;
        }

        // Yielded by a coroutine: installs over one frame, then the session is ready.
        public static IEnumerator Install()
        {
            state = ARSessionState.Installing;
            yield return null;
            state = ARSessionState.Ready;
        }
    }

    public class ARPlaneManager : MonoBehaviour
    {
        // Detected trackables are parented under a "Trackables" child of the session origin that this manager sits on.
        void Awake()
        {
            if (transform.Find("Trackables") == null) new GameObject("Trackables").transform.SetParent(transform, false);
        }
    }
}
