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

    /// <summary>Draws the text inside the bounds, wrapped onto more lines when wrap is set (the main form's
    /// menu items).</summary>
    public void a(string text, Rectangle bounds, bool wrap, Color color)
    {
        using (Graphics g = device.BeginDraw())
        using (var brush = new SolidBrush(color))
        using (var format = new StringFormat(wrap ? 0 : StringFormatFlags.NoWrap))
            g.DrawString(text, font, brush, bounds, format);
    }

    /// <summary>005's text drawer (TextDrawer, WeatherWidget's) is this text renderer: its calls pass whole
    /// pixels and use the width of what was drawn.</summary>
    public int a(string text, int x, int y, int height, bool bold, Color color)
    {
        a(text, (float)x, (float)y, height, bold, color);
        using (var sized = new Font(font.FontFamily, height > 0 ? height : font.Size, bold ? FontStyle.Bold : font.Style, GraphicsUnit.Pixel))
        using (Graphics g = device.BeginDraw())
            return (int)g.MeasureString(text, sized).Width;
    }
}
