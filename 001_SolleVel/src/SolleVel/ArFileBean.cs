/*
 * Plain data types for downloaded AR resources. ArFileInfo lists one ArFileModule per file, and
 * this is the shape written to and read from the local file table. ArFile gathers what has been
 * loaded for one id: the model object, its textures and the deserialized ArResConfig.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolleVel
{
    public class ArFileData
    {

    }

    public class ArFile
    {
        public UnityEngine.GameObject targetFile;
        public string videoPath;
        /// <summary>
        /// Keyed by each texture file's save path.
        /// </summary>
        public Dictionary<string, Texture2D> targetTexFile = new Dictionary<string, Texture2D>();
        public ArResConfig config;
        public ArFileInfo fileInfo;
    }

    public class ArFileInfo
    {
        public List<ArFileModule> arFileList = new List<ArFileModule>();
    }
    public class ArFileModule
    {
        public string savePath;
        public string id;
        public string dir;
        public S2C_GoodsFile_Data.S2C_Data data;
    }

    public class ArDataInfo
    {
        public string name;
        public string path;
        public string md5;
        public long length;
    }

    public class ArResConfig
    {
        public string id;
        public string name;
        public int type;
        public int interaction;
        public int parent_theme;
        public int child_theme;
        public string resource_path;
        public string assetName;
    }

}
