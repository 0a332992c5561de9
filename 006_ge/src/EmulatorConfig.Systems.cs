// The emulator systems, read from the [Emulator_N] sections of the settings into Emulators[N]. The
// readable names the menu and list files use for a system's fields (Enabled, Name ...) are the same
// storage as its short ones.

internal static partial class EmulatorConfig
{
	public static EmulatorConfig.EmulatorInfo[] Emulators;
	/// <summary>
	/// Fills Emulators[1..] from [Emulator_N] (N up to 999; 1000 and above are the built-in launchers):
	/// Enabled, StartPageName (the system's name), Logo, RomPath (folders separated by ";"),
	/// RomFilter (masks separated by ";"), ExcludedFilesWithNames, Command (the launch line with
	/// [rom], [romfile], [rompath] ...), WorkingPath, LaunchBefore, LaunchAfter, AlsoLaunch,
	/// SnapPath and VideoPath; [apppath] in paths is the front end's folder. Then MAME's and Daphne's settings.
	/// </summary>
	public static void Load()
	{
		Emulators = new EmulatorConfig.EmulatorInfo[1101];
		AppState.EmulatorCount = 0;
		IniFile ini = AppState.ConfigStore;
		for (int n = 1; n < 1000; n++)
		{
			string section = "Emulator_" + n;
			string name = ini.a(section, "StartPageName", "");
			if (name == "")
				continue;
			ref EmulatorConfig.EmulatorInfo emulator = ref Emulators[n];
			emulator.aj = name;
			emulator.af = ProcessLauncher.cgb(ini.a(section, "Enabled", "True"));
			emulator.ay = Expand(ini.a(section, "Logo", ""));
			emulator.RomPath = Expand(ini.a(section, "RomPath", ""));
			emulator.ap = ini.a(section, "RomFilter", "*.*");
			emulator.ct = ini.a(section, "ExcludedFilesWithNames", "");
			emulator.cf = ini.a(section, "Command", "");
			emulator.bk = Expand(ini.a(section, "WorkingPath", ""));
			emulator.ch = ini.a(section, "LaunchBefore", "");
			emulator.ci = ini.a(section, "LaunchAfter", "");
			emulator.bu = ini.a(section, "AlsoLaunch", "");
			emulator.aw = Expand(ini.a(section, "SnapPath", ""));
			emulator.ax = Expand(ini.a(section, "VideoPath", ""));
			emulator.CheckRomExists = emulator.RequireRomFile = true;
			AppState.EmulatorCount++;
		}
		// MAME from [MAME]: Path (its folder), Exe and RomPath. With no MAME there the executable is
		// demo.exe, the code's own demo mode: the list rebuild is skipped and a launch runs demo.exe.
		AppOptions2.o = Expand(ini.a("MAME", "Path", "[apppath]\\EMULATORS\\MAME"));
		AppOptions2.p = ini.a("MAME", "Exe", "demo.exe");
		if (!System.IO.File.Exists(AppOptions2.o + "\\" + AppOptions2.p))
			AppOptions2.p = "demo.exe";
		AppOptions2.s = Expand(ini.a("MAME", "RomPath", AppOptions2.o + "\\roms"));
		// The MAME games deleted from their lists (the confirm box appends ;rom; and saves it here).
		AppOptions2.ad = ini.a("General", "ExcludedMAMERoms", "");
		// Daphne (slot 1000) from [Daphne]: Enabled, Path (its folder, where its ready test looks), Exe and
		// Options (after the game's rom name); its games are the same section's Enabled_N, RomName_N ...
		DaphneEnabled = ProcessLauncher.cgb(ini.a("Daphne", "Enabled", "False"));
		DaphnePath = Emulators[1000].RomPath = Expand(ini.a("Daphne", "Path", ""));
		DaphneExe = ini.a("Daphne", "Exe", "");
		aj = ini.a("Daphne", "Options", "");
	}

	private static string Expand(string path) => ProcessLauncher.a(path, "[apppath]", AppState.AppPath);

	public partial struct EmulatorInfo
	{
		public bool Enabled { get => af; set => af = value; }
		public string Name { get => aj; set => aj = value; }
		public string Title { get => aj; set => aj = value; }
		public string DisplayName { get => aj; set => aj = value; }
		public string Image { get => ay; set => ay = value; }
		public string Path { get => bk; set => bk = value; }
	}
}
