// Stand-in for UnityEngine.AssetBundle: a bundle read from memory. Its content is not rebuilt (no
// renderer): LoadAsset gives a new prefab-like GameObject named after the asset, outside every scene, ready for
// Instantiate.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly List<Object> loaded = new List<Object>();
        bool unloaded;

        public static AssetBundle LoadFromMemory(byte[] binary) => new AssetBundle { name = "" };

        public Object LoadAsset(string name)
        {
            if (unloaded)
            {
                Debug.LogError("AssetBundle has been unloaded, can't load " + name);
                return null;
            }
            var go = new GameObject(Path.GetFileNameWithoutExtension(name), true);
            go.AddTransform(new Transform());
            loaded.Add(go);
            return go;
        }

        // Frees the bundle; with true the assets loaded from it are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            if (unloadAllLoadedObjects) foreach (Object o in loaded) DestroyImmediate(o);
            loaded.Clear();
        }
    }
}
