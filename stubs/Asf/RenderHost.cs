// Stand-in for 005's render host (RenderHost, missing from the project; the front end's own display device
// is 006's DisplayDevice) and its text drawer (TextDrawer): the Direct3D 9 renderer that 005's sprites
// (SpriteImage) and weather view (WeatherWidget) draw through. A renderer is not rebuilt here: this one
// keeps the size and rotation of its target and the device it was given, and draws nothing.
using System;
using System.Drawing;
using SharpDX.Direct3D9;
using SharpDX.Mathematics.Interop;

public class RenderHost
{
	/// <summary>
	/// The WIC factory and pixel format that sprites decode PNG/JPG files with; null here, so sprites
	/// load through System.Drawing (SpriteImage.LoadFromFile).
	/// </summary>
	public static SharpDX.WIC.ImagingFactory bvd;

	public static Guid bve;

	/// <summary>True when no Direct3D device is there: sprites keep their bitmaps and make no textures.</summary>
	public bool bvu;

	public bool bvn, bvv, bvo;

	public int bvf, bvg, bvt = 1;

	public Line bwf;

	public Graphics bxb;

	public IntPtr bxd, bvw;

	private Device device;
	private readonly int width;
	private readonly int height;
	private readonly int rotation;

	public RenderHost(Device device, int width, int height, int rotation)
	{
		this.device = device;
		this.width = width;
		this.height = height;
		this.rotation = rotation;
		bvu = device == null;
	}

	public struct ya
	{
		public int a, b, c, d;
	}

	/// <summary>Copies pixels into a surface (D3DX); there is no D3DX here, so it always fails.</summary>
	public static int a(IntPtr surface, IntPtr palette, ref ya destRect, IntPtr source, int format, uint pitch, IntPtr sourcePalette, ref ya sourceRect, uint filter, int colorKey)
	{
		return -1;
	}

	/// <summary>True when textures must be dynamic (no render-target support).</summary>
	public static bool ba()
	{
		return false;
	}

	public Device ad()
	{
		return device;
	}

	public void ae(Device device)
	{
		this.device = device;
		bvu = device == null;
	}

	/// <summary>True while the device can draw.</summary>
	public bool af()
	{
		return device != null;
	}

	public int ag()
	{
		return width;
	}

	public int ah()
	{
		return height;
	}

	/// <summary>Screen rotation in degrees: 0, 90 or 270.</summary>
	public int ai()
	{
		return rotation;
	}

	/// <summary>Width and height of the render target, which the rotation swaps.</summary>
	public int am()
	{
		return rotation == 90 || rotation == 270 ? height : width;
	}

	public int an()
	{
		return rotation == 90 || rotation == 270 ? width : height;
	}

	public RawColorBGRA at(Color color)
	{
		return new RawColorBGRA(color.B, color.G, color.R, color.A);
	}

	public RawVector2[] au(SharpDX.Vector2[] points)
	{
		RawVector2[] result = new RawVector2[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			result[i] = new RawVector2(points[i].X, points[i].Y);
		}
		return result;
	}

	/// <summary>Copies a bitmap into a surface; 0 on success. Without a device nothing is copied.</summary>
	public int b(IntPtr surface, Bitmap bitmap, bool colorKey)
	{
		return device == null ? -1 : 0;
	}

	/// <summary>Told of a file that failed to load; the stand-in has no error overlay to show it on.</summary>
	public void bs(string path)
	{
	}

	public byte l(byte alpha)
	{
		return alpha;
	}

	public SizeF bm(SizeF size)
	{
		return size;
	}

	public Rectangle bn(Rectangle rect)
	{
		return rect;
	}

	public PointF bo(PointF point, SizeF size)
	{
		return point;
	}

	/// <summary>Draws a sprite's region at a point (rotated in bh); the stand-in draws nothing.</summary>
	public void be(SpriteImage sprite, Rectangle source, RectangleF target, SizeF scale, PointF position, Color color, ea options)
	{
	}

	public void bh(SpriteImage sprite, Rectangle source, RectangleF target, SizeF scale, PointF center, float angle, PointF position, Color color, ea options)
	{
	}
}

public class TextDrawer
{
	private readonly Font font;

	public TextDrawer(Font font)
	{
		this.font = font;
	}

	/// <summary>Draws text at a point in a pixel size and returns its width; the stand-in measures only.</summary>
	public int a(string text, int x, int y, int size, bool bold, Color color)
	{
		using (Bitmap bitmap = new Bitmap(1, 1))
		using (Graphics graphics = Graphics.FromImage(bitmap))
		using (Font sized = new Font(font.FontFamily, Math.Max(size, 1), bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
		{
			return (int)graphics.MeasureString(text, sized).Width;
		}
	}
}
