/// <summary>
/// The media items that the front end keeps open for a screen (its sound effects and the recording):
/// chw() closes one, Stop() halts it (MainForm.ActivateItem and MainForm.ReleaseResources). Nothing in this
/// build opens one yet, so the lists stay empty.
/// </summary>
internal sealed class OpenMedia
{
    public int Handle;

    public void chw() => DialogHelper.bb(ref Handle);

    public void Stop() => DialogHelper.hk(Handle);
}

internal static partial class RuntimeFlags2
{
    public static partial class AppState
    {
        public static OpenMedia[] r, ActiveEffects;
    }
}

internal static partial class AppState
{
    public static OpenMedia Recorder;
}
