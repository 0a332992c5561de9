/// <summary>
/// Shared static rendering state: the current and previous RenderHost, a SlimDX Direct3D9 device
/// next to SharpDX effects and a depth surface, the window handle, overlay, viewport and lifecycle
/// flags. Apart from Scene, which is created at load, object fields start null and flags start
/// false.
/// </summary>
internal sealed class RenderContext
{
    public static RenderHost Current;

    public static bool IsReady = false;

    public static SlimDX.Direct3D9.Device Device = null;

    public static SharpDX.Direct3D9.Effect DefaultEffect = null, OverlayEffect = null;

    public static bool IsInitialized = false, IsVisible = false;

    public static da Scene = new da();

    public static WeatherWidget Viewport = null;

    public static nint WindowHandle;

    public static bool IsFullscreen = false;

    public static RenderHost Previous = null;

    public static SharpDX.Direct3D9.Surface DepthSurface = null;

    public static SpriteImage Overlay = null;
    public static bool IsPaused = false, IsClosing = false;
}
