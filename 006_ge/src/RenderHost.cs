using System;
using System.Drawing;
using SharpDX.Direct3D9;
using SharpDX.Mathematics.Interop;

/// <summary>
/// 005's render host, which its sprites (SpriteImage) and weather view (WeatherWidget) draw through, on
/// the front end's display (DisplayDevice). The display draws with GDI+, so the host runs in 005's
/// System.Drawing mode: sprites keep their bitmaps (bvu: no Direct3D textures) and draw them with
/// Graphics.DrawImage into the display's render target (bvv, bxb).
/// </summary>
public class RenderHost
{
	/// <summary>
	/// The WIC factory and pixel format of the Direct3D mode; none here, so sprites load through
	/// System.Drawing (SpriteImage.LoadFromFile).
	/// </summary>
	public static SharpDX.WIC.ImagingFactory bvd;

	public static Guid bve;

	public bool bvu = true, bvv = true, bvn, bvo;

	public int bvf, bvg, bvt = 1;

	public Line bwf;

	public IntPtr bxd, bvw;

	private readonly DisplayDevice display;
	private Graphics graphics;

	public RenderHost(DisplayDevice display)
	{
		this.display = display;
	}

	/// <summary>
	/// A Graphics on the display's render target, turned by its rotation; the one handed out before is
	/// let go.
	/// </summary>
	public Graphics bxb
	{
		get
		{
			graphics?.Dispose();
			graphics = display.af() ? display.BeginDraw() : null;
			return graphics;
		}
	}

	public struct ya
	{
		public int a, b, c, d;
	}

	/// <summary>Copies pixels into a Direct3D surface (D3DX); there are no surfaces here, so it fails.</summary>
	public static int a(IntPtr surface, IntPtr palette, ref ya destRect, IntPtr source, int format, uint pitch, IntPtr sourcePalette, ref ya sourceRect, uint filter, int colorKey)
	{
		return -1;
	}

	/// <summary>True when textures must be dynamic; the Direct3D mode is not used.</summary>
	public static bool ba()
	{
		return false;
	}

	public Device ad()
	{
		return display.ad();
	}

	public void ae(Device device)
	{
	}

	/// <summary>True while a scene is being drawn.</summary>
	public bool af()
	{
		return display.af();
	}

	public int ag()
	{
		return display.ag();
	}

	public int ah()
	{
		return display.ah();
	}

	public int ai()
	{
		return display.ai();
	}

	/// <summary>Width and height of the render target, which a rotation of 90 or 270 swaps.</summary>
	public int am()
	{
		return ai() == 90 || ai() == 270 ? ah() : ag();
	}

	public int an()
	{
		return ai() == 90 || ai() == 270 ? ag() : ah();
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

	/// <summary>Uploads a bitmap into a Direct3D surface; there are no surfaces here.</summary>
	public int b(IntPtr surface, Bitmap bitmap, bool colorKey)
	{
		return -1;
	}

	/// <summary>Told of a file that failed to load.</summary>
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

	/// <summary>Direct3D sprite drawing (straight and rotated); the System.Drawing mode blits instead.</summary>
	public void be(SpriteImage sprite, Rectangle source, RectangleF target, SizeF scale, PointF position, Color color, ea options)
	{
	}

	public void bh(SpriteImage sprite, Rectangle source, RectangleF target, SizeF scale, PointF center, float angle, PointF position, Color color, ea options)
	{
	}
}
