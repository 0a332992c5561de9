/*
 * Draws a game's 1920×1080 bezel picture and zips it with a screen-placement file as rom.zip in
 * MAME's artworkgameex folder. BuildClassic and BuildLayout follow the same path. Screen works out
 * the 4:3 or 3:4 screen rectangle, each method writes its own placement text from that rectangle,
 * and Write paints the bezel, cuts the screen hole, adds the game's text below it and zips both
 * entries.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;

/// <summary>A game's bezel offset: how far its screen sits from the bezel's centre line.</summary>
public struct BezelEntry
{
    /// <summary>
    /// Vertical shift of the screen in pixels of the 1080-high canvas; Screen adds it to the top
    /// edge, so a positive value moves the screen down.
    /// </summary>
    public float Offset;
}

/// <summary>
/// Builds a game's bezel artwork for MAME in MAME\artworkgameex\rom.zip: the bezel picture
/// (MEDIA\BEZEL\ theme picture, or black) with the game's title, year, maker, category and driver
/// written under the screen, and the file that places the screen in it: a classic .art file
/// (BuildClassic) or a .lay layout (BuildLayout). The screen is 4:3, turned for vertical games,
/// and moved by the offset (pixels of a 1080-high bezel).
/// </summary>
public class BezelBuilder
{
    /// <summary>
    /// Canvas size in pixels; the offset and the layout bounds are measured in it.
    /// </summary>
    private const int Width = 1920;
    private const int Height = 1080;

    public void BuildClassic(string rom, string parent, string description, string year, string manufacturer, string category, string driver, float offset, bool vertical)
    {
        RectangleF screen = Screen(offset, vertical);
        // A .art position gives the bezel's edges in screen widths and heights, measured from the
        // screen's top-left corner. For a horizontal screen with offset 0 (x 348, y 81, 1224×918)
        // it is -0.2843, -0.0882, 1.2843, 1.0882.
        string art = "bezel:\r\n\tfile = bezel.png\r\n\tlayer = bezel\r\n\tposition = " +
            Number(-screen.X / screen.Width) + ", " + Number(-screen.Y / screen.Height) + ", " +
            Number((Width - screen.X) / screen.Width) + ", " + Number((Height - screen.Y) / screen.Height) + "\r\n";
        Write(rom, ".art", art, description, year, manufacturer, category, driver, screen);
    }

    public void BuildLayout(string rom, string parent, string description, string year, string manufacturer, string category, string driver, float offset, bool vertical)
    {
        RectangleF screen = Screen(offset, vertical);
        // The layout places the screen at its pixel rectangle and the bezel over the whole
        // 1920×1080 view.
        string layout = "<?xml version=\"1.0\"?>\r\n<mamelayout version=\"2\">\r\n" +
            "\t<element name=\"bezel\"><image file=\"bezel.png\" /></element>\r\n" +
            "\t<view name=\"Bezel\">\r\n" +
            "\t\t<screen index=\"0\"><bounds x=\"" + Number(screen.X) + "\" y=\"" + Number(screen.Y) + "\" width=\"" + Number(screen.Width) + "\" height=\"" + Number(screen.Height) + "\" /></screen>\r\n" +
            "\t\t<bezel element=\"bezel\"><bounds x=\"0\" y=\"0\" width=\"" + Width + "\" height=\"" + Height + "\" /></bezel>\r\n" +
            "\t</view>\r\n</mamelayout>\r\n";
        Write(rom, ".lay", layout, description, year, manufacturer, category, driver, screen);
    }

    /// <summary>
    /// Invariant culture keeps a dot as the decimal separator on any locale; at most four decimals,
    /// with trailing zeros dropped.
    /// </summary>
    private static string Number(float value) => value.ToString("0.####", CultureInfo.InvariantCulture);

    private static RectangleF Screen(float offset, bool vertical)
    {
        // The screen is 85% of the height, 918 pixels, and 1224 wide when horizontal or 688.5 when
        // vertical. Centred, its x is 348 or 615.75 and its y is 81 plus the offset.
        float height = Height * 0.85f;
        float width = vertical ? height * 3f / 4f : height * 4f / 3f;
        return new RectangleF((Width - width) / 2f, (Height - height) / 2f + offset, width, height);
    }

    private static void Write(string rom, string extension, string placement, string description, string year, string manufacturer, string category, string driver, RectangleF screen)
    {
        // The zip and entry names use the lowercase base name, so C:\roms\Pacman.zip gives pacman.
        rom = Path.GetFileNameWithoutExtension(rom).ToLowerInvariant();
        string folder = Path.Combine(AppOptions2.MameFolder ?? "", "artworkgameex");
        Directory.CreateDirectory(folder);
        string picture = Path.Combine(Path.Combine(Path.Combine(AppState.AppPath ?? "", "MEDIA"), "BEZEL"), MediaPaths.BezelImage ?? "");
        using (var bezel = new Bitmap(Width, Height))
        {
            using (Graphics g = Graphics.FromImage(bezel))
            {
                g.Clear(Color.Black);
                // With no bezel picture, including when no theme picture is named, the canvas
                // stays black.
                if (File.Exists(picture))
                {
                    using (var stream = File.OpenRead(picture))
                    using (var image = Image.FromStream(stream))
                        g.DrawImage(image, 0, 0, Width, Height);
                }
                using (var clear = new SolidBrush(Color.Transparent))
                {
                    // SourceCopy makes the transparent fill replace the pixels instead of blending
                    // to nothing, which cuts a see-through hole for the game screen; SourceOver is
                    // restored so the text blends.
                    g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                    g.FillRectangle(clear, screen);
                    g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                }
                string details = string.Join("  ", new[] { year, manufacturer, category, driver });
                using (var title = new Font(FontFamily.GenericSansSerif, 28f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (var small = new Font(FontFamily.GenericSansSerif, 20f, GraphicsUnit.Pixel))
                {
                    // Text starts 4 pixels under the screen but no lower than 1020, so both lines
                    // fit; with offset 0 the title is at 1003 and the details line at 1035.
                    float y = Math.Min(screen.Bottom + 4f, Height - 60f);
                    g.DrawString(description ?? "", title, Brushes.White, 20f, y);
                    // Trim drops the separator spaces left by empty values at either end.
                    g.DrawString(details.Trim(), small, Brushes.LightGray, 20f, y + 32f);
                }
            }
            string zipPath = Path.Combine(folder, rom + ".zip");
            // FileMode.Create replaces any earlier zip for this rom.
            using (var zip = new ZipArchive(new FileStream(zipPath, FileMode.Create), ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry(rom + extension).Open()))
                    writer.Write(placement);
                // The PNG is encoded into memory first, because the entry stream of a zip being
                // created cannot seek.
                using (var png = new MemoryStream())
                using (Stream stream = zip.CreateEntry("bezel.png").Open())
                {
                    bezel.Save(png, ImageFormat.Png);
                    png.WriteTo(stream);
                }
            }
        }
    }
}
