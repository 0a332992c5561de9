using System;
using System.Drawing;
using MediaEngine;

/// <summary>The background video of a theme slot: opened from its file, measured and polled.</summary>
public static class ImageLoader
{
    private static readonly VideoEngine engine = new VideoEngine();

    /// <summary>Opens the video; 1 when it opened.</summary>
    public static int Load(string path, IntPtr window, bool audio, bool scale)
    {
        if (!engine.Open(path))
            return 0;
        engine.Play();
        return 1;
    }

    public static Size GetImageInfo() => new Size(engine.Width, engine.Height);

    /// <summary>1 while a background video is open.</summary>
    public static int d() => engine.IsOpen ? 1 : 0;
}
