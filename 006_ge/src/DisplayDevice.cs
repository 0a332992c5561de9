using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

/// <summary>
/// The display wrapper (AppHost.c): a back buffer the size of the screen, the render target that
/// textures draw into, and the scene that ends by presenting the back buffer in the window. The
/// drawing is GDI+ over Bitmap/Graphics; ad() hands out the Direct3D device for the few places
/// that call Direct3D.
/// </summary>
public class DisplayDevice
{
    /// <summary>A render target surface: the bitmap that drawing goes into while it is set.</summary>
    public sealed class TargetSurface : SharpDX.Direct3D9.Surface
    {
        public Bitmap Bitmap;

        public TargetSurface(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }
    }

    private readonly Control owner;
    private readonly SharpDX.Direct3D9.Device device = new SharpDX.Direct3D9.Device();
    private Bitmap backBuffer;
    private TargetSurface backSurface;
    private Bitmap target;
    private bool inScene;
    private int rotation = -1;
    private double brightness = 1.0;
    public int bzt = 255;
    public int RedrawCount;
    public int Mode;

    public DisplayDevice(Control owner, int width, int height, bool windowed, bool vsync, bool wide, bool software)
    {
        this.owner = owner;
        // A full-screen display takes the screen from its top-left corner, as Direct3D's full-screen mode
        // does: the front end maps the pointer to the display's pixels so.
        if (!windowed && owner is Form form)
            form.Location = Point.Empty;
        backBuffer = new Bitmap(Math.Max(width, 1), Math.Max(height, 1), PixelFormat.Format32bppArgb);
        backSurface = new TargetSurface(backBuffer);
        target = backBuffer;
    }

    /// <summary>The Direct3D device; null once the display is shut down.</summary>
    public SharpDX.Direct3D9.Device ad() => backBuffer == null ? null : device;

    public int ag() => backBuffer.Width;

    public int ah() => backBuffer.Height;

    public int e() => ag();

    public int f() => ah();

    /// <summary>True between the start of a scene (ar) and its presentation (ay).</summary>
    public bool af() => inScene;

    /// <summary>Starts a scene; with clear set the render target is cleared to black first.</summary>
    public void ar(bool clear)
    {
        if (clear)
            aw(Color.Black);
        inScene = true;
    }

    /// <summary>Ends the scene and shows the back buffer in the window.</summary>
    public void ay()
    {
        inScene = false;
        target = backBuffer;
        if (owner == null || owner.IsDisposed || !owner.IsHandleCreated || backBuffer == null)
            return;
        using (Graphics g = owner.CreateGraphics())
        {
            if (brightness < 1.0)
                g.Clear(Color.Black);
            g.DrawImage(backBuffer, new Rectangle(0, 0, owner.ClientSize.Width, owner.ClientSize.Height),
                0, 0, backBuffer.Width, backBuffer.Height, GraphicsUnit.Pixel, AlphaAttributes((int)(brightness * 255)));
        }
    }

    /// <summary>The back buffer surface, to set back as render target after off-screen drawing.</summary>
    public SharpDX.Direct3D9.Surface bp() => backSurface;

    /// <summary>Sets the render target that the following drawing goes into.</summary>
    public void bq(SharpDX.Direct3D9.Surface surface)
    {
        target = (surface as TargetSurface)?.Bitmap ?? backBuffer;
    }

    /// <summary>Clears the render target to a colour.</summary>
    public void aw(Color color)
    {
        using (Graphics g = Graphics.FromImage(target))
            g.Clear(color);
    }

    /// <summary>Brightness of the presented picture, 1.0 = full (values above 1 count as full).</summary>
    public void aj(double level)
    {
        brightness = Math.Max(0.0, Math.Min(1.0, level));
    }

    /// <summary>Rotation of what is drawn next, in degrees; -1 = none.</summary>
    public void al(int angle)
    {
        rotation = angle;
    }

    public int ai() => rotation;

    /// <summary>A copy of the back buffer.</summary>
    public Image aq(bool fullSize) => new Bitmap(backBuffer);

    public void n(int mode, bool wait) => Mode = mode;

    public void o(int mode, bool wait) => Mode = mode;

    public void SetMode(int mode, bool wait) => n(mode, wait);

    public void Notify(int mode, bool wait) => o(mode, wait);

    /// <summary>A GDI+ display is never lost.</summary>
    public bool bl() => false;

    public bool IsDeviceLost() => bl();

    public bool bj() => true;

    public bool CanResetDevice() => bj();

    public void bd()
    {
        inScene = false;
        target = backBuffer;
    }

    public void ResetDevice() => bd();

    public void j(int frames)
    {
    }

    public void ba()
    {
    }

    /// <summary>Hides the display before a game starts: the window is blanked.</summary>
    public void t()
    {
        inScene = false;
        if (owner != null && owner.IsHandleCreated && !owner.IsDisposed)
            owner.Invalidate();
    }

    /// <summary>Shuts the display down.</summary>
    public void bc()
    {
        inScene = false;
        backBuffer?.Dispose();
        backBuffer = null;
        target = null;
    }

    /// <summary>Releases the display of the given form.</summary>
    public void ab(Form form) => bc();

    /// <summary>Opens a Graphics on the render target, turned by the current rotation.</summary>
    internal Graphics BeginDraw()
    {
        Graphics g = Graphics.FromImage(target);
        g.InterpolationMode = InterpolationMode.Bilinear;
        if (rotation > 0)
        {
            g.TranslateTransform(target.Width / 2f, target.Height / 2f);
            g.RotateTransform(rotation);
            g.TranslateTransform(-target.Width / 2f, -target.Height / 2f);
        }
        return g;
    }

    /// <summary>Draws part of an image into the render target with an alpha of 0-255.</summary>
    internal void Draw(Image image, RectangleF dest, RectangleF source, int alpha)
    {
        if (image == null || target == null || alpha <= 0)
            return;
        using (Graphics g = BeginDraw())
            g.DrawImage(image, new[] { dest.Location, new PointF(dest.Right, dest.Top), new PointF(dest.Left, dest.Bottom) },
                source, GraphicsUnit.Pixel, AlphaAttributes(alpha));
    }

    internal static ImageAttributes AlphaAttributes(int alpha)
    {
        if (alpha >= 255)
            return null;
        var attributes = new ImageAttributes();
        attributes.SetColorMatrix(new ColorMatrix { Matrix33 = Math.Max(0, alpha) / 255f });
        return attributes;
    }
}
