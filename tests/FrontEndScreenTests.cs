using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The front end's media and menu screens (006), each started from the program's start
/// on a copy of the shipped data and reached through the custom menu that 001 edits, as a user would.
/// </summary>
[Collection("FrontEnd")]
public class FrontEndScreenTests
{
	// The custom menu turned on in CONFIG\CustomMenu.ini through 001's own INI writer (UTF-16, CRLF).
	static Action<string> CustomMenu(params string[] items) => app =>
	{
		var ini = new IniReader(Path.Combine(app, "CONFIG", "CustomMenu.ini"));
		ini.Write("GENERAL", "Enabled", "True");
		for (int item = 0; item < items.Length; item++)
			ini.Write("ROOT", "ITEM_" + (item + 1), items[item]);
		File.WriteAllText(Path.Combine(app, "CONFIG", "RalveRix.ini"), File.ReadAllText(Path.Combine(app, "CONFIG", "RalveRix.ini"))
			.Replace("Paths=MEDIA\\PICTURES", "Paths=" + app + "\\MEDIA\\PICTURES"));
	};

	// A screen opened as its menu command opens it (ChangeScreen, on the window's thread).
	static void Show(FrontEndFixture fe, int screen)
	{
		MethodInfo changeScreen = MainForm.GetMethod("ChangeScreen", BindingFlags.Instance | BindingFlags.NonPublic);
		fe.Form.Invoke((Action)(() => changeScreen.Invoke(fe.Form, new object[] { screen, true, false, true })));
		Built(fe);
	}

	// Waits while the screen is being built: azi is set until DispatchState, which pumps messages
	// meanwhile, has filled the list.
	static void Built(FrontEndFixture fe)
	{
		FieldInfo building = MainForm.GetField("azi", BindingFlags.Instance | BindingFlags.NonPublic);
		fe.WaitFor(() => !(bool)building.GetValue(fe.Form), 10);
	}

	static FrontEndFixture Open(int screen)
	{
		var fe = FrontEndFixture.Start(CustomMenu(), "-glaunch");
		Show(fe, screen);
		return fe;
	}

	// An item added in 001 shows in the front end's main menu, and a submenu item opens its MENU_n.
	[Fact]
	public void CustomMenuEditedIn001ShowsInTheFrontEnd()
	{
		using (var fe = FrontEndFixture.Start(CustomMenu("0,MAME,0", "-1,Media,1", "16,Leave,0"), "-glaunch"))
		{
			fe.WaitFor(() => fe.Rows.SequenceEqual(new[] { "MAME", "Media", "Leave" }), 10);
			Assert.Equal(("-|-MENU-|-", 3201), (GameList.i[2].p, GameList.i[2].u));
			Show(fe, 3201);
			Assert.Equal(new[] { "Pictures", "Radio" }, fe.Rows);
		}
	}

	// The Live - Most Played, Live - Favorites and Highest Rated items carry the built menu's lists
	// (emulator numbers 1201-1203), and open the list screen as its Highest Rated row does.
	[Fact]
	public void RatedAndLiveItemsOpenTheBuiltMenusLists()
	{
		using (var fe = FrontEndFixture.Start(CustomMenu("44,Live Most,0", "45,Live Fav,0", "46,Highest,0"), "-glaunch"))
		{
			Assert.Equal(new[] { 1201, 1202, 1203 }, Enumerable.Range(1, 3).Select(row => GameList.i[row].p == "-|-Emu-|-" ? GameList.i[row].u : 0));
			fe.Key(Keys.Down);
			fe.Key(Keys.Down);
			fe.Key(Keys.Enter);
			fe.WaitFor(() => AppState.CurrentScreen == 20, 10);
		}
	}

	// A screen with no list code (the media library, 121) offers no rows of the menu before, and Enter there runs nothing.
	[Fact]
	public void ScreenWithoutAListShowsNoRowsOfTheMenuBefore()
	{
		using (var fe = FrontEndFixture.Start(CustomMenu("0,MAME,0", "27,Media Library,0"), "-glaunch"))
		{
			fe.WaitFor(() => fe.MenuShown && fe.Rows.Take(2).SequenceEqual(new[] { "MAME", "Media Library" }), 10);
			fe.Key(Keys.Down);
			fe.Key(Keys.Enter);
			fe.WaitFor(() => AppState.CurrentScreen == 121 && !fe.Building && AppState.na == 5 && RuntimeFlags2.t == 1.0, 10);
			Assert.Empty(fe.Rows);
			fe.Key(Keys.Enter, 40);
			Assert.False(File.Exists(Path.Combine(fe.AppFolder, "EMULATORS", "MAME", "fakeemu.out")));
			Assert.Equal(121, AppState.CurrentScreen);
		}
	}

