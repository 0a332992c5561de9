using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

// The front end's game jobs (006): MAME lists from DATA\gamelist.txt, emulator systems and their rom
// folders, external applications, launching through DATA\runitgame.bat and the cmd.exe stand-in (the
// fake emulator writes its arguments to fakeemu.out), play counts and favourites. Each test starts
// the front end on a temp copy of the data and opens screens and launches as its menu commands do.
[Collection("FrontEnd")]
public class FrontEndGameTests
{
    static FrontEndGameTests() => Environment.SetEnvironmentVariable("FAKEEMU_SECONDS", "1");

    // A method of the main form, run on its window's thread.
    private static object Call(FrontEndFixture fe, string name, params object[] args)
    {
        MethodInfo method = fe.Form.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
            .First(m => m.Name == name && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(args.Select(a => a.GetType())));
        return fe.Form.Invoke((Func<object>)(() => method.Invoke(fe.Form, args)));
    }

    // Opens a screen with the list type a menu command sets (AppState.MediaType), as the list commands do.
    private static void Open(FrontEndFixture fe, int screen, string list = "")
    {
        AppState.MediaType = list;
        Call(fe, "ChangeScreen", screen, true, false, true);
        fe.WaitFor(() => !fe.Building, 10);
    }

    // A menu row with the given command, confirmed as Enter confirms it. The key is set on the
    // window's thread for the confirm only, and let go as the loop's pass lets go of it (else the
    // pass would confirm again on the screen the command opens); then the screen is built.
    private static void Command(FrontEndFixture fe, string command)
    {
        fe.Form.Invoke((Action)(() =>
        {
            GameList.i[AppState.ol].p = command;
            InputState.Command = "ENTER";
            AppState.ps = 2;
            AppState.oa = 0;
            Call(fe, "ActivateSelectedItem", true, true);
            InputState.Command = "";
        }));
        fe.Frames(2);
        fe.WaitFor(() => !fe.Building, 10);
    }

    private static void Select(FrontEndFixture fe, string row) => AppState.ol = Array.IndexOf(fe.Rows, row) + 1;

    // A launcher as the frame loop calls it once the launch fade has run down.
    private static void Launch(FrontEndFixture fe, params object[] args)
    {
        RuntimeFlags2.t = -2;
        Call(fe, "LaunchGame", args);
    }

    private static string Output(FrontEndFixture fe, string folder) => File.ReadAllText(Path.Combine(fe.AppFolder, "EMULATORS", folder, "fakeemu.out")).Trim();

