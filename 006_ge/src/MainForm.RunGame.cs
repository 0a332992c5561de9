/*
 * Launches an external emulator for the selected game entry, waits until the game ends, then
 * restores the front end. RunGame records this process's priority settings, may draw an overlay,
 * and runs a countdown that makes early calls return at once. It then saves state, writes a batch
 * file holding the emulator command line and starts it through cmd.exe. It lowers this process to
 * Idle priority and polls in a loop for a time limit, a break key, a BACK command or a change in
 * the count of processes sharing the launched process's name. Unless that count changed, matching
 * emulator processes are closed and killed, and the saved priority settings are put back on each
 * path that leaves after the launch.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// RunGame returns at three points: inside the countdown, when AppState.a() turns false during
    /// the loop, and at the end. Only the last reaches the closing steps, and play-time recording,
    /// LaunchAfter, AudioPlayer.a and the plug-in commands run there only when BackgroundSlots.e is
    /// false.
    /// </summary>
    private void RunGame()
    {
        bool useGamepad = false;
        // keepRunning is never changed in this method, so the loop's last exit test depends on
        // AllEntriesSet() alone.
        bool keepRunning = true;
        // Set only when the process count changes; it decides whether the kill pass after the loop
        // runs.
        bool processEnded = false;

        // Save the current process priority so it can be set to idle while the game runs and restored afterwards
        try
        {
            apg = Process.GetCurrentProcess().PriorityClass;
        }
        catch (Exception ex)
        {
        }

        // Save the current priority boost setting so it can be disabled while the game runs
        try
        {
            // If a read fails, apg or aph keeps its earlier value, and that value is what the
            // restore blocks write back.
            aph = Process.GetCurrentProcess().PriorityBoostEnabled;
        }
        catch (Exception ex)
        {
        }

        // The loop breaks as soon as AppFlags.c is true, so a value left over from an earlier run
        // would end the new game on the first pass.
        AppFlags.c = false;

        // *********************** Start Count For Play Time ***********************
        DateTime tmcountstart;
        // This start time is handed to qn after the game, so the span covers setup, the batch
        // file, the waits and the run itself.
        tmcountstart = StringUtil.bq();
        // *********************** End Count For Play Time ***********************

        // ******************************************
        // Draw Overlay Finished or Intro
        // ******************************************
        if (RuntimeFlags.c == 0 & DisplayInfo.DisplayInfo is object)
        {
            // AppState.mm stays true while the overlay is prepared and is cleared after the
            // favourites update further down.
            AppState.mm = true;
            var topArea = new Rectangle(0, 0, DisplayInfo.DisplayInfo.DisplayMetrics.a(), DisplayInfo.DisplayInfo.DisplayMetrics.b());
            var bottomArea = new Rectangle(0, AppState.ScreenHeight - DisplayInfo.DisplayInfo.DisplayMetrics.b(), AppState.ScreenWidth, DisplayInfo.DisplayInfo.DisplayMetrics.b());
            string menumsg = "";
            string menusys = "";
            string menusub = "";
            string menuctl = "";
            if (RuntimeFlags.c == 0)
            {
                AppState.bw = false;
                if (AppState.bk)
                {
                    // menumsg is filled only when AppState.bk is true, and DrawOverlayLabels runs
                    // only for a non-empty menumsg, so with bk false no labels are drawn.
                    menumsg = Resources.AppSettings.ha + " " + GameList.i[AppState.ol].d;
                }
                AppState.oe = 0;
            }

            if (RuntimeFlags.c == 0)
            {
                // This displays the game name and manufacturer.
                if (AppState.bk)
                {
                    // The name source matches the branch below: the list entry at ol normally,
                    // GameList.q when awd or ForceLaunch is set.
                    if (!awd | AppState.ForceLaunch)
                    {
                        menusys = StringUtil.al(GameList.i[AppState.ol].e, 70);
                    }
                    else
                    {
                        menusys = StringUtil.al(GameList.q.e, 70);
                    }
                }

                if (StringCompare.a(menumsg, "", false) != 0)
                {
                    DrawOverlayLabels(menuctl, menumsg, menusys, menusub, false);
                }

                AppState.CurrentGameInfo.blr = Resources.AppSettings.ip;

                // Under awd, hp or CurrentScreen == 700 the game comes from GameList.q rather than the list
                // entry at ol, and GameList.q is left unchanged.
                if (awd | AppState.ForceLaunch | AppState.CurrentScreen == 700)
                {
                    AppState.CurrentGameInfo.b = GameList.q.e;
                    AppState.ep = GameList.q;
                }
                else
                {
                    AppState.CurrentGameInfo.b = GameList.i[AppState.ol].e;
                    // Only this branch overwrites GameList.q, copying the list entry at ol into
                    // it.
                    GameList.q = GameList.i[AppState.ol];
                    AppState.ep = GameList.i[AppState.ol];
                }

                try
                {
                    AppState.SelectedGameName = AppState.CurrentGameInfo.b;
                    AppState.eo = AppState.CurrentGameInfo.b;
                    AppState.eq = "Daphne";
                }
                catch (Exception ex)
                {
                    // If an assignment throws, sk(24) is called and the same three assignments are
                    // tried again; a second failure is not caught here.
                    sk(24);
                    AppState.SelectedGameName = AppState.CurrentGameInfo.b;
                    AppState.eq = "Daphne";
                    AppState.eo = AppState.CurrentGameInfo.b;
                }
            }
        }
        // *****************End Overlay Finished or Intro****************
        if (RuntimeFlags.c == 0 & !ProcessLauncher.bpn)
        {
            // When t is exactly 1 the sound plays and t becomes 0.89, then 0.83 in the same call,
            // which returns. Each later call subtracts 0.06 and returns while t is above -1. The
            // 32nd call starts at about -0.97, drops t to -1.03 and returns, so the 33rd call goes
            // on to launch. A t already at -1 or below skips the countdown.
            if (RuntimeFlags2.t == 1d)
            {
                SoundPlayer.a(ref SoundPlayer.n);
                RuntimeFlags2.t = 0.89d;
                AppHost.NotifierCore.o(14, true);
            }

            if (RuntimeFlags2.t > -1d)
            {
                RuntimeFlags2.t = RuntimeFlags2.t - 0.06d;
                return;
            }
        }
        // **********************************************

        RuntimeFlags.d = true; // tell system daphne is running
        string messagname;
        if (RuntimeFlags.c == 0)
        {
            if (AppState.ra)
            {
                if (!awd && AppState.CurrentScreen != 700)
                {
                    // For list launches go gets the entry's p with append true; the awd or
                    // ForceLaunch case gets a matching go call with append false after the game
                    // ends.
                    string command = GameList.i[AppState.ol].p; var isClone = false; var append = true; var fullRam = false;
                    messagname = "";
                    go(command, isClone, append, fullRam, ref messagname, false, false);
                }

                // This will set all events to not ran for this game
                int lastIndex = StringUtil.bj(PendingInput.i);
                // The shared AppState.gx serves as the index and is left one above lastIndex, or
                // at 0 when lastIndex is below 0.
                AppState.gx = 0;
                while (AppState.gx <= lastIndex)
                {
                    PendingInput.i[AppState.gx].n = true;

                    AppState.gx += 1;
                }
            }

            // ******************************************
            // Main Save Current State
            // ******************************************
            try
            {
                // Exceptions from af are ignored, so a failed save does not stop the launch.
                af(false, true, false, false);
            }
            catch (Exception ex)
            {
            }

            if (ImageLoader.d() == 1)
            {
                AppState.jh = BackupEnums.BakSelected.notselected;
            }

            ReleaseResources(true, false);
            AppState.gi = 0L;
            // gi takes DialogHelper.hv divided by 1000, read before bb is called on SoundPlayer.i
            // and only when its state is b or d; otherwise gi stays 0. Convert.ToInt64 rounds
            // halves to even: 65500 gives 65.5 and then 66, while 64500 gives 64.5 and then 64.
            if (DialogHelper.hf(SoundPlayer.i) == DialogHelper.MediaHandleState.b | DialogHelper.hf(SoundPlayer.i) == DialogHelper.MediaHandleState.d)
            {
                AppState.gi = Convert.ToInt64(DialogHelper.hv(SoundPlayer.i, 0) / 1000d);
            }

            DialogHelper.bb(ref SoundPlayer.i);
            DialogHelper.bb(ref SoundPlayer.h);
        }
        // *****************End Save Current State*******************

        AppState.ks = true;
        e.Enabled = false;
        d.Enabled = false;

        AppState.nv = 0;
        AppState.oe = 0;
        ProcessLauncher.c(GameList.i[AppState.ol].d);
        StringUtil.bq();
        int tmpgi = 0;
        // Forcing RuntimeFlags.c to 0 makes every later block gated on c == 0 run for this launch.
        if (ProcessLauncher.bpn)
        {
            RuntimeFlags.c = 0;
        }

        if (RuntimeFlags.c == 0)
        {
            // cgv reads the value before FavoriteStore.a writes under the same key 1000 and p, so
            // CurrentGameInfo.n holds the value from before this launch.
            tmpgi = FavoriteStore.cgv(1000, GameList.i[AppState.ol].p);
            AppState.CurrentGameInfo.n = tmpgi.ToString();
            FavoriteStore.a(1000, GameList.i[AppState.ol].p, true, true);
        }

        dp();

        AppState.mm = false;

        dp();
        System.Threading.Thread.Sleep(200);
        dp();
        System.Threading.Thread.Sleep(200);
        dp();
        // File.Create replaces any batch file left from an earlier launch; the path passes through
        // StringUtil.ar with a backslash and Logger.bqg, and the writer uses the encoding held in
        // all.
        var batchWriter = new System.IO.StreamWriter((System.IO.Stream)System.IO.File.Create(StringUtil.ar(AppState.AppPath + @"\DATA\runitgame.bat", @"\", Logger.bqg)), (System.Text.Encoding)all);
        batchWriter.WriteLine("");
        batchWriter.WriteLine("@ECHO OFF");
        if (ProcessLauncher.bpr)
        {
            // chcp 65001 switches the console to the UTF-8 code page; it is written only when
            // ProcessLauncher.bpr is set.
            batchWriter.WriteLine("chcp 65001");
        }
        batchWriter.WriteLine(StringUtil.al(EmulatorConfig.DaphnePath, 2)); // drive
        // Holds the same value as the line just written and is used only in the logged command
        // string.
        string runitgamename = StringUtil.al(EmulatorConfig.DaphnePath, 2);
        batchWriter.WriteLine("CD \"" + EmulatorConfig.DaphnePath + "\"");
        if (StringUtil.af(EmulatorConfig.DaphneExe, " ") > 0)
        {
            // Command line order is executable, the game's d, EmulatorConfig.aj, then the game's
            // i; ExpandRomTemplate also gets d and a flag that is true when RuntimeFlags.c is
            // non-zero. With d "abc", aj "-x" and i "-y", the raw text is the executable followed
            // by "abc -x -y".
            batchWriter.WriteLine(ExpandRomTemplate("\"" + EmulatorConfig.DaphneExe + "\" " + GameList.i[AppState.ol].d + " " + EmulatorConfig.aj + " " + GameList.i[AppState.ol].i, GameList.i[AppState.ol].d, RuntimeFlags.c != 0)); // add quotes if folder has a space
        }
        else
        {
            batchWriter.WriteLine(ExpandRomTemplate(EmulatorConfig.DaphneExe + " " + GameList.i[AppState.ol].d + " " + EmulatorConfig.aj + " " + GameList.i[AppState.ol].i, GameList.i[AppState.ol].d, RuntimeFlags.c != 0));
        }

        // The file is flushed and closed before cmd.exe runs it, so the batch file is complete on
        // disk when it starts.
        batchWriter.Flush();
        batchWriter.Close();
        batchWriter.Dispose();
        // This string feeds only the log line; the process started is the batch file named in
        // prog.
        string bat = "cmd.exe /c " + runitgamename + " " + EmulatorConfig.DaphnePath + "\\\"" + EmulatorConfig.DaphneExe + "\" " + GameList.i[AppState.ol].d + " " + EmulatorConfig.aj + " " + GameList.i[AppState.ol].i;
        // The quotes keep an AppPath containing spaces as one argument to cmd.exe /c.
        var prog = "\"" + AppState.AppPath + @"\DATA\runitgame.bat" + "\"";
        Logger.h("Running: " + bat);
        e.Enabled = false;
        d.Enabled = false;
        AppState.nv = 0;
        dp();
        System.Threading.Thread.Sleep(50);

        AppState.eg = false;
        b.Enabled = false;
        System.Threading.Thread.Sleep(50);

        if (RuntimeFlags.c == 0)
        {
            // With bhj cleared, the keyboard loop without an idle limit takes the sk(350) branch
            // rather than sk(100), unless bhj is set again during the run.
            AppOptions.bhj = false;
            AppOptions.bhi = false;
            ControllerHelper.n = -1;
            LaunchHideOs(true, "");
            sk(150);
            ShutdownDisplay(false);
        }

        f.Enabled = false;
        qc();

        // Runs only for a non-empty LaunchBefore setting; exceptions are ignored, and sk(2100) is
        // reached only when the launch call does not throw.
        if (StringCompare.a(AppState.ConfigStore.a("Daphne", "LaunchBefore", ""), "", false) != 0)
        {
            try
            {
                ProcessLauncher.a(ProcessLauncher.a(StringUtil.ay(AppState.ConfigStore.a("Daphne", "LaunchBefore", "")), "[rom]", GameList.i[AppState.ol].d), 1, false);
                sk(2100);
            }
            catch (Exception ex3)
            {
            }
        }

        // ******************************************
        // MAIN RUN EMULATOR
        // ******************************************
        int tmppid = ProcessLauncher.a("cmd.exe /c " + prog, 0, false);

        // ek is the reference for the AppState.et limit, and lastInputTime starts at the same
        // moment for the AppState.bu limit.
        AppState.ek = StringUtil.bq(); // start time
        DateTime lastInputTime = StringUtil.bq();

        string dprocessname = Process.GetProcessById(tmppid).ProcessName;
        try
        {
            // Idle priority without boost stays in effect until one of the restore blocks writes
            // apg and aph back.
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Idle;
        }
        catch (Exception ex)
        {
        }

        try
        {
            Process.GetCurrentProcess().PriorityBoostEnabled = false;
        }
        catch (Exception ex)
        {
        }

        sk(200);
        // drvprc is the baseline: the game is treated as ended once StringUtil.bj for the same
        // name gives a different value.
        int drvprc = StringUtil.bj(Process.GetProcessesByName(dprocessname));
        sk(300);
        AppState.CurrentGameInfo.c = "";

        dp();
        sk(300);
        // With BackgroundSlots.e set the input loop is skipped: after sk(10000) the game's .mp4
        // under EmulatorConfig.z goes to VideoPlayer.a, and since processEnded stays false the
        // kill pass runs next.
        if (BackgroundSlots.e)
        {
            sk(10000);
            VideoPlayer.a(EmulatorConfig.z + @"\" + GameList.i[AppState.ol].d + ".mp4", true);
            sk(20);
        }
        else
        {
            useGamepad = false;
            // USEGAMEPAD defaults to "FALSE"; the flag chooses the polling style below and whether
            // ControllerHelper.f is called at the end.
            if (ProcessLauncher.cgb(AppState.ConfigStore.a("DAPHNE", "USEGAMEPAD", "FALSE")))
            {
                useGamepad = true;
            }

            // The counter cycles 1, 2, 0 across passes, so both time limits are checked on every
            // third pass only.
            int ccgtkeyloop = 0;
            do
            {
                ResetInputState();

                if (StringCompare.a(PendingInput.s, "", false) != 0)
                {
                    // The queued command is moved into InputState.Command and cleared, so the BACK
                    // test in the loop condition sees it once.
                    InputState.Command = PendingInput.s;
                    PendingInput.s = "";
                }

                if (ccgtkeyloop < 2)
                {
                    ccgtkeyloop += 1;
                }
                else
                {
                    ccgtkeyloop = 0;
                }

                // With AppState.a() false and bpn unset, the priority settings are restored and
                // RunGame returns, skipping the kill pass and every closing step.
                if (!AppState.a() & !ProcessLauncher.bpn)
                {
                    AppState.ExitRequested = true;
                    try
                    {
                        Process.GetCurrentProcess().PriorityClass = apg;
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        Process.GetCurrentProcess().PriorityBoostEnabled = aph;
                    }
                    catch (Exception ex)
                    {
                    }

                    return;
                }

                nj();
                if (ccgtkeyloop == 0)
                {
                    // Each limit is checked only when above 0, so 0 turns it off. et is compared
                    // with StringUtil.bn from ek to now, and bu with bn from the last key press to
                    // now.
                    if (AppState.et > 0 && StringUtil.bn(8, AppState.ek, StringUtil.bq(), 1, 1) >= AppState.et)
                        break;
                    if (AppState.bu > 0)
                    {
                        if (IsAnyKeyPressed())
                            lastInputTime = StringUtil.bq();
                        if (StringUtil.bn(8, lastInputTime, StringUtil.bq(), 1, 1) >= AppState.bu)
                            break;
                    }
                }

                if (!useGamepad)
                {
                    // Eight sk(45) calls, each preceded by a key check, let a press during the
                    // pass update lastInputTime rather than only on limit-check passes.
                    if (AppState.bu > 0)
                    {
                        if (AppState.bu > 0 && IsAnyKeyPressed())
                            lastInputTime = StringUtil.bq();
                        sk(45);
                        if (AppState.bu > 0 && IsAnyKeyPressed())
                            lastInputTime = StringUtil.bq();
                        sk(45);
                        if (AppState.bu > 0 && IsAnyKeyPressed())
                            lastInputTime = StringUtil.bq();
                        sk(45);
                        if (AppState.bu > 0 && IsAnyKeyPressed())
                            lastInputTime = StringUtil.bq();
                        sk(45);
                        dp();
                        if (AppState.bu > 0 && IsAnyKeyPressed())
                            lastInputTime = StringUtil.bq();
                        sk(45);
                        if (AppState.bu > 0 && IsAnyKeyPressed())
                            lastInputTime = StringUtil.bq();
                        sk(45);
                        if (AppState.bu > 0 && IsAnyKeyPressed())
                            lastInputTime = StringUtil.bq();
                        sk(45);
                        if (AppState.bu > 0 && IsAnyKeyPressed())
                            lastInputTime = StringUtil.bq();
                        sk(45);
                        dp();
                    }
                    else
                    {
                        if (AppOptions.bhj)
                        {
                            sk(100);
                        }
                        else
                        {
                            sk(350);
                        }

                        dp();
                    }
                }
                else
                {
                    // The gamepad path calls ControllerHelper.e every pass instead of checking
                    // keys for the idle limit.
                    sk(10);
                    ControllerHelper.e();
                    dp();
                }

                int drvprc2 = StringUtil.bj(Process.GetProcessesByName(dprocessname));

                // the emulator process count changed, so the game has ended
                if (drvprc2 != drvprc || drvprc2 < 0)
                {
                    // processEnded skips the kill pass; qb(false) runs here, and LoadMedia only
                    // when both ContextSelection.e and f are non-empty.
                    dp();
                    sk(500);
                    dp();
                    qb(false);
                    if (StringCompare.a(ContextSelection.e, "", false) != 0 && StringCompare.a(ContextSelection.f, "", false) != 0)
                    {
                        LoadMedia(ContextSelection.f, true, true);
                    }
                    processEnded = true;
                    break;
                }

                // && binds tighter than ||, so InputState.ag gates the whole KeyboardInput.blb
                // group and InputState.ch applies only to the blb(54) test. AppFlags.c,
                // ControllerHelper.b() or ax(166) alone end the loop.
                if (AppFlags.c || ControllerHelper.b() || KeyboardInput.ax(166) != 0 || InputState.ag && (KeyboardInput.blb(50) & -268435456) != 0 && ((KeyboardInput.blb(52) & -268435456) != 0 || (KeyboardInput.blb(54) & -268435456) != 0 && InputState.ch))
                    break;
            } while (StringCompare.a(InputState.PendingCommand, "BACK", false) != 0 && StringCompare.a(InputState.Command, "BACK", false) != 0 && !IsOverlayActive() && !TryParseKeyBindings() && !(AllEntriesSet() & keepRunning));
        }

        // Reached after a time limit, a break key, a loop-condition exit or the background video
        // path.
        if (!processEnded)
        {
            // ******************************************
            // Time has expired - so stop the show and quit
            // ******************************************
            // Kill Processes
            Process[] processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                var currprocess = processes[i];
                // A name check passes when the process name, after StringUtil.aj and removal of
                // ".exe", equals one of four names. The title check below can match the same
                // process, and any exception from that second attempt is ignored.
                if (StringCompare.a(StringUtil.ar(StringUtil.aj(currprocess.ProcessName), ".exe", ""), "daphne", false) == 0 | StringCompare.a(StringUtil.ar(StringUtil.aj(currprocess.ProcessName), ".exe", ""), "singe", false) == 0 | StringCompare.a(StringUtil.ar(StringUtil.aj(currprocess.ProcessName), ".exe", ""), "hypseus", false) == 0 | StringCompare.a(StringUtil.ar(StringUtil.aj(currprocess.ProcessName), ".exe", ""), "mame", false) == 0)
                {
                    dp();
                    try
                    {
                        // CloseMainWindow asks the program to close; the sk and dp calls come
                        // before Kill, which ends the process if it is still running. An exception
                        // from either call is ignored.
                        currprocess.CloseMainWindow();
                    }
                    catch (Exception ex)
                    {
                    }

                    sk(400);
                    dp();
                    sk(500);
                    dp();
                    sk(200);
                    dp();
                    try
                    {
                        currprocess.Kill();
                    }
                    catch (Exception ex)
                    {
                    }

                    dp();
                    sk(50);
                    dp();
                }

                // Catches processes whose window title fits one of the three StringUtil.bv
                // patterns even when their name did not match.
                if (StringUtil.bv(StringUtil.ak(currprocess.MainWindowTitle), "*DAPHNE*") | StringUtil.bv(StringUtil.ak(currprocess.MainWindowTitle), "*HYPSEUS*") | StringUtil.bv(StringUtil.ak(currprocess.MainWindowTitle), "*SINGE*"))
                {
                    dp();
                    try
                    {
                        currprocess.CloseMainWindow();
                    }
                    catch (Exception ex)
                    {
                    }

                    sk(400);
                    dp();
                    sk(500);
                    dp();
                    sk(200);
                    dp();
                    try
                    {
                        currprocess.Kill();
                    }
                    catch (Exception ex)
                    {
                    }

                    dp();
                    sk(50);
                    dp();
                }
            }
            // -------------------------------------------
            // normal close down
            qb(false);
            // Same media reload as the process-ended path, so both endings reload
            // ContextSelection.f when e and f are set.
            if (StringCompare.a(ContextSelection.e, "", false) != 0 & StringCompare.a(ContextSelection.f, "", false) != 0)
            {
                LoadMedia(ContextSelection.f, true, true);
            }
        }

        // On the background path only the priority settings are restored; none of the closing
        // steps in the else branch run.
        if (BackgroundSlots.e)
        {
            try
            {
                Process.GetCurrentProcess().PriorityClass = apg; // reset
            }
            catch (Exception ex)
            {
            }

            try
            {
                Process.GetCurrentProcess().PriorityBoostEnabled = aph; // reset
            }
            catch (Exception ex)
            {
            }
        }
        else
        {
            try
            {
                Process.GetCurrentProcess().PriorityClass = apg; // reset priority back to normal
            }
            catch (Exception ex)
            {
            }

            try
            {
                Process.GetCurrentProcess().PriorityBoostEnabled = aph; // reset priority boost
            }
            catch (Exception ex)
            {
            }

            sk(250);
            dp();
            sk(250);
            dp();
            if (RuntimeFlags.c == 0)
            {
                qn(tmcountstart, GameList.i[AppState.ol].p, "", 1000, false, false);
            }

            // Mirrors LaunchBefore: [rom] handling, ignored exceptions and sk(2100) only after a
            // call that does not throw.
            if (StringCompare.a(AppState.ConfigStore.a("Daphne", "LaunchAfter", ""), "", false) != 0)
            {
                try
                {
                    ProcessLauncher.a(ProcessLauncher.a(StringUtil.ay(AppState.ConfigStore.a("Daphne", "LaunchAfter", "")), "[rom]", GameList.i[AppState.ol].d), 1, false);
                    sk(2100);
                }
                catch (Exception ex3)
                {
                }
            }

            // The request carries the emulator label, path, the game's d, and the game's g, g, i
            // and f in its nested f fields, with c left empty.
            var launchRequest = default(AudioPlayer.LaunchRequest);
            launchRequest.b = "DAPHNE";
            launchRequest.c = "";
            launchRequest.d = EmulatorConfig.DaphnePath;
            launchRequest.e = GameList.i[AppState.ol].d;
            launchRequest.f.d = GameList.i[AppState.ol].g;
            launchRequest.f.c = GameList.i[AppState.ol].g;
            launchRequest.f.a = GameList.i[AppState.ol].i;
            launchRequest.f.b = GameList.i[AppState.ol].f;
            AudioPlayer.a(launchRequest, "", RuntimeFlags.c != 0);
            ProcessPlugInCommands();
            if (useGamepad)
            {
                ControllerHelper.f();
            }

            if (RuntimeFlags.c == 0)
            {
                // Pairs with the go call before launch: awd or ForceLaunch runs get GameList.q.p
                // with append false after the game.
                if (awd || AppState.ForceLaunch)
                {
                    string command = GameList.q.p; var isClone = false; var append = false; var fullRam = false;
                    messagname = "";
                    go(command, isClone, append, fullRam, ref messagname, false, false);
                }
            }

            sk(900);
            ResumeFromPause();
            // The settings are applied again after ResumeFromPause, so the saved values are the
            // ones in effect when RunGame returns.
            try
            {
                Process.GetCurrentProcess().PriorityClass = apg;
            }
            catch (Exception ex)
            {
            }

            try
            {
                Process.GetCurrentProcess().PriorityBoostEnabled = aph;
            }
            catch (Exception ex)
            {
            }
        }
    }
}