	// Pictures (screen 120, the custom menu's Pictures item) lists the picture files of the [Pictures] folders.
	[Fact]
	public void PicturesListThePictureFolders()
	{
		using (var fe = Open(120))
		{
			Assert.Equal(new[] { "Beach", "Sunset" }, fe.Rows.OrderBy(row => row));
			Assert.EndsWith("Sunset.png", GameList.i.First(row => row.e == "Sunset").d);
			// Enter shows a picture in the image viewer, not as a game, until Back.
			FieldInfo viewer = MainForm.GetField("ebookOpen", BindingFlags.Instance | BindingFlags.NonPublic);
			FieldInfo pages = MainForm.GetField("ebookPageCount", BindingFlags.Instance | BindingFlags.NonPublic);
			FieldInfo maker = MainForm.GetField("ami", BindingFlags.Instance | BindingFlags.NonPublic);
			string page = Path.Combine(fe.AppFolder, "DATA", "tmppdf-1.png");
			fe.Key(Keys.Enter);
			Assert.True((bool)viewer.GetValue(fe.Form));
			using (var picture = new Bitmap(page))
				Assert.Equal(new Bitmap(GameList.i[AppState.ol].d.Replace('\\', '/')).Size, picture.Size);
			fe.Key(Keys.Back);
			Assert.False((bool)viewer.GetValue(fe.Form));
			Assert.False(File.Exists(page));
			Assert.Equal(120, AppState.CurrentScreen);
			Assert.False(File.Exists(Path.Combine(fe.AppFolder, "DATA", "runitgame.bat")));
		}
	}

