/*
 * Loads a mesh file through SlimDX Direct3D9, moves and scales its vertices around the origin, and
 * builds matching texture, material and TextureKind arrays for it. It also holds GDI+ helpers that
 * copy bitmaps through a color key, and a type-to-search handler that fades a banner showing the
 * typed text. LoadMeshFromFile calls ComputeBounds and ReleaseTextures and hands its results back
 * through ref parameters; lastMeshPath lets a repeat call for the same path return at once.
 * SelectByName sets the selection and feeds ShowBanner, which moves the banner's fade state one
 * step per call and draws it when the overlay objects are present. Nearly all state sits in public
 * static fields shared with the rest of the program.
 */
using SlimDX;
using SlimDX.Direct3D9;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Device = SlimDX.Direct3D9.Device;
using Rectangle = System.Drawing.Rectangle;
using Color = System.Drawing.Color;
using Material = SlimDX.Direct3D9.Material;

public sealed class MeshTextureLoader
{
    /// <summary>
    /// One entry per material of the last mesh loaded by LoadMeshFromFile, at the same index as its
    /// texture and material; it is rebuilt on each load that gets past the early returns.
    /// </summary>
    public static TextureKind[] TextureKinds;

    public static ey PrimaryLayout;

    public static ey SecondaryLayout;
    public static bool MeshReady = false;
    public static bool TexturesReady = false;
    /// <summary>
    /// Path of the last load attempt. It is stored before the mesh is read, and LoadMeshFromFile
    /// compares against it to skip reloads.
    /// </summary>
    private static string lastMeshPath;
    /// <summary>
    /// Value of AppState2.m.by() at the last accepted keystroke in SelectByName; 0 means no
    /// keystroke yet, which always starts a new search.
    /// </summary>
    private static int lastKeyTick;
    /// <summary>
    /// Text gathered from keystrokes that arrive close together; SelectByName restarts or extends
    /// it.
    /// </summary>
    private static string typedSearch;
    /// <summary>
    /// Banner fade state used by UpdateBanner: 0 hidden, 1 fading in, 2 fading out.
    /// </summary>
    private static int bannerState;
    /// <summary>
    /// Banner opacity, moved by 2 per UpdateBanner call and held between 0 and 170.
    /// </summary>
    private static byte bannerAlpha;
    private static string bannerText;
    private static int bannerPosition;
    public static fb overlayRenderer = null!;
    public static object SyncRoot = new object();
    public static object LoadLock = new object();
    public static bool IsLoaded = false;
    public static fd SpriteLayer01 = null!;
    public static Mesh CurrentMesh = null;
    public static Material[] CurrentMaterials = null;
    public static Texture[] CurrentTextures = null;
    public static SharpDX.Direct3D9.Surface PrimarySurface = null!;
    public static SharpDX.Direct3D9.Surface SecondarySurface = null!;
    public static fd SpriteLayer02 = null!;
    public static fd SpriteLayer03 = null!;
    public static fd SpriteLayer04 = null!;
    public static fd SpriteLayer05 = null!;
    public static fd SpriteLayer06 = null!;
    public static fd SpriteLayer07 = null!;
    public static fd SpriteLayer08 = null!;
    public static fd SpriteLayer09 = null!;
    public static ez Viewport = default(ez);
    public static fd SpriteLayer10 = null!;
    public static fd SpriteLayer11 = null!;
    public static fd SpriteLayer12 = null!;
    public static fd SpriteLayer13 = null!;
    public static fd SpriteLayer14 = null!;
    public static fd SpriteLayer15 = null!;
    public static fd SpriteLayer16 = null!;
    public static fd SpriteLayer17 = null!;
    public static fd SpriteLayer18 = null!;
    public static fd SpriteLayer19 = null!;
    public static fd SpriteLayer20 = null!;
    public static fd SpriteLayer21 = null!;
    public static fd SpriteLayer22 = null!;
    public static int FrameCounter = 0;
    public static int PageIndex = 0;
    public static fd SpriteLayer23 = null!;
    public static fd SpriteLayer24 = null!;
    public static fd SpriteLayer25 = null!;
    public static fd SpriteLayer26 = null!;
    public static fd SpriteLayer27 = null!;
    public static fd[] SpriteLayers = new fd[23];
    public static fd SpriteLayer28 = null!;
    public static fd SpriteLayer29 = null!;
    public static fd SpriteLayer30 = null!;
    public static fd SpriteLayer31 = null!;
    public static fd SpriteLayer32 = null!;
    public static fd SpriteLayer33 = null!;
    public static fd SpriteLayer34 = null!;
    public static fd OverlayLayer = null!;
    public static fd SpriteLayer35 = null!;
    public static fd SpriteLayer36 = null!;
    public static fd SpriteLayer37 = null!;
    public static fd SpriteLayer38 = null!;
    public static fd SpriteLayer39 = null!;
    public static fd SpriteLayer40 = null!;
    public static fd SpriteLayer41 = null!;
    public static fd SpriteLayer42 = null!;
    public static fd SpriteLayer43 = null!;
    public static fd SpriteLayer44 = null!;
    public static fd SpriteLayer45 = null!;
    public static fd SpriteLayer46 = null!;
    public static fd SpriteLayer47 = null!;
    public static fd SpriteLayer48 = null!;
    public static fd SpriteLayer49 = null!;
    public static fd SpriteLayer50 = null!;
    public static fd SpriteLayer51 = null!;
    public static fd SpriteLayer52 = null!;
    public static fd SpriteLayer53 = null!;
    public static fd SpriteLayer54 = null!;
    public static fd SpriteLayer55 = null!;
    public static fd SpriteLayer56 = null!;
    public static fd SpriteLayer57 = null!;
    public static fd SpriteLayer58 = null!;
    public static fd SpriteLayer59 = null!;
    public static fd SpriteLayer60 = null!;
    public static fd SpriteLayer61 = null!;
    public static fd SpriteLayer62 = null!;
    public static fd SpriteLayer63 = null!;
    public static fd SpriteLayer64 = null!;
    public static fd SpriteLayer65 = null!;
    public static fd SpriteLayer66 = null!;
    public static fd SpriteLayer67 = null!;
    public static fd SpriteLayer68 = null!;
    public static fd SpriteLayer69 = null!;
    public static fd SpriteLayer70 = null!;
    public static fd SpriteLayer71 = null!;
    public static fd SpriteLayer72 = null!;
    public static fd SpriteLayer73 = null!;
    public static fd SpriteLayer74 = null!;
    public static fd SpriteLayer75 = null!;
    public static fd SpriteLayer76 = null!;
    public static fd SpriteLayer77 = null!;
    public static fd SpriteLayer78 = null!;
    public static fd SpriteLayer79 = null!;
    public static fd SpriteLayer80 = null!;
    public static fd SpriteLayer81 = null!;
    public static fd SpriteLayer82 = null!;
    public static fd SpriteLayer83 = null!;
    public static fd SpriteLayer84 = null!;
    public static fd SpriteLayer85 = null!;
    public static fd SpriteLayer86 = null!;
    public static fd SpriteLayer87 = null!;
    public static fd SpriteLayer88 = null!;
    public static fd SpriteLayer89 = null!;
    public static fd SpriteLayer90 = null!;
    public static fd SpriteLayer91 = null!;
    public static fd SpriteLayer92 = null!;
    public static fd SpriteLayer93 = null!;
    public static fd SpriteLayer94 = null!;
    public static fd SpriteLayer95 = null!;
    public static fd SpriteLayer96 = null!;
    public static fd SpriteLayer97 = null!;
    public static fd SpriteLayer98 = null!;
    public static fd SpriteLayer99 = null!;
    public static fd SpriteLayer100 = null!;
    public static fd SpriteLayer101 = null!;
    public static fd SpriteLayer102 = null!;
    public static fd SpriteLayer103 = null!;
    public static fd SpriteLayer104 = null!;
    public static fd SpriteLayer105 = null!;
    public static fd SpriteLayer106 = null!;
    public static fd SpriteLayer107 = null!;
    public static fd SpriteLayer108 = null!;
    public static fd SpriteLayer109 = null!;
    public static fd SpriteLayer110 = null!;
    public static fd SpriteLayer111 = null!;
    public static fd SpriteLayer112 = null!;
    public static fd SpriteLayer113 = null!;
    public static fd SpriteLayer114 = null!;
    public static fd SpriteLayer115 = null!;
    public static string SearchPrefix = "";
    public static fd SpriteLayer116 = null!;
    public static fd SpriteLayer117 = null!;
    public static fd SpriteLayer118 = null!;
    public static fd SpriteLayer119 = null!;
    public static fd SpriteLayer120 = null!;
    public static fd SpriteLayer121 = null!;
    public static fd SpriteLayer122 = null!;
    public static fd SpriteLayer123 = null!;
    public static fd SpriteLayer124 = null!;
    public static fd SpriteLayer125 = null!;
    public static fd SpriteLayer126 = null!;
    public static ez SavedViewport = default(ez);
    public static ew RenderStates = new ew();
    /// <summary>
    /// 16777216 bytes is 16 × 1024 × 1024, that is 16 MiB.
    /// </summary>
    public static int MaxCacheBytes = 16777216;
    public static int CacheLimitBytes = 16777216;
    public static fd SpriteLayer127 = null;
    public static fd SpriteLayer128 = null;
    public static fd SpriteLayer129 = null;
    public static ey CurrentLayout = default(ey);
    /// <summary>
    /// Color-key attributes made on first use and then reused by the single-argument
    /// CopyWithColorKey and by CopyOrDropWithColorKey; the overload with keepSource builds its own
    /// each call.
    /// </summary>
    private static ImageAttributes colorKeyAttributes = null;

