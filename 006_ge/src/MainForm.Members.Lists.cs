using System.Collections.Generic;

/// <summary>
/// MainForm members of the game lists: the lists of the emulator systems and of all games (MAME
/// and every system) by tag, and the names of a system's games.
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
            for (int n = 1; n < 1000 && n <= StringUtil.bj(EmulatorConfig.bf); n++)
            {
                if (EmulatorConfig.bf[n].af && !IsEmpty(EmulatorConfig.bf[n].aj))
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
            for (int row = 1; row <= AppState.oj; row++)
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
        AppState.oj = rows.Count;
        hb();
    }

    /// <summary>
    /// The games of system n as its list screen shows them (cm: its rom files), with their names
    /// for the artwork pass: [row, 0] the rom name the media files are named by, [row, 1] the title.
    /// </summary>
    private string[,] gx(string path, int emulator, string a, string b, string c, string d, int e, bool f, bool g, bool h, ref bool changed, bool i, bool j, bool k, bool l, bool m)
    {
        cm(true, emulator);
        var names = new string[AppState.oj + 2, 2];
        for (int row = 1; row <= AppState.oj; row++)
        {
            names[row, 0] = GameList.i[row].d;
            names[row, 1] = GameList.i[row].e;
        }
        return names;
    }

    /// <summary>The title of a system's rom file, as its list shows it (cm): the file name without its last extension.</summary>
    private string GetGameTitle(int emulator, string romFile, bool a) => StringUtil.InStrRev(romFile, ".") > 1 ? StringUtil.Mid(romFile, 1, StringUtil.InStrRev(romFile, ".") - 1) : romFile;
}
