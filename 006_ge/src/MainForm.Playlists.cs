/*
 * Fills the shared game list from stored favourites and manages the music playlist, plug-ins,
 * radio streams and remote-control input for the main form. BuildGameList filters favourite rows
 * by emulator availability, then compacts the result into GameList.Items from slot 1. The playlist
 * methods fill Playlist.Files, Playlist.Tags and Playlist.DisplayTags, and BuildStatusText reads
 * those arrays and the ContextSelection stream fields to build scrolling text. LoadPlugIns grows
 * AudioPlayer.PlugIns, and ProcessPlugInCommands later drains the commands those plug-ins queue.
 * Most steps swallow exceptions, so a failure usually leaves partial state rather than reaching
 * the caller.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Main form class
/// Handles all main application logic
/// </summary>
public partial class MainForm : Form {

	#region Private methods

	/// <summary>
	/// Builds the game list from the stored favourites of every emulator
	/// </summary>
	private void BuildGameList() {
		TryStart(true);
		SetLoadingState(false);
		// Slot numbering is 1-based throughout: index starts at 1 and advances only when a row is
		// actually stored, so kept entries stay contiguous during this first pass.
		GameList.ClearGameList();
		int index = 1;
		TryStartWorker();
		// Each row carries EmuNumber, RomFile and TimesPlayed; EmuNumber 0 is handled as MAME,
		// 1000 as Daphne, and any other value indexes EmulatorConfig.Emulators.
		DataTable table = FavoriteStore.LoadTable();
		int emulator;
		string romFile;
		GameList.GameEntry mameGame = default;
		bool include = false;

		foreach(DataRow row in table.Rows) {
			emulator = Convert.ToInt32(row["EmuNumber"]);
			romFile = row["RomFile"].ToString();
			// mameGame is reused across rows, so its RomName is reset here; otherwise a MAME row
			// that finds nothing could keep a previous row's name and pass the check below.
			mameGame.RomName = "";
			include = false;

			if(emulator == 1000) {
				if(EmulatorConfig.DaphneEnabled & !EmulatorConfig.DaphneHidden)
					include = true;
			} else if(emulator == 0) {
				// A MAME favourite is kept only when the lookup returns a non-empty RomName.
				mameGame = FindMameGame(romFile);
				if(StringCompare.Compare(mameGame.RomName, "", false) != 0)
					include = true;
			} else {
				// An emulator number that makes any of these lookups throw is swallowed here,
				// which leaves include false in the first branches, so such rows are skipped
				// rather than failing the build.
				try {
					if(EmulatorConfig.Emulators[emulator].HasRomFilter) {
						if(IsRomListed(emulator, romFile))
							include = true;
					} else if(emulator == 1002) {
						if(CheckSpecialRom(emulator, romFile))
							include = true;
					} else if(emulator == 1003 || emulator == 1004 || emulator == 1005) {
						include = true;
						// Emulator 1005 is dropped again unless the optional emulator is
						// available; 1003 and 1004 are always kept.
						if(emulator == 1005 & !IsOptionalEmulatorAvailable())
							include = false;
					} else if(EmulatorConfig.Emulators[emulator].Enabled && EmulatorConfig.Emulators[emulator].CheckRomExists) {
						// The rom must exist in the emulator's RomPath, in the alternate folder,
						// or be found by FindRomFile; the first hit is enough.
						if(Logger.FileExists(EmulatorConfig.Emulators[emulator].RomPath + "\\" + romFile) || emulator == 1002 & HasAlternateRomSource())
							include = true;
						else if(Logger.FileExists(GetAlternateRomFolder(romFile, emulator) + "\\" + romFile))
							include = true;
						else if(StringCompare.Compare(FindRomFile(romFile, emulator), "", false) != 0)
							include = true;
					}
				} catch(Exception) {
				}
			}

			if(!include)
				continue;

			if(emulator == 0) {
				// The whole MAME entry is copied in and tagged "[MAME]"; in the compaction pass
				// below this tag is replaced by the matching entry from GameList.MameGames.
				GameList.Items[index] = mameGame;
				GameList.Items[index].s = "[MAME]";
				GameList.Items[index].TimesPlayed = Convert.ToInt32(row["TimesPlayed"]);
				if(AppState.CleanMameNames)
					CleanGameName(ref GameList.Items[index].e);
				index++;
			} else if(emulator == 1000) {
				if(EmulatorConfig.DaphneEnabled && !EmulatorConfig.DaphneHidden) {
					GameList.Items[index].s = "[DAPHNE]";
					// Daphne entries take their rom name, title and options from the "daphne"
					// config section, keyed by the rom file.
					GameList.Items[index].d = ConfigReader.Read("daphne", "RomName_" + romFile, "");
					GameList.Items[index].e = ConfigReader.Read("daphne", "GameName_" + romFile, "");
					GameList.Items[index].i = ConfigReader.Read("daphne", "GameOptions_" + romFile, "");
					GameList.Items[index].p = romFile;
					GameList.Items[index].TimesPlayed = Convert.ToInt32(row["TimesPlayed"]);
					GameList.Items[index].u = emulator;
					GameList.Items[index].ac = emulator;
					if(AppState.CleanEmuNames)
						CleanGameName(ref GameList.Items[index].e);
					index++;
				}
			} else {
				GameList.Items[index].e = GetGameTitle(emulator, romFile, false);
				GameList.Items[index].s = "[EMU]";
				GameList.Items[index].p = romFile;
				// The rom name is the file name without its last extension: "pacman.zip" has its
				// last dot at position 7, so the first 6 characters "pacman" are kept; a name
				// whose only dot is at position 1 is kept whole.
				if(StringUtil.InStrRev(romFile, ".") > 1)
					GameList.Items[index].d = StringUtil.Mid(romFile, 1, StringUtil.InStrRev(romFile, ".") - 1);
				else
					GameList.Items[index].d = romFile;
				GameList.Items[index].TimesPlayed = Convert.ToInt32(row["TimesPlayed"]);
				GameList.Items[index].u = emulator;
				GameList.Items[index].ac = emulator;
				AppState.ListCount = index;
				// Name cleaning is applied only when the emulator does not use a name file, so
				// titles that come from a name file are left as they are.
				if(!EmulatorConfig.Emulators[emulator].UseNameFile || StringCompare.Compare(EmulatorConfig.Emulators[emulator].NameFile, "", false) == 0) {
					if(AppState.CleanEmuNames)
						CleanGameName(ref GameList.Items[index].e);
				}
				index++;
			}
		}

		// The table is released and the worker stopped before the placeholder check so both happen
		// even when nothing was found.
		GraphicsUtil.Release(ref table);
		StopWorker();

		//Nothing found, show a single placeholder entry
		if(StringCompare.Compare(GameList.Items[1].e, "", false) == 0) {
			// With an empty title in slot 1, the list is reset to a single entry showing the "no
			// games" text and ListCount becomes 1.
			GameList.ClearGameList();
			GameList.Items[1].e = Resources.AppSettings.NoGamesText;
			GameList.Items[1].d = "";
			AppState.ListCount = 1;
			return;
		}

		GameList.GameEntry[] mameGames = null;
		LoadMameGames(false, ref mameGames);

		// count is the next free slot in entries; the check below stops at count 200, so at most
		// 199 entries survive even when more favourites matched.
		int count = 1;
		GameList.GameEntry[] entries = new GameList.GameEntry[201];
		int last = StringUtil.UBound(GameList.Items);
		for(index = 1; index <= last; index++) {
			if(count > 199)
				break;
			if(StringCompare.Compare(GameList.Items[index].e, "", false) == 0)
				continue;

			if(StringCompare.Compare(GameList.Items[index].s, "[MAME]", false) == 0) {
				//Take the full entry from the MAME list
				int mameLast = StringUtil.UBound(GameList.MameGames);
				// The MAME list is scanned until the first entry with an empty DisplayName,
				// matching rom names case-insensitively; a MAME favourite with no match is not
				// copied and disappears from the final list.
				for(int mameIndex = 1; mameIndex <= mameLast; mameIndex++) {
					if(StringCompare.Compare(GameList.MameGames[mameIndex].DisplayName, "", false) == 0)
						break;
					if(StringCompare.Compare(StringUtil.ToLower(GameList.MameGames[mameIndex].RomName), StringUtil.ToLower(GameList.Items[index].RomName), false) == 0) {
						entries[count] = GameList.MameGames[mameIndex];
						entries[count].s = "[MAME]";
						count++;
						break;
					}
				}
			} else {
				entries[count] = GameList.Items[index];
				count++;
			}
		}

		// The list is cleared and refilled from the compacted copy, so the entries become
		// contiguous from 1. ListCount ends as the number copied.
		GameList.ClearGameList();
		// The loop runs count - 1 times, so three copied entries give ListCount 3.
		for(index = 1; index <= count - 1; index++) {
			AppState.ListCount = index;
			GameList.Items[index] = entries[index];
		}
		RuntimeFlags2.GameListReady = true;
	}

	/// <summary>
	/// Reads the lines of the current playlist file
	/// </summary>
	private void ReadPlaylistLines() {
		// Playlist.Files is used 1-based and is always kept one slot longer than the lines stored,
		// so the slot after the last line stays empty.
		int index = 1;
		Playlist.Files = (string[])ArrayHelper.CopyArray(Playlist.Files, new string[index + 1]);
		int consumed = 0;
		StreamReader reader = null;
		try {
			reader = Logger.OpenText(Playlist.Source);
			// The whole file is read once only to learn its total length; the file is then
			// reopened to read it line by line.
			int total = StringUtil.Len(reader.ReadToEnd());
			reader.Close();
			reader = Logger.OpenText(Playlist.Source);
			string line;
			// consumed adds each line's length, plus one for an empty line, and reading continues
			// while total exceeds consumed minus 3.
			while(total > consumed - 3) {
				line = reader.ReadLine();
				consumed += StringUtil.Len(line);
				if(StringCompare.Compare(line, "", false) == 0)
					consumed++;
				if(StringCompare.Compare(line, "", false) != 0) {
					Playlist.Files[index] = line;
					index++;
					Playlist.Files = (string[])ArrayHelper.CopyArray(Playlist.Files, new string[index + 1]);
				}
			}
		} catch(Exception) {
		}

		// With no line stored, the source is cleared so later code sees no active playlist.
		if(StringCompare.Compare(Playlist.Files[1], "", false) == 0)
			Playlist.Source = "";
		Playlist.CurrentIndex = 0;
		try {
			// Close sits in its own try because reader stays null when opening failed, and closing
			// it would then throw.
			reader.Close();
		} catch(Exception) {
		}
	}

	/// <summary>
	/// Builds a music playlist from the audio files of a folder
	/// </summary>
	private void BuildMusicPlaylist(bool shuffle, string folder = "") {
		string path;
		// An empty folder argument means the current Playlist.Source path is rebuilt.
		if(StringCompare.Compare(folder, "", false) == 0)
			path = Playlist.Source;
		else
			path = folder;

		// Clearing the stream fields switches BuildStatusText from stream mode back to playlist
		// mode.
		ContextSelection.StreamPrefix = "";
		ContextSelection.StreamInfo = "";
		int count = 0;
		Playlist.Files = (string[])ArrayHelper.CopyArray(Playlist.Files, new string[2]);
		try {
			// Forward slashes become the platform separator before searching; the pattern list
			// limits the result to the audio extensions shown.
			FileSystemInfo[] found = FileHelper.GetFileEntries(StringUtil.Replace(path, "/", Logger.PathSeparator), "", "*.mp1;*.mp2;*.mp3;*.ogg;*.wma;*.wav;*.sid;*.flac", true);
			foreach(FileSystemInfo item in found) {
				// Directory entries are skipped; each file is appended 1-based, growing the array
				// by one slot each time.
				if(!(item is DirectoryInfo)) {
					count++;
					Playlist.Files = (string[])ArrayHelper.CopyArray(Playlist.Files, new string[count + 1]);
					Playlist.Files[count] = item.FullName;
				}
			}

			if(count > 0) {
				// Shuffling runs only with more than two files: each slot from 1 to count - 1 is
				// swapped with a randomly chosen slot, clamped so it never falls below 1.
				if(count > 2) {
					if(shuffle) {
						string swap;
						for(int i = 1; i <= count - 1; i++) {
							int other = Convert.ToInt32(StringUtil.Rnd() * count - 2f) + 1;
							if(other < 1)
								other = 1;
							swap = Playlist.Files[i];
							Playlist.Files[i] = Playlist.Files[other];
							Playlist.Files[other] = swap;
						}
					}
				}
				// Source becomes "Emu" and the playlist timer starts only when at least one file
				// was found.
				Playlist.Source = "Emu";
				playlistTimer.Enabled = true;
				Playlist.CurrentIndex = 0;
			}

			// Tags and DisplayTags get one slot per file plus the unused slot 0, matching the
			// 1-based Files indexes.
			Playlist.Tags = new Playlist.PlaylistEntry[count + 1];
			Playlist.DisplayTags = new Playlist.PlaylistEntry[count + 1];

			//Write the playlist to disk
			StreamWriter writer = Logger.CreateText(AppState.AppPath + "\\DATA\\Playlist.txt");
			int last = StringUtil.UBound(Playlist.Files);
			for(int i = 1; i <= last; i++) {
				string file = Playlist.Files[i] ?? "";
				if(StringCompare.Compare(file, "", false) != 0)
					writer.WriteLine(file + " ");
			}
			writer.Flush();
			writer.Close();
		} catch(Exception) {
		}

		// Afterwards the arrays are either reset to minimal one-entry arrays with no source, left
		// with a cleared source when slot 1 is empty, or marked ready.
		if(StringUtil.UBound(Playlist.Files) == 0) {
			count = 1;
			Playlist.Tags = new Playlist.PlaylistEntry[count + 1];
			Playlist.Files = new string[count + 1];
			Playlist.DisplayTags = new Playlist.PlaylistEntry[count + 1];
			Playlist.Source = "";
		} else if(StringCompare.Compare(Playlist.Files[1], "", false) == 0) {
			Playlist.Source = "";
		} else {
			AppState.PlaylistReady = true;
		}
		Playlist.CurrentIndex = 0;
	}

	/// <summary>
	/// Clears invalid tag values of a playlist entry and copies them for display
	/// </summary>
	private void CleanPlaylistEntry(int index, string fileName) {
		// Both arrays must reach the index; otherwise nothing is changed and nothing is copied.
		if(StringUtil.UBound(Playlist.Tags) < index || StringUtil.UBound(Playlist.DisplayTags) < index)
			return;

		try {
			// A field equal to the single marker "Ä" is treated as empty.
			if(StringCompare.Compare(Playlist.Tags[index].Genre, "Ä", false) == 0)
				Playlist.Tags[index].Genre = "";
			if(StringCompare.Compare(Playlist.Tags[index].Artist, "Ä", false) == 0)
				Playlist.Tags[index].Artist = "";
			if(StringCompare.Compare(Playlist.Tags[index].Title, "Ä", false) == 0)
				Playlist.Tags[index].Title = "";
			if(StringCompare.Compare(Playlist.Tags[index].Album, "Ä", false) == 0)
				Playlist.Tags[index].Album = "";
			if(StringCompare.Compare(Playlist.Tags[index].Comment, "Ä", false) == 0)
				Playlist.Tags[index].Comment = "";

			// A field containing the two-character marker anywhere is cleared, not only one that
			// starts with it.
			if(StringUtil.InStr(Playlist.Tags[index].Genre, "ÿþ") > 0)
				Playlist.Tags[index].Genre = "";
			if(StringUtil.InStr(Playlist.Tags[index].Artist, "ÿþ") > 0)
				Playlist.Tags[index].Artist = "";
			if(StringUtil.InStr(Playlist.Tags[index].Title, "ÿþ") > 0)
				Playlist.Tags[index].Title = "";
			if(StringUtil.InStr(Playlist.Tags[index].Album, "ÿþ") > 0)
				Playlist.Tags[index].Album = "";
			if(StringUtil.InStr(Playlist.Tags[index].Comment, "ÿþ") > 0)
				Playlist.Tags[index].Comment = "";

			// Fields holding the "bogus tag " text are cleared the same way.
			if(StringUtil.InStr(Playlist.Tags[index].Genre, "bogus tag ") > 0)
				Playlist.Tags[index].Genre = "";
			if(StringUtil.InStr(Playlist.Tags[index].Artist, "bogus tag ") > 0)
				Playlist.Tags[index].Artist = "";
			if(StringUtil.InStr(Playlist.Tags[index].Title, "bogus tag ") > 0)
				Playlist.Tags[index].Title = "";
			if(StringUtil.InStr(Playlist.Tags[index].Album, "bogus tag ") > 0)
				Playlist.Tags[index].Album = "";
			if(StringUtil.InStr(Playlist.Tags[index].Comment, "bogus tag ") > 0)
				Playlist.Tags[index].Comment = "";
		} catch(Exception) {
		}

		// The copy to DisplayTags runs even when the cleanup threw part way, so the display then
		// shows whatever was cleaned so far.
		Playlist.DisplayTags[index].Genre = Playlist.Tags[index].Genre;
		Playlist.DisplayTags[index].Artist = Playlist.Tags[index].Artist;
		Playlist.DisplayTags[index].Title = Playlist.Tags[index].Title;
		Playlist.DisplayTags[index].Album = Playlist.Tags[index].Album;
		Playlist.DisplayTags[index].Comment = Playlist.Tags[index].Comment;
	}

	/// <summary>
	/// Loads the enabled plug-ins from the PlugIns folder
	/// </summary>
	private void LoadPlugIns() {
		Logger.Log("Loading PlugIns");
		// Slots 1 to 20 are read from config sections named "PlugIn_" plus the slot number; index
		// 0 is unused.
		bool[] enabled = new bool[21];
		for(int slot = 1; slot <= 20; slot++)
			enabled[slot] = AppState.ConfigStore.Read("PlugIn_" + slot.ToString(), "Enabled", false);

		string[] files = FileHelper.GetFileNames(AppState.AppPath + "\\PlugIns", "*.*", "*.dll", false, false);
		foreach(string file in files) {
			for(int slot = 1; slot <= 20; slot++) {
				// A file matches a slot when the slot is enabled and its configured name equals
				// the file name after the last path separator, compared case-insensitively.
				if(!enabled[slot] || StringCompare.Compare(AppState.ConfigStore.Read("PlugIn_" + slot.ToString(), "name", "").ToLower(), StringUtil.ToLower(StringUtil.MidToEnd(file, StringUtil.InStrRev(file, Logger.PathSeparator) + 1)), false) != 0)
					continue;

				PreparePlugInLoad();
				object plugin = new object();
				if(!AudioPlayer.LoadPlugIn(file, ref plugin)) {
					Logger.Log("Could Not Load Plugin: " + slot.ToString());
					continue;
				}

				// The plug-in array is grown by one and the new plug-in stored in its last slot,
				// so the most recent plug-in is always at the upper bound.
				AudioPlayer.PlugIns = (object[])ArrayHelper.CopyArray(AudioPlayer.PlugIns, new object[StringUtil.UBound(AudioPlayer.PlugIns) + 2]);
				AudioPlayer.PlugIns[StringUtil.UBound(AudioPlayer.PlugIns)] = plugin;
				try {
					Logger.Log("Loaded Plugin:\"" + AudioPlayer.GetProperty(plugin, "Name").ToString() + "\" Version " + AudioPlayer.GetProperty(plugin, "Version").ToString() + " By " + AudioPlayer.GetProperty(plugin, "Author").ToString());
					// Initialize is passed the version string "19.98"; only when it returns true
					// does the plug-in report its system version and get registered.
					if(AudioPlayer.Initialize(plugin, "19.98")) {
						Logger.Log("PlugIn: \"" + AudioPlayer.GetProperty(plugin, "Name").ToString() + "\" Initialized OK");
						try {
							AudioPlayer.PlugInVersions = (double[])ArrayHelper.CopyArray(AudioPlayer.PlugInVersions, new double[StringUtil.UBound(AudioPlayer.PlugInVersions) + 2]);
							AudioPlayer.PlugInVersions[StringUtil.UBound(AudioPlayer.PlugInVersions)] = ProcessLauncher.ToDouble(AudioPlayer.GetProperty(plugin, "PluginVersion"));
							Logger.Log("Using Plugin System Version: " + AudioPlayer.PlugInVersions[StringUtil.UBound(AudioPlayer.PlugInVersions)].ToString());
							AddinRegistry.Add(plugin, AudioPlayer.GetProperty(plugin, "Name").ToString());
						} catch(Exception) {
							Logger.Log("Exception. PlugIn Did not initialize. Invalid plugin Version. Disabling PlugIn");
							// Both arrays are cut back by one slot; cutting PlugIns this way drops
							// the plug-in just appended.
							AudioPlayer.PlugIns = (object[])ArrayHelper.CopyArray(AudioPlayer.PlugIns, new object[StringUtil.UBound(AudioPlayer.PlugIns)]);
							AudioPlayer.PlugInVersions = (double[])ArrayHelper.CopyArray(AudioPlayer.PlugInVersions, new double[StringUtil.UBound(AudioPlayer.PlugInVersions)]);
						}
					} else {
						Logger.Log("PlugIn Did not initialize. Disabling PlugIn");
						// A plug-in that fails to initialize is removed by cutting the array back
						// to its previous length.
						AudioPlayer.PlugIns = (object[])ArrayHelper.CopyArray(AudioPlayer.PlugIns, new object[StringUtil.UBound(AudioPlayer.PlugIns)]);
					}
				} catch(Exception) {
					Logger.Log("Exception initializing plugin. Disabling PlugIn");
					AudioPlayer.PlugIns = (object[])ArrayHelper.CopyArray(AudioPlayer.PlugIns, new object[StringUtil.UBound(AudioPlayer.PlugIns)]);
				}
			}
		}
	}

	/// <summary>
	/// Runs the commands queued by the plug-ins
	/// </summary>
	private void ProcessPlugInCommands() {
		// Commands are strings of fields separated by "|"; field 0 is the numeric code and must
		// parse as an integer, otherwise int.Parse throws out of this method.
		if(!AudioPlayer.HasCommands())
			return;

		int count = 0;
		// At most 81 commands are run per call; whatever is still queued is then discarded by
		// ClearCommands.
		do {
			string command = AudioPlayer.NextCommand();
			if(StringCompare.Compare(command, "", false) == 0)
				break;

			string[] parts = StringUtil.Split(command, "|");
			int code = int.Parse(parts[0]);

			//Exit request, only when no launch is running
			if(code == 0) {
				bool canExit = true;
				// An exit request is ignored while the launch thread is alive; when accepted, the
				// method returns at once without clearing the queue.
				if(launchThread != null && launchThread.IsAlive)
					canExit = false;
				if(canExit) {
					AppState.ExitRequested = true;
					return;
				}
			}
			if(code == 10) {
				AppState.PlugInMessage.Active = true;
				// Code 10 shows a message with field 2 as title and field 3 as text.
				AppState.PlugInMessage.FadeStep = 0.05;
				AppState.PlugInMessage.Timeout = 999;
				AppState.PlugInMessage.Title = parts[2];
				AppState.PlugInMessage.Text = parts[3];
			}
			if(code == 11)
				Logger.Log(parts[2]);
			if(code == 12)
				InputState.Rotation = "0";
			if(code == 13)
				InputState.Rotation = "90";
			if(code == 14)
				InputState.Rotation = "270";

			//Play a sound
			if(code == 7) {
				string path;
				// A second character ':' marks an absolute path; a leading "..\" is resolved
				// against the application folder, so "..\sounds\a.wav" becomes AppPath +
				// "\sounds\a.wav"; anything else is taken relative to the PlugIns folder.
				if(StringCompare.Compare(StringUtil.Mid(parts[2], 2, 1), ":", false) == 0)
					path = parts[2];
				else if(StringCompare.Compare(StringUtil.Mid(parts[2], 1, 3), "..\\", false) == 0)
					path = AppState.AppPath + StringUtil.MidToEnd(parts[2], 3);
				else
					path = AppState.AppPath + "\\PlugIns\\" + parts[2];

				int sound = DialogHelper.OpenSample(DialogHelper.MediaSource.Default, ref path, 0L, 0L, DialogHelper.MediaOpenMode.Sample);
				// Field 1 is a volume percentage, so 50 gives 0.5; zero or a negative value plays
				// at full volume 1.
				if(Convert.ToInt32(parts[1]) > 0)
					DialogHelper.SetAttribute(sound, 2, Convert.ToInt32(parts[1]) / 100d);
				else
					DialogHelper.SetAttribute(sound, 2, 1d);
				DialogHelper.Play(sound, 0);
			}
			count++;
		} while(count <= 80);
		AudioPlayer.ClearCommands();
	}

	/// <summary>
	/// Puts the rom into a template and lets the plug-ins expand it
	/// </summary>
	private string ExpandRomTemplate(string template, string rom, bool flag) {
		// Every "[rom]" placeholder is replaced before the plug-ins see the template.
		template = ProcessLauncher.ReplaceText(template, "[rom]", rom);
		return AudioPlayer.ProcessTemplate(template, flag);
	}

	/// <summary>
	/// Publishes the play time of a game in the background
	/// </summary>
	private void PublishPlayTimeAsync(string userName, string game, double playTime) {
		// The arguments are passed to the worker thread through shared PublishState fields rather
		// than parameters.
		if(PublishState.Enabled) {
			PublishState.UserName = userName;
			PublishState.GameName = game;
			PublishState.PlayTime = playTime;
			// A background thread at lowest priority keeps the request off the UI thread and does
			// not keep the process alive on exit.
			new Thread(new ThreadStart(SendPublishRequest)) {
				IsBackground = true,
				Priority = ThreadPriority.Lowest
			}.Start();
		}
	}

	/// <summary>
	/// Sends the play time to the publishing service
	/// </summary>
	private void SendPublishRequest() {
		Cipher cipher = new Cipher();
		cipher.SetMode(Cipher.CipherMode.Standard);
		// The shared values are copied to locals first, so a later call changing PublishState does
		// not alter this request's name and game.
		string userName = PublishState.UserName;
		string game = PublishState.GameName;
		try {
			// The host part of the URL is decrypted at run time; user and game are URL-encoded,
			// and the play time is appended as text.
			RequestUrl("http://" + cipher.Decrypt("4twgeX1Qzmfpo1kWKnQHbA==", "YOUR_CIPHER_KEY") + "/RalveRix/PublishMAMEGame.aspx?name=" + StringUtil.UrlEncode(userName) + "&game=" + StringUtil.UrlEncode(game) + "&id=" + StringUtil.UrlEncode("YOUR_APP_ID") + "&playtime=" + PublishState.PlayTime.ToString());
		} catch(Exception) {
			// Any failure turns publishing off, so later calls to PublishPlayTimeAsync send
			// nothing.
			PublishState.Enabled = false;
		}
	}

	/// <summary>
	/// Sets up the menu entries for a radio station
	/// </summary>
	private void SetFavoriteEntry(string name, string url) {
		GameList.ClearGameList();
		// Entry 1 is the listen item: the station name goes into RomFile and the URL into RomName.
		GameList.Items[1].RomFile = name;
		GameList.Items[1].DisplayName = Resources.AppSettings.ListenText;
		GameList.Items[1].RomName = url;
		GameList.SelectedEntry = GameList.Items[1];
		// SelectedEntry receives a copy of the struct, so changing its DisplayName to the station
		// name leaves entry 1 showing the listen text.
		GameList.SelectedEntry.DisplayName = name;

		int station;
		bool stationEnabled = false;
		bool stationFound = false;
		for(station = 1; station <= 200; station++) {
			// Stations 1 to 200 are looked up in the Radio section under keys built from the
			// station number with spaces removed.
			string key = StringUtil.Replace(ObjectConverter.ToText(station), " ", "");
			// URLs are compared case-insensitively; the first station with the same URL ends the
			// search.
			if(StringCompare.Compare(StringUtil.ToLower(ConfigReader.Read("Radio", "Url_" + key, "")), StringUtil.ToLower(url), false) == 0) {
				if(ProcessLauncher.ToBool(ConfigReader.Read("Radio", "Enabled_" + key, "False"))) {
					stationEnabled = true;
					break;
				}
				stationFound = true;
				break;
			}
		}

		// An enabled station gets FAVREMOVE with its number. Otherwise FAVADD is used, carrying
		// the number only when the URL was found.
		if(stationEnabled) {
			GameList.Items[2].DisplayName = Resources.AppSettings.RemoveFromFavoritesText;
			GameList.Items[2].RomName = "FAVREMOVE";
			GameList.Items[2].Number = station;
		} else {
			GameList.Items[2].DisplayName = Resources.AppSettings.AddToFavoritesText;
			GameList.Items[2].RomName = "FAVADD";
			if(stationFound)
				GameList.Items[2].Number = station;
		}
		// Selecting index 2 highlights the add/remove entry.
		AppState.SelectedIndex = 2;
	}

	/// <summary>
	/// Clears the information of the current stream
	/// </summary>
	private static void ClearStreamInfo() {
		ContextSelection.StreamPrefix = "";
		ContextSelection.StreamInfo = "";
		AppState.CurrentGameInfo.Title = "";
	}

	/// <summary>
	/// Opens the selected stream, following links in a playlist page if needed
	/// </summary>
	private void ResolveStreamUrl() {
		try {
			int searchStart = 1;
			string url = ContextSelection.StreamUrl;
			// The previous stream is freed and a short wait given before anything new is opened.
			DialogHelper.FreeStream(ref AppState.StreamHandle);
			WaitMilliseconds(100);
			ContextSelection.TitleRefreshCounter = 0;
			ContextSelection.StreamTitle = "";

			// The URL is first tried as a direct stream, then as a stream through the generic open
			// call; only when both return 0 is it read as a page.
			AppState.StreamHandle = DialogHelper.OpenUrl(ref url, 0, 0, null, 0);
			if(AppState.StreamHandle == 0)
				AppState.StreamHandle = DialogHelper.OpenStream(DialogHelper.MediaSource.Default, ref url, 0L, 0L, DialogHelper.MediaOpenFlags.None);

			if(AppState.StreamHandle == 0) {
				//Not a stream itself, read it as a page listing streams
				string page = "";
				try {
					WebRequest request = WebRequest.Create(url);
					if(request is HttpWebRequest)
						((HttpWebRequest)request).UserAgent = ".RalveRix";
					WebResponse response = request.GetResponse();
					Stream stream = response.GetResponseStream();
					// The page is read as ASCII text, which is enough to find the link prefixes
					// searched below.
					page = new StreamReader(stream, System.Text.Encoding.ASCII).ReadToEnd();
					response.Close();
				} catch(Exception) {
					ClearStreamInfo();
					return;
				}
				if(StringCompare.Compare(page, "", false) == 0) {
					ClearStreamInfo();
					return;
				}

				bool opened = false;
				do {
					// From searchStart, "mms:" is looked for first, then "http:", then "ftp:", so
					// an mms link later in the page is preferred over an earlier http one.
					int position = StringUtil.InStrFrom(searchStart, StringUtil.ToLower(page), "mms:");
					if(position <= 0)
						position = StringUtil.InStrFrom(searchStart, StringUtil.ToLower(page), "http:");
					if(position <= 0)
						position = StringUtil.InStrFrom(searchStart, StringUtil.ToLower(page), "ftp:");
					if(position <= 0) {
						ClearStreamInfo();
						return;
					}

					//Find the end of the link
					int length = 1;
					string character;
					while(true) {
						// A link ends at a space, quote, apostrophe, '>', CR, LF, tab or the end
						// of the page; a link longer than 3000 characters makes the method give
						// up.
						if(position + length > StringUtil.Len(page)) {
							Logger.Log("REACHEDEND");
							break;
						}
						if(length > 3000) {
							ClearStreamInfo();
							return;
						}
						character = StringUtil.Mid(page, position + length, 1);
						if(StringCompare.Compare(character, " ", false) == 0 || StringCompare.Compare(character, "\"", false) == 0 || StringCompare.Compare(character, "'", false) == 0 || StringCompare.Compare(character, ">", false) == 0 || StringCompare.Compare(character, StringUtil.CrChar, false) == 0 || StringCompare.Compare(character, StringUtil.LfChar, false) == 0 || StringCompare.Compare(character, StringUtil.TabChar, false) == 0)
							break;
						length++;
					}

					url = StringUtil.Mid(page, position, length);
					// mms links skip the URL open and get "#0" appended, so they are tried only
					// with the streaming open below.
					if(!StringUtil.Like(StringUtil.ToLower(url), "mms*"))
						AppState.StreamHandle = DialogHelper.OpenUrl(ref url, 0, 0, null, 0);
					else
						url += "#0";
					if(AppState.StreamHandle != 0) {
						opened = true;
						break;
					}
					AppState.StreamHandle = DialogHelper.OpenStream(DialogHelper.MediaSource.Default, ref url, 0L, 0L, DialogHelper.MediaOpenFlags.Streaming);
					if(AppState.StreamHandle != 0) {
						opened = true;
						break;
					}
					// On failure the search resumes 4 characters after this link's start, moving
					// on to the next candidate.
					searchStart = position + 4;
				} while(searchStart < StringUtil.Len(page) - 2);

				if(!opened) {
					ClearStreamInfo();
					return;
				}
			}

			// A stream that opens while the form is hidden is freed again instead of played.
			if(!Visible) {
				ClearStreamInfo();
				DialogHelper.FreeStream(ref AppState.StreamHandle);
				return;
			}
			if(ContextSelection.AutoPlay)
				DialogHelper.Play(AppState.StreamHandle, 0);
			// The title shown for a stream starts as its prefix; BuildStatusText appends the live
			// stream title to it.
			AppState.CurrentGameInfo.Title = ContextSelection.StreamPrefix;
			AppState.CurrentGameInfo.Artist = "";
			AppState.CurrentGameInfo.Album = "";
		} catch(Exception) {
			ClearStreamInfo();
		}
	}

	/// <summary>
	/// Builds the scrolling text for the current track or stream
	/// </summary>
	private string BuildStatusText(bool showNext, bool single = false) {
		string text = "";
		int current = Playlist.CurrentIndex;
		// Playlist mode needs no stream prefix, a current index inside DisplayTags, and a ready
		// playlist; otherwise the stream branch or an empty string follows.
		if(StringCompare.Compare(ContextSelection.StreamPrefix, "", false) == 0 && StringUtil.UBound(Playlist.DisplayTags) >= current && current >= 0 && StringUtil.UBound(Playlist.DisplayTags) >= 0 && AppState.PlaylistReady) {
			// Text is built only when the track has an artist, in the form "Artist - Title -
			// Album", leaving out any empty part.
			if(StringCompare.Compare(Playlist.DisplayTags[current].Artist, "", false) != 0) {
				text = Playlist.DisplayTags[current].Artist;
				if(StringCompare.Compare(Playlist.DisplayTags[current].Title, "", false) != 0)
					text = text + " - " + Playlist.DisplayTags[current].Title;
				if(StringCompare.Compare(Playlist.DisplayTags[current].Album, "", false) != 0)
					text = text + " - " + Playlist.DisplayTags[current].Album;

				//Also announce the next track
				if(StringUtil.UBound(Playlist.DisplayTags) > current & showNext && StringCompare.Compare(Playlist.DisplayTags[current + 1].Artist, "", false) != 0) {
					text = Resources.AppSettings.NowPlayingText + ": " + text;
					text = text + "                              " + Resources.AppSettings.NextText + ": " + Playlist.DisplayTags[current + 1].Artist;
					if(StringCompare.Compare(Playlist.DisplayTags[current + 1].Title, "", false) != 0)
						text = text + " - " + Playlist.DisplayTags[current + 1].Title;
					if(StringCompare.Compare(Playlist.DisplayTags[current + 1].Album, "", false) != 0)
						text = text + " - " + Playlist.DisplayTags[current + 1].Album;
					text += "                              ";
					// Unless single is set, the text is repeated five times so it can scroll for a
					// long time without running out.
					if(!single)
						text = text + text + text + text + text;
				}
			}
		} else if(StringCompare.Compare(ContextSelection.StreamPrefix, "", false) != 0) {
			// With prefix "7" the stream title is shown alone, and a leading " - " is removed from
			// the stored title itself.
			if(StringCompare.Compare(ContextSelection.StreamPrefix, "7", false) == 0) {
				if(StringUtil.Len(ContextSelection.StreamTitle) > 3 && StringCompare.Compare(StringUtil.Mid(ContextSelection.StreamTitle, 1, 3), " - ", false) == 0)
					ContextSelection.StreamTitle = StringUtil.MidToEnd(ContextSelection.StreamTitle, 4);
				text = ContextSelection.StreamTitle;
			} else {
				text = ContextSelection.StreamPrefix + ContextSelection.StreamTitle;
			}
			ContextSelection.TitleRefreshCounter++;
			// The counter advances once per call, and the title is refreshed on the 601st call,
			// after which counting starts again from 0.
			if(ContextSelection.TitleRefreshCounter > 600) {
				ContextSelection.TitleRefreshCounter = 0;
				RefreshStreamTitle();
			}
		}
		return text;
	}

	/// <summary>
	/// Registers the remote control and consumer devices for raw input
	/// </summary>
	private void SendInputEvents() {
		try {
			// Two device records are registered together, both sending their input to this form's
			// window handle.
			KeyboardInput.InputRecord[] devices = new KeyboardInput.InputRecord[2];
			devices[0].UsagePage = -68;
			devices[0].Usage = 136;
			devices[0].Flags = 0;
			devices[0].Target = Handle;
			devices[1].UsagePage = 12;
			devices[1].Usage = 1;
			devices[1].Flags = 0;
			devices[1].Target = Handle;
			// The record size is taken from the struct's marshalled size so the native call can
			// read the array.
			KeyboardInput.RegisterDevices(devices, devices.Length, Marshal.SizeOf<KeyboardInput.InputRecord>(devices[0]));
		} catch(Exception) {
		}
	}

	/// <summary>
	/// Maps an application command to a control action
	/// </summary>
	private ControlAction MapDisplayFlagsToMode(long command) {
		// Only the eleven listed command values map to actions; any other value gives None.
		switch(command) {
			case 0x10000L:
				return ControlAction.Back;
			case 0xB0000L:
				return ControlAction.NextTrack;
			case 0xC0000L:
				return ControlAction.PreviousTrack;
			case 0xD0000L:
				return ControlAction.Stop;
			case 0x102E0000L:
				return ControlAction.Play;
			case 0x102F0000L:
				return ControlAction.Pause;
			case 0x10300000L:
				return ControlAction.Record;
			case 0x10310000L:
				return ControlAction.FastForward;
			case 0x10320000L:
				return ControlAction.Rewind;
			case 0x10330000L:
				return ControlAction.ChannelUp;
			case 0x10340000L:
				return ControlAction.ChannelDown;
			default:
				return ControlAction.None;
		}
	}

	/// <summary>
	/// Maps a remote control input code to a control action
	/// </summary>
	private ControlAction MapInputCodeToButton(byte device, byte code) {
		ControlAction action = default;
		switch(code) {
			case 9:
				action = ControlAction.MoreInfo;
				break;
			case 36:
				// Code 36 maps to the DVD menu only for devices 1 and 3, and to None for any other
				// device.
				if(device == 1 || device == 3) {
					action = ControlAction.DvdMenu;
					break;
				}
				action = ControlAction.None;
				break;
			case 37:
				action = ControlAction.LiveTv;
				break;
			case 70:
				action = ControlAction.MyTv;
				break;
			case 71:
				action = ControlAction.MyMusic;
				break;
			case 72:
				action = ControlAction.RecordedTv;
				break;
			case 73:
				action = ControlAction.MyPictures;
				break;
			case 74:
				action = ControlAction.MyVideos;
				break;
			case 75:
				action = ControlAction.DvdAngle;
				break;
			case 76:
				action = ControlAction.DvdAudio;
				break;
			case 77:
				action = ControlAction.DvdSubtitle;
				break;
			case 128:
				action = ControlAction.Oem1;
				break;
			case 129:
				action = ControlAction.Oem2;
				break;
			case 141:
				action = ControlAction.Guide;
				break;
			case 226:
				action = ControlAction.Mute;
				break;
			case 233:
				action = ControlAction.VolumeUp;
				break;
			case 234:
				action = ControlAction.VolumeDown;
				break;
			// Code 32 leaves the action at the enum's default (zero) value, unlike unlisted codes,
			// which give None.
			case 32:
				break;
			default:
				action = ControlAction.None;
				break;
		}
		return action;
	}
	#endregion
}
