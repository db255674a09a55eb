// Stand-in for Unity's small services: Debug, Application (paths under one data folder), PlayerPrefs (a JSON file
// there), the inspector attributes, Gizmos and GUILayout (they print what is drawn), Random, Screen, GUIUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Output(Convert.ToString(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Engine.Output("[warning] " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Engine.Output("[error] " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Engine.Output("[exception] " + e);
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
    }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxEditor, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The one folder the stand-in keeps its files in (UNITY_DATA_DIR, else ./PlayerData).</summary>
        public static string DataFolder
        {
            get
            {
                string d = Environment.GetEnvironmentVariable("UNITY_DATA_DIR");
                d = Path.GetFullPath(string.IsNullOrEmpty(d) ? "PlayerData" : d);
                Directory.CreateDirectory(d);
                return d;
            }
        }
        static string Sub(string name) { string p = Path.Combine(DataFolder, name); Directory.CreateDirectory(p); return p; }
        /// <summary>
        /// Every path here is a folder under the one data folder, created on first read, unlike
        /// Unity, which gives fixed platform-specific locations.
        /// </summary>
        public static string persistentDataPath => Sub("persistent");
        public static string streamingAssetsPath => Sub("StreamingAssets");
        public static string dataPath => Sub("Assets");
        public static bool isPlaying { get; set; } = true;
        public static string version { get; set; } = "1.0.0";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>The network state the app reads; a test or the player's command can mark it unreachable.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Opening a URL and quitting only print a line here; Unity opens the link or closes the
        /// player.
        /// </summary>
        public static void OpenURL(string url) => Engine.Output("[OpenURL] " + url);
        public static void Quit() => Engine.Output("[Quit]");
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> data;
        static string File => Path.Combine(Application.DataFolder, "playerprefs.json");
        static Dictionary<string, JsonElement> Data
        {
            get
            {
                if (data == null)
                    data = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, JsonElement>();
                return data;
            }
        }
        /// <summary>
        /// Every Set and DeleteKey writes the whole file at once, unlike Unity, which keeps changes
        /// in memory until Save or a normal quit.
        /// </summary>
        static void Set(string key, object v) { Data[key] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetString(string key, string v) => Set(key, v);
        public static void SetInt(string key, int v) => Set(key, v);
        public static string GetString(string key, string def = "") =>
            Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : def;
        public static int GetInt(string key, int def = 0) =>
            Data.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : def;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
        /// <summary>Forgets the cached values so that the file is read again (a new data folder).</summary>
        public static void Reload() => data = null;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) => Engine.Output($"[gizmo line {Name(color)}] {from} -> {to}");
        public static void DrawSphere(Vector3 center, float radius) => Engine.Output($"[gizmo sphere {Name(color)}] {center} r={radius:F2}");
        static string Name(Color c) =>
            c == Color.white ? "white" : c == Color.black ? "black" : c == Color.red ? "red" : c == Color.blue ? "blue"
            : c == Color.yellow ? "yellow" : c == Color.grey ? "grey" : c == Color.green ? "green" : c.ToString();
    }

    public sealed class GUILayoutOption { }
    public static class GUILayout
    {
        /// <summary>Buttons the player was told to press during the next OnGUI (by their caption).</summary>
        public static readonly HashSet<string> Pressed = new HashSet<string>();
        /// <summary>
        /// Returns true only when the caption was put in Pressed beforehand, and it is then
        /// consumed, so one entry answers one call; Unity returns true when the user clicks.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Engine.Output("[GUI button] " + text);
            return Pressed.Remove(text);
        }
        public static void Label(string text, params GUILayoutOption[] options) => Engine.Output("[GUI label] " + text);
    }

    public static class GUIUtility
    {
        static string copy = "";
        public static string systemCopyBuffer { get => copy; set { copy = value; Engine.Output("[clipboard] " + value); } }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>
        /// The maximum is never returned here, since NextDouble stays below 1, unlike Unity's float
        /// Range, which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static float value => (float)rng.NextDouble();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable sizes here, unlike Unity, where width and height are read-only and
        /// follow the real display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
}
