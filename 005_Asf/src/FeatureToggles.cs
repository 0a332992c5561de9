/// <summary>
/// Two process-wide flags, hidden and read-only, both off until code sets them.
/// </summary>
internal sealed class FeatureToggles
{
    public static bool IsHidden = false;

    public static bool IsReadOnly = false;
}
