// Stand-in for AVPro Video 1.x's MediaPlayer (RenderHeads.Media.AVProVideo): no video is decoded; it keeps
// the path it was given and a play state, and reports what it does.
// It keeps a play clock that runs with the frame loop while playing; the duration is read from the file's MP4
// header (mvhd) when the file is a local MP4, else it is unknown (0) and the clock runs on.
using System.IO;
using System.Text;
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
            AbsolutePathOrURL,
        }

        enum State { Closed, Stopped, Playing, Paused }

        public string m_VideoPath;
        public FileLocation m_VideoLocation = FileLocation.AbsolutePathOrURL;
        public bool m_AutoStart = true;

        State state = State.Closed;
        float timeMs;
        float durationMs;

        public IMediaControl Control => this;
        public IMediaInfo Info => this;

        public void OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            m_VideoLocation = location;
            m_VideoPath = path;
            durationMs = ReadMp4DurationMs(path);
            timeMs = 0;
            state = State.Stopped;
            Engine.Output($"[video] open {path} ({durationMs / 1000f:0.#} s)");
            if (autoPlay) Play();
        }

        public void Play()
        {
            if (state == State.Closed || state == State.Playing) return;
            if (durationMs > 0 && timeMs >= durationMs) timeMs = 0;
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
            durationMs = 0;
            Engine.Output("[video] close " + m_VideoPath);
        }

        bool IMediaControl.IsPlaying() => state == State.Playing;
        bool IMediaControl.IsPaused() => state == State.Paused;
        float IMediaControl.GetCurrentTimeMs() => timeMs;
        float IMediaInfo.GetDurationMs() => durationMs;

        void Update()
        {
            if (state != State.Playing) return;
            timeMs += Time.deltaTime * 1000f;
            if (durationMs > 0 && timeMs >= durationMs)
            {
                timeMs = durationMs;
                state = State.Stopped;
                Engine.Output("[video] finished " + m_VideoPath);
            }
        }

        /// <summary>The movie length from the 'mvhd' box inside 'moov' of a local MP4 file; 0 if it has none.</summary>
        static float ReadMp4DurationMs(string path)
        {
            if (!File.Exists(path)) return 0;
            using (var r = new BinaryReader(File.OpenRead(path)))
            {
                long end = r.BaseStream.Length;
                while (r.BaseStream.Position + 8 <= end)
                {
                    long start = r.BaseStream.Position;
                    long size = ReadUInt32(r);
                    string type = Encoding.ASCII.GetString(r.ReadBytes(4));
                    if (size == 1) size = (long)ReadUInt64(r);
                    else if (size == 0) size = end - start;
                    if (size < 8) return 0;
                    if (type == "moov")
                    {
                        end = start + size;
                        continue;
                    }
                    if (type == "mvhd")
                    {
                        int version = r.ReadByte();
                        r.ReadBytes(3);
                        r.ReadBytes(version == 1 ? 16 : 8);
                        uint timescale = ReadUInt32(r);
                        ulong duration = version == 1 ? ReadUInt64(r) : ReadUInt32(r);
                        return timescale == 0 ? 0 : (float)(duration * 1000.0 / timescale);
                    }
                    r.BaseStream.Position = start + size;
                }
            }
            return 0;
        }

        static uint ReadUInt32(BinaryReader r)
        {
            byte[] b = r.ReadBytes(4);
            return b.Length < 4 ? 0 : (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        static ulong ReadUInt64(BinaryReader r) => (ulong)ReadUInt32(r) << 32 | ReadUInt32(r);
    }
}
