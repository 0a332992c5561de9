using System.Drawing;

/// <summary>The text renderer's form that MainForm's menu items call: text laid out inside a rectangle.</summary>
public partial class fb
{
    /// <summary>Draws the text inside the bounds, wrapped onto more lines when wrap is set.</summary>
    public void a(string text, Rectangle bounds, bool wrap, Color color)
    {
        using (Graphics g = device.BeginDraw())
        using (var brush = new SolidBrush(color))
        using (var format = new StringFormat(wrap ? 0 : StringFormatFlags.NoWrap))
            g.DrawString(text, font, brush, bounds, format);
    }
}
