/*
 * Holds shared text-rendering settings as static fields and builds GDI+ Font objects with
 * fallbacks. CreateFont searches the private collection c first, then installed fonts by name,
 * then Arial. At each stage it tries the requested style, then Regular, then Bold, and it returns
 * null only when every attempt fails. The static constructor sets the starting values that the
 * field initializers leave out.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using Microsoft.VisualBasic.CompilerServices;

#pragma warning disable 162, 164, 168, 219, 414

[StandardModule]
internal sealed partial class FontLoader
{
    public static float FontScale;

    public static double ScreenAreaLimit;

    private static bool fontsLoaded;

    public static float ScaleFactor;

    public static fb PrimaryFont;

    public static fb FallbackFont;

    public static int ColumnCount;

    public static string FontName;

    public static int MinFontSize;

    public static int MaxFontSize;

    public static bool IsBold;

    public static bool IsItalic;

    public static bool IsUnderlined;

    public static double LineSpacing;

    public static double CharSpacing;

    public static int RenderMode;

    public static double Margin = 0.0;

    public static bool IsWrapped;

    public static bool IsAntialiased;

    public static string FallbackName;

    public static bool IsCentered;

    public static bool IsVisible = true;

    public static bool IsEnabled = true;

    public static bool IsDirty = false;

    public static int LineCount;

    /// <summary>Fonts loaded from files, searched before the installed ones.</summary>
    private static PrivateFontCollection c;

    private static object e, f;

    /// <summary>
    /// Runs after the initializers of Margin, IsVisible, IsEnabled and IsDirty. While c stays null,
    /// CreateFont skips the private-collection search entirely.
    /// </summary>
    static FontLoader()
    {
        FontLoader.ScreenAreaLimit = 2073600.0;
        FontLoader.c = null;
        FontLoader.fontsLoaded = false;
        FontLoader.e = null;
        FontLoader.f = null;
        FontLoader.PrimaryFont = null;
        FontLoader.FallbackFont = null;
        FontLoader.MinFontSize = 0;
        FontLoader.MaxFontSize = 0;
        FontLoader.IsUnderlined = false;
    }

    /// <summary>
    /// Forwards with GraphicsUnit.Pixel, so size here is measured in pixels, not points.
    /// </summary>
    public static Font CreateFont(string fontName, float size, FontStyle style)
    {
        return FontLoader.CreateFont(fontName, size, style, GraphicsUnit.Pixel);
    }

    public static Font CreateFont(string fontName, float size, FontStyle style, GraphicsUnit unit)
    {
        Font result;
        // Family names are compared after StringHelper.ay and StringHelper.aj on both sides. When
        // a matching family rejects all three styles, break ends the private search and installed
        // fonts are tried next. An exception while enumerating has the same effect.
        if (FontLoader.c != null)
        {
            try
            {
                foreach (FontFamily fontFamily in ((FontCollection)FontLoader.c).Families)
                {
                    if (TextCompare.a(StringHelper.aj(StringHelper.ay(fontName)), StringHelper.aj(StringHelper.ay(fontFamily.Name)), false) == 0)
                    {
                        try
                        {
                            result = new Font(fontFamily, size, style, unit);
                            return result;
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                result = new Font(fontFamily, size, FontStyle.Regular, unit);
                                return result;
                            }
                            catch (Exception ex2)
                            {
                                try
                                {
                                    result = new Font(fontFamily, size, FontStyle.Bold, unit);
                                    return result;
                                }
                                catch (Exception ex3)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex4)
            {
            }
        }
        try
        {
            // Building and disposing a FontFamily probes for an installed font. The constructor
            // throws ArgumentException for an unknown name, which jumps straight to the logged
            // Arial fallback.
            new FontFamily(fontName).Dispose();
            try
            {
                // The Font constructor throws when the family lacks the style. A request for
                // Italic on a family without an italic face thus returns Regular, or Bold if
                // Regular is missing too.
                result = new Font(fontName, size, style, unit);
                return result;
            }
            catch (Exception ex5)
            {
                try
                {
                    result = new Font(fontName, size, FontStyle.Regular, unit);
                    return result;
                }
                catch (Exception ex6)
                {
                    try
                    {
                        result = new Font(fontName, size, FontStyle.Bold, unit);
                        return result;
                    }
                    catch (Exception ex7)
                    {
                    }
                }
            }
        }
        catch (Exception ex8)
        {
        }
        // Reached after both searches fail, so each failing call logs the name once before Arial
        // is tried with the same three styles.
        FileCache.h("Error Loading Font: " + fontName);
        try
        {
            result = new Font("Arial", size, style, unit);
            return result;
        }
        catch (Exception ex9)
        {
        }
        try
        {
            result = new Font("Arial", size, FontStyle.Regular, unit);
            return result;
        }
        catch (Exception ex10)
        {
        }
        try
        {
            result = new Font("Arial", size, FontStyle.Bold, unit);
            return result;
        }
        catch (Exception ex11)
        {
        }
        return null;
    }
}
