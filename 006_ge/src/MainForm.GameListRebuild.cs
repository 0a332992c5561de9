/*
 * Rebuilds the game list from scratch. It imports entries through ImportMameList, then merges
 * extra rom sets, favourites, custom folders and history data. A first pass applies the app's
 * filter options and writes DATA\gamelist.txt. A second pass drops hidden and duplicate entries,
 * and an optional stage checks every rom with the emulator's -verifyroms in paired batches. It
 * then writes the final list, the year, manufacturer and category lists, a map file and XML menu
 * files. Each stage writes gamelist.txt and calls LoadGameList before the next stage reads
 * GameList.Entries, which is used from slot 1 with the first empty RomName as its end.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// Rom names that are marked CustomEmulator, forced into the list and added to verifyList when
    /// Model3Enabled is set and the entry did not take the emulator-map branch. verifyList then
    /// keeps them through pass 2 and verification. Lookup is Array.IndexOf on the lowercased rom
    /// name, so names must be stored in lower case to match.
    /// </summary>
    private static readonly string[] Model3RomNames =
    {
        "bass", "daytona2", "dayto2pe", "dirtdvls", "dirtdvlsa", "eca", "ecax", "fvipers2", "getbass", "harley",
        "harleyb", "lamachin", "lemans24", "lostwsga", "magtruck", "oceanhun", "scud", "scuda", "scudj", "scudp",
        "scudp1", "skichamp", "spikeofe", "spikeout", "srally2", "srally2x", "swtrilgy", "swtrilgya", "vf3", "vf3a",
        "vf3tb", "von2", "von254g", "vs2", "vs215", "vs215o", "vs298", "vs29815", "vs299", "vs299a",
        "vs299b", "vs2v991"
    };

    /// <summary>
    /// Same role as Model3RomNames, but used only when Model3Enabled is off and Model2Enabled is
    /// on. The branches are chained, so at most one of the two lists applies to any entry. Matching
    /// is an exact lookup of the lowercased rom name.
    /// </summary>
    private static readonly string[] Model2RomNames =
    {
        "daytona", "dayton93", "daytonas", "daytonat", "daytonagtx", "daytonam", "desert", "vcop", "doaa", "dynamcop",
        "dyndeka2", "manxtt", "motoraid", "pltkidsa", "srallyc", "srallycb", "srallyp", "skytargt", "vcop2", "vf2o",
        "vf2a", "vf2b", "vf2", "zeroguna", "doa", "dynabb", "dynmcopb", "dyndek2b", "fvipers", "gunblade",
        "indy500d", "indy500", "lastbrnx", "lastbrnj", "pltkids", "rchase2", "schamp", "sfight", "sgt24h", "vstrikro",
        "vstriker", "vonj", "von", "zerogunj", "zerogun", "bel", "dynmcopc", "hotd", "overrev", "skisuprg",
        "stcc", "stcce", "segawski", "topskatr", "topskatu", "waverunr", "daytonas,\"bel", "lastbexp", "lastbrxa", "waverunn",
        "daynmax", "daytnsat", "daytntus", "doab", "pltkidsb", "vstrikra", "vonusa"
    };

    /// <summary>
    /// Lowercased short titles that re-accept an entry in strict mode, even after the year, maker,
    /// refresh-rate, orientation or clone checks rejected it. The match is exact against the
    /// description cut before '(' and '[' and trimmed. Because the list holds an empty string, an
    /// entry whose cut title is empty is re-accepted as well.
    /// </summary>
    private static readonly string[] ClassicTitles =
    {
        "", "punch-out!!", "super punch-out!!", "acrobatic dog fight", "acrobatic dog-fight", "1942", "pheonix", "phoenix",
        "galaxians", "moon patrol", "elevator action", "astro blaster", "gyruss", "galaxian", "space invaders", "berzerk",
        "frenzy", "nemesis", "stargate", "supercobra", "super cobra", "choplifter", "mr driller", "mr.driller",
        "defender", "robotron", "pac man", "pac-man", "galaga", "gyrus", "gyruas", "joust", "dig dug", "digdug",
        "frogger", "scramble", "gorf", "pacland", "pac land"
    };

    /// <summary>
    /// Words that re-accept an entry in strict mode when they appear anywhere in its lowercased
    /// short title. Unlike ClassicTitles this is a substring test, so a title such as 'gradius ii'
    /// passes through the word 'gradius'.
    /// </summary>
    private static readonly string[] ClassicTitleWords =
    {
        "donkey kong", "gradius", "mr do", "mr. do", "salamander", "vs.", "pac man", "pacman", "pac - man", "pac-man",
        "gauntlet", "wonderboy", "xevious", "xevios", "zaxxon", "metalslug", "metal slug", "wonder boy", "double dragon",
        "galaga", "cresta"
    };

    /// <summary>
    /// In strict mode an entry is rejected unless its lowercased manufacturer contains at least one
    /// of these words as a substring. A manufacturer text naming two of them passes just the same.
    /// </summary>
    private static readonly string[] KnownManufacturers =
    {
        "taito", "namco", "atari", "konami", "capcom", "sega", "nintendo", "data east", "dataeast", "stern",
        "bally", "midway", "williams", "cave", "snk", "playmore", "universal", "gottlieb"
    };

    /// <summary>
    /// Runs the whole rebuild on the calling thread. WaitAndPump is called between stages, and
    /// SetMediaName reports progress. It returns without changes when the emulator executable is
    /// missing, and returns early when the import fails. An exception ends the rebuild in one of
    /// two catch blocks; each logs the message and stack trace, clears rebuildingList and sets
    /// RefreshPending when ReturnToMenu is set. Files written by stages that already finished are
    /// left as they are.
    /// </summary>
    private void RebuildGameList()
    {
        // Lowercased pieces of AppState.ExcludeWords split on ';'. It stays null when that setting
        // is empty, and every use below is guarded by the same emptiness check, so
        // ContainsExcludedWord is only called after it was filled.
        string[] excludeWords = null;
        // Counts entries since the last progress message. Pass 1 reports every 48 entries and pass
        // 2 every 125, because the counter resets once it passes 47 or 124.
        int progressCounter = 0;
        // goodCount and badCount are the 1-based fill counts of ControlProfiles.GoodRoms and
        // BadRoms during verification. When both stay zero, verification classified nothing and
        // the list is left unfiltered.
        int goodCount = 0;
        int badCount = 0;
        // Holds the latest DeferredPlayCall. Each verify round builds a new one from the previous
        // one, and its Output then feeds the worker thread that reads the even batch.
        DeferredPlayCall verifyCall = null;
        // Set at the start and cleared on each return, at the normal end and in both catch blocks,
        // so it does not stay set after this method ends.
        rebuildingList = true;
        try
        {
            // Lowercased rom names given a custom emulator in pass 1, through the emulator map,
            // Model3RomNames or Model2RomNames. StaysHidden uses it to keep these entries visible
            // in pass 2 and through verification.
            ArrayList verifyList;
            // isPerfectFlag turns on the PerfectCab filters. isPerfectStrict is read on its own
            // and adds the year, refresh-rate, orientation and maker rules together with the
            // classic-title overrides; inside the PerfectCab block it also relaxes the 'japan'
            // rule.
            bool isPerfectFlag;
            bool isPerfectStrict;
            // Path of the emulator executable. When it does not exist, the rebuild stops before
            // changing any list, option or file.
            string gameListPath = AppOptions2.MameFolder + "\\" + AppOptions2.MameExe;
            if (!FileHelper.FileExists(ref gameListPath))
            {
                rebuildingList = false;
                return;
            }
            verifyList = new ArrayList();
            isPerfectFlag = false;
            isPerfectStrict = false;
            if (ProcessLauncher.ToBoolean(ConfigReader.GetValue("PerfectCab", "false")))
            {
                isPerfectFlag = true;
            }
            if (ProcessLauncher.ToBoolean(ConfigReader.GetValue("PerfectCabstrict", "false")))
            {
                isPerfectStrict = true;
            }
            try
            {
                // Forces clone hiding for the rebuild, so in pass 1 a true clone is handled by the
                // title-based HideClones branch.
                AppOptions2.HideClones = true;
                AppOptions2.FilterClones = true;
                rebuildingList = true;
                // Audio state 0 here, and state 1 at the normal end or after a failed import,
                // bracket the rebuild.
                AudioPlayer.SetState(0);
                WaitAndPump(100);
                GameList.ResetLists();
                // Each backup array is replaced by a fresh array of the same length, which drops
                // its contents but keeps its size.
                if (GameList.Backup != null)
                {
                    GameList.Backup = new GameList.GameEntry[StringUtil.UBound(GameList.Backup) + 1];
                }
                if (GameList.BackupNames != null)
                {
                    GameList.BackupNames = new string[StringUtil.UBound(GameList.BackupNames) + 1];
                }
                // Marks the first emulator as not loaded and empties the extra name and index
                // lists, so these start empty for the new list.
                EmulatorConfig.Emulators[0].Loaded = false;
                GameList.ExtraNames = new string[0];
                GameList.ExtraIndexes = new int[0];
                StopMedia();
                // The current list is loaded once more so its favourite marks can be collected
                // before ClearGameList empties it.
                LoadGameList("", "", "", false, true);
                // The favourites of the list before (its marks and the store's, from 1), which pass 1 keeps.
                global::AppState.Favorites = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(new[] { "" }, System.Linq.Enumerable.Concat(FavoriteStore.GetFavorites(0),
                    System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(GameList.Entries, entry => entry.Favorite), entry => entry.RomName))));
                GameList.ClearGameList();
                RuntimeFlags2.LoadProgress = 0.1;
                GameList.ResetLists();
                Logger.Write("Updating MAME Game List");
                // An exception from ImportMameList is treated the same as a false result. In
                // either case the rebuild is abandoned before gamelist.txt has been rewritten, the
                // position is reset and LoadGameList is called again.
                bool imported = false;
                try
                {
                    imported = ImportMameList();
                }
                catch (Exception)
                {
                }
                if (!imported)
                {
                    AudioPlayer.SetState(1);
                    Thread.Sleep(1000);
                    rebuildingList = false;
                    ResetListPosition();
                    LoadGameList("", "", "", false, false);
                    return;
                }
                SetMediaName("Sorting Game List (92%)");
                Logger.Write("Sorting MAME Game List");
                // index walks GameList.Entries from slot 1. Here it first finds the free slot
                // after the imported entries; it is set to 1 again before pass 1.
                int index = 1;
                SortGameList();
                // AddCatverInfo runs before pass 1 because HideMature, HideMahjong, HideCasino and
                // the PerfectCab category tests all read entry.Category.
                if (!IsEmpty(AppOptions2.CatverPath))
                {
                    SetMediaName("Adding Catver.ini info to gamelist (95%)");
                    Logger.Write("Adding Catver.ini info to gamelist");
                    AddCatverInfo();
                }
                // Extra games come from sections ADD_1 to ADD_200 of the ini under CONFIG. Each
                // usable section is written into the next free slot after the imported entries.
                if (AppOptions2.RomSetList.Enabled)
                {
                    // Advances index to the first slot with an empty RomName. The first usable
                    // section is written there.
                    while (!IsEmpty(GameList.Entries[index].RomName) && index <= StringUtil.UBound(GameList.Entries))
                    {
                        index++;
                    }
                    IniFile addList = new IniFile(global::AppState.AppPath + "\\CONFIG\\mameemumap.ini");
                    for (int slot = 1; slot <= 200; slot++)
                    {
                        string section = "ADD_" + slot.ToString();
                        // A section is used only when Enabled is true, NAME and ROM are non-blank
                        // and a free slot remains. Otherwise it is skipped without using a slot,
                        // so with ADD_1 disabled and ADD_2 valid, ADD_2 fills the first free slot.
                        if (ProcessLauncher.ToBoolean(addList.ReadValue(section, "Enabled", "False")) && !IsEmpty(addList.ReadValue(section, "NAME", "").Trim()) && !IsEmpty(addList.ReadValue(section, "ROM", "").Trim()) && index <= StringUtil.UBound(GameList.Entries))
                        {
                            ref GameList.GameEntry added = ref GameList.Entries[index];
                            added.Description = addList.ReadValue(section, "NAME", "").Trim();
                            // Rom names are stored trimmed and lowercased, matching the ';name;'
                            // tokens added to RomSetList.Roms below.
                            added.RomName = addList.ReadValue(section, "ROM", "").Trim().ToLower();
                            added.Manufacturer = addList.ReadValue(section, "Manufacturer", "").Trim();
                            // Year is copied only when the value looks like a four-digit year
                            // starting with 1, 2 or 3, such as 1994. Any other value leaves the
                            // slot's Year untouched.
                            if (StringUtil.IsMatch(addList.ReadValue(section, "Year", "").Trim(), "[1-3][0-9][0-9][0-9]"))
                            {
                                added.Year = addList.ReadValue(section, "year", "").Trim();
                            }
                            added.InfoText = addList.ReadValue(section, "Description", "").Trim();
                            added.Category = addList.ReadValue(section, "category", "").Trim();
                            // A non-empty description gets two [-LF-] markers in front. Because
                            // InfoText is then set, the entry also skips the default info text
                            // built after pass 1.
                            if (!IsEmpty(added.InfoText))
                            {
                                added.InfoText = "[-LF-][-LF-]" + added.InfoText;
                            }
                            // Adds the rom to RomSetList.Roms as ';name;' unless it is already
                            // there. This forces the rom in during pass 1 and lets StaysHidden
                            // release it later. The delimiters keep 'pac' from matching inside
                            // ';pacman;'.
                            if (StringUtil.InStr(AppOptions2.RomSetList.Roms, ";" + StringUtil.LCase(added.RomName) + ";") <= 0)
                            {
                                AppOptions2.RomSetList.Roms += ";" + StringUtil.LCase(added.RomName) + ";";
                            }
                            index++;
                        }
                    }
                    // index passes 1 as soon as any imported or added entry exists, and the list
                    // is then resorted so the added games take their sorted places.
                    if (index > 1)
                    {
                        SortGameList();
                    }
                }
                Thread.Sleep(10);
                Thread.Sleep(10);
                global::AppState.CurrentList = global::AppState.Lists[1];
                global::AppState.ListPosition = 0;
                // Collects a ';rom;' token for each favourites-file name that matches an entry.
                // Pass 1 forces these roms into the list.
                string favoriteRoms = "";
                Logger.Write("Importing MAME32 Favorites");
                SetMediaName("Importing MAME32 Favorites");
                // Runs only when the favourites file passes CheckFile and the list holds at least
                // one entry.
                if (CheckFile(ref AppOptions2.Mame32FavoritesPath, true) && !IsEmpty(GameList.Entries[1].RomName))
                {
                    listReader = Logger.OpenText(AppOptions2.Mame32FavoritesPath);
                    string favoritesText = listReader.ReadToEnd();
                    listReader.Close();
                    listReader.Dispose();
                    string favoriteNames = "";
                    // A file that contains no line break is ignored.
                    if (StringUtil.InStr(favoritesText, StringUtil.NewLine) > 0)
                    {
                        foreach (string rawLine in StringUtil.Split(favoritesText, StringUtil.NewLine))
                        {
                            // Spaces and tabs are removed first, then lines holding '[', ']' or
                            // '=' are dropped, which leaves bare rom names. Example:
                            // '[Favorites]', 'pac man' and 'x=1' yield only 'pacman'.
                            string line = StringUtil.Replace(StringUtil.Replace(rawLine, " ", ""), StringUtil.Tab, "");
                            if (!IsEmpty(line) && StringUtil.InStr(line, "[") <= 0 && StringUtil.InStr(line, "]") <= 0 && StringUtil.InStr(line, "=") <= 0)
                            {
                                favoriteNames = favoriteNames + line + StringUtil.NewLine;
                            }
                        }
                        if (!IsEmpty(favoriteNames))
                        {
                            if (SameText(StringUtil.Right(favoriteNames, 1), StringUtil.NewLine))
                            {
                                favoriteNames = StringUtil.Mid(favoriteNames, 1, StringUtil.Len(favoriteNames) - 1);
                            }
                            foreach (string favoriteName in StringUtil.Split(favoriteNames, StringUtil.NewLine))
                            {
                                // Each name is matched case-blind against the entries up to the
                                // first empty slot. A match adds its token. An entry that is not
                                // yet a favourite is marked, saved through
                                // FavoriteStore.SetFavorite and ends the scan for that name; an
                                // entry that is already a favourite lets the scan go on.
                                int lastEntryIndex = StringUtil.UBound(GameList.Entries);
                                for (int i = 1; i <= lastEntryIndex; i++)
                                {
                                    if (IsEmpty(GameList.Entries[i].RomName))
                                    {
                                        break;
                                    }
                                    if (SameText(StringUtil.LCase(GameList.Entries[i].RomName), StringUtil.LCase(favoriteName)))
                                    {
                                        favoriteRoms = favoriteRoms + ";" + StringUtil.LCase(GameList.Entries[i].RomName) + ";";
                                        if (!GameList.Entries[i].Favorite)
                                        {
                                            GameList.Entries[i].Favorite = true;
                                            FavoriteStore.SetFavorite(0, GameList.Entries[i].RomName, true);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                Logger.Write("Updating Custom Folders");
                SetMediaName("Updating Custom Folders");
                bool hasCustomFolders = true;
                string customFolderList = global::AppState.AppPath + "\\DATA\\CustomMAMEFolders.txt";
                // The folder map is rebuilt from scratch. Deleting the old file first means a
                // missing folder path, or no usable section, leaves no map file behind.
                if (Logger.FileExists(customFolderList))
                {
                    Logger.DeleteFile(customFolderList);
                }
                if (!FileHelper.DirectoryExists(ref AppOptions2.CustomFoldersPath))
                {
                    hasCustomFolders = false;
                }
                // Collects the raw text of every .ini in the custom folder. Pass 1 forces in any
                // rom whose lowercased name appears there alone on a line with a line break before
                // and after it.
                string customFolderText = "";
                if (hasCustomFolders)
                {
                    string[] iniFiles = Logger.GetFiles(AppOptions2.CustomFoldersPath, "*.ini");
                    string folderMap = "";
                    if (StringUtil.UBound(iniFiles) >= 0)
                    {
                        foreach (string iniFile in iniFiles)
                        {
                            listReader = Logger.OpenText(iniFile);
                            string iniText = listReader.ReadToEnd();
                            customFolderText += iniText;
                            listReader.Close();
                            listReader.Dispose();
                            // Only files that contain a line break after their first character are
                            // scanned for sections.
                            if (StringUtil.InStr(iniText, StringUtil.NewLine) > 1)
                            {
                                int lineIndex = -1;
                                string[] lines = StringUtil.Split(iniText, StringUtil.NewLine);
                                foreach (string line in lines)
                                {
                                    lineIndex++;
                                    // header is the line uppercased and trimmed with tabs removed.
                                    // [FOLDER_SETTINGS] sections never become folders.
                                    string header = StringUtil.Replace(StringUtil.Trim(StringUtil.UCase(line)), StringUtil.Tab, "");
                                    // A bracketed line starts a candidate folder only when at
                                    // least one line follows it.
                                    if (StringUtil.InStr(line, "[") > 0 & StringUtil.InStr(line, "]") > 0 && !SameText(header, "[FOLDER_SETTINGS]") && StringUtil.UBound(lines) >= lineIndex + 1)
                                    {
                                        int lastLine = StringUtil.UBound(lines);
                                        // Scans the lines after the header. Blank lines are
                                        // skipped, and the first non-blank line without ']' shows
                                        // the section lists a rom, so the folder is recorded. A
                                        // line with ']' means the next section began first, and
                                        // the empty section is dropped.
                                        for (int next = lineIndex + 1; next <= lastLine; next++)
                                        {
                                            string content = StringUtil.Replace(StringUtil.Replace(StringUtil.Trim(StringUtil.UCase(lines[next])), StringUtil.Tab, ""), " ", "");
                                            if (!IsEmpty(content) & StringUtil.InStr(content, "]") <= 0)
                                            {
                                                string folderName;
                                                // [ROOT_FOLDER] takes the ini file's name without
                                                // its extension. Example: in C:\cf\Shooters.ini the
                                                // last separator is at 6 and '.' is at 15, so Mid
                                                // from 7 for 8 characters gives 'Shooters'.
                                                if (SameText(header, "[ROOT_FOLDER]"))
                                                {
                                                    int nameStart = StringUtil.InStrRev(iniFile, Logger.PathSeparator) + 1;
                                                    folderName = StringUtil.Mid(iniFile, nameStart, StringUtil.InStrRev(iniFile, ".") - nameStart);
                                                }
                                                else
                                                {
                                                    // Other sections use the header line itself, trimmed
                                                    // and tab-free with its brackets kept, such as
                                                    // '[Shooters]'.
                                                    folderName = StringUtil.Replace(StringUtil.Trim(line), StringUtil.Tab, "");
                                                }
                                                // Each map line is 'folder=ini path'. The file is
                                                // written only when at least one folder was found.
                                                folderMap = folderMap + folderName + "=" + iniFile + StringUtil.NewLine;
                                                break;
                                            }
                                            if (StringUtil.InStr(content, "]") > 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (!IsEmpty(folderMap))
                        {
                            StreamWriter folderWriter = Logger.CreateText(customFolderList);
                            folderWriter.Write(folderMap);
                            folderWriter.Flush();
                            folderWriter.Close();
                            folderWriter.Dispose();
                        }
                    }
                }
                index = 1;
                // replacedParents is indexed like GameList.Entries. Pass 1 stores a parent's rom
                // name at the parent's slot when a custom-emulator clone replaces it, and pass 2
                // hides those names.
                string[] replacedParents = new string[StringUtil.UBound(GameList.Entries) + 1];
                if (!IsEmpty(global::AppState.HistoryDatPath))
                {
                    SetMediaName("Adding history.dat to gamelist (70%)");
                    Logger.Write("Adding History.dat info to gamelist");
                    AddHistoryInfo();
                }
                Logger.Write("Processing MAME game list. Pass 1");
                SetMediaName("Processing MAME game list");
                // Clean titles of the clones already kept in pass 1. A later clone with one of
                // these titles is dropped.
                ArrayList seenTitles = new ArrayList();
                SortGameList();
                int lastFilled = 0;
                int entryUpper = StringUtil.UBound(GameList.Entries);
                for (int i = 1; i <= entryUpper; i++)
                {
                    if (IsEmpty(GameList.Entries[i].RomName))
                    {
                        break;
                    }
                    lastFilled = i;
                }
                // Truncates Entries just after the last filled slot, so UBound(Entries) equals the
                // entry count in pass 1. Example: entries in slots 1 to 950 give an array of 951
                // slots.
                GameList.Entries = (GameList.GameEntry[])ArrayHelper.CopyArray(GameList.Entries, new GameList.GameEntry[lastFilled + 1]);
                // With no entries the lists are reset and every later stage is skipped. The method
                // goes straight to restoring audio and the list position.
                if (lastFilled == 0)
                {
                    GameList.ResetLists();
                }
                else
                {
                    StreamWriter listWriter;
                    try
                    {
                        // Pass 1 writes each included entry as one FormatGameLine line and ends
                        // the file with an 'FFFF' line.
                        listWriter = Logger.CreateText(global::AppState.AppPath + "\\DATA\\gamelist.txt");
                        // cleanTitles mirrors Entries, but each description is lowercased and cut
                        // before '[' and then '(' when either sits past position 1, then passed
                        // through CleanTitle. Example: 'Galaga (bootleg) [b]' becomes 'galaga
                        // (bootleg) ', then 'galaga ', before CleanTitle and trimming.
                        GameList.GameEntry[] cleanTitles = new GameList.GameEntry[StringUtil.UBound(GameList.Entries) + 1];
                        Array.Copy(GameList.Entries, cleanTitles, StringUtil.UBound(GameList.Entries) + 1);
                        int titleUpper = StringUtil.UBound(cleanTitles);
                        for (int i = 1; i <= titleUpper; i++)
                        {
                            string title = StringUtil.LCase(cleanTitles[i].Description);
                            if (StringUtil.InStr(title, "[") > 1)
                            {
                                title = StringUtil.Mid(title, 1, StringUtil.InStr(title, "[") - 1);
                            }
                            if (StringUtil.InStr(title, "(") > 1)
                            {
                                title = StringUtil.Mid(title, 1, StringUtil.InStr(title, "(") - 1);
                            }
                            title = StringUtil.Trim(ProcessLauncher.CleanTitle(StringUtil.Trim(title)));
                            cleanTitles[i].Description = title;
                        }
                        // ExcludeWords is lowercased in place and split on ';' once for all
                        // entries.
                        if (!IsEmpty(global::AppState.ExcludeWords))
                        {
                            global::AppState.ExcludeWords = StringUtil.LCase(global::AppState.ExcludeWords);
                            excludeWords = StringUtil.Split(StringUtil.LCase(global::AppState.ExcludeWords), ";");
                        }
                        while (index <= StringUtil.UBound(GameList.Entries))
                        {
                            // entry is a ref into the array. The favourite mark, emulator id,
                            // CustomEmulator flag and shortened description set below therefore
                            // change the stored entry itself.
                            ref GameList.GameEntry entry = ref GameList.Entries[index];
                            // include starts true and the filters only clear it. The emulator
                            // branches can set it back, though SourcesOnly and AvailableRomsOnly
                            // can still drop it afterwards. The overrides at the end set it last,
                            // so they win over every filter.
                            bool include = true;
                            int favoriteUpper = StringUtil.UBound(global::AppState.Favorites);
                            // Slot 0 of Favorites holds the empty placeholder, so the search
                            // starts at 1. An entry named among the earlier list's favourites is
                            // marked again.
                            for (int f = 1; f <= favoriteUpper; f++)
                            {
                                if (SameText(StringUtil.LCase(entry.RomName), StringUtil.LCase(global::AppState.Favorites[f])) && !IsEmpty(entry.RomName))
                                {
                                    entry.Favorite = true;
                                    break;
                                }
                            }
                            if (AppOptions2.FilterClones)
                            {
                                // Errors inside the clone checks are swallowed, which leaves
                                // include as it stood when the error occurred.
                                try
                                {
                                    // Only true clones are filtered: CloneOf is set and differs
                                    // from the entry's own rom name.
                                    if (!IsEmpty(entry.CloneOf) && !SameText(entry.CloneOf, entry.RomName))
                                    {
                                        // keepClone lets a clone skip this filter when its
                                        // description holds an exclude word, or when its
                                        // manufacturer is exactly bootleg or hack. Later checks
                                        // can still drop such a clone.
                                        bool keepClone = false;
                                        if (!IsEmpty(global::AppState.ExcludeWords) && ContainsExcludedWord(entry.Description, excludeWords))
                                        {
                                            keepClone = true;
                                        }
                                        if (SameText(StringUtil.LCase(entry.Manufacturer), "bootleg"))
                                        {
                                            keepClone = true;
                                        }
                                        if (SameText(StringUtil.LCase(entry.Manufacturer), "hack"))
                                        {
                                            keepClone = true;
                                        }
                                        if (!keepClone)
                                        {
                                            if (AppOptions2.HideClones)
                                            {
                                                // HideClones keeps the first clone of a title that
                                                // no parent shares. Example: clones 'x (set 1)' and
                                                // 'x (set 2)' with no parent titled 'x'. The first
                                                // is kept and records 'x'; the second finds 'x' in
                                                // seenTitles and is dropped.
                                                bool isNewTitle = true;
                                                string cloneTitle = cleanTitles[index].Description;
                                                foreach (object seenTitle in seenTitles)
                                                {
                                                    if (SameText(ObjectConverter.ToText(seenTitle), cloneTitle))
                                                    {
                                                        isNewTitle = false;
                                                        include = false;
                                                        break;
                                                    }
                                                }
                                                if (isNewTitle)
                                                {
                                                    int parentUpper = StringUtil.UBound(GameList.Entries);
                                                    // A parent (empty CloneOf) anywhere in the list with
                                                    // the same clean title drops the clone, so the
                                                    // parent stands for that title.
                                                    for (int parent = 1; parent <= parentUpper; parent++)
                                                    {
                                                        if (IsEmpty(GameList.Entries[parent].CloneOf) && SameText(cloneTitle, cleanTitles[parent].Description))
                                                        {
                                                            include = false;
                                                            break;
                                                        }
                                                    }
                                                    if (include)
                                                    {
                                                        seenTitles.Add(cloneTitle);
                                                    }
                                                }
                                                else
                                                {
                                                    include = false;
                                                }
                                            }
                                            else if (AppOptions2.PreferSupportedClones)
                                            {
                                                // PreferSupportedClones keeps a clone only when the
                                                // clone has a custom emulator and its parent does
                                                // not. The parent's name then goes into
                                                // replacedParents so pass 2 hides it. A clone whose
                                                // parent is not in the list is dropped.
                                                bool parentFound = false;
                                                int parentUpper = StringUtil.UBound(GameList.Entries);
                                                int parent = 1;
                                                for (; parent <= parentUpper; parent++)
                                                {
                                                    if (SameText(GameList.Entries[parent].RomName, entry.CloneOf))
                                                    {
                                                        parentFound = true;
                                                        break;
                                                    }
                                                }
                                                if (parentFound)
                                                {
                                                    if (!GameList.Entries[parent].CustomEmulator && entry.CustomEmulator)
                                                    {
                                                        replacedParents[parent] = GameList.Entries[parent].RomName;
                                                    }
                                                    else
                                                    {
                                                        include = false;
                                                    }
                                                }
                                                else
                                                {
                                                    include = false;
                                                }
                                            }
                                            else
                                            {
                                                include = false;
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // The category filters test lowercased substrings, so 'Mature'
                            // anywhere in Category counts.
                            if (AppOptions2.HideMature)
                            {
                                if (include && !IsEmpty(entry.Category) && HasWord(entry.Category, "mature"))
                                {
                                    include = false;
                                }
                            }
                            // LightgunOnly keeps only entries whose Controls mention lightgun.
                            if (InputState.LightgunOnly)
                            {
                                if (include && !HasWord(entry.Controls, "lightgun"))
                                {
                                    include = false;
                                }
                            }
                            if (AppOptions2.HideMahjong)
                            {
                                if (include && !IsEmpty(entry.Category) && (HasWord(entry.Category, "mahjong") | HasWord(entry.Category, "hanafuda") | HasWord(entry.Category, "renju") | HasWord(entry.Category, "shougi")))
                                {
                                    include = false;
                                }
                            }
                            if (AppOptions2.HideCasino)
                            {
                                if (include && !IsEmpty(entry.Category))
                                {
                                    if (HasWord(entry.Category, "casino") || HasWord(entry.Category, "slot machine") || HasWord(entry.Category, "gambling"))
                                    {
                                        include = false;
                                    }
                                }
                            }
                            // PerfectCab requires a .mp4 video and a .png snapshot for the rom or
                            // its parent. It drops EmulatorId 2005, hack and bootleg descriptions
                            // or makers, unknown makers and roms starting with 'pc_'. It also
                            // drops the listed description and category words.
                            if (isPerfectFlag)
                            {
                                // The video test fails only when neither the rom's nor the
                                // parent's file exists. '&' is evaluated before '&&', so the two
                                // existence checks are combined first.
                                if (include && !Logger.FileExists(MediaPaths.VideoFolder + "\\" + entry.RomName + ".mp4") & !Logger.FileExists(MediaPaths.VideoFolder + "\\" + entry.CloneOf + ".mp4"))
                                {
                                    include = false;
                                }
                                if (entry.EmulatorId == 2005)
                                {
                                    include = false;
                                }
                                if (include && !Logger.FileExists(global::AppState.SnapFolder + "\\" + entry.RomName + ".png") & !Logger.FileExists(global::AppState.SnapFolder + "\\" + entry.CloneOf + ".png"))
                                {
                                    include = false;
                                }
                                if (HasWord(entry.Description, "hack") || HasWord(entry.Description, "bootleg"))
                                {
                                    include = false;
                                }
                                if (include)
                                {
                                    // Without strict mode, any title containing 'japan' is
                                    // dropped. Strict mode still drops it unless the title also
                                    // holds gradius or double dragon.
                                    if (!isPerfectStrict)
                                    {
                                        if (HasWord(entry.Description, "japan"))
                                        {
                                            include = false;
                                        }
                                    }
                                    else if (!HasWord(entry.Description, "gradius") & !HasWord(entry.Description, "double dragon") && HasWord(entry.Description, "japan"))
                                    {
                                        include = false;
                                    }
                                }
                                // These word checks ignore include's current value. Once they
                                // clear it, only the overrides at the end can bring the entry
                                // back.
                                foreach (string word in new[] { "german", "quiz", "puzzle", "mahj", "majh" })
                                {
                                    if (HasWord(entry.Description, word))
                                    {
                                        include = false;
                                    }
                                }
                                foreach (string word in new[] { "quiz", "multigame", "multi game", "puzzle", "mahj", "majh", "casino", "mature" })
                                {
                                    if (HasWord(entry.Category, word))
                                    {
                                        include = false;
                                    }
                                }
                                foreach (string word in new[] { "hack", "bootleg", "unknown" })
                                {
                                    if (HasWord(entry.Manufacturer, word))
                                    {
                                        include = false;
                                    }
                                }
                                if (include && StringUtil.InStr(StringUtil.LCase(entry.RomName), "pc_") == 1)
                                {
                                    include = false;
                                }
                            }
                            // SimpleControlsOnly keeps entries whose Controls contain 'way' or
                            // 'only_buttons' and none of the analog or gun words. Example:
                            // Controls text holding '8way' passes, but the same text that also
                            // holds 'dial' fails.
                            if (AppOptions2.SimpleControlsOnly & include)
                            {
                                if (!(HasWord(entry.Controls, "way") | HasWord(entry.Controls, "only_buttons")))
                                {
                                    include = false;
                                }
                                foreach (string word in new[] { "lightgun", "dial", "track", "spin", "analo", "position", "paddle", "pedal" })
                                {
                                    if (HasWord(entry.Controls, word))
                                    {
                                        include = false;
                                    }
                                }
                            }
                            // Strict mode starts with accepted true and clears it on each failed
                            // rule. The rom 'invaders' and the classic-title lists can then set it
                            // back. Only a final false clears include, so strict mode never
                            // re-includes an entry that was dropped earlier.
                            if (isPerfectStrict)
                            {
                                string year = StringUtil.Trim(entry.Year);
                                string refreshRate = StringUtil.Trim(entry.RefreshRate.ToString());
                                bool accepted = true;
                                if (!IsEmpty(entry.CloneOf))
                                {
                                    accepted = false;
                                }
                                // The decade test takes the year's first three characters, so
                                // '1979' and '1955' are rejected. The int.Parse tests then reject
                                // years from 2030 on, years before 1980, and any year that does
                                // not parse, such as '198?'.
                                string decade = StringUtil.Mid(year, 1, 3);
                                if (SameText(decade, "197") || SameText(decade, "196") || SameText(decade, "195"))
                                {
                                    accepted = false;
                                }
                                try
                                {
                                    if (int.Parse(year) >= 2030)
                                    {
                                        accepted = false;
                                    }
                                }
                                catch (Exception)
                                {
                                    accepted = false;
                                }
                                try
                                {
                                    if (int.Parse(year) < 1980)
                                    {
                                        accepted = false;
                                    }
                                }
                                catch (Exception)
                                {
                                    accepted = false;
                                }
                                try
                                {
                                    // After conversion to a whole number, the refresh rate must be
                                    // 59, 60 or 61 when the entry has players. '|' binds tighter
                                    // than '&&', so a 57 Hz game with 2 players is rejected and
                                    // one with 0 players passes this test.
                                    long rate = Convert.ToInt64(ProcessLauncher.ToNumber(refreshRate));
                                    if (rate < 59L | rate > 61L && entry.Players > 0)
                                    {
                                        accepted = false;
                                    }
                                }
                                catch (Exception)
                                {
                                    accepted = false;
                                }
                                // Orientations vv, vvv, hh and hhh are rejected in strict mode.
                                string orientation = StringUtil.LCase(entry.Orientation);
                                if (SameText(orientation, "vv") || SameText(orientation, "vvv") || SameText(orientation, "hh") || SameText(orientation, "hhh"))
                                {
                                    accepted = false;
                                }
                                bool knownMaker = false;
                                foreach (string maker in KnownManufacturers)
                                {
                                    if (HasWord(entry.Manufacturer, maker))
                                    {
                                        knownMaker = true;
                                    }
                                }
                                if (!knownMaker)
                                {
                                    accepted = false;
                                }
                                // shortTitle cuts the raw description before '(' and then '[' and
                                // lowercases it for the classic-title overrides. Example: 'Galaga
                                // (rev. B)' gives 'galaga', which ClassicTitles accepts whatever
                                // its year or maker.
                                string shortTitle = entry.Description;
                                if (StringUtil.InStr(shortTitle, "(") > 1)
                                {
                                    shortTitle = StringUtil.Mid(shortTitle, 1, StringUtil.InStr(shortTitle, "(") - 1);
                                }
                                if (StringUtil.InStr(shortTitle, "[") > 1)
                                {
                                    shortTitle = StringUtil.Mid(shortTitle, 1, StringUtil.InStr(shortTitle, "[") - 1);
                                }
                                shortTitle = StringUtil.LCase(StringUtil.Trim(shortTitle));
                                if (SameText(StringUtil.LCase(entry.RomName), "invaders"))
                                {
                                    accepted = true;
                                }
                                if (Array.IndexOf(ClassicTitles, StringUtil.LCase(shortTitle) ?? "") >= 0)
                                {
                                    accepted = true;
                                }
                                foreach (string word in ClassicTitleWords)
                                {
                                    if (HasWord(shortTitle, word))
                                    {
                                        accepted = true;
                                    }
                                }
                                if (!accepted)
                                {
                                    include = false;
                                }
                            }
                            // Outside strict mode, HideMultiScreen drops the exact orientations HH
                            // and HHH. The '&' terms group before '&&', and the '|' pair forms the
                            // other side, so both orientations are covered.
                            if (include & AppOptions2.HideMultiScreen & !isPerfectStrict && SameText(entry.Orientation, "HH") | SameText(entry.Orientation, "HHH"))
                            {
                                include = false;
                            }
                            // Utilities categories, and manufacturers named exactly bootleg or
                            // hack, are dropped here, but only for entries that have a category.
                            if (include && !IsEmpty(entry.Category))
                            {
                                if (HasWord(entry.Category, "utilities"))
                                {
                                    include = false;
                                }
                                if (SameText(StringUtil.LCase(entry.Manufacturer), "bootleg"))
                                {
                                    include = false;
                                }
                                if (SameText(StringUtil.LCase(entry.Manufacturer), "hack"))
                                {
                                    include = false;
                                }
                            }
                            // An entry whose EmulatorId is -1 takes the first map entry with the
                            // same trimmed, lowercased rom name. Because the branches are chained,
                            // any entry that enters this branch skips the Model3, Model2 and
                            // exclude-word checks, even when no map entry matches.
                            if (EmulatorConfig.UseEmulatorMap && entry.EmulatorId == -1)
                            {
                                int mapUpper = StringUtil.UBound(EmulatorConfig.EmulatorMap);
                                for (int m = 1; m <= mapUpper; m++)
                                {
                                    if (SameText(StringUtil.Trim(StringUtil.LCase(EmulatorConfig.EmulatorMap[m].RomName)), StringUtil.LCase(StringUtil.Trim(entry.RomName))))
                                    {
                                        entry.EmulatorId = EmulatorConfig.EmulatorMap[m].EmulatorId;
                                        entry.CustomEmulator = true;
                                        include = true;
                                        verifyList.Add(StringUtil.LCase(StringUtil.Trim(entry.RomName)));
                                        break;
                                    }
                                }
                            }
                            else if (EmulatorConfig.Model3Enabled)
                            {
                                // A listed rom is forced in with a custom emulator. Any other
                                // entry still faces the exclude-word test.
                                if (Array.IndexOf(Model3RomNames, StringUtil.LCase(entry.RomName)) >= 0)
                                {
                                    entry.CustomEmulator = true;
                                    include = true;
                                    verifyList.Add(StringUtil.LCase(StringUtil.Trim(entry.RomName)));
                                }
                                else if (!IsEmpty(global::AppState.ExcludeWords) && ContainsExcludedWord(entry.Description, excludeWords))
                                {
                                    include = false;
                                }
                            }
                            else if (EmulatorConfig.Model2Enabled)
                            {
                                if (Array.IndexOf(Model2RomNames, StringUtil.LCase(entry.RomName)) >= 0)
                                {
                                    entry.CustomEmulator = true;
                                    include = true;
                                    verifyList.Add(StringUtil.LCase(StringUtil.Trim(entry.RomName)));
                                }
                                else if (!IsEmpty(global::AppState.ExcludeWords) && ContainsExcludedWord(entry.Description, excludeWords))
                                {
                                    include = false;
                                }
                            }
                            else if (!IsEmpty(global::AppState.ExcludeWords) && ContainsExcludedWord(entry.Description, excludeWords))
                            {
                                include = false;
                            }
                            // SourcesOnly drops every non-custom entry unless it is still
                            // included, the rom set list is enabled, and its source file appears
                            // in RomSetList.Sources as ';file;'.
                            if (global::AppState.SourcesOnly && !entry.CustomEmulator)
                            {
                                bool excluded = true;
                                if (include && AppOptions2.RomSetList.Enabled && StringUtil.InStr(AppOptions2.RomSetList.Sources, ";" + GameList.SourceFiles[index] + ";") > 0)
                                {
                                    excluded = false;
                                }
                                if (excluded)
                                {
                                    include = false;
                                }
                            }
                            // The flag is set for every entry, so each description with '(' past
                            // its first character is cut there and trimmed. Example: 'Galaga (rev.
                            // B)' is stored as 'Galaga'.
                            global::AppState.StripTitleBrackets = true;
                            if (global::AppState.StripTitleBrackets && StringUtil.InStr(entry.Description, "(") > 1)
                            {
                                entry.Description = StringUtil.Mid(entry.Description, 1, StringUtil.InStr(entry.Description, "(") - 1);
                                entry.Description = StringUtil.Replace(entry.Description, "(", "");
                                entry.Description = StringUtil.Replace(entry.Description, ")", "");
                                entry.Description = StringUtil.Trim(entry.Description);
                            }
                            // AvailableRomsOnly keeps an entry when a .zip, .7z or folder named
                            // after its rom exists. When RomPath holds several ';'-separated
                            // paths, a match in any one of AppState.RomPaths is enough.
                            if (global::AppState.AvailableRomsOnly)
                            {
                                bool romFound = false;
                                if (StringUtil.InStr(AppOptions2.RomPath, ";") > 0)
                                {
                                    int pathUpper = StringUtil.UBound(global::AppState.RomPaths);
                                    for (int r = 0; r <= pathUpper; r++)
                                    {
                                        string romBase = global::AppState.RomPaths[r] + "\\" + entry.RomName;
                                        if (!Logger.FileExists(romBase + ".zip") && !Logger.FileExists(romBase + ".7z"))
                                        {
                                            string romFolder = romBase;
                                            if (!FileHelper.DirectoryExists(ref romFolder))
                                            {
                                                continue;
                                            }
                                        }
                                        romFound = true;
                                    }
                                    if (!romFound)
                                    {
                                        include = false;
                                    }
                                }
                                else if (!Logger.FileExists(AppOptions2.RomPath + "\\" + entry.RomName + ".zip") && !Logger.FileExists(AppOptions2.RomPath + "\\" + entry.RomName + ".7z"))
                                {
                                    string romFolder = AppOptions2.RomPath + "\\" + entry.RomName;
                                    if (!FileHelper.DirectoryExists(ref romFolder))
                                    {
                                        include = false;
                                    }
                                }
                            }
                            // The overrides run after every filter, so they always win. They cover
                            // AlwaysInclude names, RomSetList roms, included source files (also
                            // matched with '.c' read as '.inc', so 'foo.c' matches ';foo.inc;'),
                            // favourites-file roms and custom-folder roms.
                            int alwaysUpper = StringUtil.UBound(AppOptions2.AlwaysInclude);
                            for (int a = 0; a <= alwaysUpper; a++)
                            {
                                if (SameText(StringUtil.LCase(entry.RomName), StringUtil.LCase(AppOptions2.AlwaysInclude[a])))
                                {
                                    include = true;
                                    break;
                                }
                            }
                            if (AppOptions2.RomSetList.Enabled)
                            {
                                if (StringUtil.InStr(AppOptions2.RomSetList.Roms, ";" + StringUtil.LCase(entry.RomName) + ";") > 0)
                                {
                                    include = true;
                                }
                                if (StringUtil.InStr(AppOptions2.RomSetList.IncludedSources, ";" + StringUtil.LCase(GameList.SourceFiles[index]) + ";") > 0)
                                {
                                    include = true;
                                }
                                if (StringUtil.InStr(AppOptions2.RomSetList.IncludedSources, ";" + StringUtil.Replace(StringUtil.LCase(GameList.SourceFiles[index]), ".c", ".inc") + ";") > 0)
                                {
                                    include = true;
                                }
                            }
                            if (StringUtil.InStr(favoriteRoms, ";" + StringUtil.LCase(entry.RomName) + ";") > 0)
                            {
                                include = true;
                            }
                            if (StringUtil.InStr(customFolderText, StringUtil.NewLine + StringUtil.LCase(entry.RomName) + StringUtil.NewLine) > 0)
                            {
                                include = true;
                            }
                            // Only included entries are written, but index advances for every
                            // entry so FormatGameLine reads the matching SourceFiles slot.
                            progressCounter++;
                            if (include)
                            {
                                listWriter.WriteLine(FormatGameLine(index));
                            }
                            index++;
                            if (progressCounter > 47)
                            {
                                progressCounter = 0;
                                SetMediaName("Processing MAME game list (" + StringUtil.Trim(ObjectConverter.IntToText(index)) + ")");
                            }
                        }
                        // replacedParents is cut to index + 1 slots, one past the last entry read.
                        replacedParents = (string[])ArrayHelper.CopyArray(replacedParents, new string[index + 1]);
                        listWriter.WriteLine("FFFF");
                        listWriter.Flush();
                        listWriter.Close();
                        listWriter.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex.Message);
                        Logger.Write(ex.StackTrace);
                    }
                    // LoadGameList runs between the passes; pass 2 then walks GameList.Entries
                    // from slot 1.
                    LoadGameList("", "", "", false, true);
                    progressCounter = 0;
                    index = 1;
                    int infoUpper = StringUtil.UBound(GameList.Entries);
                    // Entries without InfoText get 'description[-LF-]manufacturer', plus ' (year)'
                    // when a year is known. Example: D, M and 1981 give 'D[-LF-]M (1981)'.
                    for (int i = 1; i <= infoUpper; i++)
                    {
                        if (!IsEmpty(GameList.Entries[i].RomName) && IsEmpty(GameList.Entries[i].InfoText))
                        {
                            GameList.Entries[i].InfoText = GameList.Entries[i].Description + "[-LF-]" + GameList.Entries[i].Manufacturer;
                            if (!IsEmpty(GameList.Entries[i].Year))
                            {
                                GameList.Entries[i].InfoText += " (" + GameList.Entries[i].Year + ")";
                            }
                        }
                    }
                    SortGameList();
                    Logger.Write("Processing MAME game list. Pass 2");
                    SetMediaName("Processing MAME game list");
                    // SimplifyCatList cuts each written category before the first '/' and then
                    // before the first path separator, then trims it. A result of exactly 'Arcade'
                    // is stored as 'Pinball'. Example: 'Shooter / Gallery' becomes 'Shooter'.
                    bool simplifyCategories = ProcessLauncher.ToBoolean(ConfigReader.GetValue("SimplifyCatList", "False"));
                    try
                    {
                        ArrayList writtenRoms = new ArrayList();
                        listWriter = Logger.CreateText(global::AppState.AppPath + "\\DATA\\gamelist.txt");
                        // Pass 2 stops at the first empty RomName or at the end of the array.
                        while (index <= StringUtil.UBound(GameList.Entries) && !IsEmpty(GameList.Entries[index].RomName))
                        {
                            bool hidden = false;
                            progressCounter++;
                            // An entry whose rom name was replaced by a supported clone in pass 1
                            // starts hidden. StaysHidden unhides it again if it is
                            // always-included, in the rom set list, included by source file, or a
                            // custom-emulator rom.
                            int replacedUpper = StringUtil.UBound(replacedParents);
                            for (int r = 1; r <= replacedUpper; r++)
                            {
                                if (SameText(StringUtil.LCase(replacedParents[r]), StringUtil.LCase(GameList.Entries[index].RomName)))
                                {
                                    hidden = true;
                                    break;
                                }
                            }
                            hidden = StaysHidden(index, hidden, verifyList);
                            if (!hidden)
                            {
                                // A rom name is written once after sorting, so the first
                                // occurrence wins and later duplicates are skipped.
                                bool alreadyWritten = false;
                                for (int w = 0; w <= writtenRoms.Count - 1; w++)
                                {
                                    if (SameText(GameList.Entries[index].RomName, writtenRoms[w].ToString()))
                                    {
                                        alreadyWritten = true;
                                        break;
                                    }
                                }
                                if (!alreadyWritten)
                                {
                                    writtenRoms.Add(GameList.Entries[index].RomName);
                                    if (simplifyCategories)
                                    {
                                        GameList.Entries[index].Category = StringUtil.Trim(StringUtil.Split(StringUtil.Split(GameList.Entries[index].Category, "/")[0], Logger.PathSeparator)[0]);
                                        if (SameText(GameList.Entries[index].Category, "Arcade"))
                                        {
                                            GameList.Entries[index].Category = "Pinball";
                                        }
                                    }
                                    listWriter.WriteLine(FormatGameLine(index));
                                }
                            }
                            index++;
                            if (progressCounter > 124)
                            {
                                progressCounter = 0;
                                SetMediaName("Processing MAME game list (" + StringUtil.Trim(ObjectConverter.IntToText(index)) + ")");
                            }
                        }
                        listWriter.WriteLine("FFFF");
                        listWriter.Flush();
                        listWriter.Close();
                        listWriter.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex.Message);
                        Logger.Write(ex.StackTrace);
                    }
                    WaitAndPump(100);
                    LoadGameList("", "", "", false, true);
                    WaitAndPump(100);
                    if (global::AppState.VerifyRoms)
                    {
                        DateTime verifyStarted = StringUtil.Now();
                        // GoodRoms, BadRoms and BadRomNotes are fresh arrays of 36001 slots,
                        // filled from slot 1 by goodCount and badCount.
                        ControlProfiles.GoodRoms = new string[36001];
                        ControlProfiles.BadRoms = new string[36001];
                        ControlProfiles.BadRomNotes = new string[36001];
                        int keptCount = 0;
                        // kept and keptSources collect the surviving entries and their source
                        // files from slot 1, sized to the current list.
                        GameList.GameEntry[] kept = new GameList.GameEntry[StringUtil.UBound(GameList.Entries) + 1];
                        string[] keptSources = new string[StringUtil.UBound(GameList.Entries) + 1];
                        StringBuilder evenBatch = new StringBuilder();
                        StringBuilder oddBatch = new StringBuilder();
                        StringBuilder verifyOutput = new StringBuilder();
                        bool useOddBatch = false;
                        Thread verifyThread = null;
                        int verifyUpper = StringUtil.UBound(GameList.Entries);
                        // Rom names alternate between the even and odd batches, separated by
                        // spaces. Example: a, b, c, d give even 'a c' and odd 'b d'.
                        for (int i = 1; i <= verifyUpper; i++)
                        {
                            string romName = GameList.Entries[i].RomName;
                            if (!IsEmpty(romName))
                            {
                                if (useOddBatch)
                                {
                                    useOddBatch = false;
                                    if (oddBatch.Length > 0)
                                    {
                                        oddBatch.Append(" " + romName);
                                    }
                                    else
                                    {
                                        oddBatch.Append(romName);
                                    }
                                }
                                else
                                {
                                    useOddBatch = true;
                                    if (evenBatch.Length > 0)
                                    {
                                        evenBatch.Append(" " + romName);
                                    }
                                    else
                                    {
                                        evenBatch.Append(romName);
                                    }
                                }
                            }
                            // A round runs when the even batch passes 4000 characters, or at the
                            // first empty rom name, which flushes whatever is left. The loop then
                            // breaks on that empty name.
                            int batchLimit = 4000;
                            if (evenBatch.Length > batchLimit || IsEmpty(romName))
                            {
                                verifyCall = new DeferredPlayCall(verifyCall);
                                if (evenBatch.Length > 0)
                                {
                                    // The even batch's process output is read on a worker thread
                                    // through verifyCall.Output. Meanwhile this thread starts the
                                    // odd batch and reads its output to the end, so both processes
                                    // run at once.
                                    Process evenProcess = new Process();
                                    ProcessStartInfo evenStartInfo = new ProcessStartInfo();
                                    evenStartInfo.FileName = AppOptions2.MameFolder + "\\" + AppOptions2.MameExe;
                                    evenStartInfo.RedirectStandardOutput = true;
                                    evenStartInfo.UseShellExecute = false;
                                    evenStartInfo.CreateNoWindow = true;
                                    evenProcess.StartInfo = evenStartInfo;
                                    AddVerifyArguments(evenProcess.StartInfo, evenBatch.ToString());
                                    SetMediaName("Verifying games: " + i.ToString());
                                    evenProcess.Start();
                                    verifyCall.Output = evenProcess.StandardOutput;
                                    // VerifyOutput is cleared before the worker starts, so the
                                    // text appended after the worker ends comes from this round.
                                    GameList.VerifyOutput = "";
                                    verifyThread = new Thread(new ThreadStart(verifyCall.RunDeferredPlay));
                                    verifyThread.IsBackground = false;
                                    verifyThread.Priority = ThreadPriority.Normal;
                                    verifyThread.Start();
                                    WaitAndPump(60);
                                }
                                if (oddBatch.Length > 0)
                                {
                                    Process oddProcess = new Process();
                                    ProcessStartInfo oddStartInfo = new ProcessStartInfo();
                                    oddStartInfo.FileName = AppOptions2.MameFolder + "\\" + AppOptions2.MameExe;
                                    oddStartInfo.RedirectStandardOutput = true;
                                    oddStartInfo.UseShellExecute = false;
                                    oddStartInfo.CreateNoWindow = true;
                                    oddProcess.StartInfo = oddStartInfo;
                                    AddVerifyArguments(oddProcess.StartInfo, oddBatch.ToString());
                                    oddProcess.Start();
                                    StreamReader oddOutput = oddProcess.StandardOutput;
                                    verifyOutput.Append(oddOutput.ReadToEnd());
                                    // Both batches are emptied after each round, so the next round
                                    // starts with empty batches.
                                    oddBatch.Length = 0;
                                    WaitAndPump(10);
                                }
                                if (evenBatch.Length > 0)
                                {
                                    // Waits for the worker with WaitAndPump(10) and then appends
                                    // the even batch's text after the odd batch's. Order does not
                                    // matter because the output is parsed line by line.
                                    if (verifyThread != null)
                                    {
                                        while (verifyThread.IsAlive)
                                        {
                                            WaitAndPump(10);
                                        }
                                        if (!IsEmpty(GameList.VerifyOutput))
                                        {
                                            verifyOutput.Append(GameList.VerifyOutput);
                                        }
                                    }
                                    evenBatch.Length = 0;
                                }
                            }
                            if (IsEmpty(romName))
                            {
                                break;
                            }
                        }
                        // All verify output is saved to verifylist.txt in the temp folder and then
                        // read back line by line.
                        string verifyFile = FileHelper.GetTempFolder() + "verifylist.txt";
                        StreamWriter verifyWriter = Logger.CreateText(verifyFile);
                        verifyWriter.Write(verifyOutput.ToString());
                        verifyWriter.Flush();
                        verifyWriter.Close();
                        verifyWriter.Dispose();
                        StreamReader verifyReader = Logger.OpenText(verifyFile);
                        ArrayList bestAvailable = new ArrayList();
                        try
                        {
                            while (!verifyReader.EndOfStream)
                            {
                                string line = verifyReader.ReadLine();
                                // Only lines containing 'romset' are parsed, and the second word
                                // is taken as the set name. Example: 'romset pacman is good' gives
                                // rest 'pacman is good' and romSet 'pacman', which is counted as
                                // good.
                                if (StringUtil.InStr(StringUtil.LCase(line), "romset") > 0)
                                {
                                    string rest = StringUtil.Mid(line, StringUtil.InStr(line, " ") + 1);
                                    string romSet = StringUtil.Mid(rest, 1, StringUtil.InStr(rest, " ") - 1);
                                    SetMediaName("Processing Verify.dat (65%): " + romSet);
                                    // 'IS GOO' or 'BEST AVAIL' counts the set as good. 'IS BA'
                                    // counts it as bad, with the note 'best' when the line also
                                    // says best available. Best-available sets are collected for
                                    // the Verified flag.
                                    if (StringUtil.InStr(StringUtil.UCase(line), "IS GOO") > 0 || StringUtil.InStr(StringUtil.UCase(line), "BEST AVAIL") > 0)
                                    {
                                        goodCount++;
                                        ControlProfiles.GoodRoms[goodCount] = StringUtil.LCase(romSet);
                                        if (StringUtil.InStr(StringUtil.UCase(line), "BEST AVAIL") > 0)
                                        {
                                            bestAvailable.Add(StringUtil.LCase(romSet));
                                        }
                                    }
                                    if (StringUtil.InStr(StringUtil.UCase(line), "IS BA") > 0)
                                    {
                                        badCount++;
                                        ControlProfiles.BadRoms[badCount] = romSet;
                                        if (StringUtil.InStr(StringUtil.UCase(line), "BEST AVAIL") > 0)
                                        {
                                            ControlProfiles.BadRomNotes[badCount] = "best";
                                            bestAvailable.Add(StringUtil.LCase(romSet));
                                        }
                                    }
                                }
                            }
                            verifyReader.Close();
                            verifyReader.Dispose();
                            Logger.Write("Total verifyable roms: " + goodCount.ToString());
                        }
                        catch (Exception ex)
                        {
                            Logger.Write(ex.Message);
                            Logger.Write(ex.StackTrace);
                            try
                            {
                                verifyReader.Close();
                                verifyReader.Dispose();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // When nothing was classified, the list is left unfiltered. Otherwise
                        // best-available entries get Verified false, and the list is rebuilt with
                        // good entries first.
                        if (!(goodCount == 0 & badCount == 0))
                        {
                            int bestUpper = StringUtil.UBound(GameList.Entries);
                            for (int i = 1; i <= bestUpper; i++)
                            {
                                foreach (object best in bestAvailable)
                                {
                                    if (SameText(StringUtil.LCase(GameList.Entries[i].RomName), StringUtil.LCase(ObjectConverter.ToText(best))))
                                    {
                                        GameList.Entries[i].Verified = false;
                                        break;
                                    }
                                }
                            }
                            int goodUpper = StringUtil.UBound(GameList.Entries);
                            for (int i = 1; i <= goodUpper; i++)
                            {
                                if (IsEmpty(GameList.Entries[i].RomName))
                                {
                                    break;
                                }
                                // IsGoodRom decides which entries are kept first. CopyEntry gives
                                // each copy the index of its new slot.
                                if (IsGoodRom(GameList.Entries[i].RomName))
                                {
                                    keptCount++;
                                    kept[keptCount] = CopyEntry(GameList.Entries[i], keptCount);
                                    keptSources[keptCount] = GameList.SourceFiles[i];
                                }
                            }
                            // If no entry passes, Entries becomes an empty array of 1001 slots and
                            // the method returns at once, so the writing stages after verification
                            // do not run.
                            if (keptCount == 0)
                            {
                                GameList.Entries = new GameList.GameEntry[1001];
                                rebuildingList = false;
                                return;
                            }
                            progressCounter++;
                            int badUpper = StringUtil.UBound(GameList.Entries);
                            for (index = 1; index <= badUpper; index++)
                            {
                                if (IsEmpty(GameList.Entries[index].RomName))
                                {
                                    break;
                                }
                                // An entry that is not good is added back only when StaysHidden,
                                // started from hidden, releases it, and only if that rom name is
                                // not already kept.
                                if (!IsGoodRom(GameList.Entries[index].RomName) && !StaysHidden(index, true, verifyList))
                                {
                                    GameList.GameEntry candidate = GameList.Entries[index];
                                    bool alreadyKept = false;
                                    int keptUpper = StringUtil.UBound(kept);
                                    for (int k = 1; k <= keptUpper; k++)
                                    {
                                        if (SameText(StringUtil.Trim(StringUtil.LCase(kept[k].RomName)), StringUtil.Trim(StringUtil.LCase(candidate.RomName))))
                                        {
                                            alreadyKept = true;
                                            break;
                                        }
                                    }
                                    if (!alreadyKept)
                                    {
                                        keptCount++;
                                        kept[keptCount] = CopyEntry(candidate, keptCount);
                                        keptSources[keptCount] = GameList.SourceFiles[index];
                                    }
                                }
                            }
                            // Entries is replaced with an array of kept's length, and slots 0 to
                            // keptCount are copied in. SourceFiles is overwritten over the same
                            // range so each entry keeps its own source file.
                            GameList.Entries = new GameList.GameEntry[StringUtil.UBound(kept) + 1];
                            Array.Copy(kept, GameList.Entries, keptCount + 1);
                            Array.Copy(keptSources, GameList.SourceFiles, keptCount + 1);
                        }
                        DateTime verifyFinished = StringUtil.Now();
                        // Example: a start of 10:00:00 and a finish of 10:03:25 give 3 minutes.
                        // Moving the start to 10:03:00 leaves 25 seconds.
                        long minutes = Math.Abs(StringUtil.DateDiff(DateInterval.Minute, verifyStarted, verifyFinished, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                        verifyStarted = StringUtil.DateAdd(DateInterval.Minute, minutes, verifyStarted);
                        long seconds = Math.Abs(StringUtil.DateDiff(DateInterval.Second, verifyStarted, verifyFinished, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                        Logger.Write("Verify ROMs took " + minutes.ToString() + " minutes, " + seconds.ToString() + " seconds.");
                    }
                    SortGameList();
                    Logger.Write("Writing MAME Game List To File");
                    SetMediaName("Writing MAME Game List To File");
                    // The final list holds the entries up to the first empty RomName, followed by
                    // the 'FFFF' end line.
                    StreamWriter finalWriter = Logger.CreateText(global::AppState.AppPath + "\\DATA\\gamelist.txt");
                    int finalUpper = StringUtil.UBound(GameList.Entries);
                    for (index = 1; index <= finalUpper; index++)
                    {
                        if (IsEmpty(GameList.Entries[index].RomName))
                        {
                            break;
                        }
                        finalWriter.WriteLine(FormatGameLine(index));
                    }
                    finalWriter.WriteLine("FFFF");
                    finalWriter.Flush();
                    finalWriter.Close();
                    finalWriter.Dispose();
                    LoadGameList("", "", "", false, true);
                    // AddMameInfo errors are logged and the rebuild continues. The loop below then
                    // polls SeriesThread and InfoThread until neither is alive, showing
                    // InfoProgress every 350 ms of waiting.
                    if (!IsEmpty(global::AppState.HistoryDatPath))
                    {
                        SetMediaName("Adding history.dat to gamelist");
                        Logger.Write("Adding History.dat Series info to gamelist");
                        AddHistorySeries();
                    }
                    if (!IsEmpty(global::AppState.MameInfoPath))
                    {
                        SetMediaName("Adding MAMEInfo.dat to gamelist");
                        Logger.Write("Adding MAMEInfo.dat info to gamelist");
                        try
                        {
                            AddMameInfo();
                        }
                        catch (Exception ex)
                        {
                            Logger.Write(ex.Message);
                        }
                    }
                    while (true)
                    {
                        bool workersDone = true;
                        if (ControlProfiles.SeriesThread != null && ControlProfiles.SeriesThread.IsAlive)
                        {
                            workersDone = false;
                        }
                        if (ControlProfiles.InfoThread != null && ControlProfiles.InfoThread.IsAlive)
                        {
                            workersDone = false;
                        }
                        if (workersDone)
                        {
                            break;
                        }
                        SetMediaName("Adding MAMEinfo & Series to gamelist (" + StringUtil.Trim(ObjectConverter.IntToText(ControlProfiles.InfoProgress)) + ")");
                        WaitAndPump(350);
                    }
                    // The second passes run only after both worker threads have finished.
                    if (!IsEmpty(global::AppState.HistoryDatPath))
                    {
                        SetMediaName("Adding history.dat to gamelist");
                        Logger.Write("Adding History.dat Series info to gamelist 2");
                        AddHistorySeriesPass2();
                    }
                    if (!IsEmpty(global::AppState.MameInfoPath))
                    {
                        SetMediaName("Adding MAMEInfo.dat to gamelist");
                        Logger.Write("Adding MAMEInfo.dat info to gamelist 2");
                        try
                        {
                            NormalizeEntries();
                        }
                        catch (Exception ex)
                        {
                            Logger.Write(ex.Message);
                        }
                    }
                    if (!IsEmpty(AppOptions2.NPlayersPath))
                    {
                        SetMediaName("Adding Nplayers.ini info to gamelist (96%)");
                        Logger.Write("Adding Nplayers.ini info to gamelist");
                        AddNPlayersInfo();
                    }
                    StopMedia();
                    WaitAndPump(100);
                    LoadGameList("", "", "", false, true);
                    WaitAndPump(100);
                    RefreshGameList("", "", "", false, false);
                    Logger.Write("Updating Year List");
                    SetMediaName("Updating Year List");
                    // The year, manufacturer and category lists are built from the finished list.
                    // Each is written one name per line from slot 1, skipping empty names; the
                    // category file also skips 'bios'.
                    UpdateYearList();
                    Logger.Write("Updating Manufacturer List");
                    SetMediaName("Updating Manufacturer List");
                    UpdateManufacturerList();
                    Logger.Write("Updating Category List");
                    SetMediaName("Updating Category List");
                    UpdateCategoryList();
                    SetMediaName("Writing Year List To File");
                    Logger.Write("Writing Year List To File");
                    WriteNameList("yearlist.txt", ControlProfiles.Years, false);
                    SetMediaName("Writing Manufacturer List To File");
                    Logger.Write("Writing Manufacturer List To File");
                    WriteNameList("manulist.txt", ControlProfiles.Manufacturers, false);
                    SetMediaName("Writing Category List To File");
                    Logger.Write("Writing Category List To File");
                    WriteNameList("catlist.txt", ControlProfiles.Categories, true);
                    // SurfaceICONS.bmp is deleted before CreateIcons runs. Icon errors are
                    // swallowed, so the map and XML files are still written.
                    string surfaceIcons = global::AppState.AppPath + "\\MEDIA\\SurfaceICONS.bmp";
                    if (Logger.FileExists(surfaceIcons))
                    {
                        Logger.DeleteFile(surfaceIcons);
                    }
                    Logger.Write("Loading Game List");
                    SetMediaName("Loading New Game List");
                    LoadGameList("", "", "", false, false);
                    Logger.Write("Recreating ICONS");
                    SetMediaName("Recreating ICONS");
                    try
                    {
                        CreateIcons(false, true);
                    }
                    catch (Exception)
                    {
                    }
                    // The map file needs a non-empty list. Each line is the rom name followed by
                    // its trimmed description in quotes, written up to the first empty
                    // description.
                    if (!IsEmpty(GameList.Entries[1].Description))
                    {
                        Logger.Write("Creating MAP File");
                        SetMediaName("Creating MAME Map File");
                        SortGameList();
                        StreamWriter mapWriter = Logger.CreateText(global::AppState.AppPath + "\\DATA\\MAME.map");
                        int mapUpper = StringUtil.UBound(GameList.Entries);
                        for (int i = 1; i <= mapUpper; i++)
                        {
                            if (IsEmpty(GameList.Entries[i].Description))
                            {
                                break;
                            }
                            mapWriter.WriteLine(GameList.Entries[i].RomName + " \"" + StringUtil.Trim(GameList.Entries[i].Description) + "\"");
                        }
                        mapWriter.Close();
                        mapWriter.Dispose();
                        LoadGameList("", "", "", false, false);
                    }
                    // XML menu files go to DATA\PINBALLX, which is created when missing, and are
                    // written from the sorted list.
                    if (!IsEmpty(GameList.Entries[1].Description))
                    {
                        Logger.Write("Creating PinballX XML files");
                        SetMediaName("Creating PinballX XML files");
                        if (!Logger.DirectoryExists(global::AppState.AppPath + "\\DATA\\PINBALLX"))
                        {
                            CreateFolder(global::AppState.AppPath + "\\DATA\\PINBALLX");
                        }
                        SortGameList();
                        // VERTICAL and MAME take orientation 'v' or 'hh', since the negated '&'
                        // acts as an or. HORIZONTAL takes anything that is not 'v', including
                        // blank orientations. LIGHTGUN HORIZONTAL needs 'h'.
                        WritePinballXFile("VERTICAL.XML", game => !(!SameText(StringUtil.LCase(game.Orientation), "v") & !SameText(StringUtil.LCase(game.Orientation), "hh")));
                        WritePinballXFile("HORIZONTAL.XML", game => !SameText(StringUtil.LCase(game.Orientation), "v"));
                        WritePinballXFile("LIGHTGUN ALL.XML", game => IsLightgunGame(game));
                        WritePinballXFile("LIGHTGUN HORIZONTAL.XML", game => IsLightgunGame(game) && SameText(StringUtil.LCase(game.Orientation), "h"));
                        WritePinballXFile("MAME.XML", game => !(!SameText(StringUtil.LCase(game.Orientation), "v") & !SameText(StringUtil.LCase(game.Orientation), "hh")));
                        WritePinballXFile("ALL.XML", game => true);
                        // The most-played list is downloaded as text, and a failure leaves it
                        // empty. The three most-played files are written only when the split list
                        // has more than 21 lines.
                        string mostPlayedText = "";
                        try
                        {
                            mostPlayedText = DownloadText("https://www.arcade-stats.example/ralverix/gameexini_3.txt");
                        }
                        catch (Exception)
                        {
                        }
                        string[] mostPlayed = StringUtil.Split(mostPlayedText, StringUtil.NewLine);
                        if (StringUtil.UBound(mostPlayed) > 20)
                        {
                            WritePinballXFile("VERTICAL MOST PLAYED.XML", game => IsMostPlayed(mostPlayed, game.RomName) && SameText(StringUtil.LCase(StringUtil.Trim(game.Orientation)), "v"));
                            WritePinballXFile("HORIZONTAL MOST PLAYED.XML", game =>
                            {
                                string orientation = StringUtil.LCase(StringUtil.Trim(game.Orientation));
                                return IsMostPlayed(mostPlayed, game.RomName) && (SameText(orientation, "h") | SameText(orientation, "hhh") | SameText(orientation, "hh"));
                            });
                            WritePinballXFile("ALL MOST PLAYED.XML", game => IsMostPlayed(mostPlayed, game.RomName));
                        }
                    }
                }
                // At the normal end, audio state 1 is restored, the flag is cleared and the list
                // position is reset, which also plays the ready sound.
                AudioPlayer.SetState(1);
                rebuildingList = false;
                ResetListPosition();
            }
            catch (Exception ex)
            {
                // A failure in any stage of the inner try lands here. Files written before the
                // failure stay on disk.
                rebuildingList = false;
                Logger.Write(ex.Message);
                Logger.Write(ex.StackTrace);
                if (global::AppState.ReturnToMenu)
                {
                    global::AppState.RefreshPending = true;
                }
            }
        }
        catch (Exception outerEx)
        {
            // Catches failures outside the inner try, such as reading the PerfectCab settings.
            rebuildingList = false;
            Logger.Write(outerEx.Message);
            Logger.Write(outerEx.StackTrace);
            if (global::AppState.ReturnToMenu)
            {
                global::AppState.RefreshPending = true;
            }
        }
    }

    /// <summary>
    /// Puts the view back at the top of the list: search cleared, offsets zeroed, item 1 selected,
    /// view mode 2, cursor offset -20 and the selected item's text blanked. It then plays the
    /// list-ready sound and sets RefreshPending when ReturnToMenu is set.
    /// </summary>
    private void ResetListPosition()
    {
        global::AppState.SearchText = "";
        global::AppState.ScrollOffset = 0;
        global::AppState.SelectedIndex = 1;
        global::AppState.ListPosition = 1;
        global::AppState.ViewMode = 2;
        global::AppState.CursorOffset = -20;
        GameList.Items[global::AppState.SelectedIndex].Text = "";
        global::AppState.ScrollPosition = 0d;
        global::AppState.PageIndex = 1;
        SoundPlayer.Play(ref SoundPlayer.ListReadySound);
        if (global::AppState.ReturnToMenu)
        {
            global::AppState.RefreshPending = true;
        }
    }

    /// <summary>
    /// Compares against "" through StringCompare. This is the test for the empty RomName that ends
    /// the list.
    /// </summary>
    private static bool IsEmpty(string text)
    {
        return StringCompare.Compare(text, "", false) == 0;
    }

    /// <summary>
    /// Equality through StringCompare with its flag set to false. Callers that need a case-blind
    /// match lowercase both sides first.
    /// </summary>
    private static bool SameText(string first, string second)
    {
        return StringCompare.Compare(first, second, false) == 0;
    }

    /// <summary>
    /// Substring test on the lowercased text, so word must already be in lower case. It need not be
    /// a whole word: 'way' matches '8way'.
    /// </summary>
    private static bool HasWord(string text, string word)
    {
        return StringUtil.InStr(StringUtil.LCase(text), word) > 0;
    }

    /// <summary>
    /// True when the lowercased description contains any non-blank word. Words are used as given,
    /// spaces inside them included, and blank or space-only pieces from ';;' are skipped. Example:
    /// 'quiz;;mahj' matches 'Super Quiz Time' on 'quiz'.
    /// </summary>
    private static bool ContainsExcludedWord(string description, string[] words)
    {
        int last = StringUtil.UBound(words);
        for (int i = 0; i <= last; i++)
        {
            if (!IsEmpty(StringUtil.Replace(words[i], " ", "")) && StringUtil.InStr(StringUtil.LCase(description), words[i]) > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns whether an entry stays hidden; a visible entry is returned unchanged. A hidden entry
    /// is released when its rom is in AlwaysInclude or RomSetList.Roms, when its source file (or
    /// the '.c' to '.inc' form) is in IncludedSources, or when it is a custom-emulator rom. Pass 2
    /// calls it with the replaced-parent result, and verification calls it with true to find
    /// entries that must survive.
    /// </summary>
    private static bool StaysHidden(int index, bool hidden, ArrayList customEmulatorRoms)
    {
        string romName = StringUtil.LCase(GameList.Entries[index].RomName);
        if (hidden)
        {
            int alwaysUpper = StringUtil.UBound(AppOptions2.AlwaysInclude);
            for (int i = 0; i <= alwaysUpper; i++)
            {
                if (SameText(romName, StringUtil.LCase(AppOptions2.AlwaysInclude[i])))
                {
                    hidden = false;
                    break;
                }
            }
            if (AppOptions2.RomSetList.Enabled)
            {
                if (StringUtil.InStr(AppOptions2.RomSetList.Roms, ";" + romName + ";") > 0)
                {
                    hidden = false;
                }
                if (StringUtil.InStr(AppOptions2.RomSetList.IncludedSources, ";" + StringUtil.LCase(GameList.SourceFiles[index]) + ";") > 0)
                {
                    hidden = false;
                }
                if (StringUtil.InStr(AppOptions2.RomSetList.IncludedSources, ";" + StringUtil.Replace(StringUtil.LCase(GameList.SourceFiles[index]), ".c", ".inc") + ";") > 0)
                {
                    hidden = false;
                }
            }
        }
        if (hidden)
        {
            for (int i = 0; i <= customEmulatorRoms.Count - 1; i++)
            {
                if (SameText(romName, StringUtil.LCase(customEmulatorRoms[i].ToString())))
                {
                    hidden = false;
                    break;
                }
            }
        }
        return hidden;
    }

    /// <summary>
    /// Builds a new entry from the fields listed and sets Index to the slot the copy will take in
    /// the kept list, not the source's slot.
    /// </summary>
    private static GameList.GameEntry CopyEntry(GameList.GameEntry source, int index)
    {
        GameList.GameEntry copy = new GameList.GameEntry();
        copy.Category = source.Category;
        copy.CloneOf = source.CloneOf;
        copy.Hidden = source.Hidden;
        copy.Controls = source.Controls;
        copy.Favorite = source.Favorite;
        copy.Verified = source.Verified;
        copy.InfoText = source.InfoText;
        copy.Rating = source.Rating;
        copy.Description = source.Description;
        copy.Manufacturer = source.Manufacturer;
        copy.Index = index;
        copy.Orientation = source.Orientation;
        copy.Series = source.Series;
        copy.RomName = source.RomName;
        copy.Status = source.Status;
        copy.CustomEmulator = source.CustomEmulator;
        copy.Players = source.Players;
        copy.Year = source.Year;
        copy.Buttons = source.Buttons;
        copy.EmulatorId = source.EmulatorId;
        copy.RefreshRate = source.RefreshRate;
        copy.Extra = source.Extra;
        return copy;
    }

    /// <summary>
    /// Builds one list line of 22 fields joined by '|' in the fixed order shown. The source file
    /// comes from GameList.SourceFiles at the same index, so index must match both arrays. Booleans
    /// and numbers go through ObjectConverter, and several text fields are trimmed.
    /// </summary>
    private static string FormatGameLine(int index)
    {
        GameList.GameEntry entry = GameList.Entries[index];
        return string.Concat(new string[]
        {
            entry.RomName, "|", entry.Description, "|", entry.Manufacturer, "|", entry.Year, "|",
            ObjectConverter.ToText(entry.CustomEmulator), "|", entry.Category, "|", ObjectConverter.ToText(entry.Verified), "|",
            entry.Orientation, "|", StringUtil.Trim(ObjectConverter.IntToText(entry.Players)), "|",
            StringUtil.Trim(ObjectConverter.IntToText(entry.Buttons)), "|", StringUtil.Trim(entry.CloneOf), "|",
            StringUtil.Trim(entry.InfoText), "|", StringUtil.Trim(entry.Series), "|", StringUtil.Trim(entry.MameInfo), "|",
            ObjectConverter.IntToText(entry.EmulatorId), "|", ObjectConverter.ToText(entry.Favorite), "|",
            ObjectConverter.ToText(entry.Hidden), "|", entry.Controls, "|", entry.Status, "|", GameList.SourceFiles[index], "|",
            entry.RefreshRate.ToString(), "|", entry.Extra
        });
    }

    /// <summary>
    /// Each rom name is passed as its own quoted argument.
    /// The rom path goes last after -rompath.
    /// </summary>
    private static void AddVerifyArguments(ProcessStartInfo startInfo, string romNames)
    {
        // Example: romNames 'a b' with rom path C:\roms give -verifyroms "a" "b" -rompath
        // "C:\roms". A null rom path gives an empty quoted path.
        string arguments = "-verifyroms";
        foreach (string romName in romNames.Split(' '))
        {
            arguments += " \"" + romName + "\"";
        }
        startInfo.Arguments = arguments + " -rompath \"" + (AppOptions2.RomPath ?? "") + "\"";
    }

    /// <summary>
    /// Writes one name per line to DATA\fileName from slot 1, skipping empty names. When skipBios
    /// is set it also skips any name that lowercases to 'bios'.
    /// </summary>
    private static void WriteNameList(string fileName, string[] names, bool skipBios)
    {
        StreamWriter writer = Logger.CreateText(global::AppState.AppPath + "\\DATA\\" + fileName);
        int last = StringUtil.UBound(names);
        for (int i = 1; i <= last; i++)
        {
            if (!IsEmpty(names[i]) && (!skipBios || !SameText(StringUtil.LCase(names[i]), "bios")))
            {
                writer.WriteLine(names[i]);
            }
        }
        writer.Flush();
        writer.Close();
        writer.Dispose();
    }

    /// <summary>
    /// True when Controls mention lightgun and the description holds none of the listed words.
    /// </summary>
    private static bool IsLightgunGame(GameList.GameEntry game)
    {
        if (!HasWord(game.Controls, "lightgun"))
        {
            return false;
        }
        foreach (string word in new[] { "megatouch", "mega touch", "supertouch", "scrabble", "super touch", "megaplay", "mega play", "monopoly" })
        {
            if (HasWord(game.Description, word))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Trimmed, case-blind exact match of the rom name against each downloaded line. The whole list
    /// is scanned for every game in each most-played file.
    /// </summary>
    private static bool IsMostPlayed(string[] mostPlayed, string romName)
    {
        foreach (string name in mostPlayed)
        {
            if (SameText(StringUtil.LCase(StringUtil.Trim(name)), StringUtil.LCase(StringUtil.Trim(romName))))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes one XML menu file under DATA\PINBALLX with a game element for each entry accepted by
    /// include, stopping at the first empty description. The name attribute and text fields pass
    /// through EscapeXml; the display flags are always True and the rating is always 0.
    /// </summary>
    private void WritePinballXFile(string fileName, Func<GameList.GameEntry, bool> include)
    {
        string tab = StringUtil.Tab;
        StreamWriter writer = Logger.CreateText(global::AppState.AppPath + "\\DATA\\PINBALLX\\" + fileName);
        writer.WriteLine("<menu>");
        int last = StringUtil.UBound(GameList.Entries);
        for (int i = 1; i <= last; i++)
        {
            GameList.GameEntry game = GameList.Entries[i];
            if (IsEmpty(game.Description))
            {
                break;
            }
            if (!include(game))
            {
                continue;
            }
            // The title is cleaned, then cut before '(' and then '[', and trimmed each time.
            string title = StringUtil.Trim(ProcessLauncher.CleanTitle(game.Description));
            if (StringUtil.InStr(title, "(") > 1)
            {
                title = StringUtil.Trim(StringUtil.Mid(title, 1, StringUtil.InStr(title, "(") - 1));
            }
            if (StringUtil.InStr(title, "[") > 1)
            {
                title = StringUtil.Trim(StringUtil.Mid(title, 1, StringUtil.InStr(title, "[") - 1));
            }
            // details becomes ' (manufacturer year)' from whichever parts exist. Example: M and
            // 1981 give ' (M 1981)', a year alone gives ' (1981)', and a manufacturer alone gives
            // ' (M)'.
            string details = "";
            if (!IsEmpty(game.Manufacturer))
            {
                details = details + "(" + game.Manufacturer;
            }
            if (!IsEmpty(game.Year))
            {
                if (!IsEmpty(details))
                {
                    details += " ";
                }
                else
                {
                    details += "(";
                }
                details += game.Year;
            }
            if (!IsEmpty(details))
            {
                details += ")";
                details = " " + details;
            }
            writer.WriteLine(tab + "<game name=\"" + EscapeXml(game.RomName) + "\">");
            writer.WriteLine(tab + tab + "<description>" + EscapeXml(title + details) + "</description>");
            writer.WriteLine(tab + tab + "<manufacturer>" + EscapeXml(game.Manufacturer) + "</manufacturer>");
            writer.WriteLine(tab + tab + "<year>" + EscapeXml(game.Year) + "</year>");
            writer.WriteLine(tab + tab + "<type>Arcade</type>");
            // true.ToString() writes 'True', so all four display flags read True.
            writer.WriteLine(tab + tab + "<hidedmd>" + true.ToString() + "</hidedmd>");
            writer.WriteLine(tab + tab + "<hidetopper>" + true.ToString() + "</hidetopper>");
            writer.WriteLine(tab + tab + "<hidebackglass>" + true.ToString() + "</hidebackglass>");
            writer.WriteLine(tab + tab + "<enabled>" + true.ToString() + "</enabled>");
            writer.WriteLine(tab + tab + "<rating>0</rating>");
            writer.WriteLine(tab + "</game>");
        }
        writer.WriteLine("</menu>");
        writer.Flush();
        writer.Close();
        writer.Dispose();
    }
}
