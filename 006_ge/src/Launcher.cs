/*
 * Holds the launcher's shared static state and the record shapes it stores. It feeds one shared
 * queue with three kinds of ListEntry: plain messages, high-score entries built from an online
 * list file and a score INI, and clear markers. Every enqueue checks Queue.Count and skips when
 * Mode is 4, so callers cannot force items in while that mode is set. QueueMessage and QueueClear
 * let the queue reach 201 items, while QueueHighScore stops once it holds more than 100. Entries
 * are told apart by IsMessage, by IsClear, or by neither being set for score entries.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using Microsoft.VisualBasic;

sealed class Launcher
{
    /// <summary>
    /// One queued item. A message sets IsMessage and Name, and a clear marker sets IsClear with
    /// Name "clear". A score entry leaves both flags false and fills Id, Date, Size and the three
    /// score strings.
    /// </summary>
    public struct ListEntry
    {
        public string Name;

        public int Id;

        public DateTime Date;

        /// <summary>
        /// For score entries this carries the play count returned by cq.a rather than a byte size.
        /// </summary>
        public long Size;

        /// <summary>
        /// QueueHighScore always writes 0 here.
        /// </summary>
        public long Time;

        public bool IsPlayed;

        public bool IsMessage;

        public bool IsClear;

        public string Game;

        public string Source;

        /// <summary>
        /// Each score slot is either empty, the raw hi_ text, or a "name|score" text built in
        /// QueueHighScore; when there is no name column the part before the bar is empty.
        /// </summary>
        public string FirstScore;

        public string SecondScore;

        public string ThirdScore;
    }
    public struct DisplayFlags
    {
        public bool Windowed;

        public bool IsBorderless;

        public bool IsVsync;

        public int Width;

        public int Height;

        public int Scale;

        public bool IsStretched;

        public bool IsSmooth;

        public bool IsFiltered;

        public int Rotation;

        public bool IsWidescreen;
    }
    /// <summary>
    /// Wide per-game row, kept only in the Games table; none of the methods here read or write it.
    /// </summary>
    public struct GameRecord
    {
        public bool Enabled;

        public string Name;

        public string Code;

        public string Path;

        public string Description;

        public string Author;

        public string Url;

        public bool IsHidden;

        public DisplayFlags Settings;

        public MediaPaths[] MediaSet;

        public bool HasSound;

        public bool HasVideo;

        public int Rating;

        public bool IsFavorite;

        public string[] Tags;

        public bool IsNew;

        public string Genre;

        public bool IsBroken;

        public string Manufacturer;

        public string Year;

        public string Hardware;

        public bool IsClone;

        public bool IsParent;

        public string ParentName;

        public string CloneName;

        public string[] Aliases;

        public string[] Roms;

        public string[] Samples;

        public string[] Controls;

        public string[] Dips;

        public string[] Bios;

        public bool IsPlayable;

        public int Players;

        public bool IsJoystick;

        public string Buttons;

        public string Sticks;

        public string Orientation;

        public string Screen;

        public string Driver;

        public string Category;

        public string Series;

        public string Subtitle;

        public bool IsMature;

        public bool IsPatched;

        public string Variant;

        public bool HasTrackball;

        public string[] Languages;

        public string LanguageName;

        public string RegionName;

        public string Credits;

        public string Marquee;

        public bool IsHacked;

        public string Cover;

        public string Flyer;

        public string Logo;

        public string Wallpaper;

        public string Bezel;

        public string Panel;

        public string Overlay;

        public string Snapshot;

        public string Thumbnail;

        public string Sound;

        public string Music;

        public bool IsSticky;

        public int Priority;

        public string Footer;

        public bool IniCache;

        public bool IsPinned;

        public bool IsArchived;

        public bool IsRated;

        public bool IsExported;

        public string Checksum;

        public string Signature;

        public bool IsVerified;

        public bool IsRestricted;

        public string Site;

        public string Forum;

        public string Wiki;

        public string Mirror;

        public string Donor;

        public string License;

        public bool IsOpenSource;

        public bool IsCommercial;

        public string Platform;

        public string Architecture;

        public string Cpu;

        public string Memory;

        public string Storage;

        public string AppPaths;

        public string AudioDevice;

        public string Network;

        public string Power;

        public string Cooling;

        public string Chassis;

        public string Firmware;

        public string Revision;

        public string Build;

        public string Compiler;

        public string[] Dependencies;

        public string Runtime;

        public bool IsSupported;

        public bool IsDeprecated;

        public string DeprecationNote;

        public int Order;

        public bool IsSelectable;

        public bool IsPublished;

        public bool IsBeta;

        public bool IsAlpha;

        public bool IsStable;

        public bool IsLatest;

        public bool IsMirrored;

        public int Score;

        public string Comment;

        public int Weight;

        public bool IsActive;

        // The system row as the artwork lookup reads it: folders and names (strings) and flags.
        public string q, an, aw, ax, ay, ak, ba, bb, bc, bd, be, cj, ck, cl, co, cp, t, u, di, bx, bz, ca, cb;

        public bool p, k, r, az;
    }
    /// <summary>
    /// Set of folder strings for one media location; Dialogs keeps exactly one of these.
    /// </summary>
    public struct MediaPaths
    {
        public string Root;

        public string Images;

        public string Videos;

        public string Sounds;

        public string Marquees;

        public string Flyers;

        public string Manuals;

        public string Snaps;

        public string Titles;

        public string Ingame;

        public string Boxes;

        public string Artwork;
    }
    public struct ListItem
    {
        public string Name;

        public int Id;

        public string Value;
    }
    public struct ListSection
    {
        public int Index;

        public string Title;

        public int Count;

        public string[] Items;
    }
    public struct Status2
    {
        public bool IsValid;

        public string Message;

        public int Code;
    }
    public struct InputBinding
    {
        public bool UseJoystick;

        public bool UseMouse;

        public bool UseKeyboard;

        public bool Invert;

        public string Name;

        public string Label;

        public string Key;

        public string Alternate;

        public int[] Codes;

        public bool IsEnabled;
    }
    public struct Grid
    {
        public string[,] Table;

        public bool IsLoaded;
    }

    public static string ListName;

    public static string ListFile;

    public static string ListPath;

    public static bool IsListing;

    public static string LogText = "";

    public static string ErrorText = "";

    public static string WarningText = "";

    public static Thread WorkerThread = null;

    public static Thread MonitorThread = null;

    public static string CurrentGame;

    public static int ItemCount;

    public static int ItemIndex;

    public static string Buffer = "";

    /// <summary>
    /// Holds ListEntry values boxed as objects. All three queue methods append here and none of
    /// them remove items, so their Count checks are the only bound on growth.
    /// </summary>
    public static ArrayList Queue = new ArrayList();

    public static bool IsPaused = false;

    public static bool IsBusy = false;

    public static bool IsLoaded = false;

    public static bool IsReady = false;

    public static Status2 LastEntry;

    public static bool IsDirty = false;

    public static string Title;

    /// <summary>
    /// Length one, so index 0 is the only slot.
    /// </summary>
    public static MediaPaths[] Dialogs = new MediaPaths[1];

    public static bool IsVisible = false;

    public static string Status;

    public static string Label;

    public static string Prefix;

    public static string Suffix;

    public static string Folder;

    public static string Filter;

    public static string SortOrder;

    public static string Tag;

    public static string Source;

    public static bool IsRunning;

    public static string Launcher2;

    public static string Profile;

    public static string Emulator;

    public static bool IsEnabled = false;

    public static bool IsLocked = false;

    public static string Resolution;

    public static string Region;

    public static string Language;

    public static bool IsFullscreen;

    /// <summary>
    /// Fixed size of 181, so valid indexes run from 0 to 180.
    /// </summary>
    public static ListItem[] Cabinets = new ListItem[181];

    public static bool IsSound = false;

    public static bool IsVideo = false;

    public static string Header = "";

    public static string LauncherExe = "m2launcher.exe";

    public static bool IsDebug = false;

    public static bool IsTrace = false;

    public static string Notes = "";

    public static string SupermodelExe = "supermodel.exe";

    public static string Arguments = "";

    public static bool IsDefaultEnabled = true;

    public static string DataRoot = @"G:\Dropbox\AAE";

    public static string GameExe = "aae.exe";

    /// <summary>
    /// Preallocated to 5101 records, indexes 0 to 5100; because GameRecord is a struct, each slot
    /// starts with null strings, false flags and zero numbers rather than being null itself.
    /// </summary>
    public static GameRecord[] Games = new GameRecord[5101];

    /// <summary>
    /// 31 slots, indexes 0 to 30.
    /// </summary>
    public static InputBinding[] InputSets = new InputBinding[31];

    public static bool IsConfigured = false;

    public static int Selected = 0;

    public static string Version;

    public static int Width;

    public static int Height;

    public static int Depth;

    /// <summary>
    /// Length one, so index 0 is the only slot.
    /// </summary>
    public static Grid[] Media = new Grid[1];

    public static ListSection CurrentSection;

    /// <summary>
    /// Value 4 makes all three queue methods return without enqueueing.
    /// </summary>
    public static int Mode;

    /// <summary>
    /// Adds a message entry only when ci.e is false, Mode is not 4 and Queue.Count is at most 200.
    /// For example, with 200 items queued the call still adds the 201st, while with 201 queued it
    /// is dropped; the caller gets no signal either way.
    /// </summary>
    public static void QueueMessage(string message)
    {
        // Built before the checks, so a rejected call just discards it.
        ListEntry entry = new ListEntry();
        if (!ci.e && Queue.Count <= 200 && Mode != 4)
        {
            entry.IsMessage = true;
            entry.Name = message;
            Queue.Add(entry);
        }
    }

    /// <summary>
    /// Looks up the game's numeric id in the online list, then gathers last-played date, play count
    /// and, for list type 0, up to three high scores, and queues them as one entry. Any failed
    /// lookup returns without queueing.
    /// </summary>
    public static void QueueHighScore(string message, string romName, string title, int listType, bool isPlayed)
    {
        if (ci.e)
        {
            return;
        }
        var listFile = AppState2.bpv + @"\DATA\RalveRixOnlineList.txt";
        // The path is passed by ref, but the reads below rebuild it from AppState2.bpv rather than
        // reusing this variable.
        if (!ArtworkResolver.IsValidPath(ref listFile))
        {
            return;
        }
        // Stricter than the other two methods: with 100 items queued this still proceeds, with 101
        // it returns.
        if (Queue.Count > 100 || Mode == 4)
        {
            return;
        }
        var gameId = -1;
        // For list type 0 the key comes from romName, otherwise from title. The next check also
        // falls back to romName when StringHelper.ai(key) exceeds 256 or TextCompare.a returns 0
        // against the empty string.
        var key = StringHelper.aj(title);
        if (listType == 0)
        {
            key = StringHelper.aj(romName);
        }
        if ((StringHelper.ai(key) > 256) || (TextCompare.a(key, "", false) == 0))
        {
            key = StringHelper.aj(romName);
        }
        // First pass: a row matches when field 3 parses to listType and field 11 yields the key
        // under TextCompare.a. Field 0 then gives the id, and the scan stops at the first match.
        var reader = FileCache.cgk(AppState2.bpv + @"\DATA\RalveRixOnlineList.txt");
        while (!reader.EndOfStream)
        {
            var fields = StringHelper.av(reader.ReadLine(), "|[S]|");
            if ((StringHelper.bj(fields) > 1) && (int.Parse(fields[3]) == listType) &&
                (TextCompare.a(StringHelper.aj(fields[11]), key, false) == 0))
            {
                gameId = int.Parse(fields[0]);
                break;
            }
        }
        // Closed before the second pass, which reopens the file from its start.
        reader.Close();
        reader.Dispose();
        // Second pass: for the same list type, compares field 5 against romName, and runs only
        // when the first pass found no row.
        if (gameId == -1)
        {
            reader = FileCache.cgk(AppState2.bpv + @"\DATA\RalveRixOnlineList.txt");
            key = StringHelper.aj(romName);
            while (!reader.EndOfStream)
            {
                var fields = StringHelper.av(reader.ReadLine(), "|[S]|");
                if ((StringHelper.bj(fields) > 1) && (int.Parse(fields[3]) == listType) &&
                    (TextCompare.a(StringHelper.aj(fields[5]), key, false) == 0))
                {
                    gameId = int.Parse(fields[0]);
                    break;
                }
            }
            reader.Close();
            reader.Dispose();
        }
        // No row in either pass means no entry at all, even if scores exist for the game.
        if (gameId == -1)
        {
            return;
        }
        var lastPlayed = cq.cgw(listType, romName, title);
        // new DateTime() is DateTime.MinValue. It stays as the entry's date when cq.cgw returns an
        // empty result or when Convert.ToDateTime throws on the text.
        var now = new DateTime();
        if (TextCompare.a(lastPlayed, "", false) != 0)
        {
            try
            {
                now = Convert.ToDateTime(lastPlayed);
            }
            catch (Exception)
            {
            }
        }
        // Stored in entry.Size below.
        var playCount = cq.a(listType, romName, title);
        var entry = new ListEntry {FirstScore = "", SecondScore = "", ThirdScore = ""};
        var scores = new[] {"", "", ""};
        if (listType == 0)
        {
            // The INI reader is created on first use and kept in bo.b, so later calls reuse it.
            if (bo.b == null)
            {
                bo.b = new IniFile(AppState2.bpv + @"\DATA\MAMEHiScores.ini");
            }
            // The INI section is the rom name. hi_2 and hi_3 are read only when hi_1 is non-empty,
            // so a game with no first score gets three empty slots.
            var section = romName;
            scores[0] = bo.b.a(section, "hi_1", "");
            if (TextCompare.a(scores[0], "", false) != 0)
            {
                // The "fields" value names the columns of the hi_ entries and is split on bars.
                var fieldList = bo.b.a(section, "fields", "");
                scores[1] = bo.b.a(section, "hi_2", "");
                scores[2] = bo.b.a(section, "hi_3", "");
                var fieldNames = StringHelper.av(fieldList, "|");
                if (StringHelper.bj(fieldNames) > 0)
                {
                    var nameIndex = -1;
                    var scoreIndex = -1;
                    var lastField = StringHelper.bj(fieldNames);
                    // The loop runs to lastField inclusive and does not stop early, so if a column
                    // name appears twice the later index wins.
                    for (var index = 0; index <= lastField; index++)
                    {
                        if (TextCompare.a(StringHelper.aj(StringHelper.ay(fieldNames[index])), "name", false) == 0)
                        {
                            nameIndex = index;
                        }
                        if (TextCompare.a(StringHelper.aj(StringHelper.ay(fieldNames[index])), "score", false) == 0)
                        {
                            scoreIndex = index;
                        }
                    }
                    // Without a score column, the three raw hi_ strings go into the entry
                    // unchanged.
                    if (scoreIndex >= 0)
                    {
                        for (var index = 0; index <= 2; index++)
                        {
                            // A slot is reshaped only when StringHelper.af with "|" returns above
                            // 0; otherwise it is cleared rather than kept as raw text.
                            if (StringHelper.af(scores[index], "|") > 0)
                            {
                                var values = StringHelper.av(scores[index], "|");
                                if (nameIndex >= 0)
                                {
                                    // Rebuilds the slot as the name column, a bar, then the score
                                    // column passed through StringHelper.ar three times with empty
                                    // replacements for commas, StringHelper.bsx and spaces.
                                    scores[index] = StringHelper.ay(values[nameIndex]) + "|" + StringHelper.ay(StringHelper.ar(
                                        StringHelper.ar(StringHelper.ar(values[scoreIndex], ",", ""), StringHelper.bsx, ""), " ", ""));
                                }
                                else
                                {
                                    // With no name column the slot keeps a leading bar, so the
                                    // score always sits after the first bar.
                                    scores[index] = "|" +
                                                    StringHelper.ay(StringHelper.ar(StringHelper.ar(StringHelper.ar(values[scoreIndex], ",", ""), StringHelper.bsx, ""), " ",
                                                        ""));
                                }
                            }
                            else
                            {
                                scores[index] = "";
                            }
                        }
                    }
                }
            }
        }
        // For list types other than 0, all three slots stay empty.
        entry.FirstScore = scores[0];
        entry.SecondScore = scores[1];
        entry.ThirdScore = scores[2];
        entry.Name = message;
        entry.Id = gameId;
        entry.Size = playCount;
        entry.Date = now;
        entry.Time = 0L;
        // isPlayed is passed straight through; this method does not derive it.
        entry.IsPlayed = isPlayed;
        Queue.Add(entry);
    }

    /// <summary>
    /// Appends a clear marker under the same bound of 200 and the same Mode check as QueueMessage,
    /// but unlike it does not look at ci.e.
    /// </summary>
    public static void QueueClear()
    {
        if ((Queue.Count <= 200) && (Mode != 4))
        {
            var entry = new ListEntry {IsClear = true, Name = "clear"};
            Queue.Add(entry);
        }
    }
}
