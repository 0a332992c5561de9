using System;
using System.Drawing;
using SlimDX.Direct3D9;

/// <summary>
/// The textures, frames and drawing helpers of the display, shared by the screens: images loaded
/// by the theme, the background and overlay frames, the 3D preview mesh, the line painter and the
/// text renderer.
/// </summary>
public class DisplayInfo : DisplayTextures
{
    /// <summary>Kind of a preview mesh's texture subset: a bezel, b screenshot, c other (as MeshTextureLoader.TextureKind).</summary>
    public enum TextureKind
    {
        a,
        b,
        c
    }

    public static fd ab, ad, ae, af, ag, ah, ai, al, ao, ax, ay, bm, bqs, cg, cu, el, eg, ej, ep, eq, es, f, x, z;
    public static fd l, m, n, o, p, q, r, s;
    public static fd[] aq = new fd[0];
    public static ImageFrame Overlay, BackgroundTexture, OverlayTexture, MessageLayout;
    /// <summary>The texture whose height bounds the pointer fade (ao, as the frame loop reads it).</summary>
    public static ImageFrame Backdrop { get => ao as ImageFrame; set => ao = value; }
    /// <summary>The theme background that RenderBackdrop makes (ab).</summary>
    public static ImageFrame Background { get => ab as ImageFrame; set => ab = value; }
    public static ImageFrame[] BackgroundFrames = new ImageFrame[100];
    /// <summary>Size and kind of the next frame made (FrameSettings), and of the video's frame (Surface).</summary>
    public static FrameMetrics FrameSettings = new FrameMetrics(), Surface = new FrameMetrics();
    public static Painter Canvas, Device;
    public static fb bqq;
    /// <summary>The back buffer surface, kept to set it back as render target.</summary>
    public static SharpDX.Direct3D9.Surface j;
    public static Mesh g;
    public static Material[] h;
    public static Texture[] i;
    /// <summary>Kinds of the preview mesh's subsets, as MeshTextureLoader found them.</summary>
    public static TextureKind[] e =>
        Array.ConvertAll(MeshTextureLoader.TextureKinds ?? new MeshTextureLoader.TextureKind[0], kind => (TextureKind)kind);
    public static bool d;
    public static int aj, ak, eu;
    /// <summary>Sprite flags of the menu icons.</summary>
    public static int ew;
    public static Color ev = Color.White, BackgroundTint = Color.White;

    /// <summary>A letter typed on the list: selects the game whose name starts with the letters typed.</summary>
    public static void a(string letter) => MeshTextureLoader.SelectByName(letter);

    /// <summary>Releases a texture and clears the reference.</summary>
    public static void a(ref fd texture)
    {
        if (texture != null)
        {
            texture.y();
            texture = null;
        }
    }

    public static void Release(ref ImageFrame frame)
    {
        if (frame != null)
        {
            frame.y();
            frame = null;
        }
    }

    public static void ReleaseFrame(ref ImageFrame frame) => Release(ref frame);
}

/// <summary>Holds DisplayInfo.DisplayInfo, the texture that no member of DisplayInfo itself may be named.</summary>
public class DisplayTextures
{
    public static fd DisplayInfo;
}
