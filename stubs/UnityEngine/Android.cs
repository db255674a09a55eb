// Stand-in for UnityEngine.AndroidJavaClass: there is no Java VM, so every static call answers its type's default
// (false, 0, null).
namespace UnityEngine
{
    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
    }
}
