using UnityEngine;

/// <summary>A plain singleton, made on first use and initialised once.</summary>
public class Singleton<T> where T : Singleton<T>, new()
{
    private static T inst;

    public static T Inst
    {
        get
        {
            if (inst == null)
            {
                inst = new T();
                inst.Init();
            }
            return inst;
        }
    }

    public virtual void Init() { }

    public virtual void Dispose()
    {
        inst = null;
    }
}

/// <summary>A component singleton: the scene's one, or a new GameObject that outlives scene loads.</summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T inst;

    public static T Inst
    {
        get
        {
            if (inst == null)
            {
                inst = FindObjectOfType<T>();
                if (inst == null)
                {
                    inst = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(inst.gameObject);
                }
            }
            return inst;
        }
    }
}

/// <summary>A component singleton that survives scene loads.</summary>
public class SingletonMonoDontDestory<T> : SingletonMono<T> where T : MonoBehaviour
{
    protected virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    protected virtual void OnDestroy() { }
}
