// Stand-in for Unity's player loop: the MonoBehaviour life cycle (Awake, OnEnable, Start before the first Update,
// Update, LateUpdate, OnGUI, OnDrawGizmos, OnDisable, OnDestroy), coroutines, Time, delayed calls, and a
// SynchronizationContext so that `await` continues on the frame loop. The player (or a test) drives it with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float waitUntil;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// There is no physics step here, so this yield resumes on the same pass as yield return null;
    /// Unity resumes it after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> p) { this.p = p; } public override bool keepWaiting => !p(); }
    public sealed class WaitWhile : CustomYieldInstruction { readonly Func<bool> p; public WaitWhile(Func<bool> p) { this.p = p; } public override bool keepWaiting => p(); }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float progressValue;
        public bool isDone => done;
        public float progress => done ? 1f : progressValue;
        public event Action<AsyncOperation> completed;
        internal void Finish() { progressValue = 1f; done = true; completed?.Invoke(this); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> enabledCalled = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(float at, Action act)> timers = new List<(float, Action)>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly FrameContext context = new FrameContext();
        /// <summary>Where log lines and stand-in reports go; the player prints them after each command.</summary>
        public static Action<string> Output = Console.WriteLine;

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> AllObjects() => objects.Where(o => !o.destroyed).ToList();
        public static IEnumerable<GameObject> Roots() => objects.Where(o => !o.destroyed && o.transform.parent == null).ToList();

        /// <summary>Installs the frame loop's SynchronizationContext on the calling (main) thread.</summary>
        public static void Install() => SynchronizationContext.SetSynchronizationContext(context);

        /// <summary>Runs one frame, advancing time by dt seconds.</summary>
        public static void Step(float dt)
        {
            Install();
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            context.Drain();
            foreach (var (at, act) in timers.Where(t => t.at <= Time.time).ToList())
            {
                timers.Remove((at, act));
                act();
            }
            foreach (MonoBehaviour b in Live().ToList())
                if (!started.Contains(b) && b.isActiveAndEnabled && awoken.Contains(b))
                {
                    started.Add(b);
                    object r = CallMessage(b, "Start");
                    if (r is IEnumerator e) StartCoroutine(b, e);
                }
            foreach (MonoBehaviour b in Live().ToList()) if (started.Contains(b) && b.isActiveAndEnabled) CallMessage(b, "Update");
            RunCoroutines(false);
            foreach (MonoBehaviour b in Live().ToList()) if (started.Contains(b) && b.isActiveAndEnabled) CallMessage(b, "LateUpdate");
            RunCoroutines(true);
            context.Drain();
            FlushDestroy();
        }

        /// <summary>Draws what is on screen once: OnGUI, then OnDrawGizmos (the Scene view), of every active behaviour.</summary>
        public static void Draw()
        {
            // OnGUI runs once per Draw here, while Unity calls it several times a frame, once for
            // each GUI event such as layout, repaint and input.
            foreach (MonoBehaviour b in Live().ToList()) if (b.isActiveAndEnabled) CallMessage(b, "OnGUI");
            foreach (MonoBehaviour b in Live().ToList()) if (b.isActiveAndEnabled) CallMessage(b, "OnDrawGizmos");
        }

        static IEnumerable<MonoBehaviour> Live() => objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => !b.destroyed);

        internal static void Post(float delay, Action act) => timers.Add((Time.time + delay, act));
        /// <summary>Queues an action for the next frame on the main loop (used by the stand-ins' background work).</summary>
        public static void Post(Action act) => context.Post(_ => act(), null);

        public static object CallMessage(Component c, string name)
        {
            Type t = c.GetType();
            if (!messages.TryGetValue((t, name), out MethodInfo m))
            {
                for (Type k = t; k != null && m == null; k = k.BaseType)
                    m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(t, name)] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (awoken.Add(c)) CallMessage(c, "Awake");
            if (c is Behaviour b && b.isActiveAndEnabled && enabledCalled.Add(c)) CallMessage(c, "OnEnable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b);
            else if (enabledCalled.Remove(b)) CallMessage(b, "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            var all = go.transform.GetComponentsInChildren<Component>(true);
            foreach (Component c in all)
            {
                if (now && c.gameObject.activeInHierarchy) Wake(c);
                if (!now && enabledCalled.Remove(c))
                {
                    CallMessage(c, "OnDisable");
                    if (c is MonoBehaviour m) StopAllCoroutines(m);
                }
            }
        }

        internal static void QueueDestroy(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }
        static void FlushDestroy()
        {
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (enabledCalled.Remove(c)) CallMessage(c, "OnDisable");
            if (awoken.Remove(c)) CallMessage(c, "OnDestroy");
            if (c is MonoBehaviour m) StopAllCoroutines(m);
            started.Remove(c);
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutine(Coroutine c) { if (c != null) { c.done = true; coroutines.Remove(c); } }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) =>
            coroutines.Where(c => c.owner == owner && c.root == routine).ToList().ForEach(StopCoroutine);
        internal static void StopAllCoroutines(MonoBehaviour owner) =>
            coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList().ForEach(StopCoroutine);

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || (co.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                if (!Ready(co)) continue;
                Advance(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _:
                case WaitForSecondsRealtime _: return Time.time >= co.waitUntil;
                case AsyncOperation op: return op.isDone;
                case Coroutine inner: return inner.done;
                default: return true;
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                // A coroutine started on an inactive object ends here silently, where Unity logs
                // an error and does not start it.
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { StopCoroutine(co); return; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); StopCoroutine(co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                    continue;
                }
                object y = top.Current;
                co.waitFor = y;
                switch (y)
                {
                    case WaitForSeconds w: co.waitUntil = Time.time + w.seconds; return;
                    // Realtime waits count Time.time as advanced by Step, not wall-clock time as
                    // in Unity.
                    case WaitForSecondsRealtime w: co.waitUntil = Time.time + w.seconds; return;
                    case IEnumerator nested: co.stack.Push(nested); co.waitFor = null; continue;
                    case Coroutine inner when inner.done: continue;
                    case AsyncOperation op when op.isDone: continue;
                    default: return;
                }
            }
        }

        /// <summary>Unloads every scene object but those kept by DontDestroyOnLoad (LoadSceneMode.Single).</summary>
        internal static void UnloadScenes()
        {
            foreach (GameObject root in Roots().Where(r => r.sceneName != null)) DestroyNow(root);
        }

        /// <summary>Destroys everything and resets time (a fresh start of the player, used by tests).</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots()) DestroyNow(root);
            objects.Clear(); coroutines.Clear(); timers.Clear(); toDestroy.Clear();
            awoken.Clear(); enabledCalled.Clear(); started.Clear();
            context.Clear();
            Time.time = 0; Time.frameCount = 0;
        }

        sealed class FrameContext : SynchronizationContext
        {
            readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
            /// <summary>
            /// Send runs the callback at once on the calling thread, even off the main thread,
            /// whereas Unity's context makes a background caller wait until the main loop has run
            /// it.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;
            public void Clear() { lock (queue) queue.Clear(); }
            public void Drain()
            {
                while (true)
                {
                    (SendOrPostCallback d, object s) item;
                    lock (queue) { if (queue.Count == 0) return; item = queue.Dequeue(); }
                    try { item.d(item.s); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
    }
}
