/// <summary>
/// Shared static marquee settings: display flags, caption strings, a scale factor, the marquees
/// folder path, and a thumbnail count (four) and start index (zero).
/// </summary>
internal sealed class MarqueeSettings
{
    public static bool IsLocked = false, AutoScroll = true, UseCache = false, ShowBorders = false, IsDirty = false;

    public static string CaptionText = "", Label = "", Description = "";

    public static bool ShowPreview = true;

    public static double ScaleFactor = ListMode.aa;

    public static string MarqueesPath = @"G:\MAME32\marquees";

    public static int ThumbnailCount = 4, StartIndex = 0;
}
