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
        AppState.bpz = app;
        AppState.bg = null;
        Logger.LogPath = Path.Combine(app, "LOG", "RalveRix.log");
        GameList.i = new GameList.GameEntry[101];
        GameList.Items = new GameList.GameEntry[201];
        return app;
    }

    // Job 22's rule: a newer version on the update server is written to DATA\AutoUpdate\Config.ini for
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

    // Job 23's rule: after the loop, LogOffUser's program (login.exe beside the front end, here a probe)
    // is started, and a shut down goes only to the log.
    [Fact]
    public void ExitActionStartsTheLoginProgramAndOnlyLogsTheShutdown()
    {
        string app = App();
        string probe = Path.Combine(app, "Login.exe");
        File.Delete(probe);
        File.WriteAllText(probe, "#!/bin/sh\ntouch \"$(dirname \"$0\")/login-started\"\n");
        using (var chmod = Process.Start("chmod", "+x '" + probe + "'"))
            chmod.WaitForExit();
        RuntimeFlags.a = app + "\\login.exe";
        AppState.bj = 1;
        Call("RunExitAction");
        for (int wait = 0; wait < 100 && !File.Exists(Path.Combine(app, "login-started")); wait++)
            System.Threading.Thread.Sleep(50);
        Assert.True(File.Exists(Path.Combine(app, "login-started")));
        Assert.Contains("Power request (not carried out here): Shut down", File.ReadAllText(Logger.LogPath));
        Assert.Equal(0, AppState.bj);
    }

    // Job 16's rule: the theme picker lists the THEMES folders, the current theme selected.
    [Fact]
    public void ThemeListHoldsTheThemeFolders()
    {
        App();
        Call("sh");
        Assert.Equal(2, AppState.oj);
        Assert.Equal(new[] { "default - default", "Default - Media Center" }, new[] { GameList.i[1].d, GameList.i[2].d });
        Assert.Equal(2, AppState.ol);
    }

    // Job 21's rule: an enabled [PlugIn_n] whose name is a DLL in PlugIns is loaded and initialised with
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

    // Job 14's rule: the weather view is made for the [Weather] Code city and asks the weather service
    // for it (the -|-WEATHER-|- command refreshes it).
    [Fact]
    public void WeatherViewAsksForTheConfiguredCity()
    {
        string app = App();
        File.AppendAllText(Path.Combine(app, "CONFIG", "RalveRix.ini"), "\r\n[Weather]\r\nCode=Tromso\r\n");
        AppHost.c = new DisplayDevice(null, 320, 240, true, false, false, false);
        AppHost.k = null;
        object form = FormatterServices.GetUninitializedObject(MainForm);
        MainForm.GetMethod("CreateWeatherView", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
        Assert.NotNull(AppHost.WeatherForm);
        Web.Answers["https://api.openweathermap.org/"] = "{\"weather\":[{\"main\":\"Snow\",\"icon\":\"13d\"}],\"main\":{\"temp\":-3.5,\"feels_like\":-8,\"humidity\":90},\"wind\":{\"speed\":6,\"deg\":10},\"name\":\"Tromso\",\"cod\":200}";
        try
        {
            AppHost.k.Refresh();
            Assert.Contains(Web.Asked, uri => uri.StartsWith("https://api.openweathermap.org/data/2.5/weather?q=Tromso&"));
        }
        finally
        {
            Web.Answers.Clear();
            AppHost.k = null;
        }
    }

    // Job 14's feed rule: the YouTube search answer becomes a feed, and the feed list one row a wrapped
    // title or description line, then a link row carrying the video's player page.
    [Fact]
    public void VideoSearchAnswerBecomesFeedRows()
    {
        App();
        AppState.SelectedGameName = "Pac-Man";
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
        }
        Assert.Contains(Web.Asked, uri => uri.StartsWith("https://youtube.googleapis.com/youtube/v3/search?") && uri.Contains("q=pac-man"));
        var rows = Enumerable.Range(1, AppState.oj).Select(row => (GameList.i[row].e.Trim(), GameList.i[row].d)).ToArray();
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
            foreach (string prefix in new[] { "https://updates.example/", "https://api.openweathermap.org/data/2.5/weather?q=Tromso", "https://youtube.googleapis.com/" })
                WebRequest.RegisterPrefix(prefix, new Web());
        }

        public WebRequest Create(Uri uri)
        {
            lock (Asked)
                Asked.Add(uri.ToString());
            string answer = Answers.Where(entry => uri.ToString().StartsWith(entry.Key)).Select(entry => entry.Value).FirstOrDefault();
            return new Request(uri, answer);
        }

        private sealed class Request : WebRequest
        {
            private readonly Uri uri;
            private readonly string answer;

            public Request(Uri uri, string answer)
            {
                this.uri = uri;
                this.answer = answer;
            }

            public override Uri RequestUri => uri;
            public override string Method { get; set; }
            public override WebHeaderCollection Headers { get; set; } = new WebHeaderCollection();
            public override ICredentials Credentials { get; set; }
            public override IWebProxy Proxy { get; set; }
            public override int Timeout { get; set; }

            public override WebResponse GetResponse()
            {
                if (answer == null)
                    throw new WebException("no answer from " + uri.Host);
                return new Response(answer);
            }
        }

        private sealed class Response : WebResponse
        {
            private readonly byte[] body;

            public Response(string body)
            {
                this.body = Encoding.UTF8.GetBytes(body);
            }

            public override long ContentLength { get => body.Length; set { } }
            public override WebHeaderCollection Headers => new WebHeaderCollection();
            public override Stream GetResponseStream() => new MemoryStream(body);
        }
    }
}
