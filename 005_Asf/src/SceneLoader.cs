/*
 * Loads an X-format mesh and its textures for Direct3D 9 and keeps in static fields the sprites
 * and state that the renderer and list view share. LoadMesh recentres and rescales each mesh to a
 * requested size and sorts its textures by file name into TextureKinds. The bitmap helpers turn a
 * bitmap without a transparent top-left pixel into a colour-keyed copy, and most of them dispose
 * the input. JumpToMatch gives type-ahead search over ItemFlagTable.Items and moves the selection.
 * ShowMessage runs a fade-in and fade-out caption animation that advances one step per call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

public sealed class SceneLoader
{
	public static object LoadLock = new object();

	public static object SyncRoot = new object();

	public static bool HasOverlay = false;

	public static TextDrawer MessageFont;

	public static SpriteImage Background;

	public static SlimDX.Direct3D9.Mesh Model;

	public static SlimDX.Direct3D9.Material[] Materials;

	public static SlimDX.Direct3D9.Texture[] Textures;

	public static global::SharpDX.Direct3D9.Surface BackBuffer;

	public static global::SharpDX.Direct3D9.Surface RenderTarget;

	public static SpriteImage LoadingScreen;

	public static SpriteImage MenuScreen;

	public static SpriteImage GameScreen;

	public static SpriteImage PauseScreen;

	public static SpriteImage OptionsScreen;

	public static SpriteImage ResultScreen;

	public static SpriteImage TitleScreen;

	public static SpriteImage CreditsScreen;

	public static ViewportInfo ViewportRect;

	public static SpriteImage Cursor;

	public static SpriteImage Highlight;

	public static SpriteImage Tooltip;

	public static SpriteImage Scrollbar;

	public static SpriteImage Border;

	public static SpriteImage Icon;

	public static SpriteImage Shadow;

	public static SpriteImage Caption;

	public static SpriteImage Thumbnail;

	public static SpriteImage Frame;

	public static SpriteImage Badge;

	public static SpriteImage Label;

	public static SpriteImage Divider;

	public static int FrameCounter;

	public static int SelectedIndex;

	public static SpriteImage Header;

	public static SpriteImage Footer;

	public static SpriteImage Sidebar;

	public static SpriteImage Toolbar;

	public static SpriteImage StatusBar;

	/// <summary>
	/// Holds 23 entries, all null until something assigns them.
	/// </summary>
	public static SpriteImage[] SlotSprites = new SpriteImage[23];

	public static SpriteImage Hud;

	public static SpriteImage Minimap;

	public static SpriteImage Crosshair;

	public static SpriteImage Compass;

	public static SpriteImage Radar;

	public static SpriteImage Ammo;

	public static SpriteImage Health;

	public static SpriteImage Score;

	public static SpriteImage Countdown;

	public static SpriteImage Lives;

	public static SpriteImage Combo;

	public static SpriteImage Objective;

	public static SpriteImage Dialog;

	public static SpriteImage Prompt;

	public static SpriteImage Notice;

	public static SpriteImage Tutorial;

	public static SpriteImage Chat;

	public static SpriteImage Inventory;

	public static SpriteImage Equipment;

	public static SpriteImage Quickslot;

	public static SpriteImage MapView;

	public static SpriteImage Legend;

	public static SpriteImage Pointer;

	public static SpriteImage Overlay;

	public static SpriteImage Ribbon;

	public static SpriteImage Banner;

	public static SpriteImage Emblem;

	public static SpriteImage Seal;

	public static SpriteImage Stamp;

	public static SpriteImage Tag;

	public static SpriteImage Plaque;

	public static SpriteImage Plate;

	public static SpriteImage Flag;

	public static SpriteImage Marker;

	public static SpriteImage Pin;

	public static SpriteImage Beacon;

	public static SpriteImage Lantern;

	public static SpriteImage Torch;

	public static SpriteImage Candle;

	public static SpriteImage Lamp;

	public static SpriteImage Bulb;

	public static SpriteImage Mirror;

	public static SpriteImage Lens;

	public static SpriteImage Filter;

	public static SpriteImage Shutter;

	public static SpriteImage Aperture;

	public static SpriteImage Gauge;

	public static SpriteImage Dial;

	public static SpriteImage Needle;

	public static SpriteImage ScaleMark;

	public static SpriteImage Ruler;

	public static SpriteImage Grid;

	public static SpriteImage Tile;

	public static SpriteImage Brick;

	public static SpriteImage Panel;

	public static SpriteImage Pane;

	public static SpriteImage WindowFrame;

	public static SpriteImage Door;

	public static SpriteImage Gate;

	public static SpriteImage Fence;

	public static SpriteImage Wall;

	public static SpriteImage Roof;

	public static SpriteImage Floor;

	public static SpriteImage Ceiling;

	public static SpriteImage Stair;

	public static SpriteImage Ledge;

	public static SpriteImage Bridge;

	public static SpriteImage Tower;

	public static SpriteImage Spire;

	public static SpriteImage Dome;

	public static SpriteImage Arch;

	public static SpriteImage Column;

	public static SpriteImage Beam;

	public static SpriteImage Rafter;

	public static SpriteImage Joist;

	public static SpriteImage Girder;

	public static SpriteImage Truss;

	public static SpriteImage Post;

	public static SpriteImage Rail;

	public static SpriteImage Stake;

	public static SpriteImage Peg;

	public static SpriteImage Hook;

	public static SpriteImage Ring;

	public static SpriteImage Loop;

	public static SpriteImage Knot;

	public static SpriteImage Bead;

	public static SpriteImage Pearl;

	public static SpriteImage Gem;

	public static SpriteImage Jewel;

	public static string EmptyText = "";

	public static SpriteImage Coin;

	public static SpriteImage Token;

	public static SpriteImage Sigil;

	public static SpriteImage Rune;

	public static SpriteImage Glyph;

	public static SpriteImage Symbol;

	public static SpriteImage Mark;

	public static SpriteImage Insignia;

	public static SpriteImage Crest;

	public static SpriteImage Medal;

	public static SpriteImage Trophy;

	public static ViewportInfo LastViewport;

	public static PaletteInfo DefaultPalette = new PaletteInfo();

	public static int MaxTextureBytes = 16777216;

	public static int MaxMeshBytes = 16777216;

	public static TransformInfo ActiveTimer;

	/// <summary>
	/// Created on first use by ApplyColorKey or ApplyColorKeyConsume and reused by later calls;
	/// CopyBitmapWithColorKey builds its own attributes instead.
	/// </summary>
	private static global::System.Drawing.Imaging.ImageAttributes colorKeyAttributes;

	/// <summary>
	/// LoadMesh compares the requested file to this name, ignoring case, to skip reloading a mesh
	/// that is already loaded.
	/// </summary>
	private static string lastMeshFile;

	/// <summary>
	/// Clock milliseconds of the last JumpToMatch call that was not rejected; 0 means no earlier
	/// keystroke, so the next one starts a new search.
	/// </summary>
	private static int lastTypedTicks;

	private static string typedText;

	/// <summary>
	/// Fade state for ShowMessage: 0 idle, 1 fading in, and any other value fading out.
	/// </summary>
	private static int messageState;

	private static byte messageAlpha;

	private static string messageText;

	private static int messageOffset;

	/// <summary>
	/// Runs parallel to the texture and material arrays built by the last LoadMesh, one entry per
	/// extended material.
	/// </summary>
	public static SceneLoader.TextureKind[] TextureKinds;

	public static TransformInfo PrimaryTimer;

	public static TransformInfo SecondaryTimer;

	public static bool MeshReady;

	public static bool TextureReady;

	/// <summary>
	/// Releases Bead and Pearl when no model file is set, or when the clock value is in the listed
	/// set or in 3200 to 3500 inclusive. They are also released when the first item's path is blank
	/// or ListMode has no entries, unless the value is 2011. The result is false on every path, so
	/// callers get only this side effect; exceptions are logged and also give false.
	/// </summary>
	public static bool ShouldSkipRender()
	{
		try
		{
			if (TextComparer.CompareStrings(AppSettings.ModelFile, "", false) == 0)
			{
				DisposeSprite(ref Bead);
				DisposeSprite(ref Pearl);
				return false;
			}
			bool skip = false;
			switch (AppState.ClockMillisecond)
			{
				case 1:
				case 3:
				case 5:
				case 7:
				case 8:
				case 10:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 25:
				case 29:
				case 60:
				case 110:
				case 111:
				case 113:
				case 117:
				case 130:
				case 131:
				case 132:
				case 133:
				case 134:
				case 135:
				case 221:
				case 225:
				case 227:
				case 229:
				case 304:
				case 399:
				case 500:
				case 501:
				case 503:
				case 504:
				case 570:
				case 571:
				case 572:
				case 573:
				case 574:
				case 575:
				case 576:
				case 601:
				case 1001:
				case 1002:
				case 1003:
				case 1004:
				case 1005:
				case 2010:
				case 2014:
				case 2020:
				case 2221:
				case 2225:
				case 2227:
					skip = true;
					break;
				default:
					if (AppState.ClockMillisecond >= 3200 & AppState.ClockMillisecond <= 3500)
					{
						skip = true;
					}
					break;
			}
			if (TextComparer.CompareStrings(ArrayUtil.Replace(ItemFlagTable.Items[1].FilePath, " ", ""), "", false) == 0 & AppState.ClockMillisecond != 2011)
			{
				skip = true;
			}
			if (!ListMode.HasEntries & AppState.ClockMillisecond != 2011)
			{
				skip = true;
			}
			if (skip)
			{
				DisposeSprite(ref Bead);
				DisposeSprite(ref Pearl);
			}
			return false;
		}
		catch (Exception ex)
		{
			DebugLog.Write(ex.Message);
			return false;
		}
	}

	/// <summary>
	/// Clears the caller's reference even when Release throws, so a second call with the same
	/// variable does nothing.
	/// </summary>
	public static void DisposeSprite(ref SpriteImage sprite)
	{
		if (sprite == null)
		{
			return;
		}
		try
		{
			sprite.Release();
			sprite = null;
		}
		catch (Exception)
		{
			sprite = null;
		}
	}

	/// <summary>
	/// Treats a bitmap whose pixel (0,0) has alpha 0 as already transparent and returns it
	/// unchanged. Otherwise it draws the bitmap into a new one through a colour key matching
	/// Color.FromArgb(0), disposes the source and returns the copy. The caller must use only the
	/// returned bitmap after the call. If GetPixel throws, the bitmap is treated as opaque.
	/// </summary>
	public static Bitmap ApplyColorKey(Bitmap source)
	{
		// While progress is shown, the bitmap is returned untouched and is not disposed.
		if (AppState.IsShowProgress)
		{
			return source;
		}
		bool transparent = false;
		try
		{
			if (source.GetPixel(0, 0).A == 0)
			{
				transparent = true;
			}
		}
		catch (Exception)
		{
		}
		if (transparent)
		{
			return source;
		}
		Bitmap keyed = new Bitmap(source.Width, source.Height);
		Graphics graphics = Graphics.FromImage(keyed);
		graphics.CompositingQuality = CompositingQuality.HighSpeed;
		graphics.SmoothingMode = SmoothingMode.HighSpeed;
		if (colorKeyAttributes == null)
		{
			colorKeyAttributes = new ImageAttributes();
			colorKeyAttributes.SetColorKey(Color.FromArgb(0), Color.FromArgb(0));
		}
		graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, colorKeyAttributes);
		ResourceDisposer.DisposeBitmap(ref source);
		ResourceDisposer.DisposeGraphics(ref graphics);
		return keyed;
	}

	/// <summary>
	/// Same as ApplyColorKey, except that an already transparent bitmap is disposed and null is
	/// returned. Callers must treat null as a signal to keep their existing image.
	/// </summary>
	public static Bitmap ApplyColorKeyConsume(Bitmap source)
	{
		if (AppState.IsShowProgress)
		{
			return source;
		}
		bool transparent = false;
		try
		{
			if (source.GetPixel(0, 0).A == 0)
			{
				transparent = true;
			}
		}
		catch (Exception)
		{
		}
		if (transparent)
		{
			ResourceDisposer.DisposeBitmap(ref source);
			return null;
		}
		Bitmap keyed = new Bitmap(source.Width, source.Height);
		Graphics graphics = Graphics.FromImage(keyed);
		graphics.CompositingQuality = CompositingQuality.HighSpeed;
		graphics.SmoothingMode = SmoothingMode.HighSpeed;
		if (colorKeyAttributes == null)
		{
			colorKeyAttributes = new ImageAttributes();
			colorKeyAttributes.SetColorKey(Color.FromArgb(0), Color.FromArgb(0));
		}
		graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, colorKeyAttributes);
		ResourceDisposer.DisposeBitmap(ref source);
		ResourceDisposer.DisposeGraphics(ref graphics);
		return keyed;
	}

	/// <summary>
	/// Returns -1 while progress is shown and leaves the bitmap alive. Otherwise it returns 0 when
	/// pixel (0,0) is fully transparent and 1 when it is not or cannot be read, and disposes the
	/// bitmap in both cases.
	/// </summary>
	public static int ProbeBitmapTransparency(Bitmap bitmap)
	{
		if (AppState.IsShowProgress)
		{
			return -1;
		}
		try
		{
			if (bitmap.GetPixel(0, 0).A == 0)
			{
				ResourceDisposer.DisposeBitmap(ref bitmap);
				return 0;
			}
		}
		catch (Exception)
		{
		}
		ResourceDisposer.DisposeBitmap(ref bitmap);
		return 1;
	}

	/// <summary>
	/// Does the colour-key copy without the progress check. With keepSource false, ownership passes
	/// as in ApplyColorKey. With keepSource true, the source is never disposed, and a transparent
	/// source comes back as a new copy so the caller gets a separate bitmap either way.
	/// </summary>
	public static Bitmap CopyBitmapWithColorKey(Bitmap source, bool keepSource = false)
	{
		bool transparent = false;
		try
		{
			if (source.GetPixel(0, 0).A == 0)
			{
				transparent = true;
			}
		}
		catch (Exception)
		{
		}
		if (transparent)
		{
			if (!keepSource)
			{
				return source;
			}
			return new Bitmap(source);
		}
		Bitmap keyed = new Bitmap(source.Width, source.Height);
		Graphics graphics = Graphics.FromImage(keyed);
		graphics.CompositingQuality = CompositingQuality.HighSpeed;
		graphics.SmoothingMode = SmoothingMode.HighSpeed;
		ImageAttributes attributes = new ImageAttributes();
		attributes.SetColorKey(Color.FromArgb(0), Color.FromArgb(0));
		graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
		if (!keepSource)
		{
			ResourceDisposer.DisposeBitmap(ref source);
		}
		ResourceDisposer.DisposeGraphics(ref graphics);
		return keyed;
	}

	/// <summary>
	/// Replaces mesh, textures and materials through the ref parameters, disposing the old mesh and
	/// textures first. The mesh is scaled so its bounding radius equals size. A missing file, or a
	/// failing existence check, returns with the old objects untouched. Exceptions after that point
	/// are rethrown to the caller.
	/// </summary>
	public static void LoadMesh(ref SlimDX.Direct3D9.Mesh mesh, ref SlimDX.Direct3D9.Texture[] textures, ref SlimDX.Direct3D9.Material[] materials, string fileName, float size)
	{
		try
		{
			try
			{
				if (!DebugLog.FileExists(fileName))
				{
					return;
				}
			}
			catch (Exception)
			{
				return;
			}
			if (TextComparer.CompareStrings(ArrayUtil.Replace(ArrayUtil.ToLower(Path.GetExtension(fileName)), ".", ""), ".x", false) == 0)
			{
				return;
			}
			// The reload is skipped only when textures is non-null too, so passing null textures
			// forces a fresh load of the same file.
			if (TextComparer.CompareStrings(ArrayUtil.ToLower(lastMeshFile), ArrayUtil.ToLower(fileName), false) == 0 & textures != null)
			{
				return;
			}
			// The name is recorded before loading, so it is already set if any later step throws.
			lastMeshFile = fileName;
			if (materials != null)
			{
				int lastMaterial = ArrayUtil.UpperBound(materials);
				for (int index = 0; index <= lastMaterial; index++)
				{
					materials[index] = default(SlimDX.Direct3D9.Material);
				}
			}
			if (mesh != null)
			{
				mesh.Dispose();
				mesh = null;
			}
			if (textures != null)
			{
				DisposeTextures(ref textures);
			}
			// Keeps textures non-null while the load runs.
			textures = new SlimDX.Direct3D9.Texture[0];
			if (RenderContext.Device == null)
			{
				// Wraps the native pointer of the current device so SlimDX calls use the same
				// underlying Direct3D 9 device.
				RenderContext.Device = SlimDX.Direct3D9.Device.FromPointer(RenderContext.Current.GetDevice().NativePointer);
			}
			mesh = SlimDX.Direct3D9.Mesh.FromFile(RenderContext.Device, fileName, SlimDX.Direct3D9.MeshFlags.SystemMemory);
			SlimDX.Vector3 center = default(SlimDX.Vector3);
			float radius = 0f;
			// Meshes without normals are cloned with Position, Normal and Texture1 added and their
			// normals computed, so lighting has normals to work with; the original mesh is then
			// disposed.
			if ((mesh.VertexFormat & SlimDX.Direct3D9.VertexFormat.Normal) != SlimDX.Direct3D9.VertexFormat.Normal)
			{
				SlimDX.Direct3D9.Mesh withNormals = mesh.Clone(RenderContext.Device, SlimDX.Direct3D9.MeshFlags.SystemMemory, mesh.VertexFormat | SlimDX.Direct3D9.VertexFormat.Position | SlimDX.Direct3D9.VertexFormat.Normal | SlimDX.Direct3D9.VertexFormat.Texture1);
				withNormals.ComputeNormals();
				mesh.Dispose();
				mesh = withNormals;
			}
			// Adjacency with a 0.001 epsilon feeds OptimizeInPlace, which sorts faces by attribute
			// so each material's faces are grouped.
			mesh.GenerateAdjacency(0.001f);
			mesh.OptimizeInPlace(SlimDX.Direct3D9.MeshOptimizeFlags.AttributeSort);
			ComputeBoundingSphere(mesh, ref center, ref radius);
			SlimDX.Direct3D9.VertexBuffer vertexBuffer = mesh.VertexBuffer;
			try
			{
				// Each vertex becomes (position - center) * size / radius. For example, with
				// center (1,2,2), radius 3 and size 1.5, a vertex at (3,2,2) moves to (1,0,0).
				MeshVertexTypes.Vertex[] vertices = vertexBuffer.Lock(0, MeshVertexTypes.Vertex.Size * mesh.VertexCount, SlimDX.Direct3D9.LockFlags.None).ReadRange<MeshVertexTypes.Vertex>(mesh.VertexCount);
				for (int index = 0; index < vertices.Length; index++)
				{
					vertices[index].Position((vertices[index].Position() - center) * (size / radius));
				}
				vertexBuffer.Unlock();
				// The buffer is locked a second time to write the modified array back.
				vertexBuffer.Lock(0, MeshVertexTypes.Vertex.Size * mesh.VertexCount, SlimDX.Direct3D9.LockFlags.None).WriteRange<MeshVertexTypes.Vertex>(vertices);
				vertexBuffer.Unlock();
			}
			finally
			{
				if (vertexBuffer != null)
				{
					vertexBuffer.Dispose();
				}
			}
			SlimDX.Direct3D9.ExtendedMaterial[] extended = mesh.GetMaterials();
			textures = new SlimDX.Direct3D9.Texture[extended.Length];
			materials = new SlimDX.Direct3D9.Material[extended.Length];
			TextureKinds = new SceneLoader.TextureKind[extended.Length];
			for (int index = 0; index < extended.Length; index++)
			{
				string textureName = extended[index].TextureFileName;
				// Entries with a null or empty texture name keep a null texture and the default
				// TextureKind, which is Bezel as the first member.
				if (textureName != null && TextComparer.CompareStrings(textureName, "", false) != 0)
				{
					// Texture names are resolved against the mesh file's parent directory.
					string texturePath = Path.Combine(MediaLocator.GetParentDirectory(fileName), textureName);
					SpriteImage image = new SpriteImage(texturePath, RenderContext.Current);
					textures[index] = SlimDX.Direct3D9.Texture.FromPointer(image.RenderTexture.NativePointer);
					image.ReleaseResources(true);
					// The substring checks are case-sensitive, and "bezel" is tested before
					// "sshot" and "snap".
					if (textureName.Contains("bezel"))
					{
						TextureKinds[index] = SceneLoader.TextureKind.Bezel;
					}
					else if (textureName.Contains("sshot") || textureName.Contains("snap"))
					{
						TextureKinds[index] = SceneLoader.TextureKind.Snapshot;
					}
					else
					{
						TextureKinds[index] = SceneLoader.TextureKind.Other;
					}
				}
				materials[index] = extended[index].MaterialD3D;
				// Ambient is copied from Diffuse so that ambient light tints faces in their
				// diffuse colour.
				materials[index].Ambient = materials[index].Diffuse;
			}
		}
		catch (Exception)
		{
			throw;
		}
	}

	/// <summary>
	/// Finds the axis-aligned bounding box of the vertex positions, read as one Vector3 per vertex
	/// at BytesPerVertex stride. It returns the box centre and half its diagonal. For min (0,0,0)
	/// and max (2,4,4) that gives centre (1,2,2) and radius √(1+4+4) = 3, a sphere holding every
	/// vertex.
	/// </summary>
	private static void ComputeBoundingSphere(SlimDX.Direct3D9.Mesh mesh, ref SlimDX.Vector3 center, ref float radius)
	{
		SlimDX.DataStream stream = mesh.VertexBuffer.Lock(0, 0, SlimDX.Direct3D9.LockFlags.ReadOnly);
		SlimDX.Vector3[] positions = SlimDX.Direct3D9.D3DX.GetVectors(stream, mesh.VertexCount, mesh.BytesPerVertex);
		SlimDX.Vector3 min = new SlimDX.Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		SlimDX.Vector3 max = new SlimDX.Vector3(float.MinValue, float.MinValue, float.MinValue);
		int lastPosition = ArrayUtil.UpperBound(positions);
		for (int index = 0; index <= lastPosition; index++)
		{
			SlimDX.Vector3 position = positions[index];
			if (position.X < min.X)
			{
				min.X = position.X;
			}
			if (position.Y < min.Y)
			{
				min.Y = position.Y;
			}
			if (position.Z < min.Z)
			{
				min.Z = position.Z;
			}
			if (position.X > max.X)
			{
				max.X = position.X;
			}
			if (position.Y > max.Y)
			{
				max.Y = position.Y;
			}
			if (position.Z > max.Z)
			{
				max.Z = position.Z;
			}
		}
		mesh.VertexBuffer.Unlock();
		stream.Dispose();
		center = new SlimDX.Vector3((max.X - min.X) / 2f + min.X, (max.Y - min.Y) / 2f + min.Y, (max.Z - min.Z) / 2f + min.Z);
		double dx = Convert.ToDouble(max.X - center.X);
		double dy = Convert.ToDouble(max.Y - center.Y);
		double dz = Convert.ToDouble(max.Z - center.Z);
		radius = Convert.ToSingle(Math.Pow(Math.Pow(dx, 2d) + Math.Pow(dy, 2d) + Math.Pow(dz, 2d), 0.5));
	}

	/// <summary>
	/// Disposes each non-null texture, ignores failures from Dispose and sets the caller's array
	/// reference to null.
	/// </summary>
	public static void DisposeTextures(ref SlimDX.Direct3D9.Texture[] textures)
	{
		if (textures == null)
		{
			return;
		}
		foreach (SlimDX.Direct3D9.Texture texture in textures)
		{
			if (texture != null)
			{
				try
				{
					texture.Dispose();
				}
				catch (Exception)
				{
				}
			}
		}
		textures = null;
	}

	/// <summary>
	/// Type-ahead search over item titles. A keystroke within 1900 ms of the last one is appended,
	/// so keys at 5000 and 6500 ms build one string, while a gap of 2000 ms starts over. Input is
	/// ignored once the buffer is over 10 characters. The first title from index 1 on that starts
	/// with the text, or with the literal prefix "[\] " followed by the text, becomes the
	/// selection.
	/// </summary>
	public static void JumpToMatch(string text)
	{
		if (TextComparer.CompareStrings(text, "", false) == 0)
		{
			return;
		}
		int now = AppState.Clock.GetMilliseconds();
		if (lastTypedTicks == 0 | now - lastTypedTicks > 1900)
		{
			typedText = text;
		}
		else
		{
			if (ArrayUtil.Length(typedText) > 10)
			{
				// Returning here also leaves lastTypedTicks unchanged, so the buffer resets 1900
				// ms after the last accepted key.
				return;
			}
			typedText += text;
		}
		typedText = ArrayUtil.ToLower(typedText);
		ShowMessage(ArrayUtil.ToUpper(typedText));
		int lastItem = ArrayUtil.UpperBound(ItemFlagTable.Items);
		for (int index = 1; index <= lastItem; index++)
		{
			if (TextComparer.CompareStrings(ItemFlagTable.Items[index].Title, "", false) == 0)
			{
				continue;
			}
			string title = ArrayUtil.ToLower(ItemFlagTable.Items[index].Title);
			// InStr returns a 1-based position, so a result of 1 means the title starts with the
			// typed text.
			if (ArrayUtil.InStr(title, ArrayUtil.ToLower(typedText)) != 1 && ArrayUtil.InStr(title, "[\\] " + ArrayUtil.ToLower(typedText)) != 1)
			{
				continue;
			}
			AppState.Spacing = index;
			AppState.Stride = index;
			// The list selection moves only when both flags are set and the matched index is
			// within Selection.Flags and flagged.
			if (AppState.IsLockOnSleep & AppState.IsChargingDetected && ArrayUtil.UpperBound(ListMode.Selection.Flags) >= AppState.Stride && ListMode.Selection.Flags[AppState.Stride])
			{
				ListMode.Selection.Current = AppState.Stride;
			}
			// Without animation or a session, the match is recorded and the loop ends without a
			// refresh.
			if (!(AppState.IsAnimated & AppState.Session != null))
			{
				break;
			}
			if (AppState.Spacing > AppState.Session.GetColumnCount() * AppState.Session.GetRowCount() && AppState.Stride != AppState.Round && !(Convert.ToInt32((double)(AppState.Spacing - 1) / (double)AppState.Session.GetColumnCount()) == (double)(AppState.Spacing - 1) / (double)AppState.Session.GetColumnCount()) & Convert.ToInt32(AppState.Spacing - 1d / AppState.Session.GetColumnCount()) > 0)
			{
				// Steps Spacing back to the first item of its row, where Spacing - 1 is a multiple
				// of the column count. With 4 columns, 11 becomes 10 and then 9, since (9 - 1) / 4
				// = 2.
				while (!(Convert.ToInt32((double)(AppState.Spacing - 1) / (double)AppState.Session.GetColumnCount()) == (double)(AppState.Spacing - 1) / (double)AppState.Session.GetColumnCount()) & AppState.Spacing != 1)
				{
					AppState.Spacing--;
				}
			}
			KeyInjector.ReleaseKeys(true);
			// Resets the index, search text, view and scrolling so the refreshed session shows the
			// matched item from a clean state.
			AppState.Index = -20;
			AppState.SearchText = "";
			ListMode.CurrentView = ListMode.DefaultView;
			AppState.Session.IsScrolling = false;
			AppState.Session.Refresh();
			break;
		}
		// The time is updated whether or not a title matched.
		lastTypedTicks = AppState.Clock.GetMilliseconds();
	}

	private static void ShowMessage(string text)
	{
		ShowMessage(text, true);
	}

	/// <summary>
	/// Advances the caption animation one step per call. New non-empty text, or any text while
	/// idle, restarts the fade-in. Alpha starts at 50 if a different caption was still fading in,
	/// otherwise at 0. Repeating the same text continues the current fade.
	/// </summary>
	private static void ShowMessage(string text, bool draw)
	{
		try
		{
			// Returns before any state changes, so the animation pauses while the window is
			// maximized, full screen or showing a tooltip.
			if (AppState.IsMaximized | AppState.IsFullScreen | AppState.IsTooltipShown)
			{
				return;
			}
			if (TextComparer.CompareStrings(text, "", false) != 0 & (TextComparer.CompareStrings(text, messageText, false) != 0 | messageState == 0))
			{
				if (TextComparer.CompareStrings(messageText, "", false) != 0 & TextComparer.CompareStrings(text, messageText, false) != 0 & messageState == 1)
				{
					messageAlpha = 50;
				}
				else
				{
					messageAlpha = 0;
				}
				messageState = 1;
				messageText = text;
				messageOffset = AppState.DefaultHeight - 100;
			}
			else if (messageState == 0)
			{
				return;
			}
			if (messageState == 1)
			{
				// Alpha rises by 2 per call and is held at 170, which takes about 85 calls from 0.
				// The call that reaches the cap switches to fading out.
				if (messageAlpha + 2 > 170)
				{
					messageAlpha = 170;
					messageState = 2;
				}
				else
				{
					messageAlpha = (byte)(messageAlpha + 2);
				}
			}
			else if (messageAlpha - 2 < 0)
			{
				messageAlpha = 0;
				messageState = 0;
			}
			else
			{
				messageAlpha = (byte)(messageAlpha - 2);
			}
			// The offset drops by DefaultHeight/130 rounded each call, so 10 per call at a height
			// of 1300. It drops one extra when DefaultHeight/320 rounds below 1, which is under
			// 160.
			messageOffset = messageOffset - Convert.ToInt32(AppState.DefaultHeight / 130d);
			if (Convert.ToInt32(AppState.DefaultHeight / 320d) < 1)
			{
				messageOffset = messageOffset - 1;
			}
			// The state advances even when nothing can be drawn, so callers can pass draw false to
			// keep the timing.
			if (!draw || RenderContext.Current == null || Score == null || MessageFont == null)
			{
				return;
			}
			if (!LauncherUtils.IsLegacyCheckDisabled())
			{
				Rectangle target = new Rectangle(-80, AppState.DefaultWidth - Convert.ToInt32(AppState.DefaultWidth / 10d * 1.02) - 7, AppState.DefaultHeight + 160, Convert.ToInt32(AppState.DefaultWidth / 5d));
				// The background alpha is messageAlpha + 25, at most 195, so the byte cast cannot
				// wrap.
				Score.DrawSource(target, new Rectangle(0, 0, Score.RenderOptions.GetWidth(), Score.RenderOptions.GetHeight()), (byte)(messageAlpha + 25));
				MessageFont.DrawText(messageText, 7f, (float)(AppState.DefaultWidth - Convert.ToInt32(AppState.DefaultWidth / 10d) - 7), Color.FromArgb((int)AppState.Quality, 255, 255, 255));
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Classes each mesh texture by substrings of its file name; LoadMesh fills TextureKinds with
	/// these values.
	/// </summary>
	public enum TextureKind
	{
		Bezel,
		Snapshot,
		Other
	}
}
