/*
 * Maps Unity's runtime platform to an asset path and a platform label string.
 */
using UnityEngine;

namespace ZalreLin
{
    public class PlatformUtil
    {

        public static string GetPlatformAssetPath()
        {
            var path = Application.streamingAssetsPath;
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android, streamingAssetsPath is replaced with dataPath plus "!assets"; every
                // other platform keeps streamingAssetsPath.
                path = Application.dataPath + "!assets";
            }

            return path;
        }

        public static string PlatformName
        {
            get
            {
                return GetPlatformName(Application.platform);
            }
        }

        public static string GetPlatformName(RuntimePlatform platform)
        {
            switch (platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return "IOS";
                case RuntimePlatform.Android:
                    return "Android";
                // Any platform other than iPhone and Android, the editor included, is labelled
                // "UWP"; e.g. WindowsEditor gives "UWP".
                default:
                    return "UWP";
            }
        }

    }

}
