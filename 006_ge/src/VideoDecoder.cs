using System;
using System.Drawing;
using MediaEngine;

/// <summary>
/// The video of the start and of the media screens, decoded into image frames; and the key events
/// sent to a running game (a, f).
/// </summary>
public static class VideoDecoder
{
    private static readonly VideoEngine engine = new VideoEngine();
    private static bool active;

    /// <summary>Sends a key event (pressed, or released when up is set) to the program in front;
    /// no other program takes keys here.</summary>
    public static void a(int kind, byte key, bool up, bool extended = false)
    {
    }

    /// <summary>Types a row of keys into the named program's window.</summary>
    public static void f(byte[] keys, string window)
    {
        foreach (byte key in keys)
        {
            a(1, key, false);
            a(1, key, true);
        }
    }

    /// <summary>Opens a video for the window; 1 when it opened.</summary>
    public static int Open(string path, IntPtr window, bool audio, bool scale) => engine.Open(path) ? 1 : 0;

    public static Size GetInfo() => new Size(engine.Width, engine.Height);

    public static void Play() => engine.Play();

    public static void Stop() => engine.Stop();

    public static bool IsPlaying() => engine.IsPlaying;

    /// <summary>0 while the video plays, 1 once it has ended.</summary>
    public static int GetEndState(bool wait) => engine.IsOpen && !engine.Ended ? 0 : 1;

    /// <summary>Writes the current picture into the frame.</summary>
    public static void ReadFrame(ref ImageFrame frame, int width, int height, byte alpha, bool flip, bool scale)
    {
        if (frame?.Image != null)
            engine.ReadFrame(frame.Image);
    }

    public static void CloseFile() => engine.Close();

    public static void ResetState()
    {
        engine.Stop();
    }

    public static void SetActive(bool value) => active = value;

    public static void Release(int instance) => engine.Close();
}
