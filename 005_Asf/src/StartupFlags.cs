/// <summary>
/// Startup switches: defaults on, forced refresh off, and a last-message string that starts empty.
/// </summary>
internal sealed class StartupFlags
{
    public static bool UseDefaults = true;

    public static bool ForceRefresh = false;

    public static string LastMessage = "";
}
