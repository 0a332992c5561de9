// Stand-in for the native video decoder: no decoder here. A video opens when its file exists, reports a
// 640x480 picture, plays for as long as its data would last at 1 MB/s and then ends; frames come out empty.
using System;
using System.Drawing;
using System.IO;

namespace MediaEngine
{
    public sealed class VideoEngine
    {
        public const long BytesPerSecond = 1000000;
        private long length;
        private DateTime startedAt;
        private bool playing;

        public bool IsOpen { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public bool Open(string path)
        {
            Close();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return false;
            length = new FileInfo(path).Length;
            Width = 640;
            Height = 480;
            IsOpen = true;
            return true;
        }

        public void Play()
        {
            if (!IsOpen)
                return;
            startedAt = DateTime.UtcNow;
            playing = true;
        }

        public void Stop() => playing = false;

        public bool IsPlaying => playing && !Ended;

        public bool Ended => IsOpen && playing && Position >= length;

        /// <summary>Bytes of the video played, and of the whole video.</summary>
        public long Position => playing ? Math.Min(length, (long)((DateTime.UtcNow - startedAt).TotalSeconds * BytesPerSecond)) : 0;

        public long Length => length;

        /// <summary>Writes the current frame into the bitmap: there is no picture, so it stays as it is.</summary>
        public void ReadFrame(Bitmap target)
        {
        }

        public void Close()
        {
            IsOpen = false;
            playing = false;
            Width = 0;
            Height = 0;
        }
    }
}
