using System.Drawing;

// 005's text drawer (TextDrawer, WeatherWidget's) is this text renderer: its calls pass whole pixels and
// use the width of what was drawn.
public partial class fb
{
	public int a(string text, int x, int y, int height, bool bold, Color color)
	{
		a(text, (float)x, (float)y, height, bold, color);
		using (var sized = new Font(font.FontFamily, height > 0 ? height : font.Size, bold ? FontStyle.Bold : font.Style, GraphicsUnit.Pixel))
		using (Graphics g = device.BeginDraw())
			return (int)g.MeasureString(text, sized).Width;
	}
}
