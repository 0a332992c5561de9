/*
 * Drives the form's display: drawing and presenting each frame, tearing the display down,
 * rebuilding the game list on a worker thread while the screen keeps being drawn, fitting a
 * windowed form to the primary screen, and animating a message bar. The methods share static state
 * in AppState, AppHost, DisplayInfo, PendingInput and similar holders, so flags set elsewhere,
 * such as CurrentScreen, Windowed and rf, decide which path each call takes. RunMameListUpdate
 * calls RenderFrame, ShowOverlayText and ApplyLayout in a loop while its thread runs. ShowMessage
 * feeds DrawMessage, whose fade state persists across calls in axn, axo, axp and axq.
 * ShutdownDisplay sets shared references to null, and the null checks in the other methods then
 * skip drawing.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// Draws and presents one frame, or places the overlay controls, depending on the screen, the
    /// mode and several flags, then stores the elapsed ticks in AppState.ih. Every return above the
    /// last line leaves ih unchanged, so only paths that fall through are timed. When rf is set and
    /// forcePresent is false, nothing is drawn and only the timing is stored.
    /// </summary>
    private void RenderFrame(bool forcePresent, bool waitForVsync, bool reserved1, bool reserved2)
    {
        // Both stay zero unless AppState.sa is set, in which case they take a quarter of rx and rz
        // and shift the overlay controls by that amount.
        int offsetX = default, offsetY = default;
        int startTick = ReadTickCount();
        // Starts from FeatureFlags.c; waitForVsync clears it, and windowed mode sets it again
        // before it is read in the windowed screen-30 branch.
        bool skipVsync = FeatureFlags.c;
        if (waitForVsync)
        {
            skipVsync = false;
        }
        // When this ends up true, the overlay branch for screen 30 does nothing beyond the timing.
        var hideOverlay = BackupEnums.h;
        if (AppState.u)
        {
            hideOverlay = false;
        }

        // True only on screen 30 with th set; the non-short-circuit & evaluates both operands.
        bool videoMode = AppState.CurrentScreen == 30 & AppState.th;
        bool overlayHidden;
        // With alg clear, i counts as hidden when it is not visible; with alg set it never counts
        // as hidden.
        if (!alg)
        {
            overlayHidden = !i.Visible;
        }
        else
        {
            overlayHidden = false;
        }
        bool idle;
        // idle is true outright when i, g and j all count as hidden; otherwise it follows ei > 4,
        // so ei 5 gives true and 4 gives false.
        if (!(overlayHidden & !g.Visible & !j.Visible))
        {
            idle = AppState.ei > 4;
        }
        else
        {
            idle = true;
        }

        // In video mode while idle and with no capture pending in PendingInput.n, the frame only
        // calls ay when af() holds, and returns untimed.
        if (videoMode & idle && !PendingInput.n)
        {
            if (AppHost.c.af())
            {
                AppHost.c.ay();
            }
            return;
        }
        else
        {
            if (AppState.Windowed)
            {
                skipVsync = true;
            }
            if (!AppState.rf || forcePresent)
            {
                // The non-short-circuit | takes this branch unless the screen is 30 with th true;
                // that case goes to the overlay branch below.
                if (AppState.CurrentScreen != 30 | AppState.th != true)
                {
                    // When fh is set and the present is not forced, aj gets 1.0; for na 16 a
                    // second call passes 2.0 minus RuntimeFlags2.t, so t 0.25 gives 1.75, and with
                    // te and tg both set a third call passes 1.0 again.
                    if (AppState.fh && !forcePresent)
                    {
                        AppHost.c.aj(1.0d);
                        if (AppState.na == 16)
                        {
                            if (AppState.te)
                            {
                                AppHost.c.n(10, false);
                                AppHost.c.aj(2.0d - RuntimeFlags2.t);
                                if (AppState.tg)
                                {
                                    AppHost.c.aj(1.0d);
                                }
                            }
                            else
                            {
                                AppHost.c.o(10, false);
                                AppHost.c.aj(2.0d - RuntimeFlags2.t);
                            }
                        }
                    }
                    // The rest of this branch goes through AppHost.c, so a missing instance or a
                    // false af() ends the frame untimed.
                    if (AppHost.c is null || !AppHost.c.af())
                    {
                        return;
                    }
                    // The value from ai() chooses the draw rectangle below and is passed back to
                    // al after the al(0), al(90) and al(270) calls made while drawing aws.
                    var rotation = AppHost.c.ai();
                    if (DisplayInfo.j is not null)
                    {
                        AppHost.c.bq(DisplayInfo.j);
                    }
                    // & binds tighter than |, so this reads: not screen 30, and not screen 400
                    // with t exactly 1.0; aws is drawn only then, and only while AppHost.a is
                    // null.
                    if (!(AppState.CurrentScreen == 30 | (AppState.CurrentScreen == 400) & RuntimeFlags2.t == 1.0d) && AppHost.a is null)
                    {
                        // Without aws or its cbs the frame ends here, untimed and without
                        // presenting.
                        if (aws is null)
                        {
                            return;
                        }
                        if (aws.cbs is null)
                        {
                            return;
                        }
                        // The same ft and AppHost.i checks after the drawing close these calls
                        // with aws.av, EndPass and End, so each Begin has its End.
                        if (!AppState.ft)
                        {
                            if (AppHost.i)
                            {
                                aws.au();
                                AppHost.f.Begin();
                                AppHost.f.BeginPass(0);
                            }
                        }
                        // With fv set, aws is drawn twice, at al 90 and then al 270, into a
                        // rectangle whose y and height are both half of ah(); ah 600 gives
                        // Rectangle(0, 300, ag(), 300).
                        if (AppState.fv)
                        {
                            AppHost.c.al(90);
                            aws.q(new Rectangle(0, Convert.ToInt32(AppHost.c.ah() / 2.0d), AppHost.c.ag(), Convert.ToInt32(AppHost.c.ah() / 2.0d)), 255);
                            AppHost.c.al(270);
                            aws.q(new Rectangle(0, Convert.ToInt32(AppHost.c.ah() / 2.0d), AppHost.c.ag(), Convert.ToInt32(AppHost.c.ah() / 2.0d)), 255);
                            AppHost.c.al(0);
                        }
                        else
                        {
                            AppHost.c.al(0);
                            switch (rotation)
                            {
                                // A value of -1 draws over ScreenWidth by ScreenHeight with
                                // aws.cbn.e set only for this one call.
                                case -1:
                                    {
                                        aws.cbn.e = true;
                                        aws.q(new Rectangle(0, 0, AppState.ScreenWidth, AppState.ScreenHeight), 255);
                                        aws.cbn.e = false;
                                        break;
                                    }

                                // For 90 and 270 width and height trade places, so an 800x600
                                // screen gets an 800-high, 600-wide rectangle.
                                case 90:
                                case 270:
                                    {
                                        aws.q(new Rectangle(0, 0, AppState.ScreenHeight, AppState.ScreenWidth), 255);
                                        break;
                                    }

                                default:
                                    {
                                        // With ff set the target is 1.6 times the screen size, so
                                        // 800x600 becomes 1280x960; otherwise m maps a
                                        // screen-sized source onto a target of the same size.
                                        if (AppState.ff)
                                        {
                                            aws.q(new Rectangle(0, 0, Convert.ToInt32(AppState.ScreenWidth * 1.6d), Convert.ToInt32(AppState.ScreenHeight * 1.6d)), 255);
                                        }
                                        else
                                        {
                                            int targetWidth = AppState.ScreenWidth, targetHeight = AppState.ScreenHeight;
                                            aws.m(new Rectangle(0, 0, targetWidth, targetHeight), new Rectangle(0, 0, AppState.ScreenWidth, AppState.ScreenHeight), 255);
                                        }

                                        break;
                                    }
                            }
                        }

                        if (!AppState.ft)
                        {
                            if (AppHost.i)
                            {
                                aws.av();
                                AppHost.f.EndPass();
                                AppHost.f.End();
                            }
                        }
                    }
                    AppHost.c.al(rotation);
                    // A capture requested through PendingInput.n is taken on any screen but 400;
                    // the request stays pending for a later frame while it is deferred.
                    if (PendingInput.n & AppState.CurrentScreen != 400)
                    {
                        var captureNow = true;
                        // Since | binds tighter than &&, this means bs is not null and either
                        // still alive or fewer than 25 ticks have passed since bz; a null bs never
                        // defers.
                        if (AppState.bs is not null && AppState.bs.IsAlive | ReadTickCount() - AppState.bz < 25)
                        {
                            captureNow = false;
                        }
                        if (captureNow)
                        {
                            // The previous bitmap in PendingInput.o goes by ref to GraphicsUtil.a
                            // before it is replaced; m records whether this capture came from
                            // VideoPlayer on screen 30 or from aq(false).
                            GraphicsUtil.a(ref PendingInput.o);
                            if (AppState.CurrentScreen != 30)
                            {
                                PendingInput.m = false;
                                PendingInput.o = new Bitmap((Image)AppHost.c.aq(false));
                            }
                            else
                            {
                                PendingInput.m = true;
                                int windowHandle = Handle.ToInt32();
                                PendingInput.o = VideoPlayer.cid(windowHandle);
                            }
                            // Clearing n stops the capture from repeating on the next frame; l is
                            // set alongside it.
                            PendingInput.n = false;
                            PendingInput.l = true;
                            // In windowed mode an unfocused form is focused and brought to the
                            // front after the capture.
                            if (!IsFormFocused() && AppState.Windowed)
                            {
                                Focus();
                                BringToFront();
                            }
                        }
                    }
                    // Both modes share this branch when focused, with FeatureFlags.g set or the
                    // present forced, on any screen but 30: fewer than 3 ticks since axl calls
                    // sk(2) first, then ay runs when af() holds and axl takes the new tick.
                    if (!AppState.Windowed)
                    {
                        if ((IsFormFocused() || FeatureFlags.g || forcePresent) && AppState.CurrentScreen != 30)
                        {
                            if (ReadTickCount() - axl < 3)
                            {
                                sk(2);
                            }
                            if (AppHost.c.af())
                            {
                                AppHost.c.ay();
                            }
                            axl = ReadTickCount();
                            return;
                        }
                        else if (AppState.CurrentScreen != 30)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if ((IsFormFocused() || FeatureFlags.g || forcePresent) && AppState.CurrentScreen != 30)
                        {
                            if (ReadTickCount() - axl < 3)
                            {
                                sk(2);
                            }
                            if (AppHost.c.af())
                            {
                                AppHost.c.ay();
                            }
                            axl = ReadTickCount();
                            return;
                        }
                        else if (AppState.CurrentScreen != 30)
                        {
                            return;
                        }
                        else if (!(skipVsync || ang >= 60))
                        {
                            if (!ProcessLauncher.bpq)
                            {
                                try
                                {
                                    AppHost.c.j(8);
                                }
                                catch (Exception)
                                {
                                    ang += 1;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only on screen 30 with th set; places the g and i controls over the
                    // frame unless hideOverlay is true.
                    if (!hideOverlay)
                    {
                        // lm counts overlay frames and wraps to 0 once past 500; the increment
                        // below then makes it 1, which is the frame on which ba() can run, so that
                        // happens on each wrap, every 501 frames.
                        if (AppState.lm > 500)
                        {
                            AppState.lm = 0;
                        }

                        if (AppState.sa)
                        {
                            offsetX = Convert.ToInt32(AppState.rx / 4.0d);
                            offsetY = Convert.ToInt32(AppState.rz / 4.0d);
                        }

                        // While mk is set, g and the icon move up by pl.
                        var menuOffset = 0;

                        if (AppState.mk)
                        {
                            menuOffset = AppState.pl;
                        }

                        // g is placed only when mk is clear or mw is set, lg is clear or
                        // ForceLaunch is set, and fn is set.
                        if (!AppState.mk || AppState.mw)
                        {
                            if (!AppState.lg || AppState.ForceLaunch)
                            {
                                if (AppState.fn)
                                {
                                    if (alg)
                                    {
                                        // g is moved only while hidden or when BackgroundSlots.l
                                        // or m is set. Left is the right edge minus 50 scaled
                                        // units, bqs.cbn.a() and 5 scaled units; width 800, hw 1.0
                                        // and a() 100 give 800 - 50 - 105 = 645, and Width then
                                        // becomes 155.
                                        if (!g.Visible || BackgroundSlots.l || BackgroundSlots.m)
                                        {
                                            g.Enabled = false;
                                            g.Visible = true;
                                            g.Left = offsetX + AppState.ScreenWidth - Convert.ToInt32(50.0d * AppState.hw) - (DisplayInfo.bqs.cbn.a() + Convert.ToInt32(5.0d * AppState.hw));
                                            g.Top = offsetY + Convert.ToInt32(42.0d * AppState.hw) - menuOffset;
                                            g.Height = DisplayInfo.eq.cbn.b() + 1 + offsetY;
                                            g.Width = AppState.ScreenWidth - g.Left;
                                            g.BringToFront();
                                        }
                                        // es.ag gets bqs at the right edge minus 50 scaled units,
                                        // with 32768 OR'd into ew; the icon below uses the same x
                                        // that g.Left gets.
                                        DisplayInfo.es.ag(offsetX + AppState.ScreenWidth - Convert.ToInt32(50.0d * AppState.hw), offsetY + Convert.ToInt32(42.0d * AppState.hw) - menuOffset, DisplayInfo.bqs, DisplayInfo.ew | 32768);
                                    }
                                    else if (g.Visible)
                                    {
                                        g.Visible = false;
                                    }
                                }
                            }
                        }

                        // The icon needs alg set and a clear c flag on the ll entry at
                        // EmulatorConfig.CurrentIndex.
                        var showStatusIcon = alg;
                        if (showStatusIcon)
                        {
                            showStatusIcon = !AppState.ll[EmulatorConfig.CurrentIndex].c;
                        }
                        if (showStatusIcon)
                        {
                            if (!AppState.mk || AppState.mw)
                            {
                                if (AppState.fn)
                                {
                                    DisplayInfo.es.ag(offsetX + AppState.ScreenWidth - Convert.ToInt32(50.0d * AppState.hw) - (DisplayInfo.bqs.cbn.a() + Convert.ToInt32(5.0d * AppState.hw)), offsetY + Convert.ToInt32(42.0d * AppState.hw) - menuOffset, DisplayInfo.eq, DisplayInfo.ew | 32768);
                                }
                            }
                        }

                        if (!hideOverlay)
                        {
                            if (alg)
                            {
                                // i spans the full screen width from the offset origin; its height
                                // is bm.cbn.b() plus 5 plus offsetY, so b() 40 with no offset
                                // gives 45.
                                if (!i.Visible || BackgroundSlots.l || BackgroundSlots.m)
                                {
                                    i.Enabled = false;
                                    i.Left = offsetX;
                                    i.Top = offsetY;
                                    i.Height = DisplayInfo.bm.cbn.b() + 5 + offsetY;
                                    i.Width = AppState.ScreenWidth;
                                    i.Visible = true;
                                    i.BringToFront();
                                }
                            }
                            else if (i.Visible)
                            {
                                i.Visible = false;
                            }
                        }

                        AppState.lm = AppState.lm + 1;

                        // ba() runs only full-screen, with the current entry's c flag clear, on
                        // the frame where lm has just become 1.
                        if (!AppState.Windowed & !AppState.ll[EmulatorConfig.CurrentIndex].c && AppState.lm == 1)
                        {
                            AppHost.c.ba();
                        }
                    }
                }
            }
        }

        // Stored only when no earlier return was taken, so untimed frames keep the previous value.
        AppState.ih = ReadTickCount() - startTick;
    }

    /// <summary>
    /// Releases the display objects and hides or minimizes the form; restart skips cache clearing,
    /// logging and minimizing so the display can be created again. Past the first block it does
    /// nothing when RuntimeFlags.e or BackgroundSlots.e is set or the form is already hidden. Most
    /// disposal steps swallow their exceptions, so later steps still run.
    /// </summary>
    private void ShutdownDisplay(bool restart)
    {
        try
        {
            // ayz is called only on a full shutdown with InputState.z and AppOptions.bhi set; each
            // call has its own try, so the second runs even if the first throws.
            if (InputState.z && !restart && AppOptions.bhi)
            {
                try
                {
                    ayz.b(true);
                }
                catch (Exception)
                {
                }
                try
                {
                    ayz.a(false);
                }
                catch (Exception)
                {
                }
            }
        }
        catch (Exception)
        {
        }

        if (!RuntimeFlags.e && !BackgroundSlots.e && Visible)
        {
            AppState.@in = false;

            if (!restart)
            {
                ClearCaches();
            }

            if (!restart)
            {
                Logger.h("Shutting down display");
            }

            ReleaseResources(true, false);

            // mj, SearchText and MediaPaths.ch are reset here and again after the form has been
            // minimized or hidden.
            AppState.mj = -20;
            AppState.SearchText = "";
            MediaPaths.ch = "";
            RuntimeFlags2.x = RuntimeFlags2.boy;
            // fe and fd take the screen size only while fe is still 0, so a size stored earlier is
            // kept.
            if (AppState.fe == 0)
            {
                AppState.fe = AppState.ScreenWidth;
                AppState.fd = AppState.ScreenHeight;
            }
            AppHost.j.aa = true;

            // On a full shutdown of a form that is not minimized, windowed mode calls px and the
            // window state is saved in amf.
            if (!restart && WindowState != FormWindowState.Minimized)
            {
                if (AppState.Windowed)
                {
                    px();
                }
                amf = WindowState;
            }

            // bj gives the last index and the loop includes it; DisplayInfo.a receives each
            // non-null slot by ref.
            var lastIndex = StringUtil.bj(DisplayInfo.aq);
            for (int index = 0; index <= lastIndex; index++)
            {
                if (DisplayInfo.aq[index] is not null)
                {
                    DisplayInfo.a(ref DisplayInfo.aq[index]);
                }
            }

            if (DisplayInfo.j is not null)
            {
                DisplayInfo.j.Dispose();
                DisplayInfo.j = null;
            }
            if (DisplayInfo.eg is not null)
            {
                DisplayInfo.eg.y();
                DisplayInfo.eg = null;
            }

            if (DisplayInfo.ej is not null)
            {
                DisplayInfo.ej.y();
                DisplayInfo.ej = null;
            }

            DisplayInfo.a(ref DisplayInfo.el);
            // Clearing AppHost.i before f is disposed means RenderFrame no longer enters its Begin
            // and End calls around aws.
            AppHost.h = false;
            AppHost.i = false;
            if (AppHost.f is not null)
            {
                try
                {
                    AppHost.f.Dispose();
                }
                catch (Exception)
                {
                }
                try
                {
                    AppHost.f = null;
                }
                catch (Exception)
                {
                }
            }

            if (AppHost.g is not null)
            {
                try
                {
                    AppHost.g.Dispose();
                }
                catch (Exception)
                {
                }

                try
                {
                    AppHost.g = null;
                }
                catch (Exception)
                {
                }
            }

            // With aws null, RenderFrame returns before drawing.
            if (aws is not null)
            {
                aws.y();
                aws = null;
            }

            if (DisplayInfo.f is not null)
            {
                DisplayInfo.f.y();
                DisplayInfo.f = null;
            }

            if (AppHost.c is not null)
            {
                // While aul is alive the loop checks it up to 3001 times (0 through 3000) with no
                // wait between checks, then sk(1) is called whether or not it has finished.
                if (aul is not null)
                {
                    var maxChecks = 3000;
                    for (var check = 0; check <= maxChecks; check++)
                    {
                        if (!aul.IsAlive)
                        {
                            break;
                        }
                    }
                    sk(1);
                }

                // js, ab(this) and clearing AppHost.c each sit in their own try; once c is null,
                // RenderFrame, DrawMessage and RunMameListUpdate skip their drawing.
                try
                {
                    js(true, false, true);
                }
                catch (Exception)
                {
                }
                try
                {
                    AppHost.c.ab(this);
                }
                catch (Exception)
                {
                }
                try
                {
                    AppHost.c = null;
                }
                catch (Exception)
                {
                }

                try
                {
                    if (AppHost.e is not null)
                    {
                        try
                        {
                            AppHost.e.Dispose();
                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                            AppHost.e = null;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // A full shutdown minimizes the form with MinimizeBox enabled, unless
            // ProcessLauncher.g() is true.
            if (!restart && !ProcessLauncher.g())
            {
                MinimizeBox = true;
                dp();
                WindowState = FormWindowState.Minimized;
            }

            dp();
            // A full shutdown hides the form unless g() holds; a restart hides it only full-screen
            // with neither iy nor iz set and g() false.
            if (!restart)
            {
                if (!ProcessLauncher.g())
                {
                    Visible = false;
                }
            }
            else if (!AppState.Windowed & !(AppState.iy | AppState.iz) && !ProcessLauncher.g())
            {
                Visible = false;
            }

            AppState.mj = -20;
            AppState.SearchText = "";
            MediaPaths.ch = "";

            // ResetInputState and dp run twice, alternating.
            ResetInputState();
            dp();
            ResetInputState();
            dp();

            if (!restart)
            {
                Logger.h("Shutting down display done");
            }
        }
    }

    /// <summary>
    /// Rebuilds the game list on a foreground thread running RebuildGameList while this thread
    /// keeps pumping and redrawing, then resets state to screen 0. It does nothing while amv is
    /// alive. Each call first lowers RuntimeFlags2.t by w and returns until t drops below -1.0, so
    /// the rebuild begins only on a later call.
    /// </summary>
    private void RunMameListUpdate()
    {
        bool updateRunning = false;
        if (amv is not null && amv.IsAlive)
        {
            updateRunning = true;
        }

        if (!updateRunning)
        {
            // na 5 becomes 15; LayoutMenuItems runs first when AppHost.c exists and d is clear.
            if (AppState.na == 5)
            {
                if (AppHost.c != null && !RuntimeFlags2.d)
                {
                    LayoutMenuItems(false);
                }
                AppState.na = 15;
            }

            AppState.nv = 0;

            // With t 1.0 and w 0.25, calls return at 0.75 down through -1.0, and the ninth call,
            // reaching -1.25, goes on to the rebuild.
            RuntimeFlags2.t -= RuntimeFlags2.w;

            if (RuntimeFlags2.t >= -1.0d)
            {
                AppState.rf = false;
                return;
            }

            AppState.rf = false;

            if (ImageLoader.d() == 1)
            {
                AppState.jh = BackupEnums.BakSelected.notselected;
            }

            // When the configured launcher is sleep.exe or demo.exe, the list rebuild is skipped,
            // its request ends as after a rebuild, and the state goes straight to 16.
            if (StringCompare.a(StringUtil.aj(AppOptions2.p), "sleep.exe", false) == 0 || StringCompare.a(StringUtil.aj(AppOptions2.p), "demo.exe", false) == 0)
            {
                AppState.ib = false;
                AppState.mm = false;
                AppState.na = 16;
                return;
            }

            // ReleaseResources and awg are set before the thread starts; e and d stay disabled
            // until the rebuild ends.
            ReleaseResources(true, false);
            awg = true;
            amv = new Thread(new ThreadStart(RebuildGameList));
            amv.Priority = ThreadPriority.AboveNormal;
            amv.IsBackground = false;
            amv.Start();
            e.Enabled = false;
            d.Enabled = false;

            // Paired with the end time after the loop to log how long the rebuild took.
            var startTime = StringUtil.bq();

            sk(350);

            // Each pass calls sk(22) and dp and clears rf so RenderFrame's drawing path stays
            // open; each drawing step has its own try, so one failure does not end the loop.
            while (amv.IsAlive)
            {
                sk(22);

                dp();

                AppState.rf = false;

                if (AppHost.c != null)
                {
                    if (WindowState != FormWindowState.Minimized)
                    {
                        try
                        {
                            try
                            {
                                if (AppHost.c != null)
                                {
                                    // aj(1.0) and bzt 255 are set before and after each drawing
                                    // step; ShowOverlayText and ApplyLayout run when af() holds,
                                    // and RenderFrame(true) only when it does not.
                                    AppHost.c.aj(1.0d);
                                    AppHost.c.bzt = 255;
                                }
                            }
                            catch (Exception)
                            {
                            }
                            if (AppHost.c.af())
                            {
                                ShowOverlayText(amb);
                            }
                            try
                            {
                                if (AppHost.c != null)
                                {
                                    AppHost.c.aj(1.0d);
                                    AppHost.c.bzt = 255;
                                }
                            }
                            catch (Exception)
                            {
                            }
                            if (AppHost.c.af())
                            {
                                ApplyLayout(false, true, false);
                            }
                            try
                            {
                                if (!AppHost.c.af())
                                {
                                    RenderFrame(true);
                                }
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                if (AppHost.c != null)
                                {
                                    AppHost.c.aj(1.0d);
                                    AppHost.c.bzt = 255;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        catch (Exception)
                        {
                        }

                        // When AppState.a() returns false, the worker is interrupted and the wait
                        // ends; the reset below then runs while the thread may still be alive.
                        if (!AppState.a())
                        {
                            try
                            {
                                amv.Interrupt();
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                amv.Interrupt();
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                amv.Interrupt();
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        }
                    }
                    try
                    {
                        ManageWindowState();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // With no AppHost.c the pass calls sk(80) instead of drawing.
                    sk(80);
                }
            }

            var endTime = StringUtil.bq();

            // The log calls the first bn result minutes and the second seconds; bm moves startTime
            // forward by the minutes first, so seconds count only the remainder, as in 130 seconds
            // logged as 2 minutes, 10 seconds.
            var minutes = Math.Abs(StringUtil.bn(8, startTime, endTime, 1, 1));
            startTime = StringUtil.bm(8, minutes, startTime);
            var seconds = Math.Abs(StringUtil.bn(9, startTime, endTime, 1, 1));

            Logger.h("MAME list update took " + minutes.ToString() + " minutes, " + seconds.ToString() + " seconds.");

            // Returns to screen 0 with na 16, ol and nk 1, and clears aa on GameList.i at index 1,
            // the new ol.
            AppState.MediaType = "";
            AppState.te = false;
            AppState.CurrentScreen = 0;
            AppState.na = 16;
            AppState.tg = false;
            AppState.th = false;
            AppState.mm = false;
            AppState.ol = 1;
            AppState.nk = 1;
            AppState.mj = -20;
            GameList.i[AppState.ol].aa = "";
            dp();
            AppState.rf = false;
            // One more overlay, layout and forced frame is drawn, unless minimized, so the
            // finished state is shown before the list changes.
            if (WindowState != FormWindowState.Minimized)
            {
                try
                {
                    ShowOverlayText(amb);
                    ApplyLayout(false, false, false);
                    try
                    {
                        RenderFrame(true);
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }

            try
            {
                ManageWindowState();
            }
            catch (Exception)
            {
            }
            // e is enabled again and the line logged only when DisplayCount.b is above 0; d is
            // always enabled.
            als = true;
            amn.X = 6000;
            awg = false;
            if (DisplayCount.b > 0)
            {
                e.Enabled = true;
                Logger.h("Attract Mode Re-Enabled");
            }
            d.Enabled = true;
            AppState.nv = 0;
            AppState.ks = false;
            gr("", "", "", false, false);
            AppState.MediaType = "";
            AppState.LastMediaType = "";
            AppState.ib = false;
            ChangeScreen(0, true, false, false);
            // A rebuild at the start (-listupdate) ends before the splash: its end shows this list, not the main menu.
            AppState.og = AppState.CurrentScreen;
            // ControlProfiles.d, e and f are replaced with new two-element arrays whose entries
            // are null.
            AppState.oh = true;
            AppHost.j.aa = true;
            ShowMessage(Resources.AppSettings.aq);
            ControlProfiles.d = new string[2];
            ControlProfiles.e = new string[2];
            ControlProfiles.f = new string[2];
        }
    }

    /// <summary>
    /// Clamps a windowed, normal-state form to the primary screen and a minimum size, makes the
    /// drawing size even, then resets cached image resolutions and calls jb. Runs only when di is
    /// clear and in is set, and any exception ends it silently. On screen 400 only px runs and
    /// AppHost.q is set.
    /// </summary>
    private void FitWindowToScreen()
    {
        KeyboardInput.wx windowRect = default;
        if (!AppState.di && AppState.@in)
        {
            // When bpq is set, the four Left and Top clamps below are skipped, but the size clamps
            // still apply.
            var keepPosition = ProcessLauncher.bpq;
            try
            {
                if (AppState.Windowed && AppState.@in && WindowState != FormWindowState.Maximized && WindowState != FormWindowState.Minimized)
                {
                    anf = true;
                    if (AppState.CurrentScreen == 400)
                    {
                        px();
                        AppHost.q = true;
                        return;
                    }
                    if (AppState.CurrentScreen == 400)
                    {
                        BackgroundSlots.l = true;
                    }
                    // The size is clamped first so the position clamps can use it: Left 1800 with
                    // Width 400 on a 1920-wide screen becomes 1520.
                    if (Width > Screen.PrimaryScreen.Bounds.Width)
                    {
                        Width = Screen.PrimaryScreen.Bounds.Width;
                    }
                    if (Height > Screen.PrimaryScreen.Bounds.Height)
                    {
                        Height = Screen.PrimaryScreen.Bounds.Height;
                    }
                    if (Left < 0 & !keepPosition)
                    {
                        Left = 0;
                    }
                    if (Top < 0 & !keepPosition)
                    {
                        Top = 0;
                    }
                    if (Left + Width > Screen.PrimaryScreen.Bounds.Width & !keepPosition)
                    {
                        Left = Screen.PrimaryScreen.Bounds.Width - Width;
                    }
                    if (Top + Height > Screen.PrimaryScreen.Bounds.Height & !keepPosition)
                    {
                        Top = Screen.PrimaryScreen.Bounds.Height - Height;
                    }
                    var compactMode = false;
                    // The minimum is 320x240 when d, h together with dy, or dz is set, and 640x480
                    // otherwise.
                    if (RuntimeFlags2.d || (BackupEnums.h & AppState.dy) || AppState.dz || compactMode)
                    {
                        if (Width < 320)
                        {
                            Width = 320;
                        }
                        if (Height < 240)
                        {
                            Height = 240;
                        }
                    }
                    else
                    {
                        if (Width < 640)
                        {
                            Width = 640;
                        }
                        if (Height < 480)
                        {
                            Height = 480;
                        }
                    }
                    AppState.mj = -20;
                    // Left or Top past the screen edge goes back to 0; this can happen when
                    // keepPosition skipped the earlier clamps.
                    if (Left > Screen.PrimaryScreen.Bounds.Width)
                    {
                        Left = 0;
                    }
                    if (Top > Screen.PrimaryScreen.Bounds.Height)
                    {
                        Top = 0;
                    }
                    // Width comes from the form minus iv, height from the d minus b fields of the
                    // rectangle bj fills for control l.
                    AppState.ScreenWidth = Width - AppState.iv;
                    l.Left = 0;
                    l.Top = 0;
                    l.Height = ClientSize.Height;
                    var clientHandle = l.Handle;
                    KeyboardInput.bj(clientHandle, ref windowRect);
                    AppState.ScreenHeight = windowRect.d - windowRect.b;
                    // Odd sizes are raised by one together with the form: 601 gives 300.5 against
                    // Convert.ToInt32's 300, so it becomes 602 and the form grows by 1.
                    while (AppState.ScreenWidth / 2.0d != Convert.ToInt32(AppState.ScreenWidth / 2.0d))
                    {
                        AppState.ScreenWidth++;
                        Width += 1;
                    }
                    while (AppState.ScreenHeight / 2.0d != Convert.ToInt32(AppState.ScreenHeight / 2.0d))
                    {
                        AppState.ScreenHeight++;
                        Height += 1;
                    }
                    fn();
                    // sx is ScreenWidth minus the distance between 256 + pg and ScreenWidth; width
                    // 800 with pg 0 gives 800 - 544 = 256, and pg 600 gives 800 - 56 = 744.
                    AppState.sx = AppState.ScreenWidth - Math.Abs(256 + AppState.pg - AppState.ScreenWidth) * 1;
                    try
                    {
                        px();
                        amg = false;
                        amh = false;
                        // The three cached Res values are set to "0" in ConfigStore, and ay() is
                        // tried, before jb runs.
                        AppState.ConfigStore.b("CachedImagesMenuFont", "Res", "0");
                        AppState.ConfigStore.b("CachedImages", "Res", "0");
                        AppState.ConfigStore.b("CachedImages", "bakRes", "0");
                        try
                        {
                            AppHost.c.ay();
                        }
                        catch (Exception)
                        {
                        }
                        // jb's first argument is false on screen 30 and true on every other
                        // screen; the other arguments match.
                        if (AppState.CurrentScreen == 30)
                        {
                            jb(false, true, false, true, 0, 0, 0, true, true, false);
                        }
                        else
                        {
                            jb(true, true, false, true, 0, 0, 0, true, true, false);
                            var isDvd = AppState.CurrentScreen == 400 & StringCompare.a(BackgroundSlots.j, "DVD", false) == 0;
                            if (isDvd)
                            {
                                AppHost.c.al(-1);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Sets or continues the message and draws in the same call.
    /// </summary>
    private void ShowMessage(string message)
    {
        DrawMessage(message, true);
    }

    /// <summary>
    /// Advances a message bar one step per call: axn holds the phase (0 idle, 1 rising, 2 falling),
    /// axo the alpha, axp the text and axq a position that drops each call. With RuntimeFlags2.k
    /// set, non-empty text is only stored in ql. With draw false the state advances but nothing is
    /// drawn. Exceptions are swallowed.
    /// </summary>
    public void DrawMessage(string message, bool draw)
    {
        try
        {
            if (RuntimeFlags2.k)
            {
                if (StringCompare.a(message, "", false) != 0)
                {
                    AppState.ql = message;
                }
            }
            else
            {
                // Any of ft, fu, fv, ks or kt, a missing AppHost.c, both ad() and AppHost.a null,
                // or a false af() stops the call with no state change.
                if (AppState.ft | AppState.fu | AppState.fv | AppState.ks | AppState.kt)
                {
                    return;
                }
                if (AppHost.c == null)
                {
                    return;
                }
                if (AppHost.c.ad() is null && AppHost.a is null)
                {
                    return;
                }
                if (!AppHost.c.af())
                {
                    return;
                }
                // Non-empty text that differs from axp, or any non-empty text while idle, restarts
                // the rise; replacing a different message that is still rising starts at alpha 50,
                // otherwise at 0. Empty or repeated text continues the current phase, and returns
                // when idle.
                if (StringCompare.a(message, "", false) != 0 && (StringCompare.a(message, axp, false) != 0 || axn == 0))
                {
                    if ((StringCompare.a(axp, "", false) != 0) & (StringCompare.a(message, axp, false) != 0) & axn == 1)
                    {
                        axo = 50;
                    }
                    else
                    {
                        axo = 0;
                    }
                    axn = 1;
                    axp = message;
                    axq = AppState.ScreenWidth - 100;
                }
                else if (axn == 0)
                {
                    return;
                }
                // Alpha rises by 2 per call up to 170, then falls by 2 to 0; from 0 it reaches 170
                // after 85 calls, and the phase changes on the call after each end is reached.
                if (axn == 1)
                {
                    if (axo + 2 > 170)
                    {
                        axo = 170;
                        axn = 2;
                    }
                    else
                    {
                        axo += 2;
                    }
                }
                else if (axo - 2 < 0)
                {
                    axo = 0;
                    axn = 0;
                }
                else
                {
                    axo -= 2;
                }
                // axq drops by ScreenWidth/130 rounded each call, plus 1 when ScreenWidth/320
                // rounds below 1: 800 drops 6, while 100 drops 1 + 1.
                axq -= Convert.ToInt32(AppState.ScreenWidth / 130.0d);
                if (Convert.ToInt32(AppState.ScreenWidth / 320.0d) < 1)
                {
                    axq -= 1;
                }
                if (!draw)
                {
                    return;
                }
                if (AppHost.c == null)
                {
                    return;
                }
                if (DisplayInfo.ay == null)
                {
                    return;
                }
                if (DisplayInfo.bqq == null)
                {
                    return;
                }
                // The band runs from x -80 over ScreenWidth + 160 at alpha axo + 25, at most 195;
                // height 600 gives y 600 - 56 - 7 = 537 and band height 143.
                DisplayInfo.ay.m(new Rectangle(-80, AppState.ScreenHeight - Convert.ToInt32(AppState.ScreenHeight / 11.0d * 1.02) - 7, AppState.ScreenWidth + 160, Convert.ToInt32(AppState.ScreenHeight / 4.2d)), new Rectangle(0, 0, DisplayInfo.ay.cbn.a(), DisplayInfo.ay.cbn.b()), (byte)(axo + 25));
                // The text sits at y ScreenHeight - ScreenHeight/11 - 7, 538 for height 600; rw
                // gets x 11 and 4 extra pixels down, while bqq gets x 7 and a size of
                // ScreenHeight/10.8, 56 for 600.
                if (ProcessLauncher.b())
                {
                    rw(11, AppState.ScreenHeight - Convert.ToInt32(AppState.ScreenHeight / 11.0d) - 7 + 4, axp, axo);
                }
                else
                {
                    DisplayInfo.bqq.a(axp, 7f, AppState.ScreenHeight - Convert.ToInt32(AppState.ScreenHeight / 11.0d) - 7, Convert.ToInt32(AppState.ScreenHeight / 10.8d), false, Color.FromArgb(axo, 255, 255, 255));
                }
            }
        }
        catch (Exception)
        {
        }
    }
}
