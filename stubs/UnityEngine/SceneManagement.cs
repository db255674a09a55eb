// Stand-in for UnityEngine.SceneManagement: scenes are registered by the player as a name and a builder that makes
// the scene's root objects; loading one (Single) destroys the objects of the scenes before it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> order = new List<string>();
        internal static string loadingScene;
        static string active;

        /// <summary>The player's part: a scene's name and what builds its root objects.</summary>
        public static void Register(string name, Action build) { if (!builders.ContainsKey(name)) order.Add(name); builders[name] = build; }
        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        public static void LoadScene(int index) => LoadScene(order[index]);
        public static void LoadScene(string name, LoadSceneMode mode)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single) Engine.UnloadScenes();
            active = name;
            loadingScene = name;
            try { build(); }
            finally { loadingScene = null; }
        }

        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(name, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(order[index]);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            var op = new AsyncOperation { progressValue = 0.9f };
            Engine.Post(() => { LoadScene(name, mode); op.Finish(); });
            return op;
        }
    }
}
