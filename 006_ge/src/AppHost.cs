using System;

/// <summary>
/// The display host: the display wrapper (c, also called NotifierCore and Notifier), the Direct3D 9
/// device of the 3D preview (e, also called Device), the effect of the render pass (f) and the
/// display flags.
/// </summary>
public static partial class AppHost
{
    /// <summary>Flags of the list view drawn by the display.</summary>
    public sealed class ViewFlags
    {
        public bool aa, d, e;
        /// <summary>Horizontal shift of the title and detail text.</summary>
        public float i;
    }

    /// <summary>The online session that RunKeepAliveLoop keeps alive. No online service is part of
    /// the build, so nothing opens one.</summary>
    public sealed class KeepAliveSession
    {
        public void Ping()
        {
        }
    }

    /// <summary>A second renderer drawing instead of the display; none here.</summary>
    public static object a;
    public static DisplayDevice c;
    public static SlimDX.Direct3D9.Device e;
    public static SharpDX.Direct3D9.Effect f;
    public static IDisposable g;
    public static bool h, i, q;
    public static ViewFlags j = new ViewFlags();
    public static KeepAliveSession KeepAlive;

    public static DisplayDevice NotifierCore
    {
        get => c;
        set => c = value;
    }

    public static DisplayDevice Notifier
    {
        get => c;
        set => c = value;
    }

    public static SlimDX.Direct3D9.Device Device
    {
        get => e;
        set => e = value;
    }
}
