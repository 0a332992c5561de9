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
    /// cache, else Hi2Txt), shown in the message banner; a game without one shows nothing.
    /// </summary>
    private void qo(string rom, string title)
    {
        bool changed = false;
        string table = GetHiScoreText(rom, true, ref changed);
        if (StringCompare.a(table, "", false) != 0)
        {
            ShowMessage(title + ": " + StringUtil.ar(StringUtil.ar(table, StringUtil.bsz, "   "), "|", " "));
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
        string image = FileHelper.d(GameList.i[AppState.ol], ref entryPath, ref imagesOnly, ref noPreview, ref noThumbnail, ref filePreview, true, true, AppState.sy, false, false, false, false, false, true, false, 0, false);
        if (StringCompare.a(image, "", false) == 0)
        {
            return;
        }
        using (var picture = new Bitmap(new MemoryStream(File.ReadAllBytes(image))))
        using (var page = File.Create(AppState.bpz + "\\DATA\\tmppdf-1.png"))
        {
            picture.Save(page, ImageFormat.Png);
        }
        ViewEbook(AppState.bpz + "\\DATA");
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
        MediaPaths.ck = AppState.sy == 8 || AppState.sy >= 3200 && AppState.sy <= 3500 ? GetVideoPath()
            : FileHelper.d(GameList.i[AppState.ol], ref entryPath, ref imagesOnly, ref noPreview, ref noThumbnail, ref filePreview, false, false, AppState.sy, false, false, false, false, false, false, false, 0, false);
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
}
