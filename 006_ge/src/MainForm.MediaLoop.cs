/*
 * Resolves and draws a section backdrop for the main form, and runs a worker thread that animates
 * a centered image which grows and then scrolls. RenderBackdrop turns AppState.BackgroundSource
 * into an image base name, applying video and still-image fallbacks, loads scroller and
 * module-layout files from the current theme, and passes the name to jc and jd for the base and
 * foreground layers. StartBackgroundWorker resets AppState.q and AppState.gl and then starts ans
 * on RunMediaLoop, which runs AnimateTransition until StopWorkerThread raises q and zeroes gl
 * again. DrawOverlayLabels stacks text lines in a bottom strip, and DrawProgressMarkers draws two
 * level bars.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;


public partial class MainForm : Form
{
    /// <summary>
    /// Rebuilds the full-screen backdrop only when the resolved section differs from AppState.je,
    /// the section last drawn. It resolves the section to a file base name, tries a section video
    /// and still-image fallbacks, loads scroller and layout files, then draws through jc and jd. It
    /// returns early, with nothing drawn and je unchanged, when AppState.ea is set, when azj is
    /// set, when AppState.it is pending, or when sj returns true.
    /// </summary>
    private void RenderBackdrop()
    {
        // foreground starts null. jc receives it by value, while jd receives it by ref together
        // with the name plus "_Foreground", so jd can replace it.
        Image foreground = null;
        if (!AppState.ea)
        {
            // While azj is true the request is not drawn: azl is set instead, and the method
            // returns before touching any backdrop state.
            if (azj)
            {
                azl = true;
                return;
            }
            // AppState.it works as a one-shot skip. A true value swallows exactly this call and is
            // cleared, so the next call proceeds normally.
            if (AppState.it)
            {
                AppState.it = false;
                return;
            }
            // AppState.lc is set before the section is resolved, so it is set even when sj handles
            // the request and the method returns.
            AppState.lc = true;
            // The emu, daphne and MameCab sections all collapse to emu after setting
            // EmulatorConfig.CurrentIndex (daphne 1000, MameCab 0). The bl value must be set before sj()
            // runs and before the module-layout check below indexes EmulatorConfig.Emulators with it.
            if (AppState.BackgroundSource == BackupEnums.BakSelected.emu | AppState.BackgroundSource == BackupEnums.BakSelected.daphne | AppState.BackgroundSource == BackupEnums.BakSelected.MameCab)
            {
                if (AppState.BackgroundSource == BackupEnums.BakSelected.daphne)
                {
                    EmulatorConfig.CurrentIndex = 1000;
                }
                if (AppState.BackgroundSource == BackupEnums.BakSelected.MameCab)
                {
                    EmulatorConfig.CurrentIndex = 0;
                }
                AppState.BackgroundSource = BackupEnums.BakSelected.emu;
                try
                {
                    // A true result from sj ends the method here without touching AppState.je. A
                    // false result, or any exception from sj, drops the request to the bak
                    // section, which is then drawn below.
                    var handled = sj();
                    if (handled)
                    {
                        return;
                    }
                    AppState.BackgroundSource = BackupEnums.BakSelected.bak;
                }
                catch (Exception)
                {
                    AppState.BackgroundSource = BackupEnums.BakSelected.bak;
                }
            }
            else
            {
                AppState.BackgroundSource = BackupEnums.BakSelected.bak;
            }
            // The redraw runs only when the section differs from AppState.je. For example, two
            // consecutive calls that both resolve to bak draw once, and the second does nothing
            // past this point.
            if (AppState.je != AppState.BackgroundSource)
            {
                // With RuntimeFlags2.d set, the section is forced to bak only after the je
                // comparison. The comparison therefore used the earlier value, while the drawing
                // uses bak.
                if (RuntimeFlags2.d)
                {
                    AppState.BackgroundSource = BackupEnums.BakSelected.bak;
                }
                // bitmap and graphics span the whole screen at AppState.ScreenWidth by
                // ScreenHeight. Both are passed by ref to jc and jd and then to GraphicsUtil.a, so
                // any reference jc or jd puts in their place is what reaches GraphicsUtil.a.
                var bitmap = new Bitmap(AppState.ScreenWidth, AppState.ScreenHeight);
                var graphics = Graphics.FromImage(bitmap);
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // DisplayInfo.ab and DisplayInfo.ad go to DisplayInfo.a here, before the same
                // fields are passed by ref to jc and jd below.
                DisplayInfo.a(ref DisplayInfo.ab);
                DisplayInfo.a(ref DisplayInfo.ad);
                var backgroundName = "";
                var sectionName  = "";
                // videoLoaded records that LoadBackgroundVideo already succeeded in the section
                // switch, so the general video attempt near the end is not repeated for that
                // section.
                var videoLoaded = false;
                // Captured before any fallback remaps AppState.BackgroundSource, so je (set below) records the
                // requested section. A later call for the same section then skips the redraw even
                // though a fallback image was shown.
                var selectedBackground = AppState.BackgroundSource;
                var nameSelection = AppState.BackgroundSource;
                // Maps the section to its file base name; for example, juke gives "JukeBoxBak".
                // Any value without a case, including an integer outside the enum's named values,
                // falls to "BAK".
                switch (nameSelection)
                {
                    case BackupEnums.BakSelected.bak:
                        backgroundName = "BAK";
                        break;
                    case BackupEnums.BakSelected.daphne:
                        backgroundName = "DaphneBak";
                        break;
                    case BackupEnums.BakSelected.emu:
                        backgroundName = "emubak";
                        break;
                    case BackupEnums.BakSelected.juke:
                        backgroundName = "JukeBoxBak";
                        break;
                    case BackupEnums.BakSelected.pictures:
                        backgroundName = "PicturesBak";
                        break;
                    case BackupEnums.BakSelected.radio:
                        backgroundName = "radioBak";
                        break;
                    case BackupEnums.BakSelected.Start:
                        backgroundName = "StartBak";
                        break;
                    case BackupEnums.BakSelected.StartPageImageList:
                        backgroundName = "StartImageMenuBak";
                        break;
                    case BackupEnums.BakSelected.video:
                        backgroundName = "VideoBak";
                        break;
                    case BackupEnums.BakSelected.ebooks:
                        backgroundName = "EbookBak";
                        break;
                    case BackupEnums.BakSelected.karaoke:
                        backgroundName = "KaraokeBak";
                        break;
                    case BackupEnums.BakSelected.dvds:
                        backgroundName = "DVDBak";
                        break;
                    case BackupEnums.BakSelected.news:
                        backgroundName = "NewsBak";
                        break;
                    case BackupEnums.BakSelected.wallpapers:
                        backgroundName = "WallPaperBak";
                        break;
                    case BackupEnums.BakSelected.YouTube:
                        backgroundName = "YouTubeBak";
                        break;
                    case BackupEnums.BakSelected.search:
                        backgroundName = "SearchBak";
                        break;
                    case BackupEnums.BakSelected.library:
                        backgroundName = "LibBak";
                        break;
                    case BackupEnums.BakSelected.AllGames:
                        backgroundName = "AllGamesBak";
                        break;
                    case BackupEnums.BakSelected.EmulatorSelect:
                        backgroundName = "EmulatorSelectBak";
                        break;
                    case BackupEnums.BakSelected.Favorites:
                        backgroundName = "FavoritesBak";
                        break;
                    case BackupEnums.BakSelected.LastPlayed:
                        backgroundName = "LastPlayedBak";
                        break;
                    case BackupEnums.BakSelected.MAMESelect:
                        backgroundName = "MameSelectBak";
                        break;
                    case BackupEnums.BakSelected.MostPlayed:
                        backgroundName = "MostPlayedBak";
                        break;
                    case BackupEnums.BakSelected.ThemePicker:
                        backgroundName = "ThemePickerBak";
                        break;
                    default:
                        backgroundName = "BAK";
                        break;
                }
                // sectionName keeps the section's own name, while backgroundName may be replaced
                // by a fallback below, and the scroller and module-layout lookups use sectionName.
                // For example, karaoke with neither video nor image ends with backgroundName
                // "JukeBoxBak" but sectionName "KaraokeBak", so its own scroller file is still
                // looked up.
                sectionName = backgroundName;
                // Only the fourteen listed sections take part in the video and fallback logic. Any
                // other section, such as bak or juke, keeps the name from the switch above and
                // gets its video attempt later, at the LoadBackgroundVideo call guarded by
                // videoLoaded.
                switch (AppState.BackgroundSource)
                {
                    case BackupEnums.BakSelected.dvds:
                    case BackupEnums.BakSelected.ebooks:
                    case BackupEnums.BakSelected.karaoke:
                    case BackupEnums.BakSelected.news:
                    case BackupEnums.BakSelected.YouTube:
                    case BackupEnums.BakSelected.search:
                    case BackupEnums.BakSelected.library:
                    case BackupEnums.BakSelected.AllGames:
                    case BackupEnums.BakSelected.EmulatorSelect:
                    case BackupEnums.BakSelected.Favorites:
                    case BackupEnums.BakSelected.LastPlayed:
                    case BackupEnums.BakSelected.MAMESelect:
                    case BackupEnums.BakSelected.MostPlayed:
                    case BackupEnums.BakSelected.ThemePicker:
                        // These sections have no guaranteed art of their own. A section video is
                        // tried first, then a .png or .bmp under AppState.AppPath with the section
                        // name. If neither exists, the section is remapped to a related base
                        // section whose image is used instead.
                        if (!LoadBackgroundVideo(unchecked((int)AppState.BackgroundSource), backgroundName))
                        {
                            // A .png or .bmp named after the section keeps its own name, and
                            // AppState.BackgroundSource stays unchanged.
                            if (Logger.cgn(AppState.AppPath + BackupEnums.c + backgroundName + ".png") || Logger.cgn(AppState.AppPath + BackupEnums.c + backgroundName + ".bmp"))
                            {
                                // Leaving the outer switch here keeps both
                                // AppState.BackgroundSource and backgroundName on the section
                                // itself.
                                break;
                            }
                            // Remaps the section to a base section: dvds to video, karaoke to
                            // juke, library to pictures, Favorites, LastPlayed and MostPlayed to
                            // bak, and each other listed section to Start. Unlike the video route
                            // below, this changes AppState.BackgroundSource, so the later video
                            // attempt and the theme checks see the base section.
                            switch (AppState.BackgroundSource)
                            {
                                case BackupEnums.BakSelected.dvds:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.video;
                                    break;
                                case BackupEnums.BakSelected.ebooks:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.Start;
                                    break;
                                case BackupEnums.BakSelected.karaoke:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.juke;
                                    break;
                                case BackupEnums.BakSelected.news:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.Start;
                                    break;
                                case BackupEnums.BakSelected.YouTube:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.Start;
                                    break;
                                case BackupEnums.BakSelected.search:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.Start;
                                    break;
                                case BackupEnums.BakSelected.library:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.pictures;
                                    break;
                                case BackupEnums.BakSelected.AllGames:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.Start;
                                    break;
                                case BackupEnums.BakSelected.EmulatorSelect:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.Start;
                                    break;
                                case BackupEnums.BakSelected.Favorites:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.bak;
                                    break;
                                case BackupEnums.BakSelected.LastPlayed:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.bak;
                                    break;
                                case BackupEnums.BakSelected.MAMESelect:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.Start;
                                    break;
                                case BackupEnums.BakSelected.MostPlayed:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.bak;
                                    break;
                                case BackupEnums.BakSelected.ThemePicker:
                                    AppState.BackgroundSource = BackupEnums.BakSelected.Start;
                                    break;
                            }
                            // The name is derived again from the remapped base section, so library
                            // ends as pictures with "PicturesBak". Any section without a case here
                            // falls to "BAK".
                            var fallbackSelection = AppState.BackgroundSource;
                            switch (fallbackSelection)
                            {
                                case BackupEnums.BakSelected.bak:
                                    backgroundName = "BAK";
                                    break;
                                case BackupEnums.BakSelected.daphne:
                                    backgroundName = "DaphneBak";
                                    break;
                                case BackupEnums.BakSelected.emu:
                                    backgroundName = "emubak";
                                    break;
                                case BackupEnums.BakSelected.juke:
                                    backgroundName = "JukeBoxBak";
                                    break;
                                case BackupEnums.BakSelected.pictures:
                                    backgroundName = "PicturesBak";
                                    break;
                                case BackupEnums.BakSelected.radio:
                                    backgroundName = "radioBak";
                                    break;
                                case BackupEnums.BakSelected.Start:
                                    backgroundName = "StartBak";
                                    break;
                                case BackupEnums.BakSelected.video:
                                    backgroundName = "VideoBak";
                                    break;
                                default:
                                    backgroundName = "BAK";
                                    break;
                            }
                        }
                        else
                        {
                            // A video was found, so the video is not loaded again after fallback.
                            // AppState.BackgroundSource stays on the section; only the still-image name changes
                            // when no image exists.
                            videoLoaded = true;
                            // The still-image name is swapped only when the section has neither a
                            // .png nor a .bmp. For example, news with a video but no image keeps
                            // AppState.BackgroundSource at news and draws "StartBak".
                            if (!Logger.cgn(AppState.AppPath + BackupEnums.c + backgroundName + ".png") && !Logger.cgn(AppState.AppPath + BackupEnums.c + backgroundName + ".bmp"))
                            {
                                // This table mirrors the remap used when no video exists, but sets
                                // the name directly instead of changing AppState.BackgroundSource.
                                switch (AppState.BackgroundSource)
                                {
                                    case BackupEnums.BakSelected.dvds:
                                        backgroundName = "VideoBak";
                                        break;
                                    case BackupEnums.BakSelected.ebooks:
                                        backgroundName = "StartBak";
                                        break;
                                    case BackupEnums.BakSelected.karaoke:
                                        backgroundName = "JukeBoxBak";
                                        break;
                                    case BackupEnums.BakSelected.news:
                                        backgroundName = "StartBak";
                                        break;
                                    case BackupEnums.BakSelected.search:
                                        backgroundName = "StartBak";
                                        break;
                                    case BackupEnums.BakSelected.library:
                                        backgroundName = "PicturesBak";
                                        break;
                                    case BackupEnums.BakSelected.AllGames:
                                        backgroundName = "StartBak";
                                        break;
                                    case BackupEnums.BakSelected.YouTube:
                                        backgroundName = "StartBak";
                                        break;
                                    case BackupEnums.BakSelected.EmulatorSelect:
                                        backgroundName = "StartBak";
                                        break;
                                    case BackupEnums.BakSelected.Favorites:
                                        backgroundName = "Bak";
                                        break;
                                    case BackupEnums.BakSelected.LastPlayed:
                                        backgroundName = "Bak";
                                        break;
                                    case BackupEnums.BakSelected.MAMESelect:
                                        backgroundName = "StartBak";
                                        break;
                                    case BackupEnums.BakSelected.MostPlayed:
                                        backgroundName = "Bak";
                                        break;
                                    case BackupEnums.BakSelected.ThemePicker:
                                        backgroundName = "StartBak";
                                        break;
                                }
                            }
                        }
                        break;
                }
                // pn is called first with an empty string, before any scroller path. When no
                // branch below reaches a scroller path, this empty call is the only one this
                // redraw makes.
                pn("");
                // With BackupEnums.h false, every section except StartPageImageList gets a
                // scroller path in the theme's MEDIA folder. The name is sectionName passed
                // through StringUtil.aj and then StringUtil.ar with "bak" and "", followed by
                // "_scroller.txt".
                if (BackupEnums.h == false & AppState.BackgroundSource != BackupEnums.BakSelected.StartPageImageList)
                {
                    var scrollerFile = StringUtil.ar(StringUtil.aj(sectionName), "bak", "") + "_scroller.txt";
                    pn(AppState.AppPath + "\\THEMES\\" + AppState.ConfigStore.cfl("THEME", "") + "\\MEDIA\\" + scrollerFile);
                }
                if (BackupEnums.h && AppState.BackgroundSource != BackupEnums.BakSelected.StartPageImageList)
                {
                    // With BackupEnums.h true, a module layout is considered only when the
                    // CustomModuleLayouts setting gives true through ProcessLauncher.cgb and at
                    // least one of three conditions holds. Either BackupEnums.d.a() does not match
                    // the current emulator's theme .ini path, or that emulator's aj is empty, or
                    // the section is not emu.
                    if (ProcessLauncher.cgb(ConfigReader.a("CustomModuleLayouts", "False")) & (StringCompare.a(StringUtil.aj(BackupEnums.d.a()), StringUtil.aj(AppState.AppPath + "\\THEMES\\" + AppState.ConfigStore.cfl("THEME", "") + "\\" + EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj + ".ini"), false) != 0 || StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj, "", false) == 0 || AppState.BackgroundSource != BackupEnums.BakSelected.emu))
                    {
                        // The module layout name is sectionName passed through StringUtil.aj and
                        // StringUtil.ar with "bak" and "_module", plus ".ini". If that file is
                        // absent from the theme root, nothing is loaded, not even the scroller.
                        var moduleLayoutFile = StringUtil.ar(StringUtil.aj(sectionName), "bak", "_module") + ".ini";
                        if (Logger.cgn(AppState.AppPath + "\\THEMES\\" + AppState.ConfigStore.cfl("THEME", "") + "\\" + moduleLayoutFile))
                        {
                            // BackupEnums.d points at the module file only for the sg and pn calls
                            // that follow, and is then rebuilt from the path in BackupEnums.g.
                            // Moving either call after the restore would run it against that file
                            // instead.
                            BackupEnums.d = new IniFile(AppState.AppPath + "\\THEMES\\" + AppState.ConfigStore.cfl("THEME", "") + "\\" + moduleLayoutFile);
                            sg(AppState.ScreenWidth, AppState.ScreenHeight, false, true);
                            var moduleScrollerFile = StringUtil.ar(StringUtil.aj(sectionName), "bak", "") + "_scroller.txt";
                            pn(AppState.AppPath + "\\THEMES\\" + AppState.ConfigStore.cfl("THEME", "") + "\\MEDIA\\" + moduleScrollerFile);
                            BackupEnums.d = new IniFile(BackupEnums.g);
                        }
                    }
                    else
                    {
                        // When the module-layout condition fails, the scroller path is built
                        // exactly as in the non-module case.
                        var defaultScrollerFile = StringUtil.ar(StringUtil.aj(sectionName), "bak", "") + "_scroller.txt";
                        pn(AppState.AppPath + "\\THEMES\\" + AppState.ConfigStore.cfl("THEME", "") + "\\MEDIA\\" + defaultScrollerFile);
                    }
                }
                // je is stored before jc and jd run. An exception thrown by either therefore
                // leaves je on the new section, and the next call for that section does not
                // redraw.
                AppState.je = selectedBackground;
                // Sections outside the fourteen-section list, and listed sections whose video
                // attempt failed, get their video attempt here, unless awt is set. The attempt
                // uses the possibly remapped section and name.
                if (!videoLoaded && !awt)
                {
                    LoadBackgroundVideo(unchecked((int)AppState.BackgroundSource), backgroundName);
                }
                // The base layer is drawn first with ab, then the foreground with ad. Because the
                // foreground name is the resolved name plus "_Foreground", a fallback to
                // "StartBak" also switches the foreground to "StartBak_Foreground".
                jc(ref graphics, backgroundName, foreground, ref bitmap, ref DisplayInfo.ab);
                jd(ref graphics, backgroundName + "_Foreground", ref foreground, ref bitmap, ref DisplayInfo.ad);
                GraphicsUtil.a(ref bitmap);
                GraphicsUtil.a(ref graphics);
            }
        }
    }

    /// <summary>
    /// Only assigns amb; nothing is redrawn here.
    /// </summary>
    private void SetMediaName(string name)
    {
        amb = name;
    }

    /// <summary>
    /// Sends empty strings for the three lines, so DrawOverlayLabels fills them from
    /// Resources.AppSettings.hb, hc and hd, and asks for a redraw first.
    /// </summary>
    private void ShowOverlayText(string message)
    {
        DrawOverlayLabels(message, "", "", "", true);
    }

    /// <summary>
    /// Lays a strip along the bottom of the screen by giving DisplayInfo.es.aj the strip rectangle,
    /// DisplayInfo.DisplayInfo and its full source rectangle. Three lines and the message are then
    /// stacked down from the strip's top. Any exception is swallowed, so a failure partway leaves
    /// whatever was already drawn.
    /// </summary>
    private void DrawOverlayLabels(string message, string line1, string line2, string line3, bool redraw)
    {
        try
        {
            // With redraw true, je(false, false, false) runs before the strip, so the strip and
            // text come after it.
            if (redraw)
            {
                je(false, false, false);
            }
            // The source covers the whole DisplayInfo.DisplayInfo surface, using the a() and b()
            // values of its DisplayMetrics as width and height.
            var sourceRect = default(Rectangle);
            sourceRect.X = 0;
            sourceRect.Y = 0;
            sourceRect.Width = DisplayInfo.DisplayInfo.DisplayMetrics.a();
            sourceRect.Height = DisplayInfo.DisplayInfo.DisplayMetrics.b();
            var targetRect = default(Rectangle);
            targetRect.X = 0;
            // The strip sits on the bottom edge and is as tall as the surface. For example,
            // ScreenHeight 1080 and a surface height of 160 put it at Y 920.
            targetRect.Y = AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b();
            targetRect.Width = AppState.ScreenWidth;
            targetRect.Height = DisplayInfo.DisplayInfo.DisplayMetrics.b();
            var yOffset = default(int);
            var lineSpacing = 50;
            var smallSpacing = 35;
            var xOffset = 0;
            // On screens wider or taller than 2400, the strip is doubled in height, the left
            // margin grows by 15 and the spacings become 90 and 70. yOffset lifts the text by one
            // surface height. For example, ScreenHeight 2160 and surface height 120 give a strip
            // from Y 1920, with the first line at 6 + 2040 − 120 = 1926.
            if (AppState.ScreenWidth > 2400 | AppState.ScreenHeight > 2400)
            {
                xOffset = 15;
                lineSpacing = 90;
                smallSpacing = 70;
                targetRect.Y = AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b() * 2;
                targetRect.Height = DisplayInfo.DisplayInfo.DisplayMetrics.b() * 2;
                yOffset = DisplayInfo.DisplayInfo.DisplayMetrics.b();
            }
            // When AppState.na is 15 and the screen is taller than 480, StopWorker runs before
            // drawing. Unless AppState.bq is set, that raises AppState.q and waits for the worker,
            // so the strip is drawn after the worker ends or the wait runs out.
            if (AppState.na == 15 & AppState.ScreenHeight > 480)
            {
                StopWorker();
            }
            DisplayInfo.es.aj(targetRect, DisplayInfo.DisplayInfo, sourceRect, DisplayInfo.ev);
            // An empty line1 is replaced by Resources.AppSettings.hb, and line2 and line3 fall
            // back to hc and hd the same way. In the normal case the lines sit 6, 56 and 91 below
            // the strip top, and the message 126 below. With a strip at Y 920, that gives 926,
            // 976, 1011 and 1046.
            if (StringCompare.a(line1, "", false) == 0)
            {
                rv(15 + xOffset, 6 + (AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b()) - yOffset, Resources.AppSettings.hb);
            }
            else
            {
                rv(15 + xOffset, 6 + (AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b()) - yOffset, line1);
            }
            if (StringCompare.a(line2, "", false) == 0)
            {
                rv(15 + xOffset, lineSpacing + 6 + (AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b()) - yOffset, Resources.AppSettings.hc);
            }
            else
            {
                rv(15 + xOffset, lineSpacing + 6 + (AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b()) - yOffset, line2);
            }
            if (StringCompare.a(line3, "", false) == 0)
            {
                rv(15 + xOffset, lineSpacing + smallSpacing + 6 + (AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b()) - yOffset, Resources.AppSettings.hd);
            }
            else
            {
                rv(15 + xOffset, lineSpacing + smallSpacing + 6 + (AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b()) - yOffset, line3);
            }
            rv(15 + xOffset, lineSpacing + smallSpacing + 6 + smallSpacing + (AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b()) - yOffset, message);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Thread entry used by StartBackgroundWorker. It runs AnimateTransition in its looping mode,
    /// which continues until one of its stop checks returns.
    /// </summary>
    private void RunMediaLoop()
    {
        AnimateTransition(false);
    }

    /// <summary>
    /// Draws DisplayInfo.ag centered and a window of DisplayInfo.ah that grows from 20% to full
    /// size and then scrolls, once per frame, until AppState.q or azi is set. With singlePass true,
    /// the startup delay and resource checks are skipped, the image starts at full size and the
    /// loop body runs once. Each exit either clears AppState.gm itself and sets skipCleanup, or
    /// leaves that to the finally block.
    /// </summary>
    private void AnimateTransition(bool singlePass)
    {
        // overlayAlpha starts at 0 in looping mode and climbs by 10 per fully grown frame up to
        // 190, reaching the cap after 19 such frames; single-pass mode starts it at 190. The cap
        // keeps the byte sum at most 200, so it cannot wrap.
        var overlayAlpha = default(byte);
        var drawBanner = false;
        var sourceRect = default(RectangleF);
        var targetRect = default(RectangleF);
        var forceRedraw = false;
        var frameCount = 0;
        var errorCount = 0;
        var renderFirst = true;
        // useBackground selects the DisplayInfo.z path instead of ag and ah. It starts true only
        // when AppState.ml is set and z is not null, and it is re-evaluated on each frame that
        // passes the layout check.
        var useBackground = false;
        // skipCleanup is set on exits that have already cleared AppState.gm, so the finally block
        // does not repeat that cleanup or set PendingInput.t again.
        var skipCleanup = false;
        try
        {
            if (AppState.ml && DisplayInfo.z != null)
            {
                useBackground = true;
            }

            if (singlePass == false)
            {
                // Without quickStart (AppState.qj) and without z, the start is spread over eight
                // sk(50) calls, with AppState.gm set at the fourth. AppState.q is checked before
                // each call, so a stop request during the delay ends the thread.
                if (AppState.qj == false && useBackground == false)
                {
                    var waitCount = 0;
                    do
                    {
                        if (waitCount == 3)
                        {
                            AppState.gm = true;
                        }
                        if (AppState.q)
                        {
                            return;
                        }
                        sk(50);
                        waitCount++;
                    }
                    while (waitCount <= 7);
                }
                else
                {
                    // The quick start makes one sk(9) call and sets AppState.gm. It then repeats
                    // sk(3) until ReadTickCount has advanced at least 18 past startTick, checking
                    // AppState.q around each step.
                    if (AppState.q)
                    {
                        return;
                    }
                    sk(9);
                    if (AppState.q)
                    {
                        return;
                    }
                    AppState.gm = true;
                    var startTick = ReadTickCount();
                    while (ReadTickCount() - startTick < 18)
                    {
                        sk(3);
                        if (AppState.q)
                        {
                            return;
                        }
                    }
                    if (AppState.q)
                    {
                        return;
                    }
                }
                // PendingInput.t is set before the resource checks, so it is already true on the
                // early exits below that bypass the finally cleanup.
                PendingInput.t = true;
                try
                {
                    // The thread exits without drawing when NotifierCore is null, when both
                    // NotifierCore.ad() and AppHost.a are null, when ag and z are both null, or
                    // when ah and z are both null. The `&` operator evaluates both sides, so ad()
                    // is called even when AppHost.a is set.
                    if (AppHost.NotifierCore == null)
                    {
                        AppState.gm = false;
                        skipCleanup = true;
                        return;
                    }
                    if (AppHost.NotifierCore.ad() == null & AppHost.a == null)
                    {
                        AppState.gm = false;
                        skipCleanup = true;
                        return;
                    }
                    // DisplayInfo.j is filled once from NotifierCore.bp() and kept for later runs.
                    if (DisplayInfo.j == null)
                    {
                        DisplayInfo.j = AppHost.NotifierCore.bp();
                    }
                    if (DisplayInfo.ag == null & DisplayInfo.z == null)
                    {
                        AppState.gm = false;
                        skipCleanup = true;
                        return;
                    }
                    if (DisplayInfo.ah == null & DisplayInfo.z == null)
                    {
                        AppState.gm = false;
                        skipCleanup = true;
                        return;
                    }
                }
                catch (Exception)
                {
                    // An exception during these checks is handled like a missing resource:
                    // AppState.gm is cleared and the thread exits.
                    AppState.gm = false;
                    skipCleanup = true;
                    return;
                }
                drawBanner = true;
                // When AppState.na is 16 and AppState.fh is set, NotifierCore.n(12, false) is
                // called once, before the first frame.
                if (AppState.na == 16 && AppState.fh)
                {
                    AppHost.NotifierCore.n(12, false);
                }
            }

            // scale grows by 0.05 per frame and is clamped at 1.0. Adding 0.05 sixteen times to
            // 0.2 in doubles can land just under or just over 1.0, so full size arrives after 16
            // or 17 frames. The clamp makes it exactly 1.0, which the scale == 1.0 checks below
            // depend on.
            var scale = 0.2;
            // The window position, screen size and ag size are captured once. A frame is drawn
            // only while all of them still match, so moving or resizing the window stops drawing
            // without ending the loop.
            var startWidth = AppState.ScreenWidth;
            var startHeight = AppState.ScreenHeight;
            var startImageWidth = 0;
            var startImageHeight = 0;
            var startLeft = Left;
            var startTop = Top;
            var layoutFlag = true;

            if (!useBackground)
            {
                // ag is read only without z, because the startup checks allow ag to be null when z
                // exists.
                startImageWidth = DisplayInfo.ag.DisplayMetrics.a();
                startImageHeight = DisplayInfo.ag.DisplayMetrics.b();
            }
            // A single pass begins at full size with the overlay alpha already at its cap, so its
            // one frame shows the final state.
            if (singlePass)
            {
                drawBanner = true;
                scale = 1.0;
                overlayAlpha = 190;
            }
            do
            {
                // q and azi are checked at the top of each frame and again after the per-frame
                // sk(11), so a stop request ends the thread within about one frame.
                if (AppState.q)
                {
                    return;
                }
                if (azi)
                {
                    return;
                }

                // AppState.rf is cleared at the start of each frame and again after each drawing
                // step below.
                AppState.rf = false;

                if (scale < 1.0)
                {
                    scale += 0.05;
                }
                if (scale > 1.0)
                {
                    scale = 1.0;
                }

                // The ag size is re-read each frame only so it can be compared with the captured
                // size.
                var imageWidth = startImageWidth;
                var imageHeight = startImageHeight;
                if (!useBackground)
                {
                    imageWidth = DisplayInfo.ag.DisplayMetrics.a();
                    imageHeight = DisplayInfo.ag.DisplayMetrics.b();
                }
                // AppState.gl holds the form handle stored by StartBackgroundWorker and is reset
                // to zero by StopWorkerThread, so a pending stop suppresses drawing even before
                // AppState.q is seen. Single-pass mode draws regardless.
                if (AppState.gl != IntPtr.Zero || singlePass)
                {
                    // In windowed mode, a frame also needs ProcessLauncher.a(AppState.gl) to
                    // return true; full-screen mode skips that call.
                    if ((startLeft == Left && startTop == Top && startWidth == AppState.ScreenWidth && startHeight == AppState.ScreenHeight && startImageWidth == imageWidth && startImageHeight == imageHeight && (!AppState.Windowed || ProcessLauncher.a(AppState.gl))) || singlePass)
                    {
                        AppHost.NotifierCore.aj(1.0);
                        // AppState.ne is the scroll offset. It advances by 2 per frame only at
                        // full size and resets after passing 448: 0, 2 … 448, then 450 becomes 0,
                        // a cycle of 225 values. The negated test also resets NaN. Because ne
                        // lives on AppState, a new run continues from the last offset.
                        if (scale == 1.0) { AppState.ne = AppState.ne + Convert.ToSingle(2); }
                        if (!(AppState.ne <= 448f)) { AppState.ne = 0f; }
                        var sizeFactor = 1.0;
                        // Screens over 2400 pixels in either dimension pass a size factor of 2 to
                        // sq together with each rectangle.
                        if (AppState.ScreenWidth > 2400 | AppState.ScreenHeight > 2400)
                        {
                            sizeFactor = 2.0;
                        }

                        if (!useBackground)
                        {

                            // The source window slides horizontally across ah by ne, with a width
                            // 63 less than ag's width and ah's full height. The target is centered
                            // by ag's size and shifted 30 right and 80 down, with another 15 down
                            // on large screens.
                            sourceRect.X = AppState.ne;
                            sourceRect.Y = 0f;
                            sourceRect.Width = (float)(DisplayInfo.ag.DisplayMetrics.a() - 63);
                            sourceRect.Height = (float)DisplayInfo.ah.DisplayMetrics.b();
                            targetRect.X = Convert.ToSingle((double)AppState.ScreenWidth / 2.0 - DisplayInfo.ag.DisplayMetrics.a() / 2.0 + 30.0);
                            targetRect.Y = Convert.ToSingle((double)AppState.ScreenHeight / 2.0 - DisplayInfo.ag.DisplayMetrics.b() / 2.0 + 80.0);
                            if (sizeFactor == 2.0)
                            {
                                targetRect.Y += 15f;
                            }
                            if (AppState.hi && !drawBanner)
                            {
                                sourceRect.X = 0f;
                                sourceRect.Y = AppState.ne;
                                sourceRect.Width = (float)DisplayInfo.ah.DisplayMetrics.a();
                                sourceRect.Height = (float)(DisplayInfo.ag.DisplayMetrics.b() - 63);
                                if (AppState.fx == false)
                                {
                                    targetRect.X = Convert.ToSingle((double)AppState.ScreenHeight / 2.0 - DisplayInfo.ag.DisplayMetrics.a() / 2.0 + 51.0);
                                    targetRect.Y = Convert.ToSingle((double)AppState.ScreenWidth / 2.0 - DisplayInfo.ag.DisplayMetrics.b() / 2.0 + 30.0);
                                }
                                else
                                {
                                    targetRect.X = Convert.ToSingle((double)AppState.ScreenHeight / 2.0 - DisplayInfo.ag.DisplayMetrics.a() / 2.0 + 79.0);
                                    targetRect.Y = Convert.ToSingle((double)AppState.ScreenWidth / 2.0 - DisplayInfo.ag.DisplayMetrics.b() / 2.0 + 33.0);
                                }
                            }
                        }

                        if (AppState.Windowed && !(forceRedraw || drawBanner))
                        {
                            targetRect.X += Left;
                            targetRect.Y += Top;

                        }

                        // The target takes the source size and then shrinks about its own center
                        // by scale. With a width of 400 and scale 0.5, X moves right by (400 −
                        // 200) / 2 = 100 and the width becomes 200.
                        targetRect.Width = sourceRect.Width;
                        targetRect.Height = sourceRect.Height;
                        targetRect.X = Convert.ToSingle(targetRect.X + (double)(targetRect.Width - targetRect.Width * scale) / 2.0);
                        targetRect.Y = Convert.ToSingle(targetRect.Y + (double)(targetRect.Height - targetRect.Height * scale) / 2.0);
                        targetRect.Width = Convert.ToSingle(targetRect.Width * scale);
                        targetRect.Height = Convert.ToSingle(targetRect.Height * scale);
                        // Once AppState.ml is clear or EmulatorConfig.y is set, useBackground
                        // turns false for the rest of the run; nothing in the loop sets it back to
                        // true.
                        if (AppState.ml)
                        {
                            if (EmulatorConfig.y) { useBackground = false; }
                        }
                        else
                        {
                            useBackground = false;
                        }

                        if (useBackground)
                        {
                            AppState.rf = false;
                            // z.m receives the full-screen rectangle, z's own full rectangle and
                            // 255 on each frame while the z path is active.
                            DisplayInfo.z.m(new Rectangle(0, 0, AppState.ScreenWidth, AppState.ScreenHeight), new Rectangle(0, 0, DisplayInfo.z.DisplayMetrics.a(), DisplayInfo.z.DisplayMetrics.b()), 255);
                            if (!AppState.ml)
                            {
                                AppState.gm = false;
                                DisplayInfo.a(ref DisplayInfo.z);
                                skipCleanup = true;
                                return;
                            }
                        }
                        // Each ag/ah frame first passes Color.Black to NotifierCore.aw and then
                        // calls je(true, false, false) and DrawBackground. The ag and ah layers
                        // are therefore drawn after these three calls on every frame.
                        if ((forceRedraw | drawBanner) && !useBackground)
                        {
                            AppHost.NotifierCore.aw(Color.Black);
                            AppState.rf = false;
                            je(true, false, false);
                            DrawBackground();
                        }

                        if (useBackground == false) {
                            
                            // ag is placed at the screen center at its own size, through sq with
                            // the size factor. ah is drawn only when the scaled target has
                            // positive width and height.
                            DisplayInfo.ag.m(sq(new RectangleF(Convert.ToSingle((double)AppState.ScreenWidth / 2.0 - DisplayInfo.ag.DisplayMetrics.a() / 2.0), Convert.ToSingle((double)AppState.ScreenHeight / 2.0 - DisplayInfo.ag.DisplayMetrics.b() / 2.0), DisplayInfo.ag.DisplayMetrics.a(), DisplayInfo.ag.DisplayMetrics.b()), sizeFactor), new Rectangle(0, 0, DisplayInfo.ag.DisplayMetrics.a(), DisplayInfo.ag.DisplayMetrics.b()), 255);

                            if (targetRect.Width > 0f & targetRect.Height > 0f & drawBanner)
                            {
                                DisplayInfo.ah.l(sq(targetRect, sizeFactor), sourceRect, 255);
                            }
                            // Overlay text appears only at full size, when AppState.na is not 15
                            // and AppState.ql is non-empty. ql is passed as both of the first two
                            // arguments, with qm and qn after it. StartBackgroundWorker empties
                            // all three, so nothing shows until ql is set. Exceptions from
                            // DrawOverlay are ignored and the frame continues.
                            if (drawBanner && AppState.na != 15 && StringCompare.a(AppState.ql, "", false) != 0 & scale == 1.0)
                            {
                                try
                                {
                                    overlayAlpha = (byte)(overlayAlpha + 10);
                                    if (overlayAlpha > 190)
                                    {
                                        overlayAlpha = 190;
                                    }
                                    DrawOverlay(AppState.ql, AppState.ql, AppState.qm, AppState.qn, 0, overlayAlpha);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            if (ProcessLauncher.g() && useBackground)
                            {
                                try
                                {
                                    if (useBackground || AppState.CurrentScreen == 400)
                                    {
                                        if (AppHost.NotifierCore.af())
                                        {
                                            AppHost.NotifierCore.ay();
                                        }
                                    }
                                    else if (AppHost.NotifierCore.af())
                                    {
                                        ApplyLayout(layoutFlag, false, false);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                // On screen 400, a frame where NotifierCore.af() returns true goes
                                // to NotifierCore.ay(); on any other screen it goes to
                                // ApplyLayout.
                                if (useBackground || AppState.CurrentScreen == 400)
                                {
                                    if (AppHost.NotifierCore.af())
                                    {
                                        AppHost.NotifierCore.ay();
                                    }
                                }
                                else if (AppHost.NotifierCore.af())
                                {
                                    ApplyLayout(layoutFlag, false, false);
                                }
                            }

                            if (ProcessLauncher.g() && useBackground)
                            {
                                try
                                {
                                    if (!AppHost.NotifierCore.af())
                                    {
                                        if (useBackground || AppState.CurrentScreen == 400)
                                        {
                                            AppHost.NotifierCore.ar(true);
                                        }
                                        else
                                        {
                                            RenderScene(renderFirst, true);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else if (!AppHost.NotifierCore.af())
                            {
                                // af() is called again here, so its value after the step above
                                // decides. On screen 400, false calls NotifierCore.ar(false);
                                // other screens call RenderScene with renderFirst, which stays
                                // true for the whole run.
                                if (useBackground || AppState.CurrentScreen == 400)
                                {
                                    AppHost.NotifierCore.ar(false);
                                }
                                else
                                {
                                    RenderScene(renderFirst, true);
                                }
                            }
                            AppState.rf = false;
                        }
                        else
                        {
                            // A stop request seen after the z draw skips presenting this frame.
                            if (AppState.q)
                            {
                                return;
                            }

                            // On this path, ProcessLauncher.g() alone decides whether the
                            // presenting steps run inside a try block that ignores exceptions;
                            // outside it, an exception ends the run through the outer catch.
                            // Because useBackground is true here, af() true calls
                            // NotifierCore.ay() and af() false calls NotifierCore.ar(true).
                            if (ProcessLauncher.g())
                            {
                                try
                                {
                                    if (useBackground || AppState.CurrentScreen == 400)
                                    {
                                        if (AppHost.NotifierCore.af())
                                        {
                                            AppHost.NotifierCore.ay();
                                        }
                                    }
                                    else if (AppHost.NotifierCore.af())
                                    {
                                        ApplyLayout(layoutFlag, false, false);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                if (useBackground || AppState.CurrentScreen == 400)
                                {
                                    if (AppHost.NotifierCore.af())
                                    {
                                        AppHost.NotifierCore.ay();
                                    }
                                }
                                else if (AppHost.NotifierCore.af())
                                {
                                    ApplyLayout(layoutFlag, false, false);
                                }
                            }

                            if (ProcessLauncher.g())
                            {
                                try
                                {
                                    if (!AppHost.NotifierCore.af())
                                    {
                                        if (useBackground || AppState.CurrentScreen == 400)
                                        {
                                            AppHost.NotifierCore.ar(true);
                                        }
                                        else
                                        {
                                            RenderScene(renderFirst, true);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else if (!AppHost.NotifierCore.af())
                            {
                                if (useBackground || AppState.CurrentScreen == 400)
                                {
                                    AppHost.NotifierCore.ar(true);
                                }
                                else
                                {
                                    RenderScene(renderFirst, true);
                                }
                            }
                            AppState.rf = false;
                        }
                    }
                }
                else if (AppState.q)
                {
                    return;
                }

                // sk(11) runs after every frame, drawn or skipped, followed by an azi check.
                sk(11);
                if (azi)
                {
                    return;
                }

                // On the z path, the first 60 frames loop straight back while AppState.q is clear
                // and AppState.ml is set. `continue` in a do-while jumps to the loop condition, so
                // in single-pass mode it ends the loop. From the 61st frame on, each frame adds
                // six sk(11) calls, each followed by a q and ml check.
                if (useBackground)
                {
                    if (frameCount < 60)
                    {
                        frameCount++;
                        if (!AppState.q && AppState.ml)
                        {
                            continue;
                        }
                        return;
                    }
                    if (AppState.q || !AppState.ml)
                    {
                        return;
                    }
                    sk(11);
                    if (AppState.q || !AppState.ml)
                    {
                        return;
                    }
                    sk(11);
                    if (AppState.q || !AppState.ml)
                    {
                        return;
                    }
                    sk(11);
                    if (AppState.q || !AppState.ml)
                    {
                        return;
                    }
                    if (AppState.q || !AppState.ml)
                    {
                        return;
                    }
                    sk(11);
                    if (AppState.q || !AppState.ml)
                    {
                        return;
                    }
                    sk(11);
                    if (AppState.q || !AppState.ml)
                    {
                        return;
                    }
                    sk(11);
                    if (AppState.q || !AppState.ml)
                    {
                        return;
                    }
                }
            }
            while (!singlePass);
            // After the single pass, AppState.gm is cleared and, if the z path was in use, z is
            // passed to DisplayInfo.a.
            AppState.gm = false;
            if (useBackground)
            {
                DisplayInfo.a(ref DisplayInfo.z);
            }
            skipCleanup = true;
        }
        catch (Exception)
        {
            // An exception anywhere in the run is counted, and the cleanup is left to the finally
            // block.
            errorCount++;
        }
        finally
        {
            // Cleanup for exits that did not do their own: z goes to DisplayInfo.a if the z path
            // was active, AppState.gm is cleared and PendingInput.t is set.
            if (!skipCleanup)
            {
                if (useBackground)
                {
                    DisplayInfo.a(ref DisplayInfo.z);
                }

                AppState.gm = false;
                PendingInput.t = true;
            }
        }
    }

    /// <summary>
    /// Starts the worker with quickStart and extraOption both false.
    /// </summary>
    public bool TryStartWorker()
    {
        return TryStartWorkerWithFlag(false);
    }

    /// <summary>
    /// Starts the worker with the given quickStart and extraOption false.
    /// </summary>
    public bool TryStartWorkerWithFlag(bool quickStart)
    {
        return StartBackgroundWorker(quickStart, false);
    }

    /// <summary>
    /// Returns false when ProcessLauncher.bpn or azi is set, and true without starting a thread
    /// when RuntimeFlags.e is set. Otherwise it starts a thread only if AppState.bq is clear or
    /// RuntimeFlags2.k is set, and no earlier thread is alive; a live thread makes it return false.
    /// After Start, it reports true whether or not the thread was seen running.
    /// </summary>
    public bool StartBackgroundWorker(bool quickStart, bool extraOption)
    {
        bool started;
        if (ProcessLauncher.bpn)
        {
            started = false;
        }
        else if (azi)
        {
            started = false;
        }
        else if (RuntimeFlags.e)
        {
            started = true;
        }
        else
        {
            started = false;
            if (!AppState.bq | RuntimeFlags2.k)
            {
                var canStart = true;
                if (ans != null && ans.IsAlive)
                {
                    canStart = false;
                }
                if (canStart)
                {
                    // AppState.q and AppState.gl must be set before Start. The new thread exits on
                    // q and draws only while gl is non-zero, so a q left raised by
                    // StopWorkerThread would end the new run at once.
                    AppState.q = false;
                    AppState.gl = Handle;
                    ans = new Thread(RunMediaLoop);
                    // As a background thread it does not keep the process alive on its own, and
                    // the BelowNormal priority lets threads at normal priority be scheduled first.
                    ans.IsBackground = true;
                    ans.Priority = ThreadPriority.BelowNormal;
                    // ql, qm and qn are emptied so that no overlay text is drawn until ql is set
                    // again. qj and qk carry the two flags to the thread, where qj selects the
                    // quick start delay.
                    AppState.ql = "";
                    AppState.qm = "";
                    AppState.qn = "";
                    AppState.qj = quickStart;
                    AppState.qk = extraOption;
                    ans.Start();
                    var alive = false;
                    var attempts = 1;
                    // Up to 30 polls of ans.IsAlive run, with sk(1) between them. If the thread is
                    // never seen alive, one more sk(40) follows, and the method reports success in
                    // both cases.
                    do
                    {
                        if (ans.IsAlive)
                        {
                            alive = true;
                            break;
                        }
                        sk(1);
                        attempts++;
                    }
                    while (attempts <= 30);
                    if (!alive)
                    {
                        sk(40);
                    }
                    started = true;
                }
            }
        }
        return started;
    }

    public void StopWorker()
    {
        StopWorkerThread(false);
    }

    /// <summary>
    /// Does nothing when AppState.bq is set. Otherwise it passes z to DisplayInfo.a and raises
    /// AppState.q, which the thread checks between frames. Unless skipWait is true, it then polls
    /// the live thread, rewriting gl and q on each poll, and gives up after 501 sk(3) calls with
    /// the thread possibly still running. With skipWait true, gl is left as it was.
    /// </summary>
    public void StopWorkerThread(bool skipWait)
    {
        if (!AppState.bq)
        {
            DisplayInfo.a(ref DisplayInfo.z);
            AppState.q = true;
            if (!skipWait && ans != null && ans.IsAlive)
            {
                AppState.gl = new IntPtr(0);
                AppState.q = true;
                var waitCount = 0;
                while (true)
                {
                    AppState.gl = new IntPtr(0);
                    AppState.q = true;
                    if (!ans.IsAlive)
                    {
                        break;
                    }
                    sk(3);
                    waitCount++;
                    if (waitCount > 500)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws a left and a right vertical level bar from sl and sm of the position that
    /// DialogHelper.hw(AppState.dp) returns, but only while DialogHelper.hf reports
    /// MediaHandleState.b. A level above 30000 fills the bar, and lower levels scale linearly. Bars
    /// sit beside AppState.hm when it has a width, otherwise relative to AppState.fl.
    /// </summary>
    private void DrawProgressMarkers()
    {
        long position;
        int leftLevel;
        int rightLevel;
        var rectangle = default(Rectangle);
        // Nothing is drawn unless fl.X is positive or hm has a non-zero width, the two anchors
        // used below.
        if (AppState.fl.X > 0 || AppState.hm.Width != 0)
        {
            if (DialogHelper.hf(AppState.dp) == DialogHelper.MediaHandleState.b)
            {
                position = DialogHelper.hw(AppState.dp);
                leftLevel = sl(position);
                rightLevel = sm(position);
                if (leftLevel > 0)
                {
                    // Without hm, the bar's full height is bm's DisplayMetrics.b() divided by
                    // 1.89. Its bottom sits that height plus 3 below fl.Y, and it is 7 wide,
                    // starting 22 left of fl.X. Setting Y to the bottom and then subtracting the
                    // height makes the bar grow upward.
                    if (AppState.hm.Width == 0)
                    {
                        rectangle.X = AppState.fl.X - 22;
                        rectangle.Y = AppState.fl.Y + 3 + Convert.ToInt32(DisplayInfo.bm.DisplayMetrics.b() / 1.89);
                        rectangle.Height = 60;
                        // For example, a level of 15000 with a full height of 100 gives 50 pixels.
                        // Convert.ToInt32 rounds to the nearest integer, ties to even. A level
                        // small enough to round to 0 fails the Height > 0 test, so that bar is not
                        // drawn.
                        if (leftLevel / 30000.0 > 1.0)
                        {
                            rectangle.Height = Convert.ToInt32(1.0 * (DisplayInfo.bm.DisplayMetrics.b() / 1.89));
                        }
                        else
                        {
                            rectangle.Height = Convert.ToInt32(leftLevel / 30000.0 * DisplayInfo.bm.DisplayMetrics.b() / 1.89);
                        }
                        rectangle.Y -= rectangle.Height;
                        rectangle.Width = 7;
                        // A bar is drawn only when it lies wholly inside the screen with positive
                        // X and Y; a bar touching the top or left edge is skipped, not clipped.
                        if (rectangle.Width > 0 && (rectangle.X > 0 && (rectangle.X + rectangle.Width < AppState.ScreenWidth && (rectangle.Height > 0 && (rectangle.Y > 0 && rectangle.Y + rectangle.Height < AppState.ScreenHeight)))))
                        {
                            DisplayInfo.es.ai(rectangle, DisplayInfo.ax, DisplayInfo.ev);
                        }
                    }
                    else
                    {
                        // With hm, the bar stands 4 pixels right of hm and is 6 wide, its bottom
                        // on hm's bottom edge and its full height equal to hm.Height.
                        rectangle.X = AppState.hm.X + AppState.hm.Width + 4;
                        rectangle.Y = AppState.hm.Y + AppState.hm.Height;
                        rectangle.Height = AppState.hm.Height;
                        if (leftLevel / 30000.0 > 1.0)
                        {
                            rectangle.Height = 1 * AppState.hm.Height;
                        }
                        else
                        {
                            rectangle.Height = Convert.ToInt32(leftLevel / 30000.0 * AppState.hm.Height);
                        }
                        rectangle.Y -= rectangle.Height;
                        rectangle.Width = 6;
                        if (rectangle.Width > 0 && (rectangle.X > 0 && (rectangle.X + rectangle.Width < AppState.ScreenWidth && (rectangle.Height > 0 && (rectangle.Y > 0 && rectangle.Y + rectangle.Height < AppState.ScreenHeight)))))
                        {
                            DisplayInfo.es.ai(rectangle, DisplayInfo.ax, DisplayInfo.ev);
                        }
                    }
                }
                if (rightLevel > 0)
                {
                    if (AppState.hm.Width == 0)
                    {
                        // The right bar starts 9 pixels right of the left bar in the fl layout,
                        // and 7 pixels right in the hm layout, so the two sit side by side.
                        rectangle.X = AppState.fl.X - 22 + 9;
                        rectangle.Y = AppState.fl.Y + 3 + Convert.ToInt32(DisplayInfo.bm.DisplayMetrics.b() / 1.89);
                        rectangle.Height = 60;
                        if (rightLevel / 30000.0 > 1.0)
                        {
                            rectangle.Height = Convert.ToInt32(1.0 * (DisplayInfo.bm.DisplayMetrics.b() / 1.89));
                        }
                        else
                        {
                            rectangle.Height = Convert.ToInt32(rightLevel / 30000.0 * DisplayInfo.bm.DisplayMetrics.b() / 1.89);
                        }
                        rectangle.Y -= rectangle.Height;
                        rectangle.Width = 7;
                        if (rectangle.Width > 0 && (rectangle.X > 0 && (rectangle.X + rectangle.Width < AppState.ScreenWidth && (rectangle.Height > 0 && (rectangle.Y > 0 && rectangle.Y + rectangle.Height < AppState.ScreenHeight)))))
                        {
                            DisplayInfo.es.ai(rectangle, DisplayInfo.ax, DisplayInfo.ev);
                            return;
                        }
                    }
                    else
                    {
                        rectangle.X = AppState.hm.X + AppState.hm.Width + 4 + 7;
                        rectangle.Y = AppState.hm.Y + AppState.hm.Height;
                        rectangle.Height = AppState.hm.Height;
                        if (rightLevel / 30000.0 > 1.0)
                        {
                            rectangle.Height = 1 * AppState.hm.Height;
                        }
                        else
                        {
                            rectangle.Height = Convert.ToInt32(rightLevel / 30000.0 * AppState.hm.Height);
                        }
                        rectangle.Y -= rectangle.Height;
                        rectangle.Width = 6;
                        if (rectangle.Width > 0 && (rectangle.X > 0 && (rectangle.X + rectangle.Width < AppState.ScreenWidth && (rectangle.Height > 0 && (rectangle.Y > 0 && rectangle.Y + rectangle.Height < AppState.ScreenHeight)))))
                        {
                            DisplayInfo.es.ai(rectangle, DisplayInfo.ax, DisplayInfo.ev);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets text, compositing, smoothing, interpolation and pixel-offset quality on the given
    /// Graphics. RenderBackdrop sets only the compositing, smoothing and interpolation modes on its
    /// own graphics.
    /// </summary>
    private void ApplyHighQualityRendering(Graphics graphics)
    {
        graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
        graphics.CompositingQuality = CompositingQuality.HighQuality;
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
    }
}
