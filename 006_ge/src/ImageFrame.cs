using System.Drawing;

/// <summary>
/// A frame of the display (background, overlay, video frame, e-book page): a texture over a GDI+
/// bitmap, made blank at the size of its settings, or from a bitmap.
/// </summary>
public class ImageFrame : fd
{
    public ImageFrame(FrameMetrics settings, DisplayDevice device) : base(settings.GetWidth(), settings.GetHeight(), device)
    {
    }

    public ImageFrame(Bitmap bitmap, DisplayDevice device) : base(bitmap, device)
    {
    }

    public FrameMetrics Surface => cbn;

    public FrameMetrics Metrics => cbn;

    public FrameMetrics Box => cbn;

    public void Draw(RectangleF dest, RectangleF source, int alpha) => m(dest, source, alpha);
}