    /// <summary>
    /// Calls y() on the caller's overlay and then clears the caller's reference. If y() throws, the
    /// reference is still cleared and the error is dropped, so the caller never keeps an overlay
    /// that failed part way.
    /// </summary>
    public static void ReleaseOverlay(ref fd overlay)
    {
        if ((object) overlay != null)
        {
            try
            {
                overlay.y();
                overlay = null!;
            }
            catch (Exception ex)
            {
                try
                {
                    overlay = null!;
                }
                catch (Exception ex2)
                {
                }
            }
        }
    }

    /// <summary>
    /// Copies a bitmap through the shared color key unless AppState2.ld is set or the top-left
    /// pixel already has alpha 0; in both of those cases the same bitmap comes back untouched. On
    /// the copy path the source goes to ImageTools.a and only the new bitmap is returned, so
    /// callers must use the return value and not the argument.
    /// </summary>
    public static Bitmap CopyWithColorKey(Bitmap source)
    {
        Bitmap result;
        if (AppState2.ld)
        {
            result = source;
        }
        else
        {
            bool flag = false;
            Graphics graphics;
            // GetPixel can throw, for example on a zero-size bitmap; the error is dropped and flag
            // stays false, so such a bitmap takes the copy path.
            try
            {
                if (source.GetPixel(0, 0).A == 0)
                {
                    flag = true;
                }
            }
            catch (Exception ex)
            {
            }

            if (flag)
            {
                result = source;
            }
            else
            {
                // The target is a new bitmap of the same size, so the draw below is a one-to-one
                // pixel copy with the color key applied.
                Bitmap bitmap = new Bitmap(source.Width, source.Height);
                graphics = Graphics.FromImage(bitmap);
                graphics.CompositingQuality = CompositingQuality.HighSpeed;
                graphics.SmoothingMode = SmoothingMode.HighSpeed;
                // Built only once; both ends of the key range are Color.FromArgb(0), so the range
                // holds that single color.
                if (colorKeyAttributes == null!)
                {
                    colorKeyAttributes = new ImageAttributes();
                    colorKeyAttributes.SetColorKey(Color.FromArgb(0), Color.FromArgb(0));
                }

                graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height,
                    GraphicsUnit.Pixel, colorKeyAttributes);
                ImageTools.a(ref source);
                ImageTools.a(ref graphics);
                result = bitmap;
            }
        }

