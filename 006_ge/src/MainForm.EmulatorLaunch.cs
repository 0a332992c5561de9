/*
 * Runs one launch of the entry GameList.i[AppState.ol] under the slot EmulatorConfig.CurrentIndex,
 * then puts the front end back into its usual state. Before a launch proceeds, the single
 * LaunchGame method counts RuntimeFlags2.t down by 0.06 per call and returns false, so a caller
 * has to call it repeatedly. A launch that proceeds then fills in slot-specific command settings,
 * may extract an archive and mount a disc image, and writes DATA\runitgame.bat. It starts that
 * file through cmd.exe with this process at idle priority, and loops until the started processes
 * end or an exit input, menu choice or timeout is seen. After the loop it closes leftover
 * processes, records play statistics, and restores priority, audio, input hooks and the window.
 * Most state lives in static fields shared with the rest of the form (AppState, RuntimeFlags,
 * global::au.bhv), so the order of these steps matters.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

// Main form
public
partial class MainForm : System.Windows.Forms.Form
{
    /// <summary>
    /// attractMode changes three paths: every countdown test requires !attractMode, so an attract
    /// call never waits on RuntimeFlags2.t; the monitoring loop gains a timer and input checks that
    /// set attractExit; and play counts and stats are written only if playerTookOver became true.
    /// The method returns true in four cases only: the shell URL path, slot 0, BackgroundSlots.e
    /// set when the run ends, or an attract run ended through attractExit without userInterrupted.
    /// A normal, completed non-attract launch returns false, as does every early exit.
    /// </summary>
    private
    bool LaunchGame(bool attractMode = false)
    {
        // Stays false unless one of the true cases near the end assigns it; the non-attract
        // restore path never changes it, so that path returns false.
        bool result = false;

        // Slots 1002 to 1009 never launch while AppState.tp is set. The first branch is a
        // countdown: from t = 1 each call subtracts 0.06 and returns false, so for about 25 calls
        // nothing else happens. The call after that takes the second branch, which clears
        // AppState.ks and AppState.mm, calls NotifierCore.n(15, false) and also returns false.
        // Attract calls, and calls with RuntimeFlags.c non-zero, go straight to that second
        // branch.
        if (EmulatorConfig.CurrentIndex >= 1002 & EmulatorConfig.CurrentIndex <= 1009 & AppState.tp)
        {
            if (RuntimeFlags2.t > -0.5 & !attractMode & RuntimeFlags.c == 0)
            {
                RuntimeFlags2.t = RuntimeFlags2.t - 0.06;
                return false;
            }

            else
            {
                AppState.ks = false;
                AppHost.NotifierCore.n(15, false);
                AppState.mm = false;
                return false;
            }
        }

        try
        {
            // Saves this process's priority class in the field apg before the launch lowers it to
            // Idle; apg and aph are written back on each later return. If the read throws, the
            // field keeps whatever it held before, and that older value is the one restored.
            apg = Process.GetCurrentProcess().PriorityClass;
        }
        catch (Exception)
        {
        }

        try
        {
            aph = Process.GetCurrentProcess().PriorityBoostEnabled;
        }
        catch (Exception)
        {
        }

        // The Cipher instance is set up with wc.b once here and is used only to transform the
        // stored registry pass value, both in the login branch before launch and when cf is
        // rebuilt after the game.
        Cipher stringtools = new Cipher();
        stringtools.a(Cipher.wc.b);
        // romName keeps d as it was at entry. d can later be rewritten to a prefixed URL, a temp
        // file path or an extracted file name, but the video path built when BackgroundSlots.e
        // ends the loop uses this original value.
        string romName = GameList.i[AppState.ol].d;
        // Stays empty unless the login branch fills it. The run-command log line calls Replace
        // with it only when it is non-empty, because string.Replace throws on an empty old value;
        // when it is filled, the logged text shows asterisks in its place.
        string steamPassword = "";
        string checkPath = "";
        string romPath = null;
        string postCommand = null;
        // Zero means nothing was started. Only non-zero ids from the also-launch, wrapper and
        // shell steps are added to the set of process ids that process discovery skips.
        int alsoLaunchId = 0;
        int wrapperId = 0;
        // Counts processes accepted by discovery. The counter is raised before the cap is tested,
        // so the sixth accepted process is logged but gets no slot (the switch covers 1 to 5), and
        // the seventh ends the scan.
        int waitProcessCount = 0;
        bool usesOverlay64 = false;
        // Set by the in-game menu choice dk = 1, or by pv returning true while InputState.am is
        // set; in both exit checks of the loop it is one of the reasons to close the game.
        bool exitRequested = false;
        // attractStart and attractMinutes are filled just before monitoring starts; the attract
        // timer compares bm(8, attractMinutes, attractStart) with bq() on every pass.
        DateTime attractStart = default(DateTime);
        int attractMinutes = 0;

        // Slots with l set take a separate path when ProcessLauncher.g() is true. Only a call that
        // finds t exactly 1 runs qh and resets t to 0.91. The countdown threshold here is -1
        // rather than -0.5: 31 decrements from 0.91 give -0.95 and the 32nd gives -1.01, so the
        // first 32 calls return false and the 33rd opens the address.
        if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].l)
        {
            if (ProcessLauncher.g())
            {
                if (RuntimeFlags2.t == 1d)
                {
                    this.qh();
                    RuntimeFlags2.t = 0.91;
                }

                if (RuntimeFlags2.t > -1d & !attractMode & RuntimeFlags.c == 0)
                {
                    RuntimeFlags2.t = RuntimeFlags2.t - 0.06;
                    return false;
                }

                // The count for key p is read before FavoriteStore.a is called with the same key,
                // so CurrentGameInfo.n holds the value from before this launch's update.
                int flashPlayCount = FavoriteStore.cgv(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].p);
                AppState.CurrentGameInfo.n = flashPlayCount.ToString();
                FavoriteStore.a(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].p, true, true);
                AppState.mm = false;
                // The form is minimized and the embed address built from d is handed to the shell.
                // UseShellExecute must be true for Process.Start to open a URL on .NET Core and
                // later, where it defaults to false. A start failure is swallowed and the method
                // still returns true.
                this.WindowState = FormWindowState.Minimized;
                try
                {
                    Process.Start(new ProcessStartInfo("http://arcade.frontend.example/embed.php?mochi=" + GameList.i[AppState.ol].d) { UseShellExecute = true });
                }
                catch (Exception)
                {
                }

                return true;
            }

            // When af does not return 1 for the https prefix on aj(d), d is rewritten to the
            // remote form. The rewrite is stored in the shared entry, so it outlasts this call,
            // and because the new value starts with the https prefix, a later call leaves it as it
            // is.
            if (StringUtil.af(StringUtil.aj(GameList.i[AppState.ol].d), "https://") != 1)
            {
                GameList.i[AppState.ol].d = "https://arcade.frontend.example/getswf.php?mochi=" + GameList.i[AppState.ol].d;
            }
        }

        // Cycles 0, 1, 2, 0 … once per loop pass. The idle check runs only on passes where it is 0
        // and the total-time check only where it is 1, so each runs on every third pass.
        int tickCounter = 0;
        // AppState.ee, AppFlags.c and AppState.ct are all read in the monitoring loop as exit
        // signals, so they are cleared before it starts; a value left set by a previous game would
        // end the new one on the first pass.
        AppState.ee = false;
        if (!MediaOptions.b)
        {
            this.au(false);
        }

        AppFlags.c = false;
        this.TryStart(false);
        AppState.ct = false;
        bool attractExit = false;
        bool userInterrupted = false;
        bool playerTookOver = false;
        string processName = "";
        bool exitMonitored = false;
        bool exitEmulator = false;
        bool stopAudio = false;
        // launchTime is the bq() value taken before the batch file is built; qn receives it when
        // stats are written after the game.
        DateTime launchTime = StringUtil.bq();
        DateTime lastActivity = default(DateTime);

        // With RuntimeFlags.e set, this whole preparation is skipped: countdown, notice,
        // slot-specific commands, file wait and title setup. The code from the emulatorId snapshot
        // onward still runs.
        if (!RuntimeFlags.e)
        {
            // Runs only on a call that finds t exactly 1, which is the first call of a countdown;
            // setting t to 0.89 at the end stops it from repeating on the calls that follow.
            if (!attractMode & RuntimeFlags.c == 0 && RuntimeFlags2.t == 1d)
            {
                SoundPlayer.a(ref SoundPlayer.n);
                // The notice is suppressed when Logger.cgn returns true for the slot's t or u
                // value itself, or for it joined with "/" + d and .png, .jpg or .jpeg, tried in
                // that order. The same probes later choose the path passed to ot.
                bool showLoadingNotice = true;
                if (!attractMode)
                {
                    if (StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t, "", false) != 0)
                    {
                        if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t))
                        {
                            showLoadingNotice = false;
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t + "/" + GameList.i[AppState.ol].d + ".png"))
                        {
                            showLoadingNotice = false;
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t + "/" + GameList.i[AppState.ol].d + ".jpg"))
                        {
                            showLoadingNotice = false;
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t + "/" + GameList.i[AppState.ol].d + ".jpeg"))
                        {
                            showLoadingNotice = false;
                        }
                    }

                    if (StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u, "", false) != 0)
                    {
                        if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u))
                        {
                            showLoadingNotice = false;
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u + "/" + GameList.i[AppState.ol].d + ".png"))
                        {
                            showLoadingNotice = false;
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u + "/" + GameList.i[AppState.ol].d + ".jpg"))
                        {
                            showLoadingNotice = false;
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u + "/" + GameList.i[AppState.ol].d + ".jpeg"))
                        {
                            showLoadingNotice = false;
                        }
                    }
                }

                // This is the same condition that later builds and shows the help text, so when
                // help text is due, o(14, true) is not called.
                if ((InputState.ao || StringCompare.a(AppState.ConfigStore.a("Emulator_" + EmulatorConfig.CurrentIndex.ToString(), "HelpText", ""), "", false) != 0) & !attractMode & RuntimeFlags.c == 0)
                {
                    showLoadingNotice = false;
                }

                if (showLoadingNotice)
                {
                    AppHost.NotifierCore.o(14, true);
                }

                // Starts the main countdown. From 0.89, 23 decrements give -0.49, still above
                // -0.5, and the 24th gives -0.55. So the first 24 calls return false at the
                // countdown test below, the first of them being this same call, and the 25th goes
                // on.
                RuntimeFlags2.t = 0.89;
            }

            // Slot 0 hands off to the LaunchGame(string) overload and returns true even if that
            // call throws. This happens before the Enabled flags are switched off, so nothing here
            // needs restoring.
            if (EmulatorConfig.CurrentIndex == 0)
            {
                try
                {
                    this.LaunchGame("");
                }
                catch (Exception)
                {
                }

                return true;
            }

            // e.Enabled and d.Enabled are switched off here and switched back on only when the
            // file wait fails and on the non-attract restore at the end. Other returns leave them
            // off, so any new return path must decide whether to turn them back on.
            this.e.Enabled = false;
            this.d.Enabled = false;
            AppState.nv = 0;
            // stopAudio follows the slot's ah flag. When set, it causes oe = 0 and ho = true now,
            // qc before the game starts, f.Enabled = false during the game, and qb(false) with the
            // optional media reload afterwards.
            if (!EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ah)
            {
                stopAudio = true;
            }

            // For an attract run on displays counted 1 or 3, oe is set to 0 even when the slot
            // keeps audio.
            if (attractMode)
            {
                if (DisplayCount.e == 1 || DisplayCount.e == 3)
                {
                    AppState.oe = 0;
                }
            }

            if (stopAudio)
            {
                AppState.oe = 0;
                AppState.ho = true;
            }

            // blr gets ip for a normal launch and iq for attract mode; with RuntimeFlags.c
            // non-zero it is left unchanged.
            if (RuntimeFlags.c == 0)
            {
                if (!attractMode)
                {
                    AppState.CurrentGameInfo.blr = Resources.AppSettings.ip;
                }
                else
                {
                    AppState.CurrentGameInfo.blr = Resources.AppSettings.iq;
                }
            }

            // The countdown test for ordinary slots. Attract calls and calls with RuntimeFlags.c
            // non-zero pass straight through, while other calls keep returning false until t has
            // fallen to -0.5 or below.
            if (RuntimeFlags2.t > -0.5 & !attractMode & RuntimeFlags.c == 0)
            {
                RuntimeFlags2.t = RuntimeFlags2.t - 0.06;
                return false;
            }

            // For l slots not taking the shell path, cgm is called on the fixed temp swf path,
            // then sr is given d and that path; both failures are ignored. d is then pointed at
            // the temp path regardless, so a failed sr still leads to a launch with that path.
            if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].l)
            {
                try
                {
                    Logger.cgm(FileHelper.ab() + "\\gameextmp.swf");
                }
                catch (Exception)
                {
                }

                try
                {
                    this.sr(GameList.i[AppState.ol].d, FileHelper.ab() + "\\gameextmp.swf");
                }
                catch (Exception)
                {
                }

                GameList.i[AppState.ol].d = FileHelper.ab() + "\\gameextmp.swf";
            }

            // Each entry of MediaOptions.a is converted and passed to DialogHelper.bo in its own
            // try, so an entry that fails Convert.ToInt32 does not stop the rest.
            if (MediaOptions.a != null)
            {
                int lastIndex = MediaOptions.a.Count - 1;
                for (int i = 0; i <= lastIndex; i++)
                {
                    try
                    {
                        DialogHelper.bo(Convert.ToInt32(MediaOptions.a[i]));
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // RuntimeFlags.d is set here and is not cleared anywhere in this method.
            RuntimeFlags.d = true;
            // Pieces are joined with two bsz separators. For example, with InputState.@as and i.k
            // both true and no per-slot text, helpText becomes q + bsz + bsz + r. The per-slot
            // HelpText setting is appended last, and sf(helpText, 10) runs only if something was
            // collected.
            if ((InputState.ao || StringCompare.a(AppState.ConfigStore.a("Emulator_" + EmulatorConfig.CurrentIndex.ToString(), "HelpText", ""), "", false) != 0) & !attractMode & RuntimeFlags.c == 0)
            {
                string helpText = "";
                if (InputState.@as)
                {
                    helpText += Resources.AppSettings.q;
                }

                if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.k)
                {
                    if (StringCompare.a(helpText, "", false) != 0)
                    {
                        helpText = helpText + StringUtil.bsz + StringUtil.bsz;
                    }

                    helpText += Resources.AppSettings.r;
                }

                if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.a || EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.blm)
                {
                    if (StringCompare.a(helpText, "", false) != 0)
                    {
                        helpText = helpText + StringUtil.bsz + StringUtil.bsz;
                    }

                    // When i.a or i.blm is set, i.c chooses which of the two settings texts is
                    // added: s when true, t otherwise.
                    if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.c)
                    {
                        helpText += Resources.AppSettings.s;
                    }
                    else
                    {
                        helpText += Resources.AppSettings.t;
                    }
                }

                if (StringCompare.a(AppState.ConfigStore.a("Emulator_" + EmulatorConfig.CurrentIndex.ToString(), "HelpText", ""), "", false) != 0)
                {
                    if (StringCompare.a(helpText, "", false) != 0)
                    {
                        helpText = helpText + StringUtil.bsz + StringUtil.bsz;
                    }

                    helpText += AppState.ConfigStore.a("Emulator_" + EmulatorConfig.CurrentIndex.ToString(), "HelpText", "");
                }

                if (StringCompare.a(helpText, "", false) != 0)
                {
                    this.sf(helpText, 10);
                }
            }

            // For slot 1005 cf is rebuilt on each launch as a fixed executable with a profile
            // argument; for d = "abc" the argument reads --profile=abc.xml.
            if (EmulatorConfig.CurrentIndex == 1005)
            {
                EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cf = "teknoparrotui.exe --profile=" + GameList.i[AppState.ol].d + ".xml";
            }

            // Each bda entry whose a equals d sets cf; there is no break, so the last matching
            // entry wins. The "%%3A" pieces are written into the batch file, and cmd turns %% into
            // a single %, so the launched address holds %3A between the c, d and e parts.
            if (EmulatorConfig.CurrentIndex == 1006)
            {
                foreach (object item in bda)
                {
                    EpicLaunchEntry epicEntry = item == null ? default(EpicLaunchEntry) : (EpicLaunchEntry)item;
                    if (StringCompare.a(GameList.i[AppState.ol].d, epicEntry.a, false) == 0)
                    {
                        EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cf = "start \"\" \"com.epicgames.launcher://apps/" + epicEntry.c + "%%3A" + epicEntry.d + "%%3A" + epicEntry.e + "?action=launch&silent=true\"";
                    }
                }
            }

            if (EmulatorConfig.CurrentIndex == 1004)
            {
                IniFile uplayData = new IniFile(AppState.AppPath + "\\DATA\\uplaydata.ini");
                string uplayExe = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\UBISOFT\\Launcher", "InstallDir", "").ToString() + "uplay.exe";
                if (StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\UBISOFT\\Launcher", "InstallDir", "").ToString(), "", false) == 0)
                {
                    uplayExe = "C:\\Program Files (x86)\\Ubisoft\\Ubisoft Game Launcher\\upc.exe";
                }

                EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].bk = uplayData.c(GameList.i[AppState.ol].d, "path");
                EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cf = uplayData.c(GameList.i[AppState.ol].d, "exe");
                if (StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\UBISOFT\\Launcher", "InstallDir", "").ToString(), "", false) != 0)
                {
                    // With InstallDir present, the client is started only when bj of the matching
                    // process list is below zero, and Thread.Sleep then blocks this thread, UI
                    // included, for 14 seconds. Without InstallDir the same happens based on the
                    // other process name, with the start wrapped in a try.
                    if (StringUtil.bj(Process.GetProcessesByName("Uplay")) < 0)
                    {
                        Logger.h("Launching: Uplay");
                        StringUtil.bi("\"" + uplayExe + "\"", 6, false, -1);
                        Thread.Sleep(14000);
                    }
                }
                else if (StringUtil.bj(Process.GetProcessesByName("Upc")) < 0)
                {
                    Logger.h("Launching: UBisoft Connect");
                    try
                    {
                        StringUtil.bi("\"" + uplayExe + "\"", 6, false, -1);
                    }
                    catch (Exception)
                    {
                    }

                    Thread.Sleep(14000);
                }
            }

            // Every WrapperEntry whose b equals p writes slot 1003's cf and bk, whatever slot is
            // current; there is no break, so the last match wins. cf is wrapped in quotes only
            // when it holds none, and quotes are removed from bk.
            foreach (object item in bcz)
            {
                WrapperEntry wrapper = item == null ? default(WrapperEntry) : (WrapperEntry)item;
                if (StringCompare.a(wrapper.b, GameList.i[AppState.ol].p, false) == 0)
                {
                    EmulatorConfig.Emulators[1003].cf = wrapper.e;
                    EmulatorConfig.Emulators[1003].cf = StringUtil.ay(EmulatorConfig.Emulators[1003].cf);
                    if (!EmulatorConfig.Emulators[1003].cf.Contains("\""))
                    {
                        EmulatorConfig.Emulators[1003].cf = "\"" + EmulatorConfig.Emulators[1003].cf + "\"";
                    }

                    EmulatorConfig.Emulators[1003].bk = wrapper.c;
                    EmulatorConfig.Emulators[1003].bk = StringUtil.ay(StringUtil.ar(EmulatorConfig.Emulators[1003].bk, "\"", ""));
                }
            }

            // Slot 1002's settings are reset on each launch of that slot, overwriting any edits
            // from earlier runs; the same list is written again after the game, so the two lists
            // must be kept in step.
            if (EmulatorConfig.CurrentIndex == 1002)
            {
                EmulatorConfig.Emulators[1002].af = true;
                EmulatorConfig.Emulators[1002].co = AppState.AppPath + @"\MEDIA\STEAM\BOX";
                EmulatorConfig.Emulators[1002].cp = AppState.AppPath + @"\MEDIA\STEAM\BOX";
                EmulatorConfig.Emulators[1002].aw = AppState.AppPath + @"\MEDIA\STEAM\SNAP";
                EmulatorConfig.Emulators[1002].ax = AppState.AppPath + @"\MEDIA\STEAM\Video";
                EmulatorConfig.Emulators[1002].an = "steam";
                EmulatorConfig.Emulators[1002].ai = Resources.AppSettings.x;
                EmulatorConfig.Emulators[1002].aj = Resources.AppSettings.w;
                EmulatorConfig.Emulators[1002].cz = "steam";
                EmulatorConfig.Emulators[1002].ay = AppState.AppPath + @"\themes\Default - Default\MEDIA\LOGOS\steam.png";
                EmulatorConfig.Emulators[1002].bm = 35000;
                EmulatorConfig.Emulators[1002].bv = true;
                EmulatorConfig.Emulators[1002].bu = AppState.ConfigStore.a("steam", "launchbefore", "");
                EmulatorConfig.Emulators[1002].ci = AppState.ConfigStore.a("steam", "launchafter", "");
                EmulatorConfig.Emulators[1002].de = true;
                EmulatorConfig.Emulators[1002].ap = "*.mop";
                EmulatorConfig.Emulators[1002].bk = StringUtil.ar(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\Valve\Steam", "SteamPath", "").ToString(), "/", Logger.bqg);
                EmulatorConfig.Emulators[1002].cf = "steam.exe -applaunch [ROM]";
                EmulatorConfig.Emulators[1002].cf = "steam.exe -applaunch [ROM]";
                // The applaunch form is kept unless ai(d) exceeds 12, in which case the rungameid
                // address form is used. When d's ai is exactly 12 this branch keeps applaunch, but
                // the login branch below sends 12 to its address form.
                if (StringUtil.ai(GameList.i[AppState.ol].d) > 12)
                {
                    EmulatorConfig.Emulators[1002].cf = "start \"\" steam://rungameid/" + GameList.i[AppState.ol].d;
                }

                // Requires the Internal login setting to pass cgb, and both the user and pass
                // values under the application's registry key to be non-empty. The same three-part
                // test is repeated after the game for the shutdown command and for rebuilding cf.
                if (ProcessLauncher.cgb(AppState.ConfigStore.a("Internal", "LoginToSteam", "false")) && StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "SteamUser", "").ToString(), "", false) != 0 & StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "pass", "").ToString(), "", false) != 0)
                {
                    steamPassword = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "pass", "").ToString();
                    steamPassword = StringUtil.av(steamPassword, "")[0];
                    steamPassword = stringtools.b(steamPassword, "<cipher-key>");
                    // Only the first process matching either client name is handled, because of
                    // the outer break. It gets CloseMainWindow and sk(2600); if a second scan
                    // still finds either name, the process from the first scan is killed and
                    // sk(2000) follows.
                    Process[] processes = Process.GetProcesses();
                    for (int i = 0; i < processes.Length; i++)
                    {
                        Process process = processes[i];
                        if (StringCompare.a(StringUtil.aj(process.ProcessName), "steam", false) == 0 | StringCompare.a(StringUtil.aj(process.ProcessName), "steam.exe", false) == 0)
                        {
                            process.CloseMainWindow();
                            this.sk(2600);
                            Process[] processes2 = Process.GetProcesses();
                            for (int j = 0; j < processes2.Length; j++)
                            {
                                Process process2 = processes2[j];
                                if (StringCompare.a(StringUtil.aj(process2.ProcessName), "steam", false) == 0 | StringCompare.a(StringUtil.aj(process2.ProcessName), "steam.exe", false) == 0)
                                {
                                    process.Kill();
                                    this.sk(2000);
                                    break;
                                }
                            }

                            break;
                        }
                    }

                    // Below 12 the login credentials go into cf itself with -applaunch. Otherwise,
                    // 12 included, cf uses the address form and the client is started separately
                    // with the login arguments through bi, followed by sk(4200).
                    if (StringUtil.ai(GameList.i[AppState.ol].d) < 12)
                    {
                        EmulatorConfig.Emulators[1002].cf = "steam.exe -login \"" + AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "SteamUser", "").ToString() + "\" \"" + steamPassword + "\" -silent -applaunch [ROM]";
                    }

                    else
                    {
                        try
                        {
                            EmulatorConfig.Emulators[1002].cf = "start \"\" steam://rungameid/" + GameList.i[AppState.ol].d;
                            StringUtil.bi(StringUtil.ar(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\Valve\Steam", "SteamExe", "").ToString(), "/", Logger.bqg) + " -login \"" + AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "SteamUser", "").ToString() + "\" \"" + steamPassword + "\"", 2, false, -1);
                            this.sk(4200);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // If the slot requires a file (w) and WaitForFileWithProgress returns false for x with
            // aj, the launch stops here. The Enabled flags switched off above are restored (e only
            // when DisplayCount.b is positive), mm is cleared and oe is set to 1.
            if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].w && !this.WaitForFileWithProgress(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].x, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj))
            {
                if (DisplayCount.b > 0)
                {
                    this.e.Enabled = true;
                }

                this.d.Enabled = true;
                AppState.mm = false;
                AppState.oe = 1;
                return false;
            }

            // The configuration key is read exactly as spelled, so it must not be corrected
            // without also changing stored configurations. The default is 3.
            attractMinutes = AppState.ConfigStore.a("GENERAL", "AtractModeNewGameTimer", 3);
            attractStart = StringUtil.bq();
            lastActivity = StringUtil.bq();
            // AppState.ks stays true for the whole run and is cleared on the non-attract restore,
            // or on the tp refusal at the top.
            AppState.ks = true;
            if (RuntimeFlags.c == 0)
            {
                AppState.bw = false;
                AppState.CurrentGameInfo.c = "";
                // When awd, ForceLaunch or screen 700 applies, and the screen is not 8, the title
                // comes from GameList.q. Otherwise the entry is copied into GameList.q, so later
                // code reading GameList.q sees this entry.
                if ((awd || AppState.ForceLaunch || AppState.CurrentScreen == 700) & !(AppState.CurrentScreen == 8))
                {
                    AppState.CurrentGameInfo.b = GameList.q.e;
                    AppState.ep = GameList.q;
                }

                else
                {
                    AppState.CurrentGameInfo.b = GameList.i[AppState.ol].e;
                    GameList.q = GameList.i[AppState.ol];
                    AppState.ep = GameList.i[AppState.ol];
                }

                // The three assignments are retried once after sk(24) if they throw the first
                // time; a second failure propagates out of the method.
                if (!attractMode)
                {
                    try
                    {
                        AppState.SelectedGameName = AppState.CurrentGameInfo.b;
                        AppState.eq = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ai;
                        AppState.eo = AppState.CurrentGameInfo.b;
                    }
                    catch (Exception)
                    {
                        this.sk(24);
                        AppState.SelectedGameName = AppState.CurrentGameInfo.b;
                        AppState.eq = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ai;
                        AppState.eo = AppState.CurrentGameInfo.b;
                    }
                }

                AppState.jh = BackupEnums.BakSelected.notselected;
                try
                {
                    this.af(false, true, false, false);
                }
                catch (Exception)
                {
                }

                // Chooses the path passed to ot with the same probe order as the notice check: the
                // t or u value itself first, then with d plus .png, .jpg and .jpeg. Both t and u
                // can produce a call.
                if (!attractMode)
                {
                    if (StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t, "", false) != 0)
                    {
                        if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t))
                        {
                            this.ot(false, true, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t);
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t + @"/" + GameList.i[AppState.ol].d + ".png"))
                        {
                            this.ot(false, true, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t + @"/" + GameList.i[AppState.ol].d + ".png");
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t + @"/" + GameList.i[AppState.ol].d + ".jpg"))
                        {
                            this.ot(false, true, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t + @"/" + GameList.i[AppState.ol].d + ".jpg");
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t + @"/" + GameList.i[AppState.ol].d + ".jpeg"))
                        {
                            this.ot(false, true, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].t + @"/" + GameList.i[AppState.ol].d + ".jpeg");
                        }
                    }

                    if (StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u, "", false) != 0)
                    {
                        if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u))
                        {
                            this.ot(false, true, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u);
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u + @"/" + GameList.i[AppState.ol].d + ".png"))
                        {
                            this.ot(false, true, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u + @"/" + GameList.i[AppState.ol].d + ".png");
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u + @"/" + GameList.i[AppState.ol].d + ".jpg"))
                        {
                            this.ot(false, true, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u + @"/" + GameList.i[AppState.ol].d + ".jpg");
                        }
                        else if (Logger.cgn(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u + @"/" + GameList.i[AppState.ol].d + ".jpeg"))
                        {
                            this.ot(false, true, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].u + @"/" + GameList.i[AppState.ol].d + ".jpeg");
                        }
                    }
                }
            }
        }

        // From here both emulatorId and EmulatorConfig.CurrentIndex index the slot; they refer to
        // the same slot as long as CurrentIndex is not changed during the run.
        int emulatorId = EmulatorConfig.CurrentIndex;
        this.x(emulatorId);
        // bhw is set for slots 1002 to 1006, and b as well for 1005. Nothing in this method clears
        // them, so they stay set for later launches unless other code resets them.
        if (emulatorId == 1003 || emulatorId == 1002 || emulatorId == 1004 || emulatorId == 1004 || emulatorId == 1005 || emulatorId == 1006)
        {
            global::au.bhv.bhw = true;
            if (emulatorId == 1005)
            {
                global::au.bhv.b = true;
            }
        }

        // Animator.a(true) runs only when bhw is set, either h is set or bj(s) is at least zero,
        // and InputState.ci is false.
        if (global::au.bhv.bhw)
        {
            if (global::au.bhv.h || StringUtil.bj(global::au.bhv.s) >= 0)
            {
                if (!InputState.ci)
                {
                    Animator.a(true);
                }
            }
        }

        // The global hook is created once and kept in AppState.qz, with its four handlers attached
        // only at creation; each qualifying launch calls qz.a(). The matching qz.b() call is in
        // the early-error cleanup and after the stats write.
        if ((StringUtil.bj(global::au.bhv.s) >= 0 || StringUtil.bj(global::au.bhv.t) >= 0) & global::au.bhv.bhw)
        {
            if (AppState.qz == null)
            {
                Logger.h(@"Creating instance of global keyboard hook");
                AppState.qz = new GlobalKeyboardHook();

                AppState.qz.a(new MouseEventHandler(this.z));
                AppState.qz.a(new KeyEventHandler(this.aa));
                AppState.qz.a(new KeyPressEventHandler(this.ab));
                AppState.qz.c(new KeyEventHandler(this.ac));
            }

            AppState.qz.a();
        }

        // AppState.gx is a shared field used as the loop counter, so it ends one past the last
        // index of PendingInput.i; code reading gx afterwards sees that value.
        if (!RuntimeFlags.e && AppState.ra & RuntimeFlags.c == 0)
        {
            if (!awd && AppState.CurrentScreen != 700)
            {
                string pageText = "";
                this.gn(GameList.i[AppState.ol].p, GameList.i[AppState.ol].e, false, true, false, ref pageText, false, false);
            }

            int pendingLast = StringUtil.bj(PendingInput.i);
            AppState.gx = 0;
            while (AppState.gx <= pendingLast)
            {
                PendingInput.i[AppState.gx].n = true;
                AppState.gx++;
            }
        }

        // These six blb results are discarded. The loop reads blb for codes 50, 52 and 54 again in
        // its combination exit checks.
        KeyboardInput.blb(50);
        KeyboardInput.blb(51);
        KeyboardInput.blb(52);
        KeyboardInput.blb(53);
        KeyboardInput.blb(54);
        KeyboardInput.blb(55);
        this.PumpMessages2();
        this.qa();

        // The bb and ReleaseResources calls run only when RuntimeFlags.e is false and
        // RuntimeFlags.c is 0; the inner c test repeats the outer one.
        if (!RuntimeFlags.e & RuntimeFlags.c == 0)
        {
            if (ImageLoader.d() == 1)
            {
                AppState.jh = BackupEnums.BakSelected.notselected;
            }

            if (RuntimeFlags.c == 0)
            {
                DialogHelper.bb(ref SoundPlayer.h);
                this.ReleaseResources(true, false);
            }
        }

        int timesPlayed = 0;

        // When ProcessLauncher.bpn is set, RuntimeFlags.c is forced to 0 before the count
        // bookkeeping, so every later c == 0 test passes for this run.
        if (ProcessLauncher.bpn)
        {
            RuntimeFlags.c = 0;
        }

        // Picks the key that play counts are filed under. With r = "game", the first of game.7z,
        // game.rar, game.gz and the bare name that cgn accepts under cz(r) becomes the key. Slots
        // 1002 to 1006 and k or l slots use r alone, and otherwise the choice is between p and
        // game.zip. An empty r always uses p.
        if (!attractMode & RuntimeFlags.c == 0)
        {
            if (StringCompare.a(GameList.i[AppState.ol].r, "", false) != 0)
            {
                if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".7z"))
                {
                    timesPlayed = FavoriteStore.cgv(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r + ".7z");
                }

                else if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".rar"))
                {
                    timesPlayed = FavoriteStore.cgv(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r + ".rar");
                }

                else if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".gz"))
                {
                    timesPlayed = FavoriteStore.cgv(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r + ".gz");
                }

                else if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r))
                {
                    timesPlayed = FavoriteStore.cgv(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r);
                }

                else if (EmulatorConfig.CurrentIndex == 1002 | EmulatorConfig.CurrentIndex == 1003 | EmulatorConfig.CurrentIndex == 1004 | EmulatorConfig.CurrentIndex == 1005 | EmulatorConfig.CurrentIndex == 1006 | EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].k | EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].l)
                {
                    timesPlayed = FavoriteStore.cgv(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r);
                }

                else
                {
                    // Here p is used only when no r.zip is found and az accepts the p path;
                    // otherwise r.zip is the key. checkPath is passed by ref and may be changed by
                    // az.
                    bool noZip = !Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".zip");
                    checkPath = this.cz(GameList.i[AppState.ol].p, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].p;
                    if (noZip & FileHelper.az(ref checkPath))
                    {
                        timesPlayed = FavoriteStore.cgv(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].p);
                    }

                    else
                    {
                        timesPlayed = FavoriteStore.cgv(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r + ".zip");
                    }
                }
            }

            else
            {
                timesPlayed = FavoriteStore.cgv(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].p);
            }

            AppState.CurrentGameInfo.n = timesPlayed.ToString();
            // Repeats the key choice above for the FavoriteStore.a update, and the stats write
            // later repeats it again. All three ladders must stay in the same order, or counts and
            // stats end up filed under different keys.
            if (StringCompare.a(GameList.i[AppState.ol].r, "", false) != 0)
            {
                if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".7z"))
                {
                    FavoriteStore.a(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r + ".7z", true, true);
                }

                else if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".rar"))
                {
                    FavoriteStore.a(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r + ".rar", true, true);
                }

                else if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".gz"))
                {
                    FavoriteStore.a(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r + ".gz", true, true);
                }

                else if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r))
                {
                    FavoriteStore.a(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r, true, true);
                }

                else if (EmulatorConfig.CurrentIndex == 1002 | EmulatorConfig.CurrentIndex == 1003 | EmulatorConfig.CurrentIndex == 1004 | EmulatorConfig.CurrentIndex == 1005 | EmulatorConfig.CurrentIndex == 1006 | EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].k | EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].l)
                {
                    FavoriteStore.a(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r, true, true);
                }

                else
                {
                    bool zipExists = Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".zip");
                    if (!zipExists)
                    {
                        checkPath = this.cz(GameList.i[AppState.ol].p, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].p;
                    }

                    if (!zipExists && FileHelper.az(ref checkPath))
                    {
                        FavoriteStore.a(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].p, true, true);
                    }

                    else
                    {
                        FavoriteStore.a(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].r + ".zip", true, true);
                    }
                }
            }

            else
            {
                FavoriteStore.a(EmulatorConfig.CurrentIndex, GameList.i[AppState.ol].p, true, true);
            }
        }

        // From here the batch file is built. Anything written to it must be flushed and closed
        // before cmd.exe runs it, which happens after the command lines are written or on mount
        // failure.
        this.dp();
        AppState.mm = false;

        // File.Create truncates an existing DATA\runitgame.bat, so each launch starts from an
        // empty file. The encoding comes from the field all, and the first line written is empty.
        TextWriter writer = new StreamWriter(File.Create(AppState.AppPath + @"\DATA\runitgame.bat"), all);

        writer.WriteLine("");

        // Code page 65001 is UTF-8. Switching to it first lets cmd read the lines that follow as
        // UTF-8 when bpr is set.
        if (ProcessLauncher.bpr)
        {
            writer.WriteLine("chcp 65001");
        }

        // For k slots romPath stays null unless the archive path below sets it, so the [rompath]
        // substitutions then insert nothing.
        if (!EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].k)
        {
            romPath = this.cz(GameList.i[AppState.ol].p, EmulatorConfig.CurrentIndex);
        }

        string archiveName = GameList.i[AppState.ol].r + ".7z";
        // When db is set, the archive is probed as r.7z, then r.zip, then r.rar, each under its
        // own cz folder. If none is accepted, r.gz is used without a check. For r = "game" with
        // only game.rar present, archivePath ends in \game.rar.
        if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].db)
        {
            romPath = this.cz(GameList.i[AppState.ol].r + ".7z", EmulatorConfig.CurrentIndex);
            if (!Logger.cgn(romPath + @"\" + archiveName))
            {
                archiveName = GameList.i[AppState.ol].r + ".zip";
                romPath = this.cz(GameList.i[AppState.ol].r + ".zip", EmulatorConfig.CurrentIndex);
                if (!Logger.cgn(romPath + @"\" + archiveName))
                {
                    archiveName = GameList.i[AppState.ol].r + ".rar";
                    romPath = this.cz(GameList.i[AppState.ol].r + ".rar", EmulatorConfig.CurrentIndex);
                    if (!Logger.cgn(romPath + @"\" + archiveName))
                    {
                        archiveName = GameList.i[AppState.ol].r + ".gz";
                        romPath = this.cz(GameList.i[AppState.ol].r + ".gz", EmulatorConfig.CurrentIndex);
                    }
                }
            }

            // After archivePath is fixed, romPath switches to the extraction folder under
            // FileHelper.ab(). NotifierCore.n(150, false) and ke() here are closed by kh() once
            // extraction is done.
            string archivePath = romPath + @"\" + archiveName;
            romPath = FileHelper.ab() + "Unzipped7-Zip";
            AppHost.NotifierCore.n(150, false);
            this.ke();
            // The current directory leaves the extraction folder before ac and h are called on it,
            // then is set inside it. No output switch is passed to 7za.exe, so the archive is
            // extracted into the current directory.
            Directory.SetCurrentDirectory(AppState.AppPath);
            FileHelper.ac(FileHelper.ab() + "Unzipped7-Zip");

            try
            {
                StringUtil.h(FileHelper.ab() + "Unzipped7-Zip");
            }
            catch (Exception)
            {
            }

            Directory.SetCurrentDirectory(FileHelper.ab() + "Unzipped7-Zip");

            // Folder-preserving extraction is used only when aq is set and the ap pattern list,
            // with spaces and btb removed, is non-empty and holds a "*". For ap = "*.cue;*.iso",
            // the first pattern with any match decides. A hit at ...\Unzipped7-Zip\Disc\game.cue
            // gives romPath ...\Disc, p game.cue and d game.
            if (EmulatorConfig.Emulators[emulatorId].aq && StringCompare.a(StringUtil.ar(StringUtil.ar(EmulatorConfig.Emulators[emulatorId].ap, " ", ""), StringUtil.btb, ""), "", false) != 0 && StringUtil.af(StringUtil.ar(StringUtil.ar(EmulatorConfig.Emulators[emulatorId].ap, " ", ""), StringUtil.btb, ""), "*") > 0)
            {
                Logger.h(@"Extracting with sub folders: " + archivePath);
                ProcessLauncher.a("\"" + AppState.AppPath + "\\7za.exe\" x -y  \"" + StringUtil.ar(archivePath, StringUtil.v(133), "?") + "\"", 0, true);
                string[] patterns = StringUtil.av(EmulatorConfig.Emulators[emulatorId].ap, ";");
                bool found = false;
                for (int j = 0; j < patterns.Length; j++)
                {
                    string pattern = patterns[j];
                    string[] matches = FileHelper.ax(FileHelper.ab() + "Unzipped7-Zip", "*.*", pattern, true, false);
                    if (matches.Length > 0)
                    {
                        string match = matches[0];
                        romPath = Path.GetDirectoryName(match);
                        GameList.i[AppState.ol].p = Path.GetFileName(match);
                        GameList.i[AppState.ol].d = Path.GetFileNameWithoutExtension(match);
                        found = true;
                    }

                    if (found)
                    {
                        break;
                    }
                }

                // If no pattern matched, the folder is reset the same way as before and the
                // archive is extracted again without its folders, so romPath stays the extraction
                // folder and p and d keep their values.
                if (!found)
                {
                    Logger.h(@"Extracting flat: " + archivePath);
                    Directory.SetCurrentDirectory(AppState.AppPath);
                    FileHelper.ac(FileHelper.ab() + "Unzipped7-Zip");
                    try
                    {
                        StringUtil.h(FileHelper.ab() + "Unzipped7-Zip");
                    }
                    catch (Exception)
                    {
                    }

                    Directory.SetCurrentDirectory(FileHelper.ab() + "Unzipped7-Zip");
                    ProcessLauncher.a("\"" + AppState.AppPath + "\\7za.exe\" e -bd -y  \"" + StringUtil.ar(archivePath, StringUtil.v(133), "?") + "\"", 0, true);
                }
            }

            else
            {
                Logger.h(@"Extracting flat: " + archivePath);
                ProcessLauncher.a("\"" + AppState.AppPath + "\\7za.exe\" e -bd -y  \"" + StringUtil.ar(archivePath, StringUtil.v(133), "?") + "\"", 0, true);
            }

            // The current directory is set back to AppPath, so nothing that follows runs inside
            // the extraction folder.
            this.dp();
            this.sk(100);
            this.dp();
            Directory.SetCurrentDirectory(AppState.AppPath);
            this.sk(100);
            this.dp();
            this.kh();
        }

        // Without a MediaOptions.e list the literal text "Install ISO Support" is what
        // [virtualdrive] turns into, so a command using that token receives this text.
        string virtualDrive = "Install ISO Support";
        if (MediaOptions.e != null)
        {
            virtualDrive = MediaOptions.e[0].ToString();
        }

        string command;
        // k slots ignore cf and use a fixed launcher command. id is the part of d before the first
        // "--_S_--"; when t is "gamebaseextra", an Extras argument carrying e is added.
        if (EmulatorConfig.Emulators[emulatorId].k)
        {
            command = "GBLAUNCHER.exe db=\"" + EmulatorConfig.Emulators[emulatorId].ai + "\" id=" + StringUtil.av(GameList.i[AppState.ol].d, "--_S_--")[0] + " wait=1";
            if (StringCompare.a(GameList.i[AppState.ol].t, "gamebaseextra", false) == 0)
            {
                command = "GBLAUNCHER.exe db=\"" + EmulatorConfig.Emulators[emulatorId].ai + "\" id=" + StringUtil.av(GameList.i[AppState.ol].d, "--_S_--")[0] + " Extras=\"" + GameList.i[AppState.ol].e + "\" wait=1";
            }
        }

        else
        {
            command = StringUtil.ay(EmulatorConfig.Emulators[emulatorId].cf);
        }

        bool mountFailed = false;
        // Disc-image handling needs p longer than 4 characters and containing a dot. The
        // @as(aj(p), 4) value is compared with the listed extensions. .cue counts only when
        // Logger.a finds *.bin or *.iso in romPath.
        if (StringUtil.ai(GameList.i[AppState.ol].p) > 4 && StringUtil.af(GameList.i[AppState.ol].p, ".") > 0)
        {
            if (StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".isz", false) == 0 || StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".ccd", false) == 0 || StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".mdx", false) == 0 || StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".mdf", false) == 0 || StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".nrg", false) == 0 || StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".mds", false) == 0 || StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".iso", false) == 0 || StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".bin", false) == 0 || (StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".cue", false) == 0 && StringUtil.bj(Logger.a(romPath, "*.bin")) >= 0 || StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".cue", false) == 0 && StringUtil.bj(Logger.a(romPath, "*.iso")) >= 0))
            {
                // An image is mounted only when the command holds [virtualdrive] or
                // [-virtualdrive-]; otherwise an image is passed to the emulator as it is.
                if (StringUtil.af(StringUtil.aj(command), "[virtualdrive]") > 0 | StringUtil.af(StringUtil.aj(command), "[-virtualdrive-]") > 0)
                {
                    AppHost.NotifierCore.n(150, false);
                    this.ke();
                    string imagePath = romPath + @"\" + GameList.i[AppState.ol].p;
                    bool isCue = StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".cue", false) == 0;

                    // For .cue, a sibling .iso accepted by az, or failing that a sibling .bin,
                    // leads to mounting the .cue. .mds, .nrg, .iso and .cue are rebuilt from the
                    // part of p before the dot. Other matched types, such as .bin or .mdf, mount p
                    // unchanged.
                    checkPath = romPath + @"\" + StringUtil.ap(GameList.i[AppState.ol].p, 1, StringUtil.ac(GameList.i[AppState.ol].p, ".") - 1) + ".iso";
                    if (isCue & FileHelper.az(ref checkPath))
                    {
                        imagePath = romPath + @"\" + StringUtil.ap(GameList.i[AppState.ol].p, 1, StringUtil.ac(GameList.i[AppState.ol].p, ".") - 1) + ".cue";
                    }
                    else
                    {
                        bool isCue2 = StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".cue", false) == 0;

                        checkPath = romPath + @"\" + StringUtil.ap(GameList.i[AppState.ol].p, 1, StringUtil.ac(GameList.i[AppState.ol].p, ".") - 1) + ".bin";
                        if (isCue2 & FileHelper.az(ref checkPath))
                        {
                            imagePath = romPath + @"\" + StringUtil.ap(GameList.i[AppState.ol].p, 1, StringUtil.ac(GameList.i[AppState.ol].p, ".") - 1) + ".cue";
                        }
                        else if (StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".mds", false) == 0)
                        {
                            imagePath = romPath + @"\" + StringUtil.ap(GameList.i[AppState.ol].p, 1, StringUtil.ac(GameList.i[AppState.ol].p, ".") - 1) + ".mds";
                        }
                        else if (StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".nrg", false) == 0)
                        {
                            imagePath = romPath + @"\" + StringUtil.ap(GameList.i[AppState.ol].p, 1, StringUtil.ac(GameList.i[AppState.ol].p, ".") - 1) + ".nrg";
                        }
                        else if (StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".iso", false) == 0)
                        {
                            imagePath = romPath + @"\" + StringUtil.ap(GameList.i[AppState.ol].p, 1, StringUtil.ac(GameList.i[AppState.ol].p, ".") - 1) + ".iso";
                        }
                        else if (StringCompare.a(StringUtil.@as(StringUtil.aj(GameList.i[AppState.ol].p), 4), ".cue", false) == 0)
                        {
                            imagePath = romPath + @"\" + StringUtil.ap(GameList.i[AppState.ol].p, 1, StringUtil.ac(GameList.i[AppState.ol].p, ".") - 1) + ".cue";
                        }
                        else
                        {
                            imagePath = romPath + @"\" + GameList.i[AppState.ol].p;
                        }
                    }

                    Logger.h(@"Mounting: " + imagePath);
                    // On mount failure the batch writer is closed and mountFailed skips the whole
                    // launch and monitoring block. The method still goes on to the post-game
                    // steps, stats write and window restore, though no game ran.
                    if (!this.MountImage(imagePath, false, false))
                    {
                        Logger.h(@"Unable to mount ISO. Did you install ISO Support when installing RalveRix?");
                        this.kh();
                        writer.Close();
                        mountFailed = true;
                    }
                    else
                    {
                        // virtualDrive is read again after a successful MountImage, so
                        // [virtualdrive] receives the entry current after mounting.
                        if (MediaOptions.e != null)
                        {
                            virtualDrive = MediaOptions.e[0].ToString();
                        }

                        this.kh();
                    }
                }
            }
        }

        // Placeholders are replaced one after another in this order. A value inserted by an
        // earlier token is itself searched by the later ones, so a bk that holds [rompath] would
        // be expanded too.
        if (!mountFailed)
        {
            command = ProcessLauncher.a(command, "[virtualdrive]", virtualDrive);
            command = ProcessLauncher.a(command, "[-virtualdrive-]", "");
            command = ProcessLauncher.a(command, "[romfile]", GameList.i[AppState.ol].p);
            command = ProcessLauncher.a(command, "[rom]", GameList.i[AppState.ol].d);
            command = ProcessLauncher.a(command, "[workingpath]", EmulatorConfig.Emulators[emulatorId].bk);
            command = ProcessLauncher.a(command, "[snappath]", EmulatorConfig.Emulators[emulatorId].aw);
            command = ProcessLauncher.a(command, "[videosnappath]", EmulatorConfig.Emulators[emulatorId].ax);
            command = ProcessLauncher.a(command, "[rompath]", romPath);
            command = ProcessLauncher.a(command, "[app]", AppState.AppPath);

            command = StringUtil.ay(command);

            bool isShortcut = false;
            string driveCommand;

            // The command counts as a shortcut only when its value without quotes passes the .lnk
            // test and cgn accepts it as a path. The quotes are then stripped and the ShortcutFile
            // is used to write the drive, directory and target lines.
            if (StringCompare.a(StringUtil.aj(StringUtil.@as(StringUtil.ar(command, "\"", ""), 4)), ".lnk", false) == 0)
            {
                try
                {
                    if (Logger.cgn(StringUtil.ar(command, "\"", "")))
                    {
                        command = StringUtil.ar(command, "\"", "");
                        isShortcut = true;
                    }
                }
                catch (Exception)
                {
                }
            }

            if (isShortcut)
            {
                aos = new ShortcutFile(command);
                writer.WriteLine(StringUtil.al(aos.c(), 2));
                driveCommand = StringUtil.al(aos.c(), 2);
                writer.WriteLine("CD \"" + aos.c() + "\"");
            }

            else
            {
                // The batch file changes to the drive given by al(bk, 2) and then into bk; k slots
                // change into bi.c instead. driveCommand keeps the same drive value for the logged
                // run command.
                writer.WriteLine(StringUtil.al(EmulatorConfig.Emulators[emulatorId].bk, 2));
                driveCommand = StringUtil.al(EmulatorConfig.Emulators[emulatorId].bk, 2);
                if (EmulatorConfig.Emulators[emulatorId].k)
                {
                    writer.WriteLine("CD \"" + global::bi.c + "\"");
                }

                else
                {
                    writer.WriteLine("CD \"" + EmulatorConfig.Emulators[emulatorId].bk + "\"");
                }
            }

            // preCommand comes from ch with the same tokens as the main command plus [emu], which
            // the main command does not receive.
            string preCommand = StringUtil.ay(EmulatorConfig.Emulators[emulatorId].ch);
            preCommand = ProcessLauncher.a(preCommand, "[virtualdrive]", virtualDrive);
            preCommand = ProcessLauncher.a(preCommand, "[-virtualdrive-]", "");
            preCommand = ProcessLauncher.a(preCommand, "[romfile]", GameList.i[AppState.ol].p);
            preCommand = ProcessLauncher.a(preCommand, "[rom]", GameList.i[AppState.ol].d);
            preCommand = ProcessLauncher.a(preCommand, "[workingpath]", EmulatorConfig.Emulators[emulatorId].bk);
            preCommand = ProcessLauncher.a(preCommand, "[snappath]", EmulatorConfig.Emulators[emulatorId].aw);
            preCommand = ProcessLauncher.a(preCommand, "[videosnappath]", EmulatorConfig.Emulators[emulatorId].ax);
            preCommand = ProcessLauncher.a(preCommand, "[rompath]", romPath);
            preCommand = ProcessLauncher.a(preCommand, "[emu]", StringUtil.ay(ObjectConverter.cme(emulatorId)));
            preCommand = ProcessLauncher.a(preCommand, "[app]", AppState.AppPath);

            preCommand = StringUtil.ay(preCommand);

            // The also-launch text gets the same substitutions as preCommand. Whether the result
            // still equals the raw setting later decides if it is launched quoted or as given.
            string alsoLaunchCommand = StringUtil.ay(EmulatorConfig.Emulators[emulatorId].bu);
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[virtualdrive]", virtualDrive);
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[-virtualdrive-]", "");
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[romfile]", GameList.i[AppState.ol].p);
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[rom]", GameList.i[AppState.ol].d);
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[workingpath]", EmulatorConfig.Emulators[emulatorId].bk);
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[snappath]", EmulatorConfig.Emulators[emulatorId].aw);
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[videosnappath]", EmulatorConfig.Emulators[emulatorId].ax);
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[rompath]", romPath);
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[emu]", StringUtil.ay(ObjectConverter.cme(emulatorId)));
            alsoLaunchCommand = ProcessLauncher.a(alsoLaunchCommand, "[app]", AppState.AppPath);

            alsoLaunchCommand = StringUtil.ay(alsoLaunchCommand);

            // postCommand receives no [virtualdrive] or [-virtualdrive-] substitution, so those
            // tokens reach the batch file unchanged.
            postCommand = StringUtil.ay(EmulatorConfig.Emulators[emulatorId].ci);
            postCommand = ProcessLauncher.a(postCommand, "[romfile]", GameList.i[AppState.ol].p);
            postCommand = ProcessLauncher.a(postCommand, "[rom]", GameList.i[AppState.ol].d);
            postCommand = ProcessLauncher.a(postCommand, "[workingpath]", EmulatorConfig.Emulators[emulatorId].bk);
            postCommand = ProcessLauncher.a(postCommand, "[snappath]", EmulatorConfig.Emulators[emulatorId].aw);
            postCommand = ProcessLauncher.a(postCommand, "[videosnappath]", EmulatorConfig.Emulators[emulatorId].ax);
            postCommand = ProcessLauncher.a(postCommand, "[rompath]", romPath);
            postCommand = ProcessLauncher.a(postCommand, "[emu]", StringUtil.ay(ObjectConverter.cme(emulatorId)));
            postCommand = ProcessLauncher.a(postCommand, "[app]", AppState.AppPath);
            postCommand = StringUtil.ay(postCommand);

            // AudioPlayer.a receives the fully substituted command and its result replaces it.
            // Both the batch line and the process-name derivation below use that result.
            command = AudioPlayer.a(command, RuntimeFlags.c != 0);

            // When bw is set, the commands are echoed and a PAUSE line is added before they run,
            // and the batch is later started with launch mode 1 instead of 0.
            if (EmulatorConfig.Emulators[emulatorId].bw)
            {
                writer.WriteLine("@echo.");
                writer.WriteLine("@echo " + preCommand);
                writer.WriteLine("@echo.");

                if (StringCompare.a(EmulatorConfig.Emulators[emulatorId].bu, "", false) != 0)
                {
                    writer.WriteLine("@echo.");
                    writer.WriteLine("@echo " + alsoLaunchCommand);
                    writer.WriteLine("@echo.");
                }

                writer.WriteLine("@echo.");
                writer.WriteLine("@echo " + command);
                writer.WriteLine("@echo.");
                writer.WriteLine("@echo " + postCommand);
                writer.WriteLine("@echo.");
            }

            if (EmulatorConfig.Emulators[emulatorId].bw)
            {
                writer.WriteLine("PAUSE");
            }

            // The file ends up as: an empty line, optional chcp, the drive line, CD, optional
            // echoes and PAUSE, preCommand, the main or shortcut line, then postCommand for
            // ordinary slots.
            writer.WriteLine(preCommand);

            if (isShortcut)
            {
                if (StringCompare.a(aos.a().ToString(), "", false) != 0)
                {
                    writer.WriteLine("\"" + aos.d() + "\" " + aos.a());
                }

                else
                {
                    writer.WriteLine("\"" + aos.d() + "\"");
                }
            }

            else if (ProcessLauncher.g())
            {
                writer.WriteLine(command);
            }

            else
            {
                writer.WriteLine(command);
            }

            // Slots 1002 to 1006 get no postCommand line; it is run separately through bi after
            // monitoring ends, followed by sk(2500).
            if (!(emulatorId == 1002) & !(emulatorId == 1003) & !(emulatorId == 1004) & !(emulatorId == 1005) & !(emulatorId == 1006))
            {
                writer.WriteLine(postCommand);
            }

            writer.Flush();
            writer.Close();

            // runCommand is used only for the log line below; what actually runs is the batch
            // file.
            string runCommand;
            if (!isShortcut)
            {
                runCommand = "cmd.exe /c " + driveCommand + " " + command;
            }

            else
            {
                runCommand = "cmd.exe /c " + driveCommand + " " + aos.d();
            }

            string batchPath = "\"" + AppState.AppPath + "\\DATA\\runitgame.bat\"";

            Logger.h(@"Running: " + (StringCompare.a(steamPassword, "", false) != 0 ? runCommand.Replace(steamPassword, "********") : runCommand));

            // Ids of every process running before the launch are stored as ";id;" strings.
            // Discovery later skips any process whose id is in this set, so tools already open are
            // never mistaken for the game.
            ArrayList startedProcessIds = new ArrayList();
            Process[] processes = Process.GetProcesses();

            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                startedProcessIds.Add(";" + process.Id.ToString() + ";");
            }

            command = StringUtil.aj(command);

            this.e.Enabled = false;
            this.d.Enabled = false;
            AppState.nv = 0;
            this.dp();
            Thread.Sleep(50);
            Process batchProcess = null;
            // When the SoundPlayer.i handle is in state d or b, hv(…, 0) divided by 1000 is stored
            // in AppState.gi before qc runs. Convert.ToInt64 rounds halves to even: 83500 becomes
            // 84, 82500 becomes 82.
            AppState.gi = 0L;
            if (!RuntimeFlags.e)
            {
                if (stopAudio)
                {
                    if (DialogHelper.hf(SoundPlayer.i) == DialogHelper.MediaHandleState.d | DialogHelper.hf(SoundPlayer.i) == DialogHelper.MediaHandleState.b)
                    {
                        AppState.gi = Convert.ToInt64(DialogHelper.hv(SoundPlayer.i, 0) / 1000d);
                    }

                    this.qc();
                }
            }

            this.dp();
            this.sk(40);
            this.dp();
            this.dp();
            this.sk(40);
            this.dp();

            // With bhw and g set, AppOptions.bhi and bhj are cleared first. LaunchHideOs(true, "")
            // and ShutdownDisplay(false) then run only for a normal run, with RuntimeFlags.e false
            // and c 0.
            if (!RuntimeFlags.e && RuntimeFlags.c == 0)
            {
                if (global::au.bhv.bhw & global::au.bhv.g)
                {
                    AppOptions.bhi = false;
                    AppOptions.bhj = false;
                }

                this.LaunchHideOs(true, "");
                this.sk(150);
                this.ShutdownDisplay(false);
            }

            if (stopAudio)
            {
                this.f.Enabled = false;
            }

            AppState.eg = false;
            this.b.Enabled = false;
            this.dp();

            // For a shortcut, command becomes the target from aos.d(), cut after the last
            // Logger.bqg when af finds one. aos is disposed here and must not be used again
            // afterwards.
            if (isShortcut)
            {
                if (StringUtil.af(aos.d(), Logger.bqg) > 0)
                {
                    command = StringUtil.ao(aos.d(), StringUtil.ac(aos.d(), Logger.bqg) + 1);
                }
                else
                {
                    command = aos.d();
                }

                aos.Dispose();
            }

            command = StringUtil.aj(command);
            // processName is what the exit code looks up and kills. If command contains ".exe", it
            // is cut before ".exe", slashes are normalized, the part after the last separator is
            // kept, and quotes and slashes are removed. k slots override the source name first.
            if (StringUtil.af(command, ".exe") > 0 | EmulatorConfig.Emulators[emulatorId].k)
            {
                processName = command;
                if (EmulatorConfig.Emulators[emulatorId].k)
                {
                    // For k slots the name comes from emulators.ini in bk: key 1 of section
                    // Emulators names a section whose EmulatorPathFile gives the file. If that
                    // value is empty, the fixed launcher name is used, and the same .exe cut then
                    // applies.
                    EmulatorIniFile emulatorsIni = new EmulatorIniFile(EmulatorConfig.Emulators[emulatorId].bk + "\\emulators.ini");
                    string firstEmulator = emulatorsIni.a("Emulators", "1", "");
                    string emulatorPath = emulatorsIni.a(firstEmulator, "EmulatorPathFile", "");
                    if (StringCompare.a(emulatorPath, "", false) != 0)
                    {
                        processName = StringUtil.aj(Path.GetFileName(emulatorPath));
                    }
                    else
                    {
                        processName = "gblauncher.exe";
                    }
                }

                processName = StringUtil.ap(processName, 1, StringUtil.af(processName, ".exe") - 1);
                processName = StringUtil.ar(processName, "/", Logger.bqg);
                if (StringUtil.af(processName, Logger.bqg) > 1)
                {
                    processName = StringUtil.ao(processName, StringUtil.ac(processName, Logger.bqg) + 1);
                }

                processName = StringUtil.ar(processName, "/", "");
                processName = StringUtil.ar(processName, "\\", "");
                processName = StringUtil.ar(processName, "\"", "");
                // Each pass tests ap(processName, 1, 1) and, on a match, replaces the name with
                // ao(processName, 2). With 9 and 8 passes, at most nine leading spaces and eight
                // leading dots are removed.
                for (int strip = 0; strip < 9; strip++)
                {
                    if (StringCompare.a(StringUtil.ap(processName, 1, 1), " ", false) == 0)
                    {
                        processName = StringUtil.ao(processName, 2);
                    }
                }

                for (int strip = 0; strip < 8; strip++)
                {
                    if (StringCompare.a(StringUtil.ap(processName, 1, 1), ".", false) == 0)
                    {
                        processName = StringUtil.ao(processName, 2);
                    }
                }
            }
            else if (StringUtil.af(StringUtil.ay(command), " ") > 0)
            {
                processName = StringUtil.ap(StringUtil.ay(command), 1, StringUtil.af(StringUtil.ay(command), " ") - 1);
                processName = StringUtil.ar(processName, "/", "");
                processName = StringUtil.ar(processName, "\\", "");
                for (int strip = 0; strip < 9; strip++)
                {
                    if (StringCompare.a(StringUtil.ap(processName, 1, 1), " ", false) == 0)
                    {
                        processName = StringUtil.ao(processName, 2);
                    }
                }

                for (int strip = 0; strip < 8; strip++)
                {
                    if (StringCompare.a(StringUtil.ap(processName, 1, 1), ".", false) == 0)
                    {
                        processName = StringUtil.ao(processName, 2);
                    }
                }
            }

            // Set only when the error handler closes the game for a known reason. It lets an error
            // path continue to the normal post-game steps instead of the short cleanup and early
            // return.
            bool resumeAfterError = false;
            try
            {
                int batchProcessId;
                // If cmd.exe has already exited when GetProcessById runs, that call throws
                // ArgumentException and control goes to the error handler below.
                if (EmulatorConfig.Emulators[emulatorId].bw)
                {
                    batchProcessId = ProcessLauncher.a("cmd.exe /c " + batchPath, 1, false);
                }

                else
                {
                    batchProcessId = ProcessLauncher.a("cmd.exe /c " + batchPath, 0, false);
                }

                batchProcess = Process.GetProcessById(batchProcessId);
                try
                {
                    // From this point the process runs at Idle priority without priority boost.
                    // Every return after this must write apg and aph back, as each of the later
                    // return paths does.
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

                // AppState.ek marks the start for the total-time limit AppState.et checked in the
                // loop.
                AppState.ek = StringUtil.bq();
                StringUtil.bj(Process.GetProcessesByName(Process.GetProcessById(batchProcessId).ProcessName));
                // If substitution changed the setting, the result is launched as it stands. If
                // not, the whole text is quoted as one path, so "C:\Tools\pad.exe" stays one
                // argument even with spaces. Any [apppath] token is replaced at launch time in
                // both forms.
                if (StringCompare.a(EmulatorConfig.Emulators[emulatorId].bu, "", false) != 0)
                {
                    if (StringCompare.a(StringUtil.ay(StringUtil.aj(alsoLaunchCommand)), StringUtil.ay(StringUtil.aj(EmulatorConfig.Emulators[emulatorId].bu)), false) != 0)
                    {
                        Logger.h("Also Launching: " + ProcessLauncher.a(alsoLaunchCommand, "[apppath]", AppState.AppPath));
                        try
                        {
                            alsoLaunchId = ProcessLauncher.a(StringUtil.ay(ProcessLauncher.a(alsoLaunchCommand, "[apppath]", AppState.AppPath)), 1, false);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    else
                    {
                        Logger.h("Also Launching: \"" + ProcessLauncher.a(alsoLaunchCommand, "[apppath]", AppState.AppPath) + "\"");
                        try
                        {
                            alsoLaunchId = ProcessLauncher.a("\"" + StringUtil.ay(ProcessLauncher.a(alsoLaunchCommand, "[apppath]", AppState.AppPath)) + "\"", 1, false);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                int shellWaitId = 0;
                int shellNoWaitId = 0;

                // For 1003 and 1004, a wrapper named after d in the slot's WRAPPERS folder is
                // started, with the .exe preferred over the .bat; its id is kept so discovery
                // skips it.
                if (emulatorId == 1003)
                {
                    if (Logger.cgn(AppState.AppPath + "\\MEDIA\\GOG\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".exe"))
                    {
                        try
                        {
                            wrapperId = StringUtil.bi("\"" + AppState.AppPath + "\\MEDIA\\GOG\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".exe\"", 1, false, -1);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (Logger.cgn(AppState.AppPath + "\\MEDIA\\GOG\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".bat"))
                    {
                        try
                        {
                            wrapperId = StringUtil.bi("\"" + AppState.AppPath + "\\MEDIA\\GOG\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".bat\"", 1, false, -1);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                if (emulatorId == 1004)
                {
                    if (Logger.cgn(AppState.AppPath + "\\MEDIA\\Uplay\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".exe"))
                    {
                        try
                        {
                            wrapperId = StringUtil.bi("\"" + AppState.AppPath + "\\MEDIA\\Uplay\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".exe\"", 1, false, -1);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (Logger.cgn(AppState.AppPath + "\\MEDIA\\Uplay\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".bat"))
                    {
                        try
                        {
                            wrapperId = StringUtil.bi("\"" + AppState.AppPath + "\\MEDIA\\Uplay\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".bat\"", 1, false, -1);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // Each launch writes HasBeenLaunched to the d section of the per-game ini and
                    // calls cff before reading it. A positive Wait is passed to sk, sendkeys to
                    // pu, and shellwait and shellnowait to bi with true and false respectively.
                    IniFile uplayConfig = new IniFile(AppState.AppPath + "\\MEDIA\\Uplay\\configs\\" + GameList.i[AppState.ol].d + ".ini");
                    uplayConfig.b(GameList.i[AppState.ol].d ?? "", "HasBeenLaunched", "true");
                    uplayConfig.cff();
                    int uplayWait = uplayConfig.a(GameList.i[AppState.ol].d ?? "", "Wait", 0);
                    if (uplayWait > 0)
                    {
                        this.sk(uplayWait);
                    }

                    if (StringCompare.a(uplayConfig.a(GameList.i[AppState.ol].d ?? "", "sendkeys", ""), "", false) != 0)
                    {
                        this.pu(uplayConfig.a(GameList.i[AppState.ol].d ?? "", "sendkeys", ""), true);
                    }

                    if (StringCompare.a(uplayConfig.a(GameList.i[AppState.ol].d ?? "", "shellwait", ""), "", false) != 0)
                    {
                        try
                        {
                            shellWaitId = StringUtil.bi(uplayConfig.a(GameList.i[AppState.ol].d ?? "", "shellwait", ""), 1, true, -1);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    if (StringCompare.a(uplayConfig.a(GameList.i[AppState.ol].d ?? "", "shellnowait", ""), "", false) != 0)
                    {
                        try
                        {
                            shellNoWaitId = StringUtil.bi(uplayConfig.a(GameList.i[AppState.ol].d ?? "", "shellnowait", ""), 1, false, -1);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Only non-zero ids are added, keeping zero out of the skip set.
                if (alsoLaunchId != 0)
                {
                    startedProcessIds.Add(";" + alsoLaunchId.ToString() + ";");
                }

                if (wrapperId != 0)
                {
                    startedProcessIds.Add(";" + wrapperId.ToString() + ";");
                }

                if (shellWaitId != 0)
                {
                    startedProcessIds.Add(";" + shellWaitId.ToString() + ";");
                }

                if (shellNoWaitId != 0)
                {
                    startedProcessIds.Add(";" + shellNoWaitId.ToString() + ";");
                }

                // ArrayList.BinarySearch only gives correct results on a sorted list, so the set
                // is sorted after the last id is added and before discovery searches it.
                startedProcessIds.Sort();
                if (emulatorId == 1003 | emulatorId == 1004 | emulatorId == 1002 | emulatorId == 1006)
                {
                    this.StopEmulator();
                    if (!AppState.Windowed)
                    {
                        this.SetTaskbarButtonVisible(true);
                    }
                }

                // For slots 1002 to 1006, sk(18500) runs first, then every process not in the
                // pre-launch set and not on the name list below is accepted. Names are compared
                // after aj on both sides. The first five accepted names, without .exe, fill bhv.j
                // to n, which the loop and the close code check.
                if (emulatorId == 1003 || emulatorId == 1004 || emulatorId == 1005 || emulatorId == 1004 || emulatorId == 1002 || emulatorId == 1006)
                {
                    this.sk(18500);
                    string[] ignoredProcesses = new string[]
                    {
                        "EpicWebHelper", "EpicGamesLauncher", "EpicGamesUpdater", "GameInputRedistService", "XboxPcAppFT",
                        "EdgeGameAssist", "XboxGameBarWidgets", "msedge", "GameBarFTServer", "GameBarPresenceWriter",
                        "GameBar", "runtimebroker", "steamservice", "steamwebhelper", "steam",
                        "GOG Galaxy Notifications Renderer", "GalaxyCommunication", "GalaxyClient Helper", "GalaxyClient", "msiexec",
                        "msedgewebview2", "ctfmon", "hideos", "UplayService", "svchost",
                        "uplay", "upc", "brave", "chrome", "edge",
                        "UplayWebCore", "TeknoParrotUi", "taskhost", "WmiPrvSE", "conhost",
                        "cmd", "dllhost", "BackgroundTaskHost", "origin", "SearchFilterHost",
                        "SearchProtocolHost"
                    };
                    foreach (Process running in Process.GetProcesses())
                    {
                        if (startedProcessIds.BinarySearch(";" + running.Id.ToString() + ";") >= 0)
                        {
                            continue;
                        }

                        bool ignored = false;
                        foreach (string ignoredName in ignoredProcesses)
                        {
                            if (StringCompare.a(StringUtil.aj(running.ProcessName), StringUtil.aj(ignoredName), false) == 0)
                            {
                                ignored = true;
                            }
                        }

                        if (ignored)
                        {
                            continue;
                        }

                        // The count rises before the cap test, so the sixth accepted process is
                        // logged with no slot, and the seventh ends the scan without being logged.
                        waitProcessCount++;
                        if (waitProcessCount > 6)
                        {
                            break;
                        }

                        Logger.h("Adding process to wait for: " + running.ProcessName);
                        if (StringCompare.a(StringUtil.ar(StringUtil.aj(running.ProcessName), ".exe", ""), "gameoverlayui64", false) == 0)
                        {
                            usesOverlay64 = true;
                        }

                        switch (waitProcessCount)
                        {
                            case 1:
                                global::au.bhv.j = StringUtil.ar(StringUtil.aj(running.ProcessName), ".exe", "");
                                break;
                            case 2:
                                global::au.bhv.k = StringUtil.ar(StringUtil.aj(running.ProcessName), ".exe", "");
                                break;
                            case 3:
                                global::au.bhv.l = StringUtil.ar(StringUtil.aj(running.ProcessName), ".exe", "");
                                break;
                            case 4:
                                global::au.bhv.m = StringUtil.ar(StringUtil.aj(running.ProcessName), ".exe", "");
                                break;
                            case 5:
                                global::au.bhv.n = StringUtil.ar(StringUtil.aj(running.ProcessName), ".exe", "");
                                break;
                        }
                    }

                    if (emulatorId == 2002)
                    {
                        string overlayName = "gameoverlayui";
                        if (usesOverlay64)
                        {
                            overlayName = "gameoverlayui64";
                        }

                        if (StringCompare.a(global::au.bhv.j, "", false) == 0)
                        {
                            global::au.bhv.j = overlayName;
                        }
                        else if (StringCompare.a(global::au.bhv.k, "", false) == 0)
                        {
                            global::au.bhv.k = overlayName;
                        }
                        else if (StringCompare.a(global::au.bhv.l, "", false) == 0)
                        {
                            global::au.bhv.l = overlayName;
                        }
                        else if (StringCompare.a(global::au.bhv.m, "", false) == 0)
                        {
                            global::au.bhv.m = overlayName;
                        }
                        else
                        {
                            global::au.bhv.n = overlayName;
                        }
                    }
                }

                // This wait runs when bm is positive, no bn keys are set and bw is off, or always
                // for slot 1002. For 1002, bm is 35000 from the reset above, and both this block
                // and the bn block below can run if bn is non-empty.
                if ((EmulatorConfig.Emulators[emulatorId].bm > 0 & StringCompare.a(EmulatorConfig.Emulators[emulatorId].bn, "", false) == 0 && !EmulatorConfig.Emulators[emulatorId].bw) || emulatorId == 1002)
                {
                    if (emulatorId == 1002)
                    {
                        this.StopEmulator();
                        this.sk(1500);
                        // The per-game ini for slot 1002 uses the section "AppID_" + d; for d =
                        // 440 that is AppID_440. It is read with the same Wait, sendkeys and shell
                        // keys as slot 1004's ini.
                        string appSection = "AppID_" + GameList.i[AppState.ol].d;
                        IniFile steamConfig = new IniFile(AppState.AppPath + "\\MEDIA\\steam\\configs\\" + GameList.i[AppState.ol].d + ".ini");
                        steamConfig.b(appSection, "HasBeenLaunched", "true");
                        steamConfig.cff();
                        int steamWait = steamConfig.a(appSection, "Wait", 0);
                        if (steamWait > 0)
                        {
                            this.sk(steamWait);
                        }

                        if (StringCompare.a(steamConfig.a(appSection, "sendkeys", ""), "", false) != 0)
                        {
                            this.pu(steamConfig.a(appSection, "sendkeys", ""), true);
                        }

                        if (StringCompare.a(steamConfig.a(appSection, "shellwait", ""), "", false) != 0)
                        {
                            try
                            {
                                StringUtil.bi(steamConfig.a(appSection, "shellwait", ""), 1, true, -1);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        if (StringCompare.a(steamConfig.a(appSection, "shellnowait", ""), "", false) != 0)
                        {
                            try
                            {
                                StringUtil.bi(steamConfig.a(appSection, "shellnowait", ""), 1, false, -1);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // A non-empty overidewaitprocess value replaces bhv.j, the first name
                        // found by discovery, so the loop and close code follow that process
                        // instead.
                        if (StringCompare.a(steamConfig.a(appSection, "overidewaitprocess", ""), "", false) != 0)
                        {
                            global::au.bhv.j = steamConfig.a(appSection, "overidewaitprocess", "");
                        }

                        // Both wrapper folders are tried, each preferring .exe over .bat, so up to
                        // two wrappers can start. Their ids are not added to the skip set, which
                        // has already been used.
                        if (Logger.cgn(AppState.AppPath + "\\MEDIA\\STEAM\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".exe"))
                        {
                            try
                            {
                                StringUtil.bi("\"" + AppState.AppPath + "\\MEDIA\\STEAM\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".exe\"", 1, false, -1);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (Logger.cgn(AppState.AppPath + "\\MEDIA\\STEAM\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".bat"))
                        {
                            try
                            {
                                StringUtil.bi("\"" + AppState.AppPath + "\\MEDIA\\STEAM\\WRAPPERS\\" + GameList.i[AppState.ol].d + ".bat\"", 1, false, -1);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        if (Logger.cgn(AppState.AppPath + "\\MEDIA\\STEAM\\WRAPPERS2\\" + GameList.i[AppState.ol].d + ".exe"))
                        {
                            try
                            {
                                StringUtil.bi("\"" + AppState.AppPath + "\\MEDIA\\STEAM\\WRAPPERS2\\" + GameList.i[AppState.ol].d + ".exe\"", 1, false, -1);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (Logger.cgn(AppState.AppPath + "\\MEDIA\\STEAM\\WRAPPERS2\\" + GameList.i[AppState.ol].d + ".bat"))
                        {
                            try
                            {
                                StringUtil.bi("\"" + AppState.AppPath + "\\MEDIA\\STEAM\\WRAPPERS2\\" + GameList.i[AppState.ol].d + ".bat\"", 1, false, -1);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        steamConfig.cfg();
                        if (global::au.bhv.bhw)
                        {
                            // Up to about 40 rounds, each starting with sk(1000). The wait stops
                            // early once either overlay process exists or ReadTickCount has
                            // advanced more than 40000 since waitStart. Each round scans window
                            // titles for the listed login or key prompts or for either title name
                            // with the client suffix.
                            bool focused = false;
                            int waitStart = this.ReadTickCount();
                            int attempt = 0;
                            do
                            {
                                if (StringUtil.bj(Process.GetProcessesByName("gameoverlayui")) >= 0 || StringUtil.bj(Process.GetProcessesByName("gameoverlayui64")) >= 0 || this.ReadTickCount() - waitStart > 40000)
                                {
                                    break;
                                }

                                this.sk(1000);
                                foreach (Process window in Process.GetProcesses())
                                {
                                    string title = StringUtil.ay(StringUtil.aj(window.MainWindowTitle));
                                    if ((StringCompare.a(title, "steam login", false) == 0 || StringUtil.af(title, "cd key") > 0) | StringCompare.a(title, StringUtil.aj(StringUtil.ay(GameList.i[AppState.ol].e)) + " - steam", false) == 0 || StringCompare.a(title, StringUtil.aj(StringUtil.ay(GameList.q.e)) + " - steam", false) == 0)
                                    {
                                        if (!focused)
                                        {
                                            StringUtil.i(window.MainWindowHandle);
                                            focused = true;
                                        }

                                        // A title match sets attempt to 5, which then rises to 6,
                                        // so a match resets the counter rather than ending the
                                        // wait. A match in round 20 allows up to 35 more rounds,
                                        // and only the first match brings a window forward through
                                        // StringUtil.i.
                                        attempt = 5;
                                        break;
                                    }
                                }

                                attempt++;
                            }
                            while (attempt <= 40);
                        }
                    }
                    else
                    {
                        this.sk(EmulatorConfig.Emulators[emulatorId].bm);
                    }

                    this.dp();
                    this.PumpMessages2();
                }

                // Keys in bn go through pu after sk(bm); the first wait block requires bn to be
                // empty, so this is the only bm wait for ordinary slots with keys. Neither block
                // runs when bw is set.
                if (StringCompare.a(EmulatorConfig.Emulators[emulatorId].bn, "", false) != 0 && !EmulatorConfig.Emulators[emulatorId].bw)
                {
                    this.dp();
                    try
                    {
                        this.sk(EmulatorConfig.Emulators[emulatorId].bm);
                        this.dp();
                        this.pu(EmulatorConfig.Emulators[emulatorId].bn, true);
                        this.dp();
                        this.sk(100);
                        this.dp();
                        this.PumpMessages2();
                    }
                    catch (Exception)
                    {
                    }
                }

                AppState.CurrentGameInfo.c = "";
                this.sk(600);
                // For bw or bv slots the tick is recorded here, and the loop calls StopEmulator
                // once after more than 6000 ticks, then zeroes the tick so the call does not
                // repeat.
                int hideOsTick = 0;
                if (EmulatorConfig.Emulators[emulatorId].bw || EmulatorConfig.Emulators[emulatorId].bv)
                {
                    try
                    {
                        hideOsTick = this.ReadTickCount();
                    }
                    catch (Exception)
                    {
                    }
                }

                // PendingInput.x is set to 1 while the game runs and to 2 on each way out, when
                // the HideGameExtenderViewer setting passes cgb.
                if (ProcessLauncher.cgb(AppState.ConfigStore.a("EMULATOR_" + EmulatorConfig.CurrentIndex.ToString(), "HideGameExtenderViewer", "False")))
                {
                    PendingInput.x = 1;
                }

                this.ResetInputState();
                lastActivity = StringUtil.bq();

                // closeGame leads to the window-close-then-kill sequence by processName;
                // closeMonitored leads to sending bhv.o or killing the recorded names. A break
                // with neither set, when the processes ended by themselves, skips both.
                bool closeGame = false;
                bool closeMonitored = false;
                while (true)
                {
                    // A BackgroundSlots.e run ends after sk(10000) and plays the video named by
                    // romName from the slot's ax folder; the closing steps after the loop then run
                    // with closeGame set.
                    if (BackgroundSlots.e)
                    {
                        this.sk(10000);
                        VideoPlayer.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ax + "\\" + romName + ".mp4", true);
                        closeGame = true;
                        break;
                    }

                    if (hideOsTick != 0 && this.ReadTickCount() - hideOsTick > 6000)
                    {
                        hideOsTick = 0;
                        this.StopEmulator();
                    }

                    // A command queued in PendingInput.s moves to InputState.Command and is
                    // cleared, so it is handled on exactly one pass.
                    if (StringCompare.a(PendingInput.s, "", false) != 0)
                    {
                        InputState.Command = PendingInput.s;
                        PendingInput.s = "";
                    }

                    // The in-game menu condition is handled by dk: 0 runs RunInGameMode on
                    // processName each time it holds, 1 sets exitRequested, and other values do
                    // nothing.
                    if (this.AllEntriesSet() || StringCompare.a(StringUtil.aj(InputState.Command), "i", false) == 0 || ControllerHelper.c())
                    {
                        switch (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].dk)
                        {
                            case 0:
                                this.RunInGameMode(processName, false, false, false, "");
                                break;
                            case 1:
                                exitRequested = true;
                                break;
                        }
                    }

                    if (tickCounter < 2)
                    {
                        tickCounter++;
                    }
                    else
                    {
                        tickCounter = 0;
                    }

                    // When AppState.a() is false, with RuntimeFlags.e and ProcessLauncher.bpn both
                    // false, the method sets ExitRequested, restores priority and returns false at
                    // once. No close, unmount, hook release or stats step runs on this path.
                    if (!RuntimeFlags.e && !AppState.a() & !ProcessLauncher.bpn)
                    {
                        AppState.ExitRequested = true;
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

                        return false;
                    }

                    if (attractMode)
                    {
                        // Once bm(8, attractMinutes, attractStart) compares earlier than bq(), the
                        // attract run ends unless a player took over; with the default of 3 this
                        // is a timer in minutes from the start setting.
                        if (DateTime.Compare(StringUtil.bm(8, attractMinutes, attractStart), StringUtil.bq()) < 0 & attractMode & !playerTookOver)
                        {
                            attractExit = true;
                        }

                        if (AppState.ee)
                        {
                            AppState.ee = false;
                            attractExit = true;
                        }

                        // Codes 53, 54 and 51 and ControllerHelper.g() count as a takeover only
                        // while AppState.et is 0 or less. A takeover stops the timer and the
                        // any-key exit, and makes the stats write run after the game.
                        if (KeyboardInput.ax(53) != 0 || KeyboardInput.ax(54) != 0 || KeyboardInput.ax(51) != 0)
                        {
                            if (AppState.et <= 0)
                            {
                                playerTookOver = true;
                                userInterrupted = true;
                            }
                        }

                        if (ControllerHelper.g() & AppState.et <= 0)
                        {
                            playerTookOver = true;
                            userInterrupted = true;
                        }

                        // Before a takeover, any of key codes 1 to 240, ControllerHelper.a(), code
                        // 166 or an active overlay ends the attract run. These set both
                        // attractExit and userInterrupted, so the method then returns false.
                        if (!playerTookOver)
                        {
                            for (int keyCode = 1; keyCode <= 240; keyCode++)
                            {
                                if (KeyboardInput.ax(keyCode) != 0)
                                {
                                    userInterrupted = true;
                                    attractExit = true;
                                    break;
                                }
                            }

                            if (ControllerHelper.a() || KeyboardInput.ax(166) != 0 || this.IsOverlayActive())
                            {
                                userInterrupted = true;
                                attractExit = true;
                            }
                        }

                        if (EmulatorConfig.s)
                        {
                            userInterrupted = true;
                            attractExit = true;
                        }
                    }
                    else if (tickCounter == 0 && AppState.bu > 0 & !(emulatorId == 1002))
                    {
                        if (this.IsAnyKeyPressed())
                        {
                            lastActivity = StringUtil.bq();
                        }

                        if (StringUtil.bn(8, lastActivity, StringUtil.bq(), 1, 1) >= AppState.bu)
                        {
                            exitMonitored = true;
                            if (!global::au.bhv.bhw)
                            {
                                closeGame = true;
                            }
                            else
                            {
                                closeMonitored = true;
                            }

                            break;
                        }
                    }

                    this.nj();
                    // The total-time limit AppState.et is checked on passes where tickCounter is 1
                    // and ends the loop the same way; slot 1002 is exempt, as it is from the idle
                    // limit.
                    if (tickCounter == 1 & !(emulatorId == 1002) && AppState.et > 0 && StringUtil.bn(8, AppState.ek, StringUtil.bq(), 1, 1) >= AppState.et)
                    {
                        exitMonitored = true;
                        if (!global::au.bhv.bhw)
                        {
                            closeGame = true;
                        }
                        else
                        {
                            closeMonitored = true;
                        }

                        break;
                    }

                    // Only when the slot keeps its audio and RuntimeFlags.e is false, codes 178
                    // and 179 switch oe and SoundPlayer.bpe between their on and off states, and
                    // codes 177 and 176 set kq or kr. When ContextSelection.e is empty, each also
                    // calls bb on AppState.dp.
                    if (!stopAudio & !RuntimeFlags.e)
                    {
                        if (KeyboardInput.ax(178) != 0 || KeyboardInput.ax(179) != 0)
                        {
                            if (DialogHelper.hf(AppState.dp) != DialogHelper.MediaHandleState.a && AppState.oe != 0 && AppState.oe != 6)
                            {
                                if (AppState.oe != 0)
                                {
                                    AppState.oe = 0;
                                }

                                SoundPlayer.bpe = false;
                            }
                            else
                            {
                                SoundPlayer.bpe = true;
                                if (AppState.oe != 1)
                                {
                                    AppState.oe = 1;
                                }
                            }
                        }

                        if (KeyboardInput.ax(177) != 0)
                        {
                            AppState.kq = true;
                            if (StringCompare.a(ContextSelection.e, "", false) == 0)
                            {
                                DialogHelper.bb(ref AppState.dp);
                            }
                        }

                        if (KeyboardInput.ax(176) != 0)
                        {
                            AppState.kr = true;
                            if (StringCompare.a(ContextSelection.e, "", false) == 0)
                            {
                                DialogHelper.bb(ref AppState.dp);
                            }
                        }
                    }

                    // With bhw set and hook or input flags present, each pass calls sk(11) unless
                    // AppFlags.c, and reads player input when g or h is set. The other branches
                    // call sk(30) up to three times and sample idle activity after each call.
                    if (global::au.bhv.bhw && (StringUtil.bj(global::au.bhv.t) >= 0 || StringUtil.bj(global::au.bhv.s) >= 0 || global::au.bhv.g || global::au.bhv.h))
                    {
                        if (!AppFlags.c)
                        {
                            this.sk(11);
                        }

                        this.dp();
                        if (global::au.bhv.g || global::au.bhv.h)
                        {
                            this.ReadPlayerInput();
                        }

                        if (InputState.am && this.pv(EmulatorConfig.CurrentIndex))
                        {
                            exitRequested = true;
                        }
                    }
                    else if (InputState.am)
                    {
                        if (this.pv(EmulatorConfig.CurrentIndex))
                        {
                            exitRequested = true;
                        }

                        if (AppState.bu > 0 && this.IsAnyKeyPressed())
                        {
                            lastActivity = StringUtil.bq();
                        }

                        this.dp();
                        if (!AppFlags.c)
                        {
                            this.sk(30);
                        }
                    }
                    else
                    {
                        this.dp();
                        if (!AppFlags.c)
                        {
                            this.sk(30);
                        }

                        if (AppState.bu > 0 && this.IsAnyKeyPressed())
                        {
                            lastActivity = StringUtil.bq();
                        }

                        if (!AppFlags.c)
                        {
                            this.sk(30);
                        }

                        if (AppState.bu > 0 && this.IsAnyKeyPressed())
                        {
                            lastActivity = StringUtil.bq();
                        }

                        if (!AppFlags.c)
                        {
                            this.sk(30);
                        }

                        if (AppState.bu > 0 && this.IsAnyKeyPressed())
                        {
                            lastActivity = StringUtil.bq();
                        }
                    }

                    // Runs when cmd.exe has exited, and on every pass for 1002 and 1003.
                    // userInterrupted is set first. With bhw set, any running name in bhv.j to n
                    // keeps the loop going. If all five slots are empty, allClosed stays true and
                    // the first pass ends the loop.
                    if (batchProcess.HasExited || emulatorId == 1002 || emulatorId == 1003)
                    {
                        userInterrupted = true;
                        bool allClosed = true;
                        if (global::au.bhv.bhw)
                        {
                            if (StringCompare.a(global::au.bhv.j, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.j)) >= 0)
                            {
                                allClosed = false;
                            }

                            if (StringCompare.a(global::au.bhv.k, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.k)) >= 0)
                            {
                                allClosed = false;
                            }

                            if (StringCompare.a(global::au.bhv.l, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.l)) >= 0)
                            {
                                allClosed = false;
                            }

                            if (StringCompare.a(global::au.bhv.m, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.m)) >= 0)
                            {
                                allClosed = false;
                            }

                            if (StringCompare.a(global::au.bhv.n, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.n)) >= 0)
                            {
                                allClosed = false;
                            }
                        }

                        if (allClosed)
                        {
                            break;
                        }
                    }

                    // For bhw slots, exitMonitored is rebuilt from false on each pass, and the
                    // pass always ends here with continue or break, so the bl-based checks below
                    // never apply to these slots.
                    if (global::au.bhv.bhw)
                    {
                        exitMonitored = false;
                        if (exitRequested)
                        {
                            exitMonitored = true;
                        }

                        if (AppState.ct)
                        {
                            exitMonitored = true;
                        }

                        if (EmulatorConfig.s)
                        {
                            exitMonitored = true;
                        }

                        if (this.IsOverlayActive())
                        {
                            exitMonitored = true;
                        }

                        if (StringCompare.a(InputState.Command, "BACK", false) == 0 || KeyboardInput.ax(166) != 0)
                        {
                            if (global::au.bhv.c)
                            {
                                exitMonitored = true;
                            }
                        }

                        // Both combination checks read blb for codes 50 and 52, or 54 and 50, with
                        // the same mask. They count only when InputState.ag and bhv.c are set, and
                        // the second also needs InputState.ch.
                        if ((KeyboardInput.blb(50) & -268435456) != 0 && global::au.bhv.c && (KeyboardInput.blb(52) & -268435456) != 0 && InputState.ag)
                        {
                            exitMonitored = true;
                        }

                        if (InputState.ch && (KeyboardInput.blb(54) & -268435456) != 0 && global::au.bhv.c && (KeyboardInput.blb(50) & -268435456) != 0 && InputState.ag)
                        {
                            exitMonitored = true;
                        }

                        if (AppFlags.c)
                        {
                            exitMonitored = true;
                        }

                        // Escape and the parsed key bindings end a bhw run only when bhv.b is set,
                        // which this method sets for slot 1005.
                        if (InputState.ag & KeyboardInput.ax(27) != 0 & global::au.bhv.b)
                        {
                            exitMonitored = true;
                        }

                        if (this.TryParseKeyBindings() & global::au.bhv.b)
                        {
                            exitMonitored = true;
                        }

                        // With bhv.d set, either ControllerHelper.d() or ControllerHelper.b() ends
                        // the run; without it, only b() does.
                        if (global::au.bhv.d)
                        {
                            if (ControllerHelper.d())
                            {
                                exitMonitored = true;
                            }

                            if (ControllerHelper.b())
                            {
                                exitMonitored = true;
                            }
                        }

                        else if (ControllerHelper.b())
                        {
                            exitMonitored = true;
                        }

                        if (attractExit)
                        {
                            exitMonitored = true;
                        }

                        if (!exitMonitored)
                        {
                            continue;
                        }

                        closeMonitored = true;
                        break;
                    }

                    // For other slots the exit checks are reached only when exitRequested,
                    // attractExit, AppState.ct or EmulatorConfig.s is set, or when bl or
                    // AppState.hl is set with a non-empty processName; otherwise the pass ends
                    // here.
                    if (!exitRequested && ((!EmulatorConfig.Emulators[emulatorId].bl || StringCompare.a(processName, "", false) == 0) && ((!AppState.hl || StringCompare.a(processName, "", false) == 0) && (!attractExit && !AppState.ct && !EmulatorConfig.s))))
                    {
                        continue;
                    }

                    exitEmulator = false;
                    if (exitRequested)
                    {
                        exitEmulator = true;
                    }

                    if (AppState.ct)
                    {
                        exitEmulator = true;
                    }

                    // Back, Escape, the 2-and-4 and 2-and-6 combinations, and the key bindings
                    // close the game only on bl slots. ControllerHelper.b(), AppFlags.c,
                    // EmulatorConfig.s, an active overlay, exitRequested, ct and attractExit close
                    // it on any slot that passed the check above.
                    if (StringCompare.a(InputState.Command, "BACK", false) == 0 || KeyboardInput.blb(166) != 0)
                    {
                        if (EmulatorConfig.Emulators[emulatorId].bl)
                        {
                            exitEmulator = true;
                            Logger.h("Back Pressed, exiting emulator");
                        }
                    }

                    if ((KeyboardInput.blb(50) & -268435456) != 0 && (KeyboardInput.blb(52) & -268435456) != 0 && EmulatorConfig.Emulators[emulatorId].bl && InputState.ag)
                    {
                        exitEmulator = true;
                        Logger.h("2 & 4 Pressed, exiting emulator");
                    }

                    if (InputState.ch && EmulatorConfig.Emulators[emulatorId].bl && (KeyboardInput.blb(50) & -268435456) != 0 && (KeyboardInput.blb(54) & -268435456) != 0 && InputState.ag)
                    {
                        exitEmulator = true;
                        Logger.h("2 & 6 Pressed, exiting emulator");
                    }

                    if (ControllerHelper.b() || AppFlags.c)
                    {
                        exitEmulator = true;
                    }

                    if (EmulatorConfig.s)
                    {
                        exitEmulator = true;
                    }
                    else if (this.IsOverlayActive())
                    {
                        exitEmulator = true;
                        Logger.h("MCE Launched, exiting emulator");
                    }

                    if (InputState.ag & KeyboardInput.ax(27) != 0 && EmulatorConfig.Emulators[emulatorId].bl)
                    {
                        exitEmulator = true;
                        Logger.h("Escape Pressed, exiting emulator");
                    }

                    if (this.TryParseKeyBindings() && EmulatorConfig.Emulators[emulatorId].bl)
                    {
                        exitEmulator = true;
                        Logger.h("Escape Key Combo Pressed, exiting emulator");
                    }

                    if (attractExit)
                    {
                        exitEmulator = true;
                    }

                    if (!exitEmulator)
                    {
                        continue;
                    }

                    closeGame = true;
                    break;
                }

                // Leaving with closeMonitored: bw or bv slots first call LaunchHideOs(true,
                // "noloading") and sk(500) when not windowed, and held inputs are released when
                // bhw and g are set.
                if (closeMonitored)
                {
                    if (EmulatorConfig.Emulators[emulatorId].bw || EmulatorConfig.Emulators[emulatorId].bv)
                    {
                        if (!AppState.Windowed)
                        {
                            this.LaunchHideOs(true, "noloading");
                            this.sk(500);
                        }
                    }

                    if (global::au.bhv.bhw & global::au.bhv.g)
                    {
                        this.ReleaseHeldInputs();
                    }

                    Logger.h(@"Exiting Game");
                    // When bhv.o holds keys and attract mode did not cause the exit, the keys go
                    // through pu with bhv.r. After sk(1500), the listed error-report names are
                    // killed, and closeGame is also set, so the processName close sequence follows
                    // as well.
                    if (StringCompare.a(global::au.bhv.o, "", false) != 0 && !attractExit)
                    {
                        Logger.h(@"Sending " + global::au.bhv.o + @" to emulator");
                        this.pu(global::au.bhv.o, global::au.bhv.r);
                        this.sk(1500);
                        foreach (Process running in Process.GetProcesses())
                        {
                            try
                            {
                                string upperName = StringUtil.ak(running.ProcessName);
                                if (StringCompare.a(upperName, "VPAUTO", false) == 0 || StringCompare.a(upperName, "DWWIN", false) == 0 || StringCompare.a(upperName, "DUMPREP", false) == 0 || StringCompare.a(upperName, "WERFAULT", false) == 0 || StringCompare.a(upperName, "DWWIN.EXE", false) == 0 || StringCompare.a(upperName, "DUMPREP.EXE", false) == 0 || StringCompare.a(upperName, "WERFAULT.EXE", false) == 0)
                                {
                                    running.Kill();
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        closeGame = true;
                    }
                    else
                    {
                        // Without keys to send, processName is closed through KillProcessesByName
                        // and the listed error-report names are killed twice around sk(150). Then
                        // each recorded name in bhv.j to n that is still running is closed, with
                        // the second argument true only for slots 1005 and 1002.
                        Logger.h(@"Closing Process");
                        this.KillProcessesByName(processName, false);
                        this.KillProcessesByName("DUMPREP", true);
                        this.KillProcessesByName("DWWIN", true);
                        this.KillProcessesByName("VPAUTO", true);
                        this.sk(150);
                        this.KillProcessesByName("DUMPREP", true);
                        this.KillProcessesByName("DWWIN", true);
                        bool killself = false;
                        if (EmulatorConfig.CurrentIndex == 1005 | EmulatorConfig.CurrentIndex == 1002)
                        {
                            killself = true;
                        }

                        if (StringCompare.a(global::au.bhv.j, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.j)) >= 0)
                        {
                            Logger.h(@"Closing Advanced Config Process 1");
                            this.KillProcessesByName(global::au.bhv.j, killself);
                        }

                        if (StringCompare.a(global::au.bhv.k, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.k)) >= 0)
                        {
                            Logger.h(@"Closing Advanced Config Process 2");
                            this.KillProcessesByName(global::au.bhv.k, killself);
                        }

                        if (StringCompare.a(global::au.bhv.l, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.l)) >= 0)
                        {
                            Logger.h(@"Closing Advanced Config Process 3");
                            this.KillProcessesByName(global::au.bhv.l, killself);
                        }

                        if (StringCompare.a(global::au.bhv.m, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.m)) >= 0)
                        {
                            Logger.h(@"Closing Advanced Config Process 4");
                            this.KillProcessesByName(global::au.bhv.m, killself);
                        }

                        if (StringCompare.a(global::au.bhv.n, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.n)) >= 0)
                        {
                            Logger.h(@"Closing Advanced Config Process 5");
                            this.KillProcessesByName(global::au.bhv.n, killself);
                        }

                        this.sk(1000);
                        // After sk(1000), processName gets a final KillProcessesByName with true
                        // when my reports it.
                        if (this.my(processName))
                        {
                            Logger.h("Closing Game Process");
                            this.KillProcessesByName(processName, true);
                        }
                    }
                }

                // closeGame runs up to four passes over all processes. The first calls
                // CloseMainWindow on each process whose ak name matches processName, then
                // sk(1400). The next three kill any match, with sk(1200), sk(1000) and sk(1000).
                // Every pass also kills the listed error-report names.
                if (closeGame)
                {
                    if (EmulatorConfig.Emulators[emulatorId].bw || EmulatorConfig.Emulators[emulatorId].bv)
                    {
                        if (!AppState.Windowed && !BackgroundSlots.e)
                        {
                            this.LaunchHideOs(true, "noloading");
                            this.sk(500);
                        }
                    }

                    Logger.h(@"Exiting Game");
                    foreach (Process running in Process.GetProcesses())
                    {
                        try
                        {
                            string upperName = StringUtil.ak(running.ProcessName);
                            if (StringCompare.a(upperName, "VPAUTO", false) == 0 || StringCompare.a(upperName, "DWWIN", false) == 0 || StringCompare.a(upperName, "DUMPREP", false) == 0 || StringCompare.a(upperName, "WERFAULT", false) == 0 || StringCompare.a(upperName, "DWWIN.EXE", false) == 0 || StringCompare.a(upperName, "DUMPREP.EXE", false) == 0 || StringCompare.a(upperName, "WERFAULT.EXE", false) == 0)
                            {
                                running.Kill();
                            }
                        }
                        catch (Exception)
                        {
                        }

                        if (StringCompare.a(StringUtil.ak(running.ProcessName), StringUtil.ak(processName), false) == 0)
                        {
                            try
                            {
                                Logger.h(@"Closing Process");
                                running.CloseMainWindow();
                            }
                            catch (Exception)
                            {
                            }

                            this.dp();
                            this.sk(1400);
                            this.dp();
                        }
                    }

                    this.dp();
                    try
                    {
                        // The kill passes share one outer try, so an exception in any of them
                        // skips the remaining passes.
                        foreach (Process running in Process.GetProcesses())
                        {
                            try
                            {
                                string upperName = StringUtil.ak(running.ProcessName);
                                if (StringCompare.a(upperName, "VPAUTO", false) == 0 || StringCompare.a(upperName, "DWWIN", false) == 0 || StringCompare.a(upperName, "DUMPREP", false) == 0 || StringCompare.a(upperName, "WERFAULT", false) == 0 || StringCompare.a(upperName, "DWWIN.EXE", false) == 0 || StringCompare.a(upperName, "DUMPREP.EXE", false) == 0 || StringCompare.a(upperName, "WERFAULT.EXE", false) == 0)
                                {
                                    running.Kill();
                                }
                            }
                            catch (Exception)
                            {
                            }

                            if (StringCompare.a(StringUtil.ak(running.ProcessName), StringUtil.ak(processName), false) == 0)
                            {
                                Logger.h(@"Killing Process");
                                try
                                {
                                    running.Kill();
                                }
                                catch (Exception)
                                {
                                }

                                this.dp();
                                this.sk(1200);
                            }
                        }

                        this.dp();
                        foreach (Process running in Process.GetProcesses())
                        {
                            try
                            {
                                string upperName = StringUtil.ak(running.ProcessName);
                                if (StringCompare.a(upperName, "VPAUTO", false) == 0 || StringCompare.a(upperName, "DWWIN", false) == 0 || StringCompare.a(upperName, "DUMPREP", false) == 0 || StringCompare.a(upperName, "WERFAULT", false) == 0 || StringCompare.a(upperName, "DWWIN.EXE", false) == 0 || StringCompare.a(upperName, "DUMPREP.EXE", false) == 0 || StringCompare.a(upperName, "WERFAULT.EXE", false) == 0)
                                {
                                    running.Kill();
                                }
                            }
                            catch (Exception)
                            {
                            }

                            if (StringCompare.a(StringUtil.ak(running.ProcessName), StringUtil.ak(processName), false) == 0)
                            {
                                Logger.h(@"Process Still Open: Killing Process");
                                try
                                {
                                    running.Kill();
                                }
                                catch (Exception)
                                {
                                }

                                this.dp();
                                this.sk(1000);
                            }
                        }

                        foreach (Process running in Process.GetProcesses())
                        {
                            try
                            {
                                string upperName = StringUtil.ak(running.ProcessName);
                                if (StringCompare.a(upperName, "VPAUTO", false) == 0 || StringCompare.a(upperName, "DWWIN", false) == 0 || StringCompare.a(upperName, "DUMPREP", false) == 0 || StringCompare.a(upperName, "WERFAULT", false) == 0 || StringCompare.a(upperName, "DWWIN.EXE", false) == 0 || StringCompare.a(upperName, "DUMPREP.EXE", false) == 0 || StringCompare.a(upperName, "WERFAULT.EXE", false) == 0)
                                {
                                    running.Kill();
                                }
                            }
                            catch (Exception)
                            {
                            }

                            if (StringCompare.a(StringUtil.ak(running.ProcessName), StringUtil.ak(processName), false) == 0)
                            {
                                Logger.h(@"Process Still Open: Killing Process");
                                try
                                {
                                    running.Kill();
                                }
                                catch (Exception)
                                {
                                }

                                this.dp();
                                this.sk(1000);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from anywhere after the batch launch land here. If bhw is off or
                // attractExit is set, the game is closed only when one of the loop's exit
                // conditions holds, and resumeAfterError then lets the normal post-game steps run.
                // Otherwise the bhw close steps run and the method returns through the short
                // cleanup below.
                Logger.h(@"Exception: Closing Game");
                Logger.h(ex.Message);
                try
                {
                    if (!global::au.bhv.bhw || attractExit)
                    {
                        // This mirrors the loop's exit gate. With no exit reason, resumeAfterError
                        // stays false and the method takes the short cleanup and returns false.
                        if (exitRequested || (EmulatorConfig.Emulators[emulatorId].bl && StringCompare.a(processName, "", false) != 0) || (AppState.hl && StringCompare.a(processName, "", false) != 0) || attractExit || EmulatorConfig.s)
                        {
                            foreach (Process running in Process.GetProcesses())
                            {
                                try
                                {
                                    string upperName = StringUtil.ak(running.ProcessName);
                                    if (StringCompare.a(upperName, "VPAUTO", false) == 0 || StringCompare.a(upperName, "DWWIN", false) == 0 || StringCompare.a(upperName, "DUMPREP", false) == 0 || StringCompare.a(upperName, "WERFAULT", false) == 0 || StringCompare.a(upperName, "DWWIN.EXE", false) == 0 || StringCompare.a(upperName, "DUMPREP.EXE", false) == 0 || StringCompare.a(upperName, "WERFAULT.EXE", false) == 0)
                                    {
                                        running.Kill();
                                    }
                                }
                                catch (Exception)
                                {
                                }

                                if (StringCompare.a(StringUtil.ak(running.ProcessName), StringUtil.ak(processName), false) == 0)
                                {
                                    Logger.h(@"Closing Process");
                                    try
                                    {
                                        running.CloseMainWindow();
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    this.sk(1000);
                                    this.dp();
                                }
                            }

                            try
                            {
                                foreach (Process running in Process.GetProcesses())
                                {
                                    try
                                    {
                                        string upperName = StringUtil.ak(running.ProcessName);
                                        if (StringCompare.a(upperName, "VPAUTO", false) == 0 || StringCompare.a(upperName, "DWWIN", false) == 0 || StringCompare.a(upperName, "DUMPREP", false) == 0 || StringCompare.a(upperName, "WERFAULT", false) == 0 || StringCompare.a(upperName, "DWWIN.EXE", false) == 0 || StringCompare.a(upperName, "DUMPREP.EXE", false) == 0 || StringCompare.a(upperName, "WERFAULT.EXE", false) == 0)
                                        {
                                            running.Kill();
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    if (StringCompare.a(StringUtil.ak(running.ProcessName), StringUtil.ak(processName), false) == 0)
                                    {
                                        Logger.h(@"Process Still Open: Killing Process");
                                        try
                                        {
                                            running.Kill();
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        this.sk(1000);
                                        this.dp();
                                    }
                                }

                                this.sk(600);
                                foreach (Process running in Process.GetProcesses())
                                {
                                    try
                                    {
                                        string upperName = StringUtil.ak(running.ProcessName);
                                        if (StringCompare.a(upperName, "VPAUTO", false) == 0 || StringCompare.a(upperName, "DWWIN", false) == 0 || StringCompare.a(upperName, "DUMPREP", false) == 0 || StringCompare.a(upperName, "WERFAULT", false) == 0 || StringCompare.a(upperName, "DWWIN.EXE", false) == 0 || StringCompare.a(upperName, "DUMPREP.EXE", false) == 0 || StringCompare.a(upperName, "WERFAULT.EXE", false) == 0)
                                        {
                                            running.Kill();
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    if (StringCompare.a(StringUtil.ak(running.ProcessName), StringUtil.ak(processName), false) == 0)
                                    {
                                        Logger.h(@"Process Still Open: Killing Process");
                                        try
                                        {
                                            running.Kill();
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        this.sk(1000);
                                        this.dp();
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            // Only this assignment sets resumeAfterError; a failure inside this
                            // try leaves it false and leads to the short cleanup.
                            resumeAfterError = true;
                        }
                    }
                    else
                    {
                        if (global::au.bhv.bhw & global::au.bhv.g)
                        {
                            this.ReleaseHeldInputs();
                        }

                        if (StringCompare.a(global::au.bhv.o, "", false) != 0)
                        {
                            // Each character of bhv.o becomes one byte through StringUtil.s, so
                            // "AB" yields a 2-byte array. The byte cast truncates values above 255
                            // in the default unchecked context. The array goes to VideoDecoder.f
                            // with bhv.r, and the error-report names are then killed.
                            int keyCount = StringUtil.ai(global::au.bhv.o);
                            byte[] keys = new byte[keyCount];
                            for (int position = 1; position <= keyCount; position++)
                            {
                                keys[position - 1] = (byte)StringUtil.s(StringUtil.ap(global::au.bhv.o, position, 1));
                            }

                            Logger.h(@"Sending " + global::au.bhv.o + @" to emulator");
                            VideoDecoder.f(keys, global::au.bhv.r);
                            this.sk(1500);
                            foreach (Process running in Process.GetProcesses())
                            {
                                try
                                {
                                    string upperName = StringUtil.ak(running.ProcessName);
                                    if (StringCompare.a(upperName, "VPAUTO", false) == 0 || StringCompare.a(upperName, "DWWIN", false) == 0 || StringCompare.a(upperName, "DUMPREP", false) == 0 || StringCompare.a(upperName, "WERFAULT", false) == 0 || StringCompare.a(upperName, "DWWIN.EXE", false) == 0 || StringCompare.a(upperName, "DUMPREP.EXE", false) == 0 || StringCompare.a(upperName, "WERFAULT.EXE", false) == 0)
                                    {
                                        running.Kill();
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            Logger.h(@"Closing Process");
                            this.KillProcessesByName(processName, false);
                            this.KillProcessesByName("DUMPREP", true);
                            this.KillProcessesByName("DWWIN", true);
                            this.KillProcessesByName("VPAUTO", true);
                            this.sk(150);
                            this.KillProcessesByName("DUMPREP", true);
                            this.KillProcessesByName("DWWIN", true);
                            if (StringCompare.a(global::au.bhv.j, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.j)) >= 0)
                            {
                                Logger.h(@"Closing Advanced Config Process 1");
                                this.KillProcessesByName(global::au.bhv.j, false);
                            }

                            if (StringCompare.a(global::au.bhv.k, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.k)) >= 0)
                            {
                                Logger.h(@"Closing Advanced Config Process 2");
                                this.KillProcessesByName(global::au.bhv.k, false);
                            }

                            if (StringCompare.a(global::au.bhv.l, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.l)) >= 0)
                            {
                                Logger.h(@"Closing Advanced Config Process 3");
                                this.KillProcessesByName(global::au.bhv.l, false);
                            }

                            if (StringCompare.a(global::au.bhv.m, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.m)) >= 0)
                            {
                                Logger.h(@"Closing Advanced Config Process 4");
                                this.KillProcessesByName(global::au.bhv.m, false);
                            }

                            if (StringCompare.a(global::au.bhv.n, "", false) != 0 && StringUtil.bj(Process.GetProcessesByName(global::au.bhv.n)) >= 0)
                            {
                                Logger.h(@"Closing Advanced Config Process 5");
                                this.KillProcessesByName(global::au.bhv.n, false);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Short cleanup before returning false: Unmount, release of the hook when the hook
                // condition holds for bhw slots, release of any key codes flagged in i.g, i.h and
                // i.i, PendingInput.x = 2, and priority restore. Unlike the normal path, stats,
                // audio, plugins and window restore are skipped.
                if (!resumeAfterError)
                {
                    this.Unmount();
                    if ((StringUtil.bj(global::au.bhv.s) >= 0 || StringUtil.bj(global::au.bhv.t) >= 0) & global::au.bhv.bhw)
                    {
                        AppState.qz.b();
                    }

                    // Each flag is cleared after its key code goes through KeyboardEmitter.b.cif,
                    // so the same block on the normal path below does nothing for codes already
                    // handled.
                    if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.g)
                    {
                        KeyboardEmitter.b.cif(Convert.ToInt16(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.d));
                        EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.g = false;
                    }

                    if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.h)
                    {
                        KeyboardEmitter.b.cif(Convert.ToInt16(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.e));
                        EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.h = false;
                    }

                    if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.i)
                    {
                        KeyboardEmitter.b.cif(Convert.ToInt16(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.f));
                        EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.i = false;
                    }

                    if (ProcessLauncher.cgb(AppState.ConfigStore.a("EMULATOR_" + EmulatorConfig.CurrentIndex.ToString(), "HideGameExtenderViewer", "False")))
                    {
                        PendingInput.x = 2;
                    }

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

                    return false;
                }
            }
        }

        // For slots 1002 to 1006, postCommand runs here, because the batch file left it out,
        // followed by sk(2500). This happens after monitoring, even when the loop ended because
        // the started processes were gone.
        if (EmulatorConfig.CurrentIndex == 1002 || EmulatorConfig.CurrentIndex == 1003 || EmulatorConfig.CurrentIndex == 1004 || EmulatorConfig.CurrentIndex == 1005 || EmulatorConfig.CurrentIndex == 1006)
        {
            if (StringCompare.a(postCommand, "", false) != 0)
            {
                try
                {
                    StringUtil.bi(postCommand, 0, false, -1);
                    this.sk(2500);
                }
                catch (Exception)
                {
                }
            }

            // With the same login test as before launch, a shutdown command for the client is
            // issued, built from the registry SteamPath value.
            if (ProcessLauncher.cgb(AppState.ConfigStore.a("Internal", "LoginToSteam", "false")) && StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "SteamUser", "").ToString(), "", false) != 0 & StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "pass", "").ToString(), "", false) != 0)
            {
                try
                {
                    StringUtil.bi("\"" + AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\Valve\Steam", "SteamPath", "").ToString() + "\\steam.exe\" -shutdown", 0, false, -1);
                }
                catch (Exception)
                {
                }
            }

            // Slot 1002's settings are reset to the same values as before launch, which drops cf
            // changes made for this run; the two lists must be kept in step.
            EmulatorConfig.Emulators[1002].af = true;
            EmulatorConfig.Emulators[1002].co = AppState.AppPath + @"\MEDIA\STEAM\BOX";
            EmulatorConfig.Emulators[1002].cp = AppState.AppPath + @"\MEDIA\STEAM\BOX";
            EmulatorConfig.Emulators[1002].aw = AppState.AppPath + @"\MEDIA\STEAM\SNAP";
            EmulatorConfig.Emulators[1002].ax = AppState.AppPath + @"\MEDIA\STEAM\Video";
            EmulatorConfig.Emulators[1002].an = "steam";
            EmulatorConfig.Emulators[1002].ai = Resources.AppSettings.x;
            EmulatorConfig.Emulators[1002].aj = Resources.AppSettings.w;
            EmulatorConfig.Emulators[1002].cz = "steam";
            EmulatorConfig.Emulators[1002].ay = AppState.AppPath + @"\themes\Default - Default\MEDIA\LOGOS\steam.png";
            EmulatorConfig.Emulators[1002].bm = 35000;
            EmulatorConfig.Emulators[1002].bv = true;
            EmulatorConfig.Emulators[1002].bu = AppState.ConfigStore.a("steam", "launchbefore", "");
            EmulatorConfig.Emulators[1002].ci = AppState.ConfigStore.a("steam", "launchafter", "");
            EmulatorConfig.Emulators[1002].de = true;
            EmulatorConfig.Emulators[1002].ap = "*.mop";
            EmulatorConfig.Emulators[1002].bk = StringUtil.ar(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\Valve\Steam", "SteamPath", "").ToString(), "/", Logger.bqg);
            EmulatorConfig.Emulators[1002].cf = "steam.exe -applaunch [ROM]";
            EmulatorConfig.Emulators[1002].cf = "steam.exe -applaunch [ROM]";

            // With login configured, cf is rebuilt with the stored user and the transformed pass
            // value, so the next 1002 launch starts from the login form.
            if (ProcessLauncher.cgb(AppState.ConfigStore.a("Internal", "LoginToSteam", "false")) && StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "SteamUser", "").ToString(), "", false) != 0 & StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "pass", "").ToString(), "", false) != 0)
            {
                string savedPassword = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "pass", "").ToString();
                savedPassword = StringUtil.av(savedPassword, "")[0];
                savedPassword = stringtools.b(savedPassword, "<cipher-key>");
                EmulatorConfig.Emulators[1002].cf = "steam.exe  -login \"" + AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "SteamUser", "").ToString() + "\" \"" + savedPassword + "\" -silent -applaunch [ROM]";
            }
        }

        // PendingInput.x = 2 is paired with the value 1 set before the loop.
        if (ProcessLauncher.cgb(AppState.ConfigStore.a("EMULATOR_" + EmulatorConfig.CurrentIndex.ToString(), "HideGameExtenderViewer", "False")))
        {
            PendingInput.x = 2;
        }

        if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.g)
        {
            KeyboardEmitter.b.cif(Convert.ToInt16(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.d));
            EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.g = false;
        }

        if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.h)
        {
            KeyboardEmitter.b.cif(Convert.ToInt16(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.e));
            EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.h = false;
        }

        if (EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.i)
        {
            KeyboardEmitter.b.cif(Convert.ToInt16(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.f));
            EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].i.i = false;
        }

        // A BackgroundSlots.e run skips Unmount, stats and every restore step other than priority,
        // and returns true.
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

            result = true;
        }
        else
        {
            // Stats are written through qn only for a normal run or an attract run the player took
            // over, and only with RuntimeFlags.c 0. The key ladder must match the one used for
            // play counts before launch.
            this.Unmount();
            Logger.h(@"Writing Stats");

            if ((!attractMode || playerTookOver) & RuntimeFlags.c == 0)
            {
                if (StringCompare.a(GameList.i[AppState.ol].r, "", false) != 0)
                {
                    if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".7z"))
                    {
                        this.qn(launchTime, GameList.i[AppState.ol].r + ".7z", "", EmulatorConfig.CurrentIndex, false, false);
                    }

                    else if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".rar"))
                    {
                        this.qn(launchTime, GameList.i[AppState.ol].r + ".rar", "", EmulatorConfig.CurrentIndex, false, false);
                    }

                    else if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".gz"))
                    {
                        this.qn(launchTime, GameList.i[AppState.ol].r + ".gz", "", EmulatorConfig.CurrentIndex, false, false);
                    }

                    else if (Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r))
                    {
                        this.qn(launchTime, GameList.i[AppState.ol].r, "", EmulatorConfig.CurrentIndex, false, false);
                    }

                    else if (EmulatorConfig.CurrentIndex == 1002 | EmulatorConfig.CurrentIndex == 1003 | EmulatorConfig.CurrentIndex == 1004 | EmulatorConfig.CurrentIndex == 1005 | EmulatorConfig.CurrentIndex == 1006 | EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].k | EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].l)
                    {
                        this.qn(launchTime, GameList.i[AppState.ol].r, "", EmulatorConfig.CurrentIndex, false, false);
                    }

                    else
                    {
                        bool zipExists = Logger.cgn(this.cz(GameList.i[AppState.ol].r, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].r + ".zip");
                        if (!zipExists)
                        {
                            checkPath = this.cz(GameList.i[AppState.ol].p, EmulatorConfig.CurrentIndex) + @"\" + GameList.i[AppState.ol].p;
                        }

                        if (!zipExists && FileHelper.az(ref checkPath))
                        {
                            this.qn(launchTime, GameList.i[AppState.ol].p, "", EmulatorConfig.CurrentIndex, false, false);
                        }

                        else
                        {
                            this.qn(launchTime, GameList.i[AppState.ol].r + ".zip", "", EmulatorConfig.CurrentIndex, false, false);
                        }
                    }
                }

                else
                {
                    this.qn(launchTime, GameList.i[AppState.ol].p, "", EmulatorConfig.CurrentIndex, false, false);
                }
            }

            // The hook is released whenever bj(s) or bj(t) is at least zero; unlike the setup,
            // this test does not require bhw, so qz must already exist whenever these names are
            // set.
            if (StringUtil.bj(global::au.bhv.s) >= 0 || StringUtil.bj(global::au.bhv.t) >= 0)
            {
                this.sk(50);
                AppState.qz.b();
                this.SendKeyReleases();
            }

            // With RuntimeFlags.e set, only priority is restored and the method returns false,
            // skipping plugins, audio and window restore.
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

                result = false;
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

                // The plugin request takes aj and ao from the slot, the title from GameList.q, d
                // from the entry, and four further values from the entry's i, h, g and f fields.
                // AudioPlayer.a receives it with the RuntimeFlags.c flag.
                AudioPlayer.LaunchRequest h = default(AudioPlayer.LaunchRequest);
                h.b = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj;
                h.c = GameList.q.e;
                h.d = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ao;
                h.e = GameList.i[AppState.ol].d;
                h.f.a = GameList.i[AppState.ol].i;
                h.f.c = GameList.i[AppState.ol].h;
                h.f.d = GameList.i[AppState.ol].g;
                h.f.b = GameList.i[AppState.ol].f;
                Logger.h(@"Plugin: Game Exit");
                AudioPlayer.a(h, "", RuntimeFlags.c != 0);
                Logger.h(@"Plugin: Process Commands");
                this.ProcessPlugInCommands();
                Logger.h(@"Refreshing Keyboard");
                // A failure in Animator.b() is ignored. cfw(false) follows only when InputState.ci
                // is set, which is the same flag that skipped Animator.a(true) before launch.
                try
                {
                    Animator.b();
                }
                catch (Exception)
                {
                }

                if (InputState.ci)
                {
                    Animator.cfw(false);
                }

                this.sk(100);
                this.dp();
                Logger.h(@"Initialising Audio");
                // qb gets false when the slot stopped audio and true otherwise. The saved context
                // media is reloaded only when both ContextSelection.e and f are set.
                if (stopAudio)
                {
                    this.qb(false);
                }

                if (!stopAudio)
                {
                    this.qb(true);
                }

                if (stopAudio)
                {
                    if (StringCompare.a(ContextSelection.e, "", false) != 0 && StringCompare.a(ContextSelection.f, "", false) != 0)
                    {
                        Logger.h(@"Reloading Radio Station");
                        this.LoadMedia(ContextSelection.f, true, true);
                    }

                    // oe returns to 1 only when bpe is still set and this was not an attract run,
                    // so the media keys used during play decide whether sound resumes.
                    if (SoundPlayer.bpe && !attractMode)
                    {
                        AppState.oe = 1;
                    }
                }

                // bw or bv slots call LaunchHideOs(true, "") again when not windowed. Other slots
                // may call fs and then wait per slot: sk(5000) for 1002, sk(3500) for 1003, 1004
                // and 1005, and sk(4500) for 1006.
                if (EmulatorConfig.Emulators[emulatorId].bw || EmulatorConfig.Emulators[emulatorId].bv)
                {
                    if (!AppState.Windowed)
                    {
                        this.LaunchHideOs(true, "");
                    }
                }
                else
                {
                    if (ProcessLauncher.cgb(AppState.ConfigStore.a("EMULATOR_" + EmulatorConfig.CurrentIndex.ToString(), "HideGameExtenderViewer", "False")))
                    {
                        this.fs();
                    }

                    if (EmulatorConfig.CurrentIndex == 1002)
                    {
                        if (AppState.bu > 0 & !attractMode)
                        {
                            this.sk(5000);
                        }
                        else
                        {
                            this.sk(5000);
                        }
                    }

                    if (EmulatorConfig.CurrentIndex == 1003)
                    {
                        this.sk(3500);
                    }

                    if (EmulatorConfig.CurrentIndex == 1006)
                    {
                        this.sk(4500);
                    }

                    if (EmulatorConfig.CurrentIndex == 1004)
                    {
                        this.sk(3500);
                    }

                    if (EmulatorConfig.CurrentIndex == 1005)
                    {
                        this.sk(3500);
                    }
                }

                // Attract result: userInterrupted, set by input or by the process-end check, gives
                // false. Otherwise attractExit, set by the timer, ee or EmulatorConfig.s, gives
                // true, and any other ending gives false.
                if (attractMode)
                {
                    this.f.Enabled = true;
                    if (userInterrupted)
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

                        result = false;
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

                        if (attractExit)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
                else
                {
                    // Unless ProcessLauncher.bpn is set, the window state is restored from the
                    // field amf and the form is made visible again after the minimize.
                    if (!ProcessLauncher.bpn)
                    {
                        this.sk(100);
                        Logger.h(@"Restoring Window");
                        this.WindowState = amf;
                        this.Visible = true;
                    }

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

                    // BackgroundSource is set to notselectedCur for the sj call and then to emu,
                    // and the cursor position is stored in InputState.bk and bl both before and
                    // after the page refresh.
                    Logger.h(@"Reinitializing Graphics System");
                    this.jh(true, false);
                    AppState.BackgroundSource = BackupEnums.BakSelected.notselectedCur;
                    this.sj();
                    AppState.BackgroundSource = BackupEnums.BakSelected.emu;
                    AppState.jh = BackupEnums.BakSelected.notselected;
                    InputState.bk = this.GetCursorX();
                    InputState.bl = this.GetCursorY();

                    // These turn back on the Enabled flags switched off during setup and launch: e
                    // only when DisplayCount.b is positive, then d, b and f.
                    if (DisplayCount.b > 0)
                    {
                        this.e.Enabled = true;
                    }

                    this.d.Enabled = true;
                    AppState.eg = true;
                    this.b.Enabled = true;
                    CursorIdleState.e = 58;
                    // t = 0.05 makes the next call count down without the first-call notice. If
                    // nothing else changes t, 9 decrements give -0.49 and the 10th gives -0.55, so
                    // the next 10 ordinary calls return false and the 11th launches.
                    RuntimeFlags2.t = 0.05;
                    AppState.mj = -20;
                    GameList.i[AppState.ol].aa = "";
                    this.f.Enabled = true;
                    AppState.SearchText = "";
                    // The info page is rebuilt from GameList.q only when neither RuntimeFlags2.d
                    // nor e is set, awd or ForceLaunch applies, the slot's cy is off and
                    // RuntimeFlags.c is 0.
                    if (!RuntimeFlags2.d && !RuntimeFlags2.e)
                    {
                        if (awd || AppState.ForceLaunch)
                        {
                            if (!EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cy && RuntimeFlags.c == 0)
                            {
                                Logger.h(@"Reloading Game Info Page");
                                string pageText = "";
                                this.gn(GameList.q.p, GameList.q.e, false, false, false, ref pageText, false, false);
                            }
                        }
                    }

                    this.af(false, false, false, false);
                    AppState.ks = false;
                    this.f.Enabled = true;
                    this.HideCursorIfIdle();
                    InputState.bk = this.GetCursorX();
                    InputState.bl = this.GetCursorY();
                    Logger.h(@"Returning to RalveRix");
                    // The listed AppState values are set only when MediaPaths.ar exceeds 1, the
                    // slot's cx is set, awd is off or cy is set, and the last used MediaPaths.aq
                    // entry has a b other than -1.
                    if (MediaPaths.ar > 1 & EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cx & (!awd || EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cy) && MediaPaths.aq[MediaPaths.ar - 1].b != -1 && MediaPaths.ar - 1 > 0)
                    {
                        MediaPaths.ap = true;
                        AppState.na = 16;
                        AppState.tg = false;
                        AppState.th = true;
                        AppState.te = false;
                        AppState.qv = 0;
                    }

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

        // Reached by every path that did not return earlier. Among these, true comes only from the
        // BackgroundSlots.e case or an attract run ended by attractExit without userInterrupted.
        return result;
    }
}
