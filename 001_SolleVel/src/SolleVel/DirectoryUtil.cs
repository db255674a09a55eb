using System.IO;

namespace SolleVel
{
    /// <summary>
    /// 文件夹操作
    /// </summary>
    public static class DirectoryUtil
    {
        /// <summary>
        /// Makes the folder (and its parents) if it is missing; with clear, an existing folder is
        /// deleted with its contents first, so it starts empty.
        /// </summary>
        public static void CreateFolder(string dir, bool clear)
        {
            if (clear && Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            Directory.CreateDirectory(dir);
        }
    }
}
