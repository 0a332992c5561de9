/// <summary>
/// Static slots for the launch arguments and an IniFile2 config, both null until assigned.
/// </summary>
internal sealed class LaunchContext
{
    public static string[] Arguments = null;

    public static IniFile2 AppConfig = null;
}
