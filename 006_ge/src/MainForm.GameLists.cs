using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// The game lists of the main form that read files: an emulator system's games from its rom folders
/// (cm), and which MAME games belong to the list picked in the menu (AppState.MediaType, set by the list
/// commands: FAV, VERTICAL ...).
/// </summary>
public partial class MainForm
{
    /// <summary>
    /// Lists the games of emulator system n: the files in its rom folders (RomPath, ";" between
    /// folders) that match its masks (RomFilter, ";" between masks) and are not excluded
    /// (ExcludedFilesWithNames, kept as ";file;" in cs), sorted by title, into the shown rows
    /// GameList.i[1..] (d the rom name, p the rom file, e the title, u the system, s "[EMU]").
    /// </summary>
    private void cm(bool a, int emulator)
    {
        ref EmulatorConfig.EmulatorInfo system = ref EmulatorConfig.Emulators[emulator];
        if (system.cs == null)
        {
            system.cs = "";
            foreach (string excluded in (system.ct ?? "").Split(';'))
            {
                if (excluded != "")
                {
                    system.cs += ";" + StringUtil.av(excluded, "|-|")[0] + ";";
                }
            }
        }
        var files = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string folder in (system.RomPath ?? "").Split(';'))
        {
            string path = folder.Trim().Replace('\\', Path.DirectorySeparatorChar);
            if (path == "" || !Directory.Exists(path))
            {
                continue;
            }
            foreach (string mask in (StringUtil.ay(system.ap) == "" ? "*.*" : system.ap).Split(';'))
            {
                foreach (string file in Directory.GetFiles(path, mask.Trim()))
                {
                    string name = Path.GetFileName(file);
                    if (StringUtil.af(StringUtil.aj(system.cs), ";" + StringUtil.aj(name) + ";") == 0)
                    {
                        files[Path.GetFileNameWithoutExtension(name) + "|" + name] = name;
                    }
                }
            }
        }
        GameList.i = new GameList.GameEntry[files.Count + 2];
        int row = 0;
        foreach (string name in files.Values)
        {
            row++;
            GameList.i[row].p = name;
            GameList.i[row].d = Path.GetFileNameWithoutExtension(name);
            GameList.i[row].r = GameList.i[row].d;
            GameList.i[row].e = GameList.i[row].d;
            GameList.i[row].u = emulator;
            GameList.i[row].s = "[EMU]";
        }
        AppState.ListCount = row;
        system.Scanned = true;
    }

    /// <summary>The favourite MAME games, read once for a list that is being loaded.</summary>
    private HashSet<string> favoriteGames;
    /// <summary>The MAME games played, read once for a list that is being loaded.</summary>
    private HashSet<string> playedGames;

    /// <summary>True when a MAME game belongs to the list the menu opened (AppState.MediaType); other lists hold all games.</summary>
    private bool IsInOpenList(GameList.GameEntry entry)
    {
        switch (StringUtil.ak(AppState.MediaType ?? ""))
        {
            case "FAV":
                favoriteGames = favoriteGames ?? FavoriteStore.GetFavorites(0);
                return entry.Favorite || favoriteGames.Contains(entry.RomName);
            case "VERTICAL":
                return SameText(entry.Orientation, "V");
            case "HORIZONTAL":
                return SameText(entry.Orientation, "H");
            case "ORIGINAL":
                return IsEmpty(entry.CloneOf);
            case "NOTPLAYED":
                playedGames = playedGames ?? new HashSet<string>(FavoriteStore.LoadTable().Select("EmuNumber = 0").Select(row => (string)row["RomFile"]), StringComparer.OrdinalIgnoreCase);
                return !playedGames.Contains(entry.RomName);
            case "4PLAYER":
                return entry.Players >= 4;
            case "NEOGEO":
                return StringUtil.af(StringUtil.aj(entry.Driver), "neogeo") > 0;
            case "CPS":
                return StringUtil.af(StringUtil.aj(entry.Driver), "cps") == 1;
            case "ATARI":
                return StringUtil.af(StringUtil.aj(entry.Manufacturer), "atari") > 0;
            case "GUN":
                return StringUtil.af(StringUtil.aj(entry.Controls), "gun") > 0;
            case "SPINNER":
                return StringUtil.af(StringUtil.aj(entry.Controls), "dial") > 0 || StringUtil.af(StringUtil.aj(entry.Controls), "paddle") > 0;
            case "TRACKBALL":
                return StringUtil.af(StringUtil.aj(entry.Controls), "trackball") > 0;
            default:
                return true;
        }
    }

    /// <summary>The search text typed on the on-screen keyboard: without its cursor blank, typed blanks ("_") as blanks.</summary>
    private string pr(string text) => StringUtil.ay(StringUtil.ar(text, "_", " "));

    /// <summary>
    /// The search screen's keys (2010), on every pass of the loop. With the keyboard focused (ps 2) a
    /// letter, digit, DEL or SPACE command presses that key of the on-screen keyboard, after which the
    /// highlight goes to ENT; Enter presses the highlighted key. ENT (AppState.bf, which would submit at
    /// once, is never set) moves the input off the keyboard (ps 1), where Enter searches for the text and
    /// the list of games found takes the input (ps 2). The search row shows the text typed.
    /// </summary>
    private void pq()
    {
        string command = InputState.Command;
        if (AppState.ps == 2 && StringCompare.a(command, "", false) != 0)
        {
            if (StringCompare.a(command, "DEL", false) == 0 || StringCompare.a(command, "SPACE", false) == 0 || StringUtil.ai(command) == 1)
            {
                AppState.be = StringCompare.a(command, "SPACE", false) == 0 ? "SPC" : command;
                AppState.FocusEnterKey = true;
                PressKey();
            }
            else if (StringCompare.a(command, "ENTER", false) == 0)
            {
                PressKey();
            }
        }
        GameList.i[1].e = Resources.AppSettings.ca + " " + AppState.rl;
        if (AppState.ps == 1 && StringCompare.a(command, "ENTER", false) == 0 && StringCompare.a(pr(AppState.rl), "", false) != 0)
        {
            AppState.ps = 2;
            ChangeScreen(2011, true, false, true);
        }
    }

    /// <summary>
    /// -launchgame info:|KIND|...: starts the game the switch names (GameList.f) at once, with the
    /// launcher of its kind: MAME, APP (an external application) or EMU (a system's rom).
    /// </summary>
    private void LaunchCommandLineGame()
    {
        GameList.i[AppState.ol] = GameList.f;
        // Started at once: no launch fade.
        RuntimeFlags2.t = -2;
        if (StringCompare.a(GameList.f.s, "[MAME]", false) == 0)
        {
            LaunchGame("");
        }
        else if (StringCompare.a(GameList.f.s, "[APP]", false) == 0)
        {
            LaunchGame(true, GameList.f.u);
        }
        else
        {
            EmulatorConfig.CurrentIndex = GameList.f.u;
            LaunchGame(false);
        }
    }
}
