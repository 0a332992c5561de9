using System;
using System.Drawing;

/// <summary>
/// Line, ellipse and frame drawing into the display's render target (DisplayInfo.Canvas,
/// DisplayInfo.Device), and the off-screen target that the 3D preview renders into (cch), shown
/// by s().
/// </summary>
public class Painter
{
    private readonly DisplayDevice device;
    private int lineWidth = 1;
    private fd target;
    public Color LineColor = Color.White;

    public Painter(DisplayDevice device)
    {
        this.device = device;
    }

    public void SetLineWidth(int width) => lineWidth = Math.Max(1, width);

    public int GetLineWidth() => lineWidth;

    public void DrawLine(float x1, float y1, float x2, float y2)
    {
        using (Graphics g = device.BeginDraw())
        using (var pen = new Pen(LineColor, lineWidth))
            g.DrawLine(pen, x1, y1, x2, y2);
    }

    /// <summary>Draws the ellipse inside the box from (x1, y1) to (x2, y2).</summary>
    public void DrawEllipse(int x1, int y1, int x2, int y2)
    {
        using (Graphics g = device.BeginDraw())
        using (var pen = new Pen(LineColor, lineWidth))
            g.DrawEllipse(pen, x1, y1, x2 - x1, y2 - y1);
    }

    public void DrawImage(RectangleF dest, ImageFrame frame, RectangleF source, Color tint) => frame?.m(dest, source, tint.A);

    public void DrawImage(RectangleF dest, ImageFrame frame, RectangleF source, int flags) => frame?.m(dest, source, 255);

    public void Clear(int color) => device.aw(Color.FromArgb(color));

    /// <summary>The off-screen surface, the size of the screen.</summary>
    public SharpDX.Direct3D9.Surface cch => (target ?? (target = new fd(device.ag(), device.ah(), device))).cch;

    /// <summary>Shows the off-screen surface at a position and size.</summary>
    public void s(Rectangle source, SizeF size, PointF position, Color tint)
    {
        if (target == null)
            return;
        RectangleF from = source.IsEmpty ? new RectangleF(0, 0, target.cbn.a(), target.cbn.b()) : source;
        target.m(new RectangleF(position, size), from, tint.A);
    }
}