	// The eBooks rows (custom menu type 28, the book in the item's fourth field) open a PDF, through
	// the Ghostscript stand-in, a text and a comic (.cbz, through the 7-Zip stand-in) as pages of the page
	// viewer (DATA\tmppdf-N.png); a MAME game page's manual row its MEDIA\MAME\MANUAL\<rom>.pdf. Back closes each.
	[Fact]
	public void EbooksComicsAndManualsOpenInThePageViewer()
	{
		// Ghostscript is looked for in %ProgramFiles(x86)%\gs\gs\bin, where the build puts its stand-in.
		Environment.SetEnvironmentVariable("ProgramFiles(x86)", Path.GetDirectoryName(new Uri(typeof(AppState).Assembly.CodeBase).LocalPath));
		string books = null;
		Action<string> prepare = app =>
		{
			books = Directory.CreateDirectory(Path.Combine(app, "BOOKS")).FullName;
			Run("gs", "-q -sDEVICE=pdfwrite -o book.pdf -c \"/Helvetica findfont 40 scalefont setfont 72 600 moveto (One) show showpage 1 1 59 { showpage } for\"", books);
			Run("gs", "-q -sDEVICE=pdfwrite -o pacman.pdf -c showpage", Directory.CreateDirectory(Path.Combine(app, "MEDIA", "MAME", "MANUAL")).FullName);
			File.WriteAllText(Path.Combine(books, "story.txt"), "A text e-book.");
			using (var page = new Bitmap(300, 400))
			{
				Graphics.FromImage(page).Clear(Color.Yellow);
				page.Save(Path.Combine(books, "p1.png"));
			}
			Run("7za", "a -tzip comic.cbz p1.png", books);
			CustomMenu("28,PDF,0," + books + "/book.pdf", "28,Text,0," + books + "/story.txt", "28,Comic,0," + books + "/comic.cbz")(app);
		};
		using (var fe = FrontEndFixture.Start(prepare, "-glaunch"))
		{
			FieldInfo viewer = MainForm.GetField("ebookOpen", BindingFlags.Instance | BindingFlags.NonPublic);
			FieldInfo pages = MainForm.GetField("ebookPageCount", BindingFlags.Instance | BindingFlags.NonPublic);
			FieldInfo maker = MainForm.GetField("ami", BindingFlags.Instance | BindingFlags.NonPublic);
			string page = Path.Combine(fe.AppFolder, "DATA", "tmppdf-{0}.png");
			Func<int, Bitmap> Page = number => new Bitmap(new MemoryStream(File.ReadAllBytes(string.Format(page, number))));
			for (int row = 1; row <= 3; row++)
			{
				fe.WaitFor(() => fe.MenuShown, 10);
				fe.Form.Invoke((Action)(() => AppState.ol = row));
				fe.Key(Keys.Enter);
				fe.WaitFor(() => (bool)viewer.GetValue(fe.Form), 20);
				// Pages after the eighth are drawn in the background, and the viewer turns to them as they come;
				// Back stops the page maker before the pages are deleted.
				if (row == 1)
				{
					fe.WaitFor(() => File.Exists(string.Format(page, 9)), 20);
					fe.Key(Keys.PageDown);
					Assert.True((int)pages.GetValue(fe.Form) >= 8);
				}
				else if (row == 3)
					Assert.Equal(Color.Yellow.ToArgb(), Page(1).GetPixel(10, 10).ToArgb());
				fe.Key(Keys.Back);
				Assert.False((bool)viewer.GetValue(fe.Form));
				fe.WaitFor(() => !(maker.GetValue(fe.Form) is System.Threading.Thread thread && thread.IsAlive), 60);
				Assert.Empty(Directory.GetFiles(Path.Combine(fe.AppFolder, "DATA"), "tmppdf-*.png"));
				fe.Key(Keys.Back);
			}
			fe.Form.Invoke((Action)(() => { AppState.MediaType = ""; RuntimeFlags2.j = true; MainForm.GetMethod("ChangeScreen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fe.Form, new object[] { 0, true, false, true }); }));
			fe.WaitFor(() => AppState.CurrentScreen == 0 && fe.MenuShown && fe.Rows.Contains("Pac-Man (Midway)"), 20);
			fe.Form.Invoke((Action)(() => AppState.ol = Array.IndexOf(fe.Rows, "Pac-Man (Midway)") + 1));
			fe.Key(Keys.Enter | Keys.Alt);
			fe.WaitFor(() => AppState.CurrentScreen == 7 && fe.MenuShown && fe.Rows.Contains("manual"), 20);
			fe.Form.Invoke((Action)(() => AppState.ol = Array.IndexOf(fe.Rows, "manual") + 1));
			fe.Key(Keys.Enter);
			fe.WaitFor(() => (bool)viewer.GetValue(fe.Form), 20);
			Assert.Equal(Color.White.ToArgb(), Page(1).GetPixel(10, 10).ToArgb());
		}
	}

	static void Run(string program, string arguments, string folder)
	{
		using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(program, arguments) { WorkingDirectory = folder, UseShellExecute = false }))
			process.WaitForExit();
	}

	// The selected game of a list shows its art beside the list (ae, DrawVideoPreview): its snap, or
	// its video playing; a game without art shows none.
	[Fact]
	public void SelectedGamePreviewShowsBesideTheList()
	{
		using (var fe = FrontEndFixture.Start(app => File.WriteAllText(Directory.CreateDirectory(Path.Combine(app, "MEDIA", "MAME", "VIDEO")).FullName + "/galaga.mp4", new string('v', 20000000))))
		{
			fe.Key(Keys.Enter);
			fe.Key(Keys.Enter);
			fe.WaitFor(() => fe.SelectedRow == "Pac-Man (Midway)" && DisplayInfo.el != null, 10);
			Assert.EndsWith("SNAP\\pacman.png", MediaPaths.ck);
			Color snap = new Bitmap(Path.Combine(fe.AppFolder, "MEDIA", "MAME", "SNAP", "pacman.png")).GetPixel(4, 4);
			Assert.Equal(snap, DisplayInfo.el.Image.GetPixel(4, 4));
			// On screen, left of the list, over the theme's background, once faded in.
			fe.WaitFor(() => AppState.at == 255, 10);
			fe.Frames(2);
			Color shown = Color.Empty;
			fe.Form.Invoke((Action)(() => shown = fe.Screen().GetPixel(AppState.rs.X / 2, AppState.rs.Y + AppState.rs.X / 2)));
			Assert.Equal(snap, shown);
			fe.Key(Keys.Down);
			fe.WaitFor(() => BackgroundSlots.o != null, 10);
			Assert.True(BackgroundSlots.o.ba());
			Assert.EndsWith("galaga.mp4", MediaPaths.ck);
			fe.Key(Keys.Down);
			fe.WaitFor(() => MediaPaths.ck == "", 10);
			Assert.Null(DisplayInfo.el);
			// Back past the video row, the preview follows the selection to Pac-Man's snap again.
			fe.Key(Keys.Up);
			fe.Key(Keys.Up);
			fe.WaitFor(() => MediaPaths.ck.EndsWith("SNAP\\pacman.png"), 10);
		}
	}

	// Movie Database (screen 40) lists the visible movies of the MOVIES table (DATA\MoviesV2.db3).
	[Fact]
	public void MovieDatabaseListsTheMovieLibrary()
	{
		using (var fe = Open(40))
		{
			Assert.Equal(new[] { "Night Of The Robots", "Ocean Days" }, fe.Rows);
			// Enter goes to the playback screen (400) with the selected movie; Back there returns to the menus.
			fe.Key(Keys.Enter);
			fe.WaitFor(() => AppState.CurrentScreen == 400 && BackgroundSlots.j == "VIDEO", 10);
			fe.Key(Keys.Back);
			fe.WaitFor(() => AppState.CurrentScreen != 400 && fe.MenuShown, 10);
			Assert.True(fe.Running);
		}
	}

	// Radio (screen 134) lists the stations of [Radio].
	[Fact]
	public void RadioListsTheStations()
	{
		using (var fe = Open(134))
		{
			Assert.Equal(new[] { "Local Radio", "Night Radio" }, fe.Rows);
			Assert.Equal("http://127.0.0.1:8000/radio.mp3", GameList.i[1].d);
		}
	}

	// Jukebox and Karaoke (custom menu types 24, 29) list the songs of DATA\JukeboxFiles.dat and
	// KaraokeFiles.dat after the rows that play or add the entire list; with the music on (0), Enter on a
	// song has the player play it, Enter on the entire-list row plays the list's songs in turn.
	[Fact]
	public void JukeboxAndKaraokePlayTheirLists()
	{
		// The audio stand-in writes each stream it plays to the standard error.
		var played = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(TextWriter.Synchronized(played));
		using (var fe = FrontEndFixture.Start(CustomMenu("24,Jukebox,0", "29,Karaoke,0"), "-glaunch"))
		{
			fe.Key(Keys.Enter);
			Built(fe);
			fe.WaitFor(() => AppState.CurrentScreen == 10 && fe.Rows.Length == 4, 10);
			Assert.Equal(new[] { "ENTIRELIST", "ADDENTIRELIST", "Quiet Morning", "Still Night" }, fe.Rows);
			fe.Form.Invoke((Action)(() => AppState.ol = 4));
			fe.Key(Keys.D0);
			fe.Key(Keys.Enter);
			fe.WaitFor(() => played.ToString().Contains("plays " + GameList.i[4].d), 10);
			fe.Key(Keys.Back);
			fe.WaitFor(() => AppState.CurrentScreen == 8 && fe.MenuShown, 10);
			fe.Key(Keys.Down);
			fe.Key(Keys.Enter);
			Built(fe);
			fe.WaitFor(() => AppState.CurrentScreen == 110 && fe.Rows.Length == 4, 10);
			Assert.Equal(new[] { "Empty Stage", "Silent Chorus" }, fe.Rows.Skip(2));
			fe.Form.Invoke((Action)(() => AppState.ol = 1));
			fe.Key(Keys.Enter);
			fe.WaitFor(() => played.ToString().Contains("plays " + GameList.i[3].d + "\n") && played.ToString().Contains("plays " + GameList.i[4].d), 10);
		}
		Console.SetError(error);
	}

	// A game page's hi row (command "hi") shows the page's game's hi-score table, kept in
	// DATA\MAMEHiScores.ini for the game's .hi file in MAME's hi folder (shipped for pacman; the games
	// with a description in DATA\hiscoredb), as a text page in the page viewer: the title, then the table
	// one row a line. The reader asks for .NET 4.5.1 or later in the machine's registry, which Windows
	// holds and Mono's registry does not: the test writes it there.
	[Fact]
	public void HiScoreRowShowsTheGamesTable()
	{
		using (Microsoft.Win32.RegistryKey framework = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full"))
			framework.SetValue("Release", 528040);
		Action<string> threeRows = app => File.WriteAllText(Path.Combine(app, "DATA", "MAMEHiScores.ini"),
			File.ReadAllText(Path.Combine(app, "DATA", "MAMEHiScores.ini")).Replace("|n|1|12,345|AAA", "|n|1|12,345|AAA|n|2|9,990|BBB|n|3|800|CCC"));
		using (var fe = FrontEndFixture.Start(threeRows))
		{
			AppState.MediaType = "";
			Show(fe, 0);
			fe.Form.Invoke((Action)(() =>
			{
				AppState.ol = 1;
				GameList.q = GameList.i[1];
				GameList.i[1].p = "hi";
			}));
			fe.Key(Keys.Enter);
			// On screen: lines of dark text on the white page, five of them.
			Func<int> lines = () =>
			{
				int count = 0;
				fe.Form.Invoke((Action)(() =>
				{
					using (Bitmap screen = fe.Screen())
						for (int y = 0, before = 0; y < screen.Height; y++)
						{
							float[] row = Enumerable.Range(0, screen.Width).Select(x => screen.GetPixel(x, y).GetBrightness()).ToArray();
							int left = Array.FindIndex(row, light => light > 0.9f), right = Array.FindLastIndex(row, light => light > 0.9f);
							int text = left >= 0 && row.Skip(left).Take(right - left).Any(light => light < 0.5f) ? 1 : 0;
							count += text > before ? 1 : 0;
							before = text;
						}
				}));
				return count;
			};
			fe.WaitFor(() => lines() == 5, 10);
		}
	}

	// The rules under the screens, called on the front end's form in a program folder of its own
	// (a copy of the shipped CONFIG, DATA and MEDIA) without the frame loop.
	static readonly Type MainForm = typeof(AppState).Assembly.GetType("MainForm");

	static object Call(string name, params object[] args)
	{
		object form = FormatterServices.GetUninitializedObject(MainForm);
		foreach (string timer in new[] { "b", "d", "e", "f" })
			MainForm.GetField(timer, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, new Timer());
		return MainForm.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(form, args);
	}

	static string App()
	{
		string data = AppDomain.CurrentDomain.BaseDirectory;
		while (!Directory.Exists(Path.Combine(data, "data", "CONFIG")))
			data = Path.GetDirectoryName(data.TrimEnd('/'));
		string app = Path.Combine(Path.GetTempPath(), "screens-tests", Guid.NewGuid().ToString("N"));
		foreach (string folder in new[] { "CONFIG", "DATA", "MEDIA" })
			foreach (string file in Directory.GetFiles(Path.Combine(data, "data", folder), "*", SearchOption.AllDirectories))
			{
				string copy = app + file.Substring(data.Length + 5);
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
		AppState.AppPath = app;
		AppState.bg = null;
		GameList.i = new GameList.GameEntry[101];
		return app;
	}

	// 001's item lines: type,name,para[,logo]; -1 opens MENU_para, 33 is a blank line, an application
	// takes its [ExternalApplications] slot; lines of another form are passed over.
	[Fact]
	public void CustomMenuItemsFollowTheEditorsFormat()
	{
		string app = App();
		var ini = new IniReader(Path.Combine(app, "CONFIG", "CustomMenu.ini"));
		ini.Write("GENERAL", "Enabled", "True");
		string[] items = { "0,MAME,0", "x,Bad,0", "-1,Games,3", "33,Line,0", "Notepad", "2,Notepad,1,note.png", "99,Unknown,0", "0,Long,0,logo,more" };
		for (int item = 0; item < items.Length; item++)
			ini.Write("ROOT", "ITEM_" + (item + 1), items[item]);
		ini.Write("MENU_3", "ITEM_1", "30,Pictures,0");
		RuntimeFlags2.j = false;
		CustomMenuState.a = false;
		AppState.CurrentScreen = 8;
		Call("gp", 0);
		Assert.Equal(new[] { "MAME", "Games", "Line", "Notepad" }, Enumerable.Range(1, AppState.ListCount).Select(row => GameList.i[row].e));
		Assert.Equal(new[] { "-|-STARTMAME-|-", "-|-MENU-|-", null, "-|-App-|-" }, Enumerable.Range(1, 4).Select(row => GameList.i[row].p));
		Assert.Equal(3203, GameList.i[2].u);
		Assert.Equal("---TEXT---", GameList.i[3].d);
		Assert.Equal(("note.png", 1, ConfigReader.ReadValue("ExternalApplications", "cmd_1", "")), (GameList.i[4].d, GameList.i[4].u, GameList.i[4].Info));
		AppState.CurrentScreen = 3203;
		Call("gp", 0);
		Assert.Equal(("Pictures", "-|-Pictures-|-"), (GameList.i[1].e, GameList.i[1].p));
		RuntimeFlags2.j = true;
		CustomMenuState.a = false;
		Assert.False((bool)Call("IsCustomMenuEnabled"));
	}

	// The music playlist: the audio files below a folder, written one a line to DATA\Playlist.txt, are
	// the list the player plays (Playlist.k from 1).
	[Fact]
	public void MusicPlaylistIsWrittenAndPlayed()
	{
		string app = App();
		string music = Directory.CreateDirectory(Path.Combine(app, "MUSIC", "Album")).FullName;
		foreach (string file in new[] { "one.mp3", "two.ogg", "cover.jpg" })
			File.WriteAllText(Path.Combine(music, file), "");
		Call("BuildMusicPlaylist", false, Path.Combine(app, "MUSIC"));
		string[] lines = File.ReadAllLines(Path.Combine(app, "DATA", "Playlist.txt")).Select(line => line.Trim()).ToArray();
		Assert.Equal(new[] { "one.mp3", "two.ogg" }, lines.Select(Path.GetFileName).OrderBy(name => name));
		Assert.Equal(lines, Playlist.k.Skip(1).Take(2));
		Assert.Equal("Emu", Playlist.i);
	}

	// The hi-score cache (DATA\MAMEHiScores.ini): a game's table kept there is given without running Hi2Txt;
	// a game without a hiscore description or without its .hi file has none.
	[Fact]
	public void HiScoresComeFromTheCache()
	{
		string app = App();
		AppOptions2.o = Directory.CreateDirectory(Path.Combine(app, "MAME", "hi")).Parent.FullName;
		File.WriteAllText(Path.Combine(AppOptions2.o, "hi", "pacman.hi"), "");
		HiScoreCache.a = new[] { "dkong ", "galaga ", "pacman ", "zaxxon " };
		HiScoreCache.b = null;
		bool changed = false;
		Assert.Equal("RANK|SCORE|NAME\r\n1|12,345|AAA", (string)Call("GetHiScoreText", "pacman", true, changed));
		Assert.Equal("", (string)Call("GetHiScoreText", "galaga", true, changed));
		Assert.Equal("", (string)Call("GetHiScoreText", "mspacman", true, changed));
	}

	// A movie's details come from its MOVIES row, without a lookup; an unknown one has none.
	[Fact]
	public void MovieDetailsComeFromTheDatabase()
	{
		App();
		Assert.Equal("", Call("GetMovieDetails", "", "Unknown Movie", null, true, true, "", "video", "", "", "", "", "", "", ""));
		object[] details = { "", "ocean days", null, true, true, "", "video", "", "", "", "", "", "", "" };
		object description = Call("GetMovieDetails", details);
		Assert.Equal(("A summer on the coast.", "1962", "Drama", "NOTCHECKED"), (description, details[8], details[9], details[13]));
	}

	// The selected game's artwork is looked up by ArtworkResolver in the MEDIA folders that
	// the start sets (MEDIA\MAME\SNAP, MARQUEE ...); a game without one has none.
	[Fact]
	public void SelectedGameArtworkComesFromTheMediaFolders()
	{
		string app = App();
		Call("SetMediaFolders");
		GameList.t = new GameList.TEntry[10002];
		AppState.CurrentScreen = 0;
		string Artwork(string rom, bool marquee)
		{
			bool a = false, b = false, c = false, d = false, e = false;
			return FileHelper.d(new GameList.GameEntry { d = rom, e = rom, p = rom }, ref a, ref b, ref c, ref d, ref e, true, true, 0, false, false, marquee, false, false, false, false, 0, true);
		}
		Assert.Equal(app + "\\MEDIA\\MAME\\SNAP\\pacman.png", Artwork("pacman", false));
		Assert.Equal("", Artwork("galaga", false));
	}
}
