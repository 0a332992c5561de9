// Members of the state holders that use classes of the other front-end branches (the INI
// class, the keyboard hook, the image drive, Launcher).

internal static partial class AppState
{
	public static IniFile bg;
	public static GlobalKeyboardHook qz;
}

internal static partial class BackupEnums
{
	public static IniFile d;
}

internal static partial class HiScoreCache
{
	public static IniFile b;
}

internal static partial class ControlProfiles
{
	public static IniFile GameDatabase;
}

internal static partial class bo
{
	public static IniFile b;
}

internal static partial class MediaOptions
{
	public static ImageDrive t;
}

// EmulatorConfig's login status and online queue are Launcher's (Mode; QueueClear, QueueMessage,
// QueueHighScore: the same calls under the names the MainForm files use).
internal static partial class EmulatorConfig
{
	public static int LoginStatus { get => Launcher.Mode; set => Launcher.Mode = value; }

	public static void a() => Launcher.QueueClear();

	public static void a(string message) => Launcher.QueueMessage(message);

	public static void a(string message, string romName, string title, int listType, bool isPlayed) => Launcher.QueueHighScore(message, romName, title, listType, isPlayed);
}

// The bezel offsets read per game (rom or parent name) when a bezel is built.
internal static partial class MediaPaths
{
	public static BezelOffsets BezelInfo = new BezelOffsets();

	public partial class BezelOffsets
	{
		public System.Collections.Generic.Dictionary<string, BezelEntry> Offsets = new System.Collections.Generic.Dictionary<string, BezelEntry>();
	}
}
