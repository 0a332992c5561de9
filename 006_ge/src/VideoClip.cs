using System;
using System.Drawing;
using MediaEngine;

/// <summary>
/// The selected game's video (BackgroundSlots.o): opened from its file, played, and copied frame
/// by frame into a texture (f) that the list draws.
/// </summary>
public sealed class VideoClip : IDisposable
{
    private readonly VideoEngine engine = new VideoEngine();
    private readonly DisplayDevice device;
    /// <summary>The video has a picture (not sound alone).</summary>
    public bool buw;

    public VideoClip(string path, DisplayDevice device)
    {
        this.device = device;
        if (engine.Open(path))
        {
            buw = engine.Width > 0;
            engine.Play();
        }
    }

    public bool ao() => engine.IsOpen;

    public bool ba() => engine.IsPlaying;

    public Size al() => new Size(engine.Width, engine.Height);

    /// <summary>Played and whole length, in bytes of the video's data.</summary>
    public long ac() => engine.Position;

    public long y() => engine.Length;

    /// <summary>Copies the current frame into the texture, made anew when it is missing or of another size.</summary>
    public void f(ref fd texture, bool scale)
    {
        if (texture == null || texture.cbn.a() != engine.Width || texture.cbn.b() != engine.Height)
        {
            DisplayInfo.a(ref texture);
            texture = new fd(engine.Width, engine.Height, device);
        }
        engine.ReadFrame(texture.Image);
    }

    public void Dispose() => engine.Close();
}
