// Stand-in for AVPro Video 1.x's MediaPlayer (RenderHeads.Media.AVProVideo): no video is decoded; it keeps
// the path it was given and a play state, and reports what it does.
// It keeps a play clock that runs with the frame loop while playing; the length is unknown (0).
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        void Play();
        bool IsPlaying();
        bool IsPaused();
        float GetCurrentTimeMs();
        void CloseVideo();
    }

    public interface IMediaInfo
    {
        float GetDurationMs();
    }

    public class MediaPlayer : UnityEngine.MonoBehaviour, IMediaControl, IMediaInfo
    {
        public enum FileLocation
        {
            /// <summary>
            /// Only this one location exists in this stub, and the stored location is never used to
            /// resolve the path; AVPro's FileLocation also has folder-relative values such as
            /// RelativeToStreamingAssetsFolder.
            /// </summary>
            AbsolutePathOrURL,
        }

        enum State { Closed, Stopped, Playing, Paused }

        public string m_VideoPath;
        public FileLocation m_VideoLocation = FileLocation.AbsolutePathOrURL;
        public bool m_AutoStart = true;

        State state = State.Closed;
        float timeMs;

        public IMediaControl Control => this;
        public IMediaInfo Info => this;

        public void OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            m_VideoLocation = location;
            m_VideoPath = path;
            timeMs = 0;
            state = State.Stopped;
            Engine.Output("[video] open " + path);
            if (autoPlay) Play();
        }

        public void Play()
        {
            if (state == State.Closed || state == State.Playing) return;
            state = State.Playing;
            Engine.Output("[video] play " + m_VideoPath);
        }

        public void Pause()
        {
            if (state != State.Playing) return;
            state = State.Paused;
            Engine.Output($"[video] pause at {timeMs / 1000f:0.#} s");
        }

        public void Stop()
        {
            if (state == State.Closed) return;
            state = State.Stopped;
            timeMs = 0;
            Engine.Output("[video] stop");
        }

        void IMediaControl.CloseVideo()
        {
            if (state == State.Closed) return;
            state = State.Closed;
            timeMs = 0;
            Engine.Output("[video] close " + m_VideoPath);
        }

        bool IMediaControl.IsPlaying() => state == State.Playing;
        bool IMediaControl.IsPaused() => state == State.Paused;
        float IMediaControl.GetCurrentTimeMs() => timeMs;
        float IMediaInfo.GetDurationMs() => 0;

        void Update()
        {
            // The clock keeps counting for as long as the state stays Playing, because with no
            // length there is no end to stop or loop at; a real AVPro player reaches the end of
            // its media.
            if (state == State.Playing) timeMs += Time.deltaTime * 1000f;
        }
    }
}
