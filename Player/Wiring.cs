using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Fills a scene as Unity fills serialized fields: each unassigned public or [SerializeField] field of a Unity object
    /// type gets the scene's existing component of that type where the type is the app's own, else a new child
    /// GameObject named after the field carrying that component. A page XCtrl (XItem) gets its view XView (XItemView).
    /// Art is a blank placeholder.
    /// </summary>
    public static class Wiring
    {
        static readonly Assembly Engine = typeof(GameObject).Assembly;

        /// <summary>A new root object, inactive while it is wired, with the given components.</summary>
        public static GameObject Root(string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            foreach (Type t in components) Add(go, t);
            return go;
        }

        /// <summary>A child object under parent with the given components.</summary>
        public static GameObject Child(Transform parent, string path, params Type[] components)
        {
            Transform t = parent;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null) { next = new GameObject(part).transform; next.SetParent(t, false); }
                t = next;
            }
            foreach (Type c in components) Add(t.gameObject, c);
            return t.gameObject;
        }

        /// <summary>Adds a component and, for a page or item, its generated view beside it.</summary>
        public static Component Add(GameObject go, Type t)
        {
            Component c = go.GetComponent(t) ?? go.AddComponent(t);
            string view = t.Name.EndsWith("Ctrl") ? t.Name.Substring(0, t.Name.Length - 4) + "View"
                : t.Name.EndsWith("Item") ? t.Name + "View" : null;
            Type vt = view == null ? null : t.Assembly.GetType(t.Namespace + "." + view) ?? t.Assembly.GetType(view);
            if (vt != null && go.GetComponent(vt) == null) go.AddComponent(vt);
            Defaults(go, c);
            return c;
        }

        /// <summary>What Unity's default widgets carry: a graphic, and a child label.</summary>
        static void Defaults(GameObject go, Component c)
        {
            if (c is UnityEngine.UI.Selectable && go.GetComponent<UnityEngine.UI.Graphic>() == null) go.AddComponent<UnityEngine.UI.Image>();
            if (c is UnityEngine.UI.Button && go.GetComponentInChildren<UnityEngine.UI.Text>(true) == null) Child(go.transform, "Text", typeof(UnityEngine.UI.Text));
            if (c is UnityEngine.UI.Dropdown d) d.captionText = Child(go.transform, "Label", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
        }

        /// <summary>Fills the unassigned fields of every component under the roots, then activates them (Awake runs).</summary>
        public static void Fill(params GameObject[] roots)
        {
            Wire(roots);
            foreach (GameObject r in roots) r.SetActive(true);
        }

        /// <summary>
        /// Fills the unassigned fields of every component under the roots, the new components' too: first the app's own
        /// pages and controllers (the scene's one, else a new child), then, deepest component first, the widgets and
        /// objects (the nearest same-named one below the owner, else a new child), so that a page lists the widgets of
        /// the pages inside it.
        /// </summary>
        public static void Wire(params GameObject[] roots)
        {
            foreach (bool controllers in new[] { true, false })
            {
                var done = new HashSet<Component>();
                List<Component> next;
                while ((next = All(roots).Where(done.Add).OrderByDescending(c => Depth(c.transform)).ToList()).Count > 0)
                    foreach (Component c in next) FillFields(c, roots, controllers);
            }
            foreach (Transform t in All(roots).OfType<Transform>().Where(t => t.name == "Templates").ToList()) t.gameObject.SetActive(false);
        }

        static IEnumerable<Component> All(GameObject[] roots) => roots.SelectMany(r => r.GetComponentsInChildren<Component>(true));
        static int Depth(Transform t) => t.parent == null ? 0 : 1 + Depth(t.parent);
        static bool Controller(Type t) => t.Assembly.GetName().Name is "SolleVel" or "Answer" && (t.Name.EndsWith("Ctrl") || t.Name.EndsWith("Mgr")
            || (t.BaseType != null && Controller(t.BaseType)));

        static void FillFields(Component c, GameObject[] roots, bool controllers)
        {
            if (c is Transform || c.GetType().Assembly == Engine) return;
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    if (!typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract || Controller(f.FieldType) != controllers) continue;
                    if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
                    object v = Make(c, f.Name, f.FieldType, roots);
                    if (v != null) f.SetValue(c, v);
                }
        }

        static object Make(Component owner, string name, Type type, GameObject[] roots)
        {
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2);
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return null;
            if (Controller(type))
            {
                Component found = All(roots).FirstOrDefault(type.IsInstanceOfType);
                if (found != null) return found;
            }
            // A template, the original that a list copies, waits under a hidden holder.
            GameObject child = (Controller(type) ? null : Nearest(owner.transform, name))
                ?? Child(owner.transform, name.EndsWith("Template") ? "Templates/" + name : name);
            if (type == typeof(GameObject)) return child;
            return type == typeof(Transform) || type == typeof(RectTransform) ? child.transform : Add(child, type);
        }

        /// <summary>The nearest object below t with the given name (breadth first).</summary>
        static GameObject Nearest(Transform t, string name)
        {
            var queue = new Queue<Transform>(t.Cast<Transform>());
            while (queue.Count > 0)
            {
                Transform n = queue.Dequeue();
                if (n.name == name) return n.gameObject;
                foreach (Transform c in n) queue.Enqueue(c);
            }
            return null;
        }
    }
}
