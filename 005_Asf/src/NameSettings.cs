/// <summary>
/// Two shared strings, a display name and a description, both empty until set.
/// </summary>
internal sealed class NameSettings
{
    public static string DisplayName = "";

    public static string Description = "";
}
