// Members of the state holders that use classes of the other front-end branches (the INI
// class, the keyboard hook, Launcher).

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

// EmulatorConfig's login status and online queue are Launcher's (Mode; QueueClear, QueueMessage,
// QueueHighScore: the same calls under the names the MainForm files use).
internal static partial class EmulatorConfig
{
	public static int LoginStatus { get => Launcher.Mode; set => Launcher.Mode = value; }

	public static void a() => Launcher.QueueClear();

	public static void a(string message) => Launcher.QueueMessage(message);

	public static void a(string message, string romName, string title, int listType, bool isPlayed) => Launcher.QueueHighScore(message, romName, title, listType, isPlayed);
}
