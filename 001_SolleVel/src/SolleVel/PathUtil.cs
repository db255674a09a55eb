using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// 持久化目录下的路径
    /// </summary>
    public static class PathUtil
    {
        /// <summary>
        /// The persistent folder as a url root for reading a local file with UnityWebRequest:
        /// callers swap Application.persistentDataPath in a file path for it.
        /// </summary>
        public static string GetPersistentDataPath()
        {
            return "file://" + Application.persistentDataPath;
        }

        /// <summary>
        /// The folder persistentDataPath/folders[0]/folders[1]/..., without a trailing '/'.
        /// </summary>
        public static string GetPersistentDataPath(params string[] folders)
        {
            return Application.persistentDataPath + "/" + string.Join("/", folders);
        }

        /// <summary>
        /// A file path to read with System.IO: one relative to the persistent folder is put under
        /// it, an absolute one is kept.
        /// </summary>
        public static string GetPersistentDataPathForRead(string path)
        {
            return System.IO.Path.Combine(Application.persistentDataPath, path);
        }
    }
}
