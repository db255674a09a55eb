/*
 * Logs the first payload item of each TestEvent.TestOne event, listening from Start until the
 * component is destroyed.
 */
using UnityEngine;

namespace QFramework
{
    public class EventReceiverExample : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            QEventSystem.RegisterEvent<TestEvent>(TestEvent.TestOne, OnEvent);
        }

        void OnEvent(int key, params object[] obj)
        {
            if (key == (int)TestEvent.TestOne)
            {
                // An event sent with no payload would throw here.
                Debug.Log(obj[0]);
            }
        }

        private void OnDestroy()
        {
            QEventSystem.UnRegisterEvent<TestEvent>(TestEvent.TestOne, OnEvent);
        }
    }
}