        return result;
    }

    /// <summary>
    /// Same test and copy as CopyWithColorKey, except that a bitmap whose top-left pixel already
    /// has alpha 0 is passed to ImageTools.a and null comes back. Callers must expect null whenever
    /// that pixel is fully transparent and AppState2.ld is not set.
    /// </summary>
    public static Bitmap CopyOrDropWithColorKey(Bitmap source)
    {
        Bitmap bitmap;
        if (AppState2.ld)
        {
            bitmap = source;
        }
        else
        {
            bool flag = false;
            Graphics graphics;
            try
            {
                if (source.GetPixel(0, 0).A == 0)
                {
                    flag = true;
                }
            }
            catch (Exception ex)
            {
            }

            if (flag)
            {
                ImageTools.a(ref source);
                bitmap = null;
            }
            else
            {
                Bitmap bitmap2 = new Bitmap(source.Width, source.Height);
                graphics = Graphics.FromImage(bitmap2);
                graphics.CompositingQuality = CompositingQuality.HighSpeed;
                graphics.SmoothingMode = SmoothingMode.HighSpeed;
                if (colorKeyAttributes == null!)
                {
                    colorKeyAttributes = new ImageAttributes();
                    colorKeyAttributes.SetColorKey(Color.FromArgb(0), Color.FromArgb(0));
                }

                graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height,
                    GraphicsUnit.Pixel, colorKeyAttributes);
                ImageTools.a(ref source);
                ImageTools.a(ref graphics);
                bitmap = bitmap2;
            }
        }

        return bitmap;
    }

    /// <summary>
    /// Gives -1 when AppState2.ld is set, 0 when the top-left pixel has alpha 0, and 1 otherwise,
    /// including when GetPixel throws. Apart from the -1 case, the bitmap is always passed to
    /// ImageTools.a, so the caller should not use it afterwards.
    /// </summary>
    public static int ProbeBitmapAlpha(Bitmap source)
    {
        int result;
        if (AppState2.ld)
        {
            result = -1;
        }
        else
        {
            bool flag = false;
            try
            {
                if (source.GetPixel(0, 0).A == 0)
                {
                    flag = true;
                }
            }
            catch (Exception ex)
            {
            }

            if (flag)
            {
                ImageTools.a(ref source);
                result = 0;
            }
            else
            {
                ImageTools.a(ref source);
                result = 1;
            }
        }

        return result;
    }

    /// <summary>
    /// Color-key copy that runs whatever AppState2.ld says. With keepSource false it behaves like
    /// the single-argument version; with keepSource true the source is kept and a copy is always
    /// returned: a plain Bitmap copy when the top-left pixel is transparent, otherwise the keyed
    /// copy.
    /// </summary>
    public static Bitmap CopyWithColorKey(Bitmap source, bool keepSource = false)
    {
        Bitmap bitmap;
        bool flag = false;
        Graphics graphics;
        ImageAttributes imageAttributes;
        try
        {
            if (source.GetPixel(0, 0).A == 0)
            {
                flag = true;
            }
        }
        catch (Exception ex)
        {
        }

        if (flag)
        {
            if (keepSource)
            {
                Bitmap bitmap2 = new Bitmap((Image) source);
                if (!keepSource)
                {
                    ImageTools.a(ref source);
                }

                bitmap = bitmap2;
            }
            else
            {
                bitmap = source;
            }
        }
        else
        {
            Bitmap bitmap3 = new Bitmap(source.Width, source.Height);
            graphics = Graphics.FromImage(bitmap3);
            graphics.CompositingQuality = CompositingQuality.HighSpeed;
            graphics.SmoothingMode = SmoothingMode.HighSpeed;
            // Made fresh on each call rather than taken from colorKeyAttributes, with the same key
            // range.
            imageAttributes = new ImageAttributes();
            imageAttributes.SetColorKey(Color.FromArgb(0), Color.FromArgb(0));
            graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel,
                imageAttributes);
            if (!keepSource)
            {
                ImageTools.a(ref source);
            }

            ImageTools.a(ref graphics);
            bitmap = bitmap3;
        }

        return bitmap;
    }

    /// <summary>
    /// Loads the mesh at path, centres it on the origin and scales it so every vertex lies within
    /// scale of the origin, then fills textures, materials and TextureKinds with one entry per
    /// material. It returns at once without changing anything when FileCache.cgj is false or
    /// throws, when the extension test matches, or when path equals lastMeshPath and textures is
    /// not null. After those checks the old mesh, textures and material values are dropped before
    /// loading, so a failure later on leaves the caller without its old data.
    /// </summary>
    public static void LoadMeshFromFile(ref Mesh mesh, ref Texture[] textures, ref Material[] materials, string path, float scale)
    {
        ExtendedMaterial[] array;
        Vector3 vector;
        float num = 0f;
        try
        {
            cu.a[] array3;
            try
            {
                if (!FileCache.cgj(path))
                {
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }

            // The extension goes through StringHelper.aj, then StringHelper.ar with "." and "",
            // and is tested against ".x"; a result of 0 ends the call.
            if (TextCompare.a(StringHelper.ar(StringHelper.aj(Path.GetExtension(path)), ".", ""), ".x", false) == 0)
            {
                return;
            }

            // The & does not short-circuit, so both sides are evaluated; a reload is skipped only
            // when the paths test equal and the caller already holds a textures array.
            if (TextCompare.a(StringHelper.aj(lastMeshPath), StringHelper.aj(path), false) == 0 & textures != null)
            {
                return;
            }

            lastMeshPath = path;
            int num2;
            int num3;
            // Each existing material slot is reset to default, going from 0 to the value
            // StringHelper.bj returns for the array.
            if (materials != null!)
            {
                num2 = StringHelper.bj(materials);
                num3 = 0;
                while (num3 <= num2)
                {
                    materials[num3] = default(Material);
                    num3++;
                }
            }

            if (mesh != null!)
            {
                mesh.Dispose();
                mesh = null!;
            }

            if (textures != null!)
            {
                ReleaseTextures(ref textures);
            }

            // Set to an empty array rather than null, so from here on the textures != null half of
            // the same-path test holds even if the rest of the load fails.
            textures = new Texture[0];
            array = null!;
            // The Direct3D9 device is created once from the native pointer of global::bm.c.ad()
            // and reused by later loads.
            if (global::bm.e == null!)
            {
                global::bm.e = Device.FromPointer(global::bm.c.ad().NativePointer);
            }

            mesh = Mesh.FromFile(global::bm.e, path, MeshFlags.SystemMemory);

            vector = default(Vector3);
            // Meshes without normals are cloned with position, normal and one texture coordinate
            // set added, and normals are computed on the clone; the original is disposed and
            // replaced so lighting has normals to work with.
            if ((mesh.VertexFormat & VertexFormat.Normal) != VertexFormat.Normal)
            {
                Mesh cloned = mesh.Clone(global::bm.e, MeshFlags.SystemMemory,
                    mesh.VertexFormat | VertexFormat.PositionNormal | VertexFormat.Texture1);
                cloned.ComputeNormals();
                mesh.Dispose();
                mesh = cloned;
            }

            // Adjacency is built with an epsilon of 0.001 before the vertex-cache optimisation
            // reorders faces and vertices.
            mesh.GenerateAdjacency(0.001f);
            mesh.OptimizeInPlace(MeshOptimizeFlags.VertexCache);
            // Must run after optimisation so the bounds match the final vertex buffer.
            ComputeBounds(mesh, ref vector, ref num);
            using (VertexBuffer vertexBuffer = mesh.VertexBuffer)
            {
                // ReadRange copies the vertices into a managed array of cu.a, so the edits below
                // change only that copy; the buffer is unlocked and locked again to write the
                // array back with WriteRange.
                array3 = vertexBuffer.Lock(0, cu.a.j * mesh.VertexCount, LockFlags.None)
                    .ReadRange<cu.a>(mesh.VertexCount);
                var upperBound = array3.Length - 1;
                var num4 = 0;
                while (num4 <= upperBound)
                {
                    // Each position moves by minus the centre and is multiplied by scale / radius.
                    // Example: centre (1,0,0), radius 2, scale 1 turns (3,0,0) into (2,0,0) × 0.5
                    // = (1,0,0). Because the radius reaches the bounding box corner, no vertex
                    // ends up farther than scale from the origin.
                    array3[num4].bre((array3[num4].bre() - vector) * (scale / num));
                    num4++;
                }

                vertexBuffer.Unlock();
                vertexBuffer.Lock(0, cu.a.j * mesh.VertexCount, LockFlags.None).WriteRange<cu.a>(array3);
                vertexBuffer.Unlock();
            }

            array = mesh.GetMaterials();
            // textures, materials and TextureKinds each get exactly one slot per material, so a
            // slot index points to the same material in all three.
            textures = new Texture[array.Length - 1 + 1];
            materials = new Material[array.Length - 1 + 1];
            TextureKinds = new TextureKind[array.Length - 1 + 1];
            var upperBound2 = array.Length - 1;
            var num5 = 0;
            while (num5 <= upperBound2)
            {
                // Materials with a null TextureFileName, or whose name fails the TextCompare.a
                // test against "", keep a null texture and the default TextureKind, which is Bezel
                // because it is the first enum member.
                if (array[num5].TextureFileName != null &&
                    TextCompare.a(array[num5].TextureFileName, "", false) != 0)
                {
                    // Texture names are taken as relative to the folder that
                    // ArtworkResolver.GetDirectoryOrEmpty returns for the mesh path.
                    string text = Path.Combine(ArtworkResolver.GetDirectoryOrEmpty(path), array[num5].TextureFileName);
                    fd fvh = new fd(text, global::bm.c);
                    // The Texture wraps the native pointer from fvh.cbo, and fvh.z(true) is only
                    // called after that.
                    textures[num5] = Texture.FromPointer(fvh.cbo.NativePointer);
                    fvh.z(true);
                    // The checks are case-sensitive and run in order, so a name holding both
                    // "bezel" and "snap" counts as Bezel; "sshot" and "snap" both give Screenshot.
                    if (array[num5].TextureFileName.Contains("bezel"))
                    {
                        TextureKinds[num5] = TextureKind.Bezel;
                    }
                    else if (array[num5].TextureFileName.Contains("sshot"))
                    {
                        TextureKinds[num5] = TextureKind.Screenshot;
                    }
                    else if (array[num5].TextureFileName.Contains("snap"))
                    {
                        TextureKinds[num5] = TextureKind.Screenshot;
                    }
                    else
                    {
                        TextureKinds[num5] = TextureKind.Other;
                    }
                }

                materials[num5] = array[num5].MaterialD3D;
                // Ambient is copied from Diffuse, so ambient light tints each material with its
                // diffuse color.
                materials[num5].Ambient = materials[num5].Diffuse;
                num5++;
            }
        }
        catch (Exception)
        {
            // Rethrows unchanged; by then the caller's mesh and textures may already be cleared or
            // half built, and lastMeshPath already holds the new path.
            throw;
        }
    }

    /// <summary>
    /// Finds the axis-aligned bounding box of all vertex positions and returns its midpoint as
    /// center. The radius is the distance from that midpoint to the maximum corner, that is half
    /// the box diagonal. Example: min (0,0,0) and max (2,2,2) give centre (1,1,1) and radius √3 ≈
    /// 1.732.
    /// </summary>
    private static void ComputeBounds(Mesh mesh, ref Vector3 center, ref float radius)
    {
        // A size of 0 locks the whole buffer; GetVectors reads one position per vertex, stepping
        // BytesPerVertex bytes each time.
        DataStream dataStream = mesh.VertexBuffer.Lock(0, 0, LockFlags.ReadOnly);
        Vector3[] vectors = D3DX.GetVectors(dataStream, mesh.VertexCount, mesh.BytesPerVertex);
        // The minimum starts at float.MaxValue and the maximum at float.MinValue, so the first
        // vertex sets both.
        Vector3 vector = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 vector2 = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        var upperBound = StringHelper.bj(vectors);
        var num = 0;
        while (num <= upperBound)
        {
            Vector3 vector3 = vectors[num];
            if (vector3.X < vector.X)
            {
                vector.X = vector3.X;
            }

            if (vector3.Y < vector.Y)
            {
                vector.Y = vector3.Y;
            }

            if (vector3.Z < vector.Z)
            {
                vector.Z = vector3.Z;
            }

            if (vector3.X > vector2.X)
            {
                vector2.X = vector3.X;
            }

            if (vector3.Y > vector2.Y)
            {
                vector2.Y = vector3.Y;
            }

            if (vector3.Z > vector2.Z)
            {
                vector2.Z = vector3.Z;
            }

            num++;
        }

        mesh.VertexBuffer.Unlock();
        dataStream.Dispose();
        Vector3 vector4 = new Vector3(vector2.X, vector2.Y, vector2.Z);
        center = new Vector3((vector2.X - vector.X) / 2f + vector.X, (vector2.Y - vector.Y) / 2f + vector.Y,
            (vector2.Z - vector.Z) / 2f + vector.Z);
        radius = Convert.ToSingle(Math.Pow(Math.Pow(Convert.ToDouble(vector4.X - center.X), 2.0) +
                                           Math.Pow(Convert.ToDouble(vector4.Y - center.Y), 2.0) +
                                           Math.Pow(Convert.ToDouble(vector4.Z - center.Z), 2.0), 0.5));
    }

    /// <summary>
    /// Disposes each non-null texture and drops any error Dispose raises, then sets the caller's
    /// array variable to null. A null array is left as it is.
    /// </summary>
    public static void ReleaseTextures(ref Texture[] textures)
    {
        if (textures != null!)
        {
            Texture[] array = textures;
            for (int i = 0; i < array.Length; i = checked(i + 1))
            {
                Texture texture = array[i];
                if ((object) texture != null!)
                {
                    try
                    {
                        texture.Dispose();
                        texture = null;
                    }
                    catch (Exception ex)
                    {
                        texture = null;
                    }
                }
            }

            textures = null!;
        }
    }

    /// <summary>
    /// Type-to-search: keystrokes arriving within 1900 units of AppState2.m.by() of each other
    /// build one search string, and a longer gap starts a new one. Example: "s" at 1000 and "o" at
    /// 1500 give "so", while "n" at 4000 starts over with "n". Input that tests equal to "" does
    /// nothing and leaves the timer alone.
    /// </summary>
    public static void SelectByName(string text)
    {
        if (TextCompare.a(text, "", false) != 0)
        {
            int now = AppState2.m.by();
            if (lastKeyTick == 0 | now - lastKeyTick > 1900)
            {
                typedSearch = text;
            }
            else
            {
                // Once StringHelper.ai of the gathered text is above 10, further keystrokes in the
                // same burst are ignored and the method returns before the timer is updated.
                if (StringHelper.ai(typedSearch) > 10)
                {
                    return;
                }

                typedSearch += text;
            }

            typedSearch = StringHelper.aj(typedSearch);
            ShowBanner(StringHelper.ak(typedSearch));
            int upper = StringHelper.bj(GameList.i);
            // The scan starts at index 1, so entry 0 of GameList.i is never matched. It stops at
            // the first entry whose name StringHelper.af matches with 1, either directly or with
            // the "[\] " prefix in front of the typed text.
            for (int num = 1; num <= upper; num++)
            {
                if (TextCompare.a(GameList.i[num].e, "", false) != 0)
                {
                    if (StringHelper.af(StringHelper.aj(GameList.i[num].e), StringHelper.aj(typedSearch)) == 1 ||
                        StringHelper.af(StringHelper.aj(GameList.i[num].e),
                            "[\\] " + StringHelper.aj(typedSearch)) == 1)
                    {
                        AppState2.nj = num;
                        AppState2.ok = num;
                        // AppSettings.q.b follows the match only when AppState2.sn and sf are both
                        // true and q.m[ok] is true. The bound test comes before the index, so an
                        // ok past q.m stops at the test instead of throwing.
                        if (!(AppState2.sn & AppState2.sf) ||
                            StringHelper.bj(AppSettings.q.m) < AppState2.ok ||
                            !AppSettings.q.m[AppState2.ok])
                        {
                            break;
                        }

                        AppSettings.q.b = AppState2.ok;
                        break;
                    }
                }
            }

            // Set after each accepted keystroke whether or not an entry matched, so the 1900
            // window counts from the latest key.
            lastKeyTick = AppState2.m.by();
        }
    }

    private static void ShowBanner(string text)
    {
        UpdateBanner(text, true);
    }

    /// <summary>
    /// Moves the banner fade one step per call and draws it when draw is true. New text that is not
    /// "" starts a fade-in when it differs from bannerText or the banner is hidden; if other text
    /// was already fading in, the new fade starts at 50 instead of 0. Fade-in adds 2 until going
    /// past 170 would happen, then holds 170 and switches to fade-out, which subtracts 2 down to 0
    /// and hides the banner. From 0 that is 86 calls up and 86 more down. Every error is dropped.
    /// </summary>
    private static void UpdateBanner(string text, bool draw)
    {
        try
        {
            // While any of AppState2.fs, ft or fu is set, the banner neither changes state nor
            // draws.
            if (AppState2.fs | AppState2.ft | AppState2.fu)
            {
                return;
            }

            if (TextCompare.a(text, "", false) != 0 & (TextCompare.a(text, bannerText, false) != 0 | bannerState == 0))
            {
                if (TextCompare.a(bannerText, "", false) != 0 & TextCompare.a(text, bannerText, false) != 0 & bannerState == 1)
                {
                    bannerAlpha = 50;
                }
                else
                {
                    bannerAlpha = 0;
                }

                bannerState = 1;
                bannerText = text;
                bannerPosition = AppState2.fa - 100;
            }
            else if (bannerState == 0)
            {
                return;
            }

            if (bannerState == 1)
            {
                // The sum is an int, so the test sees 172 instead of wrapping the byte.
                if (bannerAlpha + 2 > 170)
                {
                    bannerAlpha = 170;
                    bannerState = 2;
                }
                else
                {
                    bannerAlpha = (byte) (bannerAlpha + 2);
                }
            }
            else if (bannerAlpha - 2 < 0)
            {
                bannerAlpha = 0;
                bannerState = 0;
            }
            else
            {
                bannerAlpha = (byte) (bannerAlpha - 2);
            }

            // Each call moves bannerPosition left by AppState2.fa / 130, rounded by
            // Convert.ToInt32, plus 1 more when fa / 320 rounds below 1. Example: fa 640 gives a
            // step of 5; fa 100 gives 1 + 1 = 2.
            bannerPosition = bannerPosition - Convert.ToInt32(AppState2.fa / 130.0);
            if (Convert.ToInt32(AppState2.fa / 320.0) < 1)
            {
                bannerPosition = bannerPosition - 1;
            }

            if (!draw)
            {
                return;
            }

            if (global::bm.c == null!)
            {
                return;
            }

            if (OverlayLayer == null!)
            {
                return;
            }

            if (overlayRenderer == null!)
            {
                return;
            }

            // The strip runs from x −80 with width fa + 160, so it reaches 80 past each side. For
            // ez 480 it starts at y 480 − 49 − 7 = 424 and is 96 high. Its alpha is bannerAlpha +
            // 25, at most 195, so the byte cannot wrap.
            if (!MediaHelper.b())
            {
                OverlayLayer.m(new Rectangle(-80,
                        AppState2.ez - Convert.ToInt32(AppState2.ez / 10.0 * 1.02) - 7, AppState2.fa + 160,
                        Convert.ToInt32(AppState2.ez / 5.0)),
                    new Rectangle(0, 0, OverlayLayer.cbj.a(), OverlayLayer.cbj.b()),
                    (byte) (bannerAlpha + 25));
                // Text is drawn at x 7 and y ez − ez/10 − 7 (425 for ez 480), in white with alpha
                // AppState2.jo.
                overlayRenderer.a(bannerText, 7f,
                    (float) (AppState2.ez - Convert.ToInt32(AppState2.ez / 10.0) - 7),
                    Color.FromArgb((int) AppState2.jo,
                        byte.MaxValue,
                        byte.MaxValue,
                        byte.MaxValue));
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Kind of each material texture from LoadMeshFromFile, chosen from its file name; TextureKinds
    /// holds one per material.
    /// </summary>
    public enum TextureKind
    {
        Bezel,
        Screenshot,
        Other
    }
}
