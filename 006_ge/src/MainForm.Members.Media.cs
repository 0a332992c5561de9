using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// MainForm's media members: the page viewer's open flag under the frame loop's name, the picture
/// and artwork viewer, and the game page's hi-score row.
/// </summary>
public partial class MainForm
{
    // The frame loop keeps calling the e-book viewer while it is open (ViewEbook sets and clears ebookOpen).
    private bool bax { get => ebookOpen; set => ebookOpen = value; }

    /// <summary>
    /// The game page's "hi" row: the game's hi-score table (GetHiScoreText: the DATA\MAMEHiScores.ini
    /// cache, else Hi2Txt), under the game's title one row a line, drawn as a text page (as a .txt
    /// manual is) and shown in the page viewer until Back; a game without one shows nothing.
    /// </summary>
    private void qo(string rom, string title)
    {
        bool changed = false;
        string table = GetHiScoreText(rom, true, ref changed);
        if (StringCompare.a(table, "", false) != 0)
        {
            File.WriteAllText(AppState.AppPath + "\\DATA\\tmppdf.txt", title + StringUtil.bsz + StringUtil.ar(table, "|", " "));
            if (ConvertManualToImages(AppState.AppPath + "\\DATA\\tmppdf.txt", AppState.AppPath + "\\DATA", "tmppdf", true))
            {
                ViewEbook(AppState.AppPath + "\\DATA");
            }
        }
    }

    /// <summary>
    /// The image viewer (ShowImageViewer): the selected row's picture, or the art its page row names,
    /// as ArtworkResolver finds it for the screen, is shown as the only page of the page viewer
    /// (ViewEbook, which the frame loop keeps drawing until Back and which removes the page then).
    /// </summary>
    private void os(bool a)
    {
        bool entryPath = false, imagesOnly = true, noPreview = false, noThumbnail = false, filePreview = false;
        string image = FileHelper.d(GameList.i[AppState.ol], ref entryPath, ref imagesOnly, ref noPreview, ref noThumbnail, ref filePreview, true, true, AppState.CurrentScreen, false, false, false, false, false, true, false, 0, false);
        if (StringCompare.a(image, "", false) == 0)
        {
            return;
        }
        using (var picture = new Bitmap(new MemoryStream(File.ReadAllBytes(image))))
        using (var page = File.Create(AppState.AppPath + "\\DATA\\tmppdf-1.png"))
        {
            picture.Save(page, ImageFormat.Png);
        }
        ViewEbook(AppState.AppPath + "\\DATA");
    }

    // A picture row of the Pictures screen (120) opens in the image viewer.
    private void OpenSelectedMedia() => os(true);

    /// <summary>
    /// The selected row's preview beside the list, which DrawVideoPreview draws next (the loop calls
    /// both on list screens): its box starts at the top of the area left of the list (alu; the area's
    /// width MediaPaths.g, the preview at most mf wide). When the selection changed (mj is not ol) the
    /// row's preview is loaded (ah).
    /// </summary>
    private void ae()
    {
        alu = new Rectangle(0, AppState.rs.Y, 0, 0);
        MediaPaths.g = AppState.rs.X;
        AppState.mf = AppState.rs.X;
        if (AppState.mj != AppState.ol)
        {
            AppState.mj = AppState.ol;
            ah(false);
        }
    }

    /// <summary>
    /// Loads the selected row's preview (MediaPaths.ck): on the main and custom menus the next video or
    /// picture of the row's list (GetVideoPath, which turns to the next each call; the preview asks
    /// again when one has played), on lists the row's art as ArtworkResolver finds it (its stored
    /// result MediaPaths.ch). A video plays into BackgroundSlots.o and its frames go into
    /// DisplayInfo.el, a picture is loaded into el; it fades in from at = 0.
    /// </summary>
    private void ah(bool a)
    {
        DisplayInfo.a(ref DisplayInfo.el);
        BackgroundSlots.o?.Dispose();
        BackgroundSlots.o = null;
        // A new lookup: the last row's stored result goes, its video flag (bk) with it, which else
        // keeps the lookup from the row's pictures (ArtworkResolver reads both when it starts).
        MediaPaths.ch = "";
        MediaPaths.bk = false;
        MediaPaths.cm = 0;
        bool entryPath = false, imagesOnly = false, noPreview = false, noThumbnail = false, filePreview = false;
        MediaPaths.ck = AppState.CurrentScreen == 8 || AppState.CurrentScreen >= 3200 && AppState.CurrentScreen <= 3500 ? GetVideoPath()
            : FileHelper.d(GameList.i[AppState.ol], ref entryPath, ref imagesOnly, ref noPreview, ref noThumbnail, ref filePreview, false, false, AppState.CurrentScreen, false, false, false, false, false, false, false, 0, false);
        if (FileHelper.aw(MediaPaths.ck))
        {
            BackgroundSlots.o = new VideoClip(MediaPaths.ck, AppHost.c);
            BackgroundSlots.o.f(ref DisplayInfo.el, true);
        }
        else if (File.Exists(MediaPaths.ck))
        {
            DisplayInfo.el = new fd(MediaPaths.ck, AppHost.c);
        }
        AppState.at = 0;
    }

    /// <summary>
    /// The jukebox (screen 10) and karaoke (110) lists, from DATA\JukeboxFiles.dat or KaraokeFiles.dat (the
    /// files Login switches per user): one media file a line, rooted or below the program folder. Row 1 plays
    /// the entire list and row 2 adds it to the playlist (ENTIRELIST, ADDENTIRELIST, their commands' own
    /// names), each song follows from row 3, its title the file's name (nothing reads the Data.dat files).
    /// The list is the player's source (Playlist.i; AppState.rq, which nothing else sets, lets it play): with
    /// the music on, AdvancePlayback plays the playlist that Enter builds from the rows.
    /// </summary>
    private void LoadSongList(string list)
    {
        string source = AppState.AppPath + "\\DATA\\" + list + "Files.dat";
        GameList.ClearGameList();
        GameList.i[1].e = GameList.i[1].d = "ENTIRELIST";
        GameList.i[2].e = GameList.i[2].d = "ADDENTIRELIST";
        int count = 2;
        foreach (string line in Logger.cgn(source) ? File.ReadAllLines(source) : new string[0])
        {
            string file = line.Trim();
            if (file != "" && count < StringUtil.bj(GameList.i))
            {
                count += 1;
                GameList.i[count].d = Path.IsPathRooted(file) || file.Contains(":") ? file : AppState.AppPath + "\\" + file;
                GameList.i[count].e = Path.GetFileNameWithoutExtension(file.Replace('\\', '/'));
            }
        }
        AppState.ListCount = count;
        // The songs are also the player's library (Playlist.f: file f, title bpd), which it reads for
        // each track and reshuffles a finished jukebox list from.
        Playlist.f = new Playlist.PlaylistEntry[count - 1];
        for (int song = 1; song <= count - 2; song++)
        {
            Playlist.f[song].f = GameList.i[song + 2].d;
            Playlist.f[song].bpd = GameList.i[song + 2].e;
        }
        Playlist.i = source;
        AppState.rq = true;
    }
}
