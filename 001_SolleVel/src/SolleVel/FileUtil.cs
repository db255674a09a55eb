/*
 * Thin wrappers over System.IO.File for existence checks, deletion and writing text.
 */
using System.IO;

namespace SolleVel
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static class FileUtil
    {
        public static bool ExistsFile(string path)
        {
            return File.Exists(path);
        }

        public static void DeleteFile(string path)
        {
            // The check makes a missing file a no-op instead of a call to Delete.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public static void WriteFile(string path, string content)
        {
            // Replaces any existing content; the folder must already exist.
            File.WriteAllText(path, content);
        }
    }
}
