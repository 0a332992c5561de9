using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The front end's list jobs (006): the MAME genres and the games of a genre, the list of all games
// (MAME and every system), the MAME list rebuild from the emulator's own -listxml, a game's page and
// the favourites deleted from their list.
[Collection("FrontEnd")]
public class FrontEndListTests
{
    // The main menu with the genres row (single menu), as a user sets it in the settings.
    private static void ShowGenres(string app)
    {
        string ini = Path.Combine(app, "CONFIG", "RalveRix.ini");
        File.WriteAllText(ini, File.ReadAllText(ini).Replace("[General]\r\n", "[General]\r\nSingleMenu=True\r\nShowGenres=True\r\n"));
    }

    // Selects the row with the given text and presses Enter; waits for the screen it opens.
    private static void Enter(FrontEndFixture fe, string row, int screen)
    {
        string[] before = fe.Rows;
        AppState.ol = Array.IndexOf(before, row) + 1;
        fe.Key(Keys.Enter);
        fe.WaitFor(() => AppState.CurrentScreen == screen && !fe.Rows.SequenceEqual(before), 20);
    }

    [Fact]
    public void GenresListTheMameCategoriesAndTheirGames()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start(ShowGenres))
        {
            Enter(fe, "Genres", 2221);
            Assert.Equal(new[] { "Fighter", "Maze", "Platform", "Shooter" }, fe.Rows);
            Enter(fe, "Maze", 2222);
            Assert.Equal(new[] { "Pac-Man (Midway)" }, fe.Rows);
            Assert.Equal("pacman", GameList.i[1].d);
        }
    }

    [Fact]
    public void AllGamesListsMameAndEverySystem()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start())
        {
            fe.Form.Invoke((Action)(() =>
            {
                GameList.i[AppState.ol].p = "-|-AllEmu-|-";
                InputState.Command = "ENTER";
                AppState.ps = 2;
                AppState.oa = 0;
                fe.Form.GetType().GetMethod("ActivateSelectedItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fe.Form, new object[] { true, true });
                // The key is let go as the loop's pass lets go of it: else the pass confirms again, on the list.
                InputState.Command = "";
            }));
            fe.WaitFor(() => AppState.CurrentScreen == 2220 && !fe.Building, 20);
            Assert.Equal(new[] { "Galaga", "Maze Runner", "Metal Slug", "Pac-Man (Midway)", "Space Rocks", "Street Fighter II" }, fe.Rows);
            Assert.Equal("[EMU]", GameList.i[2].s);
            Assert.Equal("[MAME]", GameList.i[1].s);
        }
    }

    // A MAME that answers -listxml with two games and a BIOS, which the rebuild leaves out; a game
    // it is started with is written to mame.out.
    private static void FakeMame(string app)
    {
        string mame = Path.Combine(app, "EMULATORS", "MAME", "mame");
        File.WriteAllText(mame, "#!/bin/sh\ncase \"$1\" in -*) ;; *) echo \"$@\" >> mame.out; exit 0;; esac\ncat <<'XML'\n<mame><machine name=\"dkong\" sourcefile=\"dkong.cpp\"><description>Donkey Kong</description>" +
            "<year>1981</year><manufacturer>Nintendo</manufacturer><display rotate=\"90\" refresh=\"60.6\"/><input players=\"2\" buttons=\"1\"/></machine>" +
            "<machine name=\"neogeo\" isbios=\"yes\"><description>Neo-Geo</description></machine>" +
            "<machine name=\"bubbles\" sourcefile=\"williams.cpp\"><description>Bubbles</description><year>1982</year><manufacturer>Williams</manufacturer></machine></mame>\nXML\n");
        Process.Start("chmod", "+x '" + mame + "'").WaitForExit();
        File.AppendAllText(Path.Combine(app, "CONFIG", "RalveRix.ini"), "[MAME]\r\nExe=mame\r\n");
    }

    [Fact]
    public void ListRebuildWritesTheGamesMameLists()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start(FakeMame))
        {
            FavoriteStore.Set(0, "dkong", true);
            double fade = RuntimeFlags2.t;
            RuntimeFlags2.t = -2;
            fe.Form.Invoke((Action)(() => fe.Form.GetType().GetMethod("RunMameListUpdate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fe.Form, null)));
            string list = Path.Combine(fe.AppFolder, "DATA", "gamelist.txt");
            fe.WaitFor(() => fe.Log.Contains("MAME list update took"), 30);
            RuntimeFlags2.t = fade;
            string[] games = File.ReadAllLines(list);
            Assert.Equal(new[] { "bubbles", "dkong", "FFFF" }, games.Select(line => line.Split('|')[0]));
            Assert.Equal("V", games[1].Split('|')[7]);
            Assert.Equal("True", games[1].Split('|')[15]);
        }
    }

    [Fact]
    public void EnterPlaysAGameOfTheListRebuiltAtTheStart()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start(FakeMame, "-listupdate"))
        {
            fe.WaitFor(() => fe.Log.Contains("MAME list update took") && AppState.CurrentScreen == 0 && fe.MenuShown, 30);
            Assert.Equal(new[] { "Bubbles", "Donkey Kong" }, fe.Rows);
            fe.Key(Keys.Down);
            fe.Key(Keys.Enter);
            string played = Path.Combine(fe.AppFolder, "EMULATORS", "MAME", "mame.out");
            fe.WaitFor(() => File.Exists(played), 30);
            Assert.StartsWith("dkong -rompath", File.ReadAllText(played));
        }
    }

    // Opens a MAME list (its type as the menu's list commands set it) as the screen change of a menu row does.
    private static void OpenMameList(FrontEndFixture fe, string list)
    {
        string[] before = fe.Rows;
        AppState.MediaType = list;
        fe.Form.Invoke((Action)(() => fe.Form.GetType().GetMethod("ChangeScreen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fe.Form, new object[] { 0, true, false, true })));
        fe.WaitFor(() => AppState.CurrentScreen == 0 && AppState.na == 5 && !fe.Rows.SequenceEqual(before), 20);
    }

    // A row selected and a key pressed on it, once the list takes input (its fade-in over).
    private static void Press(FrontEndFixture fe, string row, Keys key)
    {
        fe.WaitFor(() => fe.MenuShown, 20);
        AppState.ol = Array.IndexOf(fe.Rows, row) + 1;
        fe.Key(key);
    }

    [Fact]
    public void GamePagesOfferTheirCommandsAndToggleTheFavourite()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start())
        {
            OpenMameList(fe, "");
            // MENU (Alt+Enter) on a game opens its page instead of starting it.
            Press(fe, "Pac-Man (Midway)", Keys.Enter | Keys.Alt);
            fe.WaitFor(() => AppState.CurrentScreen == 7 && fe.Rows.Contains("fav"), 20);
            Assert.Equal(new[] { "Pac-Man (Midway)", "fav", "cabinet", "panel", "title", "pcb", "artwork", "marquee", "cabinet3d", "flyer", "hi", "manual" }, fe.Rows);
            Press(fe, "fav", Keys.Enter);
            // The page shown again marks the row.
            fe.WaitFor(() => GameList.i[AppState.ol].Tag == Resources.AppSettings.CheckedText, 20);
            Assert.Contains("pacman", FavoriteStore.GetFavorites(0));
            Press(fe, "fav", Keys.Enter);
            fe.WaitFor(() => !FavoriteStore.GetFavorites(0).Contains("pacman"), 20);
            Assert.Equal(7, AppState.CurrentScreen);
            // A system's game: its page, whose fav row marks it under its system.
            EmulatorConfig.CurrentIndex = 1;
            AppState.MediaType = "EMU";
            fe.Form.Invoke((Action)(() => fe.Form.GetType().GetMethod("ChangeScreen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fe.Form, new object[] { 20, true, false, true })));
            fe.WaitFor(() => AppState.CurrentScreen == 20 && fe.Rows.Contains("Space Rocks"), 20);
            Press(fe, "Space Rocks", Keys.Enter | Keys.Alt);
            fe.WaitFor(() => AppState.CurrentScreen == 1001 && fe.Rows.Contains("fav"), 20);
            Assert.Equal(new[] { "Space Rocks", "fav", "title", "marquee" }, fe.Rows);
            Press(fe, "fav", Keys.Enter);
            fe.WaitFor(() => FavoriteStore.GetFavorites(1).Contains("Space Rocks.rom"), 20);
            // Its game row plays it (the fake emulator writes its arguments), and the page comes back.
            Environment.SetEnvironmentVariable("FAKEEMU_SECONDS", "1");
            Press(fe, "Space Rocks", Keys.Enter);
            string played = Path.Combine(fe.AppFolder, "EMULATORS", "FakeEmu", "fakeemu.out");
            fe.WaitFor(() => File.Exists(played) && fe.Log.Contains("Returning to RalveRix"), 30);
            Assert.Contains("Space Rocks.rom", File.ReadAllText(played));
            fe.WaitFor(() => AppState.CurrentScreen == 1001 && fe.Rows.SequenceEqual(new[] { "Space Rocks", "fav", "title", "marquee" }), 20);
        }
    }

    [Fact]
    public void FavouriteDeletedFromItsListStaysDeleted()
    {
        using (FrontEndFixture fe = FrontEndFixture.Start(app =>
        {
            string list = Path.Combine(app, "DATA", "gamelist.txt");
            File.WriteAllText(list, File.ReadAllText(list).Replace("|False|False|", "|True|False|"));
        }))
        {
            FavoriteStore.Set(0, "galaga", true);
            OpenMameList(fe, "FAV");
            Assert.Equal(new[] { "Pac-Man (Midway)", "Galaga", "Metal Slug", "Street Fighter II" }, fe.Rows);
            // Delete arms the confirm box, Enter confirms it: the list is read again from gamelist.txt
            // and the store, without the game, the next row selected.
            Press(fe, "Galaga", Keys.Delete);
            fe.Key(Keys.Enter);
            fe.WaitFor(() => !AppState.gq.a && AppState.CurrentScreen == 0 && AppState.ListCount == 3, 20);
            Assert.Equal(new[] { "Pac-Man (Midway)", "Metal Slug", "Street Fighter II" }, fe.Rows);
            Assert.Equal("Metal Slug", fe.SelectedRow);
            // A game deleted from another MAME list is left out of the MAME lists from then on.
            OpenMameList(fe, "");
            Press(fe, "Metal Slug", Keys.Delete);
            fe.Key(Keys.Enter);
            fe.WaitFor(() => !AppState.gq.a && AppState.CurrentScreen == 0 && AppState.ListCount == 3, 20);
            Assert.Equal(new[] { "Pac-Man (Midway)", "Galaga", "Street Fighter II" }, fe.Rows);
        }
    }
}
