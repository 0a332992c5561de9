/*
 * Holds one image for a Direct3D 9 renderer reached through SharpDX. The constructors load it from
 * a file, a WIC decoder, an APNG player or a System.Drawing bitmap, or they create an empty
 * texture or a screen target; each records the size in imageWidth, imageHeight and RenderOptions.
 * EnsureTexture, LoadFromFile, LoadFromBitmap and LoadDecoded turn that source into RenderTexture
 * and its level-0 surface LevelSurface, and fill frame-delay tables for GIF and APNG input. The
 * draw methods adjust size, position and source rectangle through Renderer. They then either blit
 * the GDI bitmap, when Renderer.bvu is set, or wrap a Renderer.be or Renderer.bh call in
 * BeginSprite and EndSprite. The blit methods copy between two instances through GDI device
 * contexts taken from their surfaces, and ReleaseResources frees everything while swallowing each
 * failure.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;
using SharpDX.Direct3D9;
using Device = SharpDX.Direct3D9.Device;

public sealed partial class SpriteImage
{
	/// <summary>
	/// Created by LoadDecoded for .apng paths when no stream is given; it is shut down with
	/// a(false) and cleared whenever decoding fails, and also after a successful decode through its
	/// stream s.
	/// </summary>
	public dk ApngPlayer;

	/// <summary>
	/// Set only on the multi-frame APNG path; while it is true, BeginSprite and EndSprite return
	/// without touching SpriteBatch.
	/// </summary>
	public bool IsAnimated;

	public bool IsReady;

	/// <summary>
	/// Sized to the frame count by ReadGifFrames and LoadDecoded with every entry left null;
	/// ReleaseResources calls Release on any entry that is non-null and then drops the array.
	/// </summary>
	public SpriteImage[] Frames;

	/// <summary>
	/// ReadGifFrames sets this to -1 before counting and stores the count only for 2 to 2000
	/// frames; ReleaseResources resets it to -1.
	/// </summary>
	public int FrameCount;

	/// <summary>
	/// GIF delays are the stored value times 10, and APNG delays are 1000 divided by the frame's
	/// clp()/cln() ratio.
	/// </summary>
	public int[] FrameDelays;

	/// <summary>
	/// Sum of FrameDelays. The APNG path zeroes it first, while ReadGifFrames adds onto whatever
	/// value it already holds.
	/// </summary>
	public int TotalDuration;

	public int FrameCursor;

	public bool[] FrameVisited;

	public int Revision;

	/// <summary>
	/// Built from the first entry of bzc.FrameDimensionsList and used to count the GIF frames.
	/// </summary>
	public System.Drawing.Imaging.FrameDimension FrameDimension;

	/// <summary>
	/// Passed to Renderer.b in EnsureTexture, and in LoadDecoded it picks which key argument goes
	/// to RenderHost.a.
	/// </summary>
	private bool useColorKey;

	/// <summary>
	/// Filled by LockPixels with the locked pointer in a and a byte size in b; a nonzero pair means
	/// LevelSurface is locked and UnlockBuffer has to unlock it.
	/// </summary>
	private eb lockedBuffer;

	/// <summary>
	/// GDI bitmap handle made lazily from bzc in BlitHbitmap and freed with DeleteObject in
	/// ReleaseResources.
	/// </summary>
	private IntPtr gdiBitmapHandle;

	/// <summary>
	/// While this is true, BeginSprite and EndSprite skip Begin and End, so that many draws share
	/// the one batch opened by BeginPersistent.
	/// </summary>
	private bool persistentBatch;

	/// <summary>
	/// Written only by SetTransform.
	/// </summary>
	private ec transform;

	public ea RenderOptions;

	/// <summary>
	/// When false, EnsureTexture disposes bzc after the upload, and under Renderer.bvu
	/// LoadFromBitmap disposes the caller's bitmap; ReadGifFrames forces it true for animated GIFs.
	/// </summary>
	private bool keepSourceImage;

	/// <summary>
	/// Returned by GetWidth and used by DrawInternal to clamp source rectangles.
	/// </summary>
	private int imageWidth;

	/// <summary>
	/// Set by the constructors that target the screen. Such an instance gets no texture, its blit
	/// methods draw the source directly instead, and GetDeviceContext returns a zero handle.
	/// </summary>
	private bool isScreenTarget;

	private int imageHeight;

	public Texture RenderTexture;

	/// <summary>
	/// Set true as soon as an upload starts; with Renderer.bvu set, it stops EnsureTexture from
	/// converting bzc a second time.
	/// </summary>
	public bool IsTextureLoaded;

	public Sprite SpriteBatch;

	/// <summary>
	/// Size used by DrawScaled, taken from the source when it is uploaded; it is separate from
	/// imageWidth and imageHeight.
	/// </summary>
	private int drawWidth;

	private int drawHeight;

	private bool isDecoded;

	public RenderHost Renderer;

	/// <summary>
	/// Selects Usage.RenderTarget for the texture in EnsureTexture when Renderer.bvn is not set,
	/// and in LoadDecoded.
	/// </summary>
	private bool renderTargetTexture;

	private string spriteName;

	/// <summary>
	/// Used by EnsureTexture to decide whether bzc survives the upload. A null path compares equal
	/// to the empty string under Operators.CompareString, so the bitmap constructors, which never
	/// set it, take the empty-path branch.
	/// </summary>
	public string FilePath;

	/// <summary>
	/// Reset to None on release; BeginSprite passes SpriteFlags.AlphaBlend directly rather than
	/// this value.
	/// </summary>
	private SpriteFlags spriteFlags;

	/// <summary>
	/// DC taken by GetGraphics; EndGdi or ReleaseResources hands it back to LevelSurface.
	/// </summary>
	private IntPtr graphicsDc;

	/// <summary>
	/// Level 0 of RenderTexture, created lazily by GetSurface, GetGraphics, GetDeviceContext,
	/// DrawAt and FillColor, and disposed before the texture each time the texture is rebuilt.
	/// </summary>
	public Surface LevelSurface;

	/// <summary>
	/// Used by BlitDc to copy a whole source image without scaling.
	/// </summary>
	[DllImport("GDI32", EntryPoint = "BitBlt", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public static extern int BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop);

	/// <summary>
	/// Used by BlitInternal, which may scale the source rectangle to the destination size.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "StretchBlt")]
	private static extern bool StretchBlt(IntPtr hdcDest, int xDest, int yDest, int destWidth, int destHeight, IntPtr hdcSrc, int xSrc, int ySrc, int srcWidth, int srcHeight, uint rop);

	/// <summary>
	/// Used by BlitHbitmap with black as the colour that is left undrawn.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "GdiTransparentBlt", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
	public static extern bool GdiTransparentBlt(IntPtr hdcDest, int xDest, int yDest, int destWidth, int destHeight, IntPtr hdcSrc, int xSrc, int ySrc, int srcWidth, int srcHeight, int transparentColor);

	/// <summary>
	/// Frees gdiBitmapHandle in ReleaseResources.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
	public static extern bool DeleteObject(IntPtr handle);

	/// <summary>
	/// Selects gdiBitmapHandle into Renderer.bvw before each transparent blit.
	/// </summary>
	[DllImport("gdi32.dll", EntryPoint = "SelectObject")]
	public static extern IntPtr SelectObject(IntPtr hdc, IntPtr handle);

	/// <summary>
	/// Unlocks LevelSurface only when lockedBuffer holds a nonzero pointer and a nonzero size,
	/// swallows any unlock failure, and then clears both fields, so a second call does nothing.
	/// </summary>
	public void UnlockBuffer()
	{
		if (lockedBuffer.a != default(IntPtr) & lockedBuffer.a != (IntPtr)0L & lockedBuffer.b != 0L)
		{
			try
			{
				GetSurface().UnlockRectangle();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				ProjectData.ClearProjectError();
			}
			// Cleared even when the unlock threw, so the next LockPixels does not try to unlock
			// again.
			lockedBuffer.a = (IntPtr)0L;
			lockedBuffer.b = 0L;
		}
	}

	/// <summary>
	/// Unlocks any earlier lock, then locks the whole surface and returns the pointer and a size in
	/// lockedBuffer. If the first lock throws, it disposes the surface and texture, rebuilds a
	/// dynamic X8R8G8B8 texture at the RenderOptions size, fills it black and locks again. Callers
	/// own the lock until they call UnlockBuffer or ReleaseResources.
	/// </summary>
	public eb LockPixels()
	{
		UnlockBuffer();
		lockedBuffer.b = 0L;
		IntPtr pBits = (IntPtr)0L;
		SharpDX.DataRectangle pLockedRect = default(SharpDX.DataRectangle);
		try
		{
			pLockedRect = GetSurface().LockRectangle(LockFlags.None);
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			Exception ex2 = ex;
			try
			{
				if (LevelSurface != null)
				{
					try
					{
						LevelSurface.Dispose();
					}
					catch (Exception ex3)
					{
						ProjectData.SetProjectError(ex3);
						ProjectData.ClearProjectError();
					}
					try
					{
						LevelSurface = null;
					}
					catch (Exception ex4)
					{
						ProjectData.SetProjectError(ex4);
						ProjectData.ClearProjectError();
					}
				}
			}
			catch (Exception ex5)
			{
				ProjectData.SetProjectError(ex5);
				ProjectData.ClearProjectError();
			}
			try
			{
				if (RenderTexture != null)
				{
					try
					{
						RenderTexture.Dispose();
					}
					catch (Exception ex6)
					{
						ProjectData.SetProjectError(ex6);
						ProjectData.ClearProjectError();
					}
					try
					{
						RenderTexture = null;
					}
					catch (Exception ex7)
					{
						ProjectData.SetProjectError(ex7);
						ProjectData.ClearProjectError();
					}
				}
			}
			catch (Exception ex8)
			{
				ProjectData.SetProjectError(ex8);
				ProjectData.ClearProjectError();
			}
			RenderOptions.d = true;
			// Dynamic usage makes a default-pool texture lockable in Direct3D 9, and the size
			// comes from RenderOptions.a() and b() rather than from the old texture.
			RenderTexture = new Texture(Renderer.ad(), RenderOptions.a(), RenderOptions.b(), 1, Usage.Dynamic | Usage.SoftwareProcessing, Format.X8R8G8B8, Pool.Default);
			try
			{
				// GetSurface rebuilds LevelSurface from the new texture, because the old surface
				// was set to null above.
				Renderer.ad().ColorFill(GetSurface(), Renderer.at(Color.Black));
			}
			catch (Exception ex9)
			{
				ProjectData.SetProjectError(ex9);
				ProjectData.ClearProjectError();
			}
			try
			{
				// If this second lock also fails, pLockedRect keeps its default value, so the
				// pointer is zero, the pitch is zero and the size below comes out as 2.
				pLockedRect = GetSurface().LockRectangle(LockFlags.None);
			}
			catch (Exception ex10)
			{
				ProjectData.SetProjectError(ex10);
				ProjectData.ClearProjectError();
			}
			ProjectData.ClearProjectError();
		}
		int pitch = pLockedRect.Pitch;
		pBits = pLockedRect.DataPointer;
		lockedBuffer.a = pBits;
		// The size is rows times pitch plus 2; for example, height 100 and pitch 1024 give 100 *
		// 1024 + 2 = 102402.
		lockedBuffer.b = GetHeight() * pitch + 2;
		return lockedBuffer;
	}

	/// <summary>
	/// Creates the sprite batch when needed, then uploads bzc into a new texture if there is none.
	/// With Renderer.bvu set there is no texture; bzc is instead flattened once onto purple, unless
	/// Renderer.bvv is set. Any failure during the upload disposes the surface, the texture and
	/// bzc, then rethrows the original exception.
	/// </summary>
	public void EnsureTexture()
	{
		// Screen targets and the GDI mode never get a sprite batch.
		if (SpriteBatch == null && !isScreenTarget && !Renderer.bvu)
		{
			SpriteBatch = new Sprite(Renderer.ad());
		}
		// With Renderer.bvu set, IsTextureLoaded turns this into a one-time step; otherwise it
		// runs whenever the texture is missing and bzc is present.
		if (RenderTexture == null && bzc != null && (!IsTextureLoaded || !Renderer.bvu))
		{
			IsTextureLoaded = true;
			try
			{
				if (!Renderer.bvu)
				{
					// Renderer.bvn and a plain request both give a default texture, while
					// renderTargetTexture asks for a render target, all in A8R8G8B8.
					if (Renderer.bvn)
					{
						RenderTexture = new Texture(Renderer.ad(), bzc.Width, bzc.Height, 1, Usage.None, Format.A8R8G8B8, Pool.Default);
					}
					else if (!renderTargetTexture)
					{
						RenderTexture = new Texture(Renderer.ad(), bzc.Width, bzc.Height, 1, Usage.None, Format.A8R8G8B8, Pool.Default);
					}
					else
					{
						RenderTexture = new Texture(Renderer.ad(), bzc.Width, bzc.Height, 1, Usage.RenderTarget, Format.A8R8G8B8, Pool.Default);
					}
				}
				if (!Renderer.bvu)
				{
					if (LevelSurface == null)
					{
						LevelSurface = RenderTexture.GetSurfaceLevel(0);
					}
					// Renderer.b copies bzc into the surface, taking useColorKey; a nonzero result
					// counts as failure and reaches the catch below.
					if (Renderer.b(LevelSurface.NativePointer, bzc, useColorKey) != 0)
					{
						throw new Exception("Exception : LoadSurfaceFromMemory");
					}
					drawWidth = bzc.Width;
					drawHeight = bzc.Height;
					// Read before the dispose decision, because it needs bzc for the frame count
					// and may set keepSourceImage to keep bzc alive.
					ReadGifFrames(FilePath, Renderer);
					// Bitmap sources (empty or null path) and GIF files keep bzc only when
					// keepSourceImage is set; every other file type always drops it.
					if (Operators.CompareString(FilePath, "", false) == 0)
					{
						if (!keepSourceImage)
						{
							try
							{
								bzc.Dispose();
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
							bzc = null;
						}
					}
					else if (Operators.CompareString(BasicHelpers.LowerCase(Path.GetExtension(FilePath)), ".gif", false) == 0)
					{
						if (!keepSourceImage)
						{
							try
							{
								bzc.Dispose();
							}
							catch (Exception ex2)
							{
								ProjectData.SetProjectError(ex2);
								ProjectData.ClearProjectError();
							}
							bzc = null;
						}
					}
					else
					{
						try
						{
							bzc.Dispose();
						}
						catch (Exception ex3)
						{
							ProjectData.SetProjectError(ex3);
							ProjectData.ClearProjectError();
						}
						bzc = null;
					}
				}
				else if (!Renderer.bvv)
				{
					// Redraws bzc over a solid purple background into a new bitmap of the same
					// size and replaces bzc with a copy of it, so transparent pixels become
					// purple.
					var myBitmap = new System.Drawing.Bitmap(bzc.Width, bzc.Height);
					Graphics graphics = Graphics.FromImage(myBitmap);
					graphics.Clear(Color.Purple);
					graphics.DrawImage(bzc, new Rectangle(0, 0, bzc.Width, bzc.Height));
					bzc.Dispose();
					graphics.Dispose();
					bzc = new System.Drawing.Bitmap(myBitmap);
					myBitmap.Dispose();
				}
			}
			catch (Exception ex4)
			{
				// Cleanup order is surface, texture, then bitmap, with each step's own failure
				// swallowed before the first exception is thrown again.
				ProjectData.SetProjectError(ex4);
				Exception ex5 = ex4;
				try
				{
					if (LevelSurface != null)
					{
						LevelSurface.Dispose();
						LevelSurface = null;
					}
				}
				catch (Exception ex6)
				{
					ProjectData.SetProjectError(ex6);
					ProjectData.ClearProjectError();
				}
				if (RenderTexture != null)
				{
					try
					{
						RenderTexture.Dispose();
					}
					catch (Exception ex7)
					{
						ProjectData.SetProjectError(ex7);
						ProjectData.ClearProjectError();
					}
					try
					{
						RenderTexture = null;
					}
					catch (Exception ex8)
					{
						ProjectData.SetProjectError(ex8);
						ProjectData.ClearProjectError();
					}
				}
				try
				{
					if (bzc != null)
					{
						bzc.Dispose();
						bzc = null;
					}
					throw ex5;
				}
				catch (Exception ex9)
				{
					ProjectData.SetProjectError(ex9);
					ProjectData.ClearProjectError();
				}
				throw ex5;
			}
		}
	}

	/// <summary>
	/// Takes the size from the bitmap up front, then LoadFromBitmap uploads it. The device from
	/// host.ad() goes in by reference and is handed back through owner.ae. The closing
	/// EnsureTexture normally finds the work already done.
	/// </summary>
	public SpriteImage(string name, System.Drawing.Bitmap image, RenderHost host, SpriteFlags flags)
	{
		RenderOptions = new ea();
		RenderOptions.a(image.Width);
		RenderOptions.b(image.Height);
		spriteFlags = flags;
		spriteName = name;
		Renderer = host;
		RenderHost owner = host;
		Device device = host.ad();
		LoadFromBitmap(ref image, ref device);
		owner.ae(device);
		EnsureTexture();
	}

	/// <summary>
	/// Same load path as above with AlphaBlend flags and the name "NoName".
	/// </summary>
	public SpriteImage(ref System.Drawing.Bitmap image, RenderHost host)
	{
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		spriteName = "NoName";
		Renderer = host;
		RenderHost owner = host;
		Device device = host.ad();
		LoadFromBitmap(ref image, ref device);
		owner.ae(device);
		EnsureTexture();
	}

	public SpriteImage()
	{
	}

	/// <summary>
	/// keepSource has to be set before LoadFromBitmap, because the upload inside it reads
	/// keepSourceImage to decide whether the bitmap is disposed.
	/// </summary>
	public SpriteImage(ref System.Drawing.Bitmap image, RenderHost host, bool keepSource)
	{
		keepSourceImage = keepSource;
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		spriteName = "NoName";
		Renderer = host;
		RenderHost owner = host;
		Device device = host.ad();
		LoadFromBitmap(ref image, ref device);
		owner.ae(device);
		EnsureTexture();
	}

	/// <summary>
	/// colorKey and renderTarget are also set before loading, because EnsureTexture reads both
	/// during the upload.
	/// </summary>
	public SpriteImage(ref System.Drawing.Bitmap image, RenderHost host, bool keepSource, bool renderTarget, bool colorKey)
	{
		useColorKey = colorKey;
		keepSourceImage = keepSource;
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		renderTargetTexture = renderTarget;
		spriteName = "NoName";
		Renderer = host;
		RenderHost owner = host;
		Device device = host.ad();
		LoadFromBitmap(ref image, ref device);
		owner.ae(device);
		EnsureTexture();
	}

	/// <summary>
	/// Loads through GDI via LoadFromFile when Renderer.bvu is set or the WIC factory
	/// RenderHost.bvd is null; otherwise it goes through the WIC path in LoadFile.
	/// </summary>
	public SpriteImage(string path, RenderHost host)
	{
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		spriteName = "NoName";
		Renderer = host;
		FilePath = path;
		if (Renderer.bvu || RenderHost.bvd == null)
		{
			LoadFromFile(path, host.ad());
			EnsureTexture();
			return;
		}
		LoadFile(path, host);
	}

	public SpriteImage(string path, RenderHost host, bool colorKey)
	{
		useColorKey = colorKey;
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		spriteName = "NoName";
		Renderer = host;
		FilePath = path;
		if (Renderer.bvu || RenderHost.bvd == null)
		{
			LoadFromFile(path, host.ad());
			EnsureTexture();
			return;
		}
		LoadFile(path, host);
	}

	/// <summary>
	/// useGdiLoader forces the GDI path even when WIC is available.
	/// </summary>
	public SpriteImage(string path, RenderHost host, bool useGdiLoader, bool colorKey)
	{
		useColorKey = colorKey;
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		spriteName = "NoName";
		Renderer = host;
		FilePath = path;
		if (Renderer.bvu || RenderHost.bvd == null || useGdiLoader)
		{
			LoadFromFile(path, host.ad());
			EnsureTexture();
			return;
		}
		LoadFile(path, host);
	}

	public SpriteImage(string path, RenderHost host, bool useGdiLoader, bool colorKey, bool renderTarget)
	{
		useColorKey = colorKey;
		renderTargetTexture = renderTarget;
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		spriteName = "NoName";
		Renderer = host;
		FilePath = path;
		if (Renderer.bvu || RenderHost.bvd == null || useGdiLoader)
		{
			LoadFromFile(path, host.ad());
			EnsureTexture();
			return;
		}
		LoadFile(path, host);
	}

	/// <summary>
	/// Only acts on paths whose lower-cased extension is .gif. Frame count or delay read errors
	/// become a "GIF Exception" naming the path. Only 2 to 2000 frames make the image animated;
	/// outside that range FrameCount stays -1 and no arrays are allocated.
	/// </summary>
	private void ReadGifFrames(string path, RenderHost host)
	{
		if (Operators.CompareString(path, "", false) == 0)
		{
			return;
		}
		if (Operators.CompareString(BasicHelpers.LowerCase(Path.GetExtension(path)), ".gif", false) != 0)
		{
			return;
		}
		FrameCount = -1;
		int frameCount;
		try
		{
			FrameDimension = new System.Drawing.Imaging.FrameDimension(bzc.FrameDimensionsList[0]);
			frameCount = bzc.GetFrameCount(FrameDimension);
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			throw new Exception("GIF Exception: " + path);
		}
		if (frameCount <= 2000 & frameCount >= 2)
		{
			int defaultDelay;
			try
			{
				// Property item 20736 is read as 32-bit integers; the first one, times 10, is the
				// fallback for frames whose own value is not positive.
				defaultDelay = BitConverter.ToInt32(bzc.GetPropertyItem(20736).Value, 0) * 10;
			}
			catch (Exception ex2)
			{
				ProjectData.SetProjectError(ex2);
				throw new Exception("GIF Exception: " + path);
			}
			// frameCount - 1 + 1 is simply frameCount; checked makes an overflow throw instead of
			// wrap.
			Frames = new SpriteImage[checked(frameCount - 1 + 1)];
			FrameVisited = new bool[checked(frameCount - 1 + 1)];
			FrameDelays = new int[checked(frameCount - 1 + 1)];
			// Keeps bzc alive after the upload, since EnsureTexture only disposes GIF sources when
			// this flag is false.
			keepSourceImage = true;
			FrameCount = frameCount;
			int lastIndex = frameCount - 1;
			int index = 0;
			while (true)
			{
				if (index > lastIndex)
				{
					break;
				}
				// Frame index selects byte offset index * 4; for example, a stored value of 5
				// gives a delay of 50, while 0 or a negative value falls back to defaultDelay.
				int delay = BitConverter.ToInt32(bzc.GetPropertyItem(20736).Value, index * 4) * 10;
				if (delay <= 0)
				{
					delay = defaultDelay;
				}
				Frames[index] = null;
				FrameDelays[index] = delay;
				TotalDuration += delay;
				index++;
			}
		}
	}

	/// <summary>
	/// Decodes from the path with no stream.
	/// </summary>
	public void LoadFile(string path, RenderHost host)
	{
		LoadDecoded(path, host, null);
	}

	/// <summary>
	/// GIF files without a stream go to LoadFromFile, because this method converts only frame 0
	/// through WIC. APNG files build a dk player: a single image is decoded from its stream, while
	/// several frames get an empty texture sized to the largest frame. Everything else is decoded
	/// from the stream or path, converted to RenderHost.bve and copied into a new texture. Each
	/// failure frees what was created and throws an exception naming its step.
	/// </summary>
	public void LoadDecoded(string path, RenderHost host, MemoryStream stream)
	{
		if (Operators.CompareString(BasicHelpers.LowerCase(Path.GetExtension(path)), ".gif", false) == 0 & stream == null)
		{
			LoadFromFile(path, host.ad());
			EnsureTexture();
			return;
		}
		isDecoded = false;
		// Set before decoding so a later EnsureTexture does not run the GDI upload on top of this
		// one.
		IsTextureLoaded = true;
		SharpDX.WIC.Bitmap bitmap = null;
		SharpDX.WIC.FormatConverter formatConverter = null;
		SharpDX.WIC.BitmapDecoder bitmapDecoder = null;
		SharpDX.WIC.BitmapFrameDecode frame = null;
		if ((Operators.CompareString(BasicHelpers.LowerCase(Path.GetExtension(path)), ".apng", false) == 0 || Operators.CompareString(BasicHelpers.LowerCase(Path.GetExtension(path)), ".apng", false) == 0) && stream == null)
		{
			ApngPlayer = new dk(path, false, host);
		}
		try
		{
			// Decoder source, in order of preference: the caller's stream, the path, or the APNG
			// player's stream s when clf() is true.
			if (ApngPlayer == null)
			{
				if (stream != null)
				{
					bitmapDecoder = new SharpDX.WIC.BitmapDecoder(RenderHost.bvd, stream, SharpDX.WIC.DecodeOptions.CacheOnDemand);
				}
				else
				{
					bitmapDecoder = new SharpDX.WIC.BitmapDecoder(RenderHost.bvd, path, SharpDX.WIC.DecodeOptions.CacheOnDemand);
				}
			}
			else if (ApngPlayer.clf())
			{
				try
				{
					bitmapDecoder = new SharpDX.WIC.BitmapDecoder(RenderHost.bvd, ApngPlayer.s, SharpDX.WIC.DecodeOptions.CacheOnDemand);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					Exception ex2 = ex;
					if (ApngPlayer != null)
					{
						try
						{
							ApngPlayer.a(false);
							ApngPlayer = null;
						}
						catch (Exception ex3)
						{
							ProjectData.SetProjectError(ex3);
							ProjectData.ClearProjectError();
						}
					}
					// The wrapped message carries the original message and stack trace, joined by
					// line breaks.
					throw new Exception(string.Concat(ex2.Message, BasicHelpers.CrLf, ex2.StackTrace, BasicHelpers.CrLf, "PNG Error A"));
				}
			}
			else
			{
				int maxWidth = 0;
				int maxHeight = 0;
				int lastFrame = BasicHelpers.UpperBound(ApngPlayer.clh());
				int num3 = 0;
				while (true)
				{
					if (num3 > lastFrame)
					{
						break;
					}
					// Keeps running maxima over all frames; for frames of 100x50 and 80x120 the
					// texture becomes 100x120.
					if ((long)(0UL + ApngPlayer.clh()[num3].clu().a()) > maxWidth)
					{
						maxWidth = Convert.ToInt32(0L + ApngPlayer.clh()[num3].clu().a());
					}
					if ((long)(0UL + ApngPlayer.clh()[num3].clu().b()) > maxHeight)
					{
						maxHeight = Convert.ToInt32(0L + ApngPlayer.clh()[num3].clu().b());
					}
					num3++;
				}
				Frames = new SpriteImage[checked(ApngPlayer.clh().Length - 1 + 1)];
				FrameDelays = new int[checked(ApngPlayer.clh().Length - 1 + 1)];
				FrameVisited = new bool[checked(ApngPlayer.clh().Length - 1 + 1)];
				TotalDuration = 0;
				checked
				{
					int lastDelayIndex = ApngPlayer.clh().Length - 1;
					int num6 = 0;
					while (true)
					{
						if (num6 > lastDelayIndex)
						{
							break;
						}
						Frames[num6] = null;
						decimal d = Convert.ToDecimal(ApngPlayer.clh()[num6].clu().cln());
						if (decimal.Compare(d, decimal.Zero) <= 0)
						{
							d = decimal.One;
						}
						decimal a2 = Convert.ToDecimal(ApngPlayer.clh()[num6].clu().clp());
						if (decimal.Compare(a2, decimal.Zero) <= 0)
						{
							a2 = new decimal(100L);
						}
						// Delay is 1000 divided by clp()/cln(); for example, cln() 1 and clp() 100
						// give 1000 / 100 = 10, and non-positive values are replaced by 1 and 100
						// first.
						FrameDelays[num6] = Convert.ToInt32(decimal.Divide(new decimal(1000L), decimal.Divide(a2, d)));
						TotalDuration += FrameDelays[num6];
						num6++;
					}
					// UpperBound plus one is the number of frames.
					FrameCount = BasicHelpers.UpperBound(Frames) + 1;
					IsAnimated = true;
					RenderOptions = new ea();
					SpriteBatch = new Sprite(host.ad());
					IsTextureLoaded = true;
					keepSourceImage = true;
					RenderOptions.a(maxWidth);
					RenderOptions.b(maxHeight);
					imageWidth = maxWidth;
					imageHeight = maxHeight;
					Renderer = host;
					// bzc becomes an empty bitmap of the maximum frame size, kept because
					// keepSourceImage is now true.
					bzc = new System.Drawing.Bitmap(maxWidth, maxHeight);
					SpriteBatch = new Sprite(host.ad());
					if (Renderer.bvn)
					{
						// With Renderer.bvn set the texture uses SoftwareProcessing; otherwise it
						// is a render target.
						RenderTexture = new Texture(host.ad(), maxWidth, maxHeight, 1, Usage.SoftwareProcessing, Format.A8R8G8B8, Pool.Default);
					}
					else
					{
						RenderTexture = new Texture(host.ad(), maxWidth, maxHeight, 1, Usage.RenderTarget, Format.A8R8G8B8, Pool.Default);
					}
					LevelSurface = RenderTexture.GetSurfaceLevel(0);
					drawWidth = imageWidth;
					drawHeight = imageHeight;
				}
				return;
			}
			// Only frame 0 is decoded; it is wrapped directly when it already has RenderHost.bve's
			// pixel format, otherwise it goes through a FormatConverter into that format.
			frame = bitmapDecoder.GetFrame(0);
			if (frame.PixelFormat == RenderHost.bve)
			{
				bitmap = new SharpDX.WIC.Bitmap(RenderHost.bvd, frame, SharpDX.WIC.BitmapCreateCacheOption.CacheOnDemand);
			}
			else
			{
				formatConverter = new SharpDX.WIC.FormatConverter(RenderHost.bvd);
				formatConverter.Initialize(frame, RenderHost.bve, SharpDX.WIC.BitmapDitherType.None, null, 0.0, SharpDX.WIC.BitmapPaletteType.Custom);
				bitmap = new SharpDX.WIC.Bitmap(RenderHost.bvd, formatConverter, SharpDX.WIC.BitmapCreateCacheOption.CacheOnDemand);
			}
			frame.Dispose();
		}
		catch (Exception ex4)
		{
			ProjectData.SetProjectError(ex4);
			Exception ex5 = ex4;
			try
			{
				if (frame != null)
				{
					frame.Dispose();
				}
			}
			catch (Exception ex6)
			{
				ProjectData.SetProjectError(ex6);
				Exception ex7 = ex6;
				ProjectData.ClearProjectError();
			}
			try
			{
				if (formatConverter != null)
				{
					formatConverter.Dispose();
				}
			}
			catch (Exception ex8)
			{
				ProjectData.SetProjectError(ex8);
				Exception ex9 = ex8;
				ProjectData.ClearProjectError();
			}
			try
			{
				if (bitmapDecoder != null)
				{
					bitmapDecoder.Dispose();
				}
			}
			catch (Exception ex10)
			{
				ProjectData.SetProjectError(ex10);
				Exception ex11 = ex10;
				ProjectData.ClearProjectError();
			}
			try
			{
				if (bitmap != null)
				{
					bitmap.Dispose();
				}
			}
			catch (Exception ex12)
			{
				ProjectData.SetProjectError(ex12);
				Exception ex13 = ex12;
				ProjectData.ClearProjectError();
			}
			if (ApngPlayer != null)
			{
				try
				{
					ApngPlayer.a(false);
				}
				catch (Exception ex14)
				{
					ProjectData.SetProjectError(ex14);
					Exception ex15 = ex14;
					ProjectData.ClearProjectError();
				}
				try
				{
					ApngPlayer = null;
				}
				catch (Exception ex16)
				{
					ProjectData.SetProjectError(ex16);
					Exception ex17 = ex16;
					ProjectData.ClearProjectError();
				}
			}
			if (RenderTexture != null)
			{
				try
				{
					RenderTexture.Dispose();
				}
				catch (Exception ex18)
				{
					ProjectData.SetProjectError(ex18);
					Exception ex19 = ex18;
					ProjectData.ClearProjectError();
				}
				try
				{
					RenderTexture = null;
				}
				catch (Exception ex20)
				{
					ProjectData.SetProjectError(ex20);
					Exception ex21 = ex20;
					ProjectData.ClearProjectError();
				}
			}
			throw new Exception(string.Concat(ex5.Message, BasicHelpers.CrLf, ex5.StackTrace, BasicHelpers.CrLf, "Error loading PNG 1"));
		}
		if (formatConverter != null)
		{
			formatConverter.Dispose();
		}
		SharpDX.WIC.BitmapLock bitmapLock;
		try
		{
			// On failure this frees the converter, decoder, bitmap and player, calls Renderer.bs
			// with the path, and throws "Error loading PNG 2".
			bitmapLock = bitmap.Lock(SharpDX.WIC.BitmapLockFlags.Read);
		}
		catch (Exception ex22)
		{
			ProjectData.SetProjectError(ex22);
			Exception ex23 = ex22;
			if (formatConverter != null)
			{
				try
				{
					formatConverter.Dispose();
				}
				catch (Exception ex24)
				{
					ProjectData.SetProjectError(ex24);
					Exception ex25 = ex24;
					ProjectData.ClearProjectError();
				}
			}
			if (bitmapDecoder != null)
			{
				try
				{
					bitmapDecoder.Dispose();
				}
				catch (Exception ex26)
				{
					ProjectData.SetProjectError(ex26);
					Exception ex27 = ex26;
					ProjectData.ClearProjectError();
				}
			}
			try
			{
				bitmap.Dispose();
			}
			catch (Exception ex28)
			{
				ProjectData.SetProjectError(ex28);
				Exception ex29 = ex28;
				ProjectData.ClearProjectError();
			}
			if (ApngPlayer != null)
			{
				try
				{
					ApngPlayer.a(false);
				}
				catch (Exception ex30)
				{
					ProjectData.SetProjectError(ex30);
					Exception ex31 = ex30;
					ProjectData.ClearProjectError();
				}
				try
				{
					ApngPlayer = null;
				}
				catch (Exception ex32)
				{
					ProjectData.SetProjectError(ex32);
					Exception ex33 = ex32;
					ProjectData.ClearProjectError();
				}
			}
			Renderer.bs(path);
			throw new Exception("Error loading PNG 2" + BasicHelpers.CrLf + ex23.Message);
		}
		// The locked size becomes the image size, the draw size and the RenderOptions size.
		SharpDX.Size2 size = bitmapLock.Size;
		imageWidth = size.Width;
		imageHeight = size.Height;
		IsTextureLoaded = true;
		RenderOptions.a(imageWidth);
		RenderOptions.b(imageHeight);
		drawWidth = imageWidth;
		drawHeight = imageHeight;
		checked
		{
			// Source rectangle fields a, b, c and d get 0, 0, imageWidth and imageHeight, and the
			// same rectangle is passed as both source and destination.
			RenderHost.ya pSourceRect = default(RenderHost.ya);
			pSourceRect.a = 0;
			pSourceRect.b = 0;
			pSourceRect.c = imageWidth;
			pSourceRect.d = imageHeight;
			// Renderer.bvn gives SoftwareProcessing; otherwise renderTargetTexture picks a render
			// target or a plain default texture.
			if (Renderer.bvn)
			{
				RenderTexture = new Texture(Renderer.ad(), imageWidth, imageHeight, 1, Usage.SoftwareProcessing, Format.A8R8G8B8, Pool.Default);
			}
			else
			{
				if (renderTargetTexture)
				{
					RenderTexture = new Texture(Renderer.ad(), imageWidth, imageHeight, 1, Usage.RenderTarget, Format.A8R8G8B8, Pool.Default);
				}
				else
				{
					RenderTexture = new Texture(Renderer.ad(), imageWidth, imageHeight, 1, Usage.None, Format.A8R8G8B8, Pool.Default);
				}
			}
			if (LevelSurface == null)
			{
				LevelSurface = RenderTexture.GetSurfaceLevel(0);
			}
			// The WIC stride is passed as the source pitch so that each row is read at its true
			// offset.
			uint pitch = (uint)bitmapLock.Stride;
			int num7;
			// RenderHost.a copies the locked A8R8G8B8 pixels into LevelSurface; with useColorKey a
			// nonzero key argument is passed, otherwise 0, and a nonzero result is treated as
			// failure.
			if (useColorKey)
			{
				num7 = RenderHost.a(LevelSurface.NativePointer, (IntPtr)0L, ref pSourceRect, bitmapLock.Data.DataPointer, (int)Format.A8R8G8B8, pitch, (IntPtr)0L, ref pSourceRect, 1u, -16777216);
			}
			else
			{
				num7 = RenderHost.a(LevelSurface.NativePointer, (IntPtr)0L, ref pSourceRect, bitmapLock.Data.DataPointer, (int)Format.A8R8G8B8, pitch, (IntPtr)0L, ref pSourceRect, 1u, 0);
			}
			if (num7 == 0)
			{
				bitmapLock.Dispose();
				bitmap.Dispose();
			}
			// On failure the decode objects, surface, texture and APNG player are all freed before
			// "Error loading PNG 3" is thrown.
			if (num7 != 0)
			{
				bitmapLock.Dispose();
				bitmap.Dispose();
				if (formatConverter != null)
				{
					try
					{
						formatConverter.Dispose();
					}
					catch (Exception ex34)
					{
						ProjectData.SetProjectError(ex34);
						Exception ex35 = ex34;
						ProjectData.ClearProjectError();
					}
					try
					{
						formatConverter = null;
					}
					catch (Exception ex36)
					{
						ProjectData.SetProjectError(ex36);
						Exception ex37 = ex36;
						ProjectData.ClearProjectError();
					}
				}
				if (bitmapDecoder != null)
				{
					try
					{
						bitmapDecoder.Dispose();
					}
					catch (Exception ex38)
					{
						ProjectData.SetProjectError(ex38);
						Exception ex39 = ex38;
						ProjectData.ClearProjectError();
					}
					try
					{
						bitmapDecoder = null;
					}
					catch (Exception ex40)
					{
						ProjectData.SetProjectError(ex40);
						Exception ex41 = ex40;
						ProjectData.ClearProjectError();
					}
				}
				if (LevelSurface != null)
				{
					try
					{
						LevelSurface.Dispose();
					}
					catch (Exception ex42)
					{
						ProjectData.SetProjectError(ex42);
						Exception ex43 = ex42;
						ProjectData.ClearProjectError();
					}
					try
					{
						LevelSurface = null;
					}
					catch (Exception ex44)
					{
						ProjectData.SetProjectError(ex44);
						Exception ex45 = ex44;
						ProjectData.ClearProjectError();
					}
				}
				if (RenderTexture != null)
				{
					try
					{
						RenderTexture.Dispose();
					}
					catch (Exception ex46)
					{
						ProjectData.SetProjectError(ex46);
						Exception ex47 = ex46;
						ProjectData.ClearProjectError();
					}
					try
					{
						RenderTexture = null;
					}
					catch (Exception ex48)
					{
						ProjectData.SetProjectError(ex48);
						Exception ex49 = ex48;
						ProjectData.ClearProjectError();
					}
				}
				if (ApngPlayer != null)
				{
					try
					{
						ApngPlayer.a(false);
					}
					catch (Exception ex50)
					{
						ProjectData.SetProjectError(ex50);
						Exception ex51 = ex50;
						ProjectData.ClearProjectError();
					}
					try
					{
						ApngPlayer = null;
					}
					catch (Exception ex52)
					{
						ProjectData.SetProjectError(ex52);
						Exception ex53 = ex52;
						ProjectData.ClearProjectError();
					}
				}
				throw new Exception("Error loading PNG 3");
			}
			bitmapLock.Dispose();
			bitmap.Dispose();
			if (formatConverter != null)
			{
				try
				{
					formatConverter.Dispose();
				}
				catch (Exception ex54)
				{
					ProjectData.SetProjectError(ex54);
					Exception ex55 = ex54;
					ProjectData.ClearProjectError();
				}
				try
				{
					formatConverter = null;
				}
				catch (Exception ex56)
				{
					ProjectData.SetProjectError(ex56);
					Exception ex57 = ex56;
					ProjectData.ClearProjectError();
				}
			}
			if (bitmapDecoder != null)
			{
				try
				{
					bitmapDecoder.Dispose();
				}
				catch (Exception ex58)
				{
					ProjectData.SetProjectError(ex58);
					Exception ex59 = ex58;
					ProjectData.ClearProjectError();
				}
				try
				{
					bitmapDecoder = null;
				}
				catch (Exception ex60)
				{
					ProjectData.SetProjectError(ex60);
					Exception ex61 = ex60;
					ProjectData.ClearProjectError();
				}
			}
			// Same sprite-batch rule as EnsureTexture.
			if (SpriteBatch == null && !isScreenTarget && !Renderer.bvu)
			{
				SpriteBatch = new Sprite(Renderer.ad());
			}
			if (formatConverter != null)
			{
				try
				{
					formatConverter.Dispose();
				}
				catch (Exception ex62)
				{
					ProjectData.SetProjectError(ex62);
					Exception ex63 = ex62;
					ProjectData.ClearProjectError();
				}
			}
			if (bitmapDecoder != null)
			{
				try
				{
					bitmapDecoder.Dispose();
				}
				catch (Exception ex64)
				{
					ProjectData.SetProjectError(ex64);
					Exception ex65 = ex64;
					ProjectData.ClearProjectError();
				}
			}
			bitmapLock.Dispose();
			bitmap.Dispose();
			// The player is shut down only when it supplied a single image through its stream.
			if (ApngPlayer != null && ApngPlayer.clf())
			{
				try
				{
					ApngPlayer.a(false);
				}
				catch (Exception ex66)
				{
					ProjectData.SetProjectError(ex66);
					Exception ex67 = ex66;
					ProjectData.ClearProjectError();
				}
				try
				{
					ApngPlayer = null;
				}
				catch (Exception ex68)
				{
					ProjectData.SetProjectError(ex68);
					Exception ex69 = ex68;
					ProjectData.ClearProjectError();
				}
			}
			// GIF paths without a stream returned near the top of this method, so this only acts
			// when a stream was given for a .gif path.
			ReadGifFrames(path, host);
		}
	}

	/// <summary>
	/// Copies only flag o from the given options before loading the bitmap.
	/// </summary>
	public SpriteImage(ref System.Drawing.Bitmap image, ea options, RenderHost host)
	{
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		spriteName = "NoName";
		Renderer = host;
		RenderOptions.o = options.o;
		RenderHost owner = host;
		Device device = host.ad();
		LoadFromBitmap(ref image, ref device);
		owner.ae(device);
		EnsureTexture();
	}

	public SpriteImage(ref System.Drawing.Bitmap image, ea options, RenderHost host, bool keepSource, bool renderTarget)
	{
		keepSourceImage = keepSource;
		renderTargetTexture = renderTarget;
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		spriteName = "NoName";
		Renderer = host;
		RenderOptions.o = options.o;
		RenderHost owner = host;
		Device device = host.ad();
		LoadFromBitmap(ref image, ref device);
		owner.ae(device);
		EnsureTexture();
	}

	/// <summary>
	/// Path load that also copies flag o from options; it picks GDI or WIC as the plain path
	/// constructor does.
	/// </summary>
	public SpriteImage(string path, ea options, RenderHost host)
	{
		RenderOptions = new ea();
		spriteFlags = SpriteFlags.AlphaBlend;
		spriteName = "NoName";
		Renderer = host;
		FilePath = path;
		RenderOptions.o = options.o;
		if (Renderer.bvu || RenderHost.bvd == null)
		{
			LoadFromFile(path, host.ad());
			EnsureTexture();
			return;
		}
		LoadFile(path, host);
	}

	/// <summary>
	/// Copies flags e, f, g, j, k, m and l. An empty offscreen texture is built when options.n is
	/// not positive, bus.b and bus.d are clear and the width is nonzero; otherwise the instance
	/// becomes a screen target. Screen targets take the size from options, or from Renderer.am()
	/// and an() when the width is zero.
	/// </summary>
	public SpriteImage(ea options, RenderHost host)
	{
		spriteFlags = SpriteFlags.AlphaBlend;
		RenderOptions = new ea();
		spriteName = "NoName";
		Renderer = host;
		RenderOptions.e = options.e;
		RenderOptions.f = options.f;
		RenderOptions.g = options.g;
		RenderOptions.j = options.j;
		RenderOptions.k = options.k;
		RenderOptions.m = options.m;
		RenderOptions.l = options.l;
		if (!(options.n > 0 | options.bus.b | options.bus.d | options.a() == 0))
		{
			RenderOptions.a(options.a());
			RenderOptions.b(options.b());
			RenderOptions.o = false;
			imageWidth = options.a();
			imageHeight = options.b();
			int textureWidth = imageWidth;
			int textureHeight = imageHeight;
			// With Renderer.bvu set no texture or sprite batch is made, although the size is still
			// recorded.
			if (!Renderer.bvu)
			{
				// Renderer.bvn gives a software texture, j or RenderHost.ba() a dynamic one, and
				// anything else a render target, all in X8R8G8B8.
				if (Renderer.bvn)
				{
					RenderTexture = new Texture(Renderer.ad(), textureWidth, textureHeight, 1, Usage.SoftwareProcessing, Format.X8R8G8B8, Pool.Default);
				}
				else if (RenderOptions.j | RenderHost.ba())
				{
					RenderTexture = new Texture(Renderer.ad(), textureWidth, textureHeight, 1, Usage.Dynamic | Usage.SoftwareProcessing, Format.X8R8G8B8, Pool.Default);
				}
				else
				{
					RenderTexture = new Texture(Renderer.ad(), textureWidth, textureHeight, 1, Usage.RenderTarget, Format.X8R8G8B8, Pool.Default);
					// Render targets are filled black unless flag l is set.
					if (!RenderOptions.l)
					{
						try
						{
							host.ad().ColorFill(GetSurface(), host.at(Color.Black));
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							ProjectData.ClearProjectError();
						}
					}
				}
				// Flag m suppresses the sprite batch.
				if (!RenderOptions.m)
				{
					SpriteBatch = new Sprite(Renderer.ad());
				}
			}
			return;
		}
		isScreenTarget = true;
		if (options.a() > 0)
		{
			RenderOptions.a(options.a());
			RenderOptions.b(options.b());
		}
		else
		{
			RenderOptions.a(Renderer.am());
			RenderOptions.b(Renderer.an());
		}
		RenderOptions.o = false;
	}

	/// <summary>
	/// Same as the four-argument form with forceRenderTarget false.
	/// </summary>
	public SpriteImage(ea options, RenderHost host, bool unused) : this(options, host, unused, false)
	{
	}

	/// <summary>
	/// Same layout as the options constructor above, but forceRenderTarget overrides
	/// RenderHost.ba(), and the render-target texture is A8R8G8B8 rather than X8R8G8B8.
	/// </summary>
	public SpriteImage(ea options, RenderHost host, bool unused, bool forceRenderTarget)
	{
		spriteFlags = SpriteFlags.AlphaBlend;
		RenderOptions = new ea();
		spriteName = "NoName";
		Renderer = host;
		RenderOptions.e = options.e;
		RenderOptions.f = options.f;
		RenderOptions.g = options.g;
		RenderOptions.j = options.j;
		RenderOptions.k = options.k;
		RenderOptions.m = options.m;
		RenderOptions.l = options.l;
		if (!(options.n > 0 | options.bus.b | options.bus.d | options.a() == 0))
		{
			RenderOptions.a(options.a());
			RenderOptions.b(options.b());
			RenderOptions.o = false;
			imageWidth = options.a();
			imageHeight = options.b();
			int textureWidth = imageWidth;
			int textureHeight = imageHeight;
			if (!Renderer.bvu)
			{
				// With j set, an X8R8G8B8 texture is requested. Otherwise the software path
				// uses A8R8G8B8.
				if (RenderOptions.j | Renderer.bvn)
				{
					if (RenderOptions.j)
					{
						RenderTexture = new Texture(Renderer.ad(), textureWidth, textureHeight, 1, Usage.SoftwareProcessing, Format.X8R8G8B8, Pool.Default);
					}
					else
					{
						RenderTexture = new Texture(Renderer.ad(), textureWidth, textureHeight, 1, Usage.SoftwareProcessing, Format.A8R8G8B8, Pool.Default);
					}
				}
				else if (RenderHost.ba() & !forceRenderTarget)
				{
					RenderTexture = new Texture(Renderer.ad(), textureWidth, textureHeight, 1, Usage.SoftwareProcessing, Format.X8R8G8B8, Pool.Default);
				}
				else
				{
					RenderTexture = new Texture(Renderer.ad(), textureWidth, textureHeight, 1, Usage.RenderTarget, Format.A8R8G8B8, Pool.Default);
					if (!RenderOptions.l)
					{
						try
						{
							host.ad().ColorFill(GetSurface(), host.at(Color.Black));
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							ProjectData.ClearProjectError();
						}
					}
				}
				if (!RenderOptions.m)
				{
					SpriteBatch = new Sprite(Renderer.ad());
				}
			}
			return;
		}
		isScreenTarget = true;
		if (options.a() > 0)
		{
			RenderOptions.a(options.a());
			RenderOptions.b(options.b());
		}
		else
		{
			RenderOptions.a(Renderer.am());
			RenderOptions.b(Renderer.an());
		}
		RenderOptions.o = false;
	}

	/// <summary>
	/// Screen target sized to Renderer.am() by Renderer.an(); no texture or sprite batch is
	/// created.
	/// </summary>
	public SpriteImage(RenderHost host)
	{
		spriteName = "NoName";
		Renderer = host;
		isScreenTarget = true;
		RenderOptions = new ea();
		RenderOptions.a(host.am());
		RenderOptions.b(host.an());
	}

	/// <summary>
	/// Draws the whole image at (x, y), scaled about its centre and faded by alpha. Renderer.bn, bm
	/// and bo adjust the source rectangle, size and point, Renderer.l adjusts the alpha, and screen
	/// rotations of 90 and 270 become a rotated draw through Renderer.bh.
	/// </summary>
	public void DrawScaled(int x, int y, double scale, byte alpha)
	{
		// When more than 1000 ticks passed since the last draw, Renderer.bvg is set 2000 ticks
		// back; for example, with the last draw at 5000 and now at 7000, bvg becomes 5000.
		if (Environment.TickCount - Renderer.bvf > 1000)
		{
			Renderer.bvg = Environment.TickCount - 2000;
		}
		Renderer.bvf = Environment.TickCount;
		if (!Renderer.af())
		{
			return;
		}
		Renderer.bvo = true;
		alpha = Renderer.l(alpha);
		System.Drawing.SizeF sizeF = Renderer.bm(new System.Drawing.SizeF(drawWidth, drawHeight));
		// A negative height mirrors the image about its top edge, so y moves down by drawHeight to
		// keep it over the same area; flag f does the same horizontally.
		if (RenderOptions.e)
		{
			sizeF.Height = -sizeF.Height;
			y = checked(y + drawHeight);
		}
		if (RenderOptions.f)
		{
			sizeF.Width = -sizeF.Width;
			x = checked(x + drawWidth);
		}
		System.Drawing.PointF point = Renderer.bo(new System.Drawing.PointF(x, y), new System.Drawing.SizeF(drawWidth, drawHeight));
		System.Drawing.Rectangle srcRect = new Rectangle(0, 0, drawWidth, drawHeight);
		srcRect = Renderer.bn(srcRect);
		// Grows the size and shifts the point back by half the growth; for example, width 100 at
		// scale 2 becomes 200 with X moved left by 50, keeping the centre fixed.
		if (scale != 1.0)
		{
			System.Drawing.SizeF sizeF2 = sizeF;
			sizeF2.Width = Convert.ToSingle(sizeF2.Width * scale);
			sizeF2.Height = Convert.ToSingle(sizeF2.Height * scale);
			float num = (sizeF2.Width - sizeF.Width) / 2f;
			float num2 = (sizeF2.Height - sizeF.Height) / 2f;
			point.X -= num;
			point.Y -= num2;
			sizeF.Width = sizeF2.Width;
			sizeF.Height = sizeF2.Height;
		}
		// GDI mode blits bzc through BlitHbitmap and skips the sprite batch entirely.
		if (Renderer.bvu)
		{
			BlitHbitmap(this, new Rectangle(0, 0, GetWidth(), GetHeight()), new Rectangle(Convert.ToInt32(point.X), Convert.ToInt32(point.Y), Convert.ToInt32(sizeF.Width), Convert.ToInt32(sizeF.Height)), false);
			return;
		}
		BeginSprite();
		if (Renderer.ai() == 90)
		{
			// 1.5707963267948966 and 4.71238898038469 are 90 and 270 degrees in radians, rotating
			// about the origin (0, 0).
			Renderer.bh(this, srcRect, System.Drawing.RectangleF.Empty, sizeF, new System.Drawing.PointF(0f, 0f), Convert.ToSingle(1.5707963267948966), point, System.Drawing.Color.FromArgb((int)alpha, 255, 255, 255), RenderOptions);
		}
		else if (Renderer.ai() == 270)
		{
			Renderer.bh(this, srcRect, System.Drawing.RectangleF.Empty, sizeF, new System.Drawing.PointF(0f, 0f), Convert.ToSingle(4.71238898038469), point, System.Drawing.Color.FromArgb((int)alpha, 255, 255, 255), RenderOptions);
		}
		else
		{
			Renderer.be(this, srcRect, System.Drawing.RectangleF.Empty, sizeF, point, System.Drawing.Color.FromArgb((int)alpha, 255, 255, 255), RenderOptions);
		}
		EndSprite();
	}

	/// <summary>
	/// Unscaled form of DrawScaled.
	/// </summary>
	public void Draw(int x, int y, byte alpha)
	{
		DrawScaled(x, y, Convert.ToDouble(1), alpha);
	}

	/// <summary>
	/// Whole-pixel source rectangle, with the destination moved by the fractional remainder; if
	/// BasicHelpers.FloorToInt maps Rect.X 10.25 to 10, Pos.X rises by 0.25 and the source starts
	/// at 10.
	/// </summary>
	public void DrawRegion(System.Drawing.RectangleF Pos, System.Drawing.RectangleF Rect, byte Alpha)
	{
		Pos.X -= (BasicHelpers.FloorToInt(Rect.X) - Rect.X);
		Pos.Width -= (BasicHelpers.FloorToInt(Rect.Width) - Rect.Width);
		Pos.Y -= (BasicHelpers.FloorToInt(Rect.Y) - Rect.Y);
		Pos.Height -= (BasicHelpers.FloorToInt(Rect.Height) - Rect.Height);
		DrawSource(Pos, new System.Drawing.Rectangle(Convert.ToInt32(BasicHelpers.FloorToInt(Rect.X)), Convert.ToInt32(BasicHelpers.FloorToInt(Rect.Y)), Convert.ToInt32(BasicHelpers.FloorToInt(Rect.Width)), Convert.ToInt32(BasicHelpers.FloorToInt(Rect.Height))), Alpha);
	}

	/// <summary>
	/// White tint, no rotation.
	/// </summary>
	public void DrawSource(System.Drawing.RectangleF pos, System.Drawing.Rectangle srcRect, byte alpha)
	{
		DrawInternal(pos, srcRect, alpha, byte.MaxValue, byte.MaxValue, byte.MaxValue, 0.0, false);
	}

	/// <summary>
	/// The colour's alpha and RGB become the alpha and tint of the draw.
	/// </summary>
	public void DrawTinted(System.Drawing.RectangleF Pos, System.Drawing.Rectangle Rect, Color Clr)
	{
		DrawInternal(Pos, Rect, Clr.A, Clr.R, Clr.G, Clr.B, 0.0, false);
	}

	public void DrawArgb(System.Drawing.RectangleF Pos, System.Drawing.Rectangle Rect, byte Alpha, byte R, byte G, byte B)
	{
		DrawInternal(Pos, Rect, Alpha, R, G, B, 0.0, false);
	}

	/// <summary>
	/// Draws source rectangle Rect into Pos with an ARGB tint and an angle in degrees. A nonzero
	/// angle always rotates about the image centre, and screen rotations of 90 or 270 are added to
	/// it. An empty Rect means the whole RenderOptions size.
	/// </summary>
	public void DrawInternal(System.Drawing.RectangleF Pos, System.Drawing.Rectangle Rect, byte Alpha, byte R, byte G, byte B, double Angle, bool rotateAroundCenter)
	{
		if (!Renderer.af())
		{
			return;
		}
		checked
		{
			if (Angle != 0.0)
			{
				rotateAroundCenter = true;
			}
			Renderer.bvo = true;
			if (Rect == Rectangle.Empty)
			{
				Rect = new System.Drawing.Rectangle(0, 0, RenderOptions.a(), RenderOptions.b());
			}
			Rect = Renderer.bn(Rect);
			Alpha = Renderer.l(Alpha);
			System.Drawing.SizeF sizeF = Renderer.bm(new System.Drawing.SizeF(Pos.Width, Pos.Height));
			// Vertical flip shifts Pos.Y only when not rotating, since a centred rotation already
			// places the image; the horizontal flip always shifts Pos.X.
			if (RenderOptions.e)
			{
				sizeF.Height = -sizeF.Height;
				if (!rotateAroundCenter)
				{
					Pos.Y += Pos.Height;
				}
			}
			if (RenderOptions.f)
			{
				sizeF.Width = -sizeF.Width;
				Pos.X += Pos.Width;
			}
			System.Drawing.PointF point = Renderer.bo(new System.Drawing.PointF(Pos.X, Pos.Y), new System.Drawing.SizeF(Pos.Width, Pos.Height));
			// A negative source origin is clamped to 0 and the destination point is moved back by
			// the same amount.
			if (Rect.X < 0)
			{
				point.X -= Math.Abs(Rect.X);
				Rect.X = 0;
			}
			if (Rect.Y < 0)
			{
				point.Y -= Math.Abs(Rect.Y);
				Rect.Y = 0;
			}
			// A source wider than the image is clamped and the excess is added to the destination
			// size; for example, Rect.Width 120 on a 100-pixel image adds 20 to sizeF.Width.
			if (Rect.Width > GetWidth())
			{
				sizeF.Width += Rect.Width - GetWidth();
				Rect.Width = GetWidth();
			}
			if (Rect.Height > GetHeight())
			{
				sizeF.Height += Rect.Height - GetHeight();
				Rect.Height = GetHeight();
			}
			if (Renderer.bvu)
			{
				BlitHbitmap(this, Rect, new System.Drawing.Rectangle(Convert.ToInt32(point.X), Convert.ToInt32(point.Y), Convert.ToInt32(sizeF.Width), Convert.ToInt32(sizeF.Height)), false);
			}
			else
			{
				BeginSprite();
				if (Renderer.ai() == 90 & !rotateAroundCenter)
				{
					Renderer.bh(this, Rect, Pos, sizeF, new System.Drawing.PointF(0f, 0f), Convert.ToSingle((90.0 + Angle) * 0.017453292519943295), point, System.Drawing.Color.FromArgb((int)Alpha, (int)R, (int)G, (int)B), RenderOptions);
				}
				else if (Renderer.ai() == 270 & !rotateAroundCenter)
				{
					Renderer.bh(this, Rect, Pos, sizeF, new System.Drawing.PointF(0f, 0f), Convert.ToSingle((270.0 + Angle) * 0.017453292519943295), point, System.Drawing.Color.FromArgb((int)Alpha, (int)R, (int)G, (int)B), RenderOptions);
				}
				else if (rotateAroundCenter)
				{
					if (Renderer.ai() == 90)
					{
						Angle += 90.0;
					}
					if (Renderer.ai() == 270)
					{
						Angle += 270.0;
					}
					// Rotation centre is half of GetWidth and GetHeight, and the angle is
					// converted from degrees to radians by multiplying by pi/180.
					Renderer.bh(this, Rect, Pos, sizeF, new System.Drawing.PointF(Convert.ToSingle((double)GetWidth() / 2.0), Convert.ToSingle((double)GetHeight() / 2.0)), Convert.ToSingle(Angle * 0.017453292519943295), point, System.Drawing.Color.FromArgb((int)Alpha, (int)R, (int)G, (int)B), RenderOptions);
				}
				else
				{
					Renderer.be(this, Rect, Pos, sizeF, point, System.Drawing.Color.FromArgb((int)Alpha, (int)R, (int)G, (int)B), RenderOptions);
				}
				EndSprite();
			}
		}
	}

	/// <summary>
	/// Draws the whole image stretched into pos.
	/// </summary>
	public void DrawInRect(System.Drawing.RectangleF pos, byte alpha)
	{
		System.Drawing.Rectangle srcRect = new Rectangle(0, 0, GetWidth(), GetHeight());
		DrawSource(pos, srcRect, alpha);
	}

	/// <summary>
	/// Without an angle the scaled rectangle is centred on (x, y); for example, width 64 at scale 2
	/// gives 128 and rect.X = x - 64. With an angle, (x, y) is the top-left corner and DrawInternal
	/// rotates about the image centre.
	/// </summary>
	public void DrawCentered(float x, float y, double scale, float angle, byte alpha)
	{
		System.Drawing.RectangleF rect = default(System.Drawing.RectangleF);
		rect.Width = Convert.ToSingle((double)GetWidth() * scale);
		rect.Height = Convert.ToSingle((double)GetHeight() * scale);
		if (angle != 0f)
		{
			rect.X = x;
			rect.Y = y;
		}
		else
		{
			rect.X = Convert.ToSingle(x - rect.Width / 2f);
			rect.Y = Convert.ToSingle(y - Convert.ToSingle(rect.Height / 2f));
		}
		System.Drawing.Rectangle srcRect = new Rectangle(0, 0, GetWidth(), GetHeight());
		DrawInternal(rect, srcRect, alpha, 255, 255, 255, angle, false);
	}

	/// <summary>
	/// Draws the whole RenderOptions-sized image at Point with Size, taking only the alpha from
	/// ClrMod; the tint RGB is always 255.
	/// </summary>
	public void DrawAt(System.Drawing.Rectangle Rect, System.Drawing.SizeF Size, System.Drawing.PointF Point, Color ClrMod)
	{
		if (!Renderer.af())
		{
			return;
		}
		System.Drawing.RectangleF pos = new System.Drawing.RectangleF(Point.X, Point.Y, Size.Width, Size.Height);
		Renderer.bvo = true;
		byte b = ClrMod.A;
		b = Renderer.l(b);
		if (LevelSurface == null)
		{
			LevelSurface = RenderTexture.GetSurfaceLevel(0);
		}
		System.Drawing.SizeF sizeF = Renderer.bm(new System.Drawing.SizeF(Size.Width, Size.Height));
		System.Drawing.PointF point = Renderer.bo(new System.Drawing.PointF(Point.X, Point.Y), new System.Drawing.SizeF(Size.Width, Size.Height));
		if (Rect == Rectangle.Empty)
		{
			Rect = new System.Drawing.Rectangle(0, 0, LevelSurface.Description.Width, LevelSurface.Description.Width);
		}
		Rect = Renderer.bn(Rect);
		BeginSprite();
		if (Renderer.ai() == 90)
		{
			Renderer.bh(this, new Rectangle(0, 0, RenderOptions.a(), RenderOptions.b()), pos, sizeF, new System.Drawing.PointF(0f, 0f), Convert.ToSingle(1.5707963267948966), point, System.Drawing.Color.FromArgb((int)b, 255, 255, 255), RenderOptions);
		}
		else if (Renderer.ai() == 270)
		{
			Renderer.bh(this, new Rectangle(0, 0, RenderOptions.a(), RenderOptions.b()), pos, sizeF, new System.Drawing.PointF(0f, 0f), Convert.ToSingle(4.71238898038469), point, System.Drawing.Color.FromArgb((int)b, 255, 255, 255), RenderOptions);
		}
		else
		{
			Renderer.be(this, new Rectangle(0, 0, RenderOptions.a(), RenderOptions.b()), pos, sizeF, point, System.Drawing.Color.FromArgb((int)b, 255, 255, 255), RenderOptions);
		}
		EndSprite();
	}

	/// <summary>
	/// GDI load: the file is copied into bzc, the sizes are recorded from it, and it is uploaded by
	/// EnsureTexture.
	/// </summary>
	private void LoadFromFile(string file, Device dev)
	{
		isDecoded = false;
		if (LevelSurface != null)
		{
			try
			{
				LevelSurface.Dispose();
				LevelSurface = null;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}
		if (RenderTexture != null)
		{
			try
			{
				RenderTexture.Dispose();
			}
			catch (Exception ex2)
			{
				ProjectData.SetProjectError(ex2);
				ProjectData.ClearProjectError();
			}
			try
			{
				RenderTexture = null;
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				ProjectData.ClearProjectError();
			}
		}
		if (bzc != null)
		{
			try
			{
				bzc.Dispose();
			}
			catch (Exception ex4)
			{
				ProjectData.SetProjectError(ex4);
				ProjectData.ClearProjectError();
			}
			bzc = null;
		}
		// Existing surface, texture and bitmap are released first so that reloading does not leak
		// the previous image.
		// Read through a stream, so that the paths' backslashes work under Mono as well.
		using (var stream = System.IO.File.OpenRead(file))
		using (var loaded = new System.Drawing.Bitmap(stream, false))
			bzc = new System.Drawing.Bitmap(loaded);
		// The copy in bzc no longer depends on the closed stream, which a GDI+ bitmap made from a
		// stream needs kept open.
		imageWidth = bzc.Width;
		imageHeight = bzc.Height;
		RenderOptions.a(bzc.Width);
		RenderOptions.b(bzc.Height);
		EnsureTexture();
	}

	/// <summary>
	/// Records the size, frees any previous surface, texture and bzc, then adopts the bitmap and
	/// uploads it.
	/// </summary>
	private void LoadFromBitmap(ref System.Drawing.Bitmap image, ref Device device)
	{
		isDecoded = false;
		imageWidth = image.Width;
		imageHeight = image.Height;
		RenderOptions.a(imageWidth);
		RenderOptions.b(imageHeight);
		if (LevelSurface != null)
		{
			try
			{
				LevelSurface.Dispose();
				LevelSurface = null;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}
		if (RenderTexture != null)
		{
			try
			{
				RenderTexture.Dispose();
			}
			catch (Exception ex2)
			{
				ProjectData.SetProjectError(ex2);
				ProjectData.ClearProjectError();
			}
			try
			{
				RenderTexture = null;
			}
			catch (Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				ProjectData.ClearProjectError();
			}
		}
		if (bzc != null)
		{
			try
			{
				bzc.Dispose();
			}
			catch (Exception ex4)
			{
				ProjectData.SetProjectError(ex4);
				ProjectData.ClearProjectError();
			}
			bzc = null;
		}
		if (!Renderer.bvu)
		{
			// Here bzc is the caller's own bitmap, so without keepSourceImage the upload in
			// EnsureTexture disposes the caller's object.
			bzc = image;
		}
		else
		{
			// GDI mode works on a copy and, without keepSourceImage, disposes the caller's bitmap
			// and sets the caller's reference to null.
			bzc = new System.Drawing.Bitmap(image);
			if (!keepSourceImage)
			{
				image.Dispose();
				image = null;
			}
		}
		EnsureTexture();
	}

	/// <summary>
	/// Fills the entire surface with one colour through a GDI DC, only when RenderOptions.o is set
	/// and a texture exists; any failure is swallowed.
	/// </summary>
	public void FillColor(int argb)
	{
		if (!RenderOptions.o)
		{
			return;
		}
		try
		{
			if (RenderTexture == null)
			{
				return;
			}
			if (LevelSurface == null)
			{
				LevelSurface = RenderTexture.GetSurfaceLevel(0);
			}
			IntPtr hdc = LevelSurface.GetDC();
			bzl = Graphics.FromHdc(hdc);
			bzl.FillRectangle(new SolidBrush(Color.FromArgb(argb)), new RectangleF(0f, 0f, (float)LevelSurface.Description.Width, (float)LevelSurface.Description.Height));
			bzl.Dispose();
			bzl = null;
			LevelSurface.ReleaseDC(hdc);
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
	}

	/// <summary>
	/// Returns the loaded image size, not the draw size.
	/// </summary>
	public int GetWidth()
	{
		return imageWidth;
	}

	public int GetHeight()
	{
		return imageHeight;
	}

	/// <summary>
	/// Full release including the texture.
	/// </summary>
	public void Release()
	{
		ReleaseResources(false);
	}

	/// <summary>
	/// Releases, in order: child frames, bzc, byp, bzl, byo, the GDI bitmap handle, bzn, any pixel
	/// lock, the surface, the texture unless keepTexture is set, the sprite batch and the APNG
	/// player. Each step swallows its own failure so later steps still run. RenderOptions becomes
	/// null, so methods that read it cannot be used afterwards.
	/// </summary>
	public void ReleaseResources(bool keepTexture)
	{
		if (Frames != null)
		{
			try
			{
				int lastIndex = BasicHelpers.UpperBound(Frames);
				int index = 0;
				while (true)
				{
					if (index > lastIndex)
					{
						break;
					}
					if (Frames[index] != null)
					{
						try
						{
							// Child frames are released recursively with the same full release.
							Frames[index].Release();
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							Exception ex2 = ex;
							ProjectData.ClearProjectError();
						}
						try
						{
							Frames[index] = null;
						}
						catch (Exception ex3)
						{
							ProjectData.SetProjectError(ex3);
							Exception ex4 = ex3;
							ProjectData.ClearProjectError();
						}
					}
					index++;
				}
			}
			catch (Exception ex5)
			{
				ProjectData.SetProjectError(ex5);
				ProjectData.ClearProjectError();
			}
			try
			{
				Frames = null;
			}
			catch (Exception ex6)
			{
				ProjectData.SetProjectError(ex6);
				Exception ex7 = ex6;
				ProjectData.ClearProjectError();
			}
		}
		FrameCount = -1;
		try
		{
			if (bzc != null)
			{
				bzc.Dispose();
				bzc = null;
			}
		}
		catch (Exception ex8)
		{
			ProjectData.SetProjectError(ex8);
			ProjectData.ClearProjectError();
		}
		bzc = null;
		try
		{
			if (byp != null)
			{
				byp.Dispose();
				byp = null;
			}
		}
		catch (Exception ex9)
		{
			ProjectData.SetProjectError(ex9);
			ProjectData.ClearProjectError();
		}
		try
		{
			if (bzl != null)
			{
				bzl.Dispose();
				bzl = null;
			}
		}
		catch (Exception ex10)
		{
			ProjectData.SetProjectError(ex10);
			ProjectData.ClearProjectError();
		}
		try
		{
			if (byo != null)
			{
				byo.Dispose();
				byo = null;
			}
		}
		catch (Exception ex11)
		{
			ProjectData.SetProjectError(ex11);
			ProjectData.ClearProjectError();
		}
		if (gdiBitmapHandle != default(IntPtr))
		{
			try
			{
				DeleteObject(gdiBitmapHandle);
				gdiBitmapHandle = default(IntPtr);
			}
			catch (Exception ex12)
			{
				ProjectData.SetProjectError(ex12);
				ProjectData.ClearProjectError();
			}
		}
		if (bzn != null)
		{
			try
			{
				bzn.Dispose();
				bzn = null;
			}
			catch (Exception ex13)
			{
				ProjectData.SetProjectError(ex13);
				ProjectData.ClearProjectError();
			}
		}
		try
		{
			// Unlocked before the surface is disposed, since the lock belongs to that surface.
			UnlockBuffer();
		}
		catch (Exception ex14)
		{
			ProjectData.SetProjectError(ex14);
			ProjectData.ClearProjectError();
		}
		if (bzl != null)
		{
			try
			{
				bzl.Dispose();
			}
			catch (Exception ex15)
			{
				ProjectData.SetProjectError(ex15);
				ProjectData.ClearProjectError();
			}
			bzl = null;
			try
			{
				if (graphicsDc != default(IntPtr))
				{
					LevelSurface.ReleaseDC(graphicsDc);
				}
			}
			catch (Exception ex16)
			{
				ProjectData.SetProjectError(ex16);
				ProjectData.ClearProjectError();
			}
		}
		try
		{
			if (LevelSurface != null)
			{
				try
				{
					LevelSurface.Dispose();
				}
				catch (Exception ex17)
				{
					ProjectData.SetProjectError(ex17);
					ProjectData.ClearProjectError();
				}
				try
				{
					LevelSurface = null;
				}
				catch (Exception ex18)
				{
					ProjectData.SetProjectError(ex18);
					ProjectData.ClearProjectError();
				}
			}
		}
		catch (Exception ex19)
		{
			ProjectData.SetProjectError(ex19);
			ProjectData.ClearProjectError();
		}
		try
		{
			if (!keepTexture && RenderTexture != null)
			{
				try
				{
					RenderTexture.Dispose();
				}
				catch (Exception ex20)
				{
					ProjectData.SetProjectError(ex20);
					ProjectData.ClearProjectError();
				}
				try
				{
					RenderTexture = null;
				}
				catch (Exception ex21)
				{
					ProjectData.SetProjectError(ex21);
					ProjectData.ClearProjectError();
				}
			}
		}
		catch (Exception ex22)
		{
			ProjectData.SetProjectError(ex22);
			ProjectData.ClearProjectError();
		}
		try
		{
			if (SpriteBatch != null)
			{
				try
				{
					SpriteBatch.Dispose();
				}
				catch (Exception ex23)
				{
					ProjectData.SetProjectError(ex23);
					ProjectData.ClearProjectError();
				}
				SpriteBatch = null;
			}
		}
		catch (Exception ex24)
		{
			ProjectData.SetProjectError(ex24);
			ProjectData.ClearProjectError();
		}
		try
		{
			spriteFlags = SpriteFlags.None;
		}
		catch (Exception ex25)
		{
			ProjectData.SetProjectError(ex25);
			ProjectData.ClearProjectError();
		}
		if (RenderOptions != null)
		{
			// bus is reset to its default before the options object is dropped.
			RenderOptions.bus = default(ea.xz);
			RenderOptions = null;
		}
		if (ApngPlayer != null)
		{
			try
			{
				ApngPlayer.a(false);
			}
			catch (Exception ex26)
			{
				ProjectData.SetProjectError(ex26);
				ProjectData.ClearProjectError();
			}
			try
			{
				ApngPlayer = null;
			}
			catch (Exception ex27)
			{
				ProjectData.SetProjectError(ex27);
				ProjectData.ClearProjectError();
			}
		}
	}

	/// <summary>
	/// Returns null in GDI mode; otherwise it lazily takes level 0 of RenderTexture, which must
	/// already exist.
	/// </summary>
	public Surface GetSurface()
	{
		Surface result;
		if (Renderer.bvu)
		{
			result = null;
		}
		else
		{
			if (LevelSurface == null)
			{
				LevelSurface = RenderTexture.GetSurfaceLevel(0);
			}
			result = LevelSurface;
		}
		return result;
	}

	/// <summary>
	/// Screen targets return a zero handle; others return a surface DC that must be handed back
	/// through ReleaseDeviceContext.
	/// </summary>
	public IntPtr GetDeviceContext()
	{
		IntPtr result;
		if (isScreenTarget)
		{
			result = default(IntPtr);
		}
		else
		{
			if (LevelSurface == null)
			{
				LevelSurface = RenderTexture.GetSurfaceLevel(0);
			}
			result = LevelSurface.GetDC();
		}
		return result;
	}

	/// <summary>
	/// Stores the surface DC in graphicsDc and the Graphics in bzl; EndGdi must follow before the
	/// surface is used by Direct3D again, since a Direct3D 9 surface stays tied to an open DC.
	/// </summary>
	public Graphics GetGraphics()
	{
		if (LevelSurface == null)
		{
			LevelSurface = RenderTexture.GetSurfaceLevel(0);
		}
		graphicsDc = LevelSurface.GetDC();
		bzl = Graphics.FromHdc(graphicsDc);
		return bzl;
	}

	/// <summary>
	/// Releases the DC first, then disposes the Graphics built on it.
	/// </summary>
	public void EndGdi()
	{
		LevelSurface.ReleaseDC(graphicsDc);
		if (bzl != null)
		{
			bzl.Dispose();
			bzl = null;
		}
	}

	public void ReleaseDeviceContext(IntPtr DC)
	{
		if (!isScreenTarget)
		{
			LevelSurface.ReleaseDC(DC);
		}
	}

	/// <summary>
	/// index is ignored; only the value is kept.
	/// </summary>
	public void SetTransform(int index, ec value)
	{
		transform = value;
	}

	/// <summary>
	/// Screen targets draw the source centred on (xx, yy); other targets copy it at (xx, yy)
	/// through BlitDc, where Op only decides the tColor argument.
	/// </summary>
	public void DrawOnto(int xx, int yy, SpriteImage source, int Op)
	{
		if (isScreenTarget)
		{
			source.DrawCentered(xx, yy, 1.0, 0f, byte.MaxValue);
			return;
		}
		if (Op == 16809984 | Op == 134250496)
		{
			BlitDc(source, xx, yy, true);
			return;
		}
		BlitDc(source, xx, yy, false);
	}

	/// <summary>
	/// Screen targets draw the source region directly; otherwise it is stretched into destRect by
	/// BlitInternal, with Op only deciding tColor.
	/// </summary>
	public void BlitTo(System.Drawing.Rectangle destRect, SpriteImage source, System.Drawing.Rectangle srcRect, int Op, ed mode)
	{
		if (isScreenTarget)
		{
			source.DrawSource(destRect, srcRect, byte.MaxValue);
			return;
		}
		if (Op == 16809984 | Op == 134250496 | Op == 16812032 | Op == 134252544)
		{
			BlitInternal(source, srcRect, destRect, true);
			return;
		}
		BlitInternal(source, srcRect, destRect, false);
	}

	/// <summary>
	/// Same as BlitTo with the whole source image as the source rectangle.
	/// </summary>
	public void BlitFull(System.Drawing.Rectangle destRect, SpriteImage source, int Op)
	{
		if (isScreenTarget)
		{
			source.DrawSource(destRect, new System.Drawing.Rectangle(0, 0, source.GetWidth(), source.GetHeight()), byte.MaxValue);
			return;
		}
		if (Op == 16809984 | Op == 134250496 | Op == 16812032 | Op == 134252544)
		{
			BlitInternal(source, new System.Drawing.Rectangle(0, 0, source.GetWidth(), source.GetHeight()), destRect, true);
			return;
		}
		BlitInternal(source, new System.Drawing.Rectangle(0, 0, source.GetWidth(), source.GetHeight()), destRect, false);
	}

	/// <summary>
	/// Same routing as BlitTo.
	/// </summary>
	public void BlitRegion(System.Drawing.Rectangle destRect, SpriteImage source, System.Drawing.Rectangle srcRect, int Op)
	{
		if (isScreenTarget)
		{
			source.DrawSource(destRect, srcRect, byte.MaxValue);
			return;
		}
		if (Op == 16809984 | Op == 134250496 | Op == 16812032 | Op == 134252544)
		{
			BlitInternal(source, srcRect, destRect, true);
			return;
		}
		BlitInternal(source, srcRect, destRect, false);
	}

	/// <summary>
	/// Destination keeps the source rectangle's size, so the copy is unscaled.
	/// </summary>
	public void BlitAt(int xx, int yy, SpriteImage source, System.Drawing.Rectangle srcRect, int Op)
	{
		if (isScreenTarget)
		{
			source.DrawSource(new Rectangle(xx, yy, srcRect.Width, srcRect.Height), srcRect, byte.MaxValue);
			return;
		}
		if (Op == 16809984 | Op == 134250496)
		{
			BlitInternal(source, srcRect, new System.Drawing.Rectangle(xx, yy, srcRect.Width, srcRect.Height), true);
			return;
		}
		BlitInternal(source, srcRect, new System.Drawing.Rectangle(xx, yy, srcRect.Width, srcRect.Height), false);
	}

	/// <summary>
	/// Uploads the source if needed, opens GDI on both surfaces, stretches srcRect into pos, then
	/// releases each HDC before EndGdi releases the surface DCs. If either GetGraphics call throws,
	/// the method returns without copying.
	/// </summary>
	public void BlitInternal(SpriteImage source, System.Drawing.Rectangle srcRect, System.Drawing.Rectangle pos, bool tColor)
	{
		source.EnsureTexture();
		Graphics graphics;
		Graphics targetGraphics;
		try
		{
			graphics = source.GetGraphics();
			targetGraphics = GetGraphics();
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
			return;
		}
		IntPtr hdc = graphics.GetHdc();
		IntPtr targetHdc = targetGraphics.GetHdc();
		StretchBlt(targetHdc, pos.X, pos.Y, pos.Width, pos.Height, hdc, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, 13369376u);
		graphics.ReleaseHdc(hdc);
		targetGraphics.ReleaseHdc(targetHdc);
		EndGdi();
		source.EndGdi();
	}

	/// <summary>
	/// Draws this instance's own bzc onto the renderer's GDI target; the source parameter does not
	/// take part. Without Renderer.bvv it uses a cached HBITMAP and a transparent blit that leaves
	/// black pixels undrawn; with Renderer.bvv it uses Graphics.DrawImage on Renderer.bxb.
	/// </summary>
	public void BlitHbitmap(SpriteImage source, System.Drawing.Rectangle Rect, System.Drawing.Rectangle pos, bool tColor)
	{
		if (bzc != null & Renderer.bxb != null)
		{
			if (gdiBitmapHandle == default(IntPtr) & !Renderer.bvv)
			{
				gdiBitmapHandle = bzc.GetHbitmap();
			}
			if (!Renderer.bvv)
			{
				SelectObject(Renderer.bvw, gdiBitmapHandle);
				checked
				{
					// ToArgb() & 16777215 keeps the low 24 bits, dropping the alpha byte, so the
					// key is plain RGB black.
					GdiTransparentBlt(Renderer.bxd, pos.X, pos.Y, pos.Width, pos.Height, Renderer.bvw, Rect.X, Rect.Y, Rect.Width, Rect.Height, Color.Black.ToArgb() & 16777215);
					return;
				}
			}
			Renderer.bxb.DrawImage(bzc, new System.Drawing.Rectangle(pos.X, pos.Y, pos.Width, pos.Height), new System.Drawing.Rectangle(Rect.X, Rect.Y, Rect.Width, Rect.Height), GraphicsUnit.Pixel);
		}
	}

	/// <summary>
	/// Copies the whole source at (xx, yy) without scaling, using the same DC pairing and release
	/// order as BlitInternal.
	/// </summary>
	public void BlitDc(SpriteImage source, int xx, int yy, bool tColor)
	{
		source.EnsureTexture();
		Graphics graphics;
		Graphics targetGraphics;
		try
		{
			graphics = source.GetGraphics();
			targetGraphics = GetGraphics();
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
			return;
		}
		IntPtr hdc = graphics.GetHdc();
		IntPtr targetHdc = targetGraphics.GetHdc();
		BitBlt(targetHdc, xx, yy, source.GetWidth(), source.GetHeight(), hdc, 0, 0, 13369376);
		graphics.ReleaseHdc(hdc);
		targetGraphics.ReleaseHdc(targetHdc);
		EndGdi();
		source.EndGdi();
	}

	/// <summary>
	/// Draws a closed rectangle outline from (x, y) to (x2, y2) with the shared line object and
	/// colour bzp. Five vertices repeat the first corner to close the shape.
	/// </summary>
	public void DrawOutline(int x, int y, int x2, int y2)
	{
		if (Renderer == null || !Renderer.af())
		{
			return;
		}
		Renderer.bvo = true;
		if (Renderer.bwf == null)
		{
			Renderer.bwf = new Line(Renderer.ad());
		}
		Renderer.bwf.Width = (float)GetLineWidth();
		SharpDX.Vector2[] array = new SharpDX.Vector2[5];
		int num;
		// Rotation 90 maps (x, y) to (am() - y, x); for example, with am() 800, (10, 20) becomes
		// (780, 10); rotation 270 maps it to (y, an() - x).
		if (Renderer.ai() == 90)
		{
			num = x;
			x = Renderer.am() - y;
			y = num;
			num = x2;
			x2 = Renderer.am() - y2;
			y2 = num;
		}
		if (Renderer.ai() == 270)
		{
			num = x;
			x = y;
			y = Renderer.an() - num;
			num = x2;
			x2 = y2;
			y2 = Renderer.an() - num;
		}
		array[0] = new SharpDX.Vector2((float)x, (float)y);
		array[1] = new SharpDX.Vector2((float)x2, (float)y);
		array[2] = new SharpDX.Vector2((float)x2, (float)y2);
		array[3] = new SharpDX.Vector2((float)x, (float)y2);
		array[4] = array[0];
		Renderer.bwf.Begin();
		Renderer.bwf.Draw(Renderer.au(array), Renderer.at(bzp));
		Renderer.bwf.End();
	}

	/// <summary>
	/// Draws one line in colour bzp; GDI mode uses an opaque pen on Renderer.bxb, and Direct3D mode
	/// uses the shared line after applying the same coordinate mapping as DrawOutline.
	/// </summary>
	public void DrawLineSegment(int x, int y, int x2, int y2)
	{
		if (Renderer == null || !Renderer.af())
		{
			return;
		}
		Renderer.bvf = Environment.TickCount;
		Renderer.bvo = true;
		if (Renderer.bvu)
		{
			System.Drawing.Point[] array = new System.Drawing.Point[]
			{
				new System.Drawing.Point(x, y),
				new System.Drawing.Point(x2, y2)
			};
			SolidBrush solidBrush = new SolidBrush(Color.FromArgb(255, (int)bzp.R, (int)bzp.G, (int)bzp.B));
			Pen pen = new Pen(solidBrush, (float)GetLineWidth());
			Renderer.bxb.DrawLine(pen, array[0], array[1]);
			pen.Dispose();
			solidBrush.Dispose();
			return;
		}
		if (Renderer.bwf == null)
		{
			Renderer.bwf = new Line(Renderer.ad());
			Renderer.bwf.Width = (float)GetLineWidth();
		}
		// Rotation -1 mirrors y against Renderer.ah().
		if (Renderer.ai() == -1)
		{
			y = Renderer.ah() - y;
			y2 = Renderer.ah() - y2;
		}
		if (Renderer.ai() == 90)
		{
			int num = x;
			x = Renderer.am() - y;
			y = num;
			num = x2;
			x2 = Renderer.am() - y2;
			y2 = num;
		}
		if (Renderer.ai() == 270)
		{
			int num2 = x;
			x = y;
			y = Renderer.an() - num2;
			num2 = x2;
			x2 = y2;
			y2 = Renderer.an() - num2;
		}
		Renderer.bwf.Width = (float)GetLineWidth();
		SharpDX.Vector2[] vertex = new SharpDX.Vector2[]
		{
			new SharpDX.Vector2((float)x, (float)y),
			new SharpDX.Vector2((float)x2, (float)y2)
		};
		Renderer.bwf.Begin();
		Renderer.bwf.Draw(Renderer.au(vertex), Renderer.at(bzp));
		Renderer.bwf.End();
	}

	/// <summary>
	/// Ends the per-draw batch unless the image is animated, a persistent batch is open or GDI mode
	/// is on.
	/// </summary>
	public void EndSprite()
	{
		if (!Renderer.af() || IsAnimated)
		{
			return;
		}
		Renderer.bvo = true;
		if (!persistentBatch && !Renderer.bvu)
		{
			SpriteBatch.End();
		}
	}

	/// <summary>
	/// Mirrors EndSprite; the two must be called in pairs around each draw.
	/// </summary>
	public void BeginSprite()
	{
		if (!Renderer.af() || IsAnimated)
		{
			return;
		}
		Renderer.bvo = true;
		if (!persistentBatch && !Renderer.bvu)
		{
			SpriteBatch.Begin(SpriteFlags.AlphaBlend);
		}
	}

	/// <summary>
	/// Calling it again while a batch is open does nothing; the flag is set even in GDI mode, where
	/// no batch is begun.
	/// </summary>
	public void BeginPersistent()
	{
		if (!Renderer.af())
		{
			return;
		}
		Renderer.bvo = true;
		if (persistentBatch)
		{
			return;
		}
		persistentBatch = true;
		if (Renderer.bvu)
		{
			return;
		}
		SpriteBatch.Begin(SpriteFlags.AlphaBlend);
	}

	/// <summary>
	/// Only ends a batch that BeginPersistent opened.
	/// </summary>
	public void EndPersistent()
	{
		if (!persistentBatch)
		{
			return;
		}
		persistentBatch = false;
		if (Renderer.bvu)
		{
			return;
		}
		SpriteBatch.End();
	}

	~SpriteImage()
	{
	}

	/// <summary>
	/// Line width shared through Renderer.bvt, never less than 1.
	/// </summary>
	public int GetLineWidth()
	{
		int result;
		if (Renderer.bvt < 1)
		{
			result = 1;
		}
		else
		{
			result = Renderer.bvt;
		}
		return result;
	}

	/// <summary>
	/// Values below 1 are stored as 1; the width is shared by every image using the same renderer.
	/// </summary>
	public void SetLineWidth(int value)
	{
		Renderer.bvt = value;
		if (value < 1)
		{
			Renderer.bvt = 1;
		}
	}
}
