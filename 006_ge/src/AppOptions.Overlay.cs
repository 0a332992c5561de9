/// <summary>
/// AppOptions as the main form holds it (ayz): the in-game overlay that pad input
/// opens over a running game. The overlay window is a device-side part that this build has not got: a
/// plain stand-in, so hiding (b), closing (a) and the per-pass update (h) have nothing to act on.
/// </summary>
internal sealed partial class AppOptions
{
    public void a(bool show)
    {
    }

    public void b(bool hide)
    {
    }

    public void h()
    {
    }
}
