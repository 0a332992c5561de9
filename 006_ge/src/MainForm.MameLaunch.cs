/*
 * Launches the game at GameList.i[AppState.ol] in an external emulator and waits for it to end. It
 * picks and publishes the game entry, may show overlay labels and a control-panel preview loop,
 * and chooses a route code that either hands the launch to another path or continues here. On the
 * normal path it builds MAME switches (volume, refresh sync, video driver, bezel artwork,
 * rotation) and writes a batch file, DATA\runitgame.bat, for one of six emulator branches. It runs
 * that batch through cmd.exe, polls the returned process id while checking input, idle and
 * play-time limits, then closes leftover emulator processes and restores stats, plug-in notices
 * and process priority. Nearly all state is shared through static classes such as AppState,
 * GameList, RuntimeFlags and EmulatorConfig.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// extraArgs is used only in the standard MAME branch, where it is appended after every
    /// computed switch. The demo.exe, alternate, Model 2, Model 3, AAE and Zinc command lines never
    /// include it.
    /// </summary>
    private void LaunchGame(string extraArgs = "")
    {
        // Set from pv(0) inside the wait loop when InputState.@as is on. Once true, it ends the
        // wait loop at the next exit test.
        bool exitRequested = false;
        // Filled from GameList.q only after the game has ended, then passed to AudioPlayer.a with
        // the route flag.
        AudioPlayer.LaunchRequest request = default;
        // Holds the expanded MAME command line. Only the standard MAME branch assigns it; every
        // other branch leaves it empty.
        string mameCommand = "";
        try
        {
            // The current priority class goes into the field apg so each exit path can put it back
            // after the frontend drops itself to Idle further down. A failed read is ignored and
            // leaves apg at its earlier value.
            apg = Process.GetCurrentProcess().PriorityClass;
        }
        catch (Exception)
        {
        }
        try
        {
            // Same as above for the priority-boost flag, saved in aph.
            aph = Process.GetCurrentProcess().PriorityBoostEnabled;
        }
        catch (Exception)
        {
        }
        // These defaults can be replaced by the AppOptions2.q / AppOptions2.r pair when the
        // selected entry's r field is "OTHERMAME".
        string mameDir = AppOptions2.o;
        string mameExe = AppOptions2.p;
        // AppFlags.c is cleared here because the wait loop treats a true value as a request to
        // leave. A stale true would end the game almost at once.
        AppFlags.c = false;
        global::AppState.ks = true;
        // startTime is handed to qn for the stats write at the end. lastActivity is stamped again
        // just before launch and on each detected key press, and drives the idle timeout.
        DateTime startTime = StringUtil.bq();
        DateTime lastActivity = StringUtil.bq();
        // The return values of these six blb calls are discarded. Codes 50, 52 and 54 are queried
        // again in the wait loop's exit test.
        KeyboardInput.blb(50);
        KeyboardInput.blb(51);
        KeyboardInput.blb(52);
        KeyboardInput.blb(53);
        KeyboardInput.blb(54);
        KeyboardInput.blb(55);
        global::AppState.mm = true;
        global::AppState.CurrentGameInfo.blr = Resources.AppSettings.ip;
        string romName;
        string gameTitle;
        // When awd, ForceLaunch or screen 700 is set, GameList.q is launched as it stands.
        // Otherwise the selected entry is copied into GameList.q. Either way GameList.q describes
        // the launched game afterwards, and the profile checks and exit request read from it. Most
        // command-building code reads GameList.i[AppState.ol] directly.
        if (awd || global::AppState.ForceLaunch || global::AppState.CurrentScreen == 700)
        {
            global::AppState.CurrentGameInfo.b = GameList.q.e;
            romName = GameList.q.d;
            gameTitle = GameList.q.e;
            global::AppState.ep = GameList.q;
        }
        else
        {
            global::AppState.CurrentGameInfo.b = GameList.i[global::AppState.ol].e;
            GameList.q = GameList.i[global::AppState.ol];
            romName = GameList.i[global::AppState.ol].d;
            gameTitle = GameList.i[global::AppState.ol].e;
            global::AppState.ep = GameList.i[global::AppState.ol];
        }
        // The catch waits via sk(24) and repeats the same five assignments once. A second failure
        // is not caught and leaves the method.
        try
        {
            global::AppState.SelectedGameName = global::AppState.CurrentGameInfo.b;
            global::AppState.er = global::AppState.CurrentGameInfo.b;
            global::AppState.es = romName;
            global::AppState.eq = "MAME";
            global::AppState.eo = global::AppState.CurrentGameInfo.b;
        }
        catch (Exception)
        {
            this.sk(24);
            global::AppState.SelectedGameName = global::AppState.CurrentGameInfo.b;
            global::AppState.er = global::AppState.CurrentGameInfo.b;
            global::AppState.es = romName;
            global::AppState.eq = "MAME";
            global::AppState.eo = global::AppState.CurrentGameInfo.b;
        }
        Bitmap controlPanelBitmap = null;
        // The three-flag guard (RuntimeFlags.e, BackgroundSlots.e, ProcessLauncher.bpn all false)
        // recurs throughout the method and gates every on-screen and sound step. Background
        // launches skip all of them.
        if (!RuntimeFlags.e && !BackgroundSlots.e && !ProcessLauncher.bpn)
        {
            if (global::AppState.bk)
            {
                string headerText = "";
                string titleText = "";
                string infoText = "";
                string optionsText = "";
                // Labels are built only off screen 700 and when ScreenHeight exceeds 288. On
                // screens 7 and 60 the title comes from GameList.q, otherwise from the selected
                // entry. The options text is the entry's i field unchanged.
                if (global::AppState.CurrentScreen != 700 && global::AppState.ScreenHeight > 288)
                {
                    headerText = string.Concat(Resources.AppSettings.ha, " ", GameList.i[global::AppState.ol].d);
                    if (global::AppState.CurrentScreen == 7 || global::AppState.CurrentScreen == 60)
                    {
                        titleText = StringUtil.al(GameList.q.e, 70);
                    }
                    else
                    {
                        titleText = StringUtil.al(GameList.i[global::AppState.ol].e, 70);
                    }
                    infoText = StringUtil.al(string.Concat(GameList.i[global::AppState.ol].f, "  ", GameList.i[global::AppState.ol].g), 50);
                    optionsText = GameList.i[global::AppState.ol].i;
                    this.DrawOverlayLabels(optionsText, headerText, titleText, infoText, false);
                }
            }
        }
        if (!RuntimeFlags.e && !BackgroundSlots.e && !ProcessLauncher.bpn)
        {
            // A value of exactly 1 marks the first pass: a sound plays, t drops to 0.89 and
            // notifier 14 may fire. With AppFlags.d set, the notification is skipped whenever a
            // control profile will be shown later, because this condition is the exact negation of
            // the showControls test further down.
            if (RuntimeFlags2.t == 1)
            {
                SoundPlayer.a(ref SoundPlayer.n);
                RuntimeFlags2.t = 0.89;
                if (AppFlags.d)
                {
                    bool hasRomProfile = StringCompare.a(ControlProfiles.GameDatabase.a(GameList.q.d, "gamename", ""), "", false) != 0;
                    bool hasParentProfile = StringCompare.a(ControlProfiles.GameDatabase.a(GameList.q.o, "gamename", ""), "", false) != 0;
                    if (!hasRomProfile && !hasParentProfile && (GameList.q.u != 1000 || StringCompare.a(ControlProfiles.GameDatabase.a("neogeo", "gamename", ""), "", false) == 0))
                    {
                        AppHost.NotifierCore.o(14, true);
                    }
                }
                else
                {
                    AppHost.NotifierCore.o(14, true);
                }
            }
            // While t stays above -0.5 the method subtracts 0.06 and returns without launching.
            // Starting from 1, t becomes 0.89 and then about 0.83 on the first call, and reaches
            // about -0.55 on the 24th call. So only the 25th call gets past this point, assuming
            // floating-point drift does not shift a step. Any t already at or below -0.5 goes
            // straight through.
            if (RuntimeFlags2.t > -0.5)
            {
                RuntimeFlags2.t -= 0.06;
                return;
            }
            // Up to three help parts are joined in this order: Resources q when @as is set,
            // Resources r when at is set, then the HelpText config value. Each part after the
            // first is preceded by two StringUtil.bsz values. The result is passed to sf only when
            // non-empty.
            if (InputState.ao || StringCompare.a(global::AppState.ConfigStore.cfl("HelpText", ""), "", false) != 0)
            {
                string helpText = "";
                if (InputState.@as)
                {
                    helpText = string.Concat(helpText, Resources.AppSettings.q);
                }
                if (InputState.at)
                {
                    if (StringCompare.a(helpText, "", false) != 0)
                    {
                        helpText = string.Concat(helpText, StringUtil.bsz, StringUtil.bsz);
                    }
                    helpText = string.Concat(helpText, Resources.AppSettings.r);
                }
                if (StringCompare.a(global::AppState.ConfigStore.cfl("HelpText", ""), "", false) != 0)
                {
                    if (StringCompare.a(helpText, "", false) != 0)
                    {
                        helpText = string.Concat(helpText, StringUtil.bsz, StringUtil.bsz);
                    }
                    helpText = string.Concat(helpText, global::AppState.ConfigStore.cfl("HelpText", ""));
                }
                if (StringCompare.a(helpText, "", false) != 0)
                {
                    this.sf(helpText, 10);
                }
            }
            // AppState.bw is cleared and RuntimeFlags.d raised before the pre-launch setup begins.
            global::AppState.bw = false;
            RuntimeFlags.d = true;
            if (!BackgroundSlots.e)
            {
                if (AppFlags.d)
                {
                    try
                    {
                        // With AppFlags.d set, the bc() result is stored in CurrentGameInfo.h. A
                        // throwing bc() leaves the old value in place.
                        global::AppState.CurrentGameInfo.h = this.bc();
                    }
                    catch (Exception)
                    {
                    }
                }
                // With AppState.ra set, gm runs for the selected rom, except for forced launches
                // or screen 700. Then every PendingInput.i entry gets n = true.
                if (global::AppState.ra)
                {
                    if (!awd && global::AppState.CurrentScreen != 700)
                    {
                        try
                        {
                            string selectedRom = GameList.i[global::AppState.ol].d;
                            bool optionA = false;
                            bool optionB = true;
                            bool optionC = false;
                            string lookupResult = "";
                            this.gm(selectedRom, optionA, optionB, optionC, ref lookupResult, false, false);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    try
                    {
                        // The shared static AppState.gx is the loop counter, running from 0 up to
                        // and including the bj result. Other code that uses gx will see the final
                        // value left here.
                        int lastInput = StringUtil.bj(PendingInput.i);
                        global::AppState.gx = 0;
                        while (global::AppState.gx <= lastInput)
                        {
                            PendingInput.i[global::AppState.gx].n = true;
                            global::AppState.gx++;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                if (!BackgroundSlots.e)
                {
                    // The 1280x960 bitmap exists only when ra is set. It is drawn into and saved
                    // as DATA\cp.png once the game is running, and that later step also requires
                    // ra, so a null bitmap is never drawn on there.
                    if (global::AppState.ra)
                    {
                        controlPanelBitmap = new Bitmap(1280, 960);
                    }
                    try
                    {
                        this.af(false, true, false, false);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        bool showControls = false;
        if (!RuntimeFlags.e && !BackgroundSlots.e && !ProcessLauncher.bpn)
        {
            DialogHelper.bb(ref SoundPlayer.h);
            if (SoundPlayer.i != 0)
            {
                DialogHelper.hk(SoundPlayer.i);
            }
            // The backup selection is reset to notselected before launch on every foreground path.
            global::AppState.jh = BackupEnums.BakSelected.notselected;
        }
        ReleaseResources(true, false);
        global::AppState.ks = true;
        e.Enabled = false;
        d.Enabled = false;
        global::AppState.nv = 0;
        // An entry whose r field is "OTHERMAME" swaps in the second MAME directory and executable
        // from AppOptions2.q and AppOptions2.r. The comparison passes false as StringCompare.a's
        // third argument, as every comparison in this method does.
        if (StringCompare.a(GameList.i[global::AppState.ol].r, "OTHERMAME", false) == 0)
        {
            mameExe = AppOptions2.r;
            mameDir = AppOptions2.q;
        }
        // showControls becomes true whenever the rom, its parent (field o) or, for entries with u
        // equal to 1000, "neogeo" has a non-empty gamename in the control database. It is set even
        // when the preview loop below is skipped for screen 700 or AppState.dt. It later decides
        // whether bc() runs and whether the external program at AppState.ds is started.
        if (AppFlags.d && !RuntimeFlags.e && !ProcessLauncher.bpn && !BackgroundSlots.e)
        {
            bool hasRomProfile = StringCompare.a(ControlProfiles.GameDatabase.a(GameList.q.d, "gamename", ""), "", false) != 0;
            bool hasParentProfile = StringCompare.a(ControlProfiles.GameDatabase.a(GameList.q.o, "gamename", ""), "", false) != 0;
            if (hasRomProfile || hasParentProfile || (GameList.q.u == 1000 && StringCompare.a(ControlProfiles.GameDatabase.a("neogeo", "gamename", ""), "", false) != 0))
            {
                showControls = true;
                if (!RuntimeFlags.e && !BackgroundSlots.e && global::AppState.CurrentScreen != 700 && !global::AppState.dt)
                {
                    bool done = false;
                    this.ResetInputState();
                    DateTime loopStart = StringUtil.bq();
                    int lastNotify = this.ReadTickCount();
                    // The preview loop redraws the panel each pass and ends on one of three
                    // things: bn(9, loopStart, …) exceeding 8, any non-empty InputState.Command or
                    // a held mouse, or any exception. Every exit sets done and breaks.
                    while (!done)
                    {
                        try
                        {
                            // AppState.rf is cleared at the top of every pass before RenderFrame,
                            // which is skipped while NotifierCore.af() is true.
                            global::AppState.rf = false;
                            try
                            {
                                if (!AppHost.NotifierCore.af())
                                {
                                    this.RenderFrame(true);
                                }
                            }
                            catch (Exception)
                            {
                            }
                            this.je(true, false, false);
                            bool drawPanel = true;
                            Bitmap previewBitmap = null;
                            // previewBitmap starts as null each pass and is passed by reference to
                            // bb with drawPanel true and 10. The result is not kept after the
                            // pass.
                            this.bb(drawPanel, ref previewBitmap, 10);
                            if (global::AppState.bk)
                            {
                                string headerText = "";
                                string titleText = "";
                                string infoText = "";
                                string optionsText = "";
                                if (global::AppState.CurrentScreen != 700 && global::AppState.ScreenHeight > 288)
                                {
                                    headerText = string.Concat(Resources.AppSettings.ha, " ", GameList.i[global::AppState.ol].d);
                                    if (global::AppState.CurrentScreen == 7 || global::AppState.CurrentScreen == 60)
                                    {
                                        titleText = StringUtil.al(GameList.q.e, 70);
                                    }
                                    else
                                    {
                                        titleText = StringUtil.al(GameList.i[global::AppState.ol].e, 70);
                                    }
                                    infoText = StringUtil.al(string.Concat(GameList.i[global::AppState.ol].f, "  ", GameList.i[global::AppState.ol].g), 50);
                                    optionsText = GameList.i[global::AppState.ol].i;
                                    this.DrawOverlayLabels(optionsText, headerText, titleText, infoText, false);
                                }
                            }
                            this.ApplyLayout(false, false, false);
                            this.sk(5);
                            // This elapsed-time check is measured from loopStart, taken just
                            // before the loop, so the panel stays up for a bounded time even with
                            // no input.
                            if (StringUtil.bn(9, loopStart, StringUtil.bq(), 1, 1) > 8L)
                            {
                                done = true;
                                break;
                            }
                            // Every time ReadTickCount has advanced more than 8000 since the last
                            // notice, notification 14 is sent again and the mark is reset. For
                            // example, a panel shown across ticks 1000 to 10500 re-notifies once,
                            // at the first pass past 9000.
                            if (this.ReadTickCount() - lastNotify > 8000)
                            {
                                lastNotify = this.ReadTickCount();
                                AppHost.NotifierCore.o(14, true);
                            }
                            this.dp();
                            if (InputState.ci)
                            {
                                Animator.c();
                            }
                            ControllerHelper.h();
                            this.RefreshPointer(false);
                            // A held mouse both ends the preview and is consumed here, so the same
                            // hold is not read again later. A pending command is left in
                            // InputState.Command.
                            if (StringCompare.a(InputState.Command, "", false) != 0 || InputState.MouseHeld)
                            {
                                done = true;
                                InputState.MouseHeld = false;
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            done = true;
                            break;
                        }
                    }
                    // ResetInputState runs on the way out, matching the call made before the loop
                    // began.
                    this.ResetInputState();
                }
            }
        }
        string customArgs = "";
        // The route code from nb steers the rest of the launch. 0 continues on this method's own
        // path. 1001 takes custom arguments from na and then behaves as 0. 1000 asks for the
        // daphne slot lookup. Any other non-zero value later becomes EmulatorConfig.CurrentIndex
        // for a nested launch.
        RuntimeFlags.c = this.nb(global::AppState.ol);
        if (RuntimeFlags.c == 1001)
        {
            customArgs = this.na(global::AppState.ol);
            RuntimeFlags.c = 0;
        }
        IniFile emulatorMap = null;
        if (RuntimeFlags.c > 0)
        {
            // The emulator map is loaded for any positive route. Route 1001 has already been reset
            // to 0 by this point, so it never loads the map.
            emulatorMap = new IniFile(string.Concat(global::AppState.AppPath, "\\CONFIG\\mameemumap.ini"));
        }
        // Route 1000 stays only if a daphne slot matches. The rom name comes from the RENAME
        // section, or from the trimmed, lowercased rom with ".zip" added when RomSetList.k
        // contains ";1000;". For example, "Lair" with no rename and no ";1000;" entry becomes
        // "lair", which matches a slot whose RomName_ is "LAIR " after trim and lowercase. With no
        // match the code stays 0 and the game runs as ordinary MAME.
        if (RuntimeFlags.c == 1000)
        {
            RuntimeFlags.c = 0;
            string mappedRom = emulatorMap.a("RENAME", GameList.i[global::AppState.ol].d, "").Trim().ToLower();
            if (StringCompare.a(mappedRom, "", false) == 0)
            {
                mappedRom = GameList.i[global::AppState.ol].d.Trim().ToLower();
                // RuntimeFlags.c is already 0 at this point, so the route code 1000 is searched for directly.
                if (StringUtil.af(AppOptions2.RomSetList.k, string.Concat(";", "1000", ";")) > 0)
                {
                    mappedRom = string.Concat(mappedRom, ".zip");
                }
            }
            // Slots 1 through 100 are checked in order, and the first enabled slot whose RomName_
            // matches wins. Slot keys are built from cme of the number passed through ar with " "
            // and "".
            int slot = 1;
            do
            {
                string slotKey = StringUtil.ar(ObjectConverter.cme(slot), " ", "");
                if (ProcessLauncher.cgb(ConfigReader.a("daphne", string.Concat("Enabled_", slotKey), "False")) && StringCompare.a(ConfigReader.a("daphne", string.Concat("RomName_", slotKey), "").Trim().ToLower(), mappedRom, false) == 0)
                {
                    RuntimeFlags.c = 1000;
                    break;
                }
                slot++;
            }
            while (slot <= 100);
        }
        if (BackgroundSlots.e)
        {
            // Background launches always use this method's own path, whatever route was chosen.
            RuntimeFlags.c = 0;
        }
        // The dinput keyboard-provider switch is added only when the parsed MAMEVersion exceeds
        // 0.18, BYPASS is true and ProcessLauncher.b() is false. The default "0" never qualifies.
        double mameVersion = ProcessLauncher.a(global::AppState.ConfigStore.a("INTERNAL", "MAMEVersion", "0"));
        string mameArgs = AppOptions2.ae;
        if (StringCompare.a(customArgs, "", false) != 0)
        {
            mameArgs = customArgs;
        }
        string altArgs = AppOptions2.ac;
        mameExe = StringUtil.aj(mameExe);
        try
        {
            // Because 1001 was reset earlier, this block in practice runs for route 0. Any
            // exception in it is ignored, keeping whatever switches were already added.
            if (RuntimeFlags.c == 0 || RuntimeFlags.c == 1001)
            {
                if (mameVersion > 0.18)
                {
                    if (ProcessLauncher.cgb(global::AppState.ConfigStore.cfl("BYPASS", "FALSE")) && !ProcessLauncher.b())
                    {
                        mameArgs = string.Concat(mameArgs, " -keyboardprovider dinput");
                    }
                }
                // -lightgun and -mouse each need both InputState.am and InputState.ap. Each is
                // skipped when af of the aj-processed arguments with that word gives a positive
                // result.
                if (InputState.am && InputState.ap && StringUtil.af(StringUtil.aj(mameArgs), "lightgun") <= 0)
                {
                    mameArgs = string.Concat(mameArgs, " -lightgun");
                }
                if (InputState.am && InputState.ap && StringUtil.af(StringUtil.aj(mameArgs), "mouse") <= 0)
                {
                    mameArgs = string.Concat(mameArgs, " -mouse");
                }
                // AppOptions2.n: 1 clears AppState.oe; 2 adds "-volume -50" to the MAME switches
                // and "-sound_volume -40" to the alternate switches; 3 does both. Any other value
                // changes nothing. altArgs is rebuilt from AppOptions2.ac, so base alternate
                // switches are kept.
                switch (AppOptions2.n)
                {
                    case 1:
                        global::AppState.oe = 0;
                        break;
                    case 2:
                        mameArgs = string.Concat(mameArgs, " -volume -50");
                        altArgs = string.Concat(AppOptions2.ac, " -sound_volume -40");
                        break;
                    case 3:
                        global::AppState.oe = 0;
                        mameArgs = string.Concat(mameArgs, " -volume -50");
                        altArgs = string.Concat(AppOptions2.ac, " -sound_volume -40");
                        break;
                }
            }
        }
        catch (Exception)
        {
        }
        if (BackgroundSlots.e)
        {
            // Clearing z, ar and sq for background launches rules out the alternate-emulator and
            // Zinc branches and lets the refresh lookup below run. The MAME, Model 2, Model 3 and
            // AAE choices are unaffected.
            AppOptions2.z = false;
            EmulatorConfig.ar = false;
            global::AppState.sq = false;
        }
        this.dp();
        global::AppState.mm = false;
        this.dp();
        global::AppState.ij = GameList.i[global::AppState.ol].d;
        RuntimeFlags2.x = RuntimeFlags2.boy;
        // shellPrefix is never assigned after this, so BuildShellCommand receives an empty string
        // twice.
        string shellPrefix = "";
        double gameRefreshRate = 0;
        // The refresh lookup runs only when sq is off, the route is 0, LCDMame is enabled and no
        // custom arguments were chosen. It scans GameList.k from index 1, skipping index 0, and
        // stops at the first entry whose d equals the rom. A rate outside the accepted window
        // leaves gameRefreshRate at 0, and the matching then stops anyway.
        if (!global::AppState.sq && RuntimeFlags.c == 0 && ProcessLauncher.cgb(global::AppState.ConfigStore.a("LCDMame", "Enabled", "False")) && StringCompare.a(customArgs, "", false) == 0)
        {
            bool wideRange = ProcessLauncher.cgb(global::AppState.ConfigStore.a("LCDMame", "more", "False"));
            int lastRate = StringUtil.bj(GameList.k);
            for (int index = 1; index <= lastRate; index++)
            {
                if (StringCompare.a(GameList.k[index].d, GameList.i[global::AppState.ol].d, false) == 0)
                {
                    // The normal window is 58.9 to 61.1 and the "more" window is 54.7 to 65.32,
                    // both inclusive. For example, 57.5 is used only when LCDMame "more" is true.
                    if (!wideRange)
                    {
                        if (GameList.k[index].a >= 58.9 && GameList.k[index].a <= 61.1)
                        {
                            gameRefreshRate = GameList.k[index].a;
                        }
                    }
                    else if (GameList.k[index].a >= 54.7 && GameList.k[index].a <= 65.32)
                    {
                        gameRefreshRate = GameList.k[index].a;
                    }
                    break;
                }
            }
        }
        // No sync switches are touched when the arguments already give a positive af result for
        // -frameskip, -speed or -switchres, so user-set timing wins.
        if (gameRefreshRate > 0 && StringUtil.af(StringUtil.aj(mameArgs), "-frameskip") <= 0 && StringUtil.af(StringUtil.aj(mameArgs), "-speed") <= 0 && StringUtil.af(StringUtil.aj(mameArgs), "-switchres") <= 0)
        {
            // The display rate AppState.lw is reduced by 60 while its rounded value exceeds 60,
            // and rateMultiple counts the steps. For 119.88: ToInt32 gives 120, so it becomes
            // 59.88 with multiple 2, and ToInt32(59.88) = 60 passes the 59–61 test. For 144: 84,
            // then 24, multiple 3, which fails, so nothing is changed. Convert.ToInt32 rounds to
            // the nearest whole number, halves to even.
            double screenRate = global::AppState.lw;
            int rateMultiple = 1;
            while (Convert.ToInt32(screenRate) > 60)
            {
                screenRate = screenRate - 60;
                rateMultiple++;
            }
            if (Convert.ToInt32(screenRate) >= 59 && Convert.ToInt32(screenRate) <= 61)
            {
                // Before its own switch set is appended, ten ProcessLauncher.a calls run on the
                // arguments, one per sync or throttle switch and its "no" form, each with an empty
                // third argument.
                mameArgs = ProcessLauncher.a(mameArgs, " -syncrefresh", "");
                mameArgs = ProcessLauncher.a(mameArgs, " -triplebuffer", "");
                mameArgs = ProcessLauncher.a(mameArgs, " -vsync", "");
                mameArgs = ProcessLauncher.a(mameArgs, " -waitvsync", "");
                mameArgs = ProcessLauncher.a(mameArgs, " -throttle", "");
                mameArgs = ProcessLauncher.a(mameArgs, " -nosyncrefresh", "");
                mameArgs = ProcessLauncher.a(mameArgs, " -notriplebuffer", "");
                mameArgs = ProcessLauncher.a(mameArgs, " -novsync", "");
                mameArgs = ProcessLauncher.a(mameArgs, " -nowaitvsync", "");
                mameArgs = ProcessLauncher.a(mameArgs, " -nothrottle", "");
                if (ProcessLauncher.cgb(global::AppState.ConfigStore.a("LCDMame", "usespeed", "False")) || rateMultiple > 1)
                {
                    // The speed path runs when LCDMame usespeed is true or the display is a
                    // multiple of about 60 Hz. speed = screenRate / gameRefreshRate rounded to 2
                    // places. Screen 59.88 with a 60.0 game gives 0.998, which rounds to 1. With
                    // the wide window, screen 60 and game 57.5 give 1.04. ToString follows the
                    // current culture, and the text is passed through ar with "," and "." before
                    // being appended.
                    double speed = Math.Round(Convert.ToDouble(screenRate / gameRefreshRate), 2);
                    mameArgs = string.Concat(mameArgs, " -frameskip 0 -throttle -waitvsync -speed ", StringUtil.ar(speed.ToString(), ",", "."));
                    // The -video check is case-insensitive through ToLower and needs a trailing
                    // space, so d3d is appended only when no "-video " switch is present.
                    if (!mameArgs.ToLower().Contains("-video "))
                    {
                        mameArgs = string.Concat(mameArgs, " -video d3d");
                    }
                }
                else
                {
                    // Without the speed path, the game is synced to the display refresh with
                    // throttling off. bgfx is passed to ProcessLauncher.a with an empty third
                    // argument before the d3d default check.
                    mameArgs = string.Concat(mameArgs, " -frameskip 0 -syncrefresh -nothrottle -nowaitvsync");
                    mameArgs = ProcessLauncher.a(mameArgs, " -video bgfx", "");
                    if (!mameArgs.ToLower().Contains("-video "))
                    {
                        mameArgs = string.Concat(mameArgs, " -video d3d");
                    }
                }
            }
        }
        // When KeyboardInput.bi(4096) is non-zero, twelve spellings of -video ddraw/d3d/direct3d
        // are passed to ProcessLauncher.a: with and without a leading space, and with one or two
        // spaces before the driver. Then "-video ddraw" is appended, with a separating space
        // unless the arguments are empty.
        if (KeyboardInput.bi(4096) != 0)
        {
            mameArgs = ProcessLauncher.a(mameArgs, " -video ddraw", "");
            mameArgs = ProcessLauncher.a(mameArgs, " -video d3d", "");
            mameArgs = ProcessLauncher.a(mameArgs, " -video direct3d", "");
            mameArgs = ProcessLauncher.a(mameArgs, "-video ddraw", "");
            mameArgs = ProcessLauncher.a(mameArgs, "-video d3d", "");
            mameArgs = ProcessLauncher.a(mameArgs, "-video direct3d", "");
            mameArgs = ProcessLauncher.a(mameArgs, " -video  ddraw", "");
            mameArgs = ProcessLauncher.a(mameArgs, " -video  d3d", "");
            mameArgs = ProcessLauncher.a(mameArgs, " -video  direct3d", "");
            mameArgs = ProcessLauncher.a(mameArgs, "-video  ddraw", "");
            mameArgs = ProcessLauncher.a(mameArgs, "-video  d3d", "");
            mameArgs = ProcessLauncher.a(mameArgs, "-video  direct3d", "");
            if (StringCompare.a(mameArgs, "", false) != 0)
            {
                mameArgs = string.Concat(mameArgs, " ");
            }
            mameArgs = string.Concat(mameArgs, "-video ddraw");
        }
        // Orientation comes from ak of the entry's l field: "V" for vertical, "H" for horizontal.
        // wideScreen needs ly/lz above 1.55. 1920/1080 = 1.78 and 1680/1050 = 1.6 qualify;
        // 1280/1024 = 1.25 and 4:3 at 1.33 do not.
        bool isVertical = StringCompare.a(StringUtil.ak(GameList.i[global::AppState.ol].l), "V", false) == 0;
        bool isHorizontal = StringCompare.a(StringUtil.ak(GameList.i[global::AppState.ol].l), "H", false) == 0;
        bool wideScreen = (double)global::AppState.ly / (double)global::AppState.lz > 1.55;
        // Artwork switches are added only for route 0, not background, not when ft or fu is set,
        // and not in alternate mode. Vertical games qualify whenever MediaPaths.bq is set.
        // Horizontal games also need MediaPaths.br, a wide display and BezelVersion other than 1.
        if (MediaPaths.bq && !BackgroundSlots.e && !(global::AppState.ft || global::AppState.fu) && RuntimeFlags.c == 0 && (isVertical || (isHorizontal && MediaPaths.br && global::AppState.ConfigStore.a("INTERNAL", "BezelVersion", 1) != 1 && wideScreen)) && !AppOptions2.z)
        {
            // BezelVersion 1 gives -artwork with -artwork_directory; 3 gives -bezel with -artpath;
            // 30 gives -artpath alone; any other value gives -bezel with -artwork_directory. Each
            // is skipped when the arguments already give a positive af result for "-art" or
            // "-noart", or for "-bezel" outside version 1. The "-art" check also catches -artwork
            // and -artpath.
            if (global::AppState.ConfigStore.a("INTERNAL", "BezelVersion", 1) == 1)
            {
                if (StringUtil.af(StringUtil.aj(mameArgs), "-art") <= 0 && StringUtil.af(StringUtil.aj(mameArgs), "-noart") <= 0)
                {
                    mameArgs = string.Concat(mameArgs, " -artwork -artwork_directory artworkgameex");
                }
            }
            else if (global::AppState.ConfigStore.a("INTERNAL", "BezelVersion", 1) == 3)
            {
                if (StringUtil.af(StringUtil.aj(mameArgs), "-art") <= 0 && StringUtil.af(StringUtil.aj(mameArgs), "-noart") <= 0 && StringUtil.af(StringUtil.aj(mameArgs), "-bezel") <= 0)
                {
                    mameArgs = string.Concat(mameArgs, " -bezel -artpath artworkgameex");
                }
            }
            else if (global::AppState.ConfigStore.a("INTERNAL", "BezelVersion", 1) == 30)
            {
                if (StringUtil.af(StringUtil.aj(mameArgs), "-art") <= 0 && StringUtil.af(StringUtil.aj(mameArgs), "-noart") <= 0 && StringUtil.af(StringUtil.aj(mameArgs), "-bezel") <= 0)
                {
                    mameArgs = string.Concat(mameArgs, " -artpath artworkgameex");
                }
            }
            else if (StringUtil.af(StringUtil.aj(mameArgs), "-art") <= 0 && StringUtil.af(StringUtil.aj(mameArgs), "-noart") <= 0 && StringUtil.af(StringUtil.aj(mameArgs), "-bezel") <= 0)
            {
                mameArgs = string.Concat(mameArgs, " -bezel -artwork_directory artworkgameex");
            }
        }
        // With AppState.ft or fu set and AutoRotateMAME true by default, -ror is added, or -rol
        // when AppState.fx is set. These same two flags block all bezel handling above and below.
        if ((global::AppState.ft || global::AppState.fu) && ProcessLauncher.cgb(global::AppState.ConfigStore.cfl("AutoRotateMAME", "True")))
        {
            if (!global::AppState.fx)
            {
                mameArgs = string.Concat(mameArgs, " -ror");
            }
            else
            {
                mameArgs = string.Concat(mameArgs, " -rol");
            }
        }
        // ApplyBezel uses the same guards as the artwork switches but without the AppOptions2.z
        // test. When the horizontal guard also holds, its result replaces the vertical one.
        bool bezelApplied = false;
        if (MediaPaths.bq && !BackgroundSlots.e && !(global::AppState.ft || global::AppState.fu) && RuntimeFlags.c == 0 && isVertical)
        {
            bezelApplied = this.ApplyBezel(GameList.i[global::AppState.ol], false);
        }
        if (MediaPaths.br && !BackgroundSlots.e && !(global::AppState.ft || global::AppState.fu) && RuntimeFlags.c == 0 && isHorizontal && global::AppState.ConfigStore.a("INTERNAL", "BezelVersion", 1) != 1 && wideScreen)
        {
            bezelApplied = this.ApplyBezel(GameList.i[global::AppState.ol], false);
        }
        // -keepaspect -aspect auto is added only for an applied bezel outside BezelVersion 1, so a
        // version 1 setup keeps the emulator's own aspect switches.
        if (bezelApplied && global::AppState.ConfigStore.a("INTERNAL", "BezelVersion", 1) != 1)
        {
            mameArgs = string.Concat(mameArgs, " -keepaspect -aspect auto");
        }
        string driveLetter = "";
        // File.Create replaces any earlier batch on each launch. The path is built under
        // AppPath\DATA and passed through ar with "\\" and Logger.bqg, and the writer uses the
        // encoding held in the field all. Line order matters: blank line, @ECHO OFF, code page
        // 65001 (UTF-8) when ProcessLauncher.bpr is set, then the shell command, then the branch's
        // drive and CD lines and the command itself.
        TextWriter batchWriter = new StreamWriter(File.Create(StringUtil.ar(string.Concat(global::AppState.AppPath, "\\DATA\\runitgame.bat"), "\\", Logger.bqg)), all);
        batchWriter.WriteLine("");
        batchWriter.WriteLine("@ECHO OFF");
        if (ProcessLauncher.bpr)
        {
            batchWriter.WriteLine("chcp 65001");
        }
        batchWriter.WriteLine(this.BuildShellCommand(shellPrefix, shellPrefix, false));
        string logCommand = "";
        string romPath = "";
        bool useModel2 = false;
        bool useModel3 = false;
        bool useAae = false;
        string aaeRom = "";
        bool externalEmulator = false;
        string batchCommand = "";
        // romPath starts as the full rom path setting and is narrowed only by the Zinc branch.
        romPath = AppOptions2.s;
        StringUtil.bq();
        lastActivity = StringUtil.bq();
        int playCount = 0;
        // The count is read with cgv before FavoriteStore.a is called for the same rom, so
        // CurrentGameInfo.n holds the value from before that call.
        playCount = FavoriteStore.cgv(0, GameList.i[global::AppState.ol].d);
        global::AppState.CurrentGameInfo.n = playCount.ToString();
        FavoriteStore.a(0, GameList.i[global::AppState.ol].d, true, true);
        // With EmulatorConfig.at set, a rom in this fixed list is routed to the Model 2 branch.
        // The match is on aj of the rom name.
        if (EmulatorConfig.at)
        {
            switch (StringUtil.aj(GameList.i[global::AppState.ol].d))
            {
                case "daytona":
                case "dayton93":
                case "daytonas":
                case "daytonat":
                case "daytonagtx":
                case "daytonam":
                case "desert":
                case "vcop":
                case "doaa":
                case "dynamcop":
                case "dyndeka2":
                case "manxtt":
                case "motoraid":
                case "pltkidsa":
                case "srallyc":
                case "srallycb":
                case "srallyp":
                case "skytargt":
                case "vcop2":
                case "vf2o":
                case "vf2a":
                case "vf2b":
                case "vf2":
                case "zeroguna":
                case "doa":
                case "dynabb":
                case "dynmcopb":
                case "dyndek2b":
                case "fvipers":
                case "gunblade":
                case "indy500d":
                case "indy500":
                case "lastbrnx":
                case "lastbrnj":
                case "pltkids":
                case "rchase2":
                case "schamp":
                case "sfight":
                case "sgt24h":
                case "vstrikro":
                case "vstriker":
                case "vonj":
                case "von":
                case "zerogunj":
                case "zerogun":
                case "bel":
                case "dynmcopc":
                case "hotd":
                case "overrev":
                case "skisuprg":
                case "stcc":
                case "stcce":
                case "segawski":
                case "topskatr":
                case "topskatu":
                case "waverunr":
                case "lastbexp":
                case "lastbrxa":
                case "waverunn":
                case "daynmax":
                case "daytnsat":
                case "daytntus":
                case "doab":
                case "pltkidsb":
                case "vstrikra":
                case "vonusa":
                    useModel2 = true;
                    externalEmulator = true;
                    break;
            }
        }
        // The AAE map is consulted only when EmulatorConfig.bc is set and the entry's m field is 0
        // or less. Its text is split on StringUtil.bsz into lines.
        if (EmulatorConfig.bc && GameList.i[global::AppState.ol].m <= 0)
        {
            StreamReader mapReader = Logger.cgo(string.Concat(global::AppState.AppPath, "\\DATA\\aae.map"));
            string[] mapLines = StringUtil.av(mapReader.ReadToEnd(), StringUtil.bsz);
            mapReader.Close();
            string aaeTitle = GameList.i[global::AppState.ol].e;
            // When the title equals either resource placeholder hf or hg, the title of GameList.q
            // is used instead.
            if (StringCompare.a(aaeTitle, Resources.AppSettings.hf, false) == 0 || StringCompare.a(aaeTitle, Resources.AppSettings.hg, false) == 0)
            {
                aaeTitle = GameList.q.e;
            }
            aaeTitle = StringUtil.ay(StringUtil.aj(aaeTitle));
            // The title is cut before "(" and then before "[" only when af gives a value above 1,
            // using ap from 1 to one less than that value. A bracket that af places at 1 leaves
            // the title as it is.
            if (StringUtil.af(aaeTitle, "(") > 1)
            {
                aaeTitle = StringUtil.ay(StringUtil.ap(aaeTitle, 1, StringUtil.af(aaeTitle, "(") - 1));
            }
            if (StringUtil.af(aaeTitle, "[") > 1)
            {
                aaeTitle = StringUtil.ay(StringUtil.ap(aaeTitle, 1, StringUtil.af(aaeTitle, "[") - 1));
            }
            // Only lines holding "|" are considered. The second field, processed like the title,
            // must equal it, and the first field becomes aaeRom. For example, a line "rom1|Some
            // Game" sets aaeRom from "rom1" when the processed title matches "Some Game". The
            // first match wins.
            foreach (string mapLine in mapLines)
            {
                if (StringUtil.af(mapLine, "|") > 0)
                {
                    string[] mapParts = StringUtil.av(mapLine, "|");
                    if (StringCompare.a(StringUtil.ay(StringUtil.aj(mapParts[1])), aaeTitle, false) == 0)
                    {
                        useAae = true;
                        externalEmulator = true;
                        aaeRom = StringUtil.ay(StringUtil.aj(mapParts[0]));
                        break;
                    }
                }
            }
        }
        // With EmulatorConfig.ax set, a rom in this list is routed to the Model 3 branch.
        if (EmulatorConfig.ax)
        {
            switch (StringUtil.aj(GameList.i[global::AppState.ol].d))
            {
                case "bass":
                case "daytona2":
                case "dayto2pe":
                case "dirtdvls":
                case "dirtdvlsa":
                case "eca":
                case "ecax":
                case "fvipers2":
                case "getbass":
                case "harley":
                case "harleyb":
                case "lamachin":
                case "lemans24":
                case "lostwsga":
                case "magtruck":
                case "oceanhun":
                case "scud":
                case "scuda":
                case "scudj":
                case "scudp":
                case "scudp1":
                case "skichamp":
                case "spikeofe":
                case "spikeout":
                case "srally2":
                case "srally2x":
                case "swtrilgy":
                case "swtrilgya":
                case "vf3":
                case "vf3a":
                case "vf3tb":
                case "von2":
                case "von254g":
                case "vs2":
                case "vs215":
                case "vs215o":
                case "vs298":
                case "vs29815":
                case "vs299":
                case "vs299a":
                case "vs299b":
                case "vs2v991":
                    useModel3 = true;
                    externalEmulator = true;
                    break;
            }
        }
        // Branch precedence is AAE, then Model 3, then Model 2, then Zinc, then standard MAME when
        // AppOptions2.z is off, and finally the alternate emulator. A rom flagged for several
        // emulators takes the first of these. Each branch sets driveLetter, logCommand (an
        // unquoted copy used only for logging) and batchCommand (the quoted batch path).
        if (useAae)
        {
            // al of the emulator directory with 2 is written as its own batch line before the CD
            // line and kept as driveLetter. Unlike the Zinc, MAME and alternate branches, this one
            // has no bv test on the directory first.
            batchWriter.WriteLine(StringUtil.al(EmulatorConfig.bd, 2));
            driveLetter = StringUtil.al(EmulatorConfig.bd, 2);
            batchWriter.WriteLine(string.Concat("CD \"", EmulatorConfig.bd, "\""));
            batchWriter.WriteLine(this.ExpandRomTemplate(string.Concat(EmulatorConfig.bll, " ", aaeRom), GameList.i[global::AppState.ol].d, false));
            logCommand = string.Concat(new string[] { "cmd.exe /c ", driveLetter, " ", EmulatorConfig.bll, " ", aaeRom });
            batchCommand = string.Concat("\"", global::AppState.AppPath, "\\DATA\\runitgame.bat\"");
        }
        else if (useModel3)
        {
            batchWriter.WriteLine(StringUtil.al(EmulatorConfig.az, 2));
            driveLetter = StringUtil.al(EmulatorConfig.az, 2);
            batchWriter.WriteLine(string.Concat("CD \"", EmulatorConfig.az, "\""));
            batchWriter.WriteLine(this.ExpandRomTemplate(string.Concat(new string[] { EmulatorConfig.ba, " ", GameList.i[global::AppState.ol].d, ".zip ", EmulatorConfig.bb }), GameList.i[global::AppState.ol].d, false));
            // The rom zip is copied into the Model 3 directory from the first ';'-separated rom
            // folder for which FileHelper.az succeeds, overwriting allowed. The copy happens only
            // while cgn reports the zip absent from the emulator directory. The non-short-circuit
            // & still calls FileHelper.az on every pass.
            string[] romDirs = StringUtil.av(AppOptions2.s, ";");
            int lastDir = StringUtil.bj(romDirs);
            global::AppState.gx = 0;
            while (global::AppState.gx <= lastDir)
            {
                bool missingInEmulatorDir = !Logger.cgn(string.Concat(EmulatorConfig.az, "\\", GameList.i[global::AppState.ol].d, ".zip"));
                string sourceZip = string.Concat(romDirs[global::AppState.gx], "\\", GameList.i[global::AppState.ol].d, ".zip");
                if (missingInEmulatorDir & FileHelper.az(ref sourceZip))
                {
                    File.Copy(string.Concat(romDirs[global::AppState.gx], "\\", GameList.i[global::AppState.ol].d, ".zip"), string.Concat(EmulatorConfig.az, "\\", GameList.i[global::AppState.ol].d, ".zip"), true);
                    break;
                }
                global::AppState.gx++;
            }
            logCommand = string.Concat(new string[] { "cmd.exe /c ", driveLetter, " ", EmulatorConfig.ba, " ", GameList.i[global::AppState.ol].d, ".zip ", EmulatorConfig.bb });
            batchCommand = string.Concat("\"", global::AppState.AppPath, "\\DATA\\runitgame.bat\"");
        }
        else if (useModel2)
        {
            batchWriter.WriteLine(StringUtil.al(EmulatorConfig.av, 2));
            driveLetter = StringUtil.al(EmulatorConfig.av, 2);
            // Model 2 reads its rom folders from its own emulator.ini, so the RomDirs section is
            // filled from the rom path setting. "C:\roms;D:\roms" gives Dir1 = C:\roms and Dir2 =
            // D:\roms, while a single path gives only Dir1. FullMode and AutoFull under Renderer
            // are set to "1".
            EmulatorIniFile emulatorIni = new EmulatorIniFile(string.Concat(EmulatorConfig.av, "\\emulator.ini"));
            if (StringUtil.af(AppOptions2.s, ";") > 0)
            {
                string[] romDirs = StringUtil.av(AppOptions2.s, ";");
                int lastDir = StringUtil.bj(romDirs);
                global::AppState.gx = 0;
                while (global::AppState.gx <= lastDir)
                {
                    emulatorIni.cfd("RomDirs", string.Concat("Dir", StringUtil.ay(ObjectConverter.cme(global::AppState.gx + 1))), StringUtil.ay(romDirs[global::AppState.gx]));
                    global::AppState.gx++;
                }
            }
            else
            {
                emulatorIni.cfd("RomDirs", "Dir1", StringUtil.ay(AppOptions2.s));
            }
            emulatorIni.cfd("Renderer", "FullMode", "1");
            emulatorIni.cfd("Renderer", "AutoFull", "1");
            batchWriter.WriteLine(string.Concat("CD \"", EmulatorConfig.av, "\""));
            batchWriter.WriteLine(this.ExpandRomTemplate(string.Concat(EmulatorConfig.aw, " ", GameList.i[global::AppState.ol].d), GameList.i[global::AppState.ol].d, false));
            logCommand = string.Concat(new string[] { "cmd.exe /c ", driveLetter, " ", EmulatorConfig.av, "\\", EmulatorConfig.aw, " ", GameList.i[global::AppState.ol].d });
            batchCommand = string.Concat("\"", global::AppState.AppPath, "\\DATA\\runitgame.bat\"");
        }
        else if (EmulatorConfig.ar && GameList.i[global::AppState.ol].u > 0 && GameList.i[global::AppState.ol].u < 1000)
        {
            if (StringUtil.bv(EmulatorConfig.ap, "?[:]*"))
            {
                batchWriter.WriteLine(StringUtil.al(EmulatorConfig.ap, 2));
                driveLetter = StringUtil.al(EmulatorConfig.ap, 2);
            }
            // With several rom folders, the first folder for which cgn reports <folder>\<rom>.zip,
            // or failing that FileHelper.t reports a <folder>\<rom> directory, becomes romPath. If
            // none qualifies, romPath keeps the whole ';'-joined setting.
            if (StringUtil.af(romPath, ";") > 0)
            {
                int lastDir = StringUtil.bj(global::AppState.mp);
                for (int dirIndex = 0; dirIndex <= lastDir; dirIndex++)
                {
                    if (!Logger.cgn(string.Concat(global::AppState.mp[dirIndex], "\\", GameList.i[global::AppState.ol].d, ".zip")))
                    {
                        string romFolder = string.Concat(global::AppState.mp[dirIndex], "\\", GameList.i[global::AppState.ol].d);
                        if (!FileHelper.t(ref romFolder))
                        {
                            continue;
                        }
                    }
                    romPath = StringUtil.ay(global::AppState.mp[dirIndex]);
                    break;
                }
            }
            // When a Zinc table entry names this rom with a non-empty c field different from the
            // rom, the zip is copied into ApplicationData\ZincRoms, creating it via StringUtil.h
            // when FileHelper.t fails, and romPath then points there. Without a zip in romPath
            // nothing is copied and romPath is unchanged.
            int lastZincEntry = StringUtil.bj(EmulatorConfig.@as);
            for (int i = 0; i <= lastZincEntry; i++)
            {
                if (StringCompare.a(StringUtil.aj(EmulatorConfig.@as[i].a), StringUtil.aj(GameList.i[global::AppState.ol].d), false) == 0 && StringCompare.a(StringUtil.aj(EmulatorConfig.@as[i].c), "", false) != 0 && StringCompare.a(StringUtil.aj(EmulatorConfig.@as[i].c), StringUtil.aj(GameList.i[global::AppState.ol].d), false) != 0)
                {
                    string zincRomDir = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "\\ZincRoms");
                    if (!FileHelper.t(ref zincRomDir))
                    {
                        StringUtil.h(string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "\\ZincRoms"));
                    }
                    if (Logger.cgn(string.Concat(romPath, "\\", GameList.i[global::AppState.ol].d, ".zip")))
                    {
                        File.Copy(string.Concat(romPath, "\\", GameList.i[global::AppState.ol].d, ".zip"), string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "\\ZincRoms\\", GameList.i[global::AppState.ol].d, ".zip"), true);
                        romPath = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "\\ZincRoms");
                    }
                }
            }
            externalEmulator = true;
            batchWriter.WriteLine(string.Concat("CD \"", EmulatorConfig.ap, "\""));
            batchWriter.WriteLine(this.ExpandRomTemplate(string.Concat(new string[] { EmulatorConfig.ao, " ", ObjectConverter.cme(GameList.i[global::AppState.ol].u), " --roms-directory=\"", romPath, "\" ", EmulatorConfig.aq }), GameList.i[global::AppState.ol].d, false));
            logCommand = string.Concat(new string[] { "cmd.exe /c ", driveLetter, " ", EmulatorConfig.ap, "\\", EmulatorConfig.ao, " ", ObjectConverter.cme(GameList.i[global::AppState.ol].u), " --roms-directory=", romPath, " ", EmulatorConfig.aq });
            batchCommand = string.Concat("\"", global::AppState.AppPath, "\\DATA\\runitgame.bat\"");
        }
        else if (!AppOptions2.z)
        {
            // As in the other branches, the drive line is written only when bv accepts the
            // directory with the "?[:]*" pattern. The CD line is written either way.
            if (StringUtil.bv(mameDir, "?[:]*"))
            {
                batchWriter.WriteLine(StringUtil.al(mameDir, 2));
                driveLetter = StringUtil.al(mameDir, 2);
            }
            batchWriter.WriteLine(string.Concat("CD \"", mameDir, "\""));
            // An executable named sleep.exe or demo.exe is replaced by a fixed "demo.exe" command
            // that carries the computed switches but not extraArgs.
            if (StringCompare.a(StringUtil.aj(mameExe), "sleep.exe", false) == 0 || StringCompare.a(StringUtil.aj(mameExe), "demo.exe", false) == 0)
            {
                batchWriter.WriteLine(this.ExpandRomTemplate(string.Concat(new string[] { "demo.exe ", GameList.i[global::AppState.ol].d, " -rompath \"", AppOptions2.s, "\" ", mameArgs }), GameList.i[global::AppState.ol].d, false));
            }
            else
            {
                mameArgs = string.Concat(mameArgs, extraArgs);
                // When ProcessLauncher.g() is true and the rom path gives af == 1 for "z:\\",
                // AppOptions2.s itself is overwritten through two ar calls with "/". The change
                // stays for later launches and for request.d at the end. Both branches then build
                // the same command.
                if (ProcessLauncher.g())
                {
                    if (StringUtil.af(StringUtil.aj(AppOptions2.s), "z:\\") == 1)
                    {
                        AppOptions2.s = StringUtil.ar(StringUtil.ar(AppOptions2.s, "z:\\", "/"), "\\", "/");
                    }
                    mameCommand = this.ExpandRomTemplate(string.Concat(new string[] { mameExe, " ", GameList.i[global::AppState.ol].d, " -rompath \"", AppOptions2.s, "\" ", mameArgs }), GameList.i[global::AppState.ol].d, false);
                    batchWriter.WriteLine(mameCommand);
                }
                else
                {
                    mameCommand = this.ExpandRomTemplate(string.Concat(new string[] { mameExe, " ", GameList.i[global::AppState.ol].d, " -rompath \"", AppOptions2.s, "\" ", mameArgs }), GameList.i[global::AppState.ol].d, false);
                    batchWriter.WriteLine(mameCommand);
                }
            }
            logCommand = string.Concat(new string[] { "cmd.exe /c ", driveLetter, " ", mameDir, "\\", mameExe, " ", GameList.i[global::AppState.ol].d, " -rompath ", AppOptions2.s, " ", mameArgs });
            batchCommand = string.Concat("\"", global::AppState.AppPath, "\\DATA\\runitgame.bat\"");
        }
        else
        {
            if (StringUtil.bv(AppOptions2.ab, "?[:]*"))
            {
                batchWriter.WriteLine(StringUtil.al(AppOptions2.ab, 2));
                driveLetter = StringUtil.al(AppOptions2.ab, 2);
            }
            batchWriter.WriteLine(string.Concat("CD \"", AppOptions2.ab, "\""));
            batchWriter.WriteLine(this.ExpandRomTemplate(string.Concat(new string[] { AppOptions2.aa, " ", GameList.i[global::AppState.ol].d, " ", altArgs }), GameList.i[global::AppState.ol].d, false));
            logCommand = string.Concat(new string[] { "cmd.exe /c ", driveLetter, " ", AppOptions2.ab, "\\", AppOptions2.aa, " ", GameList.i[global::AppState.ol].d, " ", altArgs });
            batchCommand = string.Concat("\"", global::AppState.AppPath, "\\DATA\\runitgame.bat\"");
        }
        // GetShellOnExitCommand is called twice, once to test and once to write. The batch is
        // flushed and closed before anything runs it.
        if (StringCompare.a(this.GetShellOnExitCommand(), "", false) != 0)
        {
            batchWriter.WriteLine(this.GetShellOnExitCommand());
        }
        batchWriter.Flush();
        batchWriter.Close();
        Logger.h(string.Concat("Running: ", logCommand));
        e.Enabled = false;
        d.Enabled = false;
        global::AppState.nv = 0;
        this.dp();
        global::AppState.eg = false;
        b.Enabled = false;
        this.dp();
        // The steps from nm to ShutdownDisplay run in this order just before launch. Failures in
        // NotifierCore.t and ShutdownDisplay are ignored so the game still starts.
        this.nm(GameList.i[global::AppState.ol].d);
        try
        {
            AppHost.NotifierCore.t();
        }
        catch (Exception)
        {
        }
        AppOptions.bhj = false;
        AppOptions.bhi = false;
        this.LaunchHideOs(true, "");
        this.sk(150);
        try
        {
            this.ShutdownDisplay(false);
        }
        catch (Exception)
        {
        }
        // With control profiles found and AppState.dt set, the program at AppState.ds is started
        // with "-emu mame -game <rom> -timeout 9000" in place of the built-in preview, which is
        // skipped when dt is set.
        if (showControls && global::AppState.dt)
        {
            string wizardCommand = string.Concat(new string[] { "\"", global::AppState.ds, "\" -emu mame -game ", GameList.i[global::AppState.ol].d, " -timeout 9000" });
            this.dp();
            Logger.h(string.Concat("Launching CPWizard: ", wizardCommand));
            ProcessLauncher.a(wizardCommand, 1, true);
        }
        // A non-zero route hands the launch to another path. The batch file just written is not
        // run here. The selected entry and the emulator index are saved first and written back at
        // the end of this block, even when the nested launch fails.
        if (RuntimeFlags.c != 0)
        {
            GameList.GameEntry savedEntry = GameList.i[global::AppState.ol];
            int savedEmulator = EmulatorConfig.CurrentIndex;
            // The name is worked out as in the route 1000 check, with the actual route number in
            // the ";<route>;" test. The entry's p becomes the full mapped name, r is cleared, and
            // d becomes the text before the ac position of ".". For example, "lair.zip" gives d =
            // "lair".
            string mappedRom = emulatorMap.a("RENAME", GameList.i[global::AppState.ol].d, "").Trim().ToLower();
            if (StringCompare.a(mappedRom, "", false) == 0)
            {
                mappedRom = GameList.i[global::AppState.ol].d.Trim().ToLower();
                if (StringUtil.af(AppOptions2.RomSetList.k, string.Concat(";", RuntimeFlags.c.ToString(), ";")) > 0)
                {
                    mappedRom = string.Concat(mappedRom, ".zip");
                }
            }
            GameList.i[global::AppState.ol].p = mappedRom;
            GameList.i[global::AppState.ol].r = "";
            string baseRom = mappedRom;
            if (StringUtil.af(mappedRom, ".") > 0)
            {
                baseRom = StringUtil.ap(mappedRom, 1, StringUtil.ac(mappedRom, ".") - 1);
            }
            GameList.i[global::AppState.ol].d = baseRom;
            // Any other route sets it as the current emulator and calls the LaunchGame(bool)
            // overload. A throw marks the route as -1 and clears AppState.mm.
            if (RuntimeFlags.c != 1000)
            {
                EmulatorConfig.CurrentIndex = RuntimeFlags.c;
                try
                {
                    this.LaunchGame(false);
                }
                catch (Exception)
                {
                    RuntimeFlags.c = -1;
                    global::AppState.mm = false;
                }
            }
            else
            {
                // Route 1000 fills the entry's d, e, i and p from the first enabled daphne slot
                // whose RomName_ matches, then calls RunGame. With no matching slot the entry
                // keeps the mapped names set above.
                int slot = 1;
                do
                {
                    string slotKey = StringUtil.ar(ObjectConverter.cme(slot), " ", "");
                    if (ProcessLauncher.cgb(ConfigReader.a("daphne", string.Concat("Enabled_", slotKey), "False")) && StringCompare.a(ConfigReader.a("daphne", string.Concat("RomName_", slotKey), "").Trim().ToLower(), mappedRom, false) == 0)
                    {
                        GameList.i[global::AppState.ol].d = ConfigReader.a("daphne", string.Concat("RomName_", slotKey), "");
                        GameList.i[global::AppState.ol].e = ConfigReader.a("daphne", string.Concat("GameName_", slotKey), "");
                        GameList.i[global::AppState.ol].i = ConfigReader.a("daphne", string.Concat("GameOptions_", slotKey), "");
                        GameList.i[global::AppState.ol].p = slotKey;
                        break;
                    }
                    slot++;
                }
                while (slot <= 100);
                try
                {
                    this.RunGame();
                }
                catch (Exception)
                {
                    RuntimeFlags.c = -1;
                    global::AppState.mm = false;
                }
            }
            GameList.i[global::AppState.ol] = savedEntry;
            EmulatorConfig.CurrentIndex = savedEmulator;
        }
        else
        {
            // AppState.ek stamps the launch and is the baseline for the AppState.et play-time
            // limit.
            global::AppState.ek = StringUtil.bq();
            int processId = 0;
            if (ProcessLauncher.g())
            {
                // The batch runs through cmd.exe /c with 0 as the middle argument when
                // ProcessLauncher.g() is true, otherwise 6. The returned id is what every later
                // IsProcessRunning check polls.
                processId = ProcessLauncher.a(string.Concat("cmd.exe /c ", batchCommand), 0, false);
            }
            else
            {
                processId = ProcessLauncher.a(string.Concat("cmd.exe /c ", batchCommand), 6, false);
            }
            // When ProcessLauncher.b() is true, the method waits 1000 and then polls HasExited
            // every 150. GetProcessById throws for a process that has already exited, which ends
            // the wait through the catch. This path skips the input loop and the process cleanup
            // below.
            if (ProcessLauncher.b())
            {
                this.sk(1000);
                try
                {
                    Process launched = Process.GetProcessById(processId);
                    try
                    {
                        while (!launched.HasExited)
                        {
                            this.sk(150);
                            this.dp();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // The frontend drops to Idle priority with boost off for the length of the game.
                // apg and aph restore both before each later exit.
                string processName = Process.GetProcessById(processId).ProcessName;
                try
                {
                    Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Idle;
                }
                catch (Exception)
                {
                }
                try
                {
                    Process.GetCurrentProcess().PriorityBoostEnabled = false;
                }
                catch (Exception)
                {
                }
                this.sk(200);
                StringUtil.bj(Process.GetProcessesByName(processName));
                // AppState.to counts launches while below 300 and jumps to 500 on reaching 5,
                // after which it stops changing. So 0→1→…→4→5 becomes 500.
                if (global::AppState.to < 300)
                {
                    global::AppState.to++;
                    if (global::AppState.to == 5)
                    {
                        global::AppState.to = 500;
                    }
                }
                this.dp();
                // Each nested IsProcessRunning check is separated by short sk/dp pauses. If the
                // emulator is already gone at any of them, the rest, including the exit-time
                // process scan, is skipped.
                if (this.IsProcessRunning(processId))
                {
                    this.dp();
                    // nn runs only for background or BYPASS launches of a MAME-type executable,
                    // never for the external emulators and never when ProcessLauncher.b() is true.
                    if (BackgroundSlots.e || ProcessLauncher.cgb(global::AppState.ConfigStore.cfl("BYPASS", "FALSE")))
                    {
                        if (!externalEmulator && !ProcessLauncher.b())
                        {
                            this.sk(400);
                            this.nn(mameExe, processId, GameList.i[global::AppState.ol].d, false);
                        }
                    }
                    if (this.IsProcessRunning(processId))
                    {
                        this.dp();
                        this.sk(20);
                        this.dp();
                        if (this.IsProcessRunning(processId))
                        {
                            if (!ProcessLauncher.b())
                            {
                                // An Enter keystroke is sent to the active window, once here and
                                // once more after the next check, for fullscreen foreground
                                // launches without BYPASS when bv matches "*32*" or "*ui*" against
                                // the executable name.
                                if (!global::AppState.Windowed && !BackgroundSlots.e && !ProcessLauncher.cgb(global::AppState.ConfigStore.cfl("BYPASS", "FALSE")) && (StringUtil.bv(StringUtil.aj(mameExe), "*32*") || StringUtil.bv(StringUtil.aj(mameExe), "*ui*")))
                                {
                                    SendKeys.SendWait("{ENTER}");
                                }
                            }
                            this.sk(20);
                            this.dp();
                            if (this.IsProcessRunning(processId))
                            {
                                this.sk(20);
                                this.dp();
                                this.dp();
                                if (this.IsProcessRunning(processId))
                                {
                                    if (!ProcessLauncher.b())
                                    {
                                        if (!global::AppState.Windowed && !BackgroundSlots.e && !ProcessLauncher.cgb(global::AppState.ConfigStore.cfl("BYPASS", "FALSE")) && (StringUtil.bv(StringUtil.aj(mameExe), "*32*") || StringUtil.bv(StringUtil.aj(mameExe), "*ui*")))
                                        {
                                            SendKeys.SendWait("{ENTER}");
                                        }
                                    }
                                    this.sk(20);
                                    this.dp();
                                    if (this.IsProcessRunning(processId))
                                    {
                                        this.sk(20);
                                        this.dp();
                                        this.sk(20);
                                        this.dp();
                                        bool emulatorExited = false;
                                        // Background launches wait 12000, pass
                                        // <MediaPaths.bx>\<rom>.mp4 to VideoPlayer.a and skip the
                                        // wait loop. emulatorExited stays false, so the process
                                        // scan below then closes the game.
                                        if (BackgroundSlots.e)
                                        {
                                            this.sk(12000);
                                            VideoPlayer.a(string.Concat(MediaPaths.bx, "\\", GameList.i[global::AppState.ol].d, ".mp4"), true);
                                        }
                                        else
                                        {
                                            this.ResetInputState();
                                            if (!RuntimeFlags.e && !ProcessLauncher.b() && !ProcessLauncher.bpn)
                                            {
                                                try
                                                {
                                                    // A throwing bc() turns showControls off, which also
                                                    // cancels the cp.png capture that follows.
                                                    if (showControls)
                                                    {
                                                        this.bc();
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    showControls = false;
                                                }
                                                // The panel is drawn into the bitmap made earlier
                                                // and saved as DATA\cp.png, and every PendingInput.i
                                                // entry's m is set to that path. On failure the same
                                                // steps are retried once after sk(111), and a second
                                                // failure is ignored.
                                                if (global::AppState.ra && showControls)
                                                {
                                                    try
                                                    {
                                                        this.bb(true, ref controlPanelBitmap, 0);
                                                        controlPanelBitmap.Save(string.Concat(global::AppState.AppPath, "\\DATA\\cp.png"), ImageFormat.Png);
                                                        int lastInput = StringUtil.bj(PendingInput.i);
                                                        global::AppState.gx = 0;
                                                        while (global::AppState.gx <= lastInput)
                                                        {
                                                            PendingInput.i[global::AppState.gx].m = string.Concat(global::AppState.AppPath, "\\DATA\\cp.png");
                                                            global::AppState.gx++;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        this.sk(111);
                                                        try
                                                        {
                                                            this.bb(true, ref controlPanelBitmap, 0);
                                                            controlPanelBitmap.Save(string.Concat(global::AppState.AppPath, "\\DATA\\cp.png"), ImageFormat.Png);
                                                            int lastInput = StringUtil.bj(PendingInput.i);
                                                            global::AppState.gx = 0;
                                                            while (global::AppState.gx <= lastInput)
                                                            {
                                                                PendingInput.i[global::AppState.gx].m = string.Concat(global::AppState.AppPath, "\\DATA\\cp.png");
                                                                global::AppState.gx++;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                }
                                            }
                                            int tick = 0;
                                            bool timedOut = false;
                                            // For a fullscreen AAE game StopEmulator runs before
                                            // waiting. StartEmulator after the scan mirrors it,
                                            // with an extra background check that this path
                                            // already excludes.
                                            if (useAae && !global::AppState.Windowed)
                                            {
                                                this.StopEmulator();
                                            }
                                            while (true)
                                            {
                                                // A pending command is moved into InputState.Command
                                                // once per pass, so the checks below see it.
                                                if (StringCompare.a(PendingInput.s, "", false) != 0)
                                                {
                                                    InputState.Command = PendingInput.s;
                                                    PendingInput.s = "";
                                                }
                                                // tick runs 1, 2, 0, 1, 2, 0… starting from 0, so
                                                // the two limits are tested only on every third
                                                // pass.
                                                if (tick < 2)
                                                {
                                                    tick++;
                                                }
                                                else
                                                {
                                                    tick = 0;
                                                }
                                                // When AppState.a() reports false in the foreground,
                                                // the method restores priority and returns at once.
                                                // The process scan, StartEmulator, stats and plug-in
                                                // steps are all skipped.
                                                if (!global::AppState.a() && !RuntimeFlags.e && !ProcessLauncher.bpn)
                                                {
                                                    global::AppState.ExitRequested = true;
                                                    try
                                                    {
                                                        Process.GetCurrentProcess().PriorityClass = apg;
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    try
                                                    {
                                                        Process.GetCurrentProcess().PriorityBoostEnabled = aph;
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    return;
                                                }
                                                this.nj();
                                                if (tick == 0)
                                                {
                                                    // The play limit et is compared with bn(8, …) from
                                                    // the launch stamp ek. The idle limit bu uses
                                                    // lastActivity, which moves forward whenever
                                                    // IsAnyKeyPressed is true. A zero or negative
                                                    // setting turns that limit off. Either limit ending
                                                    // the loop sets timedOut.
                                                    if (global::AppState.et > 0 && StringUtil.bn(8, global::AppState.ek, StringUtil.bq(), 1, 1) >= global::AppState.et)
                                                    {
                                                        timedOut = true;
                                                        break;
                                                    }
                                                    if (global::AppState.bu > 0)
                                                    {
                                                        if (this.IsAnyKeyPressed())
                                                        {
                                                            lastActivity = StringUtil.bq();
                                                        }
                                                        if (StringUtil.bn(8, lastActivity, StringUtil.bq(), 1, 1) >= global::AppState.bu)
                                                        {
                                                            timedOut = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (!RuntimeFlags.e && !ProcessLauncher.bpn)
                                                {
                                                    if (!global::AppState.dt)
                                                    {
                                                        // In-game mode via RunInGameMode is entered, unless
                                                        // AppState.dt is set, when AllEntriesSet is true,
                                                        // the command is "i", or ControllerHelper.c() is
                                                        // true.
                                                        if (this.AllEntriesSet() || StringCompare.a(StringUtil.aj(InputState.Command), "i", false) == 0 || ControllerHelper.c())
                                                        {
                                                            this.RunInGameMode(mameExe, true, false, false, GameList.i[global::AppState.ol].d);
                                                        }
                                                    }
                                                    // Codes 178 or 179 toggle between two states. When
                                                    // hf(dp) is non-zero and oe is neither 0 nor 6, oe
                                                    // becomes 0 and bpe false; in all other cases bpe
                                                    // becomes true and oe 1.
                                                    if (KeyboardInput.ax(178) != 0 || KeyboardInput.ax(179) != 0)
                                                    {
                                                        if (DialogHelper.hf(global::AppState.dp) != 0 && global::AppState.oe != 0 && global::AppState.oe != 6)
                                                        {
                                                            if (global::AppState.oe != 0)
                                                            {
                                                                global::AppState.oe = 0;
                                                            }
                                                            SoundPlayer.bpe = false;
                                                        }
                                                        else
                                                        {
                                                            SoundPlayer.bpe = true;
                                                            if (global::AppState.oe != 1)
                                                            {
                                                                global::AppState.oe = 1;
                                                            }
                                                        }
                                                    }
                                                    // Codes 177 and 176 raise kq and kr respectively,
                                                    // and call bb on AppState.dp only while
                                                    // ContextSelection.e is empty.
                                                    if (KeyboardInput.ax(177) != 0)
                                                    {
                                                        global::AppState.kq = true;
                                                        if (StringCompare.a(ContextSelection.e, "", false) == 0)
                                                        {
                                                            DialogHelper.bb(ref global::AppState.dp);
                                                        }
                                                    }
                                                    if (KeyboardInput.ax(176) != 0)
                                                    {
                                                        global::AppState.kr = true;
                                                        if (StringCompare.a(ContextSelection.e, "", false) == 0)
                                                        {
                                                            DialogHelper.bb(ref global::AppState.dp);
                                                        }
                                                    }
                                                }
                                                // Unless AppFlags.c is set, each pass pauses through
                                                // sk(200). With @as set, pv(0) is consulted first
                                                // and its result becomes exitRequested. Key activity
                                                // refreshes lastActivity in both branches.
                                                if (!AppFlags.c)
                                                {
                                                    if (InputState.@as)
                                                    {
                                                        this.dp();
                                                        if (global::AppState.bu > 0 && this.IsAnyKeyPressed())
                                                        {
                                                            lastActivity = StringUtil.bq();
                                                        }
                                                        exitRequested = this.pv(0);
                                                        this.sk(200);
                                                    }
                                                    else
                                                    {
                                                        this.dp();
                                                        this.sk(200);
                                                        if (global::AppState.bu > 0 && this.IsAnyKeyPressed())
                                                        {
                                                            lastActivity = StringUtil.bq();
                                                        }
                                                    }
                                                }
                                                // Emulator exit takes priority over the other exit
                                                // tests on the same pass. It sets emulatorExited so
                                                // the process scan below is skipped.
                                                if (!this.IsProcessRunning(processId))
                                                {
                                                    Logger.h("Exiting game");
                                                    emulatorExited = true;
                                                    break;
                                                }
                                                // Any of these ends the wait and leads to the
                                                // process scan: a pv exit request, a key binding,
                                                // AppFlags.c, code 27 with ag, a background launch,
                                                // ControllerHelper.b(), code 166, or, with ag, code
                                                // 50 together with 52 (or 54 with InputState.ch).
                                                // -268435456 is 0xF0000000, so only the top four
                                                // bits of each blb result count.
                                                if (exitRequested || this.TryParseKeyBindings() || AppFlags.c || (InputState.ag && KeyboardInput.ax(27) != 0) || BackgroundSlots.e || ControllerHelper.b() || KeyboardInput.ax(166) != 0 || (InputState.ag && (KeyboardInput.blb(50) & -268435456) != 0 && ((KeyboardInput.blb(52) & -268435456) != 0 || ((KeyboardInput.blb(54) & -268435456) != 0 && InputState.ch))))
                                                {
                                                    break;
                                                }
                                                // A "BACK" command, current or pending, an active
                                                // overlay or EmulatorConfig.s also ends the wait.
                                                if (StringCompare.a(InputState.Command, "BACK", false) == 0 || StringCompare.a(InputState.PendingCommand, "BACK", false) == 0 || this.IsOverlayActive() || EmulatorConfig.s)
                                                {
                                                    break;
                                                }
                                            }
                                            // Only exits that were neither emulator exit nor
                                            // timeout are logged here. Emulator exit was logged
                                            // inside the loop, and timeouts are not logged.
                                            if (!emulatorExited && !timedOut)
                                            {
                                                Logger.h("Exiting game");
                                            }
                                        }
                                        // Any exit other than the emulator ending by itself scans
                                        // every process. A process matches on window-title
                                        // patterns built from the rom and "mame"/"ume", the exact
                                        // title "advancemame", a "ZiNc" title prefix, or a name
                                        // equal to the Model 2, Model 3 or AAE executable with
                                        // ".exe" passed to ar.
                                        if (!emulatorExited)
                                        {
                                            Process[] processes = Process.GetProcesses();
                                            foreach (Process process in processes)
                                            {
                                                if (StringUtil.bv(StringUtil.aj(process.MainWindowTitle), StringUtil.aj(string.Concat("*[[]", GameList.i[global::AppState.ol].d, "]*"))) || StringUtil.bv(StringUtil.aj(process.MainWindowTitle), string.Concat("*", GameList.i[global::AppState.ol].d, "*mame*")) || StringUtil.bv(StringUtil.aj(process.MainWindowTitle), string.Concat("*mame*", GameList.i[global::AppState.ol].d, "*")) || StringUtil.bv(StringUtil.aj(process.MainWindowTitle), string.Concat("*ume*", GameList.i[global::AppState.ol].d, "*")) || StringCompare.a(StringUtil.aj(process.MainWindowTitle), "advancemame", false) == 0 || StringCompare.a(StringUtil.aj(process.ProcessName), StringUtil.ar(StringUtil.aj(EmulatorConfig.aw), ".exe", ""), false) == 0 || StringCompare.a(StringUtil.aj(process.ProcessName), StringUtil.ar(StringUtil.aj(EmulatorConfig.ba), ".exe", ""), false) == 0 || StringCompare.a(StringUtil.aj(process.ProcessName), StringUtil.ar(StringUtil.aj(EmulatorConfig.bll), ".exe", ""), false) == 0 || StringUtil.bv(process.MainWindowTitle, "ZiNc*"))
                                                {
                                                    try
                                                    {
                                                        // Model 3 and AAE matches get CloseMainWindow, a
                                                        // pause of 800, Kill and a pause of 250. These
                                                        // checks are separate ifs, so such a process then
                                                        // also goes through the Model 2 / Zinc / generic
                                                        // chain below.
                                                        if (StringCompare.a(process.ProcessName, StringUtil.ar(StringUtil.aj(EmulatorConfig.ba), ".exe", ""), false) == 0)
                                                        {
                                                            Logger.h("Closing Model3");
                                                            try
                                                            {
                                                                process.CloseMainWindow();
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            this.sk(800);
                                                            try
                                                            {
                                                                process.Kill();
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            this.sk(250);
                                                        }
                                                        if (StringCompare.a(process.ProcessName, StringUtil.ar(StringUtil.aj(EmulatorConfig.bll), ".exe", ""), false) == 0)
                                                        {
                                                            Logger.h("Closing AAE");
                                                            try
                                                            {
                                                                process.CloseMainWindow();
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            this.sk(800);
                                                            try
                                                            {
                                                                process.Kill();
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            this.sk(250);
                                                        }
                                                        // A Model 2 match gets two Kill attempts, and every
                                                        // m2loader process is also killed. Each step is
                                                        // wrapped so one failure does not stop the rest.
                                                        if (StringCompare.a(process.ProcessName, StringUtil.ar(StringUtil.aj(EmulatorConfig.aw), ".exe", ""), false) == 0)
                                                        {
                                                            Logger.h("Closing Model2");
                                                            try
                                                            {
                                                                process.CloseMainWindow();
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            this.sk(800);
                                                            try
                                                            {
                                                                process.Kill();
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            this.sk(250);
                                                            try
                                                            {
                                                                process.Kill();
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            this.sk(150);
                                                            try
                                                            {
                                                                Process[] loaders = Process.GetProcessesByName("m2loader");
                                                                foreach (Process loader in loaders)
                                                                {
                                                                    try
                                                                    {
                                                                        loader.Kill();
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            this.sk(500);
                                                            this.dp();
                                                            this.dp();
                                                            this.sk(400);
                                                        }
                                                        else if (StringUtil.bv(process.MainWindowTitle, "ZiNc*"))
                                                        {
                                                            Logger.h("Closing Zinc");
                                                            process.Kill();
                                                            this.sk(1000);
                                                            this.dp();
                                                            this.dp();
                                                            this.sk(500);
                                                            this.dp();
                                                        }
                                                        else
                                                        {
                                                            this.dp();
                                                            // The generic branch leaves any process named
                                                            // ralverix, ralverix_lite or gameexae alone. For
                                                            // "advancemame" it sends CloseMainWindow and waits
                                                            // 1100. For any other match it sends CloseMainWindow
                                                            // and polls up to 351 times, with sk(10) each, until
                                                            // no process of that name remains.
                                                            if (StringCompare.a(StringUtil.aj(process.ProcessName), "ralverix", false) != 0 && StringCompare.a(StringUtil.aj(process.ProcessName), "gameexae", false) != 0 && StringCompare.a(StringUtil.aj(process.ProcessName), "ralverix_lite", false) != 0)
                                                            {
                                                                if (StringCompare.a(StringUtil.aj(process.MainWindowTitle), "advancemame", false) != 0)
                                                                {
                                                                    string mameProcessName = process.ProcessName;
                                                                    Logger.h("Closing MAME window");
                                                                    process.CloseMainWindow();
                                                                    Logger.h("Waiting for MAME to exit");
                                                                    int waitCount = 0;
                                                                    do
                                                                    {
                                                                        if (StringUtil.bj(Process.GetProcessesByName(mameProcessName)) < 0)
                                                                        {
                                                                            break;
                                                                        }
                                                                        this.sk(10);
                                                                        this.dp();
                                                                        waitCount++;
                                                                    }
                                                                    while (waitCount <= 350);
                                                                    Logger.h("MAME has exited");
                                                                }
                                                                else
                                                                {
                                                                    Logger.h("Closing AdvanceMAME");
                                                                    process.CloseMainWindow();
                                                                    this.sk(1100);
                                                                    this.dp();
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    this.dp();
                                                    this.sk(10);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        if (useAae && !global::AppState.Windowed && !BackgroundSlots.e)
        {
            this.StartEmulator();
        }
        this.sk(350);
        // Background launches only restore priority. No stats, plug-in notice or media restart
        // follows.
        if (BackgroundSlots.e)
        {
            try
            {
                Process.GetCurrentProcess().PriorityClass = apg;
            }
            catch (Exception)
            {
            }
            try
            {
                Process.GetCurrentProcess().PriorityBoostEnabled = aph;
            }
            catch (Exception)
            {
            }
        }
        else
        {
            Logger.h("Writing MAME stats");
            // qn records the session with startTime, taken at entry, so the time includes the
            // preview and setup.
            this.qn(startTime, GameList.i[global::AppState.ol].d, gameTitle, 0, false, false);
            if (RuntimeFlags.e)
            {
                try
                {
                    Process.GetCurrentProcess().PriorityClass = apg;
                }
                catch (Exception)
                {
                }
                try
                {
                    Process.GetCurrentProcess().PriorityBoostEnabled = aph;
                }
                catch (Exception)
                {
                }
            }
            else if (!BackgroundSlots.e)
            {
                // The radio station restarts only after route 0 with AppOptions2.n at 1 or 3, the
                // modes that cleared oe before launch, and when both ContextSelection e and f are
                // set.
                if (RuntimeFlags.c == 0)
                {
                    if (AppOptions2.n == 1 || AppOptions2.n == 3)
                    {
                        if (StringCompare.a(ContextSelection.e, "", false) != 0 && StringCompare.a(ContextSelection.f, "", false) != 0)
                        {
                            Logger.h("Restarting Radio Station");
                            this.LoadMedia(ContextSelection.f, true, true);
                        }
                    }
                    // Bezel clean-up checks only vertical entries, and DeleteArtworkArchive runs
                    // only when a bezel was applied for this launch.
                    if (MediaPaths.bq && !(global::AppState.ft || global::AppState.fu) && StringCompare.a(StringUtil.ak(GameList.i[global::AppState.ol].l), "V", false) == 0)
                    {
                        Logger.h("Restoring Bezel");
                        if (bezelApplied)
                        {
                            this.DeleteArtworkArchive(GameList.i[global::AppState.ol].d);
                        }
                    }
                }
                // The exit notice is filled from GameList.q, with the rom path taken from
                // AppOptions2.s, which may have been rewritten above. AudioPlayer.a receives
                // whether a non-zero route was used.
                request.b = "MAME";
                request.c = GameList.q.e;
                request.d = AppOptions2.s;
                request.e = GameList.q.d;
                request.f.e = GameList.q.p;
                request.g.c = GameList.q.o;
                request.g.a = GameList.q.t;
                request.g.b = GameList.q.z;
                request.f.a = GameList.q.i;
                request.f.c = GameList.q.h;
                request.f.d = GameList.q.g;
                request.f.b = GameList.q.f;
                Logger.h("Plugin: Game Exit");
                AudioPlayer.a(request, "", RuntimeFlags.c != 0);
                Logger.h("Plugin: Process Commands");
                this.ProcessPlugInCommands();
                this.qb(true);
                // Both branches clear the route and restore priority. Only the non-positive branch
                // calls ResumeFromPause, which also covers -1 from a failed nested launch.
                if (RuntimeFlags.c > 0)
                {
                    RuntimeFlags.c = 0;
                    try
                    {
                        Process.GetCurrentProcess().PriorityClass = apg;
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        Process.GetCurrentProcess().PriorityBoostEnabled = aph;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    RuntimeFlags.c = 0;
                    try
                    {
                        Process.GetCurrentProcess().PriorityClass = apg;
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        Process.GetCurrentProcess().PriorityBoostEnabled = aph;
                    }
                    catch (Exception)
                    {
                    }
                    this.ResumeFromPause();
                }
            }
            else
            {
                try
                {
                    Process.GetCurrentProcess().PriorityClass = apg;
                }
                catch (Exception)
                {
                }
                try
                {
                    Process.GetCurrentProcess().PriorityBoostEnabled = aph;
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
