/*
 * Draws the bottom status panel with its optional progress bar, keeps the window and graphics
 * device in step with focus, turns the OS cursor into screen-space input with a click ripple and
 * an on-screen bar, loads video backgrounds into slots, and draws the background and an on-screen
 * keyboard. HandleMouseInput writes InputState.MouseX, MouseY and Command each frame, and
 * DrawVirtualKeyboard reads Command to move its cursor. IsPointInRect both draws a line and
 * hit-tests the cursor, so the canvas line width and color must be set before each call, and its
 * cursor mapping repeats the one in HandleMouseInput. lastClickTick is shared between the bar's
 * 15-second display window and click timing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public partial class MainForm : Form
{

    /// <summary>
    /// Draws the overlay image as a bottom panel and up to four text lines over it: title, progress
    /// text with an optional bar, detail and footer. progress defaults to -2. Any value of -1 or
    /// more pushes the panel down 47 pixels (94 on large screens). Values of 1 and up also draw a
    /// bar that treats progress as parts of 10000, and values below 0 show the footer. Nothing is
    /// drawn while DisplayInfo.Overlay is null.
    /// </summary>
    public void DrawOverlay(string footer, string title, string progressText, string detail, int progress = -2, byte alpha = 255)
    {
        byte textAlpha;
        int offset = default;
        Rectangle sourceRect = default, targetRect = default;
        if (DisplayInfo.Overlay is object)
        {
            // A zero tick means no text has been stored yet; backdating it by 2000 ms makes the
            // throttle below pass on this first call.
            if (lastOverlayTick == 0)
            {
                lastOverlayTick = this.ReadTickCount() - 2000;
            }

            // The stored strings change at most once every 26 ms. Calls in between draw the texts
            // stored earlier, and their own strings are dropped.
            if (this.ReadTickCount() - lastOverlayTick > 26)
            {
                overlayFooter = footer;
                overlayTitle = title;
                overlayProgressText = progressText;
                overlayDetail = detail;
                lastOverlayTick = this.ReadTickCount();
            }

            // Text is 20 steps more opaque than the panel but capped at 210: alpha 100 gives 120,
            // and alpha 255 gives 210. The sum is an int, so it can't wrap past 255 before the
            // cap.
            if (alpha + 20 > 210)
            {
                textAlpha = 210;
            }
            else
            {
                textAlpha = (byte)(alpha + 20);
            }

            // Turns the shared SuppressDrawing flag off; IsPointInRect and the click ripple only
            // draw while it is false.
            AppState.SuppressDrawing = false;
            if (progress >= -1)
            {
                offset += 47;
            }

            // The whole overlay image is the source. The target spans the screen width on the
            // bottom edge, and its top is pushed down by offset.
            sourceRect.X = 0;
            sourceRect.Y = 0;
            sourceRect.Width = DisplayInfo.Overlay.Metrics.GetWidth();
            sourceRect.Height = DisplayInfo.Overlay.Metrics.GetHeight();
            targetRect.X = 0;
            targetRect.Y = AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() + offset;
            targetRect.Width = AppState.ScreenWidth;
            targetRect.Height = DisplayInfo.Overlay.Metrics.GetHeight() - offset;
            int lineShift = 0;
            int lineSpacing = 50;
            int detailSpacing = 35;
            int barHeight = 32;
            int fillHeight = 29;
            int margin = 0;
            // Above 2400 pixels in either dimension the layout doubles: spacing, bar height and
            // offset double, and the panel is drawn at twice the image height. lineShift then
            // lifts every text line by one image height, so the lines start at the top of the
            // taller panel.
            if (AppState.ScreenWidth > 2400 | AppState.ScreenHeight > 2400)
            {
                margin = 15;
                lineSpacing = 90;
                detailSpacing = 70;
                barHeight = 64;
                fillHeight = 58;
                offset *= 2;
                targetRect.Y = AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() * 2 + offset;
                targetRect.Height = DisplayInfo.Overlay.Metrics.GetHeight() * 2 - offset;
                lineShift = DisplayInfo.Overlay.Metrics.GetHeight();
            }

            DisplayInfo.Overlay.Draw(targetRect, sourceRect, alpha);
            // Each line is drawn only when its stored string is non-empty. Its y is counted from
            // the panel's top, which is ScreenHeight minus the image height, minus lineShift.
            if (StringCompare.Compare(overlayTitle, "", false) != 0)
            {
                DrawText(15 + margin, offset + 3 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - lineShift, overlayTitle, textAlpha);
            }

            if (StringCompare.Compare(overlayProgressText, "", false) != 0)
            {
                // The bar needs a positive progress and a visible panel. step is pixels per unit
                // of progress across the inner bar width: at 1920 wide with no margin, step is
                // 1896 / 10000 = 0.1896, so progress 5000 fills 948 pixels.
                if (progress >= 1 & alpha > 0)
                {
                    double step = (AppState.ScreenWidth - 24 - margin * 2) / 10000d;
                    // The fill is skipped when it rounds to zero width. Otherwise it stretches the
                    // top-left 4 by 4 pixels of the overlay image into the bar.
                    if (Convert.ToInt32(step * progress) > 0)
                    {
                        DisplayInfo.Overlay.Draw(
                        new Rectangle(14 + margin, offset + lineSpacing + 2 + 6 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - 3 - lineShift,
                            Convert.ToInt32(step * progress), fillHeight), new Rectangle(0, 0, 4, 4), alpha);
                    }

                    // The frame color follows the background mode: light gray that fades with
                    // alpha over video, otherwise opaque dark gray.
                    DisplayInfo.Canvas.SetLineWidth(1);
                    if (StringCompare.Compare(BackgroundSlots.Mode, "VIDEO", false) == 0)
                    {
                        DisplayInfo.Canvas.LineColor = Color.FromArgb(alpha, 220, 220, 220);
                    }
                    else
                    {
                        DisplayInfo.Canvas.LineColor = Color.DarkGray;
                    }

                    // These four lines are the top, bottom, left and right edges of the bar frame,
                    // barHeight apart and 12 pixels plus margin in from each screen side. The fill
                    // starts at 14 and is drawn before them, so it sits inside the frame.
                    DisplayInfo.Canvas.DrawLine(12 + margin, offset + lineSpacing + 6 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - 3 - lineShift, AppState.ScreenWidth - 12 - margin, offset + lineSpacing + 6 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - 3 - lineShift);
                    DisplayInfo.Canvas.DrawLine(12 + margin, offset + lineSpacing + barHeight + 6 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - 3 - lineShift, AppState.ScreenWidth - 12 - margin, offset + lineSpacing + 6 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - 3 + barHeight - lineShift);
                    DisplayInfo.Canvas.DrawLine(12 + margin, offset + lineSpacing + 6 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - 3 - lineShift, 12 + margin, offset + lineSpacing + 6 + barHeight + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - 3 - lineShift);
                    DisplayInfo.Canvas.DrawLine(AppState.ScreenWidth - 12 - margin, offset + lineSpacing + 6 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - 3 - lineShift, AppState.ScreenWidth - 12 - margin, offset + lineSpacing + 6 + barHeight + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - 3 - lineShift);
                }

                // The progress text is drawn after the bar, so it appears on top of the fill.
                DrawText(19 + margin, offset + lineSpacing + 6 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - lineShift, overlayProgressText, textAlpha);
            }

            if (StringCompare.Compare(overlayDetail, "", false) != 0)
            {
                DrawText(15 + margin, offset + lineSpacing + detailSpacing + 6 + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - lineShift, overlayDetail, textAlpha);
            }

            // The footer shows only when progress is below 0.
            if ((progress < 0 ? 1 : 0) != 0)
            {
                DrawText(15 + margin, lineSpacing + detailSpacing + 6 + detailSpacing + AppState.ScreenHeight - DisplayInfo.Overlay.Metrics.GetHeight() - lineShift, overlayFooter, textAlpha);
            }
        }
    }

    /// <summary>
    /// Called repeatedly to keep the form and the graphics device in step with focus. It hides the
    /// full-screen form when focus is lost, restores it when focus returns, and recovers a lost
    /// device. The hide and restore branches return early, so a call never combines either of them
    /// with device recovery.
    /// </summary>
    private void ManageWindowState()
    {
        // Hiding requires all of these: full-screen mode, the hide or minimize option set, not
        // closing, no launched process running, and the form unfocused. windowHidden makes it
        // happen once, until focus comes back.
        if (!AppState.Windowed & !windowHidden & (AppState.HideWhileRunning | AppState.MinimizeWhileRunning) && !AppState.IsClosing && !ProcessLauncher.IsRunning && !IsFormFocused())
        {
            windowHidden = true;
            ShutdownDisplay(true);
            SetTaskbarButtonVisible(true);
            // The border and the control and minimize boxes are switched on before minimizing,
            // giving the form a normal frame while it is hidden.
            FormBorderStyle = FormBorderStyle.Sizable;
            ControlBox = true;
            MinimizeBox = true;
            WindowState = FormWindowState.Minimized;
            return;
        }

        if (windowHidden)
        {
            // Focus coming back undoes the hide by restoring the display. Until then each call
            // only refreshes and calls Wait(5).
            if (IsFormFocused())
            {
                windowHidden = false;
                SetTaskbarButtonVisible(true);
                BringToFront();
                RestoreDisplay(false, false);
                return;
            }

            RefreshWindow();
            Wait(5);
            return;
        }

        // A minimized window adds a Wait(100) before the device check.
        if (WindowState == FormWindowState.Minimized)
        {
            Wait(100);
        }

        // For device recovery, a resettable device is reset and the menu state is brought back.
        // The windowed and full-screen paths end the same way: MenuTimer -20, the current game's
        // LaunchStatus cleared, and RestoreDisplay.
        if (AppHost.NotifierCore.IsDeviceLost())
        {
            if (AppHost.NotifierCore.CanResetDevice())
            {
                AppHost.NotifierCore.ResetDevice();
                if (!AppState.Windowed)
                {
                    // In full-screen, launch modes other than 5 call LaunchHideOs unless
                    // MinimizeWhileRunning is set. Mode 5 instead pulls the window forward and
                    // cycles it through minimized and maximized, refreshing after each state
                    // change.
                    if (AppState.LaunchMode != 5)
                    {
                        if (!AppState.MinimizeWhileRunning)
                        {
                            LaunchHideOs(true, "");
                        }
                    }
                    else
                    {
                        BringToFront();
                        Activate();
                        Focus();
                        // ActivateWindow failures are ignored; the minimize and maximize that
                        // follow still run.
                        try
                        {
                            StringUtil.ActivateWindow(Process.GetCurrentProcess().MainWindowHandle);
                        }
                        catch (Exception)
                        {
                        }

                        WindowState = FormWindowState.Minimized;
                        RefreshWindow();
                        WindowState = FormWindowState.Maximized;
                        RefreshWindow();
                    }

                    AppState.MenuTimer = -20;
                    GameList.Items[AppState.CurrentGameIndex].LaunchStatus = "";
                    RestoreDisplay(false, false);
                }
                else
                {
                    AppState.MenuTimer = -20;
                    GameList.Items[AppState.CurrentGameIndex].LaunchStatus = "";
                    RestoreDisplay(false, false);
                }
            }
            else if (StringCompare.Compare(AppState.ReturnMode, "1", false) != 0)
            {
                if (!AppState.Windowed & AppState.LaunchMode != 5)
                {
                    StopEmulator();
                    try
                    {
                        if (CursorIdleState.DesktopHidden)
                        {
                            ShowDesktop();
                            RestoreWallpaperSettings();
                        }
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        SetTaskbarButtonVisible(true);
                    }
                    catch (Exception)
                    {
                    }
                }

                Wait(1000);
                return;
            }

            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Runs a full mouse pass with ripple, bar and click handling all enabled; drawBar alone
    /// decides whether the bar is drawn.
    /// </summary>
    private void RefreshPointer(bool drawBar)
    {
        HandleMouseInput(drawBar, true, true);
    }

    /// <summary>
    /// Runs once per frame. It draws the click ripple, maps the OS cursor into screen coordinates,
    /// draws and hit-tests the page viewer's bar, and turns button state into clicks. Input is read only
    /// on screen 30 while windowed, visible and not minimized, in full-screen mode, or while
    /// windowed with focus.
    /// </summary>
    private void HandleMouseInput(bool drawBar, bool handleEffects, bool handleClicks)
    {
        // showBar stays true here. barPressed is set only by the bar's hit tests below and is read
        // when a new press is registered in the same pass.
        bool showBar = true;
        bool barPressed = false;
        MouseEventArgs leftClick;
        MouseEventArgs rightClick;
        if (AppState.CurrentScreen == 30 & AppState.Windowed & Visible & !(WindowState == FormWindowState.Minimized) || !AppState.Windowed ||
            AppState.Windowed && IsFormFocused())
        {
            // The ripple runs only after a click, with the mouse and click effect enabled and no
            // scroll or drag in progress. State 1 is set by a new press and restarts the ripple at
            // 0. Each frame adds 0.015, so the ripple lasts about 67 frames before its state
            // returns to 0.
            if (handleEffects & clickEffectState > 0 && InputState.MouseEnabled & InputState.ShowClickEffect & !AppState.IsScrolling & !AppState.IsDragging)
            {
                if (clickEffectState == 1)
                {
                    clickEffectState = 2;
                    clickEffectProgress = 0d;
                }

                clickEffectProgress += 0.015;
                if (clickEffectProgress >= 1d)
                {
                    clickEffectState = 0;
                    clickEffectProgress = 2d;
                }
                else if (AppHost.NotifierCore is object & DisplayInfo.Canvas is object)
                {
                    // Screens 30 and 400 get no ripple, though its progress still advances.
                    if (AppState.CurrentScreen != 30 & AppState.CurrentScreen != 400)
                    {
                        AppHost.NotifierCore.RedrawCount = 3;
                        double ripple = clickEffectProgress;
                        // The radius is the screen width divided by 5.4, then halved: 1920 wide
                        // gives 356 / 2 = 178 pixels.
                        int rippleRadius = Convert.ToInt32(Convert.ToInt32(AppState.ScreenWidth / 5.4) / 2d);
                        // Six rings are drawn from one progress value p. Ring n reaches p + n ×
                        // 1.06p, clamped to 1, and fades from opaque to clear as it grows. With p
                        // = 0.1 the rings sit at 0.206, 0.312 up to 0.736 of the radius. Once one
                        // ring reaches 1, the later rings are skipped.
                        for (int ring = 1;
                             ring <= 6;
                             ring++)
                        {
                            if (ripple < 1d)
                            {
                                ripple += clickEffectProgress * 1.06;
                                if (ripple > 1d)
                                {
                                    ripple = 1d;
                                }

                                if (!AppState.SuppressDrawing)
                                {
                                    DisplayInfo.Canvas.LineColor = Color.FromArgb(Convert.ToInt32(255d - 255d * ripple), 215, 215, 215);
                                    DisplayInfo.Canvas.DrawEllipse(Convert.ToInt32(clickPoint.X - rippleRadius * ripple), Convert.ToInt32(clickPoint.Y - rippleRadius * ripple),
                                    Convert.ToInt32(clickPoint.X + rippleRadius * ripple), Convert.ToInt32(clickPoint.Y + rippleRadius * ripple));
                                }
                            }
                        }
                    }
                }
            }

            // Maps the OS cursor into the app's screen space. Rotated counter-clockwise, screen y
            // is ScreenHeight minus cursor x and screen x is cursor y. Rotated clockwise, y is
            // cursor x and x is ScreenWidth minus cursor y. IsPointInRect repeats this mapping, so
            // the two must change together.
            if (AppState.Rotated)
            {
                if (!AppState.RotatedClockwise)
                {
                    InputState.MouseY = AppState.ScreenHeight - GetCursorX();
                    InputState.MouseX = GetCursorY();
                }
                else
                {
                    InputState.MouseY = GetCursorX();
                    InputState.MouseX = AppState.ScreenWidth - GetCursorY();
                }
            }
            else
            {
                InputState.MouseX = GetCursorX();
                InputState.MouseY = GetCursorY();
            }

            // Overscan shifts the point by half its size on each axis. Windowed mode removes the
            // form position, half the border width and the title bar height.
            if (AppState.HasOverscan)
            {
                InputState.MouseX -= Convert.ToInt32(AppState.OverscanWidth / 2d);
                InputState.MouseY -= Convert.ToInt32(AppState.OverscanHeight / 2d);
            }

            if (AppState.Windowed)
            {
                InputState.MouseX = InputState.MouseX - Left - Convert.ToInt32(AppState.BorderWidth / 2d);
            }

            if (AppState.Windowed)
            {
                InputState.MouseY = InputState.MouseY - Top - AppState.TitleBarHeight;
            }

            // In full-screen on the secondary screen, with at least two screens present, the
            // second screen's origin is subtracted.
            if (!AppState.Windowed & FeatureFlags.UseSecondaryScreen & StringUtil.UpperBound(Screen.AllScreens) > 0)
            {
                InputState.MouseX -= Screen.AllScreens[1].Bounds.Left;
                InputState.MouseY -= Screen.AllScreens[1].Bounds.Top;
            }

            if (handleEffects & showBar)
            {
                // The bar appears for 15 seconds after the last click. It fades in by 5 per
                // frame and fades out by 9 per frame during the last 900 ms. It is never shown on
                // screens 30 or 400.
                if (drawBar && AppState.CurrentScreen != 30 && AppState.CurrentScreen != 400 && this.ReadTickCount() - lastClickTick < 15000)
                {
                    if (this.ReadTickCount() - lastClickTick > 14100)
                    {
                        barAlpha -= 9;
                        if (barAlpha < 0)
                        {
                            barAlpha = 0;
                        }
                    }
                    else
                    {
                        barAlpha += 5;
                        if (barAlpha > 255)
                        {
                            barAlpha = 255;
                        }
                    }

                    // The bar geometry scales with screen width. At 1920: arrowWidth 137,
                    // halfWidth 68, edge 77, outline width 48 and stroke width 34. Each shape is
                    // drawn twice, first in black at the outline width, then in light gray at the
                    // stroke width on top.
                    int arrowWidth = Convert.ToInt32(AppState.ScreenWidth / 14d);
                    int halfWidth = Convert.ToInt32(arrowWidth / 2d);
                    int edge = Convert.ToInt32(AppState.ScreenWidth / 25d);
                    DisplayInfo.Canvas.SetLineWidth(Convert.ToInt32(AppState.ScreenWidth / 40d));
                    DisplayInfo.Canvas.LineColor = Color.FromArgb(barAlpha, 0, 0, 0);
                    int arrowHeight = halfWidth + Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d);
                    // IsPointInRect also draws its line, so these calls with ignored results paint
                    // the black outline of the lower chevron. It is a V whose strokes meet at the
                    // bottom center, and the quarter-line-width overlap closes the tip.
                    IsPointInRect(AppState.ScreenWidth - (arrowWidth + edge), AppState.ScreenHeight - (arrowHeight + edge),
                        Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d) + Convert.ToInt32(AppState.ScreenWidth - (arrowWidth / 2d + edge)), AppState.ScreenHeight - edge);
                    IsPointInRect(Convert.ToInt32(AppState.ScreenWidth - (arrowWidth / 2d + edge)) - Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d), AppState.ScreenHeight - edge, AppState.ScreenWidth - edge,
                        AppState.ScreenHeight - (arrowHeight + edge));
                    DisplayInfo.Canvas.SetLineWidth(Convert.ToInt32(AppState.ScreenWidth / 57d));
                    DisplayInfo.Canvas.LineColor = Color.FromArgb(barAlpha, 215, 215, 215);
                    arrowHeight = halfWidth + Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d);
                    // This redraws the lower chevron in light gray. arrowHeight was recomputed
                    // from the thinner stroke, so its arms are shorter: 76 instead of 80 pixels at
                    // 1920 wide.
                    DisplayInfo.Canvas.DrawLine(AppState.ScreenWidth - (arrowWidth + edge), AppState.ScreenHeight - (arrowHeight + edge),
                        Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d) + Convert.ToInt32(AppState.ScreenWidth - (arrowWidth / 2d + edge)), AppState.ScreenHeight - edge);
                    DisplayInfo.Canvas.DrawLine(Convert.ToInt32(AppState.ScreenWidth - (arrowWidth / 2d + edge)) - Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d), AppState.ScreenHeight - edge,
                        AppState.ScreenWidth - edge, AppState.ScreenHeight - (arrowHeight + edge));
                    DisplayInfo.Canvas.SetLineWidth(Convert.ToInt32(AppState.ScreenWidth / 40d));
                    DisplayInfo.Canvas.LineColor = Color.FromArgb(barAlpha, 0, 0, 0);
                    arrowHeight = halfWidth + Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d);
                    // offsetY places the horizontal bar one arrowHeight plus two edges above the
                    // bottom, clear of the lower chevron: 80 + 77 + 77 = 234 at 1920.
                    int offsetY = arrowHeight + edge + edge;
                    // A press is tested against the horizontal bar between the two chevrons
                    // and a copy of it half a line width higher. The test is done once at the
                    // outline width and once at the stroke width, so the hit area is widened by
                    // the thicker outline.
                    if (IsPointInRect(AppState.ScreenWidth - (arrowWidth + edge), AppState.ScreenHeight - offsetY, AppState.ScreenWidth - edge, AppState.ScreenHeight - offsetY) |
                        IsPointInRect(AppState.ScreenWidth - (arrowWidth + edge), AppState.ScreenHeight - (offsetY + Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 2d)), AppState.ScreenWidth - edge,
                            AppState.ScreenHeight - (offsetY + Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 2d))))
                    {
                        barPressed = true;
                    }

                    DisplayInfo.Canvas.SetLineWidth(Convert.ToInt32(AppState.ScreenWidth / 57d));
                    DisplayInfo.Canvas.LineColor = Color.FromArgb(barAlpha, 215, 215, 215);
                    if (IsPointInRect(AppState.ScreenWidth - (arrowWidth + edge), AppState.ScreenHeight - offsetY, AppState.ScreenWidth - edge, AppState.ScreenHeight - offsetY) |
                        IsPointInRect(AppState.ScreenWidth - (arrowWidth + edge), AppState.ScreenHeight - (offsetY + Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 2d)), AppState.ScreenWidth - edge,
                            AppState.ScreenHeight - (offsetY + Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 2d))))
                    {
                        barPressed = true;
                    }

                    // offsetY moves up by two outline widths less one edge, placing the upper
                    // chevron above the bar: 234 + 96 - 77 = 253 at 1920.
                    DisplayInfo.Canvas.LineColor = Color.FromArgb(barAlpha, 0, 0, 0);
                    DisplayInfo.Canvas.SetLineWidth(Convert.ToInt32(AppState.ScreenWidth / 40d));
                    offsetY += DisplayInfo.Canvas.GetLineWidth() * 2;
                    offsetY -= edge;
                    DisplayInfo.Canvas.SetLineWidth(Convert.ToInt32(AppState.ScreenWidth / 40d));
                    // This is the outline of the upper chevron, an inverted V with its tip at the
                    // top center. arrowHeight still holds the outline value from above here.
                    IsPointInRect(AppState.ScreenWidth - (arrowWidth + edge), AppState.ScreenHeight - (edge + offsetY),
                        Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d) + Convert.ToInt32(AppState.ScreenWidth - (arrowWidth / 2d + edge)),
                        AppState.ScreenHeight - (edge + offsetY + arrowHeight));
                    IsPointInRect(Convert.ToInt32(AppState.ScreenWidth - (arrowWidth / 2d + edge)) - Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d),
                        AppState.ScreenHeight - (edge + arrowHeight + offsetY), AppState.ScreenWidth - edge, AppState.ScreenHeight - (edge + offsetY));
                    DisplayInfo.Canvas.SetLineWidth(Convert.ToInt32(AppState.ScreenWidth / 57d));
                    DisplayInfo.Canvas.LineColor = Color.FromArgb(barAlpha, 215, 215, 215);
                    // The light-gray stroke of the upper chevron uses the shorter arrowHeight for
                    // the thinner line.
                    arrowHeight = halfWidth + Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d);
                    DisplayInfo.Canvas.DrawLine(AppState.ScreenWidth - (arrowWidth + edge), AppState.ScreenHeight - (edge + offsetY),
                        Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d) + Convert.ToInt32(AppState.ScreenWidth - (arrowWidth / 2d + edge)),
                        AppState.ScreenHeight - (edge + arrowHeight + offsetY));
                    DisplayInfo.Canvas.DrawLine(Convert.ToInt32(AppState.ScreenWidth - (arrowWidth / 2d + edge)) - Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 4d),
                        AppState.ScreenHeight - (edge + offsetY + arrowHeight), AppState.ScreenWidth - edge, AppState.ScreenHeight - (edge + offsetY));
                }
            }

            if (handleClicks)
            {
                // A press counts as one click for 400 ms, and releasing the button within that
                // window ends the press. Holding the button longer falls through to the else
                // branch and registers another click, so a held button repeats about every 400 ms.
                if (this.ReadTickCount() - lastClickTick <= 400 & mouseDown)
                {
                    InputState.MouseHeld = false;
                    InputState.MouseDragging = false;
                    if (KeyboardInput.ButtonState(1) == 0)
                    {
                        mouseDown = false;
                        return;
                    }
                }
                else
                {
                    // ClickPending counts as a press even when the button is up, and it is
                    // consumed here.
                    if (KeyboardInput.ButtonState(1) != 0 || AppState.ClickPending)
                    {
                        // The previous click time is kept for the corner-tap interval, because
                        // lastClickTick is overwritten just below.
                        var previousClickTick = lastClickTick;
                        AppState.ClickPending = false;
                        mouseDown = true;
                        lastClickTick = this.ReadTickCount();
                        clickPoint.X = InputState.MouseX;
                        clickPoint.Y = InputState.MouseY;
                        // Pressing the bar sends ENTER, which steps the page viewer's view mode.
                        if (barPressed)
                        {
                            InputState.Command = "ENTER";
                        }

                        // Three taps in the top-left corner, on screen 30 with layout 600, each
                        // within 1500 ms of the previous click, queue BACK. The corner is one
                        // sixtieth of the primary screen in each direction: 32 by 18 pixels at
                        // 1920 by 1080.
                        if (AppState.CurrentScreen == 30 && EmulatorConfig.Layout == 600 && !(InputState.MouseX > Screen.PrimaryScreen.Bounds.Width / 60d) &&
                            !(InputState.MouseY > Screen.PrimaryScreen.Bounds.Height / 60d))
                        {
                            if (this.ReadTickCount() - previousClickTick > 1500)
                            {
                                cornerTapCount = 1;
                            }
                            else
                            {
                                cornerTapCount += 1;
                            }

                            if (cornerTapCount == 3)
                            {
                                cornerTapCount = 0;
                                InputState.PendingCommand = "BACK";
                                InputState.CommandReady = true;
                            }

                            lastClickTick = this.ReadTickCount();
                        }

                        // State 1 starts the ripple at clickPoint on the next pass.
                        clickEffectState = 1;
                        leftClick = new MouseEventArgs(MouseButtons.Left, 0, InputState.MouseX, InputState.MouseY, 0);
                        HandleClick(leftClick);
                    }
                    else
                    {
                        // With the left button up, the press state clears. A right press is
                        // checked only in this case, and it is sent with zero coordinates.
                        InputState.MouseHeld = false;
                        mouseDown = false;
                        InputState.MouseDragging = false;
                        if (KeyboardInput.ButtonState(2) != 0)
                        {
                            rightClick = new MouseEventArgs(MouseButtons.Right, 0, 0, 0, 0);
                            HandleClick(rightClick);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws the segment from (left, top) to (right, bottom) with the canvas's current line width
    /// and color, unless SuppressDrawing is set. It then reports whether the mapped cursor lies in
    /// the segment's box, grown by half that width on every side, with the edges counting as
    /// inside. For a line from 10,20 to 30,20 at width 8, the box is 6..34 by 16..24.
    /// </summary>
    private bool IsPointInRect(int left, int top, int right, int bottom)
    {
        bool inside;
        int x, y;
        if (AppState.Rotated)
        {
            if (!AppState.RotatedClockwise)
            {
                y = AppState.ScreenHeight - GetCursorX();
                x = GetCursorY();
            }
            else
            {
                y = GetCursorX();
                x = AppState.ScreenWidth - GetCursorY();
            }
        }
        else
        {
            x = GetCursorX();
            y = GetCursorY();
        }

        if (AppState.HasOverscan)
        {
            x -= Convert.ToInt32(AppState.OverscanWidth / 2d);
            y -= Convert.ToInt32(AppState.OverscanHeight / 2d);
        }

        if (AppState.Windowed)
        {
            x = x - Left - Convert.ToInt32(AppState.BorderWidth / 2d);
        }

        if (AppState.Windowed)
        {
            y = y - Top - AppState.TitleBarHeight;
        }

        if (!AppState.Windowed & FeatureFlags.UseSecondaryScreen & StringUtil.UpperBound(Screen.AllScreens) > 0)
        {
            x -= Screen.AllScreens[1].Bounds.Left;
            y -= Screen.AllScreens[1].Bounds.Top;
        }

        if (!AppState.SuppressDrawing)
        {
            DisplayInfo.Canvas.DrawLine(left, top, right, bottom);
        }

        left -= Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 2d);
        top -= Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 2d);
        right += Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 2d);
        bottom += Convert.ToInt32(DisplayInfo.Canvas.GetLineWidth() / 2d);
        int originalLeft = left;
        int originalRight = right;
        int originalTop = top;
        int originalBottom = bottom;
        // Corners given in reverse order are swapped, so the comparison below sees top at or above
        // bottom and left at or before right.
        if (bottom < top)
        {
            bottom = originalTop;
            top = originalBottom;
        }

        if (right < left)
        {
            right = originalLeft;
            left = originalRight;
        }

        if (x >= left & x <= right & y >= top & y <= bottom)
        {
            inside = true;
        }
        else
        {
            inside = false;
        }

        return inside;
    }

    /// <summary>
    /// Prepares a video background in a slot. Returns true when the slot holds a loaded video and a
    /// fresh ImageFrame was built for it. Returns false while a launched process runs, when video
    /// backgrounds are disabled, or when no file is found or the load doesn't succeed.
    /// </summary>
    private bool LoadBackgroundVideo(int slot, string videoName)
    {
        IntPtr handle = default;
        bool loaded;
        string videoPath = "";
        if (ProcessLauncher.IsRunning)
        {
            loaded = false;
        }
        else if (backgroundVideoDisabled)
        {
            loaded = false;
        }
        else
        {
            // Slot 0 ignores videoName when the Random Video Backgrounds folder exists and holds
            // at least one .mp4. It picks one of those files at random and marks the slot
            // unloaded, so the new pick is read.
            if (slot == 0)
            {
                string folder = StringUtil.CleanPath(AppState.AppPath + BackupEnums.MediaFolder + "Random Video Backgrounds", "\\", Logger.CompareMode);
                if (FileHelper.DirectoryExists(ref folder))
                {
                    string extension = ".mp4";
                    string[] files = Logger.GetFiles(AppState.AppPath + BackupEnums.MediaFolder + "Random Video Backgrounds", "*" + extension);
                    if (StringUtil.UpperBound(files) >= 0)
                    {
                        // Scaling by UpperBound + 0.48 keeps the rounded index at or below the
                        // last one for random values under 1: with three files the product stays
                        // below 2.48, which rounds to 2.
                        videoName = StringUtil.CleanPath("Random Video Backgrounds\\" +
                            Path.GetFileNameWithoutExtension(files[
                                Convert.ToInt32(StringUtil.NextRandom() * (StringUtil.UpperBound(files) + 0.48))]), "\\", Logger.CompareMode);
                        BackgroundSlots.Slots[slot].Loaded = false;
                    }
                }
            }

            // An empty result from FindVideoFile means no matching file, and the method falls
            // through to return false.
            videoPath = FindVideoFile(AppState.AppPath + BackupEnums.MediaFolder + videoName);
            if (StringCompare.Compare(videoPath, "", false) != 0)
            {
                // A slot already marked loaded is not read again. A new load records the path and
                // size, and the current video object is disposed and cleared.
                if (!BackgroundSlots.Slots[slot].Loaded && ImageLoader.Load(videoPath, handle, false, false) == 1)
                {
                    ref BackgroundSlots.BackgroundSlot entry = ref BackgroundSlots.Slots[slot];
                    entry.Loaded = true;
                    entry.Path = videoPath;
                    entry.Width = ImageLoader.GetImageInfo().Width;
                    entry.Height = ImageLoader.GetImageInfo().Height;
                    if (BackgroundSlots.CurrentVideo is object)
                    {
                        BackgroundSlots.CurrentVideo.Dispose();
                    }

                    BackgroundSlots.CurrentVideo = null;
                }

                // Every successful call rebuilds the slot's frame: the settings are reset to video
                // mode at the slot's size, the old frame is released, and a new ImageFrame is
                // created on NotifierCore.
                if (BackgroundSlots.Slots[slot].Loaded)
                {
                    DisplayInfo.FrameSettings.Reset();
                    DisplayInfo.FrameSettings.UseVideo = true;
                    DisplayInfo.FrameSettings.SetWidth(BackgroundSlots.Slots[slot].Width);
                    DisplayInfo.FrameSettings.SetHeight(BackgroundSlots.Slots[slot].Height);
                    DisplayInfo.Release(ref DisplayInfo.BackgroundFrames[slot]);
                    DisplayInfo.BackgroundFrames[slot] = new ImageFrame(DisplayInfo.FrameSettings, AppHost.NotifierCore);
                    return true;
                }
            }

            loaded = false;
        }

        return loaded;
    }

    /// <summary>
    /// Stretches DisplayInfo.Background over the whole screen with BackgroundTint, using the full
    /// image as the source. Nothing is drawn when the background is hidden, on screen 50 while
    /// video plays, or when no background image is set.
    /// </summary>
    private void DrawBackground()
    {
        if (AppState.BackgroundHidden)
        {
            return;
        }

        if (AppState.CurrentScreen == 50 && AppState.VideoPlaying)
        {
            return;
        }

        if (AppState.BackgroundSource == BackupEnums.BakSelected.emu && DisplayInfo.Background != null)
        {
            DisplayInfo.Canvas.DrawImage(new Rectangle(0, 0, AppState.ScreenWidth, AppState.ScreenHeight), DisplayInfo.Background, new Rectangle(0, 0, DisplayInfo.Background.Metrics.GetWidth(), DisplayInfo.Background.Metrics.GetHeight()),
                DisplayInfo.BackgroundTint);
            return;
        }

        if (DisplayInfo.Background is object)
        {
            DisplayInfo.Canvas.DrawImage(new Rectangle(0, 0, AppState.ScreenWidth, AppState.ScreenHeight), DisplayInfo.Background,
                new Rectangle(0, 0, DisplayInfo.Background.Metrics.GetWidth(), DisplayInfo.Background.Metrics.GetHeight()), DisplayInfo.BackgroundTint);
        }
    }

    /// <summary>
    /// Draws the four-row on-screen keyboard and moves its cursor from InputState.Command.
    /// HandleMenuInput draws each row and gets the column and row by reference, so it can change
    /// them. The whole keyboard is skipped while setting 2010 is enabled and opacity is below 1.
    /// </summary>
    private void DrawVirtualKeyboard()
    {
        if (!(GameList.Settings[2010].Enabled & RuntimeFlags2.Opacity < 1d))
        {
            bool selected;
            // Row moves stay in 0..3 and column moves are clamped to 0..9. The move sound plays
            // only when the position actually changes.
            if (StringCompare.Compare(InputState.Command, "UP", false) == 0 && keyboardRow > 0)
            {
                keyboardRow -= 1;
                SoundPlayer.Play(ref SoundPlayer.MoveSound);
            }

            if (StringCompare.Compare(InputState.Command, "DOWN", false) == 0 && keyboardRow < 3)
            {
                keyboardRow += 1;
                SoundPlayer.Play(ref SoundPlayer.MoveSound);
            }

            if (StringCompare.Compare(InputState.Command, "RIGHT", false) == 0)
            {
                keyboardColumn += 1;
                if (keyboardColumn > 9)
                {
                    keyboardColumn = 9;
                }
                else
                {
                    SoundPlayer.Play(ref SoundPlayer.MoveSound);
                }
            }

            if (StringCompare.Compare(InputState.Command, "LEFT", false) == 0)
            {
                keyboardColumn -= 1;
                if (keyboardColumn < 0)
                {
                    keyboardColumn = 0;
                }
                else
                {
                    SoundPlayer.Play(ref SoundPlayer.MoveSound);
                }
            }

            // At 1920 by 1080: keyboard width 1280, keySize 126, left 320, and top 1080 - 108 -
            // 512 = 460, so the four rows end one tenth of the height above the bottom. Screens
            // wider than 2:1 use half the width instead of two thirds.
            int keyboardWidth = Convert.ToInt32(AppState.ScreenWidth / 1.5);
            if ((double)AppState.ScreenWidth / (double)AppState.ScreenHeight > 2d)
            {
                keyboardWidth = Convert.ToInt32(AppState.ScreenWidth / 2d);
            }

            int keySize = Convert.ToInt32(keyboardWidth / 10d) - 2;
            int left = Convert.ToInt32((AppState.ScreenWidth - keyboardWidth) / 2d);
            int top = Convert.ToInt32(AppState.ScreenHeight - AppState.ScreenHeight / 10d - (keySize + 2) * 4);
            // One list is cleared and refilled for each row, so each HandleMenuInput call gets
            // only its own row's labels. selected tells it whether the cursor is on that row.
            ArrayList keys = new ArrayList();
            keys.Add("1");
            keys.Add("2");
            keys.Add("3");
            keys.Add("4");
            keys.Add("5");
            keys.Add("6");
            keys.Add("7");
            keys.Add("8");
            keys.Add("9");
            keys.Add("0");
            if (keyboardRow == 0)
            {
                selected = true;
                HandleMenuInput(left, top, keySize, keys, ref keyboardColumn, ref selected, 0, ref keyboardRow);
            }
            else
            {
                selected = false;
                HandleMenuInput(left, top, keySize, keys, ref keyboardColumn, ref selected, 0, ref keyboardRow);
            }

            top += keySize + 2;
            keys.Clear();
            keys.Add("Q");
            keys.Add("W");
            keys.Add("E");
            keys.Add("R");
            keys.Add("T");
            keys.Add("Y");
            keys.Add("U");
            keys.Add("I");
            keys.Add("O");
            keys.Add("P");
            if (keyboardRow == 1)
            {
                selected = true;
                HandleMenuInput(left, top, keySize, keys, ref keyboardColumn, ref selected, 1, ref keyboardRow);
            }
            else
            {
                selected = false;
                HandleMenuInput(left, top, keySize, keys, ref keyboardColumn, ref selected, 1, ref keyboardRow);
            }

            top += keySize + 2;
            keys.Clear();
            keys.Add("A");
            keys.Add("S");
            keys.Add("D");
            keys.Add("F");
            keys.Add("G");
            keys.Add("H");
            keys.Add("J");
            keys.Add("K");
            keys.Add("L");
            keys.Add("ENT");
            // FocusEnterKey is a one-shot request. It moves the cursor to ENT, the last key of row
            // 2, and is cleared here.
            if (AppState.FocusEnterKey)
            {
                AppState.FocusEnterKey = false;
                keyboardRow = 2;
                keyboardColumn = keys.Count - 1;
            }

            if (keyboardRow == 2)
            {
                selected = true;
                HandleMenuInput(left, top, keySize, keys, ref keyboardColumn, ref selected, 2, ref keyboardRow);
            }
            else
            {
                selected = false;
                HandleMenuInput(left, top, keySize, keys, ref keyboardColumn, ref selected, 2, ref keyboardRow);
            }

            // Row 3 holds nine keys, ending with SPC and DEL.
            top += keySize + 2;
            keys.Clear();
            keys.Add("Z");
            keys.Add("X");
            keys.Add("C");
            keys.Add("V");
            keys.Add("B");
            keys.Add("N");
            keys.Add("M");
            keys.Add("SPC");
            keys.Add("DEL");
            if (keyboardRow == 3)
            {
                selected = true;
                HandleMenuInput(left, top, keySize, keys, ref keyboardColumn, ref selected, 3, ref keyboardRow);
            }
            else
            {
                selected = false;
                HandleMenuInput(left, top, keySize, keys, ref keyboardColumn, ref selected, 3, ref keyboardRow);
            }
        }
    }
}
