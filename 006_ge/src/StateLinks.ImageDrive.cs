// MediaOptions' mounted image drive, typed with the ImageDrive class of the helper branch; outside
// the growing build until that class is in.

internal static partial class MediaOptions
{
	public static ImageDrive t;
}
