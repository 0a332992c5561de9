using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// MainForm members of the game lists: the lists of the emulator systems and of all games (MAME
/// and every system) by tag, the names of a system's games, and the game pages.
/// </summary>
public partial class MainForm
{
    /// <summary>
    /// Shows the games of the systems a tag screen is about: every enabled system and the MAME
    /// table (GameList.k) when allSystems is set (screens 2220-2229), else the system and the
    /// other members of its group. A tag picked in the lists before (genre: the MAME category,
    /// maker: the MAME manufacturer, c and e: the systems' other tags) keeps only the games that
    /// have it; a system's rom files carry no tags, so they are listed only when none is picked.
    /// </summary>
    private void co(bool a, int emulator, string genre, string c, string maker, string e, bool f, bool g, bool h, bool i, bool j, bool allSystems)
    {
        var systems = new List<int>();
        if (allSystems)
        {
            for (int n = 1; n < 1000 && n <= StringUtil.bj(EmulatorConfig.Emulators); n++)
            {
                if (EmulatorConfig.Emulators[n].af && !IsEmpty(EmulatorConfig.Emulators[n].aj))
                {
                    systems.Add(n);
                }
            }
        }
        else
        {
            systems.AddRange(cr(emulator) ? new[] { emulator } : EmulatorConfig.bg[cs(emulator)].i);
        }
        var rows = new List<GameList.GameEntry>();
        bool untagged = IsEmpty(genre) && IsEmpty(c) && IsEmpty(maker) && IsEmpty(e);
        foreach (int system in untagged ? systems : new List<int>())
        {
            cm(true, system);
            for (int row = 1; row <= AppState.ListCount; row++)
            {
                rows.Add(GameList.i[row]);
            }
        }
        for (int game = 1; allSystems && !AppState.jm && IsEmpty(c) && IsEmpty(e) && game <= StringUtil.bj(GameList.k); game++)
        {
            GameList.GameEntry entry = GameList.k[game];
            if (!IsEmpty(entry.d) && (IsEmpty(genre) || SameText(entry.i, genre)) && (IsEmpty(maker) || SameText(entry.f, maker)))
            {
                entry.s = "[MAME]";
                rows.Add(entry);
            }
        }
        GameList.i = new GameList.GameEntry[rows.Count + 2];
        rows.CopyTo(GameList.i, 1);
        AppState.ListCount = rows.Count;
        hb();
    }

    /// <summary>
    /// The Random screen (700): a game picked at random from the games the row is offered for (MAME
    /// and every enabled system, as co lists them) becomes GameList.q, where the launchers read the
    /// game on this screen, and is the one row, named RandomGameText, that Enter plays.
    /// </summary>
    private void ne()
    {
        co(true, 1, "", "", "", "", false, false, true, false, true, true);
        if (AppState.ListCount > 0)
        {
            GameList.q = GameList.i[new Random().Next(1, AppState.ListCount + 1)];
            GameList.ClearGameList();
            GameList.i[1] = GameList.q;
            GameList.i[1].e = Resources.AppSettings.RandomGameText;
            AppState.ListCount = 1;
        }
        AppState.ol = 1;
        AppState.nk = 1;
    }

    /// <summary>
    /// The games of system n as its list screen shows them (cm: its rom files), with their names
    /// for the artwork pass: [row, 0] the rom name the media files are named by, [row, 1] the title.
    /// </summary>
    private string[,] gx(string path, int emulator, string a, string b, string c, string d, int e, bool f, bool g, bool h, ref bool changed, bool i, bool j, bool k, bool l, bool m)
    {
        cm(true, emulator);
        var names = new string[AppState.ListCount + 2, 2];
        for (int row = 1; row <= AppState.ListCount; row++)
        {
            names[row, 0] = GameList.i[row].d;
            names[row, 1] = GameList.i[row].e;
        }
        return names;
    }

    /// <summary>The title of a system's rom file, as its list shows it (cm): the file name without its last extension.</summary>
    private string GetGameTitle(int emulator, string romFile, bool a) => StringUtil.InStrRev(romFile, ".") > 1 ? StringUtil.Mid(romFile, 1, StringUtil.InStrRev(romFile, ".") - 1) : romFile;

    // RunLaunchCommand's name for awd: a game confirmed with MENU opens its page (and the page's
    // rows their commands) instead of starting; ActivateSelectedItem sets it and keeps it on the pages.
    private bool extendedMode { get => awd; set => awd = value; }

