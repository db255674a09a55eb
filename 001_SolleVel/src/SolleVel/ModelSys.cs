/*
 * Keeps the table of downloaded models, keyed by model id, in a JSON file under
 * persistentDataPath/model/. The first Inst access loads the table through Init, or starts an
 * empty one when the file is absent. SaveModelTable writes the whole current table back, creating
 * the folder if needed.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace SolleVel
{
    /// <summary>
    /// 本地模型库：每个模型一个目录，模型表记录每个模型已下载的文件（含 md5）
    /// </summary>
    public class ModelSys : Singleton<ModelSys>
    {
        /// <summary>
        /// 模型库根目录，以 '/' 结尾
        /// </summary>
        public static string ModelUrl
        {
            get { return Application.persistentDataPath + "/model/"; }
        }

        /// <summary>
        /// 模型表存放路径
        /// </summary>
        private static string ModelTablePath
        {
            // The file has no extension and sits directly inside ModelUrl.
            get { return ModelUrl + "modeltable"; }
        }

        /// <summary>
        /// 本地模型表，key 为模型 id
        /// </summary>
        public Dictionary<string, S2C_DownloadRobot_Data> baseDic { get; set; }

        public override void Init()
        {
            ReadLocalModel();
        }

        /// <summary>
        /// 将模型表存到本地
        /// </summary>
        public void SaveModelTable()
        {
            Directory.CreateDirectory(ModelUrl);
            // Each save overwrites the whole file, so only the table in memory matters; changes
            // made to baseDic are lost unless this runs.
            File.WriteAllText(ModelTablePath, JsonConvert.SerializeObject(baseDic));
        }

        /// <summary>
        /// 读取本地模型表，没有则为空表
        /// </summary>
        public void ReadLocalModel()
        {
            if (File.Exists(ModelTablePath))
            {
                baseDic = JsonConvert.DeserializeObject<Dictionary<string, S2C_DownloadRobot_Data>>(File.ReadAllText(ModelTablePath));
            }
            else
            {
                baseDic = new Dictionary<string, S2C_DownloadRobot_Data>();
            }
        }
    }
}
