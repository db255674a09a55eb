// Stand-in for MobTech ShareSDK for Unity (cn.sharesdk.unity3d): ShareSDK and MobSDK components, ShareContent,
// ContentType and PlatformType. The platform list is a phone UI of the host system and is not rebuilt: the
// component prints what it would share.
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    /// <summary>The share targets; the app passes none (null = every platform the host offers).</summary>
    public enum PlatformType
    {
    }

    public enum ContentType
    {
        Image,
    }

    /// <summary>What is shared: the fields the app sets, kept for the platform list.</summary>
    public class ShareContent
    {
        public string title;
        public string imagePath;
        public ContentType shareType;

        public void SetTitle(string title) { this.title = title; }
        public void SetImagePath(string imagePath) { this.imagePath = imagePath; }
        public void SetShareType(ContentType shareType) { this.shareType = shareType; }
    }

    public class ShareSDK : MonoBehaviour
    {
        /// <summary>Opens the host's list of share targets at (x, y) for the content.</summary>
        public void ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            string targets = platforms == null ? "all" : string.Join(",", platforms);
            var parts = new List<string> { "title=" + content.title, "type=" + content.shareType };
            if (content.imagePath != null) parts.Add("image=" + content.imagePath);
            Engine.Output($"[share] platform list ({targets}) at {x},{y}: {string.Join(" ", parts)}");
        }
    }

    public class MobSDK : MonoBehaviour
    {
        /// <summary>Hands the user's answer to MobTech's privacy policy on; returns the answer submitted.</summary>
        public bool submitPolicyGrantResult(bool granted)
        {
            Engine.Output("[share] privacy policy " + (granted ? "granted" : "refused"));
            return granted;
        }
    }
}
