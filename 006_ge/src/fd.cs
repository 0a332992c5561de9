using System;
using System.Drawing;
using System.IO;

/// <summary>
/// A texture of the display: a GDI+ bitmap loaded from a file, made from a bitmap, or blank as an
/// off-screen render target. It draws itself, or other textures, into the display's current
/// render target.
/// </summary>
public class fd
{
    internal Bitmap Image;
    protected readonly DisplayDevice device;
    private readonly FrameMetrics metrics;
    private DisplayDevice.TargetSurface surface;
    private readonly SharpDX.Direct3D9.Texture texture = new SharpDX.Direct3D9.Texture();

    public fd(string path, DisplayDevice device)
    {
        // Read through a stream, so that the paths' backslashes work under Mono as well.
        using (var stream = File.OpenRead(path))
        using (var loaded = new Bitmap(stream))
            Image = new Bitmap(loaded);
        this.device = device;
        metrics = new FrameMetrics(Image.Width, Image.Height);
    }

    public fd(Bitmap bitmap, DisplayDevice device)
    {
        Image = new Bitmap(bitmap);
        this.device = device;
        metrics = new FrameMetrics(Image.Width, Image.Height);
    }

    public fd(int width, int height, DisplayDevice device)
    {
        Image = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
        this.device = device;
        metrics = new FrameMetrics(Image.Width, Image.Height);
    }

    public FrameMetrics cbn => metrics;

    public FrameMetrics cbj => metrics;

    public FrameMetrics DisplayMetrics => metrics;

    /// <summary>The Direct3D texture behind this one.</summary>
    public SharpDX.Direct3D9.Texture cbo => texture;

    public SharpDX.Direct3D9.Texture cbs => Image == null ? null : texture;

    /// <summary>The surface to set as render target (AppHost.c.bq) to draw into this texture.</summary>
    public SharpDX.Direct3D9.Surface cch => surface ?? (surface = new DisplayDevice.TargetSurface(Image));

    private RectangleF Whole => new RectangleF(0, 0, metrics.a(), metrics.b());

    /// <summary>Draws the source part of the texture into the destination rectangle.</summary>
    public void m(RectangleF dest, RectangleF source, int alpha) => device?.Draw(Image, dest, source, alpha);

    public void l(RectangleF dest, RectangleF source, int alpha) => m(dest, source, alpha);

    /// <summary>Draws the whole texture into the destination rectangle.</summary>
    public void q(RectangleF dest, int alpha) => m(dest, Whole, alpha);

    /// <summary>Draws the texture centred on (x, y), turned by angle radians.</summary>
    public void r(int x, int y, double angle, float depth, int alpha)
    {
        if (device == null || Image == null)
            return;
        using (Graphics g = device.BeginDraw())
        {
            g.TranslateTransform(x, y);
            g.RotateTransform((float)(angle * 180.0 / Math.PI));
            g.DrawImage(Image, new Rectangle(-metrics.a() / 2, -metrics.b() / 2, metrics.a(), metrics.b()),
                0, 0, metrics.a(), metrics.b(), GraphicsUnit.Pixel, DisplayDevice.AlphaAttributes(alpha));
        }
    }

    /// <summary>Sprite drawing: another texture at its own size at (x, y).</summary>
    public void ag(int x, int y, fd texture, int flags) =>
        texture?.m(new RectangleF(x, y, texture.metrics.a(), texture.metrics.b()), texture.Whole, 255);

    /// <summary>Sprite drawing: another texture stretched over a rectangle, tinted.</summary>
    public void ai(RectangleF dest, fd texture, Color tint) => texture?.m(dest, texture.Whole, tint.A);

    public void aj(RectangleF dest, fd texture, RectangleF source, Color tint) => texture?.m(dest, source, tint.A);

    /// <summary>Height of the texture, as a line position.</summary>
    public int x() => metrics.b();

    /// <summary>Releases the texture.</summary>
    public void y()
    {
        Image?.Dispose();
        Image = null;
        texture.Dispose();
    }

    /// <summary>Keeps (true) or drops the managed copy once the texture is handed to Direct3D.</summary>
    public void z(bool keep)
    {
    }

    /// <summary>Start and end of a shader pass over this texture: GDI+ has none.</summary>
    public void au()
    {
    }

    public void av()
    {
    }
}
