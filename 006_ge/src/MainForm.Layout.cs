/*
 * Drawing and layout routines of the main form that read and write shared static state (AppState,
 * GameList, RuntimeFlags2, BackupEnums, ScrollState) rather than taking much input through
 * parameters. ResolveTitleText picks a game entry and screen-specific strings, passes them to rz
 * at positions derived from a font height, and hands the chosen strings back through ref
 * parameters. DrawFadeOverlay and DrawOverlayBox advance and draw alpha-animated overlays and a
 * corner box. DrawConnectionScreen shows a code and, about once a second, starts
 * PollConnectionCode on a background thread, which polls a web service until a reply completes the
 * exchange or AppState.na stops being 89. LayoutMenuItems recomputes the menu rectangle
 * AppState.or and the positions derived from it on each call.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Specialized;
using global::System.ComponentModel;
using global::System.Diagnostics;

public partial class MainForm : global::System.Windows.Forms.Form {

    /// <summary>
    /// Fills title, number, detail and name and sends the title and detail strings to rz; an out
    /// value is left as the caller passed it whenever a guard or screen check skips its assignment.
    /// </summary>
    private void ResolveTitleText(ref string title, ref string number, ref string detail, ref string name) {
        // The whole method does nothing unless bt is set, MediaPaths.ct is clear, and screen 30 is
        // not combined with th.
        if (global::AppState.bt && !global::MediaPaths.ct && !(global::AppState.CurrentScreen == 30 & global::AppState.th)) {
            // Detail text uses field g of the selected entry, replaced by h when h is non-empty;
            // currentDetail applies the same rule to GameList.q.
            string entryDetail = global::GameList.i[global::AppState.ol].g;
            if (global::StringCompare.a(global::GameList.i[global::AppState.ol].h, "", false) != 0) {
                entryDetail = global::GameList.i[global::AppState.ol].h;
            }
            string currentDetail = global::GameList.q.g;
            if (global::StringCompare.a(global::GameList.q.h, "", false) != 0) {
                currentDetail = global::GameList.q.h;
            }
            // Skipped only when RuntimeFlags2.d is set and t is below 0.6.
            if (!(global::RuntimeFlags2.d & global::RuntimeFlags2.t < 0.6)) {
                int titleY;
                // With H as the Height of RuntimeFlags2.r[StringUtil.s("W")], e.g. H=40 and
                // dw=1000: detailY = 1000 - round(44.32) = 956, then 970 when the summed height
                // exceeds 1000 (+14).
                int detailY = global::AppState.dw - global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 1.108);
                if (global::AppState.ScreenHeight + global::AppState.gk > 1000) {
                    detailY += global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 0.35);
                }
                if (global::AppState.ScreenWidth > 3000 & global::AppState.ScreenHeight > 1500) {
                    detailY -= 16;
                }
                if (global::AppState.dz) {
                    detailY = global::AppState.dw - global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 0.8);
                }
                // Continuing H=40 with summed height above 1000: titleY = 970 - round(35.6) = 934,
                // so the two lines sit 36 apart.
                if (global::AppState.ScreenHeight + global::AppState.gk > 1000) {
                    titleY = detailY - global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 0.89);
                } else {
                    titleY = detailY - global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 1;
                }
                if (global::AppState.dz) {
                    titleY = detailY - global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 1.15);
                }
                // Entry 0 of GameList.i takes priority over the entry at index ol whenever its e
                // field is non-empty.
                global::GameList.GameEntry entry = global::GameList.i[global::AppState.ol];
                if (global::StringCompare.a(global::GameList.i[0].e, "", false) != 0) {
                    entry = global::GameList.i[0];
                }
                string entryNumber = entry.i;
                // Screens 9 and 1002, and entries whose s matches the bracketed tag, show field r
                // instead of i as the number.
                if (global::AppState.CurrentScreen == 9 || global::AppState.CurrentScreen == 1002 || global::StringCompare.a(entry.s, "[DAPHNE]", false) == 0) {
                    entryNumber = entry.r;
                }
                // A number longer than 4 (by StringUtil.ai) whose two characters from ap(…, 2, 2)
                // are a colon and a slash or backslash is blanked.
                if (global::StringUtil.ai(entryNumber) > 4) {
                    if (global::StringCompare.a(global::StringUtil.ap(entryNumber, 2, 2), ":\\", false) == 0 || global::StringCompare.a(global::StringUtil.ap(entryNumber, 2, 2), ":/", false) == 0) {
                        entryNumber = "";
                    }
                }
                number = entryNumber;
                // With BackupEnums.h both Y values come from bph; on screen 50 the method returns
                // here, having set only number.
                if (global::BackupEnums.h) {
                    detailY = global::BackupEnums.bph.aa.Y;
                    titleY = global::BackupEnums.bph.z.Y;
                    if (global::AppState.CurrentScreen == 50) {
                        return;
                    }
                }
                int titleX = 16;
                int detailX = 16;
                // Only the gap between the two computed lines survives: titleY is reset to 10 and
                // detailY becomes 10 + gap, e.g. 10 + 36 = 46.
                int lineGap = detailY - titleY;
                titleY = 10;
                // Very large screens with dy, outside BackupEnums.h mode, shift both lines right
                // by 10 and the title down by 7.
                if ((global::AppState.ScreenWidth > 2800 || global::AppState.ScreenHeight > 2800) & global::AppState.dy & global::BackupEnums.h == false) {
                    titleX += 10;
                    detailX += 10;
                    titleY += 7;
                }
                detailY = titleY + lineGap;
                // A positive AppHost.j.i is added, rounded, to both X positions.
                if (global::AppHost.j.i > 0f) {
                    titleX += global::System.Convert.ToInt32(global::AppHost.j.i);
                    detailX += global::System.Convert.ToInt32(global::AppHost.j.i);
                }
                // Text is only produced when t has reached 1.
                if (!(global::RuntimeFlags2.t < 1d)) {
                    // On this screen group the title comes from GameList.q, not from the selected
                    // entry, and only while tg is set.
                    if (global::AppState.CurrentScreen == 7 || global::AppState.CurrentScreen == 29 || global::AppState.CurrentScreen == 60 || global::AppState.CurrentScreen == 572 || global::AppState.CurrentScreen == 1001 || global::AppState.CurrentScreen == 399 || global::AppState.CurrentScreen == 1002 || global::AppState.CurrentScreen == 1003 || global::AppState.CurrentScreen == 1004 || global::AppState.CurrentScreen == 1005 || global::AppState.CurrentScreen == 601 || global::AppState.CurrentScreen == 18) {
                        if (global::AppState.tg) {
                            title = global::GameList.q.e;
                            this.rz(titleX, titleY, global::StringUtil.ar(global::StringUtil.ay(global::GameList.q.e), "[\\] ", ""), false, true, true, false, true);
                        }
                    }
                    // Screens outside that group and outside 501, 504 and 2014 use entry.e as the
                    // title; those three use entry.s instead.
                    if (global::AppState.CurrentScreen != 7 && global::AppState.CurrentScreen != 29 && global::AppState.CurrentScreen != 501 && global::AppState.CurrentScreen != 504 && global::AppState.CurrentScreen != 2014 && global::AppState.CurrentScreen != 60 && global::AppState.CurrentScreen != 572 && global::AppState.CurrentScreen != 1001 && global::AppState.CurrentScreen != 1003 && global::AppState.CurrentScreen != 1004 && global::AppState.CurrentScreen != 1005 && global::AppState.CurrentScreen != 399 && global::AppState.CurrentScreen != 1002 && global::AppState.CurrentScreen != 601 && global::AppState.CurrentScreen != 18) {
                        title = global::StringUtil.ar(global::StringUtil.ay(entry.e), "[\\] ", "");
                        this.rz(titleX, titleY, global::StringUtil.ar(global::StringUtil.ay(entry.e), "[\\] ", ""), false, true, true, false, true);
                    } else if (global::AppState.CurrentScreen == 501 | global::AppState.CurrentScreen == 2014 | global::AppState.CurrentScreen == 504) {
                        title = global::StringUtil.ar(global::StringUtil.ay(entry.s), "[\\] ", "");
                        this.rz(titleX, titleY, global::StringUtil.ar(global::StringUtil.ay(entry.s), "[\\] ", ""), false, true, true, false, true);
                    }
                    // Defaults taken from the selected entry; the screen-group block below may
                    // replace them with GameList.q values.
                    name = entry.f;
                    number = entryNumber;
                    detail = entryDetail;
                    // The detail line is drawn when StringUtil.bu(entry.d, "||*") is false or on
                    // screens 501, 1002, 504 or 2014, but never on the screens listed in the inner
                    // check.
                    if (!global::StringUtil.bu(entry.d, "||*") || global::AppState.CurrentScreen == 501 || global::AppState.CurrentScreen == 1002 || global::AppState.CurrentScreen == 504 || global::AppState.CurrentScreen == 2014) {
                        // Screen 8 and the 3200–3500 range are excluded here and handled
                        // separately below with extra conditions.
                        if (!(global::AppState.CurrentScreen == 7 || global::AppState.CurrentScreen == 29 || global::AppState.CurrentScreen == 572 || global::AppState.CurrentScreen == 1001 || global::AppState.CurrentScreen == 1003 || global::AppState.CurrentScreen == 1004 || global::AppState.CurrentScreen == 1005 || global::AppState.CurrentScreen == 60 || global::AppState.CurrentScreen == 8 || global::AppState.CurrentScreen >= 3200 & global::AppState.CurrentScreen <= 3500 ||
                            global::AppState.CurrentScreen == 601 || global::AppState.CurrentScreen == 18)) {
                            if (global::StringCompare.a(entryNumber, "", false) != 0) {
                                this.rz(detailX, detailY, entryNumber + ". " + entry.f + " " + entryDetail, false, true, true, false, false);
                            } else {
                                this.rz(detailX, detailY, entry.f + " " + entryDetail, false, true, true, false, false);
                            }
                        }
                    }
                    if (global::AppState.CurrentScreen != 7 && global::AppState.CurrentScreen != 29 && global::AppState.CurrentScreen != 501 && global::AppState.CurrentScreen != 504 && global::AppState.CurrentScreen != 2014 && global::AppState.CurrentScreen != 60 && global::AppState.CurrentScreen != 572 && global::AppState.CurrentScreen != 1001 && global::AppState.CurrentScreen != 1003 && global::AppState.CurrentScreen != 1004 && global::AppState.CurrentScreen != 1005 && global::AppState.CurrentScreen != 399 && global::AppState.CurrentScreen != 1002 && global::AppState.CurrentScreen != 601 && global::AppState.CurrentScreen != 18) {
                        // For screen 8 and 3200–3500 the detail line needs a non-empty number and
                        // an entry whose p and s fields match neither special marker.
                        if ((global::AppState.CurrentScreen == 8 || global::AppState.CurrentScreen >= 3200 & global::AppState.CurrentScreen <= 3500) && (global::StringCompare.a(entry.p, "-|-App-|-", false) != 0 && global::StringCompare.a(entry.s, "[DAPHNE]", false) != 0 && global::StringCompare.a(entryNumber, "", false) != 0)) {
                            this.rz(detailX, detailY, entryNumber + ". " + entry.f + " " + entryDetail, false, true, true, false, false);
                        }
                    }
                    // On the GameList.q screen group with tg, the detail line and the out values
                    // switch to GameList.q; screen 1002 gets neither.
                    if (global::AppState.CurrentScreen == 7 || global::AppState.CurrentScreen == 29 || global::AppState.CurrentScreen == 60 || global::AppState.CurrentScreen == 572 || global::AppState.CurrentScreen == 1001 || global::AppState.CurrentScreen == 399 || global::AppState.CurrentScreen == 1002 || global::AppState.CurrentScreen == 1003 || global::AppState.CurrentScreen == 1004 || global::AppState.CurrentScreen == 1005 || global::AppState.CurrentScreen == 601 || global::AppState.CurrentScreen == 18) {
                        if (global::AppState.tg) {
                            if (global::StringCompare.a(global::GameList.q.i, "", false) != 0 && global::AppState.CurrentScreen != 1002) {
                                this.rz(detailX, detailY, global::GameList.q.i + ". " + global::GameList.q.f + " " + currentDetail, false, true, true, false, false);
                                number = global::GameList.q.i;
                                name = global::GameList.q.f;
                                detail = currentDetail;
                            } else if (global::AppState.CurrentScreen != 1002) {
                                this.rz(detailX, detailY, global::GameList.q.f + " " + currentDetail, false, true, true, false, false);
                                number = global::GameList.q.i;
                                name = global::GameList.q.f;
                                detail = currentDetail;
                            }
                        }
                    }
                    // Repeats the number check because number may now hold GameList.q.i, which the
                    // earlier check never saw.
                    if (global::StringUtil.ai(number) > 4) {
                        if (global::StringCompare.a(global::StringUtil.ap(number, 2, 2), ":\\", false) == 0 || global::StringCompare.a(global::StringUtil.ap(number, 2, 2), ":/", false) == 0) {
                            number = "";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances two fades on each call: the countdown in AppState.iu for af, and the expanding
    /// value axe with fading alpha axf drawn through ep in four passes.
    /// </summary>
    private void DrawFadeOverlay() {
        // iu drops by 3 per call while it exceeds 3; values above 255 are passed as 255, e.g. 300
        // becomes 297 and draws at 255, 100 becomes 97 and draws at 97.
        if (global::DisplayInfo.af != null && global::AppState.iu - 3d > 0d) {
            global::AppState.iu = global::AppState.iu - 3d;
            if (!global::AppState.rf) {
                if (global::AppState.iu <= 255d) {
                    if (global::AppState.iu > 0d) {
                        global::DisplayInfo.af.m(this.aon, this.aoo, global::System.Convert.ToByte(global::System.Math.Round(global::AppState.iu)));
                    }
                } else {
                    global::DisplayInfo.af.m(this.aon, this.aoo, 255);
                }
            }
        }
        // A zero axe (the field's initial value) or AppState.ml restarts the animation at -0.3
        // with alpha 255.
        if (global::AppState.ml | axe == 0d) {
            axe = -0.3;
            axf = 255;
        }
        // Alpha only starts falling, by 2 per call, once axe is past 0.005.
        if (axe > 0.005) {
            this.axf -= 2;
        }
        // The growth rate scales with width: 1920 wide adds 0.024 per call.
        this.axe += global::AppState.ScreenWidth / 80000d;
        double offset = -0.7;
        int alpha = this.axf;
        double step = 1d;
        // The four passes use offsets -0.7, -0.5, -0.3, -0.1 and alphas axf, axf+24, axf+48,
        // axf+72.
        int passCount = 4;
        int pass = 1;
        for (;;) {
            if (pass > passCount) {
                break;
            }
            // A pass draws only when axe plus its offset is positive, so the last pass appears
            // first (axe above about 0.1) and the first pass only past 0.7.
            if (axe + offset > 0.0001 & !global::AppState.rf && alpha > 0 && offset + axe > 0d) {
                // Alphas above 255 are clamped, and an alpha of 1 draws nothing.
                if (alpha <= 255) {
                    if (alpha > 1) {
                        global::DisplayInfo.ep.r(global::System.Convert.ToInt32(global::AppState.ScreenWidth / 2.0), global::System.Convert.ToInt32(global::AppState.ScreenHeight / 2.0), axe + offset, 0f, global::System.Convert.ToByte(alpha));
                    }
                } else {
                    global::DisplayInfo.ep.r(global::System.Convert.ToInt32(global::AppState.ScreenWidth / 2.0), global::System.Convert.ToInt32(global::AppState.ScreenHeight / 2.0), axe + offset, 0f, 255);
                }
            }
            offset = offset + 0.2 * step;
            alpha = alpha + global::System.Convert.ToInt32(24d * step);
            pass++;
        }
    }

    /// <summary>
    /// Places AppState.gq.f 20 pixels in from the bottom-right corner, sized as cbn's a() and b()
    /// times gq.e, and hands it to x.q.
    /// </summary>
    private void DrawOverlayBox() {
        double scale = 1d;
        global::AppState.gq.f.X = global::AppState.ScreenWidth - global::System.Convert.ToInt32(global::DisplayInfo.x.cbn.a() * global::AppState.gq.e * scale) - 20;
        global::AppState.gq.f.Y = global::AppState.ScreenHeight - global::System.Convert.ToInt32(global::DisplayInfo.x.cbn.b() * global::AppState.gq.e * scale) - 20;
        global::AppState.gq.f.Width = global::System.Convert.ToInt32(global::DisplayInfo.x.cbn.a() * global::AppState.gq.e * scale);
        global::AppState.gq.f.Height = global::System.Convert.ToInt32(global::DisplayInfo.x.cbn.b() * global::AppState.gq.e * scale);
        // Convert.ToByte throws OverflowException above 255 or below 0, so gq.e must keep 220 *
        // gq.e within that range (up to about 1.159); e.g. 0.5 gives 110.
        byte alpha = global::System.Convert.ToByte(global::System.Math.Round(220d * global::AppState.gq.e));
        global::DisplayInfo.x.q((global::System.Drawing.RectangleF)global::AppState.gq.f, alpha);
    }

    /// <summary>
    /// Runs on the thread started by DrawConnectionScreen and reuses one WebClient for every poll.
    /// </summary>
    public void PollConnectionCode() {
        global::System.Net.WebClient client = new global::System.Net.WebClient();
        string response = "";
        // The loop ends as soon as na leaves 89 (BACK sets 5) or an exit is requested; if na is
        // not 89 at start, the thread ends at once.
        while (global::AppState.na == 89 & !global::AppState.ExitRequested) {
            response = "";
            global::System.Threading.Thread.Sleep(1000);
            // State is rechecked after the sleep and after the download so a reply arriving after
            // the user left the screen is not acted on.
            if (!(global::AppState.na == 89 & !global::AppState.ExitRequested)) {
                break;
            }
            // Network or HTTP failures are swallowed and leave response empty, so that poll does
            // nothing and the loop retries a second later.
            try {
                response = client.DownloadString("https://online.arcade-portal.example/utility.aspx?c=" + this.azp);
            } catch (Exception) {
            }
            if (!(global::AppState.na == 89 & !global::AppState.ExitRequested)) {
                break;
            }
            string[] parts = global::StringUtil.av(response, "||-||");
            // Needs at least five "||-||"-separated fields.
            if (global::StringUtil.bj(parts) > 0 && parts.Length > 4) {
                // Field 2 replaces azp, which is the code the connection screen shows and the next
                // request sends.
                this.azp = parts[2];
                // A non-empty field 3 completes the exchange; otherwise polling continues with the
                // new code.
                if (global::StringCompare.a(parts[3], "", false) != 0) {
                    global::Cipher cipher = new global::Cipher();
                    cipher.a(global::Cipher.wc.b);
                    // Stores cipher.a applied to field 4 with "|||EE" appended as value pass, and
                    // field 3 as value u, through RegistryUtil.a.
                    global::AppState.RegistryUtil.a(global::RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "pass", cipher.a(parts[4], "CIPHER_KEY_PLACEHOLDER") + "|||EE", true);
                    global::AppState.RegistryUtil.a(global::RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "u", parts[3], true);
                    // Calls ConfigStore.cff and then c before switching screens.
                    global::AppState.ConfigStore.cff();
                    global::AppState.ConfigStore.c();
                    client.Dispose();
                    this.azq = true;
                    // Switches to screen 10000 straight from this background thread, setting azq
                    // before and azr after.
                    this.ChangeScreen(10000, true, false, false);
                    this.azr = true;
                    return;
                }
            }
        }
        client.Dispose();
    }

    /// <summary>
    /// Draws the connection screen, or for na 90 a short text list, and keeps the polling thread
    /// running while the screen is shown.
    /// </summary>
    private void DrawConnectionScreen() {
        // BACK from either command source sets na to 5, which also stops PollConnectionCode's
        // loop.
        if (global::StringCompare.a(global::InputState.Command, "BACK", false) == 0 | global::StringCompare.a(global::InputState.PendingCommand, "BACK", false) == 0) {
            global::AppState.na = 5;
            global::RuntimeFlags2.t = 0d;
            global::MediaPaths.ap = true;
            return;
        }
        // t is held at 1 while drawing and returned to 0 on every exit path, including the catch.
        global::RuntimeFlags2.t = 1d;
        // Text starts at 5% of the width and 20% of the height.
        int x = global::System.Convert.ToInt32(global::AppState.ScreenWidth * 0.05);
        int y = global::System.Convert.ToInt32(global::AppState.ScreenHeight * 0.2);
        string text = "";
        global::System.Collections.ArrayList lines;
        try {
            lines = new global::System.Collections.ArrayList();
            // Mode 90 shows only the list below, with axi shown as "none" when empty, and never
            // starts the poll thread.
            if (global::AppState.na == 90) {
                if (global::StringCompare.a(this.axi, "", false) == 0) {
                    this.axi = "none";
                }
                lines.Add("For configaration:");
                lines.Add("online.arcade-portal.example");
                lines.Add("");
                lines.Add("FTP on:");
                lines.Add(this.axi);
                // Empty lines just advance y by 1.4 H, where H is the Height of
                // RuntimeFlags2.r[StringUtil.s("W")].
                foreach (object item in lines) {
                    string line = global::ObjectConverter.a(item);
                    if (global::StringCompare.a(line, "", false) == 0) {
                        y += global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 1.4);
                    } else {
                        this.ry(x, y, line, false, 0, -1, 255, false);
                        y += global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 1.4);
                    }
                }

                global::RuntimeFlags2.t = 0d;
                return;
            }
            text = "";
            text += "Connection required";
            this.ry(x, y, text, false, 0, -1, 255, false);
            // Gaps between groups: with H=30, 93 after a heading group, 42 within one, 45 before
            // the code.
            y += global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 3.1);
            text = "";
            text += "Please go to:";
            this.ry(x, y, text, false, 0, -1, 255, false);
            y += global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 1.4);
            text = "";
            text += "online.arcade-portal.example/connect";
            this.ry(x, y, text, false, 0, -1, 255, false);
            y += global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 3.1);
            text = "";
            text += "Enter code:";
            this.ry(x, y, text, false, 0, -1, 255, false);
            y += global::System.Convert.ToInt32(global::RuntimeFlags2.r[global::StringUtil.s("W")].Height * 1.5);
            text = "";
            text += this.azp;
            this.ry(x, y, text, false, 0, -1, 255, false);
            // axh stamps the last check; the first call only records the time.
            if (this.axh == 0) {
                this.axh = this.ReadTickCount();
            }
            // After more than 1000 ticks a new poll thread is started if none exists or the last
            // one has ended; a running thread is left alone.
            if (this.ReadTickCount() - this.axh > 1000) {
                this.axh = this.ReadTickCount();
                if (axg == null) {
                    this.axg = new global::System.Threading.Thread(new global::System.Threading.ThreadStart(this.PollConnectionCode));
                    // Background threads do not keep the process alive, and the lower priority
                    // leaves drawing ahead of polling.
                    this.axg.Priority = global::System.Threading.ThreadPriority.BelowNormal;
                    this.axg.IsBackground = true;
                    axg.Start();
                } else if (!axg.IsAlive) {
                    this.axg = new global::System.Threading.Thread(new global::System.Threading.ThreadStart(this.PollConnectionCode));
                    this.axg.Priority = global::System.Threading.ThreadPriority.BelowNormal;
                    this.axg.IsBackground = true;
                    axg.Start();
                    this.axh = this.ReadTickCount();
                }
            }
        } catch (Exception) {
        }
        global::RuntimeFlags2.t = 0d;
    }

    /// <summary>
    /// Recomputes the menu rectangle AppState.or, the saved rectangles ot and os, and the anchors
    /// kp and ga; it may first issue a pending AudioPlayer request.
    /// </summary>
    private void LayoutMenuItems(bool refresh) {
        // Keeps the value bf had on entry for the ga adjustment at the end.
        bool flagAtStart = global::AppState.bf;
        if (this.axj > 0) {
            this.axj -= 1;
        }
        global::AudioPlayer.LaunchRequest request = default;
        // axk counts calls; on the 11th it wraps to 0 and clears AppState.am.
        this.axk += 1;
        if (axk > 10) {
            axk = 0;
            global::AppState.am = false;
        }
        if (global::BackupEnums.h) {
            amm.Y = global::BackupEnums.bph.ad.Y;
        }
        // A "BIGIMAGES" value in entry 0's q satisfies both of the first two conditions, so then
        // only mm can block setting ps to 1.
        if ((global::AppState.so || global::StringCompare.a(global::GameList.i[0].q, "BIGIMAGES", false) == 0) & (global::AppState.sg || global::StringCompare.a(global::GameList.i[0].q, "BIGIMAGES", false) == 0) & !global::AppState.mm) {
            global::AppState.ps = 1;
        }
        // Sends one request built from GameList.q once t passes 0.5 off screen 50, then clears dk,
        // so the layout below also runs in this same call.
        if (global::RuntimeFlags2.t > 0.5 && global::AppState.CurrentScreen != 50 && global::AppState.dk) {
            request.b = "MAME";
            request.c = global::GameList.q.e;
            request.d = global::AppOptions2.s;
            request.e = global::GameList.q.d;
            request.f.e = global::GameList.q.p;
            request.g.c = global::GameList.q.o;
            request.g.a = global::GameList.q.t;
            request.g.b = global::GameList.q.z;
            request.f.a = global::GameList.q.i;
            request.f.c = global::GameList.q.h;
            request.f.d = global::GameList.q.g;
            request.f.b = global::GameList.q.f;
            global::AudioPlayer.a(request);
            global::AppState.dk = false;
        }
        if (!global::AppState.dk) {
            global::AppState.re = global::AppState.ou;
            // Screen 30 keeps its previous layout; of still rises by 0.35 on every other call.
            if (global::AppState.CurrentScreen != 30) {
                global::AppState.of += 0.35;
                global::AppState.@or.X = 20;
                // Base Y is 160; e.g. 1920x1080 with gk 0 and dy clear gives 160 + 60 + 18 = 238,
                // while 1280x720 gives 160 + 26 = 186.
                if (global::AppState.ScreenHeight > 480 || global::AppState.gk > 0) {
                    global::AppState.@or.Y = 160;
                    if (global::AppState.ScreenHeight + global::AppState.gk > 719 & global::AppState.ScreenHeight + global::AppState.gk < 801 & global::AppState.ScreenWidth > 1199) {
                        global::AppState.@or.Y = global::AppState.@or.Y + 26;
                    }
                    if (global::AppState.ScreenHeight + global::AppState.gk > 800) {
                        global::AppState.@or.Y = global::AppState.@or.Y + 60;
                    }
                    if (global::AppState.ScreenHeight + global::AppState.gk > 1000) {
                        global::AppState.@or.Y = global::AppState.@or.Y + 18;
                    }
                    if (global::AppState.dy) {
                        global::AppState.@or.Y = global::AppState.@or.Y - 15;
                    }
                } else {
                    global::AppState.@or.Y = 160;
                }
                // mk mode replaces the height-based Y with 24, adjusted for dy and mw.
                if (global::AppState.mk) {
                    global::AppState.@or.Y = 24;
                    if (global::AppState.dy) {
                        global::AppState.@or.Y = global::AppState.@or.Y - 10;
                    }
                    if (global::AppState.mw) {
                        global::AppState.@or.Y = global::AppState.@or.Y + 44;
                    }
                    if (global::AppState.mw) {
                        global::AppState.@or.Y = global::AppState.@or.Y + global::ScrollState.l * 2;
                    }
                } else {
                    // Outside mk and BackupEnums.h, a positive ScrollState.s adds l * 2.15 * q.
                    if (!global::BackupEnums.h & global::ScrollState.s > 0) {
                        global::AppState.@or.Y = global::AppState.@or.Y + global::System.Convert.ToInt32(global::ScrollState.l * 2.15 * global::ScrollState.q);
                    }
                }
                // BackupEnums.h overrides X and Y with bph.ad's position.
                if (global::BackupEnums.h) {
                    global::AppState.@or.X = global::BackupEnums.bph.ad.X;
                    global::AppState.@or.Y = global::BackupEnums.bph.ad.Y;
                }
                // The hw steps add up: hw 2 adds 45, hw 4 adds 142.
                if (global::AppState.hw > 1d) {
                    global::AppState.@or.Y = global::AppState.@or.Y + 30;
                    if (global::AppState.hw > 1.5) {
                        global::AppState.@or.Y = global::AppState.@or.Y + 15;
                    }
                    if (global::AppState.hw > 3d) {
                        global::AppState.@or.Y = global::AppState.@or.Y + 97;
                    }
                }
                // ak is added unless BackupEnums.h is on and bph.ad lies below bph.y.
                if (!(global::BackupEnums.h & global::BackupEnums.bph.ad.Y > global::BackupEnums.bph.y.Y)) {
                    global::AppState.@or.Y = global::AppState.@or.Y + global::AppState.ak;
                }
                // dz pins Y to 20 in mk mode, otherwise moves amm below the value from bm.x() by
                // 1.00033 times the Height from any.
                if (global::AppState.dz) {
                    if (global::AppState.mk) {
                        global::AppState.@or.Y = 20;
                        if (global::AppState.mw) {
                            this.amm.Y = this.amm.Y + global::System.Convert.ToInt32(any[global::StringUtil.s("W")].Height * 1.00033);
                        }
                    } else {
                        amm.Y = global::System.Convert.ToInt32(global::DisplayInfo.bm.x() + any[global::StringUtil.s("W")].Height * 1.00033);
                    }
                }
                // Outside na 16, width and height scale with t; e.g. pg 300 at t 1 gives width
                // 507, at t 0.5 gives 357.
                if (global::AppState.na != 16) {
                    global::AppState.@or.Width = global::System.Convert.ToInt32(206.66666666666666 + global::AppState.pg * global::RuntimeFlags2.t);
                    // With t 1, aoj 0, q 1 and l 10: Convert.ToInt32 rounds 24.5 to even, giving
                    // 24, plus 12, for a height of 36.
                    global::AppState.@or.Height = global::System.Convert.ToInt32((24.5 * global::RuntimeFlags2.t - this.aoj) * global::ScrollState.q) + global::System.Convert.ToInt32(global::ScrollState.l * 1.2);
                    if (global::BackupEnums.h) {
                        global::AppState.@or.Width = global::System.Convert.ToInt32(global::BackupEnums.bph.ad.Width * global::RuntimeFlags2.t);
                    }
                    if (global::AppState.dz) {
                        global::AppState.@or.Width = global::System.Convert.ToInt32(global::AppState.ph * 0.95 * global::RuntimeFlags2.t);
                    }
                } else {
                    // na 16 uses the same formulas without the t factor.
                    global::AppState.@or.Width = global::System.Convert.ToInt32(206.66666666666666 + global::AppState.pg);
                    global::AppState.@or.Height = global::System.Convert.ToInt32((24.5 - this.aoj) * global::ScrollState.q) + global::System.Convert.ToInt32(global::ScrollState.l * 1.2);
                    if (global::BackupEnums.h) {
                        global::AppState.@or.Width = global::BackupEnums.bph.ad.Width;
                    }
                    if (global::AppState.dz) {
                        global::AppState.@or.Width = global::System.Convert.ToInt32(global::AppState.ph * 0.95);
                    }
                }
                // oq always covers cu's full size from the origin.
                global::AppState.oq.X = 0;
                global::AppState.oq.Y = 0;
                global::AppState.oq.Width = global::DisplayInfo.cu.cbn.a();
                global::AppState.oq.Height = global::DisplayInfo.cu.cbn.b();
                // Very large screens outside BackupEnums.h mode shift the menu right by 30; dz
                // then overrides X with 2.97% of width (57 at 1920).
                if ((global::AppState.ScreenWidth > 2800 || global::AppState.ScreenHeight > 2800) & !global::BackupEnums.h) {
                    global::AppState.@or.X = global::AppState.@or.X + 30;
                }
                if (global::AppState.dz) {
                    global::AppState.@or.X = global::System.Convert.ToInt32(global::AppState.ScreenWidth * 0.0297);
                }
                // ot receives a copy of or when ou is 1 and again in na 15.
                if (global::AppState.ou == 1) {
                    global::AppState.ot.X = global::AppState.@or.X;
                    global::AppState.ot.Y = global::AppState.@or.Y;
                    global::AppState.ot.Width = global::AppState.@or.Width;
                    global::AppState.ot.Height = global::AppState.@or.Height;
                }
                // na 15 stacks five rows into os[1] to os[5], each lower by round((30.5 - aoj) *
                // q) + l (e.g. 30 + 10 = 40), then puts or back at its first row.
                if (global::AppState.na == 15) {
                    global::AppState.ot.X = global::AppState.@or.X;
                    global::AppState.ot.Y = global::AppState.@or.Y;
                    global::AppState.ot.Width = global::AppState.@or.Width;
                    global::AppState.ot.Height = global::AppState.@or.Height;
                    global::AppState.os[1] = global::AppState.@or;
                    global::AppState.@or.Y = global::AppState.@or.Y + global::System.Convert.ToInt32((30.5 - this.aoj) * global::ScrollState.q) + global::ScrollState.l;
                    global::AppState.os[2] = global::AppState.@or;
                    global::AppState.@or.Y = global::AppState.@or.Y + global::System.Convert.ToInt32((30.5 - this.aoj) * global::ScrollState.q) + global::ScrollState.l;
                    global::AppState.os[3] = global::AppState.@or;
                    global::AppState.@or.Y = global::AppState.@or.Y + global::System.Convert.ToInt32((30.5 - this.aoj) * global::ScrollState.q) + global::ScrollState.l;
                    global::AppState.os[4] = global::AppState.@or;
                    global::AppState.@or.Y = global::AppState.@or.Y + global::System.Convert.ToInt32((30.5 - this.aoj) * global::ScrollState.q) + global::ScrollState.l;
                    global::AppState.os[5] = global::AppState.@or;
                    global::AppState.@or.X = global::AppState.ot.X;
                    global::AppState.@or.Y = global::AppState.ot.Y;
                }
                // kp is the rounded horizontal centre of or, e.g. X 20 and width 507 give 274.
                global::AppState.kp = global::System.Convert.ToInt32(global::AppState.@or.X + global::AppState.@or.Width / 2d);
                global::AppState.ga = global::AppState.@or.Y;
                // With dy, bf set on entry, and no BackupEnums.h, ga follows amm instead of the
                // menu top.
                if (global::AppState.dy & flagAtStart & !global::BackupEnums.h) {
                    global::AppState.ga = amm.Y + 9;
                }
            }
        }
    }

    /// <summary>
    /// Forwards the three flags to RenderFrame with its last argument fixed at false.
    /// </summary>
    private void ApplyLayout(bool optionA, bool optionB, bool optionC) {
        this.RenderFrame(optionA, optionB, optionC, false);
    }
}
