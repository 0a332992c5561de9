using System.Drawing;

/// <summary>
/// A text renderer of the display: draws strings in one font into the render target.
/// </summary>
public partial class fb
{
    private readonly Font font;
    private readonly DisplayDevice device;

    public fb(Font font, DisplayDevice device)
    {
        this.font = font;
        this.device = device;
    }

    public void a(string text, float x, float y, Color color)
    {
        using (Graphics g = device.BeginDraw())
        using (var brush = new SolidBrush(color))
            g.DrawString(text, font, brush, x, y);
    }

    /// <summary>Draws the text in this font scaled to a line height, optionally bold.</summary>
    public void a(string text, float x, float y, int height, bool bold, Color color)
    {
        using (var sized = new Font(font.FontFamily, height > 0 ? height : font.Size, bold ? FontStyle.Bold : font.Style, GraphicsUnit.Pixel))
        using (Graphics g = device.BeginDraw())
        using (var brush = new SolidBrush(color))
            g.DrawString(text, sized, brush, x, y);
    }
}
