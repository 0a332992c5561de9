/*
 * Moves between menu screens when a list entry is picked, builds the jukebox playlist from the
 * chosen entries, and launches a game so it can be rated. AppState.ol is the index of the picked
 * entry in GameList.i and is read throughout; AppState.CurrentScreen chooses the branch each
 * handler takes. Each handler returns true when the current screen matched one of its cases.
 * SubmitGameRating either builds an eleven-row rating list, whose rows carry the "||Rate||" tag
 * that HandleListCommand turns into screen 29, or posts a rating and updates the cached ratings
 * when the post succeeds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

public partial class MainForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Starts from entry 1 at the top of the list, and reads a stored selection and top row only
    /// when the combined flag test passes. The keys are suffixed with RuntimeFlags2.n, so each
    /// value of n keeps its own pair, and 1 is the fallback for a missing key. Clearing
    /// RuntimeFlags2.p afterwards means the next call skips the read unless p is cleared again.
    /// </summary>
    private void SaveListSelection()
    {
        AppState.ol = 1;
        AppState.nk = 1;
        // Uses non-short-circuit & and |, so every operand is evaluated even when an earlier one
        // already decides the result.
        if ((RuntimeFlags2.e | RuntimeFlags2.d) & !MediaPaths.ap & !(AppState.CurrentScreen == 304) & !RuntimeFlags2.p)
        {
            AppState.ol = AppState.ConfigStore.a("INTERNAL", "GLaunchListSelected_" + Conversions.ToString(RuntimeFlags2.n), 1);
            AppState.nk = AppState.ConfigStore.a("INTERNAL", "GLaunchListTop_" + Conversions.ToString(RuntimeFlags2.n), 1);
            RuntimeFlags2.p = false;
        }
    }

    /// <summary>
    /// Restores the selected row and the top row from the aq record at index ar, so ar must be a
    /// valid index into aq.
    /// </summary>
    private void LoadSelectedListEntry()
    {
        AppState.ol = MediaPaths.aq[MediaPaths.ar].e;
        AppState.nk = MediaPaths.aq[MediaPaths.ar].f;
    }

    /// <summary>
    /// Picks the next screen from the current one and from fields of the picked entry. Returns
    /// false when no case matches, so the caller can try other handlers.
    /// </summary>
    private bool HandleListCommand()
    {
        bool handled = false;
        // The "yes" test counts only on screen 25. Any other screen falls through to the screen
        // mapping below.
        if (StringCompare.a(StringUtil.aj(GameList.i[AppState.ol].d), "yes", false) == 0 && AppState.CurrentScreen == 25)
        {
            AppState.mm = true;
            handled = true;
        }
        else
        {
            string entryParam = GameList.i[AppState.ol].p;
            if (AppState.CurrentScreen == 11)
            {
                ChangeScreen(14, true, false, true);
                handled = true;
            }
            else if (AppState.CurrentScreen == 111)
            {
                ChangeScreen(114, true, false, true);
                handled = true;
            }
            else if (AppState.CurrentScreen == 501 | AppState.CurrentScreen == 2014 | AppState.CurrentScreen == 504)
            {
                // When the RotatePlus90 setting reads as true, the command is only marked handled
                // and mm is cleared, without changing the screen.
                if (ProcessLauncher.cgb(ConfigReader.a("RotatePlus90", "False")))
                {
                    AppState.mm = false;
                    handled = true;
                }
                else
                {
                    // CurrentIndex is 500 by default and becomes 501 when the screen is 2014 or
                    // 504, or when the entry's d contains the fixed site address. StringUtil.af
                    // returns a value above 0 for a match.
                    EmulatorConfig.CurrentIndex = 500;
                    if (AppState.CurrentScreen == 2014 | AppState.CurrentScreen == 504 | StringUtil.af(GameList.i[AppState.ol].d, "http://www.hulu.com") > 0)
                        EmulatorConfig.CurrentIndex = 501;
                    ChangeScreen(30, true, false, true);
                    AppState.MediaType = "HTML";
                    AppState.LastMediaType = AppState.MediaType;
                    GameList.i[AppState.ol].aa = "";
                    GameList.i[AppState.ol].aa = "";
                    handled = true;
                }
            }
            else if (AppState.CurrentScreen == 503)
            {
                // A p field equal to the start-search marker opens screen 2010 in search mode. Any
                // other entry on screen 503 opens screen 504.
                if (StringCompare.a(entryParam, "-|-STARTSEARCH-|-", false) == 0)
                {
                    ChangeScreen(2010, true, false, true);
                    GameList.i[AppState.ol].aa = "";
                    // ja is set only when a media type was already recorded and MediaPaths.ap is
                    // off.
                    if (StringCompare.a(AppState.LastMediaType, "", false) != 0 & !MediaPaths.ap)
                        AppState.ja = true;
                    AppState.MediaType = "SEARCH";
                    AppState.LastMediaType = AppState.MediaType;
                    handled = true;
                }
                else
                {
                    ChangeScreen(504, true, false, true);
                    handled = true;
                }
            }
            else if (AppState.CurrentScreen == 500)
            {
                ChangeScreen(501, true, false, true);
                handled = true;
            }
            else if (AppState.CurrentScreen == 550)
            {
                ChangeScreen(551, true, false, true);
                handled = true;
            }
            else if (StringCompare.a(GameList.i[AppState.ol].t, "||Rate||", false) == 0)
            {
                ChangeScreen(29, true, false, true);
                AppState.MediaType = "||Rate||";
                AppState.LastMediaType = AppState.MediaType;
                handled = true;
            }
        }

        return handled;
    }

    /// <summary>
    /// Most screens map one-to-one to a follow-up screen. For example, 12 goes to 15, and 2221 goes
    /// to 2222. Screen 601 also writes the picked entry's d into the "Visualize/Current" setting
    /// before it moves to 600. The last group of screens adds the picked entry, or the whole list,
    /// to the jukebox playlist. Playlist.k holds the paths and Playlist.b holds the matching detail
    /// records, and index 0 of each is not filled here. Returns false for any screen not listed.
    /// </summary>
    private bool HandleNavigationCommand()
    {
        bool handled = false;
        if (AppState.CurrentScreen == 12)
        {
            ChangeScreen(15, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 13)
        {
            ChangeScreen(16, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 112)
        {
            ChangeScreen(115, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 113)
        {
            ChangeScreen(116, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 601)
        {
            AppState.ConfigStore.b("Visualize", "Current", GameList.i[AppState.ol].d);
            ChangeScreen(600, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 221)
        {
            ChangeScreen(222, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 223)
        {
            ChangeScreen(224, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 227)
        {
            ChangeScreen(228, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 225)
        {
            ChangeScreen(226, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 2221)
        {
            ChangeScreen(2222, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 2223)
        {
            ChangeScreen(2224, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 2225)
        {
            ChangeScreen(2226, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 2227)
        {
            ChangeScreen(2228, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 1)
        {
            ChangeScreen(2, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 3)
        {
            ChangeScreen(4, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 5)
        {
            ChangeScreen(6, true, false, true);
            handled = true;
        }
        else if (AppState.CurrentScreen == 110 || AppState.CurrentScreen == 601 || AppState.CurrentScreen == 114 || AppState.CurrentScreen == 115 || AppState.CurrentScreen == 116 || AppState.CurrentScreen == 10 || AppState.CurrentScreen == 14 || AppState.CurrentScreen == 15 || AppState.CurrentScreen == 16 || AppState.CurrentScreen == 18)
        {
            // Order matters here: the sound plays first, then an optional playlist reset, then the
            // append.
            SoundPlayer.a(ref SoundPlayer.l);
            if (StringCompare.a(GameList.i[AppState.ol].t, "1CLICK", false) != 0 & StringCompare.a(GameList.i[AppState.ol].d, "ENTIRELISTYOUTUBE", false) != 0)
            {
                // Resets the playlist when the jukebox is idle (JukeboxState.b is 0), when the
                // entire list is requested, or when a context selection is pending. The pending
                // selection is cleared so it triggers only one reset.
                if (JukeboxState.b == 0 || StringCompare.a(GameList.i[AppState.ol].d, "ENTIRELIST", false) == 0 || StringCompare.a(ContextSelection.e, "", false) != 0)
                {
                    if (StringCompare.a(ContextSelection.e, "", false) != 0)
                    {
                        ContextSelection.e = "";
                        ContextSelection.f = "";
                    }

                    // After a reset both arrays have two slots and slot 1 already holds a fixed
                    // path. Because that last slot is not empty, the next append grows the arrays
                    // before it writes.
                    Playlist.k = new string[2];
                    Playlist.b = new Playlist.PlaylistEntry[2];
                    Playlist.k[1] = "C:\\nothingness.mp3";
                    DialogHelper.bb(ref AppState.dp);
                    Playlist.n = 1;
                    JukeboxState.b = 1;
                }
            }

            // The ENTIRELISTYOUTUBE marker enters this branch but appends nothing, because the
            // inner test excludes it.
            if (StringCompare.a(GameList.i[AppState.ol].d, "ENTIRELISTYOUTUBE", false) == 0 || StringCompare.a(GameList.i[AppState.ol].d, "ENTIRELIST", false) == 0 || StringCompare.a(GameList.i[AppState.ol].d, "ADDENTIRELIST", false) == 0)
            {
                if (StringCompare.a(GameList.i[AppState.ol].d, "ENTIRELISTYOUTUBE", false) != 0)
                {
                    // Walks the list from index 3 and stops at the last index or at the first
                    // entry whose d is empty. For example, if entries 3 to 7 have paths and entry
                    // 8 is empty, five songs are appended in list order.
                    int last = StringUtil.bj(GameList.i);
                    int i = 3;
                    while (i <= last)
                    {
                        if (StringCompare.a(GameList.i[i].d, "", false) == 0)
                            break;
                        if (StringCompare.a(GameList.i[AppState.ol].d, "ENTIRELISTYOUTUBE", false) != 0)
                        {
                            // Grows both arrays by one slot only when the last path slot is
                            // already filled. That way an empty slot left by a reset is reused
                            // instead of skipped.
                            if (StringCompare.a(Playlist.k[StringUtil.bj(Playlist.k)], "", false) != 0)
                            {
                                Playlist.k = (string[])ArrayHelper.a(Playlist.k, new string[StringUtil.bj(Playlist.k) + 1 + 1]);
                                Playlist.b = (Playlist.PlaylistEntry[])ArrayHelper.a(Playlist.b, new Playlist.PlaylistEntry[StringUtil.bj(Playlist.b) + 1 + 1]);
                            }

                            Playlist.k[StringUtil.bj(Playlist.k)] = GameList.i[i].d;
                            Playlist.b[StringUtil.bj(Playlist.k)].c = GameList.i[i].f;
                            Playlist.b[StringUtil.bj(Playlist.k)].b = GameList.i[i].i;
                            Playlist.b[StringUtil.bj(Playlist.k)].bpd = GameList.i[i].e;
                            Playlist.b[StringUtil.bj(Playlist.k)].f = GameList.i[i].d;
                        }

                        checked { i += 1; }
                    }
                }
            }
            else
            {
                // Outside the 110–117 screens, when Playlist.o is set and the picked path is
                // already the last one queued, the message ip is shown and kr is set. When the
                // playlist has more than one slot and n is 1, n is moved to the second-to-last
                // slot.
                if ((AppState.CurrentScreen != 110 && AppState.CurrentScreen != 111 && AppState.CurrentScreen != 112 && AppState.CurrentScreen != 113 && AppState.CurrentScreen != 114 && AppState.CurrentScreen != 115 && AppState.CurrentScreen != 116 && !(AppState.CurrentScreen == 117)) & Playlist.o & StringCompare.a(Playlist.k[StringUtil.bj(Playlist.k)], GameList.i[AppState.ol].d, false) == 0)
                {
                    AppState.kr = true;
                    if (StringUtil.bj(Playlist.k) > 1 & Playlist.n == 1)
                        Playlist.n = StringUtil.bj(Playlist.k) - 1;
                    ShowMessage(Resources.AppSettings.ip);
                }

                // Entries tagged "1CLICK" are not appended. They only set the play position from
                // their m field.
                if (StringCompare.a(GameList.i[AppState.ol].t, "1CLICK", false) != 0)
                {
                    // The same path is never appended twice in a row, because this test compares
                    // it with the last queued path.
                    if (StringCompare.a(Playlist.k[StringUtil.bj(Playlist.k)], GameList.i[AppState.ol].d, false) != 0)
                    {
                        // A normal entry is appended after the current queue. A "1CLICKJUKE" entry
                        // replaces the whole queue with itself and restarts from position 0.
                        if (StringCompare.a(GameList.i[AppState.ol].t, "1CLICKJUKE", false) != 0)
                        {
                            if (StringCompare.a(Playlist.k[StringUtil.bj(Playlist.k)], "", false) != 0)
                            {
                                Playlist.k = (string[])ArrayHelper.a(Playlist.k, new string[StringUtil.bj(Playlist.k) + 1 + 1]);
                                Playlist.b = (Playlist.PlaylistEntry[])ArrayHelper.a(Playlist.b, new Playlist.PlaylistEntry[StringUtil.bj(Playlist.b) + 1 + 1]);
                                ShowMessage(Resources.AppSettings.ay);
                            }

                            // On the 110–117 screens the form's als flag is set after a normal
                            // append.
                            if (AppState.CurrentScreen == 110 || AppState.CurrentScreen == 111 || AppState.CurrentScreen == 112 || AppState.CurrentScreen == 113 || AppState.CurrentScreen == 114 || AppState.CurrentScreen == 115 || AppState.CurrentScreen == 116 || AppState.CurrentScreen == 117)
                                this.als = true;
                        }
                        else
                        {
                            ShowMessage(Resources.AppSettings.ip);
                            // Rebuilds the arrays from length 1 to length 2, so the single entry
                            // lands in slot 1 and slot 0 stays unused.
                            Playlist.k = new string[1];
                            Playlist.b = new Playlist.PlaylistEntry[1];
                            Playlist.k = (string[])ArrayHelper.a(Playlist.k, new string[StringUtil.bj(Playlist.k) + 1 + 1]);
                            Playlist.b = (Playlist.PlaylistEntry[])ArrayHelper.a(Playlist.b, new Playlist.PlaylistEntry[StringUtil.bj(Playlist.b) + 1 + 1]);
                            DialogHelper.bb(ref AppState.dp);
                            Playlist.n = 0;
                        }

                        // Fills the last slot with the picked entry's path, fields f, i and e, and
                        // the path again in f.
                        Playlist.k[StringUtil.bj(Playlist.k)] = GameList.i[AppState.ol].d;
                        Playlist.b[StringUtil.bj(Playlist.k)].c = GameList.i[AppState.ol].f;
                        Playlist.b[StringUtil.bj(Playlist.k)].f = GameList.i[AppState.ol].d;
                        Playlist.b[StringUtil.bj(Playlist.k)].b = GameList.i[AppState.ol].i;
                        Playlist.b[StringUtil.bj(Playlist.k)].bpd = GameList.i[AppState.ol].e;
                    }
                }
                else
                {
                    // Converts the entry's m into a play position one lower. For example, m = 4
                    // gives n = 3.
                    Playlist.n = GameList.i[AppState.ol].m - 1;
                    DialogHelper.bb(ref AppState.dp);
                    // On the 110–117 screens the method exits early with mm cleared. It sets
                    // CurrentScreen to 404, or to 405 when coming from 110, directly instead of
                    // through ChangeScreen.
                    if (AppState.CurrentScreen == 110 || AppState.CurrentScreen == 111 || AppState.CurrentScreen == 112 || AppState.CurrentScreen == 113 || AppState.CurrentScreen == 114 || AppState.CurrentScreen == 115 || AppState.CurrentScreen == 116 || AppState.CurrentScreen == 117)
                    {
                        AppState.te = false;
                        AppState.tg = false;
                        AppState.th = false;
                        AppState.na = 16;
                        if (AppState.CurrentScreen != 110)
                        {
                            AppState.CurrentScreen = 404;
                        }
                        else
                        {
                            AppState.CurrentScreen = 405;
                        }

                        AppState.mm = false;
                        handled = true;
                        return handled;
                    }
                }
            }

            // Every case in the playlist group ends here marked handled, whether or not anything
            // was appended.
            AppState.mm = false;
            handled = true;
        }

        return handled;
    }

    /// <summary>
    /// Launches the given game, then does one of two things. With a positive rating it posts the
    /// rating and, after a success reply, updates the stored ratings. With a rating of 0 or less it
    /// fills GameList.i with a ten-step rating list for the same game.
    /// </summary>
    private void SubmitGameRating(string emulatorId, string gamePath, int rating)
    {
        int emulatorIndex = default;
        try
        {
            // A non-numeric or empty emulatorId is swallowed here and leaves the index at 0, so
            // such a game takes the first launch branch.
            emulatorIndex = int.Parse(emulatorId);
        }
        catch (Exception ex)
        {
        }

        string bak;
        // The game is launched first with the matching backdrop: 0 is MAME, 1000 is laserdisc, and
        // any other value indexes EmulatorConfig.Emulators.
        switch (emulatorIndex)
        {
            case 0:
                {
                    AppState.BackgroundSource = BackupEnums.BakSelected.bak;
                    RenderBackdrop();
                    string launchPath = gamePath;
                    bool optionA = false;
                    bool optionB = false;
                    bool optionC = false;
                    bak = "";
                    gm(launchPath, optionA, optionB, optionC, ref bak, false, false);
                    break;
                }

            case 1000:
                {
                    AppState.BackgroundSource = BackupEnums.BakSelected.daphne;
                    RenderBackdrop();
                    string launchPath = gamePath;
                    bool optionA = false;
                    bool optionB = false;
                    bool optionC = false;
                    bak = "";
                    go(launchPath, optionA, optionB, optionC, ref bak, false, false);
                    if (AppState.CurrentScreen == 29)
                        AppState.MediaType = "DAPHNE";
                    break;
                }

            default:
                {
                    // The emulator index is set and sj runs before gn launches, so gn sees the
                    // selected emulator.
                    EmulatorConfig.CurrentIndex = emulatorIndex;
                    sj();
                    AppState.BackgroundSource = BackupEnums.BakSelected.emu;
                    string launchPath = gamePath;
                    string extra = "";
                    bool optionA = false;
                    bool optionB = false;
                    bool optionC = false;
                    bak = "";
                    gn(launchPath, extra, optionA, optionB, optionC, ref bak, false, false);
                    break;
                }
        }

        if (rating > 0)
        {
            // Posting needs four conditions: the blf thread is alive, EmulatorConfig.u is 3, and
            // the rating is between 1 and 10. When any of them fails, a positive rating does
            // nothing after the launch.
            if (EmulatorConfig.blf is not null && EmulatorConfig.blf.IsAlive && EmulatorConfig.u == 3 && rating <= 10)
            {
                var wc = new System.Net.WebClient();
                string s = "s=" + EmulatorConfig.bld + "&rategame=1";
                s += "&name=" + AppState.c(GameList.q.e);
                string year = "";
                // The year is sent only when GameList.q.f is four characters long, passes
                // StringUtil.ax, and lies strictly between 1900 and 2090. For example, "1985" is
                // sent, while "1899" or "85" sends an empty year.
                if (StringCompare.a(GameList.q.f, "", false) != 0 && StringUtil.ai(GameList.q.f) == 4 && StringUtil.ax(GameList.q.f))
                {
                    try
                    {
                        int parsedYear = int.Parse(GameList.q.f);
                        if (parsedYear > 1900 & parsedYear < 2090)
                            year = parsedYear.ToString();
                    }
                    catch (Exception ex)
                    {
                    }
                }

                s += "&year=" + year;
                // For the index 0 and 1000 branches, q.h fills both the publisher and the
                // developer fields. For other emulators, q.h is the developer and q.g is the
                // publisher.
                if (emulatorIndex == 1000 | emulatorIndex == 0)
                {
                    s += "&publisher=" + AppState.c(GameList.q.h);
                    s += "&developer=" + AppState.c(GameList.q.h);
                }
                else
                {
                    s += "&developer=" + AppState.c(GameList.q.h);
                    s += "&publisher=" + AppState.c(GameList.q.g);
                }

                string systemName = "";
                switch (emulatorIndex)
                {
                    case 0:
                        {
                            systemName = "MAME";
                            break;
                        }

                    case 1000:
                        {
                            systemName = "Laserdisc";
                            break;
                        }

                    default:
                        {
                            // Uses the emulator's g value as the system name when it is set, and
                            // falls back to ai otherwise.
                            if (StringCompare.a(EmulatorConfig.Emulators[emulatorIndex].g, "", false) != 0)
                            {
                                systemName = EmulatorConfig.Emulators[emulatorIndex].g;
                            }
                            else
                            {
                                systemName = EmulatorConfig.Emulators[emulatorIndex].ai;
                            }

                            break;
                        }
                }

                s += "&systemname=" + AppState.c(systemName);
                s += "&rating=" + Conversions.ToString(rating);
                wc.Headers["Content-Type"] = "application/x-www-form-urlencoded";
                string response = "";
                // A failed upload leaves response empty, so the "||OK||" test below fails and no
                // local rating is changed.
                try
                {
                    response = wc.UploadString("https://ratings.example/pinballxpublish3.aspx", s);
                }
                catch (Exception ex)
                {
                }

                wc.Dispose();
                if (StringUtil.af(response, "||OK||") > 0)
                {
                    if (emulatorIndex == 0)
                    {
                        systemName = "MAME";
                        // gr refills GameList.k, and each row whose name and year match the rated
                        // game, and whose g equals either q.h or q.g, gets its rating stored.
                        gr("", "", "", false, false);
                        int gameCount = StringUtil.bj(GameList.k);
                        for (int i = 1; i <= gameCount; i++)
                        {
                            if (StringCompare.a(StringUtil.aj(AppState.c(GameList.q.e)), StringUtil.aj(AppState.c(GameList.k[i].e)), false) == 0 && StringCompare.a(StringUtil.aj(GameList.q.f), StringUtil.aj(GameList.k[i].f), false) == 0 && (StringCompare.a(StringUtil.aj(GameList.q.h), StringUtil.aj(GameList.k[i].g), false) == 0 | StringCompare.a(StringUtil.aj(GameList.q.g), StringUtil.aj(GameList.k[i].g), false) == 0))
                            {
                                // The rating key joins the encoded name, year and g twice, then a
                                // fixed suffix, and passes the result through StringUtil.aj. The
                                // insert below builds the same key the same way, so later lookups
                                // match.
                                string ratingKey = StringUtil.aj(AppState.c(GameList.k[i].e) + GameList.k[i].f + GameList.k[i].g + GameList.k[i].g + "|--|!");
                                bool found = false;
                                int lastRated = StringUtil.bj(GameList.boi);
                                // Every index whose key matches gets the new rating, and the scan
                                // does not stop at the first match.
                                for (int j = 0; j <= lastRated; j++)
                                {
                                    if (StringCompare.a(GameList.boi[j], ratingKey, false) == 0)
                                    {
                                        found = true;
                                        GameList.boj[j] = rating;
                                    }
                                }

                                if (!found)
                                {
                                    // Inserts a new key while keeping boi sorted with boj aligned
                                    // to it. Each pair is joined into one string with the
                                    // separator, the new pair is added in the extra last slot, the
                                    // strings are sorted, and then they are split back. For
                                    // example, keys a and c with ratings 3 and 7, plus b rated 5,
                                    // become a, b, c with 3, 5, 7. This works only if no key
                                    // contains the separator.
                                    string[] merged = new string[StringUtil.bj(GameList.boi) + 1 + 1];
                                    int lastOld = StringUtil.bj(GameList.boi);
                                    for (int j = 0; j <= lastOld; j++)
                                        merged[j] = GameList.boi[j] + "   $£||||-" + Conversions.ToString(GameList.boj[j]);
                                    merged[StringUtil.bj(merged)] = StringUtil.aj(AppState.c(GameList.k[i].e) + GameList.k[i].f + GameList.k[i].g + GameList.k[i].g + "|--|!") + "   $£||||-" + Conversions.ToString(rating);
                                    Array.Sort(merged);
                                    GameList.boi = new string[StringUtil.bj(merged) + 1];
                                    GameList.boj = new int[StringUtil.bj(merged) + 1];
                                    int lastMerged = StringUtil.bj(merged);
                                    for (int j = 0; j <= lastMerged; j++)
                                    {
                                        string[] parts = StringUtil.av(merged[j], "   $£||||-");
                                        GameList.boi[j] = parts[1 - 1];
                                        GameList.boj[j] = int.Parse(parts[2 - 1]);
                                    }
                                }
                            }
                        }

                        return;
                    }

                    // For other emulators, gx first loads that emulator's list into GameList.i.
                    // Then each of the first ListCount rows that matches the name, year and h gets
                    // the rating as text in EmulatorConfig.x.
                    string emuListPath = EmulatorConfig.Emulators[emulatorIndex].bx;
                    int emuNumber = emulatorIndex;
                    string text1 = "";
                    string text2 = "";
                    string text3 = "";
                    string text4 = "";
                    int number = 0;
                    bool flag1 = false;
                    bool flag2 = false;
                    bool flag3 = false;
                    bool changed = false;
                    gx(emuListPath, emuNumber, text1, text2, text3, text4, number, flag1, flag2, flag3, ref changed, false, false, true, false, false);
                    for (int entryCount = AppState.ListCount, k = 1; k <= entryCount; k++)
                    {
                        if (StringCompare.a(StringUtil.aj(AppState.c(GameList.q.e)), StringUtil.aj(AppState.c(GameList.i[k].e)), false) == 0 && StringCompare.a(StringUtil.aj(GameList.q.f), StringUtil.aj(GameList.i[k].f), false) == 0 && StringCompare.a(StringUtil.aj(GameList.q.h), StringUtil.aj(GameList.i[k].h), false) == 0)
                        {
                            // For index 1000 the g field is not compared, so name, year and h
                            // alone are enough to match.
                            if (StringCompare.a(StringUtil.aj(GameList.q.g), StringUtil.aj(GameList.i[k].g), false) == 0 || emulatorIndex == 1000)
                            {
                                EmulatorConfig.x[k].l = Conversions.ToString(rating);
                            }
                        }
                    }

                    // The emulator's ".dbcur" file under FileHelper.ab() is passed to Logger.cgm
                    // only when Logger.cgn returns true for it. bj runs afterwards either way.
                    if (Logger.cgn(FileHelper.ab() + "EMU_" + ObjectConverter.cme(emulatorIndex) + ".dbcur"))
                        Logger.cgm(FileHelper.ab() + "EMU_" + ObjectConverter.cme(emulatorIndex) + ".dbcur");
                    bj(emulatorIndex);
                    // Removes only the first GameList.e item whose a field equals this emulator
                    // index, then returns.
                    int lastItem = GameList.e.Count - 1;
                    for (int n = 0; n <= lastItem; n++)
                    {
                        if (((GameList.PlaylistItem)GameList.e[n]).a == emulatorIndex)
                        {
                            GameList.e.RemoveAt(n);
                            return;
                        }
                    }

                    return;
                }
            }
        }
        else
        {
            // For index 1000, the game's i field is taken from r before the row is copied into the
            // list.
            if (emulatorIndex == 1000)
            {
                GameList.q.i = GameList.q.r;
            }

            // Row 1 is the game itself, with several fields cleared and d set to "||TEXT||". Rows
            // 2 to 11 are copies of it, each labelled "n/10", carrying the game path, emulator id,
            // the "||Rate||" tag and m = n. For example, i = 3 writes row 4 with the label "3/10"
            // and m = 3.
            GameList.ClearGameList();
            GameList.i[1] = GameList.q;
            GameList.i[1].z = "";
            GameList.i[1].r = "";
            GameList.i[1].p = "";
            GameList.i[1].n = 0;
            GameList.i[1].s = "";
            GameList.i[1].d = "||TEXT||";
            int i = 1;
            do
            {
                GameList.i[i + 1] = GameList.i[1];
                GameList.i[i + 1].e = Conversions.ToString(i) + "/" + Conversions.ToString(10);
                GameList.i[i + 1].d = gamePath;
                GameList.i[i + 1].p = emulatorId;
                GameList.i[i + 1].t = "||Rate||";
                GameList.i[i + 1].m = i;
                GameList.i[i + 1].u = emulatorIndex;
                GameList.i[i + 1].ac = emulatorIndex;
                checked { i += 1; }
            }
            while (i <= 10);
            // ListCount is 11 because the list has the header row plus ten rating rows.
            AppState.ListCount = 11;
        }
    }
}
