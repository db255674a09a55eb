using UnityEngine;
namespace QFramework
{
    public class EventSenderExample : MonoBehaviour
    {
        // Update is called once per frame
        void Update()
        {
            // Runs in Update, so this event is sent once per frame.
            QEventSystem.SendEvent<TestEvent>(TestEvent.TestOne, "Hello World!");
        }
    }
}