    /// <summary>
    /// The game page of a MAME game (gm, LoadGameView: screen 7, the in-game menu) or of a Daphne
    /// game (screen 1002): the game named rom, its favourite row and the rows of its art and
    /// hi-score table, by their commands (on Daphne's page the art its dispatcher shows).
    /// </summary>
    private void go(string rom, bool a, bool b, bool c, ref string result, bool d, bool e)
    {
        GameList.GameEntry game = new[] { GameList.q, GameList.i[AppState.ol] }.Concat(GameList.k ?? new GameList.GameEntry[0])
            .FirstOrDefault(entry => !IsEmpty(rom) && (SameText(entry.d, rom) || SameText(entry.p, rom)));
        ShowGamePage(IsEmpty(game.d) ? new GameList.GameEntry { d = rom, e = rom } : game, AppState.CurrentScreen == 1002 ? 1000 : 0, rom,
            AppState.CurrentScreen == 1002 ? new[] { "cabinet", "panel", "title", "marquee", "flyer" } : new[] { "cabinet", "panel", "title", "pcb", "artwork", "marquee", "cabinet3d", "flyer", "hi", "manual" });
    }

    /// <summary>The game page of a system's game (screens 1001, 1003, 1004): the rom file and title, its favourite row and its title and marquee.</summary>
    private void gn(string a, string b, bool c, bool d, bool e, ref string result, bool f, bool g)
    {
        GameList.GameEntry game = SameText(GameList.i[AppState.ol].p, a) ? GameList.i[AppState.ol] : SameText(GameList.q.p, a) ? GameList.q
            : new GameList.GameEntry { p = a, d = StringUtil.InStrRev(a, ".") > 1 ? StringUtil.Mid(a, 1, StringUtil.InStrRev(a, ".") - 1) : a, e = b, u = EmulatorConfig.CurrentIndex, s = "[EMU]" };
        ShowGamePage(game, EmulatorConfig.CurrentIndex, a, "title", "marquee");
    }

    /// <summary>
    /// Shows a game's page as the list (each row's text its command's name): the game to play, or
    /// in the game the rows that resume, end or record it (RESUME, EXITGAME, RECORDVIDEO); the
    /// favourite row (fav, checked when it is one: the game's mark or the store's under key); a row
    /// for each command. The game is the current one (GameList.q, Current; its MAME table entry
    /// Entries[EntryIndex]), which the page's rows act on.
    /// </summary>
    private void ShowGamePage(GameList.GameEntry game, int emulator, string key, params string[] commands)
    {
        bool favorite = game.v || FavoriteStore.GetFavorites(emulator).Contains(key);
        GameList.q = game;
        GameList.Current = game;
        GameList.Current.Data = game.d;
        GameList.Current.Name = key;
        AppState.EntryIndex = Math.Max(0, Array.FindIndex(GameList.Entries, entry => SameText(entry.RomName, game.d)));
        GameList.Entries[AppState.EntryIndex].Data = game.d;
        GameList.Entries[AppState.EntryIndex].IsFavorite = favorite;
        var rows = new List<GameList.GameEntry>();
        foreach (string tag in AppState.dv ? new[] { "RESUME", "EXITGAME", "RECORDVIDEO" } : new string[0])
        {
            rows.Add(new GameList.GameEntry { d = game.d, e = tag, r = "-|-" + tag + "-|-", Name = tag, Data = game.d });
        }
        if (!AppState.dv)
        {
            game.Name = key;
            game.Data = key;
            rows.Add(game);
        }
        rows.Add(new GameList.GameEntry { d = game.d, e = "fav", p = "fav", Name = "fav", Data = "fav", Tag = favorite ? Resources.AppSettings.CheckedText : Resources.AppSettings.UncheckedText });
        foreach (string command in commands)
        {
            rows.Add(new GameList.GameEntry { d = game.d, e = command, p = command, Name = command, Data = game.d, ItemType = StringUtil.ak(command) });
        }
        GameList.i = new GameList.GameEntry[rows.Count + 2];
        rows.CopyTo(GameList.i, 1);
        AppState.ListCount = rows.Count;
    }

    /// <summary>
    /// The list's refresh state (69, set when the confirm box deletes a favourite or excludes a
    /// game; GameList.h is the list's screen): the screen is built again from its source, as ChangeScreen
    /// builds it (no history entry), and keeps the row the delete left selected.
    /// </summary>
    private void RefreshList()
    {
        int selected = AppState.ol, top = AppState.nk;
        ChangeScreen(GameList.h, true, false, false);
        BeginInvoke((Action)(() => { AppState.ol = selected; AppState.nk = top; }));
    }

    /// <summary>
    /// A MAME game deleted from the favourites list (its mark GameList.k.v cleared) stays deleted
    /// where the list reads favourites back: the store's mark and gamelist.txt's favourite field.
    /// </summary>
    private static void RemoveMameFavorite(string rom)
    {
        FavoriteStore.Set(0, rom, false);
        string listFile = AppState.AppPath + "\\DATA\\gamelist.txt";
        System.IO.File.WriteAllLines(listFile, Array.ConvertAll(System.IO.File.ReadAllLines(listFile), line =>
        {
            string[] fields = line.Split('|');
            if (fields.Length >= 22 && SameText(fields[0], rom)) fields[15] = "False";
            return string.Join("|", fields);
        }));
    }
}
