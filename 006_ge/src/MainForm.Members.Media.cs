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
}
