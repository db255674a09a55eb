/*
 * A text-driven harness for the running scenes. Execute parses one typed command, acts on widgets
 * that Named finds by path, steps the engine with Frame or Wait, and returns Screen's dump. Engine
 * output and harness errors collect in a shared log under a lock. Screen empties the log, so each
 * line is reported once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>The commands a user types, and the screen printed as text after each of them.</summary>
    public class Shell
    {
        readonly List<string> log = new List<string>();
        public bool Quit { get; private set; }

        public Shell()
        {
            // Engine lines may come from other threads, so every add and read of the log takes its
            // lock.
            Engine.Output = line => { lock (log) log.Add(line); };
            Engine.Install();
        }

        /// <summary>One frame, dt seconds after the last.</summary>
        public void Frame(float dt) => Engine.Step(dt);

        /// <summary>Runs frames in real time for the given seconds.</summary>
        public void Wait(double seconds)
        {
            // Each frame gets the real time since the previous one. The do-while runs at least one
            // frame even when seconds is zero or negative.
            var clock = Stopwatch.StartNew();
            double last = 0;
            do
            {
                Thread.Sleep(15);
                double now = clock.Elapsed.TotalSeconds;
                Frame((float)(now - last));
                last = now;
            } while (clock.Elapsed.TotalSeconds < seconds);
        }

        public string Execute(string line)
        {
            // The split stops at three parts, so the third keeps its spaces: "type inpt_account a
            // b" sets the text "a b".
            string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            string err = null;
            switch (w[0])
            {
                case "scene": SceneManager.LoadScene(w[1]); break;
                // Rejoining the first two words lets a tapped name contain one space.
                case "tap": err = Tap(w.Length > 2 ? w[1] + " " + w[2] : w[1]); break;
                // Setting text does not fire onEndEdit, so it is invoked by hand, as a finished
                // edit would.
                case "type": err = With<InputField>(w[1], f => { f.text = w.Length > 2 ? w[2] : ""; f.onEndEdit.Invoke(f.text); }); break;
                case "toggle": err = With<Toggle>(w[1], t => t.isOn = !t.isOn); break;
                case "pick": err = With<Dropdown>(w[1], d => d.value = int.Parse(w[2])); break;
                // This returns before the settle wait below, so it waits only the time asked.
                case "wait": Wait(double.Parse(w[1], CultureInfo.InvariantCulture)); return Screen();
                case "net": Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
                case "screen": break;
                case "quit": Quit = true; return "";
                default: err = "unknown command: " + w[0]; break;
            }
            // Harness errors go to the same log as the engine's, so Screen reports them in order
            // with it.
            if (err != null) log.Add("[player] " + err);
            // A new scene is shown as it opens; after other commands, replies from the server have a moment to come.
            if (w[0] == "scene") for (int i = 0; i < 3; i++) Frame(0.02f);
            else Wait(0.2);
            return Screen();
        }

        /// <summary>Active objects whose name, or the end of whose path, is the given name; "NAME#N" is the N-th of them.</summary>
        public static IEnumerable<GameObject> Named(string name)
        {
            int hash = name.LastIndexOf('#');
            // N counts from 1, so "ReturnBtn#2" skips one match and takes the next. A '#' at index
            // 0 is not treated as a count.
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n)) return Named(name.Substring(0, hash)).Skip(n - 1).Take(1);
            return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>())
                .Where(t => t.Path == name || t.Path.EndsWith("/" + name)).Select(t => t.gameObject);
        }

        static string With<T>(string name, Action<T> act) where T : Component
        {
            // The first match carrying a T is used, so an earlier same-named object without one is
            // passed over.
            T c = Named(name).Select(g => g.GetComponent<T>()).FirstOrDefault(x => x != null);
            if (c == null) return $"no active {typeof(T).Name} named {name}";
            act(c);
            return null;
        }

        static string Tap(string name)
        {
            // Only the first match is acted on: every branch returns inside the loop.
            foreach (GameObject g in Named(name))
            {
                if (g.GetComponent<Button>() is Button b)
                {
                    bool on = b.interactable;
                    if (on) b.onClick.Invoke();
                    return on ? null : name + " is not interactable";
                }
                if (g.GetComponent<Toggle>() is Toggle t) { t.isOn = !t.isOn; return null; }
                var handlers = g.GetComponents<IPointerClickHandler>();
                // The click lands at the screen's centre, as there is no real pointer position.
                var data = new PointerEventData(null) { position = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f) };
                foreach (var h in handlers) h.OnPointerClick(data);
                // Both messages are sent, in press-then-release order, so a script using either
                // mouse callback reacts.
                foreach (var mb in g.GetComponents<MonoBehaviour>()) { Engine.CallMessage(mb, "OnMouseDown"); Engine.CallMessage(mb, "OnMouseUpAsButton"); }
                return null;
            }
            // No object matched, so the name is put in GUILayout.Pressed and no error is reported.
            GUILayout.Pressed.Add(name);
            return null;
        }

        /// <summary>Each active widget with its path and value, then what the log and the stand-ins printed.</summary>
        public string Screen()
        {
            // Drawing comes first, so the values listed reflect this frame's draw.
            Engine.Draw();
            var sb = new StringBuilder();
            sb.AppendLine($"== screen: {SceneManager.GetActiveScene().name} ==");
            foreach (GameObject root in Engine.Roots())
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    string v = Widget(t.gameObject);
                    if (v != null) sb.AppendLine(t.Path + " " + v);
                }
            lock (log)
            {
                if (log.Count > 0) sb.AppendLine("== log ==");
                foreach (string l in log) sb.AppendLine(l);
                log.Clear();
            }
            // TrimEnd drops the last line break.
            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// The first matching component decides the line. A Button's label child prints on its own
        /// line, and a Text with empty text is left out.
        /// </summary>
        static string Widget(GameObject g)
        {
            if (g.GetComponent<InputField>() is InputField f) return $"[input] \"{f.text}\"";
            if (g.GetComponent<Toggle>() is Toggle t) return (t.isOn ? "[toggle on]" : "[toggle off]") + (string.IsNullOrEmpty(t.image?.sprite?.name) ? "" : " " + t.image.sprite.name);
            if (g.GetComponent<Dropdown>() is Dropdown d) return $"[dropdown] {d.captionText?.text}";
            if (g.GetComponent<Button>() is Button b)
                return (b.interactable ? "[button]" : "[button disabled]") + (g.GetComponent<RawImage>() is RawImage ri ? " " + Size(ri.texture) : "");
            if (g.GetComponent<Text>() is Text x) return string.IsNullOrEmpty(x.text) ? null : $"\"{x.text}\"";
            if (g.GetComponent<RawImage>() is RawImage r) return Size(r.texture);
            if (g.GetComponent<Image>() is Image i) return Size(i.sprite?.texture);
            // A 3D object: one with a collider (the AR marker, the ground) or a model read from an asset bundle.
            if (g.GetComponent<Collider>() != null || g.transform.GetType() == typeof(Transform)) return Placed(g.transform);
            return null;
        }

        /// <summary>
        /// Scale and rotation appear only when they differ from the defaults, and scale shows only
        /// x: a localScale of (1.5, 1.5, 1.5) prints "scale 1.5".
        /// </summary>
        static string Placed(Transform t) => $"[3d at {t.position}" + (t.localScale == Vector3.one ? "" : $" scale {t.localScale.x:0.##}")
            + (t.localEulerAngles == Vector3.zero ? "" : $" turned {t.localEulerAngles}") + "]";

        /// <summary>
        /// A 2×2 texture prints "[image 2x2]", and a missing one prints just "[image]".
        /// </summary>
        static string Size(Texture t) => t == null ? "[image]" : $"[image {t.width}x{t.height}]";
    }
}
