/*
 * Displays page images named tmppdf-N.png from a folder, one frame per call to ViewEbook, and
 * separately rebuilds the game list from recent-play records in LoadGameList. ViewEbook keeps its
 * session in MainForm fields (ebookOpen, ebookPages, scrollPosition, firstLoadedPage,
 * pendingCommand and others), so the caller keeps calling it until closeViewer triggers the
 * teardown in its finally block. At most six pages are held in ebookPages; the window slides
 * forward or back by one file as the reader scrolls, and scrollPosition is adjusted so the view
 * does not jump. LoadGameList checks each recent row for availability, fills GameList.Items, then
 * filters and caps the result in a second pass.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// Each call runs one frame: setup when ebookOpen is false, a wait while the window sits
    /// minimised in the background, layout of the loaded pages from scrollPosition, drawing in the
    /// current view mode, then input handling that moves scrollPosition for the next call. The
    /// returns after a window slide end the frame early but keep the session; every other return
    /// sets closeViewer.
    /// </summary>
    private void ViewEbook(string folder)
    {
        // pageBottom starts at 0 on every call and accumulates the scaled heights of the loaded
        // pages, so after the layout loop it holds the total strip height. pageUpStep and
        // pageDownStep are filled by the draw loop of the same call and used by the input handlers
        // after it.
        float pageBottom = default;
        double scale = default;
        IEnumerator pageEnumerator = default;
        float pageUpStep = default, pageDownStep = default;
        folder = StringUtil.Replace(folder, "\\", Logger.PathSeparator);
        string extension;
        ImageFrame frame;
        // closeViewer decides whether the finally block tears the session down; a return without
        // it keeps all field state for the next call.
        bool closeViewer = false;
        try
        {
            // Setup runs once per session, because ebookOpen stays true until the finally block
            // clears it.
            if (!ebookOpen)
            {
                ebookOpen = true;
                try
                {
                    ReleaseResources(true, false);
                }
                catch (Exception)
                {
                }

                firstVisiblePage = 0;
                previousFirstPage = 0;
                lastVisiblePage = 0;
                // The view mode is kept in the config under Internal/eBookView and written back
                // when ENTER cycles it: 0 draws the scrolling strip, 1 a single fitted page, 2 a
                // two-page spread.
                ebookViewMode = AppState.ConfigStore.ReadInt("Internal", "eBookView", 0);
                pendingCommand = "";
                drawOffset = 0f;
                AppState.BackRequested = false;
                ebookPageCount = -1;
                scrollPosition = 0f;
                extension = ".png";
                pageIndex = 0;
                // Counts page files from index 0 up to 2000, tolerating gaps at indices 0 to 2 but
                // stopping at the first gap after that. Because ebookPageCount starts at -1 it
                // ends one below the number of files found: tmppdf-1 to tmppdf-10 with index 0
                // absent give 9.
                do
                {
                    if (Logger.FileExists(folder + "\\tmppdf-" + pageIndex.ToString() + extension))
                        ebookPageCount += 1;
                    else if (pageIndex > 2)
                        break;
                    pageIndex += 1;
                }

                while (pageIndex <= 2000);
                try
                {
                    // Frames left from an earlier session are released before the list is cleared;
                    // an error while releasing is ignored so setup continues.
                    if (ebookPages is object)
                    {
                        try
                        {
                            pageEnumerator = ebookPages.GetEnumerator();
                            while (pageEnumerator.MoveNext())
                            {
                                frame = (ImageFrame)pageEnumerator.Current;
                                DisplayInfo.Release(ref frame);
                            }
                        }
                        finally
                        {
                            if (pageEnumerator is IDisposable)
                                (pageEnumerator as IDisposable).Dispose();
                        }
                    }
                }
                catch (Exception)
                {
                }

                ebookPages.Clear();
                // Loads files starting at tmppdf-1 (index plus one) until every counted file or
                // six files are in memory: with ebookPageCount 9 the loop runs for indices 0 to 5
                // and loads files 1 to 6; with ebookPageCount 2 it loads files 1 to 3.
                pageIndex = -1;
                while (pageIndex < ebookPageCount & pageIndex < 5)
                {
                    pageIndex += 1;
                    ebookPages.Add(LoadImageFrame(folder + "\\tmppdf-" + (pageIndex + 1).ToString() + ".png"));
                }

                // With no page loaded there is nothing to show, so the viewer closes at once
                // through the finally block.
                if (ebookPages.Count < 1)
                {
                    closeViewer = true;
                    return;
                }

                // scale maps a page's pixel width to the screen width, e.g. screen 800 and page
                // 1600 give 0.5, so each page is laid out at full screen width with its height
                // scaled by the same factor.
                scale = (double)AppState.ScreenWidth / (double)((ImageFrame)ebookPages[0]).Surface.GetWidth();
                firstPageRemaining = 0f;
                // firstLoadedPage is the file number held in ebookPages[0]; it is 1 because
                // loading began at tmppdf-1.
                firstLoadedPage = 1;
                AppState.ListScrollOffset = 0;
                scrollPosition = 0f;
            }

            try
            {
                // Steps PointerFade by 3 (down to 0 in input mode 1, otherwise up toward the
                // backdrop height minus one) and pumps messages; the loop repeats, pausing 60 per
                // turn, only while the app is backgrounded, the window minimised and no exit
                // requested.
                while (true)
                {
                    if (InputState.InputMode == 1)
                    {
                        if (AppState.PointerFade > 0)
                            AppState.PointerFade -= 3;
                        if (AppState.PointerFade < 0)
                            AppState.PointerFade = 0;
                    }
                    else if (AppState.PointerFade < DisplayInfo.Backdrop.Surface.GetHeight() - 1)
                        AppState.PointerFade += 3;
                    // An active overlay ends the viewer before anything is drawn.
                    if (IsOverlayActive())
                    {
                        closeViewer = true;
                        return;
                    }

                    PumpMessages();
                    if (!AppState.IsBackgrounded || AppState.ExitRequested || WindowState != FormWindowState.Minimized)
                        break;
                    Pause(60);
                    PumpMessages();
                }

                Pause(4);
                DrawBackdrop();
                // When the app is no longer running, an exit is requested and the viewer closes.
                if (!AppState.IsRunning())
                {
                    AppState.ExitRequested = true;
                    closeViewer = true;
                    return;
                }

                // previousFirstPage keeps last frame's first visible index so the page window
                // below can detect upward scrolling.
                previousFirstPage = firstVisiblePage;
                firstVisiblePage = 0;
                lastVisiblePage = 0;
                pageIndex = 0;
                // Before each page's height is added, pageBottom is that page's top.
                // firstVisiblePage becomes the last page whose top is at or above scrollPosition,
                // lastVisiblePage the last whose top lies within one screen height of it, and
                // firstPageRemaining the part of the first visible page below scrollPosition. With
                // 1000-unit pages, scrollPosition 1300 and screen height 600, both indices are 1
                // and firstPageRemaining is 2000 - 1300 = 700.
                while (pageIndex <= ebookPages.Count - 1)
                {
                    if (scrollPosition + AppState.ScreenHeight >= pageBottom)
                        lastVisiblePage = pageIndex;
                    if (scrollPosition >= pageBottom)
                        firstVisiblePage = pageIndex;
                    scale = (double)AppState.ScreenWidth / (double)((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth();
                    pageBottom = pageBottom + Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale);
                    if (firstVisiblePage == pageIndex)
                        firstPageRemaining = pageBottom - scrollPosition;
                    pageIndex += 1;
                }

                // When the screen would reach past the end of the strip, scrollPosition is pulled
                // back so the screen's bottom edge sits 6 units above the strip's end; the
                // visibility values from the loop are kept for this frame.
                if (scrollPosition + AppState.ScreenHeight >= pageBottom)
                {
                    scrollPosition = pageBottom - 6f - AppState.ScreenHeight;
                }

                if (scrollPosition >= pageBottom)
                {
                    firstVisiblePage = pageIndex;
                }

                drawOffset = 0f;
                if (firstVisiblePage == pageIndex)
                {
                    firstPageRemaining = pageBottom - scrollPosition;
                }

                // Keeps the draw loop running at least for the first visible page.
                if (lastVisiblePage < firstVisiblePage)
                {
                    lastVisiblePage = firstVisiblePage;
                }

                // The page window slides only when more than six files exist (ebookPageCount above
                // 5). It moves forward once the first visible page is the third loaded one or
                // later, and back when the first visible page moved up and the window does not
                // already start at file 1.
                if (ebookPageCount > 5)
                {
                    if (firstVisiblePage > 1)
                    {
                        if (firstLoadedPage + 4 < ebookPageCount)
                        {
                            // Forward slide: page 0 is released and removed, its scaled height is
                            // taken off scrollPosition so the same content stays in view, and file
                            // firstLoadedPage + 5 is appended. Files 1-6 become 2-7; with
                            // ebookPageCount 9 sliding stops once firstLoadedPage reaches 5,
                            // holding files 5-10. The call returns before drawing so the next call
                            // lays out the shifted list.
                            firstLoadedPage += 1;
                            scale = (double)AppState.ScreenWidth / (double)((ImageFrame)ebookPages[0]).Surface.GetWidth();
                            scrollPosition -= Convert.ToSingle(((ImageFrame)ebookPages[0]).Surface.GetHeight() * scale);
                            frame = (ImageFrame)ebookPages[0];
                            DisplayInfo.Release(ref frame);
                            ebookPages.RemoveAt(0);
                            ebookPages.Add(LoadImageFrame(folder + "\\tmppdf-" + (firstLoadedPage + 5).ToString() + ".png"));
                            firstVisiblePage -= 1;
                            return;
                        }
                    }
                    else if (firstVisiblePage < previousFirstPage & firstLoadedPage > 1)
                    {
                        // Backward slide mirrors the forward one: the last page is dropped, file
                        // firstLoadedPage - 1 is inserted at the front, and its scaled height is
                        // added to scrollPosition so the view stays on the same content.
                        frame = (ImageFrame)ebookPages[ebookPages.Count - 1];
                        DisplayInfo.Release(ref frame);
                        ebookPages.RemoveAt(ebookPages.Count - 1);
                        firstLoadedPage -= 1;
                        ebookPages.Insert(0, LoadImageFrame(folder + "\\tmppdf-" + firstLoadedPage.ToString() + ".png"));
                        scale = (double)AppState.ScreenWidth / (double)((ImageFrame)ebookPages[0]).Surface.GetWidth();
                        scrollPosition += Convert.ToSingle(((ImageFrame)ebookPages[0]).Surface.GetHeight() * scale);
                        return;
                    }
                }

                pageIndex = firstVisiblePage;
                var lastPage = lastVisiblePage;
                // Draws the visible pages top to bottom with drawOffset as the screen y of the
                // next page; sourceRect is built in screen-scaled units and passed to ScaleRect
                // with that page's scale.
                for (pageIndex = firstVisiblePage; pageIndex <= lastPage; pageIndex++)
                {
                    sourceRect.X = 0f;
                    sourceRect.Y = 0f;
                    sourceRect.Width = 0f;
                    sourceRect.Height = 0f;
                    destRect = sourceRect;
                    sourceRect.Width = Convert.ToSingle(AppState.ScreenWidth);
                    destRect.Width = (float)AppState.ScreenWidth;
                    if (pageIndex == firstVisiblePage)
                    {
                        scale = (double)AppState.ScreenWidth / (double)((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth();
                        // For the first visible page the source starts firstPageRemaining above
                        // its scaled bottom. pageUpStep is the part already scrolled past and
                        // pageDownStep the part still below scrollPosition: a 1000-unit page with
                        // 700 remaining gives 300 and 700. Both are computed in every view mode,
                        // since this loop runs even when drawing is off.
                        sourceRect.Y = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale) - firstPageRemaining;
                        pageUpStep = sourceRect.Y;
                        if (((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale - sourceRect.Y > AppState.ScreenHeight)
                        {
                            sourceRect.Height = Convert.ToSingle(AppState.ScreenHeight);
                        }
                        else
                        {
                            sourceRect.Height = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale - sourceRect.Y);
                        }

                        pageDownStep = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale - sourceRect.Y);
                    }
                    else
                    {
                        scale = (double)AppState.ScreenWidth / (double)((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth();
                        // The last visible page is clipped to the screen space left below
                        // drawOffset; pages between first and last use their full scaled height.
                        if (pageIndex == lastPage)
                        {
                            if (((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale + drawOffset > AppState.ScreenHeight)
                            {
                                sourceRect.Height = Convert.ToSingle(AppState.ScreenHeight - drawOffset);
                            }
                            else
                            {
                                sourceRect.Height = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale);
                            }
                        }
                        else
                        {
                            sourceRect.Height = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale);
                        }
                    }

                    destRect.Y = drawOffset;
                    destRect.Height = sourceRect.Height;
                    drawOffset += destRect.Height;
                    scale = (double)AppState.ScreenWidth / (double)((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth();
                    // A page is drawn only in view mode 0, only when it has height, and only when
                    // its rounded bottom lies within the screen; drawOffset has already advanced
                    // for pages that are skipped.
                    if (destRect.Height > 0f &&
                        Convert.ToInt32(destRect.Y + destRect.Height) <= AppState.ScreenHeight)
                        if (ebookViewMode <= 0)
                            ((ImageFrame)ebookPages[pageIndex]).Draw(destRect, ScaleRect(sourceRect, scale), (byte)255);
                }

                // viewMode holds the mode this frame started with, so the mode drawing below and
                // the pending-command choice later follow it even if the catch below or ENTER
                // changes ebookViewMode.
                int viewMode = ebookViewMode;
                if (viewMode == 2)
                {
                    pageIndex = firstVisiblePage;
                    scale = (double)AppState.ScreenWidth / (double)((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth();
                    // Two-page spread: the page is fitted to half the screen width, shrunk to the
                    // screen height if still too tall, and right-aligned against the centre line.
                    // Screen 800x600 and page 1600x2000 give scale 0.5, scaled size 800x1000,
                    // fitScale 400/800 = 0.5, so a 400x500 rectangle at x 0, y 50.
                    double fitScale = (AppState.ScreenWidth - 0) / 2d / (((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth() * scale);
                    if (((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale * fitScale > AppState.ScreenHeight)
                    {
                        fitScale = AppState.ScreenHeight / (((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale);
                    }

                    sourceRect.Height = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale);
                    sourceRect.Width = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth() * scale);
                    sourceRect.X = 0f;
                    sourceRect.Y = 0f;
                    destRect.Width = Convert.ToSingle(sourceRect.Width * fitScale);
                    destRect.Height = Convert.ToSingle(sourceRect.Height * fitScale);
                    destRect.X = Convert.ToSingle(AppState.ScreenWidth / 2d - destRect.Width);
                    destRect.Y = Convert.ToSingle((AppState.ScreenHeight - destRect.Height) / 2f);
                    // Nothing is drawn in this mode on a frame that is replaying a pending
                    // command.
                    if (StringCompare.Compare(pendingCommand, "", false) == 0)
                        ((ImageFrame)ebookPages[pageIndex]).Draw(destRect, ScaleRect(sourceRect, scale), (byte)255);
                    // The next loaded page, when present, is fitted the same way and placed
                    // starting at the centre line on the right half.
                    if (ebookPages.Count > pageIndex + 1)
                    {
                        try
                        {
                            if (ebookPages[pageIndex + 1] is object & ebookPages[pageIndex + 1] is object)
                            {
                                pageIndex += 1;
                                fitScale = (AppState.ScreenWidth - 0) / 2d / (((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth() * scale);
                                if (((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale * fitScale > AppState.ScreenHeight)
                                {
                                    fitScale = AppState.ScreenHeight / (((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale);
                                }

                                sourceRect.Height = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale);
                                sourceRect.Width = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth() * scale);
                                sourceRect.X = 0f;
                                sourceRect.Y = 0f;
                                destRect.Width = Convert.ToSingle(sourceRect.Width * fitScale);
                                destRect.Height = Convert.ToSingle(sourceRect.Height * fitScale);
                                destRect.X = Convert.ToSingle(AppState.ScreenWidth / 2d);
                                destRect.Y = Convert.ToSingle((AppState.ScreenHeight - destRect.Height) / 2f);
                                if (StringCompare.Compare(pendingCommand, "", false) == 0)
                                    ((ImageFrame)ebookPages[pageIndex]).Draw(destRect, ScaleRect(sourceRect, scale), (byte)255);
                            }
                        }
                        catch (Exception)
                        {
                            // A failure while placing the second page switches the stored mode to
                            // single-page for following calls.
                            ebookViewMode = 1;
                        }
                    }
                }

                // Single-page mode fits the page to the screen width, then to the height if it is
                // still taller, and centres it both ways.
                if (viewMode == 1)
                {
                    pageIndex = firstVisiblePage;
                    var fitScale = AppState.ScreenWidth / (((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth() * scale);
                    if (((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale * fitScale > AppState.ScreenHeight)
                    {
                        fitScale = AppState.ScreenHeight / (((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale);
                    }

                    sourceRect.Height = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetHeight() * scale);
                    sourceRect.Width = Convert.ToSingle(((ImageFrame)ebookPages[pageIndex]).Surface.GetWidth() * scale);
                    sourceRect.X = 0f;
                    sourceRect.Y = 0f;
                    destRect.Width = Convert.ToSingle(sourceRect.Width * fitScale);
                    destRect.Height = Convert.ToSingle(sourceRect.Height * fitScale);
                    destRect.X = Convert.ToSingle((AppState.ScreenWidth - destRect.Width) / 2f);
                    destRect.Y = Convert.ToSingle((AppState.ScreenHeight - destRect.Height) / 2f);
                    ((ImageFrame)ebookPages[pageIndex]).Draw(destRect, ScaleRect(sourceRect, scale), (byte)255);
                }

                if (InputState.InputMode == 1 | AppState.DisplayMode == 3 | AppState.DisplayMode == 4)
                {
                    AppState.InputLocked = false;
                }

                // InputLocked ends up false in every case before input is polled.
                AppState.InputLocked = false;
                PollInput(false, false, false, true);
                // Any command whose lower-cased text contains "vol" is dropped so it neither
                // scrolls nor closes the viewer.
                if (StringUtil.InStr(StringUtil.LCase(InputState.Command), "vol") > 0)
                {
                    InputState.Command = "";
                }

                ShowMessage("");
                Pause(5);
                RefreshPointer(true);
                AppState.FrameReady = true;
                // Layout refresh, like RenderFrame below, is skipped while rendering is paused or
                // a command is pending.
                if (AppState.RenderingPaused == false & StringCompare.Compare(pendingCommand, "", false) == 0)
                    ApplyLayout(true, true, false);
                // A backgrounded app with a maximised window closes the viewer.
                if (AppState.IsBackgrounded & WindowState == FormWindowState.Maximized)
                {
                    closeViewer = true;
                    return;
                }

                // Losing focus, when the settings exit or minimise on focus loss and no launch or
                // game is running, sets BackRequested, which closes the viewer at the exit check
                // later in this same frame.
                if (AppState.IsBackgrounded == false & !suppressFocusExit & (AppState.ExitOnFocusLoss | AppState.MinimizeOnFocusLoss) && AppState.IsLaunching == false && ProcessLauncher.GameRunning == false && IsFormFocused() == false)
                    AppState.BackRequested = true;
                // A queued command replaces the polled one when input is not locked, and the queue
                // is emptied.
                if (StringCompare.Compare(PendingInput.Command, "", false) != 0 && AppState.InputLocked == false)
                {
                    InputState.Command = PendingInput.Command;
                    PendingInput.Command = "";
                }

                // Errors from RenderFrame are ignored so the viewer keeps running.
                try
                {
                    if (AppState.RenderingPaused == false && StringCompare.Compare(pendingCommand, "", false) == 0)
                        RenderFrame(true);
                }
                catch (Exception)
                {
                }

                ControllerHelper.Poll();
                // At frame rates of 100 or more both animation clocks get an extra half step each
                // frame.
                if (AppState.FrameRate >= 100)
                {
                    AppState.AnimationClock += 0.5;
                    animationTime += 0.5;
                }

                // Device changes reset the animator, announce a connect (event 2) or disconnect
                // (event 1), close the active dialog when no context menu is open, and clear the
                // event code.
                if (InputState.DevicesChanged)
                {
                    Animator.Reset();
                    if (AppState.ControllerEvent == 2)
                    {
                        AppState.ControllerConnected = true;
                        ShowMessage(Resources.AppSettings.ControllerConnectedText);
                        if (StringCompare.Compare(ContextSelection.ActiveMenu, "", false) == 0)
                            DialogHelper.CloseDialog(ref AppState.ActiveDialog);
                        AppState.ControllerEvent = 0;
                    }

                    if (AppState.ControllerEvent == 1)
                    {
                        AppState.ControllerDisconnected = true;
                        ShowMessage(Resources.AppSettings.ControllerDisconnectedText);
                        if (StringCompare.Compare(ContextSelection.ActiveMenu, "", false) == 0)
                            DialogHelper.CloseDialog(ref AppState.ActiveDialog);
                        AppState.ControllerEvent = 0;
                    }
                }

                // Whenever a command or held command is present, ebookPageCount is raised to
                // SearchFlags.PagesExtracted - 1, keeping its count-minus-one form; it only ever
                // grows, and the same raise is repeated after the input handlers.
                if (StringCompare.Compare(InputState.HeldCommand, "", false) != 0 | StringCompare.Compare(InputState.Command, "", false) != 0)
                {
                    if (SearchFlags.PagesExtracted - 1 > ebookPageCount)
                    {
                        ebookPageCount = SearchFlags.PagesExtracted - 1;
                    }
                }

                // ENTER cycles the mode 0, 1, 2, 0, plays the select sound, saves the mode, and
                // clears both the command and any pending one.
                if (StringCompare.Compare(InputState.Command, "ENTER", false) == 0)
                {
                    ebookViewMode += 1;
                    if (ebookViewMode > 2)
                        ebookViewMode = 0;
                    SoundPlayer.Play(ref SoundPlayer.SelectSound);
                    AppState.ConfigStore.WriteValue("Internal", "eBookView", ebookViewMode);
                    InputState.Command = "";
                    pendingCommand = "";
                }

                // Strip mode: held UP/DOWN scroll 3 units per frame, single UP/DOWN commands 38
                // when arrow scrolling is enabled, wheel commands 26, and page commands jump by
                // the draw loop's steps plus 5.
                if (ebookViewMode <= 0)
                {
                    if (StringCompare.Compare(InputState.HeldCommand, "DOWN", false) == 0)
                    {
                        scrollPosition += 3f;
                    }

                    if (StringCompare.Compare(InputState.HeldCommand, "UP", false) == 0)
                    {
                        scrollPosition -= 3f;
                    }

                    if (InputState.ArrowScrollEnabled)
                    {
                        if (StringCompare.Compare(InputState.Command, "DOWN", false) == 0)
                        {
                            scrollPosition += 38f;
                            InputState.Command = "";
                        }

                        if (StringCompare.Compare(InputState.Command, "UP", false) == 0)
                        {
                            scrollPosition -= 38f;
                            InputState.Command = "";
                        }
                    }

                    // PAGEUP lands 5 units above the current page's top and PAGEDOWN 5 units below
                    // the next page's top: with pageUpStep 300, pageDownStep 700 and
                    // scrollPosition 1300 they give 995 and 2005. LEFT and RIGHT act the same.
                    if (StringCompare.Compare(InputState.Command, "PAGEUP", false) == 0)
                    {
                        scrollPosition -= pageUpStep + 5f;
                        InputState.Command = "";
                    }

                    if (StringCompare.Compare(InputState.Command, "PAGEDOWN", false) == 0)
                    {
                        scrollPosition += pageDownStep + 5f;
                        InputState.Command = "";
                    }

                    if (StringCompare.Compare(InputState.Command, "LEFT", false) == 0)
                    {
                        scrollPosition -= pageUpStep + 5f;
                        InputState.Command = "";
                    }

                    if (StringCompare.Compare(InputState.Command, "RIGHT", false) == 0)
                    {
                        scrollPosition += pageDownStep + 5f;
                        InputState.Command = "";
                    }

                    if (StringCompare.Compare(InputState.Command, "MOUSEDOWN", false) == 0)
                    {
                        scrollPosition += 26f;
                    }

                    if (StringCompare.Compare(InputState.Command, "MOUSEUP", false) == 0)
                    {
                        scrollPosition -= 26f;
                    }

                    // Strip mode never uses pendingCommand, so it is cleared every frame.
                    pendingCommand = "";
                }
                else
                {
                    // Modes 1 and 2 move only by page steps: each forward command adds
                    // pageDownStep + 5 and each backward one subtracts pageUpStep + 5.
                    float pageStep = pageDownStep + 5f;
                    // In two-page mode a command is stored on the frame it arrives and replayed on
                    // the next frame that reaches this point, so it is applied twice; the replay
                    // frame skips page drawing, layout and RenderFrame because pendingCommand is
                    // still set when those checks run. Mode 1 keeps no pending command.
                    if (viewMode == 2)
                    {
                        if (StringCompare.Compare(pendingCommand, "", false) == 0)
                        {
                            pendingCommand = InputState.Command;
                        }
                        else
                        {
                            InputState.Command = pendingCommand;
                            pendingCommand = "";
                        }
                    }
                    else
                    {
                        pendingCommand = "";
                    }

                    if (StringCompare.Compare(InputState.Command, "DOWN", false) == 0)
                    {
                        scrollPosition += pageStep;
                    }

                    if (StringCompare.Compare(InputState.Command, "UP", false) == 0)
                    {
                        scrollPosition -= pageUpStep + 5f;
                    }

                    if (StringCompare.Compare(InputState.Command, "PAGEUP", false) == 0)
                    {
                        scrollPosition -= pageUpStep + 5f;
                    }

                    if (StringCompare.Compare(InputState.Command, "PAGEDOWN", false) == 0)
                    {
                        scrollPosition += pageStep;
                    }

                    if (StringCompare.Compare(InputState.Command, "LEFT", false) == 0)
                    {
                        scrollPosition -= pageUpStep + 5f;
                    }

                    if (StringCompare.Compare(InputState.Command, "RIGHT", false) == 0)
                    {
                        scrollPosition += pageStep;
                    }

                    if (StringCompare.Compare(InputState.Command, "MOUSEDOWN", false) == 0)
                    {
                        scrollPosition += pageStep;
                    }

                    if (StringCompare.Compare(InputState.Command, "MOUSEUP", false) == 0)
                    {
                        scrollPosition -= pageUpStep + 5f;
                    }
                }

                if (StringCompare.Compare(InputState.HeldCommand, "", false) != 0 | StringCompare.Compare(InputState.Command, "", false) != 0)
                {
                    if (SearchFlags.PagesExtracted - 1 > ebookPageCount)
                    {
                        ebookPageCount = SearchFlags.PagesExtracted - 1;
                    }
                }

                // Scrolling is floored at 0 here; the end of the strip is enforced by the clamp in
                // the next call's layout.
                if (scrollPosition < 0f)
                {
                    scrollPosition = 0f;
                }

                // Back-type commands, an exit or back request, or the app no longer running close
                // the viewer with the back sound; BackRequested is cleared so it does not carry
                // into the list.
                if (StringCompare.Compare(InputState.Command, "BACK", false) == 0 || StringCompare.Compare(InputState.Command, "HOME", false) == 0 || StringCompare.Compare(InputState.Command, "PREVLIST", false) == 0 || StringCompare.Compare(InputState.Command, "NEXTLIST", false) == 0 || StringCompare.Compare(InputState.Command, "GLAUNCHBACK", false) == 0 || AppState.ExitRequested || AppState.BackRequested || !AppState.IsRunning())
                {
                    AppState.BackRequested = false;
                    SoundPlayer.Play(ref SoundPlayer.BackSound);
                    closeViewer = true;
                    return;
                }

                // In modes 1 and 2 a handled command resets input so it does not repeat on the
                // next frame.
                if (StringCompare.Compare(InputState.Command, "", false) != 0 & ebookViewMode > 0)
                    ResetInputState();
            }
            catch (Exception ex)
            {
                AppState.BackRequested = false;
                Logger.Write("Error viewing ebooks/comics");
                Logger.Write(ex.Message);
                Logger.Write(ex.StackTrace);
                closeViewer = true;
            }
        }
        finally
        {
            // Teardown runs only when closing; clearing ebookOpen first makes the next call start
            // a fresh session.
            if (closeViewer)
            {
                ebookOpen = false;
                // A running extraction thread is asked to cancel and awaited in pauses of 20
                // before the page files are deleted.
                if (extractThread is object && extractThread.IsAlive == true)
                {
                    SearchFlags.CancelRequested = true;
                    while (extractThread.IsAlive)
                        Pause(20);
                }

                // Each frame is released in its own try so one failure does not stop the rest.
                try
                {
                    pageIndex = 0;
                    var lastLoaded = ebookPages.Count - 1;
                    for (pageIndex = 0; pageIndex <= lastLoaded; pageIndex++)
                    {
                        try
                        {
                            frame = (ImageFrame)ebookPages[pageIndex];
                            DisplayInfo.Release(ref frame);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Deletes page files from index 0 up to 4000 with the same gap rule as the count
                // at setup: gaps at 0 to 2 are skipped and the first gap after that ends the loop.
                pageIndex = 0;
                do
                {
                    if (Logger.FileExists(folder + "\\tmppdf-" + pageIndex.ToString() + ".png"))
                    {
                        Logger.DeleteFile(StringUtil.Replace(folder + "\\tmppdf-" + pageIndex.ToString() + ".png", "\\", Logger.PathSeparator));
                    }
                    else if (pageIndex > 2)
                        break;
                    pageIndex += 1;
                }

                while (pageIndex <= 4000);
                // The working directory is set to the app path before the DATA\TMPEXTRACT folder
                // is removed; errors here are ignored.
                try
                {
                    Directory.SetCurrentDirectory(AppState.AppPath);
                    FileHelper.DeleteFolder(AppState.AppPath + "\\DATA\\TMPEXTRACT");
                }
                catch (Exception)
                {
                }

                AppState.SelectionDelay = -20;
                // The selected list item's AttachedFile is emptied, so the finished session leaves
                // no file attached to it.
                GameList.Items[AppState.SelectedIndex].AttachedFile = "";
                ResetInputState();
            }
        }
    }

    /// <summary>
    /// Builds GameList.Items from recent-play rows: only rows whose game is still available are
    /// placed, then a second pass re-resolves MAME rows against GameList.MameGames, caps the count,
    /// and writes the final list back from slot 1.
    /// </summary>
    private void LoadGameList(bool consoleList)
    {
        TryStart(true);
        HideMenu(false);
        GameList.ClearGameList();
        // Items are filled from slot 1; slot 0 is not used here.
        int itemIndex = 1;
        int mameIndex = 1;
        TryStartWorker();
        DataTable recentGames;
        // Both branches make the same call, so consoleList only changes the cap and the tag in the
        // second pass.
        if (consoleList)
            recentGames = FavoriteStore.LoadRecentGames();
        else
            recentGames = FavoriteStore.LoadRecentGames();

        int emulatorNumber = 0;
        string romFile = "";
        GameList.GameEntry mameEntry = default;
        bool available = false;
        foreach (DataRow row in recentGames.Rows)
        {
            // Availability depends on the emulator number: 1000 is always available, 0 needs
            // FindMameGame to return an entry with a non-empty RomName, and other numbers are
            // checked against their emulator configuration.
            emulatorNumber = Convert.ToInt32(row["EmuNumber"]);
            romFile = row["RomFile"].ToString();
            mameEntry.RomName = "";
            available = false;
            if (emulatorNumber == 1000)
            {
                available = true;
            }
            else if (emulatorNumber == 0)
            {
                mameEntry = FindMameGame(romFile);
                if (!(StringCompare.Compare(mameEntry.RomName, "", false) == 0))
                    available = true;
            }
            else
            {
                // Checked in this order: custom-launcher emulators need a launcher entry, 1002 a
                // special-game check, 1003 to 1005 are available except that 1005 also needs the
                // store launcher, and enabled emulators that require a ROM need the file in
                // RomPath, in GetRomFolder's folder, or found by FindRomFile. Any exception,
                // including from indexing EmulatorConfig.Emulators with the row's number, leaves
                // the row unavailable.
                try
                {
                    if (EmulatorConfig.Emulators[emulatorNumber].UsesCustomLauncher)
                    {
                        if (HasLauncherEntry(emulatorNumber, romFile))
                            available = true;
                    }
                    else if (emulatorNumber == 1002)
                    {
                        if (IsSpecialGameAvailable(emulatorNumber, romFile))
                            available = true;
                    }
                    else if (emulatorNumber == 1003 | emulatorNumber == 1004 | emulatorNumber == 1005)
                    {
                        available = true;
                        if (emulatorNumber == 1005 & !IsStoreLauncherAvailable())
                            available = false;
                    }
                    else if (EmulatorConfig.Emulators[emulatorNumber].Enabled == true & EmulatorConfig.Emulators[emulatorNumber].RequireRomFile == true)
                    {
                        if (Logger.FileExists(EmulatorConfig.Emulators[emulatorNumber].RomPath + "\\" + romFile) || emulatorNumber == 1002 & HasDefaultLauncher())
                            available = true;
                        else if (Logger.FileExists(GetRomFolder(romFile, emulatorNumber) + "\\" + romFile))
                            available = true;
                        else if (!(StringCompare.Compare(FindRomFile(romFile, emulatorNumber), "", false) == 0))
                            available = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            // An available row is written into the current slot, but the slot advances only when
            // its e field ends up non-empty, so a row that leaves it empty (a Daphne row writes
            // nothing to it while Daphne is disabled or hidden) is overwritten by the next one.
            if (available)
            {
                if (RuntimeFlags2.FavoritesView == false & RuntimeFlags2.SearchView == false)
                {
                    GameList.Items[itemIndex].r = "-|-Last-|-";
                }

                if (emulatorNumber == 0)
                {
                    GameList.Items[itemIndex].z = "ISLIST";
                    // MAME rows take the whole entry found by FindMameGame, then get the MAME tag
                    // and the row's play count.
                    GameList.Items[itemIndex] = mameEntry;
                    GameList.Items[itemIndex].s = "[MAME]";
                    GameList.Items[itemIndex].TimesPlayed = Convert.ToInt32(row["TimesPlayed"]);
                    if (AppState.CleanMameTitles)
                        CleanTitle(ref GameList.Items[itemIndex].e);
                }
                else if (emulatorNumber == 1000)
                {
                    if (EmulatorConfig.DaphneEnabled == true & EmulatorConfig.DaphneHidden == false)
                    {
                        GameList.Items[itemIndex].s = "[DAPHNE]";
                        GameList.Items[itemIndex].d = ConfigReader.ReadValue("daphne", "RomName_" + romFile, "");
                        GameList.Items[itemIndex].e = ConfigReader.ReadValue("daphne", "GameName_" + romFile, "");
                        GameList.Items[itemIndex].i = ConfigReader.ReadValue("daphne", "GameOptions_" + romFile, "");
                        GameList.Items[itemIndex].p = romFile;
                        GameList.Items[itemIndex].TimesPlayed = Convert.ToInt32(row["TimesPlayed"]);
                        GameList.Items[itemIndex].ac = emulatorNumber;
                        GameList.Items[itemIndex].u = emulatorNumber;
                        if (AppState.CleanEmulatorTitles)
                            CleanTitle(ref GameList.Items[itemIndex].e);
                    }
                }
                else
                {
                    GameList.Items[itemIndex].e = "";
                    GameList.Items[itemIndex].e = GetGameTitle(emulatorNumber, romFile, false);
                    GameList.Items[itemIndex].s = "[EMU]";
                    GameList.Items[itemIndex].p = romFile;
                    // d receives romFile up to its last dot when StringUtil.InStrRev finds that
                    // dot beyond position 1, and the whole name otherwise.
                    if (StringUtil.InStrRev(romFile, ".") > 1)
                        GameList.Items[itemIndex].d = StringUtil.Mid(romFile, 1, StringUtil.InStrRev(romFile, ".") - 1);
                    else
                        GameList.Items[itemIndex].d = romFile;
                    GameList.Items[itemIndex].TimesPlayed = Convert.ToInt32(row["TimesPlayed"]);
                    GameList.Items[itemIndex].ac = emulatorNumber;
                    GameList.Items[itemIndex].u = emulatorNumber;
                    // Titles are cleaned only when the emulator has no title list in use.
                    if (EmulatorConfig.Emulators[emulatorNumber].UseTitleList == false || StringCompare.Compare(EmulatorConfig.Emulators[emulatorNumber].TitleListFile, "", false) == 0)
                    {
                        if (AppState.CleanEmulatorTitles)
                            CleanTitle(ref GameList.Items[itemIndex].e);
                    }
                }

                // ListCount tracks the slot just written, whether or not the slot then advances.
                AppState.ListCount = itemIndex;
                if (!(StringCompare.Compare(GameList.Items[itemIndex].e, "", false) == 0))
                    itemIndex += 1;
            }
        }

        // The table is disposed and the worker started above is stopped before the list is
        // reshaped.
        GraphicsUtil.DisposeTable(ref recentGames);
        StopWorker();
        // An empty first slot means no row qualified, so the list shows one item with the
        // no-recent-games text.
        if (StringCompare.Compare(GameList.Items[1].e, "", false) == 0)
        {
            GameList.ClearGameList();
            GameList.Items[1].e = Resources.AppSettings.NoRecentGamesText;
            GameList.Items[1].d = "";
            AppState.ListCount = 1;
            return;
        }

        // The second pass collects entries into a 201-slot array from slot 1; the loop breaks once
        // entryCount passes 199 or, for console lists, 6, so at most 199 or 6 entries are kept.
        int entryCount = 1;
        var entries = new GameList.GameEntry[201];
        int lastItem = StringUtil.UBound(GameList.Items);
        itemIndex = 1;
        for (itemIndex = 1; itemIndex <= lastItem; itemIndex++)
        {
            if (entryCount > 199 || (consoleList && entryCount > 6))
                break;
            if (StringCompare.Compare(GameList.Items[itemIndex].e, "", false) != 0)
            {
                // A MAME entry is replaced by the matching GameList.MameGames record, found by
                // case-insensitive RomName comparison; the scan stops at the first record with an
                // empty Title, and an unmatched MAME entry is dropped.
                if (StringCompare.Compare(GameList.Items[itemIndex].s, "[MAME]", false) == 0)
                {
                    int lastMame;
                    lastMame = StringUtil.UBound(GameList.MameGames);
                    mameIndex = 1;
                    for (mameIndex = 1; mameIndex <= lastMame; mameIndex++)
                    {
                        if (StringCompare.Compare(GameList.MameGames[mameIndex].Title, "", false) == 0)
                            break;
                        if (StringCompare.Compare(StringUtil.LCase(GameList.MameGames[mameIndex].RomName), StringUtil.LCase(GameList.Items[itemIndex].RomName), false) == 0)
                        {
                            entries[entryCount] = GameList.MameGames[mameIndex];
                            entries[entryCount].e = entries[entryCount].e;
                            if (consoleList)
                                entries[entryCount].r = "-|-LastConsole-|-";
                            entries[entryCount].s = "[MAME]";
                            entryCount += 1;
                            break;
                        }
                    }
                }
                else
                {
                    entries[entryCount] = GameList.Items[itemIndex];
                    entries[entryCount].e = entries[entryCount].e;
                    if (consoleList)
                        entries[entryCount].r = "-|-LastConsole-|-";
                    entryCount += 1;
                }
            }
        }

        // The list is cleared and refilled from the collected entries; if none survived, the loop
        // does not run and ListCount stays as ClearGameList left it.
        RuntimeFlags2.ListChanged = true;
        GameList.ClearGameList();
        int lastEntry = entryCount - 1;
        for (itemIndex = 1; itemIndex <= lastEntry; itemIndex++)
        {
            AppState.ListCount = itemIndex;
            GameList.Items[itemIndex] = entries[itemIndex];
        }
    }
}