    [Fact]
    public void MameListsShowTheGamesOfTheOpenedList()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start())
        {
            Open(fe, 0);
            Assert.Equal(new[] { "Pac-Man (Midway)", "Galaga", "Metal Slug", "Street Fighter II" }, fe.Rows);
            Open(fe, 0, "VERTICAL");
            Assert.Equal(new[] { "Galaga" }, fe.Rows);
            Open(fe, 0, "NEOGEO");
            Assert.Equal(new[] { "Metal Slug" }, fe.Rows);
            // The list rebuild with MAME in its demo mode (demo.exe) is skipped: the menu goes on (state 16).
            double fade = RuntimeFlags2.t;
            int state = AppState.na;
            RuntimeFlags2.t = -2;
            int after = 0;
            // Read on the window's thread: the loop's next pass takes state 16 on to 5.
            fe.Form.Invoke((Action)(() => { Call(fe, "RunMameListUpdate"); after = AppState.na; }));
            Assert.Equal(16, after);
            // The front end's state is static: put back what the next start in this process reads.
            RuntimeFlags2.t = fade;
            AppState.na = state;
            Assert.Equal(4, File.ReadAllLines(Path.Combine(fe.AppFolder, "DATA", "gamelist.txt")).Length);
        }
    }

    [Fact]
    public void FavouritesAreAddedAndDeleted()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start())
        {
            FavoriteStore.Set(0, "sf2", true);
            Command(fe, "-|-MAMEF-|-");
            Assert.Equal(new[] { "Street Fighter II" }, fe.Rows);
            FavoriteStore.cgz();
            Open(fe, 0, "FAV");
            Assert.Empty(fe.Rows);
        }
    }

    // [General] keys a user sets, added to the shipped ones.
    private static Action<string> General(string keys) => app =>
    {
        string ini = Path.Combine(app, "CONFIG", "RalveRix.ini");
        File.WriteAllText(ini, File.ReadAllText(ini).Replace("[General]\r\n", "[General]\r\n" + keys));
    };

    [Fact]
    public void FavoritesOpenOnTheirFirstRowAfterALowerRowOfAnotherList()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start(General("SingleMenu=True\r\nShowFavorites=True\r\n")))
        {
            FavoriteStore.Set(0, "galaga", true);
            Choose(fe, Resources.AppSettings.MenuMameAll);
            fe.WaitFor(() => fe.MenuShown && fe.Rows.Contains("Street Fighter II"), 10);
            while (fe.SelectedRow != "Street Fighter II")
                fe.Key(Keys.Down);
            fe.Key(Keys.Back);
            fe.WaitFor(() => AppState.CurrentScreen == 8 && fe.MenuShown, 10);
            Choose(fe, Resources.AppSettings.MenuFavorites);
            fe.WaitFor(() => AppState.CurrentScreen == 0 && fe.Rows.SequenceEqual(new[] { "Galaga" }), 10);
            fe.Frames(20);
            Assert.True(fe.Running);
            Assert.Equal(1, fe.Selected);
            // The list's header reads as a word.
            Assert.Equal("Favorites", AppState.CurrentGameInfo.blr);
        }
    }

    [Fact]
    public void MameListRowsOfTheShippedSettingsListTheirGames()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start())
        {
            FavoriteStore.a(0, "pacman", true, true);
            Choose(fe, Resources.AppSettings.MenuMame);
            fe.WaitFor(() => fe.MenuShown && fe.Rows.Contains(Resources.AppSettings.MenuNeoGeo), 10);
            Assert.Subset(new System.Collections.Generic.HashSet<string>(fe.Rows), new System.Collections.Generic.HashSet<string> { Resources.AppSettings.MenuOriginal,
                Resources.AppSettings.MenuNotPlayed, Resources.AppSettings.MenuHorizontal, Resources.AppSettings.MenuVertical, Resources.AppSettings.MenuCps });
            Choose(fe, Resources.AppSettings.MenuNotPlayed);
            fe.WaitFor(() => AppState.CurrentScreen == 0 && fe.MenuShown && fe.Rows.SequenceEqual(new[] { "Galaga", "Metal Slug", "Street Fighter II" }), 10);
            fe.Key(Keys.Back);
            fe.WaitFor(() => AppState.CurrentScreen != 0 && fe.MenuShown, 10);
            Choose(fe, Resources.AppSettings.MenuNeoGeo);
            fe.WaitFor(() => AppState.CurrentScreen == 0 && fe.Rows.SequenceEqual(new[] { "Metal Slug" }), 10);
        }
    }

    [Fact]
    public void RandomRowPlaysAGameOfTheLists()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start(General("SingleMenu=True\r\nShowRandomGame=True\r\n")))
        {
            Choose(fe, Resources.AppSettings.MenuRandom);
            fe.WaitFor(() => AppState.CurrentScreen == 700 && fe.MenuShown && fe.Rows.SequenceEqual(new[] { Resources.AppSettings.RandomGameText }), 10);
            string rom = GameList.q.d;
            Choose(fe, Resources.AppSettings.RandomGameText, 0);
            fe.WaitFor(() => Ran(fe, "MAME") || Ran(fe, "FakeEmu"), 30);
            Assert.Contains(rom, Output(fe, Ran(fe, "MAME") ? "MAME" : "FakeEmu"));
        }
    }

    // Search: the Search row opens the on-screen keyboard (screen 2010), letters type
    // on it, a click on a key types it once, and Backspace deletes; Enter presses ENT (the highlight
    // goes there after typing) and lists the games found (2011); Enter plays the one found.
    [Fact]
    public void SearchKeysTypeOnTheKeyboardAndTheGameFoundPlays()
    {
        string ini = Path.Combine("CONFIG", "RalveRix.ini");
        using (FrontEndFixture fe = FrontEndFixture.Start(app => File.WriteAllText(Path.Combine(app, ini), File.ReadAllText(Path.Combine(app, ini)).Replace("[General]\r\n", "[General]\r\nSingleMenu=True\r\nShowSearch=True\r\n"))))
        {
            Choose(fe, Resources.AppSettings.MenuSearch);
            Assert.Equal(2010, AppState.CurrentScreen);
            fe.Key(Keys.M);
            fe.Key(Keys.E);
            // T (row 2, column 5 of the 800 x 600 keyboard: x 346 to 397, y 381 to 432, MainForm.Pointer.cs),
            // clicked through the X pointer; then the pointer leaves the keys (the key under it is the highlighted one).
            Point t = (Point)fe.Form.Invoke((Func<Point>)(() => fe.Form.PointToScreen(new Point(371, 406))));
            Process.Start("xdotool", "mousemove " + t.X + " " + t.Y + " click 1").WaitForExit();
            fe.Frames(20);
            Process.Start("xdotool", "mousemove 0 0").WaitForExit();
            foreach (Keys key in new[] { Keys.X, Keys.Back })
                fe.Key(key);
            Assert.Equal("MET ", AppState.rl);
            fe.Key(Keys.Enter);
            fe.WaitFor(() => !fe.Building && AppState.CurrentScreen == 2011, 10);
            Assert.Equal(new[] { "Metal Slug" }, fe.Rows);
            fe.Key(Keys.Enter, 0);
            fe.WaitFor(() => Ran(fe, "MAME"), 30);
            Assert.StartsWith("mslug", Output(fe, "MAME"));
        }
    }

    [Fact]
    public void BadListLinesAreSkipped()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start(app => File.WriteAllText(Path.Combine(app, "DATA", "gamelist.txt"),
            "short|Too Few Fields\r\n|No Rom|x|1980|0|Maze|True|H|2|1||||0.250|0|False|False|joy|good|x.cpp|60|\r\n" +
            "dkong|Donkey Kong|Nintendo|1981|0|Platform|True|V|two|1||||0.250|0|False|False|joy|good|dkong.cpp|bad|\r\n" +
            "hidden|Hidden Game|x|1980|0|Maze|True|H|2|1||||0.250|0|False|True|joy|good|x.cpp|60|\r\n")))
        {
            Open(fe, 0);
            Assert.Equal(new[] { "Donkey Kong" }, fe.Rows);
        }
    }

    // The arrow keys down to the named row of the shown list, then Enter.
    private static void Choose(FrontEndFixture fe, string row, int frames = 40)
    {
        for (int press = 0; press < fe.Rows.Length && fe.SelectedRow != row; press++)
            fe.Key(Keys.Down);
        Assert.Equal(row, fe.SelectedRow);
        fe.Key(Keys.Enter, frames);
    }

    [Fact]
    public void KeysLaunchAnEmulatorGameAndTheMenuComesBackWithItUnderLastPlayed()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start())
        {
            Assert.Equal("Fake System", EmulatorConfig.Emulators[1].Name);
            Assert.DoesNotContain(Resources.AppSettings.MenuLastPlayed, fe.Rows);
            Choose(fe, Resources.AppSettings.MenuEmulators);
            Choose(fe, "Fake System");
            Assert.Equal(new[] { "Maze Runner", "Space Rocks" }, fe.Rows);
            EmulatorConfig.Emulators[1].ch = "echo [virtualdrive] [rom]";
            Choose(fe, "Space Rocks", 0);
            fe.WaitFor(() => File.Exists(Path.Combine(fe.AppFolder, "EMULATORS", "FakeEmu", "fakeemu.out")) && fe.MenuShown, 30);

            string bat = File.ReadAllText(Path.Combine(fe.AppFolder, "DATA", "runitgame.bat"));
            Assert.Contains("CD \"" + fe.AppFolder + "\\EMULATORS\\FakeEmu\"", bat);
            Assert.Contains("echo Install ISO Support Space Rocks", bat);
            Assert.Equal(fe.AppFolder + "\\ROMS\\FakeSystem\\Space Rocks.rom -game Space Rocks", Output(fe, "FakeEmu"));
            Assert.Equal(new[] { "Maze Runner", "Space Rocks" }, fe.Rows);
            Assert.Equal(1, FavoriteStore.cgv(1, "Space Rocks.rom"));
            // The main menu, opened as the start opens it, now offers the game under Last Played.
            Open(fe, 8);
            fe.WaitFor(() => fe.MenuShown, 10);
            Choose(fe, Resources.AppSettings.MenuLastPlayed);
            Assert.StartsWith("Space Rocks", fe.Rows[0]);
        }
    }

    private static bool Ran(FrontEndFixture fe, string folder) => File.Exists(Path.Combine(fe.AppFolder, "EMULATORS", folder, "fakeemu.out")) && fe.MenuShown;

    [Fact]
    public void KeysLaunchAMameGameAndTheListComesBackWithItsBackdrop()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start())
        {
            Assert.Equal("demo.exe", AppOptions2.p);
            Choose(fe, Resources.AppSettings.MenuMame);
            Choose(fe, fe.Rows[0]);
            var backdrop = AppState.je;
            Choose(fe, "Galaga", 0);
            fe.WaitFor(() => Ran(fe, "MAME"), 30);
            Assert.StartsWith("galaga -rompath " + fe.AppFolder + "\\EMULATORS\\MAME\\roms", Output(fe, "MAME"));
            Assert.Equal(1, FavoriteStore.cgv(0, "galaga"));
            Assert.Equal(backdrop, AppState.je);
        }
    }

    [Fact]
    public void AllGamesListLaunchesEachRowThroughItsOwnEmulator()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start())
        {
            Command(fe, "-|-AllEmu-|-");
            fe.WaitFor(() => fe.MenuShown, 10);
            Choose(fe, "Galaga", 0);
            fe.WaitFor(() => Ran(fe, "MAME"), 30);
            Assert.StartsWith("galaga", Output(fe, "MAME"));
            Choose(fe, "Maze Runner", 0);
            fe.WaitFor(() => Ran(fe, "FakeEmu"), 30);
            Assert.Equal(fe.AppFolder + "\\ROMS\\FakeSystem\\Maze Runner.rom -game Maze Runner", Output(fe, "FakeEmu"));
        }
    }

    [Fact]
    public void MameGameMappedToAnEmulatorRunsThroughIt()
    {
        string list = Path.Combine("DATA", "gamelist.txt");
        using (FrontEndFixture fe = FrontEndFixture.Start(app => File.WriteAllText(Path.Combine(app, list), File.ReadAllText(Path.Combine(app, list)).Replace("|1980|0|Maze|True|H|2|1||||0.250|0|", "|1980|True|Maze|True|H|2|1||||0.250|1|"))))
        {
            Open(fe, 0);
            Select(fe, "Pac-Man (Midway)");
            Launch(fe, "");
            Assert.Equal(fe.AppFolder + "\\ROMS\\FakeSystem\\pacman -game pacman", Output(fe, "FakeEmu"));
        }
    }

    [Fact]
    public void KeysLaunchADaphneGameFromItsList()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start())
        {
            Choose(fe, Resources.AppSettings.MenuEmulators);
            Choose(fe, "Daphne");
            Assert.Equal(new[] { "Dragon's Lair" }, fe.Rows);
            // The launch fade goes on while the footer strip of the theme is shown.
            Choose(fe, "Dragon's Lair", 0);
            fe.WaitFor(() => Ran(fe, "FakeEmu"), 30);
            Assert.Equal("lair vldp", Output(fe, "FakeEmu"));
            Assert.Equal(1, FavoriteStore.cgv(1000, "1"));
        }
    }

    [Fact]
    public void ExternalApplicationIsLaunchedFromItsMenuRow()
    {
        // The applications are rows of the single menu.
        string ini = Path.Combine("CONFIG", "RalveRix.ini");
        using (FrontEndFixture fe = FrontEndFixture.Start(app => File.WriteAllText(Path.Combine(app, ini), File.ReadAllText(Path.Combine(app, ini)).Replace("[General]\r\n", "[General]\r\nSingleMenu=True\r\n"))))
        {
            var backdrop = AppState.je;
            Choose(fe, "Fake Application", 0);
            fe.WaitFor(() => File.Exists(Path.Combine(fe.AppFolder, "EMULATORS", "FakeEmu", "fakeemu.out")) && fe.MenuShown, 30);
            Assert.Contains("fakeemu --app fake", File.ReadAllText(Path.Combine(fe.AppFolder, "DATA", "runitgame.bat")));
            Assert.Equal("--app fake", Output(fe, "FakeEmu"));
            // The menu comes back with its backdrop, as after a game.
            fe.WaitFor(() => fe.Log.Contains("Returning to RalveRix"), 10);
            Assert.Equal(backdrop, AppState.je);
        }
    }

    // The custom menu's Configuration Application row (slot 99) runs the setup wizard, which is not here:
    // the front end comes back to its menu as after a finished launch, without errors.
    [Fact]
    public void ConfigurationApplicationRowComesBackWithoutErrors()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start(app =>
        {
            var ini = new IniReader(Path.Combine(app, "CONFIG", "CustomMenu.ini"));
            ini.Write("GENERAL", "Enabled", "True");
            ini.Write("ROOT", "ITEM_1", "6,Configuration,0");
        }, "-glaunch"))
        {
            string bat = Path.Combine(fe.AppFolder, "DATA", "runitgame.bat");
            fe.Key(Keys.Enter);
            fe.WaitFor(() => File.Exists(bat) && !AppState.GameRunning && fe.MenuShown, 30);
            Assert.Contains("setupwizard.exe -arcademode", File.ReadAllText(bat));
            Assert.DoesNotContain("Exception", fe.Log);
        }
    }

    [Fact]
    public void LaunchGameSwitchPlaysTheNamedRomAndEnds()
    {
        // Run as a user would: RalveRix.exe in its own process, on a copy of bin/ with the data.
        string bin = Path.GetDirectoryName(typeof(AppState).Assembly.Location);
        string app = Path.Combine(Path.GetTempPath(), "games-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(app);
        string root = bin;
        while (!Directory.Exists(Path.Combine(root, "data", "CONFIG")))
            root = Path.GetDirectoryName(root);
        Process.Start("sh", "-c \"cp -a '" + bin + "'/*.* '" + root + "/data/.' '" + app + "/'\"").WaitForExit();
        // A system's rom, then an external application that runs on past the launcher's first look.
        foreach (string info in new[] { "EMU|Maze Runner|Maze Runner|Maze Runner.rom|1", "APP|gameextext|Fake Application|1" })
        {
            var start = new ProcessStartInfo("mono", "RalveRix.exe -launchgame \"info:|" + info + "\"") { WorkingDirectory = app, UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["FAKEEMU_SECONDS"] = "2";
            using (Process frontEnd = Process.Start(start))
                Assert.True(frontEnd.WaitForExit(60000));
        }
        string[] runs = File.ReadAllLines(Path.Combine(app, "EMULATORS", "FakeEmu", "fakeemu.out"));
        Assert.EndsWith("Maze Runner.rom -game Maze Runner", runs[0]);
        Assert.Equal("--app fake", runs[1]);
        Directory.Delete(app, true);
    }
}
