// Stand-in for the native audio engine (a BASS-like library: streams from files and URLs, samples,
// channels with state, position and attributes). There is no sound device: a stream opens when its file
// exists (or its URL is given), plays silently for as long as its data would last at CD rate, then ends.
// Each stream that starts playing is written to the standard error ("MediaEngine: plays <file>").
using System;
using System.Collections.Generic;
using System.IO;

namespace MediaEngine
{
    public enum ChannelState { Stopped = 0, Playing = 1, Stalled = 2, Paused = 3 }

    public static class AudioEngine
    {
        /// <summary>Bytes per second of 44.1 kHz 16-bit stereo sound.</summary>
        public const long BytesPerSecond = 176400;

        private sealed class Channel
        {
            public long Length;
            public string Source;
            public long Position;
            public DateTime StartedAt;
            public ChannelState State;
            public readonly Dictionary<int, double> Attributes = new Dictionary<int, double>();
        }

        private static readonly Dictionary<int, Channel> channels = new Dictionary<int, Channel>();
        private static int nextHandle = 1;
        public static int GlobalVolume = 10000;

        /// <summary>Opens a file stream or sample; 0 when the file is not there.</summary>
        public static int CreateFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return 0;
            return Add(new FileInfo(path).Length, path);
        }

        /// <summary>Opens an internet stream; 0 for an empty URL. Its length is unknown: it plays on.</summary>
        public static int CreateFromUrl(string url) => string.IsNullOrEmpty(url) ? 0 : Add(long.MaxValue, url);

        private static int Add(long length, string source)
        {
            lock (channels)
            {
                channels[nextHandle] = new Channel { Length = length, Source = source };
                return nextHandle++;
            }
        }

        private static Channel Get(int handle)
        {
            lock (channels)
            {
                channels.TryGetValue(handle, out Channel channel);
                if (channel != null && channel.State == ChannelState.Playing)
                {
                    long played = (long)((DateTime.UtcNow - channel.StartedAt).TotalSeconds * BytesPerSecond);
                    channel.Position = Math.Min(channel.Length, channel.Position + played);
                    channel.StartedAt = DateTime.UtcNow;
                    if (channel.Position >= channel.Length)
                        channel.State = ChannelState.Stopped;
                }
                return channel;
            }
        }

        public static bool Free(int handle)
        {
            lock (channels)
                return channels.Remove(handle);
        }

        public static bool Play(int handle, bool restart)
        {
            Channel channel = Get(handle);
            if (channel == null)
                return false;
            if (restart || channel.Position >= channel.Length)
                channel.Position = 0;
            channel.StartedAt = DateTime.UtcNow;
            channel.State = ChannelState.Playing;
            Console.Error.WriteLine("MediaEngine: plays " + channel.Source);
            return true;
        }

        public static bool Pause(int handle)
        {
            Channel channel = Get(handle);
            if (channel == null || channel.State != ChannelState.Playing)
                return false;
            channel.State = ChannelState.Paused;
            return true;
        }

        public static ChannelState GetState(int handle) => Get(handle)?.State ?? ChannelState.Stopped;

        public static long GetPosition(int handle) => Get(handle)?.Position ?? -1;

        public static long GetLength(int handle) => Get(handle)?.Length ?? -1;

        public static bool SetPosition(int handle, long position)
        {
            Channel channel = Get(handle);
            if (channel == null || position < 0 || position > channel.Length)
                return false;
            channel.Position = position;
            return true;
        }

        /// <summary>Level of the left (low word) and right (high word) output: silence.</summary>
        public static long GetLevel(int handle) => Get(handle) == null ? -1 : 0;

        public static bool SetAttribute(int handle, int attribute, double value)
        {
            Channel channel = Get(handle);
            if (channel == null)
                return false;
            channel.Attributes[attribute] = value;
            return true;
        }
    }
}
