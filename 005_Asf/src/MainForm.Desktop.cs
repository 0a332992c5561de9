using global::System;
using global::System.Collections;
using global::System.ComponentModel;
using global::System.Diagnostics;
using global::System.Drawing;
using global::System.IO;
using global::System.Text;
using global::System.Threading;
using global::System.Windows.Forms;
using global::Microsoft.Win32;
using global::Microsoft.Win32.SafeHandles;

public partial class MainForm : Form
{
        /// <summary>
        /// Builds up to four composite images under Logos in AppState.bnz plus InputState.c, each
        /// only when Log.cji returns false for its path. Each build walks the whole catalog with
        /// the shared AppState.ny as its loop counter and keeps the first four image paths it
        /// meets, so the catalog array, ny, nw and ja are copied beforehand and restored at the
        /// end. Nothing happens unless AppState.dy is set.
        /// </summary>
        private void GenerateStartPageThumbs()
        {
            if (global::AppState.dy)
            {
                // CountValue is one more than what bf.a returns for INTERNAL/StartPageThumbsCount
                // with default 0, and it is handed to bf.cie under the same keys; when it reaches
                // 31, bf.cie receives 31 and then 0, so the values passed cycle from 1 to 30 and
                // back to 0.
                int CountValue = global::AppState.bf.a("INTERNAL", "StartPageThumbsCount", 0) + 1;
                global::AppState.bf.cie("INTERNAL", "StartPageThumbsCount", CountValue);
                if (CountValue > 30)
                {
                    global::AppState.bf.cie("INTERNAL", "StartPageThumbsCount", 0);
                }
                // DoSave becomes true as soon as any of the four blocks runs; it only decides
                // whether ew(0) is called at the end, whether or not a composite was written.
                bool DoSave = false;
                // The backup array is sized TextHelper.bi plus one, the same last-index use of bi
                // found throughout this file, so Array.Copy takes every slot and the copy back at
                // the end undoes any change made to ItemCatalog.i during the scans.
                global::ItemCatalog.ListingItem[] LastHyperLink_2 = new global::ItemCatalog.ListingItem[global::TextHelper.bi(global::ItemCatalog.i) + 1];
                int LastINext_2 = global::AppState.ny;
                int LastINum_2 = global::AppState.nw;
                bool LastSafeMode_2 = global::AppState.ja;
                // ja is cleared for the duration of the scans, and its earlier value is put back
                // at the end.
                global::AppState.ja = false;
                Array.Copy(global::ItemCatalog.i, LastHyperLink_2, global::TextHelper.bi(global::ItemCatalog.i) + 1);
                if (!global::Log.cji(global::AppState.bnz + global::InputState.c + "Logos\\Thumbs_More.png"))
                {
                    // ew is called with a different argument before each block (4, 5, 3 and 1) and
                    // with 0 after them when any block ran; each block's scan follows right after
                    // its call.
                    this.ew(4);
                    DoSave = true;
                    // StartImages is filled from index 1 to 4 and slot 0 stays empty, matching the
                    // indices SaveThumbsComposite reads.
                    string[] StartImages = new string[5];
                    int StartImagesCount = 0;
                    string LastThum, NewThum;
                    LastThum = "";
                    // Only this block compares each result with the previous item's. LastThum
                    // holds the value left by the previous iteration, so consecutive items
                    // yielding the same path count once; for results a.png, a.png, b.png it
                    // collects a.png and b.png.
                    global::CacheReference.by = "";
                    int LastINum = global::AppState.nw;
                    // The upper bound is copied into LastINum before the loop, so a change to
                    // AppState.nw during the scan does not move it, and the shared ny itself steps
                    // through the items.
                    for (global::AppState.ny = 1; global::AppState.ny <= LastINum; global::AppState.ny = unchecked(global::AppState.ny + 1))
                    {
                        LastThum = global::CacheReference.by;
                        // by is cleared before every item, after its old value has been kept in
                        // LastThum, so a call that throws or finds nothing cannot leave the
                        // previous item's path to be counted again.
                        global::CacheReference.by = "";
                        try
                        {
                            global::ItemCatalog.ListingItem LastHyperLink = global::ItemCatalog.i[global::AppState.ny];
                            bool flagA, flagB, flagC, flagD, flagE;
                            flagA = false;
                            flagB = true;
                            flagC = true;
                            flagD = true;
                            flagE = false;
                            // FileHelper.b gets the item and the flag values set just above, and
                            // its result is read only from CacheReference.by afterwards. Any
                            // exception is ignored, so one failing item is simply skipped and the
                            // scan goes on.
                            global::FileHelper.b(LastHyperLink, ref flagA, ref flagB, ref flagC, ref flagD, ref flagE, true, false, global::AppState.si, false, false, false, false, false);
                        }
                        catch (Exception)
                        {
                        }
                        NewThum = global::CacheReference.by;
                        // A path is accepted when it is non-empty, differs from the previous
                        // item's, has a TextHelper.ag value above 3, and the four-character value
                        // TextHelper.ar takes from it after TextHelper.ah matches .png or .jpg.
                        // OptionStore.a returning 0 is treated as a match everywhere in this file.
                        if (global::OptionStore.a(NewThum, "", false) != 0 && global::OptionStore.a(LastThum, NewThum, false) != 0 && global::TextHelper.ag(NewThum) > 3)
                        {
                            if (global::OptionStore.a(global::TextHelper.ar(global::TextHelper.ah(NewThum), 4), ".png", false) == 0 || global::OptionStore.a(global::TextHelper.ar(global::TextHelper.ah(NewThum), 4), ".jpg", false) == 0)
                            {
                                StartImagesCount++;
                                StartImages[StartImagesCount] = NewThum;
                                // The scan stops at the fourth accepted path; fewer than four
                                // after the last item means no file is written for this block.
                                if (StartImagesCount == 4)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (StartImagesCount == 4)
                    {
                        this.SaveThumbsComposite(global::AppState.bnz + global::InputState.c + "Logos\\Thumbs_More.png", StartImages);
                    }
                }
                // Same scan as above but without the previous-item comparison, so consecutive
                // items with the same path can fill several of the four slots.
                if (!global::Log.cji(global::AppState.bnz + global::InputState.c + "Logos\\Thumbs_Control.png"))
                {
                    this.ew(5);
                    DoSave = true;
                    string[] StartImages = new string[5];
                    int StartImagesCount = 0;
                    int LastINum = global::AppState.nw;
                    for (global::AppState.ny = 1; global::AppState.ny <= LastINum; global::AppState.ny = unchecked(global::AppState.ny + 1))
                    {
                        // Clearing by before each item keeps a failed call from reusing the path
                        // of the item before it.
                        global::CacheReference.by = "";
                        try
                        {
                            global::ItemCatalog.ListingItem LastHyperLink = global::ItemCatalog.i[global::AppState.ny];
                            bool flagA, flagB, flagC, flagD, flagE;
                            flagA = false;
                            flagB = true;
                            flagC = true;
                            flagD = true;
                            flagE = false;
                            global::FileHelper.b(LastHyperLink, ref flagA, ref flagB, ref flagC, ref flagD, ref flagE, true, false, global::AppState.si, false, false, false, false, false);
                        }
                        catch (Exception)
                        {
                        }
                        if (global::OptionStore.a(global::CacheReference.by, "", false) != 0 && global::TextHelper.ag(global::CacheReference.by) > 3)
                        {
                            if (global::OptionStore.a(global::TextHelper.ar(global::TextHelper.ah(global::CacheReference.by), 4), ".png", false) == 0 || global::OptionStore.a(global::TextHelper.ar(global::TextHelper.ah(global::CacheReference.by), 4), ".jpg", false) == 0)
                            {
                                StartImagesCount++;
                                StartImages[StartImagesCount] = global::CacheReference.by;
                                if (StartImagesCount == 4)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (StartImagesCount == 4)
                    {
                        this.SaveThumbsComposite(global::AppState.bnz + global::InputState.c + "Logos\\Thumbs_Control.png", StartImages);
                    }
                }
                // Same scan again for the third image, with 3 passed to ew.
                if (!global::Log.cji(global::AppState.bnz + global::InputState.c + "Logos\\Thumbs_MultiMedia.png"))
                {
                    this.ew(3);
                    DoSave = true;
                    string[] StartImages = new string[5];
                    int StartImagesCount = 0;
                    int LastINum = global::AppState.nw;
                    for (global::AppState.ny = 1; global::AppState.ny <= LastINum; global::AppState.ny = unchecked(global::AppState.ny + 1))
                    {
                        global::CacheReference.by = "";
                        try
                        {
                            global::ItemCatalog.ListingItem LastHyperLink = global::ItemCatalog.i[global::AppState.ny];
                            bool flagA, flagB, flagC, flagD, flagE;
                            flagA = false;
                            flagB = true;
                            flagC = true;
                            flagD = true;
                            flagE = false;
                            global::FileHelper.b(LastHyperLink, ref flagA, ref flagB, ref flagC, ref flagD, ref flagE, true, false, global::AppState.si, false, false, false, false, false);
                        }
                        catch (Exception)
                        {
                        }
                        if (global::OptionStore.a(global::CacheReference.by, "", false) != 0 && global::TextHelper.ag(global::CacheReference.by) > 3)
                        {
                            if (global::OptionStore.a(global::TextHelper.ar(global::TextHelper.ah(global::CacheReference.by), 4), ".png", false) == 0 || global::OptionStore.a(global::TextHelper.ar(global::TextHelper.ah(global::CacheReference.by), 4), ".jpg", false) == 0)
                            {
                                StartImagesCount++;
                                StartImages[StartImagesCount] = global::CacheReference.by;
                                if (StartImagesCount == 4)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (StartImagesCount == 4)
                    {
                        this.SaveThumbsComposite(global::AppState.bnz + global::InputState.c + "Logos\\Thumbs_MultiMedia.png", StartImages);
                    }
                }
                // The fourth image is built only when Log.cji returns false for its path and
                // AppState.ja is false at this point; the non-short-circuit & evaluates both
                // sides.
                if (!global::Log.cji(global::AppState.bnz + global::InputState.c + "Logos\\Thumbs_Mame.png") & !global::AppState.ja)
                {
                    DoSave = true;
                    this.ew(1);
                    string[] StartImages = new string[5];
                    int StartImagesCount = 0;
                    int LastINum = global::AppState.nw;
                    for (global::AppState.ny = 1; global::AppState.ny <= LastINum; global::AppState.ny = unchecked(global::AppState.ny + 1))
                    {
                        global::CacheReference.by = "";
                        try
                        {
                            global::ItemCatalog.ListingItem LastHyperLink = global::ItemCatalog.i[global::AppState.ny];
                            bool flagA, flagB, flagC, flagD, flagE;
                            flagA = false;
                            flagB = true;
                            flagC = true;
                            flagD = true;
                            flagE = false;
                            global::FileHelper.b(LastHyperLink, ref flagA, ref flagB, ref flagC, ref flagD, ref flagE, true, false, global::AppState.si, false, false, false, false, false);
                        }
                        catch (Exception)
                        {
                        }
                        if (global::OptionStore.a(global::CacheReference.by, "", false) != 0 && global::TextHelper.ag(global::CacheReference.by) > 3)
                        {
                            if (global::OptionStore.a(global::TextHelper.ar(global::TextHelper.ah(global::CacheReference.by), 4), ".png", false) == 0 || global::OptionStore.a(global::TextHelper.ar(global::TextHelper.ah(global::CacheReference.by), 4), ".jpg", false) == 0)
                            {
                                StartImagesCount++;
                                StartImages[StartImagesCount] = global::CacheReference.by;
                                if (StartImagesCount == 4)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (StartImagesCount == 4)
                    {
                        this.SaveThumbsComposite(global::AppState.bnz + global::InputState.c + "Logos\\Thumbs_Mame.png", StartImages);
                    }
                }
                // ew(0) runs once after all blocks, and only when at least one of them ran.
                if (DoSave)
                {
                    this.ew(0);
                }
                // Restores the catalog slots and the three state values saved at the start, so
                // callers see the same ny, nw and ja as before the call.
                Array.Copy(LastHyperLink_2, global::ItemCatalog.i, global::TextHelper.bi(LastHyperLink_2) + 1);
                global::AppState.ny = LastINext_2;
                global::AppState.nw = LastINum_2;
                global::AppState.ja = LastSafeMode_2;
            }
        }

        /// <summary>
        /// Composes imagePaths[1] to [4] into a two-row grid, with A and B on top and C and D
        /// below, each scaled to one shared height while keeping its own aspect ratio and with a
        /// side margin of a fifth of the top row's width. The result is saved to targetPath, first
        /// shrunk to 400 pixels wide when it is large. Index 0 is never read, so callers pass
        /// five-slot arrays filled from 1.
        /// </summary>
        private void SaveThumbsComposite(string targetPath, string[] imagePaths)
        {
            Image ImageA = null;
            Image ImageB = null;
            Image ImageC = null;
            Image ImageD = null;
            try
            {
                ImageA = Image.FromFile(imagePaths[1]);
                ImageB = Image.FromFile(imagePaths[2]);
                ImageC = Image.FromFile(imagePaths[3]);
                ImageD = Image.FromFile(imagePaths[4]);
            }
            catch (Exception)
            {
                // If any of the four loads throws, the images already loaded are disposed and
                // nothing is written; the ?. skips slots that were never assigned.
                ImageA?.Dispose();
                ImageB?.Dispose();
                ImageC?.Dispose();
                ImageD?.Dispose();
                return;
            }
            // CommonHeight is the tallest of the four heights, so shorter images are scaled up to
            // it rather than taller ones down.
            int CommonHeight = 0;
            if (ImageA.Height > CommonHeight)
            {
                CommonHeight = ImageA.Height;
            }
            if (ImageB.Height > CommonHeight)
            {
                CommonHeight = ImageB.Height;
            }
            if (ImageC.Height > CommonHeight)
            {
                CommonHeight = ImageC.Height;
            }
            if (ImageD.Height > CommonHeight)
            {
                CommonHeight = ImageD.Height;
            }
            // All four heights being zero leaves nothing to scale against, so the method returns
            // before any division by a height.
            if (CommonHeight == 0)
            {
                return;
            }
            // Raises CommonHeight to the next even number. The test compares the exact half with
            // its integer conversion, which only match for even heights; for 151 the half is 75.5
            // and converts to 76, so it steps to 152, whose half of 76 matches.
            while (CommonHeight / 2d != Convert.ToInt32(CommonHeight / 2d))
            {
                CommonHeight += 1;
            }
            // ThumWidth is the top row's width: A and B each scaled to CommonHeight by width ×
            // CommonHeight / height, summed, plus 1. Example: A at 200×100 and B at 300×150 with
            // CommonHeight 150 give 300 + 300 + 1 = 601.
            int ThumWidth = Convert.ToInt32((double)(ImageA.Width * CommonHeight) / (double)ImageA.Height + (double)(ImageB.Width * CommonHeight) / (double)ImageB.Height) + 1;
            // The margin is a fifth of ThumWidth and is added on both sides; for 601 it is 120, so
            // the canvas is 841 wide.
            int ThumWidthOffset = Convert.ToInt32(ThumWidth / 5d);
            // Canvas height is 2.3 × CommonHeight + 1, so for 150 it is 346, leaving spare room
            // below two rows of 150 and their 1-pixel gap.
            Bitmap ThumImage = new Bitmap(ThumWidth + ThumWidthOffset * 2, Convert.ToInt32(CommonHeight * 2.3) + 1);
            Graphics ThumGraphics = Graphics.FromImage(ThumImage);
            // Each row starts at the left margin, and each next image begins one pixel after the
            // previous one's scaled width.
            int CurrentWidth = ThumWidthOffset;
            ThumGraphics.DrawImage(ImageA, CurrentWidth, 0, Convert.ToInt32((double)(ImageA.Width * CommonHeight) / (double)ImageA.Height), CommonHeight);
            CurrentWidth += Convert.ToInt32((double)(ImageA.Width * CommonHeight) / (double)ImageA.Height) + 1;
            ThumGraphics.DrawImage(ImageB, CurrentWidth, 0, Convert.ToInt32((double)(ImageB.Width * CommonHeight) / (double)ImageB.Height), CommonHeight);
            // The bottom row restarts at the margin one pixel below the top row, with C and D
            // scaled by their own ratios, so its width can differ from ThumWidth.
            CurrentWidth = ThumWidthOffset;
            ThumGraphics.DrawImage(ImageC, CurrentWidth, CommonHeight + 1, Convert.ToInt32((double)(ImageC.Width * CommonHeight) / (double)ImageC.Height), CommonHeight);
            CurrentWidth += Convert.ToInt32((double)(ImageC.Width * CommonHeight) / (double)ImageC.Height) + 1;
            ThumGraphics.DrawImage(ImageD, CurrentWidth, CommonHeight + 1, Convert.ToInt32((double)(ImageD.Width * CommonHeight) / (double)ImageD.Height), CommonHeight);
            CurrentWidth = 0;
            // Shrinks when the top row is wider than 600 or the two rows together are taller than
            // 400; the non-short-circuit | evaluates both tests. The 601-wide example qualifies
            // and gets a 400 × 200 bitmap, since 400 / 601 × 300 is about 199.7.
            if (ThumWidth > 600 | CommonHeight * 2 > 400)
            {
                Bitmap ThumImageSmall = new Bitmap(400, Convert.ToInt32(400d / ThumWidth * (CommonHeight * 2)));
                Graphics ThumGraphicsSmall = Graphics.FromImage(ThumImageSmall);
                // The whole canvas, margins and spare height included, is drawn over the small
                // bitmap's full area.
                ThumGraphicsSmall.DrawImage(ThumImage, 0, 0, 400, Convert.ToInt32(400d / ThumWidth * (CommonHeight * 2)));
                try
                {
                    // A failed save is ignored, and the method still goes on to release its
                    // objects below.
                    ThumImageSmall.Save(targetPath);
                }
                catch (Exception)
                {
                }
                global::bq.a(ref ThumImageSmall);
                global::bq.a(ref ThumGraphicsSmall);
            }
            else
            {
                try
                {
                    ThumImage.Save(targetPath);
                }
                catch (Exception)
                {
                }
            }
            // Every bitmap, graphics object and source image is passed by reference to bq.a once
            // drawing and saving are done.
            global::bq.a(ref ThumImage);
            global::bq.a(ref ThumGraphics);
            global::bq.a(ref ImageA);
            global::bq.a(ref ImageB);
            global::bq.a(ref ImageC);
            global::bq.a(ref ImageD);
        }

        /// <summary>
        /// Reads Focused inside a try so that a failure while reading it yields false instead of an
        /// exception.
        /// </summary>
        public bool IsFormFocused()
        {
            bool isFocused = default;
            try
            {
                isFocused = this.Focused;
            }
            catch (Exception)
            {
                isFocused = false;
            }
            return isFocused;
        }

        /// <summary>
        /// Starts the helper with no extra arguments and without waiting.
        /// </summary>
        private void StartHideOs()
        {
            this.StartHideOsProcess(false, "");
        }

        /// <summary>
        /// Starts the helper with no extra arguments and then waits through WaitForHideOsWindow.
        /// </summary>
        private void StartHideOsAndWait()
        {
            this.StartHideOsProcess(true, "");
        }

        private void StartHideOsProcess(bool waitForWindow, string extraArguments = "")
        {
            if (!global::@as.b & !global::PathNormalizer.g() & !global::PathNormalizer.bnn & !global::aw.e)
            {
                // Non-empty extra arguments get one leading space so they follow the quoted
                // executable path; empty ones add nothing.
                if (global::OptionStore.a(extraArguments, "", false) != 0)
                {
                    extraArguments = " " + extraArguments;
                }
                if (!global::AppState.im)
                {
                    try
                    {
                        // With DisplayConfig.f false the plain command line is used with 4 as the
                        // second argument. With it true, the command gets the extra word second
                        // and the value 1, and runs only when TextHelper.bi of Screen.AllScreens
                        // is 0, which by the last-index use of bi means exactly one screen;
                        // otherwise nothing starts.
                        if (!global::DisplayConfig.f)
                        {
                            global::@as.a = global::PathNormalizer.a("\"" + global::AppState.bnz + "\\hideos.exe\"" + extraArguments, (short)4, false);
                            global::@as.b = true;
                            if (waitForWindow)
                            {
                                this.WaitForHideOsWindow();
                            }
                        }
                        else if (global::TextHelper.bi(Screen.AllScreens) == 0)
                        {
                            global::@as.a = global::PathNormalizer.a("\"" + global::AppState.bnz + "\\hideos.exe\"  second" + extraArguments, (short)1, false);
                            global::@as.b = true;
                            if (waitForWindow)
                            {
                                this.WaitForHideOsWindow();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private bool WaitForHideOsWindow()
        {
            int ForegroundProcessId = default;
            bool result;
            if (global::@as.a == 0)
            {
                result = false;
            }
            else if (global::PathNormalizer.g())
            {
                result = true;
            }
            else if (!global::@as.b)
            {
                result = false;
            }
            else
            {
                // The loop ends on the first match, after more than 3000 ms by
                // Environment.TickCount, or after 701 tries if rb returns quickly, whichever comes
                // first.
                int StartTickCount = Environment.TickCount;
                int Attempts = 0;
                do
                {
                    global::NativeMethods.an(global::NativeMethods.ar(), ref ForegroundProcessId);
                    if (global::@as.a == ForegroundProcessId)
                    {
                        return true;
                    }
                    if (Environment.TickCount - StartTickCount > 3000)
                    {
                        break;
                    }
                    rb(5);
                    Attempts++;
                }
                while (Attempts <= 700);
                result = false;
            }
            return result;
        }

        private void StopHideOsProcess()
        {
            if (global::@as.b)
            {
                global::@as.b = false;
                try
                {
                    // GetProcessById throws when no process with that id is running; the outer
                    // catch absorbs it and goes straight to resetting the id.
                    azt = Process.GetProcessById(global::@as.a);
                    try
                    {
                        // A failure to close the main window is ignored so that Kill is still
                        // attempted.
                        azt.CloseMainWindow();
                        rb(160);
                    }
                    catch (Exception)
                    {
                    }
                    azt.Kill();
                    rb(130);
                }
                catch (Exception)
                {
                }
                global::@as.a = 0;
            }
        }

        /// <summary>
        /// Looks up a window of class Progman through NativeMethods.ai, with zero parent, zero
        /// child-after and no window name, and passes its handle to NativeMethods.av with command
        /// value 5. Exceptions are ignored, and a zero handle is passed on as returned.
        /// </summary>
        public void HideDesktopIcons()
        {
            try
            {
                nint ParentHandle = default;
                string ClassName = "Progman";
                nint ChildAfter = ParentHandle;
                string WindowName = null;
                nint DesktopHandle = global::NativeMethods.ai(ParentHandle, ChildAfter, ref ClassName, ref WindowName);
                int ShowCommand = 5;
                global::NativeMethods.av(DesktopHandle, (uint)ShowCommand);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same lookup as HideDesktopIcons, passing command value 0 instead of 5.
        /// </summary>
        public void ShowDesktopIcons()
        {
            try
            {
                nint ParentHandle = default;
                string ClassName = "Progman";
                nint ChildAfter = ParentHandle;
                string WindowName = null;
                nint DesktopHandle = global::NativeMethods.ai(ParentHandle, ChildAfter, ref ClassName, ref WindowName);
                int ShowCommand = 0;
                global::NativeMethods.av(DesktopHandle, (uint)ShowCommand);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Must run before RestoreWallpaper, which works only from the fz, gb and ga values this
        /// method leaves in AppState.
        /// </summary>
        private void ApplyBlackWallpaper()
        {
            // Saves the current wallpaper settings before replacing them. Values kept under
            // Software\RalveRix from an earlier run take priority, so a session that ended without
            // restoring does not record black.bmp as the user's own wallpaper.
            global::AppState.gb = global::fl.a(global::AppState.gc.a(global::RegistryRoots.xj.a, @"Control Panel\desktop\", "TileWallPaper", ""));
            global::AppState.fz = global::fl.a(global::AppState.gc.a(global::RegistryRoots.xj.a, @"Control Panel\desktop\", "WallPaper", ""));
            // ga keeps what dh.a() returned before this method passes false to dh.a at its end, so
            // RestoreWallpaper can hand true back.
            global::AppState.ga = global::dh.a();
            if (global::OptionStore.a(global::AppState.gc.a(global::RegistryRoots.xj.a, @"Software\RalveRix", "TileWallPaper", "").ToString(), "", false) != 0)
            {
                global::AppState.gb = global::AppState.gc.a(global::RegistryRoots.xj.a, @"Software\RalveRix", "TileWallPaper", "").ToString();
            }
            if (global::OptionStore.a(global::AppState.gc.a(global::RegistryRoots.xj.a, @"Software\RalveRix", "WallPaper", "").ToString(), "", false) != 0)
            {
                global::AppState.fz = global::AppState.gc.a(global::RegistryRoots.xj.a, @"Software\RalveRix", "WallPaper", "").ToString();
            }
            // A non-empty MinAnimate value under the backup key forces ga to true, for the same
            // reason the wallpaper values there take priority.
            if (global::OptionStore.a(global::AppState.gc.a(global::RegistryRoots.xj.a, @"Software\RalveRix", "MinAnimate", "").ToString(), "", false) != 0)
            {
                global::AppState.ga = true;
            }
            // The chosen values are passed to gc.a under the backup key. MinAnimate gets ga's text
            // when it is true and an empty string otherwise, so an earlier true entry does not
            // outlive a session where ga is false.
            global::AppState.gc.a(global::RegistryRoots.xj.a, @"Software\RalveRix", "Wallpaper", global::AppState.fz, true);
            global::AppState.gc.a(global::RegistryRoots.xj.a, @"Software\RalveRix", "TileWallpaper", global::AppState.gb, true);
            if (global::AppState.ga)
            {
                global::AppState.gc.a(global::RegistryRoots.xj.a, @"Software\RalveRix", "MinAnimate", global::AppState.ga.ToString(), true);
            }
            else
            {
                global::AppState.gc.a(global::RegistryRoots.xj.a, @"Software\RalveRix", "MinAnimate", "", true);
            }
            // With the originals kept, the desktop Wallpaper value is set to MEDIA\black.bmp under
            // AppState.bnz and TileWallpaper to 1, then NativeMethods.ag is called with 20, 0, the
            // same path and 3.
            global::AppState.gc.a(global::RegistryRoots.xj.a, @"Control Panel\desktop\", "Wallpaper", global::AppState.bnz + @"\MEDIA\black.bmp", false);
            global::AppState.gc.a(global::RegistryRoots.xj.a, @"Control Panel\desktop\", "TileWallpaper", "1", false);
            long action = 20L;
            int parameter = 0;
            string wallpaperPath = global::AppState.bnz + @"\MEDIA\black.bmp";
            global::NativeMethods.ag(action, parameter, ref wallpaperPath, 3);
            // dh.a(false) is passed only when dh.a() currently returns true.
            if (global::dh.a())
            {
                global::dh.a(false);
            }
        }

        /// <summary>
        /// Puts back what ApplyBlackWallpaper kept. Each value is written only when it is
        /// non-empty, so with nothing kept the black wallpaper setting stays. TileWallpaper is
        /// restored independently of Wallpaper, and dh.a receives ga only when ga is true,
        /// mirroring the dh.a(false) call in ApplyBlackWallpaper.
        /// </summary>
        private void RestoreWallpaper()
        {
            if (global::OptionStore.a(global::AppState.fz, "", false) != 0)
            {
                global::AppState.gc.a(global::RegistryRoots.xj.a, @"Control Panel\desktop\", "Wallpaper", global::AppState.fz, false);
            }

            if (global::OptionStore.a(global::AppState.gb, "", false) != 0)
            {
                global::AppState.gc.a(global::RegistryRoots.xj.a, @"Control Panel\desktop\", "TileWallpaper", global::AppState.gb, false);
            }
            if (global::OptionStore.a(global::AppState.fz, "", false) != 0)
            {
                // Repeats the native call ApplyBlackWallpaper made, with fz passed by reference in
                // place of the black.bmp path.
                global::NativeMethods.ag(20L, 0, ref global::AppState.fz, 3);
            }
            if (global::AppState.ga)
            {
                global::dh.a(global::AppState.ga);
            }
        }

        /// <summary>
        /// Hides the cursor when InputKeys.bw is 1, unless MouseYPos lies in a band at the top
        /// while AppState.iz is 3, or AppState.si is 30 with InputKeys.am set. Cursor.Hide and
        /// Cursor.Show adjust a display count, so bw is kept in step with ShowCursor and each call
        /// is made only on a change of bw.
        /// </summary>
        private void UpdateCursorVisibility()
        {
            if (global::InputKeys.bw == 1)
            {
                // MouseYPos starts from lg(). With fp set it becomes lf(), measured from ez when
                // ft is false, and with rk set it moves up by half of rj, rounded. With im set all
                // of that is discarded and lg() is taken relative to the form's Top and ih.
                int MouseYPos = lg();
                if (global::AppState.fp)
                {
                    if (!global::AppState.ft)
                    {
                        MouseYPos = global::AppState.ez - lf();
                    }
                    else
                    {
                        MouseYPos = lf();
                    }
                }
                if (global::AppState.rk)
                {
                    MouseYPos -= Convert.ToInt32(global::AppState.rj / 2d);
                }
                if (global::AppState.im)
                {
                    MouseYPos = lg();
                    MouseYPos = MouseYPos - Top - global::AppState.ih;
                }
                // The cursor stays when ia is positive, InputState.h is false, iz is 3 and
                // MouseYPos is from 0 up to but not including ia + 18 × hm. Example: ia 40 and hm
                // 1.5 keep it for positions 0 to 66.
                if (global::AppState.ia > 0 & !global::InputState.h && global::AppState.iz == 3 && MouseYPos < global::AppState.ia + (18d * global::AppState.hm) && MouseYPos >= 0)
                {
                    // Do Nothing
                }
                else if (!(global::AppState.si == 30 & global::InputKeys.am))
                {
                    // bw drops to 0 even when PathNormalizer.g() skips Cursor.Hide, and ShowCursor
                    // skips Cursor.Show under the same test, so the two calls stay paired.
                    if (!global::PathNormalizer.g())
                    {
                        Cursor.Hide();
                    }
                    global::InputKeys.bw = 0;
                }
            }
        }

        /// <summary>
        /// Shows the cursor and sets bw to 1 when bw is 0. With InputKeys.ax set, bw is forced to 0
        /// without showing, which also keeps UpdateCursorVisibility from acting until a later call
        /// finds ax clear.
        /// </summary>
        private void ShowCursor()
        {
            if (global::InputKeys.ax)
            {
                global::InputKeys.bw = 0;
            }
            else if (global::InputKeys.bw == 0)
            {
                if (!global::PathNormalizer.g())
                {
                    Cursor.Show();
                }
                global::InputKeys.bw = 1;
            }
        }

        public void SetStartButtonVisible(bool visible)
        {
            try
            {
                if (global::@as.c)
                {
                    if (Environment.OSVersion.Version.Major >= 6 & global::System.IntPtr.Zero == global::AppState.ca)
                    {
                        global::AppState.ca = global::NativeMethods.bw("Button", null);
                    }
                    // On show, command value 5 goes to NativeMethods.cd followed by
                    // NativeMethods.aj; on hide the value is 0. Both native calls are skipped when
                    // no handle was found, but cr and azu are still updated.
                    if (visible)
                    {
                        if (azu)
                        {
                            global::cr.ckx();
                            if (!(global::System.IntPtr.Zero == global::AppState.ca))
                            {
                                if (!(global::AppState.ca == default(nint)))
                                {
                                    global::NativeMethods.cd(global::AppState.ca, 5);
                                    global::NativeMethods.aj(global::AppState.ca);
                                }
                            }
                            azu = false;
                        }
                    }
                    else if (!azu)
                    {
                        global::cr.cky();
                        if (!(global::System.IntPtr.Zero == global::AppState.ca))
                        {
                            if (!(global::AppState.ca == default(nint)))
                            {
                                global::NativeMethods.cd(global::AppState.ca, 0);
                                global::NativeMethods.aj(global::AppState.ca);
                            }
                        }
                        azu = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Decides whether high-score lookup can work and, on success, fills at.a with a sorted
        /// list of base names from the hiscoredb XML files; an already filled list answers true at
        /// once. azv marks that the framework Release value was read and azw that it passed, so a
        /// failed framework check returns false on every later call, while a failure at the option,
        /// folder or file step leaves azw true and is checked again next time.
        /// </summary>
        private bool CheckHiScoreAvailable()
        {
            bool result;
            if (global::at.a is not null)
            {
                result = true;
            }
            else if (azv & !azw)
            {
                result = false;
            }
            else
            {
                string[] files;
                if (!azv)
                {
                    azv = true;
                    // Release is read from the NDP\v4\Full key and, when that gives 0, from the
                    // same key under Wow6432Node.
                    int ReleaseValue = global::AppState.gc.a(global::RegistryRoots.xj.b, @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Release", 0);
                    if (ReleaseValue == 0)
                    {
                        ReleaseValue = global::AppState.gc.a(global::RegistryRoots.xj.b, @"SOFTWARE\Wow6432Node\Microsoft\NET Framework Setup\NDP\v4\Full", "Release", 0);
                    }
                    // 378389 = .NET 4.5
                    if (ReleaseValue >= 378389)
                    {
                        azw = true;
                    }
                }
                if (!azw)
                {
                    result = false;
                }
                else if (!global::PathNormalizer.ciw(global::AppState.bf.cig("EnableHiScore", "True")))
                {
                    result = false;
                }
                else
                {
                    string ApplicationHiPath = global::AppState.bnz + @"\DATA\hiscoredb";
                    if (!global::FileHelper.s(ref ApplicationHiPath))
                    {
                        result = false;
                    }
                    else
                    {
                        files = global::Log.a(global::AppState.bnz + @"\DATA\hiscoredb", "*.xml");
                        // An empty file list, last index below 0, leaves at.a null, so the folder
                        // is listed again on the next call.
                        if (global::TextHelper.bi(files) < 0)
                        {
                            result = false;
                        }
                        else
                        {
                            // Each entry is the file name without extension passed through
                            // TextHelper.ah, plus a trailing space. The list is sorted with the
                            // default comparer so GetHiScoreText can find names with
                            // Array.BinarySearch, which uses the same comparer and the same
                            // trailing space.
                            global::at.a = new string[global::TextHelper.bi(files) + 1];
                            int LastIndex = global::TextHelper.bi(files);
                            for (int i = 0, loopTo = LastIndex; i <= loopTo; i++)
                                global::at.a[i] = global::TextHelper.ah(Path.GetFileNameWithoutExtension(files[i])) + " ";
                            Array.Sort(global::at.a);
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the high-score text for a name, or empty when the name is blank, the list from
        /// CheckHiScoreAvailable is missing or short, the name is not listed, its .hi file under
        /// ax.o\hi is absent, or the converter yields no table. With doCache, a cached FullString
        /// is returned without running the converter, and a .hi stamp equal to the stored
        /// LastWriteTime returns empty, since that stamp is stored only after a run with no table.
        /// saveData reports whether at.b.b was called with new values.
        /// </summary>
        private string GetHiScoreText(string process, bool doCache, ref bool saveData)
        {
            saveData = false;
            string hiData;
            // Names that are empty once spaces and TextHelper.bqk are removed give an empty result
            // straight away.
            if (global::OptionStore.a(global::TextHelper.aq(global::TextHelper.aq(process, " ", ""), global::TextHelper.bqk, ""), "", false) == 0)
            {
                hiData = "";
            }
            else
            {
                // The list is built here on first need unless PathNormalizer.g() is true, in which
                // case a missing list just yields empty.
                if ((global::at.a is null) & !global::PathNormalizer.g())
                {
                    this.CheckHiScoreAvailable();
                }
                if ((global::at.a is null))
                {
                    hiData = "";
                }
                else if (global::TextHelper.bi(global::at.a) < 3)
                {
                    hiData = "";
                }
                else
                {
                    // The name is passed through TextHelper.ah and TextHelper.ax before the
                    // search; the trailing space matches how CheckHiScoreAvailable stored entries,
                    // and a negative BinarySearch result means no match.
                    process = global::TextHelper.ax(global::TextHelper.ah(process));
                    if (Array.BinarySearch(global::at.a, process + " ") < 0)
                    {
                        hiData = "";
                    }
                    else
                    {
                        try
                        {
                            if (!global::Log.cji(global::ax.o + @"\hi\" + process + ".hi"))
                            {
                                return "";
                            }
                        }
                        catch (Exception)
                        {
                            return "";
                        }
                        // The ini file for cached results is opened once and kept in at.b for
                        // later calls.
                        if ((global::at.b is null))
                        {
                            global::at.b = new global::IniFile(global::AppState.bnz + @"\DATA\MAMEHiScores.ini");
                        }
                        // HiLastWrite starts from TextHelper.bp() and is replaced by bs(...).cjd()
                        // for the .hi path when that succeeds. Its parts are then joined as plain
                        // numbers with no separators or padding to form HiWriteData; any failure
                        // leaves it empty, which turns off the stamp shortcut below.
                        DateTime HiLastWrite = global::TextHelper.bp();
                        try
                        {
                            var ExtendedFile = new global::bs(global::ax.o + @"\hi\" + process + ".hi");
                            HiLastWrite = ExtendedFile.cjd();
                        }
                        catch (Exception)
                        {
                        }

                        string HiWriteData = "";
                        try
                        {
                            HiWriteData = HiLastWrite.Year.ToString() + HiLastWrite.Month.ToString() + HiLastWrite.Day.ToString() + HiLastWrite.Hour.ToString() + HiLastWrite.Minute.ToString() + HiLastWrite.Second.ToString();
                        }
                        catch (Exception)
                        {
                        }

                        if (doCache)
                        {
                            // The stored FullString was produced with AppState.a, so reading
                            // passes it through AppState.b, and the result is returned only when
                            // it is non-empty.
                            string CachedData = global::at.b.a(process, "FullString", "");
                            if (global::OptionStore.a(CachedData, "", false) != 0)
                            {
                                CachedData = global::AppState.b(CachedData);
                                if (global::OptionStore.a(CachedData, "", false) != 0)
                                {
                                    return CachedData;
                                }
                            }
                            if (global::OptionStore.a(HiWriteData, "", false) != 0 && global::OptionStore.a(HiWriteData, global::at.b.a(process, "LastWriteTime", ""), false) == 0)
                            {
                                return "";
                            }
                        }

                        Process newHi = new Process();
                        newHi.StartInfo.FileName = Path.Combine(global::AppState.bnz, "Hi2Txt.exe");
                        // azx caches the -hiscoredat option. The copy under plugins\hiscore is
                        // preferred, then one directly under ax.o, and a single space records that
                        // neither exists so the checks are not repeated; that space becomes an
                        // empty string before the arguments are built.
                        if (global::OptionStore.a(azx, "", false) == 0)
                        {
                            string PluginHiScore = global::ax.o + @"\plugins\hiscore\hiscore.dat";
                            if (global::FileHelper.aw(ref PluginHiScore))
                            {
                                azx = "-hiscoredat \"" + global::ax.o + @"\plugins\hiscore\hiscore.dat" + "\" ";
                            }
                            else
                            {
                                PluginHiScore = global::ax.o + @"\hiscore.dat";
                                if (global::FileHelper.aw(ref PluginHiScore))
                                {
                                    azx = "-hiscoredat \"" + global::ax.o + @"\hiscore.dat" + "\" ";
                                }
                                else
                                {
                                    azx = " ";
                                }
                            }
                        }
                        // Arguments are the optional -hiscoredat part, then -descr with the
                        // DATA\hiscoredb folder and -r with the quoted .hi path. Output is
                        // redirected as UTF-8 with no window and read to the end before the wait
                        // for exit.
                        string cmdLineDefinition = "-descr \"" + global::AppState.bnz + @"\DATA\hiscoredb" + "\" " + "-r \"" + global::ax.o + @"\hi\" + process + ".hi\"";
                        string tmpHiScorePath = azx;
                        if (global::OptionStore.a(tmpHiScorePath, " ", false) == 0)
                        {
                            tmpHiScorePath = "";
                        }
                        newHi.StartInfo.Arguments = tmpHiScorePath + cmdLineDefinition;
                        newHi.StartInfo.UseShellExecute = false;
                        newHi.StartInfo.RedirectStandardOutput = true;
                        newHi.StartInfo.StandardOutputEncoding = Encoding.UTF8;
                        newHi.StartInfo.CreateNoWindow = true;
                        try
                        {
                            newHi.Start();
                        }
                        catch (Exception)
                        {
                            // If the converter cannot be started, empty is returned without
                            // touching the cache or saveData.
                            return "";
                        }
                        string HiOutput = "";
                        bool HiStarted = false;
                        try
                        {
                            HiOutput = newHi.StandardOutput.ReadToEnd();
                            HiStarted = true;
                        }
                        catch (Exception)
                        {
                        }

                        // Output counts as a table only when TextHelper.ae finds both a | and the
                        // TextHelper.bqi separator in it.
                        if (global::TextHelper.ae(HiOutput, "|") > 0 & global::TextHelper.ae(HiOutput, global::TextHelper.bqi) > 0)
                        {
                            string[] lines = global::TextHelper.au(HiOutput, global::TextHelper.bqi);
                            int HiCount = -1;
                            string[] loopArray = lines;
                            int loopArrayCount = loopArray.Length;
                            // Only lines containing | count. The first becomes Fields and triggers
                            // storing FullString, the next three become HI_1 to HI_3, and a fifth
                            // such line ends the loop.
                            for (int i = 0; i < loopArrayCount; i++)
                            {
                                var HiLines = loopArray[i];
                                if (global::TextHelper.bi(global::TextHelper.au(HiLines, "|")) > 0)
                                {
                                    HiCount += 1;
                                    if (HiCount > 3)
                                    {
                                        break;
                                    }
                                    if (HiCount > 0)
                                    {
                                        // Runs of spaces shrink through three replacements: seven
                                        // spaces become three after the triple pass, then two,
                                        // then one.
                                        global::at.b.b(global::TextHelper.ah(process), "HI_" + HiCount, global::TextHelper.aq(global::TextHelper.aq(global::TextHelper.aq(HiLines, "   ", " "), "  ", " "), "  ", " "));
                                    }
                                    else
                                    {
                                        global::at.b.b(global::TextHelper.ah(process), "Fields", HiLines);
                                        // FullString is the whole trimmed output with repeated bqi
                                        // separators reduced, three to one and then two to one,
                                        // and spaces collapsed as for the HI lines, passed through
                                        // AppState.a before it is stored.
                                        global::at.b.b(global::TextHelper.ah(process), "FullString", global::AppState.a(global::TextHelper.aq(global::TextHelper.aq(global::TextHelper.aq(global::TextHelper.aq(global::TextHelper.aq(HiOutput.Trim(), global::TextHelper.bqi + global::TextHelper.bqi + global::TextHelper.bqi, global::TextHelper.bqi), global::TextHelper.bqi + global::TextHelper.bqi, global::TextHelper.bqi), "   ", " "), "  ", " "), "  ", " ")));
                                    }
                                }
                            }
                            saveData = true;

                            // The process is waited for and disposed only when its output was
                            // read; the raw output, not the collapsed form, is returned.
                            if (HiStarted & !newHi.HasExited)
                            {
                                newHi.WaitForExit();
                            }

                            if (HiStarted)
                            {
                                newHi.Dispose();
                            }

                            hiData = HiOutput;
                        }
                        else
                        {
                            // Storing HiWriteData under LastWriteTime is what lets a later doCache
                            // call skip the converter while the .hi file's stamp stays the same.
                            if (global::OptionStore.a(HiWriteData, "", false) != 0)
                            {
                                global::at.b.b(process, "LastWriteTime", HiWriteData);
                                saveData = true;
                            }

                            if (HiStarted & !newHi.HasExited)
                            {
                                newHi.WaitForExit();
                            }

                            if (HiStarted)
                            {
                                newHi.Dispose();
                            }

                            hiData = "";
                        }
                    }
                }
            }
            return hiData;
        }

        /// <summary>
        /// Turns a | separated table into a [column, row] array of cells, or null when the text
        /// lacks a | or the line separator. The column count comes from the first line, rows are
        /// the lines from the top up to the first one with no |, and each cell is taken by index
        /// from its row's split. Example: "Rank|Score" and "1|500" followed by an empty line give a
        /// 2 × 2 array with [1, 1] = "500".
        /// </summary>
        private string[,] ParseHiScoreTable(string text)
        {
            string[,] result;
            if (global::TextHelper.ae(text, "|") <= 0 || global::TextHelper.ae(text, global::TextHelper.bqi) <= 0)
            {
                result = null;
            }
            else
            {
                string[] lines = global::TextHelper.au(text, global::TextHelper.bqi);
                int DoSubCount = global::TextHelper.bi(global::TextHelper.au(lines[0], "|"));
                int DoCount = -1;
                int LoopTo = global::TextHelper.bi(lines);
                for (int loopC = 0; loopC <= LoopTo; loopC++)
                {
                    if (global::TextHelper.ae(lines[loopC], "|") <= 0)
                    {
                        break;
                    }
                    DoCount += 1;
                }

                string[,] doTemp = new string[DoSubCount + 1, DoCount + 1];
                int LoopTo1 = DoCount;
                for (int loopC = 0; loopC <= LoopTo1; loopC++)
                {
                    int LoopTo2 = DoSubCount;
                    for (int loopSubC = 0; loopSubC <= LoopTo2; loopSubC++)
                        doTemp[loopSubC, loopC] = global::TextHelper.au(lines[loopC], "|")[loopSubC];
                }
                result = doTemp;
            }
            return result;
        }

        /// <summary>
        /// Removes tags from text, adding a TextHelper.bqi break when a closed tag is found in
        /// breakTags, and dropping plain characters while the most recent tag is found in
        /// hiddenTags. If nothing but spaces is left, the original text is returned unchanged.
        /// </summary>
        private string StripMarkupTags(string text, string hiddenTags, string breakTags)
        {
            string result = "";
            string tagCache = "";
            string closingBracket = "";
            bool BracketsOpen = default;
            string decThen;
            int LastINext = global::TextHelper.ag(text);
            for (int i = 1; i <= LastINext; i++)
            {
                // Characters are taken one at a time at 1-based positions; inside a tag every
                // character, the closing one included, goes into tagCache.
                decThen = global::TextHelper.ao(text, i, 1);
                if (BracketsOpen)
                {
                    tagCache += decThen;
                    if (global::OptionStore.a(global::TextHelper.ai(decThen), global::TextHelper.ai(closingBracket), false) == 0)
                    {
                        BracketsOpen = false;
                        if (global::TextHelper.ae(global::TextHelper.ai(breakTags), global::TextHelper.ai(tagCache)) > 0)
                        {
                            result += global::TextHelper.bqi;
                        }
                    }
                }
                else if (global::TextHelper.ae(global::TextHelper.ai("<"), global::TextHelper.ai(decThen)) > 0)
                {
                    // The opener's position in "<" picks the closer from ">;"; with a single
                    // opener the position is always 1, so every tag ends at >.
                    int BracketsPos = global::TextHelper.ae(global::TextHelper.ai("<"), global::TextHelper.ai(decThen));
                    closingBracket = global::TextHelper.ao(">;", BracketsPos, 1);
                    BracketsOpen = true;
                    tagCache = decThen;
                }
                else if (global::TextHelper.ae(global::TextHelper.ai(hiddenTags), global::TextHelper.ai(tagCache)) == 0)
                {
                    result += decThen;
                }
            }
            if (global::OptionStore.a(global::TextHelper.aq(result, " ", ""), "", false) == 0)
            {
                result = text;
            }
            return result;
        }

        /// <summary>
        /// Passes the current baj to kr and then sets it, so any call after this one passes true.
        /// </summary>
        private void RefreshOnce()
        {
            this.kr(baj, false);
            baj = true;
        }

        /// <summary>
        /// Creates AppState.bw on first use, or rebuilds it with bw.d() and bw.a(...) when
        /// AppState.bx is set or bw.amb is true, then clears both markers. If AppState.kc or bw.p
        /// is a live thread it only calls bw.a(SceneRenderer.es). Otherwise, when PageTimer allows,
        /// it checks bw.amd for an entry with an empty i to choose between running bw.g() and
        /// setting bw.n, then calls bw.a(SceneRenderer.es).
        /// </summary>
        private void UpdateDisplayState()
        {
            bool DoRestart = false;
            bool DoRestore = false;
            if (global::AppState.bw is null)
            {
                // The form goes into a local first because the s constructor takes it by ref, and
                // this cannot be passed by ref inside a class.
                var LastBZ = this;
                global::AppState.bw = new global::s(ref LastBZ, global::AppState.ny, 1, 1, global::AppState.rc, global::DeviceContext.c, global::AppState.ry);
                global::AppState.bw.amb = true;
                DoRestore = true;
            }

            if (global::AppState.bx)
            {
                if (!DoRestore)
                {
                    global::AppState.bw.d();
                    var LastBZ = this;
                    global::AppState.bw.a(ref LastBZ, global::AppState.ny, 1, 1, global::AppState.rc, global::DeviceContext.c, global::AppState.ry);
                    global::AppState.bw.amb = true;
                }
            }
            else if (!DoRestore)
            {
                if (global::AppState.bw.amb)
                {
                    global::AppState.bw.d();
                    var LastBZ = this;
                    global::AppState.bw.a(ref LastBZ, global::AppState.ny, 1, 1, global::AppState.rc, global::DeviceContext.c, global::AppState.ry);
                }
            }
            // bx is consumed here, so one request causes one rebuild.
            global::AppState.bx = false;
            if (!(global::AppState.bw is null))
            {
                global::AppState.bw.amb = false;

                // While either worker thread is still alive, no new work starts and
                // bw.a(SceneRenderer.es) is the only call.
                if (!(global::AppState.kc is null))
                {
                    if (global::AppState.kc.IsAlive)
                    {
                        global::AppState.bw.a(global::SceneRenderer.es);
                        return;
                    }
                }
                if (!(global::AppState.bw.p is null))
                {
                    if (global::AppState.bw.p.IsAlive)
                    {
                        global::AppState.bw.a(global::SceneRenderer.es);
                        return;
                    }
                }
                // Work runs only when PageTimer.w is at least 1 and PageTimer.aa is not negative;
                // the non-short-circuit | evaluates both tests.
                if (!(global::PageTimer.w < 1d | global::PageTimer.aa < 0d))
                {
                    if ((global::AppState.kc is null) || !global::AppState.kc.IsAlive)
                    {
                        // A pending alz is re-checked against bw.amd, with the second index in the
                        // outer loop: it stays set only if a cell with an empty i is found before
                        // the first null cell, and a null bw.amd simply clears it.
                        if (global::AppState.bw.alz)
                        {
                            if ((global::AppState.bw.amd is null))
                            {
                                global::AppState.bw.alz = false;
                            }
                            else
                            {
                                global::AppState.bw.alz = false;
                                bool FoundOpenBracket = default;
                                int LoopTo = global::TextHelper.bj(global::AppState.bw.amd, 2);
                                for (int loopA = 0; loopA <= LoopTo; loopA++)
                                {
                                    int LoopTo1 = global::TextHelper.bi(global::AppState.bw.amd);
                                    for (int loopB = 0; loopB <= LoopTo1; loopB++)
                                    {
                                        if ((global::AppState.bw.amd[loopB, loopA] is null))
                                        {
                                            FoundOpenBracket = true;
                                            break;
                                        }
                                        else if (global::OptionStore.a(global::AppState.bw.amd[loopB, loopA].i, "", false) == 0)
                                        {
                                            global::AppState.bw.alz = true;
                                            FoundOpenBracket = true;
                                            break;
                                        }
                                    }
                                    if (FoundOpenBracket)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        if (global::AppState.bw.alz)
                        {
                            if (global::AppState.rw & DoRestart)
                            {
                                global::AppState.kc = new Thread(global::AppState.bw.g);
                                global::AppState.kc.Start();
                                if (!(global::AppState.kc is null))
                                {
                                    int T = 0;
                                    do
                                    {
                                        if (global::AppState.kc.IsAlive)
                                        {
                                            break;
                                        }
                                        rb(1);
                                        T++;
                                    }
                                    while (T <= 20);
                                }
                            }
                            else
                            {
                                // bw.g() runs on this thread, and any exception from it is
                                // ignored.
                                try
                                {
                                    global::AppState.bw.g();
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            // With nothing pending, bw.n is set instead of calling bw.g().
                            global::AppState.bw.n = true;
                        }

                        global::AppState.bw.a(global::SceneRenderer.es);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the 1-based position of the current item within a page of bw.cht() items when
        /// AppState.pf is 2, and 1 when bw is null or pf differs. The position is ny + 1 − mx with
        /// whole pages subtracted; ny 25, mx 1 and cht 10 give 25, then 15, then 5.
        /// </summary>
        private int GetRowOffset()
        {
            int result;
            if ((global::AppState.bw is null))
            {
                result = 1;
            }
            else if (global::AppState.pf != 2)
            {
                result = 1;
            }
            else
            {
                int Index = global::AppState.ny + 1 - global::AppState.mx;
                while (Index > global::AppState.bw.cht())
                    Index -= global::AppState.bw.cht();
                result = Index;
            }
            return result;
        }

        /// <summary>
        /// Counts the pages removed by the same reduction as GetRowOffset, starting at 1; the
        /// example there gives page 3, and a start value of cht or less stays on page 1.
        /// </summary>
        private int GetPageNumber()
        {
            int result;
            if ((global::AppState.bw is null))
            {
                result = 1;
            }
            else if (global::AppState.pf != 2)
            {
                result = 1;
            }
            else
            {
                int Page = 1;
                int Index = global::AppState.ny + 1 - global::AppState.mx;
                while (Index > global::AppState.bw.cht())
                {
                    Index -= global::AppState.bw.cht();
                    Page += 1;
                }
                result = Page;
            }
            return result;
        }

        /// <summary>
        /// For each index whose InputKeys.ak entry is true, passes that index as a short to
        /// bg.b.ckn, in ascending order.
        /// </summary>
        private void ApplyKeyStates()
        {
            {
                int loopTo = global::TextHelper.bi(global::InputKeys.ak);
                for (int loopC = 0; loopC <= loopTo; loopC++)
                {
                    if (global::InputKeys.ak[loopC])
                    {
                        global::bg.b.ckn(Convert.ToInt16(loopC));
                    }
                }
            }
        }

        /// <summary>
        /// True only when InputKeys.aj has entries and NativeMethods.ay returns a value with at
        /// least one of the top four bits set for each of them; the mask -268435456 is 0xF0000000.
        /// An empty list, or the first code without such a bit, gives false.
        /// </summary>
        private bool AreAllFlagsSet()
        {
            bool result;
            if (global::TextHelper.bi(global::InputKeys.aj) < 0)
            {
                result = false;
            }
            else
            {
                int[] LastArray = global::InputKeys.aj;
                int LastArrayCount = LastArray.Length;
                for (int i = 0; i < LastArrayCount; i++)
                {
                    if ((global::NativeMethods.ay(LastArray[i]) & -268435456) == 0)
                    {
                        return false;
                    }
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Calls NativeMethods.ax twice for every code from 0 to 255 in each of 16 rounds, repeated
        /// 3 times, 24576 checks in all, and calls cp after each sweep and after each set of
        /// rounds, 17 × 3 = 51 fixed calls. A non-zero ax result adds another cp call, and the two
        /// checks per code let one code add two, but Loops caps these extra calls at 15 for the
        /// whole method.
        /// </summary>
        private void PumpKeyboardState()
        {
            int KeyCode, Round;
            int Count = 0;
            int Loops = 0;
            do
            {
                Round = 0;
                do
                {
                    KeyCode = 0;
                    do
                    {
                        if (global::NativeMethods.ax(KeyCode) != 0 & Loops < 15)
                        {
                            cp();
                            Loops++;
                        }
                        if (global::NativeMethods.ax(KeyCode) != 0 & Loops < 15)
                        {
                            cp();
                            Loops++;
                        }
                        KeyCode++;
                    }
                    while (KeyCode <= 255);
                    cp();
                    Round++;
                }
                while (Round <= 15);
                cp();
                Count++;
            }
            while (Count <= 2);
        }
}
