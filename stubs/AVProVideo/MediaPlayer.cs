// Stand-in for AVPro Video 1.x's MediaPlayer (RenderHeads.Media.AVProVideo): no video is decoded; it keeps the
// path it was given and a play state, and reports what it does.
namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayer : UnityEngine.MonoBehaviour
    {
        public string m_VideoPath;
    }
}
