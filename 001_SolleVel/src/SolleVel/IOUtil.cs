/*
 * Reads and writes whole text files, with JSON variants that go through Newtonsoft.Json.
 */
using System.IO;
using Newtonsoft.Json;

namespace SolleVel
{
    /// <summary>
    /// 文本/JSON 文件读写
    /// </summary>
    public static class IOUtil
    {
        public static bool ExistsFile(string path)
        {
            return File.Exists(path);
        }

        public static string ReadFile(string path)
        {
            return File.ReadAllText(path);
        }

        public static T ReadFileJson<T>(string path)
        {
            // Throws if the file is missing, since ReadFile does no check; call ExistsFile first.
            return JsonConvert.DeserializeObject<T>(ReadFile(path));
        }

        public static void WriteFile(string path, string content)
        {
            File.WriteAllText(path, content);
        }

        /// <summary>
        /// Writes obj as JSON.
        /// </summary>
        public static void WriteFile(string path, object obj)
        {
            // A value whose static type is string takes the overload above and is written as is,
            // not as JSON.
            WriteFile(path, JsonConvert.SerializeObject(obj));
        }
    }
}
