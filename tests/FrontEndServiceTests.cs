using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Microsoft.CSharp;
using Xunit;

// The front end's settings, exit, weather, update, plug-in and online jobs (006, screens-b), each run
// from the front end's start; the web services answer from replacements in this process.
[Collection("FrontEnd")]
public class FrontEndServiceTests
{
    // Enter on the selected row carrying a menu command, as the loop hands it on once the list is ready
    // (ps 2): the front end's dispatcher (ActivateSelectedItem) acts on it.
    private static void Choose(FrontEndFixture fe, string command)
    {
        MethodInfo activate = fe.Form.GetType().GetMethod("ActivateSelectedItem", BindingFlags.Instance | BindingFlags.NonPublic);
        fe.Form.Invoke((Action)(() =>
        {
            if (command != null)
                GameList.i[AppState.ol].p = command;
            AppState.ps = 2;
            InputState.Command = "ENTER";
            activate.Invoke(fe.Form, new object[] { true, false });
            InputState.Command = "";
        }));
        if (!AppState.ExitRequested)
            fe.Frames(5);
    }

    // A method of the main form, run on its window's thread.
    private static void Run(FrontEndFixture fe, string name, params object[] args)
    {
        MethodInfo method = fe.Form.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
            .First(m => m.Name == name && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(a => a.GetType())));
        fe.Form.Invoke((Action)(() => method.Invoke(fe.Form, args)));
    }

    // The main menu made of these custom menu items, as 001 writes them (CONFIG\CustomMenu.ini, type,name,para).
    private static Action<string> Menu(params string[] items) => folder =>
    {
        var ini = new IniReader(Path.Combine(folder, "CONFIG", "CustomMenu.ini"));
        ini.Write("GENERAL", "Enabled", "True");
        for (int item = 0; item < items.Length; item++)
            ini.Write("ROOT", "ITEM_" + (item + 1), items[item]);
    };

    // The menu's Themes entry lists the THEMES folders; Enter on one writes it as [General] THEME,
    // and the loop saves the settings to disk and reloads the front end in that theme.
    [Fact]
    public void ThemePickerWritesTheChosenTheme()
    {
        using (var fe = FrontEndFixture.Start(folder =>
        {
            Menu("4,Themes,0")(folder);
            using (var copy = Process.Start("cp", "-a '" + Path.Combine(folder, "themes", "Default - Media Center") + "' '" + Path.Combine(folder, "themes", "Arcade") + "'"))
                copy.WaitForExit();
        }, "-glaunch"))
        {
            fe.Key(Keys.Enter);
            fe.WaitFor(() => AppState.CurrentScreen == 550, 10);
            Assert.Equal(new[] { "Arcade", "default - default", "Default - Media Center" }, fe.Rows);
            while (fe.Selected != 1)
                fe.Key(Keys.Up);
            fe.Key(Keys.Enter);
            fe.WaitFor(() => AppState.CurrentScreen == 8 && fe.MenuShown, 10);
            Assert.Contains("theme=arcade", File.ReadAllText(Path.Combine(fe.AppFolder, "CONFIG", "RalveRix.ini")).ToLower());
            Assert.Equal("\\THEMES\\Arcade\\MEDIA\\", BackupEnums.c);
        }
    }

    // The YouTube entry lists the videos the search service finds for the game last played
    // (Galaga from the MAME list, in demo mode); Enter on a row and again opens its player page in the
    // browser screen.
    [Fact]
    public void YouTubePageListsTheFoundVideos()
    {
        Web.Answers["https://youtube.googleapis.com/"] = "{\"items\": [{\"id\": {\"videoId\": \"abc123\"}, \"snippet\": {\"title\": \"Galaga high score\", \"description\": \"Stage 255\"}}]}";
        try
        {
            using (var fe = FrontEndFixture.Start(Menu("34,YouTube,0"), "-glaunch"))
            {
                Run(fe, "ChangeScreen", 0, true, false, true);
                fe.Frames(2);
                AppState.ol = Array.IndexOf(fe.Rows, "Galaga") + 1;
                RuntimeFlags2.t = -2;
                Run(fe, "LaunchGame", "");
                fe.Key(Keys.Back);
                fe.WaitFor(() => AppState.CurrentScreen == 8 && fe.MenuShown, 10);
                fe.Key(Keys.Enter);
                fe.WaitFor(() => AppState.CurrentScreen == 503 && fe.Rows.Length == 3, 10);
                Assert.Equal(new[] { "Galaga high score ", "Stage 255", "[YouTube]" }, fe.Rows);
                Assert.Contains(Web.Asked, uri => uri.Contains("q=galaga&"));
                fe.Key(Keys.Enter);
                fe.WaitFor(() => AppState.CurrentScreen == 504, 10);
                fe.Key(Keys.Enter);
                fe.WaitFor(() => AppState.CurrentScreen == 30, 10);
                Assert.Equal("https://online.player.example/youtubefullscreen_4.aspx?v=abc123", GameList.i[AppState.ol].d);
                // The player page runs (its page flags, AppState.ll, read by EmulatorConfig.CurrentIndex), and Back shows the list again.
                int logged = fe.Log.Length;
                fe.Frames(30);
                Assert.DoesNotContain("Consecutive Exceptions", fe.Log.Substring(logged));
                fe.Key(Keys.Back);
                fe.WaitFor(() => AppState.CurrentScreen == 504 && fe.Shows(AppState.rs), 10);
            }
        }
        finally
        {
            Web.Answers.Clear();
        }
    }

    // Log Off User ends the front end, which then starts the login screen (004) from its folder.
    [Fact]
    public void LogOffUserStartsTheLoginScreen()
    {
        using (var fe = FrontEndFixture.Start(folder =>
        {
            string probe = Path.Combine(folder, "Login.exe");
            File.Delete(probe);
            File.WriteAllText(probe, "#!/bin/sh\ntouch \"$(dirname \"$0\")/login-started\"\n");
            using (var chmod = Process.Start("chmod", "+x '" + probe + "'"))
                chmod.WaitForExit();
        }))
        {
            Choose(fe, "-|-LogOffUser-|-");
            Assert.Equal(0, fe.WaitForExit());
            fe.WaitFor(() => File.Exists(Path.Combine(fe.AppFolder, "login-started")), 10);
        }
    }

    // The crash report: a frame loop that keeps failing ends the front end, with the first and
    // the last exception in the log.
    [Fact]
    public void FailingFrameLoopEndsWithTheCrashReport()
    {
        using (var fe = FrontEndFixture.Start())
        {
            fe.Form.Invoke((Action)(() => GameList.i = null));
            fe.WaitForExit(60);
            Assert.Contains("21 Consecutive Exceptions Occured: Exiting", fe.Log);
            Assert.Contains("First Exception:", fe.Log);
            Assert.Contains("RalveRix exits", fe.Log);
        }
    }

    // The crash report after a failed reload: a theme whose picture is no picture is picked, the
    // reload fails and the front end ends with that failure as the report's first exception.
    [Fact]
    public void FailedThemeReloadIsTheCrashReportsFirstException()
    {
        using (var fe = FrontEndFixture.Start(folder =>
        {
            Menu("4,Themes,0")(folder);
            string broken = Path.Combine(folder, "themes", "Broken");
            using (var copy = Process.Start("cp", "-a '" + Path.Combine(folder, "themes", "Default - Media Center") + "' '" + broken + "'"))
                copy.WaitForExit();
            File.Delete(Path.Combine(broken, "MEDIA", "MenuBak.png"));
            File.WriteAllText(Path.Combine(broken, "MEDIA", "MenuBak.png"), "no picture");
        }, "-glaunch"))
        {
            fe.Key(Keys.Enter);
            fe.WaitFor(() => AppState.CurrentScreen == 550, 10);
            while (fe.Selected != 1)
                fe.Key(Keys.Up);
            fe.Key(Keys.Enter);
            fe.WaitForExit(30);
            Assert.Contains("First Exception:", fe.Log);
            Assert.Contains("at MainForm.LoadThemeTextures", fe.Log);
        }
    }

    private const string TromsoWeather = "{\"weather\":[{\"main\":\"Snow\",\"icon\":\"13d\"}],\"main\":{\"temp\":-3.5,\"feels_like\":-8,\"humidity\":90},\"wind\":{\"speed\":6,\"deg\":10},\"name\":\"Tromso\",\"cod\":200}";

    // The weather view of [Weather] Code is made at the start; the weather page asks the weather
    // service for that city.
    [Fact]
    public void WeatherPageAsksForTheConfiguredCity()
    {
        Web.Answers["https://api.openweathermap.org/"] = TromsoWeather;
        try
        {
            using (var fe = FrontEndFixture.Start(folder =>
            {
                Menu("43,Weather,0")(folder);
                File.AppendAllText(Path.Combine(folder, "CONFIG", "RalveRix.ini"), "\r\n[Weather]\r\nCode=Tromso\r\n");
            }, "-glaunch"))
            {
                Assert.NotNull(AppHost.WeatherForm);
                fe.Key(Keys.Enter);
                fe.WaitFor(() => AppState.CurrentScreen == 1170, 10);
                Assert.Contains(Web.Asked, uri => uri.StartsWith("https://api.openweathermap.org/data/2.5/weather?q=Tromso&"));
                // The answer's weather is drawn in the middle of the screen, below the menu's one row.
                fe.WaitFor(() => fe.Shows(new System.Drawing.Rectangle(0, AppState.ScreenHeight / 4, AppState.ScreenWidth, AppState.ScreenHeight / 2)), 10);
            }
        }
        finally
        {
            Web.Answers.Clear();
            AppHost.k = null;
        }
    }

    // After a game: the game's return makes a new display, and the weather page draws the
    // answer on it (its wind and humidity rows, below the middle of the screen).
    [Fact]
    public void WeatherPageShowsTheAnswerAfterAGame()
    {
        Web.Answers["https://api.openweathermap.org/"] = TromsoWeather;
        try
        {
            using (var fe = FrontEndFixture.Start(folder =>
            {
                Menu("1,Fake System,1", "43,Weather,0")(folder);
                File.AppendAllText(Path.Combine(folder, "CONFIG", "RalveRix.ini"), "\r\n[Weather]\r\nCode=Tromso\r\n");
            }, "-glaunch"))
            {
                fe.Key(Keys.Enter);
                fe.WaitFor(() => fe.MenuShown && fe.SelectedRow == "Maze Runner", 10);
                fe.Key(Keys.Enter, 0);
                fe.WaitFor(() => File.Exists(Path.Combine(fe.AppFolder, "EMULATORS", "FakeEmu", "fakeemu.out")) && fe.MenuShown, 30);
                fe.Key(Keys.Back);
                fe.WaitFor(() => fe.MenuShown && fe.SelectedRow == "Fake System", 10);
                fe.Key(Keys.Down);
                fe.Key(Keys.Enter);
                fe.WaitFor(() => AppState.CurrentScreen == 1170, 10);
                fe.WaitFor(() => fe.Shows(new System.Drawing.Rectangle(0, AppState.ScreenHeight / 2, AppState.ScreenWidth, AppState.ScreenHeight / 4)), 10);
            }
        }
        finally
        {
            Web.Answers.Clear();
            AppHost.k = null;
        }
    }

    // Setup asks the online service for this front end's link; not linked yet, the connection
    // screen shows the code and polls until the account is linked, then stores the user and starts the
    // online login with the hardware report (the sign-in stand-in refuses).
    [Fact]
    public void SetupShowsTheLinkCodeUntilTheAccountIsLinked()
    {
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Software\\RalveRixOnline", false);
        Web.Answers["https://online.arcadeportal.example/utility.aspx?u=&p="] = "x||-||x||-||K7Q2||-||||-||";
        try
        {
            using (var fe = FrontEndFixture.Start())
            {
                Choose(fe, "-|-SETUP-|-");
                fe.WaitFor(() => AppState.na == 89, 10);
                Assert.Equal(new[] { "Change Emulator", "Edit ROM folder" }, fe.Rows);
                // The code shows below "Enter code:", 9.1 lines under the screen's first line, while the poll goes unanswered.
                int line = RuntimeFlags2.r[StringUtil.s("W")].Height;
                fe.WaitFor(() => fe.Shows(new System.Drawing.Rectangle(0, AppState.ScreenHeight / 5 + line * 9, AppState.ScreenWidth / 4, line)), 10);
                fe.WaitFor(() => Web.Asked.Any(uri => uri.Contains("?c=K7Q2")), 10);
                Web.Answers["https://online.arcade-portal.example/utility.aspx?c=K7Q2"] = "x||-||x||-||K7Q2||-||player1||-||secret";
                fe.WaitFor(() => fe.Log.Contains("Online login of player1: refused"), 15);
                Assert.Equal("player1", AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "U", "").ToString());
                Assert.Equal(0, EmulatorConfig.u);
            }
        }
        finally
        {
            Web.Answers.Clear();
        }
    }

    // The Screen Saver entry runs attract mode: a random game of the system last opened, started
    // through the launcher's attract path (the fake emulator writes its arguments and ends by itself);
    // then the front end is back with its display.
    [Fact]
    public void ScreenSaverPlaysAGameOfTheLastOpenedSystem()
    {
        using (var fe = FrontEndFixture.Start())
        {
            string output = Path.Combine(fe.AppFolder, "EMULATORS", "FakeEmu", "fakeemu.out");
            EmulatorConfig.CurrentIndex = 1;
            Choose(fe, "-|-SCREENIE-|-");
            fe.WaitFor(() => File.Exists(output), 20);
            Assert.Contains("Attract mode: ", fe.Log);
            Assert.Matches("ROMS.FakeSystem.(Maze Runner|Space Rocks).rom -game (Maze Runner|Space Rocks)", File.ReadAllText(output));
            fe.WaitFor(() => fe.MenuShown, 20);
            fe.Frames(30);
            Assert.DoesNotContain("Consecutive Exceptions", fe.Log);
        }
    }

    // -artworkdownload runs the download pass alone: it asks the media catalog for its systems,
    // a system's media kinds and files, downloads a game's missing snap through the catalog and ends.
    [Fact]
    public void ArtworkDownloadFetchesAMissingSnapFromTheCatalog()
    {
        const string catalog = "http://assets.media-catalog.example/Media_Search_RalveRix.aspx";
        Web.Answers[catalog + "getsystems=1"] = "MAME\r\nFake System";
        Web.Answers[catalog + "gettypes=1&system=mame"] = "snap";
        Web.Answers[catalog + "getfiles=1&system=mame&folder=snap"] = "galaga.png";
        Web.Answers["http://assets2.media-catalog.example/Media_Search_RalveRix___download_eq_1___file_eq_galaga.png"] = "snap picture";
        try
        {
            using (var fe = FrontEndFixture.Start("-artworkdownload"))
            {
                Assert.Equal(0, fe.WaitForExit(60));
                Assert.Equal("snap picture", File.ReadAllText(Path.Combine(fe.AppFolder, "MEDIA", "MAME", "SNAP", "galaga.png")));
            }
        }
        finally
        {
            Web.Answers.Clear();
        }
    }

    // The rules under the jobs, called on the front end's form in a program folder of its own (a copy
    // of the shipped CONFIG and THEMES) without the frame loop.
    private static readonly Type MainForm = typeof(AppState).Assembly.GetType("MainForm");

    private static object Call(string name, params object[] args)
    {
        object form = FormatterServices.GetUninitializedObject(MainForm);
        return MainForm.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
            .First(method => method.Name == name && method.GetParameters().Length == args.Length).Invoke(form, args);
    }

    private static string App()
    {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "data", "CONFIG")))
            root = Path.GetDirectoryName(root.TrimEnd('/'));
        string app = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));
        using (var copy = Process.Start("cp", "-a '" + Path.Combine(root, "data") + "/.' '" + app + "'"))
            copy.WaitForExit();
        AppState.AppPath = app;
        AppState.bg = null;
        AppState.ExitRequested = false;
        Logger.LogPath = Path.Combine(app, "LOG", "RalveRix.log");
        GameList.i = new GameList.GameEntry[101];
        GameList.Items = new GameList.GameEntry[201];
        return app;
    }

    // A newer version found at the start is offered in the confirm box; Enter there sends the
    // download request, and when it fails the front end writes its restart batch (DATA\runit.bat), runs
    // it and ends.
    [Fact]
    public void UpdateOfferSendsTheDownloadRequest()
    {
        Web.Answers["https://updates.example/infoae.php"] = "<info><version>20.01</version></info>";
        try
        {
            using (var fe = FrontEndFixture.Start())
            {
                fe.WaitFor(() => AppState.gq.a && AppState.gq.b == 6 && AppState.gq.e == 1.0, 20);
                fe.Frames(2);
                Assert.True(fe.Shows(new System.Drawing.Rectangle(AppState.ScreenWidth - DisplayInfo.x.cbn.a() - 20, AppState.ScreenHeight - DisplayInfo.x.cbn.b() - 20, DisplayInfo.x.cbn.a(), DisplayInfo.x.cbn.b())));
                fe.Key(Keys.Enter, 0);
                fe.WaitForExit(60);
                Assert.Contains(Web.Asked, uri => uri.StartsWith("https://updates.example/download.php?ultrannewrand="));
                Assert.Contains(".exe -quick", File.ReadAllText(Path.Combine(fe.AppFolder, "DATA", "runit.bat")));
            }
        }
        finally
        {
            Web.Answers.Clear();
        }
    }

    // A newer version on the update server is written to DATA\AutoUpdate\Config.ini for
    // the loop to offer (the version the prompt expects, 19.98); an older one writes nothing.
    [Fact]
    public void UpdateCheckWritesTheOfferOnlyForANewerVersion()
    {
        string app = App();
        string offer = Path.Combine(app, "DATA", "AutoUpdate", "Config.ini");
        try
        {
            Web.Answers["https://updates.example/infoae.php"] = "<info><version>19.50</version></info>";
            Call("CheckForUpdate");
            Assert.False(File.Exists(offer));
            Web.Answers["https://updates.example/infoae.php"] = "<info><version>20.01</version></info>";
            Call("CheckForUpdate");
            Assert.Contains("update=true", File.ReadAllText(offer).ToLower());
            Assert.Contains("version=19.98", File.ReadAllText(offer).ToLower());
            Assert.Contains(Web.Asked, uri => uri.StartsWith("https://updates.example/infoae.php?rnd="));
        }
        finally
        {
            Web.Answers.Clear();
        }
    }

    // After the loop, a shut down (or restart, log off) of this machine goes only to the log.
    [Fact]
    public void ShutdownIsOnlyLogged()
    {
        App();
        AppState.bj = 1;
        Call("RunExitAction");
        Assert.Contains("Power request (not carried out here): Shut down", File.ReadAllText(Logger.LogPath));
        Assert.Equal(0, AppState.bj);
    }

    // An enabled [PlugIn_n] whose name is a DLL in PlugIns is loaded and initialised with
    // the front end's version; with none the list hooks let lists open.
    [Fact]
    public void EnabledPlugInIsLoadedAndInitialised()
    {
        string app = App();
        AudioPlayer.PlugIns = new object[0];
        Assert.True(AudioPlayer.chi("MAME"));
        Directory.CreateDirectory(Path.Combine(app, "PlugIns"));
        var options = new CompilerParameters { OutputAssembly = Path.Combine(app, "PlugIns", "Probe.dll") };
        CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
            "public class Probe { public string Name = \"Probe\"; public string Version = \"1.0\"; public string Author = \"Tests\"; public string PluginVersion = \"2\";" +
            " public bool Initialize(string version) { return version == \"19.98\"; } public bool ListOpening(string list) { return list != \"MAME\"; } }");
        Assert.Empty(built.Errors);
        File.AppendAllText(Path.Combine(app, "CONFIG", "RalveRix.ini"), "\r\n[PlugIn_1]\r\nEnabled=True\r\nname=probe.dll\r\n[PlugIn_2]\r\nEnabled=False\r\nname=probe.dll\r\n");
        try
        {
            Call("LoadPlugIns");
            Assert.Single(AudioPlayer.PlugIns);
            Assert.Contains("PlugIn: \"Probe\" Initialized OK", File.ReadAllText(Logger.LogPath));
            Assert.False(AudioPlayer.chi("MAME"));
        }
        finally
        {
            AudioPlayer.PlugIns = new object[0];
        }
    }

    // A loaded plug-in is a registered add-in: the custom menu's AddIn row opens the add-in
    // screen (4000), which shows its name, and the front end runs on.
    [Fact]
    public void AddInRowShowsTheLoadedPlugIn()
    {
        using (var fe = FrontEndFixture.Start(folder =>
        {
            Menu("47,AddIn,1")(folder);
            Directory.CreateDirectory(Path.Combine(folder, "PlugIns"));
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = Path.Combine(folder, "PlugIns", "Board.dll") },
                "public class Board { public string Name = \"Board\"; public string PluginVersion = \"2\"; public bool Initialize(string version) { return true; } }").Errors);
            File.AppendAllText(Path.Combine(folder, "CONFIG", "RalveRix.ini"), "\r\n[PlugIn_1]\r\nEnabled=True\r\nname=board.dll\r\n");
        }, "-glaunch"))
        {
            fe.Key(Keys.Enter);
            fe.WaitFor(() => AppState.CurrentScreen == 4000, 10);
            fe.Frames(20);
            Assert.True(fe.Running);
            Assert.Equal("Board", AppState.CurrentGameInfo.blr);
        }
    }

    // The YouTube search answer becomes a feed, and the feed list one row a wrapped
    // title or description line, then a link row carrying the video's player page.
    [Fact]
    public void VideoSearchAnswerBecomesFeedRows()
    {
        App();
        AppState.SelectedGameName = "Pac-Man";
        int width = AppState.sx;
        AppState.sx = 4000;
        Web.Answers["https://youtube.googleapis.com/"] = "{\"items\": [{\"id\": {\"videoId\": \"abc123\"}, \"snippet\": {\"title\": \"Pac-Man world record\", \"description\": \"A perfect game\"}}," +
            " {\"id\": {\"videoId\": \"def456\"}, \"snippet\": {\"title\": \"Pac-Man ghosts\", \"description\": \"How they move\"}}]}";
        try
        {
            Call("SearchYouTubeFeed", "", false);
        }
        finally
        {
            Web.Answers.Clear();
            AppState.sx = width;
        }
        Assert.Contains(Web.Asked, uri => uri.StartsWith("https://youtube.googleapis.com/youtube/v3/search?") && uri.Contains("q=pac-man"));
        var rows = Enumerable.Range(1, AppState.ListCount).Select(row => (GameList.i[row].e.Trim(), GameList.i[row].d)).ToArray();
        Assert.Equal(new[] { "Pac-Man world record", "A perfect game", "[YouTube]", "", "Pac-Man ghosts", "How they move", "[YouTube]" }, rows.Select(row => row.Item1));
        Assert.Equal("https://online.player.example/youtubefullscreen_4.aspx?v=abc123", rows[2].Item2);
    }

    // The web as the front end sees it in these tests: the services' addresses answer from here (a
    // request with no answer set fails, as an unreachable service does).
    private sealed class Web : IWebRequestCreate
    {
        public static readonly Dictionary<string, string> Answers = new Dictionary<string, string>();
        public static readonly List<string> Asked = new List<string>();

        static Web()
        {
            foreach (string prefix in new[] { "https://updates.example/", "https://online.arcadeportal.example/", "https://online.arcade-portal.example/", "https://api.openweathermap.org/data/2.5/weather?q=Tromso", "https://youtube.googleapis.com/", "http://assets.media-catalog.example/", "http://assets2.media-catalog.example/" })
                WebRequest.RegisterPrefix(prefix, new Web());
        }

        // Plain http requests (the media catalog's web client needs a real HTTP request) go to a
        // listener on this machine, which answers as Answer does.
        private static readonly HttpListener Loopback = new HttpListener();
        private static int port;

        public WebRequest Create(Uri uri)
        {
            lock (Asked)
                Asked.Add(uri.ToString());
            if (uri.Scheme != "http")
                return new TextRequest(uri, (asked, posted) => Answer(asked + posted));
            lock (Loopback)
                if (!Loopback.IsListening)
                {
                    var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                    free.Start();
                    port = ((IPEndPoint)free.LocalEndpoint).Port;
                    free.Stop();
                    Loopback.Prefixes.Add("http://127.0.0.1:" + port + "/");
                    Loopback.Start();
                    new System.Threading.Thread(Serve) { IsBackground = true }.Start();
                }
            HttpWebRequest request = WebRequest.CreateHttp("http://127.0.0.1:" + port + "/" + uri.Host + uri.PathAndQuery);
            request.Proxy = null;
            return request;
        }

        private static void Serve()
        {
            while (true)
            {
                HttpListenerContext context = Loopback.GetContext();
                string answer = Answer("http:/" + context.Request.RawUrl + new StreamReader(context.Request.InputStream).ReadToEnd());
                byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
                context.Response.StatusCode = answer == null ? 404 : 200;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        // The answer whose key begins the address followed by the posted form, if any.
        private static string Answer(string asked) => Answers.Where(entry => asked.StartsWith(entry.Key)).Select(entry => entry.Value).FirstOrDefault();
    }
}
