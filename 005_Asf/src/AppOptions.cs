/// <summary>
/// Process-wide static state: an active flag, a file path and name, and a retry counter.
/// </summary>
internal sealed class AppOptions
{
    public static bool IsActive = false;

    public static string FilePath, FileName;

    public static int RetryCount = 0;
}
