/*
 * Runs an external game or application from the front end, taking the front end down before the
 * launch and bringing it back afterwards. LaunchGame returns early while a fade level steps down,
 * and launches only on a call made once that level is below -1. It then writes a batch file from
 * the entry's path, command and configured before/after lines, starts it through cmd.exe, and
 * polls input, timers and a process count until the game ends or an exit input arrives. After that
 * it closes leftover game processes and restores the window, timers and display. The other methods
 * build configured shell commands, open a media stream from a URL or playlist, and close processes
 * by name, all sharing state through AppState, GameList.i at index AppState.ol, InputState and
 * ContextSelection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public partial class MainForm : Form {
    /// <summary>
    /// Launches the entry at GameList.i[AppState.ol]. With isApplication set, it first loads slot 1
    /// from the ExternalApplications settings for appId. It blocks in a polling loop until the
    /// launched program ends, a time or idle limit runs out, or an exit input arrives, and then
    /// restores the front end. A call that only steps the fade returns without launching.
    /// </summary>
    private void LaunchGame(bool isApplication = false, int appId = 0) {
        // Gamepad mouse emulation level. -1 means off and stays off; any stored value of 0 or more
        // is shifted up by 3, so a stored 0 becomes 3 and a stored 2 becomes 5.
        int mouseEmulation = default;
        string alsoLaunch = "";
        string batchCommand;
        string drive;
        StreamWriter writer;
        string commandLine;
        int processId;
        string processName;
        int processCount;
        DateTime lastActivity;
        int desktopStart, pollCounter;
        bool controllerExit;
        int currentCount, id;
        string message;
        // Set only when the monitoring loop ends because the process count changed. It decides
        // whether leftover game processes are closed after the loop.
        bool processExited = false;
        // Settings are read only on the call that actually launches, which is when the fade has
        // run below -1. Calls that only step the fade skip this block.
        if (RuntimeFlags2.FadeLevel < -1d) {
            if (AppState.DisableMouseEmulation) {
                mouseEmulation = -1;
            } else {
                mouseEmulation = AppState.ConfigStore.GetValue("ExternalApplications", "EmulateMouse_" + GameList.i[AppState.ol].u.ToString(), -1);
                if (mouseEmulation >= 0) {
                    mouseEmulation += 3;
                }
            }

            // Read for the entry at AppState.ol before any application override below, so this
            // extra program comes from the previously selected entry.
            alsoLaunch = AppState.ConfigStore.GetValue("ExternalApplications", "alsolaunch_" + GameList.i[AppState.ol].u.ToString(), "");
            // Fills slot 1 of the list from the per-application keys, each formed from the id text
            // with its spaces removed. Only id 2001 moves the selection to slot 1. For other ids,
            // slot 1 is filled but the rest of the method still reads the entry at AppState.ol.
            if (isApplication) {
                if (appId == 2001) {
                    AppState.ol = 1;
                }

                id = appId;
                GameList.i[1].d = ConfigReader.GetValue("ExternalApplications", "Snap_" + StringUtil.Replace(ObjectConverter.ToText(id), " ", ""), "");
                GameList.i[1].e = ConfigReader.GetValue("ExternalApplications", "Name_" + StringUtil.Replace(ObjectConverter.ToText(id), " ", ""), "");
                GameList.i[1].Info = ConfigReader.GetValue("ExternalApplications", "cmd_" + StringUtil.Replace(ObjectConverter.ToText(id), " ", ""), "");
                // The path is lowercased before "[apppath]" is replaced, so the token matches
                // whatever case it has in the settings. The inserted AppPath keeps its own case.
                GameList.i[1].Path = StringUtil.Replace(
                    StringUtil.LCase(ConfigReader.GetValue("ExternalApplications", "Path_" + StringUtil.Replace(ObjectConverter.ToText(id), " ", ""), "")),
                    "[apppath]", AppState.AppPath);
                GameList.i[1].s = ConfigReader.GetValue("ExternalApplications", "ShowDesktop_" + StringUtil.Replace(ObjectConverter.ToText(id), " ", ""), "");
                GameList.i[1].p = "-|-App-|-";
                GameList.i[1].MapKeys = ConfigReader.GetValue("ExternalApplications", "MapKeys_" + StringUtil.Replace(ObjectConverter.ToText(id), " ", ""), "");
                GameList.i[1].u = id;
                if (AppState.DisableMouseEmulation) {
                    mouseEmulation = -1;
                } else {
                    // Mouse emulation is read again for the application id, which replaces the
                    // value taken from the previously selected entry.
                    mouseEmulation = AppState.ConfigStore.GetValue("ExternalApplications", "EmulateMouse_" + GameList.i[1].u.ToString(), -1);
                    if (mouseEmulation >= 0) {
                        mouseEmulation += 3;
                    }
                }
            }

            // The animator starts only when emulation is on and the cursor is currently hidden.
            // Animator.Stop after the game is matched to the same emulation check.
            if (mouseEmulation >= 0 && !InputState.CursorVisible) {
                Animator.Start(false);
            }
        }

        // Status and timers are reset on every call, including calls that return early while the
        // fade runs.
        AppState.CurrentGameInfo.Status = Resources.AppSettings.LaunchingText;
        AppState.CurrentGameInfo.MediaTitle = "";
        AppState.CurrentGameInfo.GameName = GameList.i[AppState.ol].e;
        AppState.ResumeMusic = 0;
        timer1.Enabled = false;
        timer2.Enabled = false;
        AppState.IdleCounter = 0;
        if (!RuntimeFlags.Headless) {
            // A fade level of exactly 1 marks the first call. It plays the launch sound, sends
            // notification 14 and drops the level to 0.89. The level then falls by 0.06 per call
            // until it passes -1. For example, 0.89 becomes 0.83 on this same call, and -0.97
            // becomes -1.03 on a later call, which still returns; the call after that launches.
            if (RuntimeFlags2.FadeLevel == 1d) {
                SoundPlayer.Play(ref SoundPlayer.LaunchSound);
                AppHost.NotifierCore.Notify(14, true);
                RuntimeFlags2.FadeLevel = 0.89;
            }

            if (RuntimeFlags2.FadeLevel > -1d) {
                RuntimeFlags2.FadeLevel -= 0.06;
                return;
            }

            // Help is shown if launch help is enabled or the entry has a HelpText_ setting. The
            // exit-key hint and the help text are joined by a blank line. If neither part is
            // present, nothing is shown, even when launch help is enabled.
            if (InputState.ShowLaunchHelp | StringCompare.Compare(AppState.ConfigStore.GetValue("ExternalApplications", "HelpText_" + GameList.i[AppState.ol].u.ToString(), ""), "", false) != 0
               ) {
                message = "";
                if (InputState.ShowExitHint) {
                    message += Resources.AppSettings.ExitKeyHint;
                }

                if (StringCompare.Compare(AppState.ConfigStore.GetValue("ExternalApplications", "HelpText_" + GameList.i[AppState.ol].u.ToString(), ""), "", false) != 0) {
                    if (StringCompare.Compare(message, "", false) != 0) {
                        message = message + StringUtil.NewLine + StringUtil.NewLine;
                    }

                    message += AppState.ConfigStore.GetValue("ExternalApplications", "HelpText_" + GameList.i[AppState.ol].u.ToString(), "");
                }

                if (StringCompare.Compare(message, "", false) != 0) {
                    ShowMessage(message, 10);
                }
            }

            // Any error from the view refresh is ignored so the launch can go on.
            try {
                RefreshView((false), true, false, false);
            } catch (Exception ex) {
            }

            // Entry id 99 is the setup wizard. It gets its own preparation here, its own batch
            // line and window style, and a reload path at the end.
            if (GameList.i[AppState.ol].u == 99) {
                PrepareSetupWizard();
            }

            // The music position is stored in thousandths of the channel position. For example,
            // 125000 becomes 125. It stays 0 when the channel is neither playing nor paused.
            AppState.MusicPosition = 0L;
            if (DialogHelper.GetState(SoundPlayer.MusicChannel) == DialogHelper.MediaHandleState.Playing | DialogHelper.GetState(SoundPlayer.MusicChannel) == DialogHelper.MediaHandleState.Paused) {
                AppState.MusicPosition = Convert.ToInt64(DialogHelper.GetPosition(SoundPlayer.MusicChannel, 0) / 1000d);
            }

            AppState.GameRunning = true;
            AppState.ResumeMusic = 0;
            ProcessEvents();
            AppState.MenuShown = false;
            ReleaseResources(true, false);
        }

        // The batch file is recreated on each launch, overwriting the previous one. Its lines are
        // a blank line, an optional code page switch, the drive letter, a CD into the entry path,
        // the Launchbefore_ line, the command, and the Launchafter_ line.
        writer = new StreamWriter((Stream)File.Create(AppState.AppPath + "\\DATA\\runitgame.bat"), batchEncoding);
        writer.WriteLine("");
        if (ProcessLauncher.UseUtf8) {
            // Code page 65001 is UTF-8, so the command lines can be read as UTF-8 when
            // ProcessLauncher.UseUtf8 is set.
            writer.WriteLine("chcp 65001");
        }

        // The first two characters of the path select the drive. For example, "d:\games\x" writes
        // "d:". This is needed because CD alone does not switch the drive in cmd.
        writer.WriteLine(StringUtil.Left(GameList.i[AppState.ol].Path, 2));
        drive = StringUtil.Left(GameList.i[AppState.ol].Path, 2);
        writer.WriteLine("CD \"" + GameList.i[AppState.ol].Path + "\"");
        writer.WriteLine(AppState.ConfigStore.GetValue("ExternalApplications", "Launchbefore_" + GameList.i[AppState.ol].u.ToString(), ""));
        if (GameList.i[AppState.ol].u == 99) {
            if (!AppState.WindowedMode) {
                writer.WriteLine("setupwizard.exe -arcademode");
            } else {
                writer.WriteLine("setupwizard.exe");
            }
        } else {
            writer.WriteLine(GameList.i[AppState.ol].Info);
        }

        writer.WriteLine(AppState.ConfigStore.GetValue("ExternalApplications", "Launchafter_" + GameList.i[AppState.ol].u.ToString(), ""));
        writer.Flush();
        writer.Close();
        // This string is only written to the log. The batch file is what actually runs.
        commandLine = "cmd.exe /c " + drive + " " + GameList.i[AppState.ol].Info;
        batchCommand = "\"" + AppState.AppPath + "\\DATA\\runitgame.bat\"";
        Logger.Write("Running: " + commandLine);
        if (mouseEmulation >= 0) {
            Logger.Write("Gamepad mouse emulation on");
        }

        timer1.Enabled = false;
        timer2.Enabled = false;
        AppState.IdleCounter = 0;
        ProcessEvents();
        Thread.Sleep(50);
        Thread.Sleep(50);
        ProcessEvents();
        Wait(50);
        ProcessEvents();
        // Overlay flags and all timers are switched off, and the display is shut down, before the
        // program starts. This stops the front end from drawing or reacting while the game has the
        // screen.
        AppOptions.OverlayShown = false;
        AppOptions.OverlayRequested = false;
        LaunchHideOs(true, "");
        ShutdownDisplay(false);
        timer5.Enabled = false;
        AppState.TimersEnabled = false;
        timer3.Enabled = false;
        if (GameList.i[AppState.ol].u == 99) {
            // The wizard entry saves the settings before it is started.
            AppState.ConfigStore.Save();
        }

        // The extra program from alsolaunch_ is started before the main one. Any failure to start
        // it is ignored.
        if (StringCompare.Compare(alsoLaunch, "", false) != 0) {
            Logger.Write("Also Launching: \"" + alsoLaunch + "\"");
            try {
                ProcessLauncher.Run(alsoLaunch, (short)1, false);
            } catch (Exception ex) {
            }
        }

        // In headless mode the front end is neither suspended here nor resumed afterwards.
        if (!RuntimeFlags.Headless) {
            SuspendFrontend();
        }

        // The wizard outside windowed mode is started with window style 1. Every other case uses
        // style 0.
        if (GameList.i[AppState.ol].u == 99) {
            if (!AppState.WindowedMode) {
                processId = ProcessLauncher.Run("cmd.exe /c " + batchCommand, (short)1, false);
            } else {
                processId = ProcessLauncher.Run("cmd.exe /c " + batchCommand, (short)0, false);
            }
        } else {
            processId = ProcessLauncher.Run("cmd.exe /c " + batchCommand, (short)0, false);
        }

        // This takes the name of the cmd.exe process that runs the batch file, not the game's own
        // name. The loop below watches how many processes have this name.
        processName = Process.GetProcessById(processId).ProcessName;
        AppState.LaunchTime = StringUtil.Now();
        lastActivity = StringUtil.Now();
        // When a sendkeys_ string is set, the method waits WaitBeforeKeys_ (default 1000), then
        // types the string into the focused window. Errors are ignored.
        if (StringCompare.Compare(ConfigReader.GetValue("ExternalApplications", "sendkeys_" + StringUtil.Replace(ObjectConverter.ToText(GameList.i[AppState.ol].u), " ", ""),
                   ""), "", false) != 0) {
            ProcessEvents();
            try {
                Wait(ConfigReader.GetValue("ExternalApplications", "WaitBeforeKeys_" + ObjectConverter.ToText(GameList.i[AppState.ol].u), 1000));
                ProcessEvents();
                SendKeys.SendWait(ConfigReader.GetValue("ExternalApplications",
                    "sendkeys_" + StringUtil.Replace(ObjectConverter.ToText(GameList.i[AppState.ol].u), " ", ""), ""));
                ProcessEvents();
                Wait(100);
                ProcessEvents();
            } catch (Exception ex) {
            }
        }

        Wait(1000);
        ProcessLauncher.IsTrue(GameList.i[AppState.ol].s);
        // The wizard is always treated as a ShowDesktop entry, so the emulator-stop timer below is
        // armed for it.
        if (GameList.i[AppState.ol].u == 99) {
            GameList.i[AppState.ol].s = "True";
        }

        ProcessLauncher.IsTrue(GameList.i[AppState.ol].s);
        // A nonzero start tick arms a single StopEmulator call about 7500 ticks after launch. Only
        // ShowDesktop entries arm it.
        desktopStart = 0;
        if (ProcessLauncher.IsTrue(GameList.i[AppState.ol].s)) {
            desktopStart = ReadTickCount();
        }

        // UBound returns the process count minus one. For example, 3 matching processes give 2,
        // and none gives -1. Any later change in this number ends the loop.
        processCount = StringUtil.UBound(Process.GetProcessesByName(processName));
        ResetInputState();
        pollCounter = 0;
        controllerExit = false;
        while (true) {
            if (desktopStart != 0 && ReadTickCount() - desktopStart > 7500) {
                desktopStart = 0;
                StopEmulator();
            }

            // A pending command is moved into LastCommand once per pass, so a BACK command from
            // elsewhere can end the game below.
            if (StringCompare.Compare(PendingInput.Command, "", false) != 0) {
                InputState.LastCommand = PendingInput.Command;
                PendingInput.Command = "";
            }

            // If the application has stopped, the method returns at once. No game processes are
            // closed and the front end is not restored.
            if (!AppState.IsRunning()) {
                AppState.ExitRequested = true;
                return;
            }

            // The counter cycles 1, 2, 0, 1, 2, 0, so the play-time and idle limits are checked on
            // every third pass.
            if (pollCounter < 2) {
                pollCounter++;
            } else {
                pollCounter = 0;
            }

            PollInput();
            if (pollCounter == 0) {
                if (AppState.MaxPlayMinutes > 0) {
                    // The session ends once the minutes since launch reach MaxPlayMinutes. A value
                    // of 0 or less turns the limit off.
                    if (StringUtil.DateDiff(8, AppState.LaunchTime, StringUtil.Now(), 1, 1) >= AppState.MaxPlayMinutes) {
                        break;
                    }
                }

                // Any key resets the idle clock. The session ends once IdleExitMinutes pass
                // without a key. A value of 0 or less turns this off.
                if (AppState.IdleExitMinutes > 0) {
                    if (IsAnyKeyPressed()) {
                        lastActivity = StringUtil.Now();
                    }

                    if (StringUtil.DateDiff(8, lastActivity, StringUtil.Now(), 1, 1) >= AppState.IdleExitMinutes) {
                        break;
                    }
                }
            }

            // Without mouse emulation or controller mode, each pass waits 8 × 45 = 360 in total.
            // Key presses are sampled between the waits so short presses still count as activity.
            // With emulation or a controller, each pass waits only 16 so movement and controller
            // polling stay responsive.
            if (mouseEmulation < 0 && !InputState.ControllerMode) {
                Wait(45);
                if (AppState.IdleExitMinutes > 0 && IsAnyKeyPressed()) {
                    lastActivity = StringUtil.Now();
                }

                Wait(45);
                if (AppState.IdleExitMinutes > 0 && IsAnyKeyPressed()) {
                    lastActivity = StringUtil.Now();
                }

                Wait(45);
                if (AppState.IdleExitMinutes > 0 && IsAnyKeyPressed()) {
                    lastActivity = StringUtil.Now();
                }

                Wait(45);
                if (AppState.IdleExitMinutes > 0 && IsAnyKeyPressed()) {
                    lastActivity = StringUtil.Now();
                }

                ProcessEvents();
                Wait(45);
                if (AppState.IdleExitMinutes > 0 && IsAnyKeyPressed()) {
                    lastActivity = StringUtil.Now();
                }

                Wait(45);
                if (AppState.IdleExitMinutes > 0 && IsAnyKeyPressed()) {
                    lastActivity = StringUtil.Now();
                }

                Wait(45);
                if (AppState.IdleExitMinutes > 0 && IsAnyKeyPressed()) {
                    lastActivity = StringUtil.Now();
                }

                Wait(45);
                if (AppState.IdleExitMinutes > 0 && IsAnyKeyPressed()) {
                    lastActivity = StringUtil.Now();
                }

                ProcessEvents();
            } else {
                Wait(16);
                if (mouseEmulation >= 0) {
                    ApplyKeyboardMovement(mouseEmulation);
                }

                if (InputState.ControllerMode) {
                    controllerExit = PollController(-1);
                }
            }

            currentCount = StringUtil.UBound(Process.GetProcessesByName(processName));
            // The loop keeps running only while the count matches the starting count and at least
            // one process remains. Any other count is taken as the program having ended.
            if (currentCount == processCount && currentCount >= 0) {
                // Entries without MapKeys, when AlwaysMapKeys is off, skip all exit-input checks,
                // so only the process count or a limit ends their session.
                if (!ProcessLauncher.IsTrue(GameList.i[AppState.ol].MapKeys)) {
                    if (!AppState.AlwaysMapKeys) {
                        continue;
                    }
                }

                // Because the whole condition also requires MapKeys, an entry that passes only
                // through AlwaysMapKeys never exits here, only through the overlay check. The
                // triggers are: a controller exit, key 166, a key binding, the joystick bits of
                // reading 50 with reading 52 (or reading 54 when AltExitCombo is set), key 27
                // while the joystick is enabled, the controller back button, or a BACK command.
                if (controllerExit || (KeyboardInput.KeyDown(166) != 0 || TryParseKeyBindings() ||
                            (InputState.JoystickEnabled && (KeyboardInput.ReadJoystick(50) & -268435456) != 0 && ((KeyboardInput.ReadJoystick(52) & -268435456) != 0 ||
                                (KeyboardInput.ReadJoystick(54) & -268435456) != 0 &&
                                InputState.AltExitCombo)) || (InputState.JoystickEnabled & KeyboardInput.KeyDown(27) != 0 || ControllerHelper.BackPressed() || StringCompare.Compare(InputState.ControllerCommand, "BACK", false) == 0 ||
                                StringCompare.Compare(InputState.LastCommand, "BACK", false) == 0)) && ProcessLauncher.IsTrue(GameList.i[AppState.ol].MapKeys)) {
                    break;
                }

                if (IsOverlayActive()) {
                    break;
                }
            } else {
                processExited = true;
                break;
            }
        }

        // When the loop ended for another reason than the process count, the game is assumed to
        // still run. Each process named after the command's executable is asked to close, then
        // killed after about 1300 of waiting.
        if (!processExited) {
            Process process;
            var processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++) {
                process = processes[i];
                // The executable name lies between the first Logger.Backslash and the first dot of
                // Info. For "games\pacman.exe -x" the backslash is at 6 and the dot at 13, so Mid
                // takes 13-1-6 = 6 characters from 7, which gives "pacman". With no backslash it
                // takes everything before the dot.
                if (StringCompare.Compare(
                        StringUtil.UCase(process.ProcessName),
                        StringUtil.UCase(StringUtil.Mid(GameList.i[AppState.ol].Info, StringUtil.InStr(GameList.i[AppState.ol].Info, Logger.Backslash) + 1,
                            StringUtil.InStr(GameList.i[AppState.ol].Info, ".") - 1 - StringUtil.InStr(GameList.i[AppState.ol].Info, Logger.Backslash))), false) == 0) {
                    process.CloseMainWindow();
                    ProcessEvents();
                    Wait(400);
                    ProcessEvents();
                    Wait(400);
                    ProcessEvents();
                    Wait(500);
                    try {
                        process.Kill();
                        Wait(500);
                        ProcessEvents();
                        Wait(400);
                    } catch (Exception ex) {
                    }

                    Wait(200);
                }
            }

            // A second pass runs after a short wait. Each step for a process that is still found —
            // close window, kill, close handle and dispose — has its own catch, so one failing
            // step does not stop the next.
            Wait(400);
            ProcessEvents();
            try {
                var remaining = Process.GetProcesses();
                for (int j = 0; j < remaining.Length; j++) {
                    process = remaining[j];
                    if (StringCompare.Compare(
                            StringUtil.UCase(process.ProcessName),
                            StringUtil.UCase(StringUtil.Mid(GameList.i[AppState.ol].Info, StringUtil.InStr(GameList.i[AppState.ol].Info, Logger.Backslash) + 1,
                                StringUtil.InStr(GameList.i[AppState.ol].Info, ".") - 1 - StringUtil.InStr(GameList.i[AppState.ol].Info, Logger.Backslash))), false) == 0) {
                        try {
                            process.CloseMainWindow();
                            ProcessEvents();
                            Wait(300);
                            ProcessEvents();
                            Wait(300);
                            ProcessEvents();
                            Wait(500);
                        } catch (Exception ex) {
                        }

                        try {
                            process.Kill();
                            Wait(400);
                            ProcessEvents();
                            Wait(400);
                        } catch (Exception ex) {
                        }

                        try {
                            process.Close();
                            Wait(400);
                            ProcessEvents();
                            Wait(400);
                        } catch (Exception ex) {
                        }

                        try {
                            process.Dispose();
                            Wait(500);
                            ProcessEvents();
                            Wait(500);
                        } catch (Exception ex) {
                        }

                        Wait(400);
                        ProcessEvents();
                        Wait(400);
                    }
                }
            } catch (Exception ex) {
            }
        }

        // Held emulated mouse buttons are released and the animator is stopped, so emulation does
        // not leave a button down after the game.
        if (mouseEmulation >= 0) {
            if (InputState.MouseButtons.LeftDown) {
                if (InputState.MouseButtons.LeftDown) {
                    KeyboardInput.MouseEvent(5, 0, 0, 0, 0);
                }
            }

            if (InputState.MouseButtons.RightDown) {
                if (InputState.MouseButtons.LeftDown) {
                    KeyboardInput.MouseEvent(17, 0, 0, 0, 0);
                }
            }

            Animator.Stop();
            if (InputState.CursorVisible) {
                Animator.Reset(false);
            }
        }

        if (!RuntimeFlags.Headless) {
            // The wizard path marks a reload as required, shuts the display down again, restores
            // the window and timers, and then reloads the whole front end instead of resuming it.
            // It returns before the normal restore below.
            if (GameList.i[AppState.ol].u == 99) {
                AppState.ReloadRequired = true;
                try {
                    ShutdownDisplay(true);
                } catch (Exception ex) {
                }

                ProcessEvents();
                WindowState = restoreWindowState;
                Visible = true;
                ProcessEvents();
                if (AppState.WindowedMode) {
                    RestoreWindowPosition();
                }

                ProcessEvents();
                InputState.CursorX = GetCursorX();
                InputState.CursorY = GetCursorY();
                // The first two timers are turned back on only when at least one display is
                // counted. The other timers and flags are restored in every case.
                if (DisplayCount.Count > 0) {
                    timer1.Enabled = true;
                    timer2.Enabled = true;
                }

                AppState.TimersEnabled = true;
                timer3.Enabled = true;
                CursorIdleState.Ticks = 58;
                RuntimeFlags2.FadeLevel = 0.05;
                AppState.ScrollDelay = -20;
                GameList.i[AppState.ol].aa = "";
                timer5.Enabled = true;
                AppState.LastInput = "";
                RefreshView((false), false, false, false);
                AppState.GameRunning = false;
                timer5.Enabled = true;
                ProcessEvents();
                ReloadFrontend(true, "", false);
                return;
            }

            Wait(100);
            ProcessEvents();
            ResumeFrontend(false);
            // A paused music channel sets ResumeMusic so that playback can pick up again.
            if (SoundPlayer.MusicPaused) {
                AppState.ResumeMusic = 1;
            }

            // A context media item is reopened only when both its title and its URL are set.
            // LoadMedia clears both when a stream fails to open.
            if (StringCompare.Compare(ContextSelection.Title, "", false) != 0 & StringCompare.Compare(ContextSelection.Url, "", false) != 0) {
                LoadMedia(ContextSelection.Url, true, true);
            }

            // ShowDesktop entries outside windowed mode hide the OS again after the game.
            if (ProcessLauncher.IsTrue(GameList.i[AppState.ol].s) && !AppState.WindowedMode) {
                LaunchHideOs(true, "");
            }

            ProcessEvents();
            Wait(100);
            ProcessEvents();
            WindowState = restoreWindowState;
            Visible = true;
            ProcessEvents();
            if (AppState.WindowedMode) {
                RestoreWindowPosition();
            }

            ProcessEvents();
            ProcessEvents();
            Thread.Sleep(100);
            Visible = true;
            ProcessEvents();
            ProcessEvents();
            Thread.Sleep(100);
            // The display is initialised from scratch after the game, before the backdrop, timers
            // and view state are restored.
            InitializeDisplay(false, false);
            // The new display has no backdrop yet: the shown screen's one is drawn again, as the other launchers do.
            RenderBackdrop();
            ProcessEvents();
            Thread.Sleep(100);
            ProcessEvents();
            Thread.Sleep(100);
            InputState.CursorX = GetCursorX();
            InputState.CursorY = GetCursorY();
            if (DisplayCount.Count > 0) {
                timer1.Enabled = true;
                timer2.Enabled = true;
            }

            AppState.TimersEnabled = true;
            timer3.Enabled = true;
            CursorIdleState.Ticks = 58;
            RuntimeFlags2.FadeLevel = 0.05;
            AppState.ScrollDelay = -20;
            GameList.i[AppState.ol].aa = "";
            timer5.Enabled = true;
            AppState.LastInput = "";
            RefreshView((false), false, false, false);
            AppState.GameRunning = false;
            timer5.Enabled = true;
            Logger.Write("Returning to RalveRix");
        }
    }

    /// <summary>
    /// Returns the ShellBeforeLaunch command with its tokens filled in. [ARESX] and [ARESY] come
    /// from the arguments. The [ORES], [GAME] and [ROM] values come from the selected list entry,
    /// or, when fromGameList is set, from GameList.Games[AppState.GameIndex]. [CONTROL] is a
    /// control type id found from the game's P1Controls field. An empty setting gives an empty
    /// string. An error part-way returns the command with only the tokens replaced so far.
    /// </summary>
    private string BuildShellCommand(string resX, string resY, bool fromGameList)
    {
        string command = ConfigReader.GetValue("ShellBeforeLaunch", "");
        command = StringUtil.Trim(command);
        if (StringCompare.Compare(command, "", false) != 0)
        {
            try
            {
                command = StringUtil.Trim(command);
                command = ProcessLauncher.ReplaceToken(command, "[ARESX]", resX);
                command = ProcessLauncher.ReplaceToken(command, "[ARESY]", resY);
                string romName;
                if (!fromGameList)
                {
                    command = ProcessLauncher.ReplaceToken(command, "[ORESX]", StringUtil.Trim(ObjectConverter.ToText(GameList.i[AppState.ol].ResX)));
                    command = ProcessLauncher.ReplaceToken(command, "[ORESY]", StringUtil.Trim(ObjectConverter.ToText(GameList.i[AppState.ol].ResY)));
                    // The random and last-game placeholder entries have no real name of their own,
                    // so [GAME] takes the name of GameList.CurrentGame instead.
                    if (StringCompare.Compare(GameList.i[AppState.ol].e, Resources.AppSettings.RandomGameText, false) == 0 |
                        StringCompare.Compare(GameList.i[AppState.ol].e, Resources.AppSettings.LastGameText, false) == 0)
                    {
                        command = ProcessLauncher.ReplaceToken(command, "[GAME]", GameList.CurrentGame.Name);
                    }
                    else
                    {
                        command = ProcessLauncher.ReplaceToken(command, "[GAME]", GameList.i[AppState.ol].e);
                    }

                    command = ProcessLauncher.ReplaceToken(command, "[ROM]", GameList.i[AppState.ol].d);
                    // The controls lookup uses the parent name for clones and the Snap name
                    // otherwise.
                    if (StringCompare.Compare(GameList.CurrentGame.CloneOf, "", false) != 0)
                    {
                        romName = GameList.CurrentGame.CloneOf;
                    }
                    else
                    {
                        romName = GameList.CurrentGame.Snap;
                    }
                }
                else
                {
                    command = ProcessLauncher.ReplaceToken(command, "[ORESX]", StringUtil.Trim(ObjectConverter.ToText(GameList.Games[AppState.GameIndex].ResX)));
                    command = ProcessLauncher.ReplaceToken(command, "[ORESY]", StringUtil.Trim(ObjectConverter.ToText(GameList.Games[AppState.GameIndex].ResY)));
                    command = ProcessLauncher.ReplaceToken(command, "[GAME]", GameList.Games[AppState.GameIndex].Name);
                    command = ProcessLauncher.ReplaceToken(command, "[ROM]", GameList.Games[AppState.GameIndex].Snap);
                    if (StringCompare.Compare(GameList.Games[AppState.GameIndex].CloneOf, "", false) != 0)
                    {
                        romName = GameList.Games[AppState.GameIndex].CloneOf;
                    }
                    else
                    {
                        romName = GameList.Games[AppState.GameIndex].Snap;
                    }
                }

                // Control type 3 is used when the game has no P1Controls value or no pattern
                // matches.
                int bestLength = default;
                string controls;
                int controlType = 3;
                controls = StringUtil.Replace(ControlProfiles.GameDatabase.GetField(romName, "P1Controls", ""), " ", "");
                if (StringCompare.Compare(controls, "", false) != 0)
                {
                    controls = StringUtil.LCase(controls);
                    int i;
                    int count = StringUtil.UBound(InputState.ControlTypes);
                    // The loop starts at index 1. Each pattern longer than 4 characters loses its
                    // first and last characters and its spaces, is lowercased, and is tested as a
                    // "*...*" match against the game's controls. The longest match wins. For
                    // example, with the pattern "(joy 8way)", the inner text "joy8way" (7
                    // characters) matches controls "joy8way,button2". It replaces an earlier match
                    // only if that match was shorter than 7.
                    for (i = 1; i <= count; i++)
                    {
                        if (StringCompare.Compare(InputState.ControlTypes[i].Pattern, "", false) != 0 && StringUtil.Len(InputState.ControlTypes[i].Pattern) > 4 && StringUtil.Like(
                                StringUtil.LCase(controls),
                                "*" + StringUtil.Replace(StringUtil.LCase(StringUtil.Mid(InputState.ControlTypes[i].Pattern, 2, StringUtil.Len(InputState.ControlTypes[i].Pattern) - 2)), " ", "") + "*"
                            ) && bestLength < StringUtil.Len(StringUtil.Replace(StringUtil.LCase(StringUtil.Mid(InputState.ControlTypes[i].Pattern, 2, StringUtil.Len(InputState.ControlTypes[i].Pattern) - 2)),
                                " ", "")))
                        {
                            bestLength = StringUtil.Len(StringUtil.Replace(StringUtil.LCase(StringUtil.Mid(InputState.ControlTypes[i].Pattern, 2, StringUtil.Len(InputState.ControlTypes[i].Pattern) - 2)), " ", ""));
                            controlType = InputState.ControlTypes[i].Id;
                        }
                    }
                }

                command = ProcessLauncher.ReplaceToken(command, "[CONTROL]", StringUtil.Trim(ObjectConverter.ToText(controlType)));
            }
            catch (Exception ex)
            {
            }
        }

        return command;
    }

    private string GetShellOnExitCommand()
    {
        // The ShellOnExit setting is returned with leading and trailing spaces removed, or empty
        // when it is unset.
        string command = StringUtil.RTrim(StringUtil.LTrim(ConfigReader.GetValue("ShellOnExit", "")));
        return command;
    }

    /// <summary>
    /// Opens and optionally plays a media stream for url, recording it in ContextSelection. It does
    /// nothing while media is disabled or while an earlier loader thread is still alive. On failure
    /// it clears ContextSelection.Title and Url.
    /// </summary>
    private void LoadMedia(string url, bool autoPlay, bool keepTitle)
    {
        if (!ProcessLauncher.MediaDisabled)
        {
            mediaError = "";
            if (mediaLoaderThread == null || !mediaLoaderThread.IsAlive)
            {
                int position = 1;
                if (StringUtil.Like(url, "") || StringUtil.Like(url, "") || StringUtil.Like(url, ""))
                {
                    // "LOADING" is shown as the title only for autoplay calls that may replace the
                    // title.
                    if (autoPlay && !keepTitle)
                    {
                        ContextSelection.Title = "LOADING";
                    }

                    ContextSelection.Retries = 0;
                    ContextSelection.Info = "";
                    ContextSelection.Url = url;
                    ContextSelection.Source = url;
                    ContextSelection.AutoPlay = autoPlay;
                    if (!keepTitle || StringCompare.Compare(ContextSelection.Title, "", false) == 0)
                    {
                        ContextSelection.Title = GameList.i[AppState.ol].p;
                    }

                    // By default the URL is resolved on a low-priority background thread and this
                    // method returns at once. The direct path below runs only when
                    // LoadRadioOnThread is off.
                    if (ProcessLauncher.IsTrue(AppState.ConfigStore.GetSetting("LoadRadioOnThread", "True")))
                    {
                        mediaLoaderThread = new Thread(ResolveStreamUrl);
                        mediaLoaderThread.IsBackground = true;
                        mediaLoaderThread.Priority = ThreadPriority.BelowNormal;
                        mediaLoaderThread.Start();
                        return;
                    }

                    // The previous stream is freed first. Then the URL is tried as a stream, then
                    // as a file, and last as a playlist to be scanned.
                    DialogHelper.FreeStream(ref AppState.MediaStream);
                    Wait(100);
                    AppState.MediaStream = DialogHelper.OpenUrl(ref url, 0, 0, null, 0);
                    if (AppState.MediaStream == 0)
                    {
                        AppState.MediaStream = DialogHelper.OpenFile(DialogHelper.MediaSource.File, ref url, 0L, 0L, DialogHelper.MediaOpenFlags.None);
                        if (AppState.MediaStream == 0)
                        {
                            string content = "";
                            try
                            {
                                content = DownloadPlaylist(url);
                            }
                            catch (Exception ex)
                            {
                                ContextSelection.Title = "";
                                ContextSelection.Url = "";
                                return;
                            }

                            if (StringCompare.Compare(content, "", false) == 0)
                            {
                                ContextSelection.Title = "";
                                ContextSelection.Url = "";
                                return;
                            }

                            // Each pass looks for a URL starting at position, trying "mms:" first,
                            // then "http:", then "ftp:". A later mms link is therefore taken
                            // before an earlier http link. When none is found, the method clears
                            // the selection and returns.
                            do
                            {
                                int start = StringUtil.InStrFrom(position, StringUtil.LCase(content), "mms:");
                                if (start <= 0)
                                {
                                    start = StringUtil.InStrFrom(position, StringUtil.LCase(content), "http:");
                                }

                                if (start <= 0)
                                {
                                    start = StringUtil.InStrFrom(position, StringUtil.LCase(content), "ftp:");
                                }

                                if (start <= 0)
                                {
                                    ContextSelection.Title = "";
                                    ContextSelection.Url = "";
                                    return;
                                }

                                int length = 1;
                                string character = "";
                                while (true)
                                {
                                    if (start + length <= StringUtil.Len(content))
                                    {
                                        if (length > 3000)
                                        {
                                            ContextSelection.Title = "";
                                            ContextSelection.Url = "";
                                            return;
                                        }

                                        character = StringUtil.Mid(content, start + length, 1);
                                        if (StringCompare.Compare(character, " ", false) != 0 && StringCompare.Compare(character, "\"", false) != 0
                                                                         && StringCompare.Compare(character, "'", false) != 0 &&
                                                                         StringCompare.Compare(character, ">", false) != 0 && StringCompare.Compare(
                                                                             character,
                                                                             StringUtil.NewLine, false) != 0 && StringCompare.Compare(character,
                                                                             StringUtil.CarriageReturn, false) != 0 && StringCompare.Compare(character,
                                                                             StringUtil.LineFeed, false) != 0)
                                        {
                                            length++;
                                            continue;
                                        }
                                    }

                                    break;
                                }

                                url = StringUtil.Mid(content, start, length);
                                // An mms link is not opened as a URL. Instead "#0" is added and it
                                // goes straight to the file-stream open below.
                                if (!StringUtil.Like(StringUtil.LCase(url), "mms*"))
                                {
                                    AppState.MediaStream = DialogHelper.OpenUrl(ref url, 0, 0, null, 0);
                                }
                                else
                                {
                                    url = url + "#0";
                                }

                                if (AppState.MediaStream == 0)
                                {
                                    AppState.MediaStream = DialogHelper.OpenFile(DialogHelper.MediaSource.File, ref url, 0L, 0L, DialogHelper.MediaOpenFlags.Stream);
                                }

                                if (AppState.MediaStream != 0)
                                {
                                    break;
                                }

                                // Searching resumes 4 characters past the last match so that the
                                // same link is not found again. The scan stops when fewer than 3
                                // characters remain.
                                position = start + 4;
                            } while (position < StringUtil.Len(content) - 2);

                            if (AppState.MediaStream == 0)
                            {
                                ContextSelection.Title = "";
                                ContextSelection.Url = "";
                                return;
                            }
                        }
                    }

                    // Playback starts only for autoplay. The media title fields are updated
                    // whether or not it plays.
                    if (autoPlay)
                    {
                        if (!keepTitle || StringCompare.Compare(ContextSelection.Title, "", false) == 0)
                        {
                            ContextSelection.Title = GameList.i[AppState.ol].p;
                        }

                        DialogHelper.Play(AppState.MediaStream, 0);
                    }

                    AppState.CurrentGameInfo.MediaTitle = ContextSelection.Title;
                    AppState.CurrentGameInfo.MediaArtist = "";
                    AppState.CurrentGameInfo.MediaAlbum = "";
                }
            }
        }
    }

    /// <summary>
    /// Finds processes whose name equals name, ignoring case. With force, the first match is killed
    /// and the method returns at once. Without force, each match is asked to close its main window,
    /// and after a 600 wait any match still present is killed. Every error is ignored.
    /// </summary>
    private void KillProcessesByName(string name, bool force)
    {
        Process process;
        bool found = default;
        try
        {
            var processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                process = processes[i];
                if (StringCompare.Compare(StringUtil.UCase(process.ProcessName), StringUtil.UCase(name), false) == 0)
                {
                    found = true;
                    try
                    {
                        if (force)
                        {
                            try
                            {
                                process.Kill();
                            }
                            catch (Exception ex)
                            {
                            }

                            return;
                        }

                        process.CloseMainWindow();
                        ProcessEvents();
                        Wait(400);
                        ProcessEvents();
                        Wait(100);
                        ProcessEvents();
                        Wait(400);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            // If nothing matched, the method returns without the extra wait or the second pass.
            if (!found)
            {
                return;
            }

            Wait(600);
            found = false;
            ProcessEvents();
            try
            {
                Process[] remaining = Process.GetProcesses();
                for (int j = 0; j < remaining.Length; j++)
                {
                    process = remaining[j];
                    if (StringCompare.Compare(StringUtil.UCase(process.ProcessName), StringUtil.UCase(name), false) == 0)
                    {
                        try
                        {
                            process.Kill();
                            Wait(400);
                            ProcessEvents();
                            Wait(400);
                        }
                        catch (Exception ex)
                        {
                        }

                        try
                        {
                            process.Kill();
                            Wait(300);
                            ProcessEvents();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        catch (Exception ex)
        {
        }
    }
}
