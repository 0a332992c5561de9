/*
 * Handles list-screen commands read from InputState.Command and draws a rotating 3D mesh, plus
 * helpers for feeds and menu settings. ProcessLaunchListInput cycles through RuntimeFlags2.boz on
 * NEXTLIST, PREVLIST and the two back commands. It keeps a history of up to 40 list numbers in the
 * INTERNAL section of AppState.ConfigStore, rewrites the current GameList.i row to point at the
 * chosen target and calls ActivateSelectedItem. HandleNavigationInput moves AppState.ol and
 * AppState.nk for arrow, mouse, page, end and letter-jump commands, and calls ResetListState on
 * each move. TryRenderFrame calls UpdateTransforms, SetupLighting and DrawMeshSubsets in that
 * order between BeginScene and EndScene. LoadFeedItems fills GameList.i from a feed.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Drawing;
using System.Management;

using System.Security.Cryptography.X509Certificates;

// add for 3d
using System.Security.Cryptography;
using System.Security.Principal;
using SlimDX;
using SlimDX.Direct3D9;

using Microsoft.Win32;
using System.Windows.Forms.VisualStyles;
public partial class MainForm : Form
{
    /// <summary>
    /// Handles list switching: ENTER records the current list in the history, and the switch
    /// commands choose a new entry from RuntimeFlags2.boz, rewrite row ol of GameList.i to describe
    /// it, then activate that row as if it were picked.
    /// </summary>
    private void ProcessLaunchListInput()
    {
        // set selection values to last selection (for back function) so thats when we "go back" we return to this index and not the highest index
        if (StringCompare.a(InputState.Command, "ENTER", false) == 0 & (RuntimeFlags2.d || RuntimeFlags2.e) & (AppState.CurrentScreen != 50 & AppState.CurrentScreen != 60 & AppState.CurrentScreen != 7 & AppState.CurrentScreen != 29 & AppState.CurrentScreen != 1001 & AppState.CurrentScreen != 1002 & AppState.CurrentScreen != 1003 & AppState.CurrentScreen != 1004))
        {
            // ENTER is only recorded when d or e is set and the screen is not one of the excluded
            // numbers. The keys carry the current list number n, so for n = 3 the values go under
            // GLaunchListSelected_3 and GLaunchListTop_3 and can be read back when list 3 is shown
            // again.
            AppState.ConfigStore.b("INTERNAL", "GLaunchListSelected_" + RuntimeFlags2.n, AppState.ol.ToString());
            AppState.ConfigStore.b("INTERNAL", "GLaunchListTop_" + RuntimeFlags2.n, AppState.nk.ToString());
            RuntimeFlags2.p = true;
            // Pushes n onto the history: slot o receives n and o then moves on, so slots 1..o-1
            // hold earlier lists in the order they were visited.
            AppState.ConfigStore.b("INTERNAL", "GLaunchListArraySelected_" + RuntimeFlags2.o, RuntimeFlags2.n.ToString());
            RuntimeFlags2.o += 1;
            // The history has 40 slots. When o reaches 41 it is set back to 40, and slots 2..40
            // are copied down into 1..39, which drops the oldest entry. Slot 40 keeps its old
            // value until the next push overwrites it.
            if (RuntimeFlags2.o > 40)
            {
                RuntimeFlags2.o -= 1;
                var loopTo = 40;
                for (int i = 2; i <= loopTo; i++)
                    AppState.ConfigStore.cfj("INTERNAL", "GLaunchListArraySelected_" + (i - 1), AppState.ConfigStore.a("INTERNAL", "GLaunchListArraySelected_" + i, 0));
            }
        }

        // Non-short-circuit | is used, so all four comparisons always run; any one match enters
        // the block.
        if (StringCompare.a(InputState.Command, "NEXTLIST", false) == 0 | StringCompare.a(InputState.Command, "PREVLIST", false) == 0 | StringCompare.a(InputState.Command, "GLAUNCHGOBACK", false) == 0 | StringCompare.a(InputState.Command, "GLAUNCHBACK", false) == 0)
        {
            // The switch only happens while EmulatorConfig.bi is zero or less; otherwise the
            // command is left as it is.
            if (EmulatorConfig.bi <= 0)
            {
                // reset 
                RuntimeFlags2.p = false;
                RuntimeFlags2.x = RuntimeFlags2.boy;
                // savedEntry keeps the current row so it can be put back after
                // ActivateSelectedItem when e is set.
                var savedEntry = GameList.i[AppState.ol];

                if (StringCompare.a(InputState.Command, "GLAUNCHGOBACK", false) == 0)
                {
                    // GLAUNCHGOBACK pops the history: o steps back and n becomes the list stored
                    // in that slot. For example, with o = 3, o becomes 2 and n is read from slot
                    // 2. If o would drop below 1, it stays at 1, the command is cleared and
                    // nothing switches.
                    RuntimeFlags2.o -= 1;
                    if (RuntimeFlags2.o < 1)
                    {
                        RuntimeFlags2.o = 1;
                        InputState.PendingCommand = "";
                        InputState.Command = "";
                        return;
                    }

                    // A missing key gives 0, so an unwritten slot takes the user to list 0.
                    RuntimeFlags2.n = AppState.ConfigStore.a("INTERNAL", "GLaunchListArraySelected_" + RuntimeFlags2.o, 0);
                }
                else if (StringCompare.a(InputState.Command, "GLAUNCHBACK", false) != 0)
                {
                    // NEXTLIST and PREVLIST push the list being left, using the same 40-slot shift
                    // as the ENTER path. GLAUNCHBACK pushes nothing.
                    AppState.ConfigStore.b("INTERNAL", "GLaunchListArraySelected_" + RuntimeFlags2.o, RuntimeFlags2.n.ToString());
                    RuntimeFlags2.o += 1;
                    if (RuntimeFlags2.o > 40)
                    {
                        RuntimeFlags2.o -= 1;
                        var loopTo1 = 40;
                        for (int i = 2; i <= loopTo1; i++)
                            AppState.ConfigStore.cfj("INTERNAL", "GLaunchListArraySelected_" + (i - 1), AppState.ConfigStore.a("INTERNAL", "GLaunchListArraySelected_" + i, 0));
                    }
                }

                // Only the forward switches save ol and nk for the list being left. The back
                // commands keep whatever position was stored when that list was last left.
                if (StringCompare.a(InputState.Command, "GLAUNCHBACK", false) != 0 & StringCompare.a(InputState.Command, "GLAUNCHGOBACK", false) != 0)
                {
                    AppState.ConfigStore.b("INTERNAL", "GLaunchListSelected_" + RuntimeFlags2.n, AppState.ol.ToString());
                    AppState.ConfigStore.b("INTERNAL", "GLaunchListTop_" + RuntimeFlags2.n, AppState.nk.ToString());
                }

                // resume function - move on to parsing of options
                if (StringCompare.a(InputState.Command, "NEXTLIST", false) == 0)
                {
                    // n wraps to 0 when it passes the value StringUtil.bj returns for boz. If that
                    // value is 5, n goes 5 → 6 → 0.
                    RuntimeFlags2.n += 1;
                    if (RuntimeFlags2.n > StringUtil.bj(RuntimeFlags2.boz))
                    {
                        RuntimeFlags2.n = 0;
                    }
                }

                if (StringCompare.a(InputState.Command, "PREVLIST", false) == 0)
                {
                    // Going back from 0 wraps to the upper value used by NEXTLIST, so both
                    // directions move through the same range.
                    RuntimeFlags2.n -= 1;
                    if (RuntimeFlags2.n < 0)
                    {
                        RuntimeFlags2.n = StringUtil.bj(RuntimeFlags2.boz);
                    }
                }

                // savedEntry is read again after n changes. The row has not been modified yet, so
                // it still holds the pre-switch contents.
                savedEntry = GameList.i[AppState.ol];

                // The first test that matches chooses the target: a non-empty i field makes a
                // category list, then a non-empty bpb, then a == 10000, then a == 1000. Any other
                // value of a is used as an index into EmulatorConfig.Emulators.
                if (StringCompare.a(RuntimeFlags2.boz[RuntimeFlags2.n].i, "", false) != 0)
                {
                    // redirect to list
                    AppState.mm = true;
                    AppState.te = false;
                    AppState.CurrentScreen = 1;
                    // The current row is replaced by a category-list row: the catlist marker goes
                    // in d and "0||||=" plus the category name goes in p. GameList.d mirrors e.
                    GameList.i[AppState.ol].e = RuntimeFlags2.boz[RuntimeFlags2.n].i;
                    GameList.d = GameList.i[AppState.ol].e;
                    GameList.i[AppState.ol].d = "||catlist||";
                    GameList.i[AppState.ol].p = "0" + "||||=" + RuntimeFlags2.boz[RuntimeFlags2.n].i;
                    GameList.i[AppState.ol].s = "90349";
                    AppState.MediaType = "";
                }
                // internal application (or web link)
                else if (StringCompare.a(RuntimeFlags2.boz[RuntimeFlags2.n].bpb, "", false) != 0)
                {
                    AppState.CurrentScreen = 8;
                    // For OTHERLIST the target comes from the entry's e and c fields. For any
                    // other bpb value, bpb itself goes into p.
                    if (StringCompare.a(RuntimeFlags2.boz[RuntimeFlags2.n].bpb, "OTHERLIST", false) == 0)
                    {
                        GameList.i[AppState.ol].p = RuntimeFlags2.boz[RuntimeFlags2.n].e;
                        GameList.i[AppState.ol].d = RuntimeFlags2.boz[RuntimeFlags2.n].c;
                        // The display text in e and GameList.d is copied from the entry's d field
                        // only when e is set. Otherwise the row keeps its old e.
                        if (RuntimeFlags2.e)
                        {
                            GameList.i[AppState.ol].e = RuntimeFlags2.boz[RuntimeFlags2.n].d;
                            GameList.d = RuntimeFlags2.boz[RuntimeFlags2.n].d;
                        }
                    }
                    else
                    {
                        GameList.i[AppState.ol].p = RuntimeFlags2.boz[RuntimeFlags2.n].bpb;
                        GameList.i[AppState.ol].d = RuntimeFlags2.boz[RuntimeFlags2.n].c;
                        if (RuntimeFlags2.e)
                        {
                            GameList.i[AppState.ol].e = RuntimeFlags2.boz[RuntimeFlags2.n].d;
                            GameList.d = RuntimeFlags2.boz[RuntimeFlags2.n].d;
                        }
                    }

                    AppState.mm = true;
                    AppState.te = false;
                }
                // control options (power restart browse setup)
                else if (RuntimeFlags2.boz[RuntimeFlags2.n].a == 10000)
                {
                    // a == 10000 turns the row into the fixed STARTCONTROL marker with d set to
                    // CONTROL. When e is set, the row's e and GameList.d are cleared.
                    AppState.CurrentScreen = 8;
                    GameList.i[AppState.ol].p = "-|-STARTCONTROL-|-";
                    GameList.i[AppState.ol].d = "CONTROL";

                    if (RuntimeFlags2.e)
                    {
                        GameList.i[AppState.ol].e = "";
                        GameList.d = "";
                    }

                    AppState.mm = true;
                    AppState.te = false;
                }
                // Daphne
                else if (RuntimeFlags2.boz[RuntimeFlags2.n].a == 1000)
                {
                    // a == 1000 gives a fixed marker row whose d equals its p. Its text comes from
                    // Resources.AppSettings.fu.
                    AppState.CurrentScreen = 8;
                    GameList.i[AppState.ol].p = "-|-Daphne-|-";
                    GameList.i[AppState.ol].d = GameList.i[AppState.ol].p;

                    if (RuntimeFlags2.e)
                    {
                        GameList.i[AppState.ol].e = Resources.AppSettings.fu;
                        GameList.d = Resources.AppSettings.fu;
                    }

                    AppState.mm = true;
                    AppState.te = false;
                }
                else
                {
                    AppState.CurrentScreen = 8;
                    GameList.i[AppState.ol].p = "-|-Emu-|-";
                    GameList.i[AppState.ol].d = GameList.i[AppState.ol].p;
                    if (RuntimeFlags2.e)
                    {
                        // a is converted to int and used directly as the index into Emulators, so
                        // any boz entry that reaches this branch must hold a valid emulator index.
                        GameList.i[AppState.ol].e = EmulatorConfig.Emulators[Convert.ToInt32(RuntimeFlags2.boz[RuntimeFlags2.n].a)].aj;
                        GameList.d = EmulatorConfig.Emulators[Convert.ToInt32(RuntimeFlags2.boz[RuntimeFlags2.n].a)].aj;
                    }

                    AppState.mm = true;
                    AppState.te = false;
                    // u and ac both receive the same value of a.
                    GameList.i[AppState.ol].u = RuntimeFlags2.boz[RuntimeFlags2.n].a;
                    GameList.i[AppState.ol].ac = RuntimeFlags2.boz[RuntimeFlags2.n].a; // emulator identification (for sound module)
                }

                // Begin playing the selection.
                AppState.oa = 0.0d;
                // oa is reset and ps is set to 2 before the row is activated.
                AppState.ps = 2;
                bool wasMenuItem = AppState.mm;
                ActivateSelectedItem(true, true);
                // When e is set, the rewritten row is copied to GameList.f and the list slot gets
                // savedEntry back, so the visible list still shows its original row after
                // activation.
                if (RuntimeFlags2.e & wasMenuItem)
                {
                    GameList.f = GameList.i[AppState.ol];
                    GameList.i[AppState.ol] = savedEntry;
                }

                // Both command fields are cleared and ResetInputState runs, so this input is not
                // handled again.
                MediaPaths.ap = false;
                InputState.PendingCommand = "";
                InputState.Command = "";
                ResetInputState();

            }
        }
    }
    /// <summary>
    /// Applies one navigation command to the pair ol / nk. Rows nk through nk + ny - 3 count as
    /// visible, and ol moves within 1..ListCount. nm and no are stepped by nl, and sn or sf let
    /// moves past either end wrap around.
    /// </summary>
    private void HandleNavigationInput()
    {
        // UP KEY
        if (StringCompare.a(InputState.Command, "UP", false) == 0)
        {
            // UP moves ol back one row. When ol becomes nk - 1 it has left the visible range, so
            // nk follows it. Example: nk = 5, ol = 5 gives ol = 4, and 4 - 5 = -1, so nk becomes
            // 4.
            if (AppState.ol > 1)
            {
                HideCursorIfIdle();
                if (AppState.ol > 1)
                {
                    // ResetListState runs before ol changes, so om receives the row being left.
                    ResetListState();
                    AppState.ol -= 1;
                    // Scroll if the selected item is at the top of the list
                    if (AppState.ol - AppState.nk == -1)
                    {
                        AppState.nk -= 1;
                        // nm only grows while it is below three times nl, but no is reduced on
                        // every scroll.
                        if (AppState.nm < AppState.nl * 3.0d)
                        {
                            AppState.nm += AppState.nl;
                        }

                        AppState.no -= AppState.nl;
                    }
                    else if (AppState.sf)
                    {
                        // Hack to scroll list under selection bar if required
                        if (AppState.sf)
                        {
                            AppState.nm += AppState.nl;
                            AppState.no -= AppState.nl;
                        }
                    }
                }
            }
            else if (AppState.sn | AppState.sf)
            {
                // Scroll to top and select end of list

                // Hack to scroll list under selection bar if required
                if (AppState.sf)
                {
                    if (AppState.nm < AppState.nl * 3.0d)
                    {
                        AppState.nm += AppState.nl;
                    }

                    AppState.no -= AppState.nl;
                }
                else
                {
                    // Without sf the offsets are zeroed rather than stepped.
                    AppState.nm = 0.0d;
                    AppState.no = 0.0d;
                }

                HideCursorIfIdle();
                AppState.nk = Convert.ToInt32(AppState.ListCount - (AppState.ny - 3));
                if (AppState.nk < 1)
                {
                    AppState.nk = 1;
                }

                AppState.ol = AppState.ListCount;
                // ResetListState runs after ol is set, so om receives the new end row here, unlike
                // the single-step case.
                ResetListState();
            }
        }

        // HANDLE MOUSE CLICKS ///////////////////
        if (StringCompare.a(InputState.Command, "MOUSEUP", false) == 0 && AppState.ol > 1 && AppState.nk > 1)
        {
            HideCursorIfIdle();
            if (AppState.ol > 1 && AppState.nk > 1)
            {
                ResetListState();
                AppState.ol -= 1;
                AppState.nk -= 1;
                AppState.nm = 0.0d;
                if (AppState.ol - AppState.nk == -1)
                {
                    AppState.nk -= 1;
                    AppState.nm = 0.0d;
                }
            }
        }

        // DOWN KEY
        if (StringCompare.a(InputState.Command, "DOWN", false) == 0)
        {
            if (AppState.ol < AppState.ListCount)
            {
                HideCursorIfIdle();
                if (AppState.ol < AppState.ListCount)
                {
                    ResetListState();
                    AppState.ol += 1;
                    if (AppState.ol - AppState.nk > AppState.ny - 3)
                    {
                        AppState.nk += 1;
                        // nm is reduced only while its absolute value is below three times nl,
                        // which is the same limit as the UP path with the sign reversed.
                        if (Math.Abs(AppState.nm) < AppState.nl * 3.0)
                        {
                            AppState.nm -= AppState.nl;
                        }
                    }
                    else if (AppState.sf)
                    {
                        if (Math.Abs(AppState.nm) < AppState.nl * 3.0)
                        {
                            AppState.nm -= AppState.nl;
                        }
                    }
                }
            }
            else if (AppState.sn | AppState.sf)
            {
                // Scroll to top and select end of list
                HideCursorIfIdle();
                AppState.nk = 1;
                // Hack to scroll list under selection bar if required
                if (AppState.sf)
                {
                    if (Math.Abs(AppState.nm) < AppState.nl * 3.0d)
                    {
                        AppState.nm -= AppState.nl;
                    }
                }
                else
                {
                    AppState.nm = 0.0d;
                }

                AppState.ol = 1;
                ResetListState();
            }
        }

        // HANDLE MOUSE CLICKS ///////////////////
        if (StringCompare.a(InputState.Command, "MOUSEDOWN", false) == 0 && AppState.nk < AppState.ListCount && AppState.ol < AppState.ListCount)
        {
            HideCursorIfIdle();
            if (AppState.ol < AppState.ListCount)
            {
                ResetListState();
                AppState.ol += 1;
                AppState.nk += 1;
                AppState.nm = 0.0d;
                if (AppState.ol - AppState.nk > AppState.ny - 3)
                {
                    AppState.nk += 1;
                    AppState.nm = 0.0d;
                }
            }
        }
        ////SPEED UP NAVIGATION THROUGH ALPHABET
        ///////////////////////////////////
        if (AppState.na != 10 & AppState.CurrentScreen != 30 & AppState.CurrentScreen != 1170 & AppState.CurrentScreen != 45 & AppState.CurrentScreen != 8 & AppState.CurrentScreen != 7 & AppState.CurrentScreen != 29 & AppState.CurrentScreen != 60 & StringCompare.a(GameList.i[1].d, "", false) != 0)
        {
            if (StringCompare.a(InputState.Command, "ALPHAPAGEDOWN", false) == 0)
            {
                AppHost.j.e = true;
                // The letter key of row ol's e, as produced by StringUtil.s over the aj/ap result,
                // is compared with that of "z". If it is below, the code scans for the next letter
                // group; otherwise it jumps to the last row.
                if ((StringUtil.s(StringUtil.aj(StringUtil.ap(GameList.i[AppState.ol].e, 1, 1))) < StringUtil.s("z")))
                {
                    int loopTo = StringUtil.bj(GameList.i);
                    string currentLetter;
                    // Rows whose key is below that of "a" count as one group. currentLetter is set
                    // one below "a", so the scan stops at the first row keyed at "a" or later.
                    if (StringUtil.s(StringUtil.aj(StringUtil.ap(GameList.i[AppState.ol].e, 1, 1))) < StringUtil.s("a"))
                    {
                        currentLetter = StringUtil.v(StringUtil.s("a") - 1);
                    }
                    else
                    {
                        currentLetter = StringUtil.aj(StringUtil.ap(GameList.i[AppState.ol].e, 1, 1));
                    }

                    // The forward scan ends at the first row with empty e. The first row whose key
                    // is at least currentLetter + 1 becomes both ol and nk. If no row qualifies,
                    // nothing moves.
                    for (int index = 1; index <= loopTo; index++)
                    {
                        if (StringCompare.a(GameList.i[index].e, "", false) == 0)
                        {
                            break;
                        }

                        if (StringUtil.s(StringUtil.aj(StringUtil.ap(GameList.i[index].e, 1, 1))) >= StringUtil.s(currentLetter) + 1)
                        {
                            AppState.nk = index;
                            HideCursorIfIdle();
                            ResetListState();
                            AppState.ol = index;
                            break;
                        }
                    }
                }
                else if (AppState.nk != AppState.ListCount | AppState.ol != AppState.ListCount)
                {
                    HideCursorIfIdle();
                    ResetListState();
                    AppState.nk = Convert.ToInt32(AppState.ListCount);
                    AppState.ol = Convert.ToInt32(AppState.ListCount);
                }
            }

            if (StringCompare.a(InputState.Command, "ALPHAPAGEUP", false) == 0)
            {
                AppHost.j.e = true;
                AppHost.j.d = true;
                // ALPHAPAGEUP acts when the current key is past "a", or when the previous row is
                // keyed "a". Otherwise it falls through to jumping to row 1.
                if ((StringUtil.s(StringUtil.aj(StringUtil.ap(GameList.i[AppState.ol].e, 1, 1))) > StringUtil.s("a")) | StringCompare.a(StringUtil.aj(StringUtil.ap(GameList.i[AppState.ol - 1].e, 1, 1)), "a", false) == 0)
                {
                    string nextLetter;
                    // If the previous row has the same letter, the selection is inside a group and
                    // nextLetter is that letter + 1, which targets the start of the current group.
                    // If not, the selection is already at a group start and nextLetter is the
                    // current letter, which targets the previous group.
                    if (StringCompare.a(StringUtil.aj(StringUtil.ap(GameList.i[AppState.ol].e, 1, 1)), StringUtil.aj(StringUtil.ap(GameList.i[AppState.ol - 1].e, 1, 1)), false) == 0)
                    {
                        nextLetter = StringUtil.v(StringUtil.s(StringUtil.aj(StringUtil.ap(GameList.i[AppState.ol].e, 1, 1))) + 1);
                    }
                    else
                    {
                        nextLetter = StringUtil.aj(StringUtil.ap(GameList.i[AppState.ol].e, 1, 1));
                    }

                    // Scanning from the end, the first non-empty row keyed at or below nextLetter
                    // - 1 gives the target letter. The inner forward scan then finds the first row
                    // with that key. Example: in the middle of the "c" rows, nextLetter is "d", so
                    // the jump lands on the first "c" row.
                    for (int outer = StringUtil.bj(GameList.i); outer >= 1; outer -= 1)
                    {
                        if (StringCompare.a(GameList.i[outer].e, "", false) != 0)
                        {
                            if (StringUtil.s(StringUtil.aj(StringUtil.ap(GameList.i[outer].e, 1, 1))) <= StringUtil.s(nextLetter) - 1)
                            {
                                // For top of the letter
                                int loopTo1 = StringUtil.bj(GameList.i);
                                for (var inner = 1; inner <= loopTo1; inner++)
                                {
                                    if (StringUtil.s(StringUtil.aj(StringUtil.ap(GameList.i[outer].e, 1, 1))) == StringUtil.s(StringUtil.aj(StringUtil.ap(GameList.i[inner].e, 1, 1))))
                                    {
                                        HideCursorIfIdle();
                                        ResetListState();
                                        AppState.nk = inner;
                                        AppState.ol = inner;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (AppState.nk != 1 | AppState.ol != 1)
                {
                    HideCursorIfIdle();
                    ResetListState();
                    AppState.nk = 1;
                    AppState.ol = 1;
                }
            }
        }

        // Page DOWN
        if (StringCompare.a(InputState.Command, "PAGEDOWN", false) == 0 | StringCompare.a(InputState.Command, "PAGEDOWNARROW", false) == 0)
        {
            // PAGEDOWN and PAGEDOWNARROW share one path. The only difference is that the arrow
            // form skips HideCursorIfIdle.
            AppHost.j.e = true;
            AppHost.j.d = true;
            if (AppState.ol < AppState.ListCount)
            {
                if (AppState.nk < AppState.ListCount - (AppState.ny - 3) & AppState.ol != AppState.ListCount)
                {
                    // If ol is already on the last visible row, or d or e is set, both ol and nk
                    // advance by nz - 2. Otherwise ol first moves to the last visible row.
                    // Example: nk = 1, ny = 10, nz = 10, ol = 8 gives ol = 16 and nk = 9.
                    if (AppState.ol == AppState.nk + (AppState.ny - 3) | RuntimeFlags2.d | RuntimeFlags2.e)
                    {
                        if (StringCompare.a(InputState.Command, "PAGEDOWNARROW", false) != 0)
                        {
                            HideCursorIfIdle();
                        }

                        ResetListState();
                        AppState.ol += AppState.nz - 2;
                        AppState.nk += AppState.nz - 2;
                        // Both are clamped so neither passes ListCount. If either overshoots, both
                        // are set to ListCount.
                        if (AppState.ol > AppState.ListCount)
                        {
                            AppState.ol = AppState.ListCount;
                        }

                        if (AppState.nk > AppState.ListCount | AppState.ol > AppState.ListCount)
                        {
                            AppState.nk = AppState.ListCount;
                            AppState.ol = AppState.ListCount;
                        }
                    }
                    else
                    {
                        if (StringCompare.a(InputState.Command, "PAGEDOWNARROW", false) != 0)
                        {
                            HideCursorIfIdle();
                        }

                        ResetListState();
                        AppState.ol = AppState.nk + (AppState.ny - 3);
                    }
                }
                else
                {
                    if (StringCompare.a(InputState.Command, "PAGEDOWNARROW", false) != 0)
                    {
                        HideCursorIfIdle();
                    }

                    ResetListState();
                    AppState.ol = AppState.ListCount;
                }
            }
            else if (AppState.sn | AppState.sf & !(AppState.ol == 1))
            {
                // Scroll to top and select end of list
                HideCursorIfIdle();
                AppState.nk = 1;
                AppState.ol = 1;
                ResetListState();
            }
        }

        if (StringCompare.a(InputState.Command, "END", false) == 0)
        {
            AppHost.j.e = true;
            AppHost.j.d = true;
            // END moves both ol and nk to ListCount unless both are already there.
            if (!((AppState.ol == AppState.ListCount) & (AppState.nk == AppState.ListCount)))
            {
                ResetListState();
                HideCursorIfIdle();
                AppState.ol = Convert.ToInt32(AppState.ListCount);
                AppState.nk = Convert.ToInt32(AppState.ListCount);
            }
        }

        // Page UP
        if (StringCompare.a(InputState.Command, "PAGEUP", false) == 0 || StringCompare.a(InputState.Command, "PAGEUPARROW", false) == 0)
        {
            AppHost.j.e = true;
            AppHost.j.d = true;
            // if item isnt already at the top
            if (AppState.ol > 1)
            {
                // Past the first page, the first press moves ol to the top visible row nk and
                // returns, unless d or e is set.
                if (AppState.ol > AppState.ny - 1)
                {
                    // if item isnt already at the top of the page (add or plus.ini user) then select top of page
                    if (AppState.ol != AppState.nk & !RuntimeFlags2.d & !RuntimeFlags2.e)
                    {
                        if (StringCompare.a(InputState.Command, "PAGEUPARROW", false) != 0)
                        {
                            HideCursorIfIdle();
                        }

                        ResetListState();
                        AppState.ol = Convert.ToInt32(AppState.nk);
                        return;
                    }

                    if (StringCompare.a(InputState.Command, "PAGEUPARROW", false) != 0)
                    {
                        HideCursorIfIdle();
                    }

                    ResetListState();
                    // The next press moves ol and nk back by nz - 2 each, clamped at 1. Example:
                    // ol = 30, nk = 25, nz = 10 first gives ol = 25, then ol = 17 and nk = 17.
                    AppState.ol = Convert.ToInt32(AppState.ol - AppState.nz + 2);
                    AppState.nk = Convert.ToInt32(AppState.nk - AppState.nz + 2);
                    if (AppState.ol < 1)
                    {
                        AppState.ol = 1;
                    }

                    if (AppState.nk < 1)
                    {
                        AppState.nk = 1;
                        return;
                    }
                }
                else
                {
                    // Load top page
                    if (StringCompare.a(InputState.Command, "PAGEUPARROW", false) != 0)
                    {
                        HideCursorIfIdle();
                    }

                    ResetListState();
                    AppState.nk = 1;
                    AppState.ol = 1;
                    return;
                }
            }
            else if (AppState.sn | AppState.sf)
            {
                // Scroll to top and select end of list
                HideCursorIfIdle();
                AppState.nk = Convert.ToInt32(AppState.ListCount - (AppState.ny - 3));
                // nk can only exceed ListCount when ny is below 3.
                if (AppState.nk > AppState.ListCount)
                {
                    AppState.nk = Convert.ToInt32(AppState.ListCount);
                }

                if (AppState.nk < 1)
                {
                    AppState.nk = 1;
                }

                AppState.ol = Convert.ToInt32(AppState.ListCount);
                ResetListState();
            }
        }
    }
    /// <summary>
    /// Returns false when any of d, e, j or tp is set, or when ProcessLauncher.g() returns true.
    /// Otherwise it returns the cached enabled flag from CustomMenu.ini. The | operators do not
    /// short-circuit, so g() is called on every check.
    /// </summary>
    private bool IsCustomMenuEnabled()
    {
        bool returnval;
        if (RuntimeFlags2.d | RuntimeFlags2.e | RuntimeFlags2.j | AppState.tp | ProcessLauncher.g())
        {
            returnval = false;
        }
        else
        {
            // CustomMenuState.a marks the file as read. It is set before reading, so the file is
            // loaded at most once per run, whether or not the menu turns out to be enabled.
            if (!CustomMenuState.a)
            {
                CustomMenuState.a = true;
                {
                    var withBlock = new IniFile(AppState.AppPath + @"\CONFIG\CustomMenu.ini");
                    // General/Enabled defaults to the text "False" and is converted by
                    // ProcessLauncher.cgb into CustomMenuState.b.
                    CustomMenuState.b = ProcessLauncher.cgb(withBlock.a("General", "Enabled", "False"));
                    if (CustomMenuState.b)
                    {
                        int i = 0;
                        // Titles are only loaded when the menu is enabled. There are 101 entries:
                        // entry 0 is ROOT's Title and entries 1..100 are the TITLE values of
                        // sections MENU_1 through MENU_100.
                        CustomMenuState.c = new string[101];
                        CustomMenuState.c[0] = withBlock.a("ROOT", "Title", "");
                        i = 1;
                        do
                        {
                            CustomMenuState.c[i] = withBlock.c("MENU_" + i.ToString(), "TITLE");
                            i += 1;
                        }
                        while (i <= 100);
                    }
                }
            }

            returnval = CustomMenuState.b;


        }

        return returnval;
    }
    /// <summary>
    /// Called on every selection change. It plays the key sound, and in the listed screens it sets
    /// ov to 1. It resets timers and stores the previous selection in om.
    /// </summary>
    private void ResetListState()
    {
        // Same effect as key press (Turn On Sound Module)
        SoundPlayer.a(ref SoundPlayer.v);
        if (AppState.CurrentScreen == 40 | AppState.CurrentScreen == 110 | AppState.CurrentScreen == 410 | AppState.CurrentScreen == 1005 | AppState.CurrentScreen == 111 | AppState.CurrentScreen == 112 | AppState.CurrentScreen == 113 | AppState.CurrentScreen == 114 | AppState.CurrentScreen == 115 | AppState.CurrentScreen == 116 | AppState.CurrentScreen == 117 | AppState.CurrentScreen == 10 | AppState.CurrentScreen == 11 | AppState.CurrentScreen == 12 | AppState.CurrentScreen == 12 | AppState.CurrentScreen == 14 | AppState.CurrentScreen == 15 | AppState.CurrentScreen == 17 | AppState.CurrentScreen == 17 | AppState.CurrentScreen == 601 | AppState.CurrentScreen == 16 | AppState.CurrentScreen == 18 | AppState.CurrentScreen == 2013)
        {
            AppState.ov = 1;
        }

        // RuntimeFlags2.x is set from boy here, the same assignment ProcessLaunchListInput makes
        // before switching lists.
        RuntimeFlags2.x = RuntimeFlags2.boy;

        AppState.em = 0d;
        // om takes ol as it is at call time, so callers that call this before changing ol record
        // the row being left.
        AppState.om = AppState.ol;
    }

    /// <summary>
    /// Advances the rotation angle and sets the world, view and projection matrices for the next
    /// draw. It must run inside the scene, before DrawMeshSubsets.
    /// </summary>
    protected void UpdateTransforms()
    {
        // The yaw angle is in radians and grows by 0.016 per call, so one full turn takes about 2π
        // / 0.016 ≈ 393 calls.
        AppState.my += Convert.ToSingle(0.016d);

        // Not sure why the previous got such a high reading - for safety moved this to 
        // here (i.e. once to keep reading within bounds)
        if (AppState.my > 16777213.0F)
        {
            // Once past the threshold the angle goes back to 0, which keeps it bounded no matter
            // how long the program runs.
            AppState.my = 0.0F;
        }

        float xhor = 0.0F;

        AppHost.e.SetTransform(TransformState.World, Matrix.RotationYawPitchRoll(AppState.my, xhor, 0.0F));

        // The camera sits at z = -5.1, looks at the origin with Y up, and uses a 45° field of
        // view, aspect ratio 1, and near and far planes at 1 and 10.
        AppHost.e.SetTransform(TransformState.View, Matrix.LookAtLH(new Vector3(0.0F, 0.0F, -5.1F), new Vector3(0.0F, 0.0F, 0.0F), new Vector3(0.0F, 1.0F, 0.0F)));
        AppHost.e.SetTransform(TransformState.Projection, Matrix.PerspectiveFovLH((float)(Math.PI * 0.25d), 1.0F, 1.0F, 10.0F));
    }
    /// <summary>
    /// Sets up one white directional light in slot 0 with zero ambient colour. Lighting is switched
    /// on through NotifierCore.ad(), while the light itself is set through AppHost.e.
    /// </summary>
    protected void SetupLighting()
    {
        AppHost.NotifierCore.ad().SetRenderState(SharpDX.Direct3D9.RenderState.Lighting, true);
        var light = default(SlimDX.Direct3D9.Light);
        light.Diffuse = (Color4)Color.White;
        // background diffuse
        light.Specular = (Color4)Color.White;
        // specular hilighting
        light.Type = SlimDX.Direct3D9.LightType.Directional;
        // The direction vector (-1, -1, 3) points down, to the left and along +Z, away from the
        // camera at z = -5.1.
        light.Direction = new Vector3(-1.0F, -1.0F, 3.0F);

        // turn on
        AppHost.e.SetLight(0, light);
        AppHost.NotifierCore.ad().EnableLight(0, true);

        // (R,G,B,Alpha from 0 - 1)
        AppHost.NotifierCore.ad().SetRenderState(SharpDX.Direct3D9.RenderState.Ambient, Color.FromArgb(0, 0, 0).ToArgb());
    }
    // Renders our Mesh object in Render() 
    protected void DrawMeshSubsets(ref Material[] materials, ref Texture[] textures, ref Mesh mesh)
    {
        AppHost.e.VertexFormat = mesh.VertexFormat;

        // The first pass culls clockwise faces, which Direct3D treats as front faces by default,
        // so it draws the back faces, with depth writes off.
        AppHost.e.SetRenderState(RenderState.CullMode, SharpDX.Direct3D9.Cull.Clockwise);

        AppHost.e.SetRenderState(RenderState.ZWriteEnable, false);

        // Enable Alpha blending. 
        AppHost.e.SetRenderState(RenderState.AlphaBlendEnable, true);

        if (materials is not null)
        {
            var loopTo = materials.Length - 1;
            for (int i = 0; i <= loopTo; i++)
            {
                if (textures is not null)
                {
                    if (textures[i] is not null)
                    {
                        var currentAlpha = DisplayInfo.e[i];
                        // Each TextureKind case binds textures[i] to stage 0.
                        switch (currentAlpha)
                        {
                            case DisplayInfo.TextureKind.a:
                                {
                                    AppHost.e.SetTexture(0, textures[i]);
                                    break;
                                }

                            case DisplayInfo.TextureKind.b:
                                {
                                    AppHost.e.SetTexture(0, textures[i]);
                                    break;
                                }

                            default:
                                {
                                    AppHost.e.SetTexture(0, textures[i]);
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    AppHost.e.SetTexture(0, null);
                }

                AppHost.e.Material = materials[i];
                mesh.DrawSubset(i);
            }
        }
        // The second pass culls counterclockwise faces and writes depth, so the front faces are
        // blended over the back faces drawn in the first pass.
        AppHost.e.SetRenderState(RenderState.CullMode, SharpDX.Direct3D9.Cull.Counterclockwise);

        AppHost.e.SetRenderState(RenderState.ZWriteEnable, true);

        if (materials is not null)
        {
            var loopTo1 = materials.Length - 1;
            for (int i = 0; i <= loopTo1; i++)
            {
                // In this pass the material and draw call sit inside the textures null check, so
                // with no texture array only the first pass draws.
                if (textures is not null)
                {
                    if (textures[i] is not null)
                    {
                        switch (DisplayInfo.e[i])
                        {
                            case DisplayInfo.TextureKind.a:
                                {
                                    AppHost.e.SetTexture(0, textures[i]);
                                    break;
                                }

                            case DisplayInfo.TextureKind.b:
                                {
                                    AppHost.e.SetTexture(0, textures[i]);
                                    break;
                                }

                            default:
                                {
                                    AppHost.e.SetTexture(0, textures[i]);
                                    break;
                                }
                        }
                    }
                    else

                        AppHost.e.SetTexture(0, null);
                    AppHost.e.Material = materials[i];
                    mesh.DrawSubset(i);
                }
            }
        }

        // Remove Texture -> important for backsurface
        AppHost.e.SetTexture(0, null);
        AppHost.e.SetRenderState(RenderState.AlphaBlendEnable, false);
    }
    /// <summary>
    /// Draws one mesh frame and returns true if it did, or if the recovery path restored
    /// DisplayInfo.j. Every exception is swallowed and the method returns false.
    /// </summary>
    private bool TryRenderFrame()
    {
        try
        {
            if (Painter is not null & DisplayInfo.i is not null & DisplayInfo.g is not null & Painter is not null)
            {
                bool canRender = false;
                // Rendering is allowed when bs is null, when bs is not alive, or when fewer than
                // 25 ticks have passed since bz.
                if (AppState.bs is null)
                {
                    canRender = true;
                }
                else if (!AppState.bs.IsAlive | ReadTickCount() - AppState.bz < 25)
                {
                    canRender = true;
                }

                // The later checks can only veto rendering. It is blocked while MediaPaths.c is
                // alive, or for 10 ticks after MediaPaths.b when c has stopped, and also when
                // NotifierCore or its ad() device is missing, or when af() or bl() returns true.
                if (MediaPaths.c is not null && MediaPaths.b != 0 && ReadTickCount() - MediaPaths.b < 10 & !MediaPaths.c.IsAlive)
                {
                    canRender = false;
                }

                if (MediaPaths.c is not null && MediaPaths.c.IsAlive)
                {
                    canRender = false;
                }

                if (AppHost.NotifierCore is null)
                {
                    canRender = false;
                }

                if (AppHost.NotifierCore is not null)
                {
                    if (AppHost.NotifierCore.ad() is null)
                    {
                        canRender = false;
                    }

                    if (AppHost.NotifierCore.af())
                    {
                        canRender = false;
                    }

                    if (AppHost.NotifierCore.bl())
                    {
                        canRender = false;
                    }

                    if (canRender)
                    {
                        // DisplayInfo.j is taken from bp() once and reused on every frame as the
                        // value passed back to bq after drawing.
                        if (DisplayInfo.j is null)
                        {
                            DisplayInfo.j = AppHost.NotifierCore.bp();
                        }

                        try
                        {
                            AppHost.NotifierCore.bq(Painter.cch);
                            // The target is cleared to transparent black and the depth buffer to
                            // 1.0 before the scene begins.
                            AppHost.NotifierCore.ad().Clear(SharpDX.Direct3D9.ClearFlags.Target | SharpDX.Direct3D9.ClearFlags.ZBuffer, new SharpDX.Mathematics.Interop.RawColorBGRA(0, 0, 0, 0), 1.0F, 0);
                            AppHost.NotifierCore.ad().BeginScene();
                            UpdateTransforms();
                            SetupLighting();
                            DrawMeshSubsets(ref DisplayInfo.h, ref DisplayInfo.i, ref DisplayInfo.g);
                            AppHost.NotifierCore.ad().EndScene();
                            AppHost.NotifierCore.bq(DisplayInfo.j);
                            return true;
                        }
                        catch (Exception)
                        {
                            // If drawing fails, the scene is ended if possible and bq is still
                            // called with j, so the state from before the frame is put back.
                            try
                            {
                                AppHost.NotifierCore.ad().EndScene();
                            }
                            catch (Exception)
                            {
                            }

                            try
                            {
                                if (DisplayInfo.j is not null)
                                {
                                    AppHost.NotifierCore.bq(DisplayInfo.j);
                                    return true;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }

        return false;
    }
    /// <summary>
    /// With linkOnly false, rebuilds GameList.i from a feed: an optional blank separator, title
    /// rows, description rows and a link row for each item, and returns null. With linkOnly true it
    /// leaves the list alone and returns the rewritten link of the first item, or an empty string
    /// when there are none.
    /// </summary>
    private string LoadFeedItems(string feedUrl, string listTitle, bool linkOnly)
    {
        string returnval = default;
        if (!linkOnly)
        {
            GameList.ClearGameList();
        }

        int i = 1;
        var scratch = new object();
        DataSet dataset;
        var db = new FeedReader();
        // A false result from db.a skips all item processing. A non-linkOnly call then falls
        // through to the placeholder check.
        if (db.a(feedUrl, true))
        {
            dataset = new DataSet();
            dataset = db.chy();
            // items
            var loopTo = dataset.Tables["items"].Rows.Count - 1;
            for (int j = 0; j <= loopTo; j++)
            {
                if (!linkOnly)
                {
                    // Every item after the first starts with a blank separator row. Because its e
                    // is only a space, the later back-up steps may overwrite it.
                    if (j > 0)
                    {
                        GameList.i[i].e = " ";
                        GameList.i[i].d = "||TEXT||";
                        GameList.i[i].p = feedUrl;
                        i += 1;
                    }

                    // After ru is called on the stripped title, each element of AppState.kj
                    // becomes one title row carrying the item link, the channel title and the item
                    // title.
                    ru(AppState.sx, 10, rr(StripRedirects(dataset.Tables["items"].Rows[j]["title"].ToString() + " ", @"<a href>", @"http:<P></P><BR></TD><BR />")), -1);

                    foreach (var d in AppState.kj)
                    {
                        scratch = d;
                        GameList.i[i].e = scratch.ToString() + " ";
                        // One fixed link prefix in the item link is replaced by another before it
                        // is stored. The same replacement is used for the link row and the
                        // linkOnly result.
                        GameList.i[i].d = StringUtil.ar(dataset.Tables["items"].Rows[j]["link"].ToString(), "http://www.youtube.com/watch?v=", "https://media.example/youtubefullscreen_4.aspx?v=");
                        GameList.i[i].i = rr(dataset.Tables["channel"].Rows[0]["title"].ToString());
                        GameList.i[i].s = rr(StripRedirects(dataset.Tables["items"].Rows[j]["title"].ToString() + " ", @"<a href>", @"<P></P><BR></TD><BR />"));
                        GameList.i[i].p = feedUrl;
                        i += 1;
                    }

                    // StringUtil.bsz is removed from the description and then appended once, and
                    // the text is broken into sr on it. The appended separator gives the last line
                    // an end marker.
                    string[] sr = StringUtil.av(rr(StripRedirects(StringUtil.ar(dataset.Tables["items"].Rows[j]["description"].ToString(), StringUtil.bsz, "") + " " + StringUtil.bsz, @"<a href>", "<LI><P></P><BR></TD><BR /><BR/></LI>")), StringUtil.bsz);
                    int lineCount = StringUtil.bj(sr);
                    AppState.gx = 0;
                    // AppState.gx is a shared field used as the loop counter, so it is left at
                    // lineCount + 1 after the loop.
                    while (AppState.gx <= lineCount)
                    {
                        // Lines that reduce to empty after the three StringUtil.ar calls and ay
                        // are skipped.
                        if (StringCompare.a(StringUtil.ay(StringUtil.ar(StringUtil.ar(StringUtil.ar(sr[AppState.gx], " ", ""), StringUtil.bsy, ""), StringUtil.bsv, "")), "", false) != 0)
                        {
                            ru(AppState.sx, 10, sr[AppState.gx], -1);
                            foreach (var d in AppState.kj)
                            {
                                scratch = d;
                                // If the previous row's e is blank once spaces are removed, i
                                // steps back so the blank row is overwritten and blank rows do not
                                // pile up.
                                if (StringCompare.a(StringUtil.ar(GameList.i[i - 1].e, " ", ""), "", false) == 0)
                                {
                                    i -= 1;
                                }

                                GameList.i[i].e = StringUtil.ay(scratch.ToString() + " ");
                                GameList.i[i].d = "||TEXT||";
                                GameList.i[i].i = rr(dataset.Tables["channel"].Rows[0]["title"].ToString());
                                GameList.i[i].s = rr(StripRedirects(dataset.Tables["items"].Rows[j]["title"].ToString() + " ", @"<a href>", @"</P><BR></TD>"));
                                GameList.i[i].p = feedUrl;
                                i += 1;
                            }
                        }

                        AppState.gx += 1;
                    }
                }
                else
                {
                    returnval = StringUtil.ar(dataset.Tables["items"].Rows[j]["link"].ToString(), "http://www.youtube.com/watch?v=", "https://media.example/youtubefullscreen_4.aspx?v=");
                    return returnval;
                }

                // The link row reuses a trailing blank row the same way, then gets the link in d
                // and the item and channel titles.
                if (StringCompare.a(StringUtil.ar(GameList.i[i - 1].e, " ", ""), "", false) == 0)
                {
                    i -= 1;
                }

                GameList.i[i].d = StringUtil.ar(dataset.Tables["items"].Rows[j]["link"].ToString(), "http://www.youtube.com/watch?v=", "https://media.example/youtubefullscreen_4.aspx?v=");
                GameList.i[i].p = feedUrl;
                // Links that contain the replacement prefix or the other fixed prefix are labelled
                // with Resources.AppSettings.kf. Others are labelled with listTitle.
                if (StringUtil.af(GameList.i[i].d, "https://media.example/youtubefullscreen_4.aspx?v=") > 0 | StringUtil.af(GameList.i[i].d, "http://www.hulu.com/watch/") > 0)
                {
                    GameList.i[i].e = "[" + Resources.AppSettings.kf + "]";
                }
                else
                {
                    GameList.i[i].e = "[" + listTitle + "]";
                }

                GameList.i[i].i = rr(dataset.Tables["channel"].Rows[0]["title"].ToString());
                GameList.i[i].s = rr(StripRedirects(dataset.Tables["items"].Rows[j]["title"].ToString() + " ", @"<a href>", @"</P><BR></TD>"));

                // ListCount follows the last link row written. After the loop it points at the
                // final item's link row.
                AppState.ListCount = Convert.ToInt32(i);
                i += 1;
            }
        }

        if (linkOnly)
        {
            returnval = "";
        }
        else if (StringCompare.a(GameList.i[1].d, "", false) == 0)
        {
            GameList.i[1].d = "";
            if (StringCompare.a(listTitle, Resources.AppSettings.kf, false) == 0)
            {
                GameList.i[1].e = Resources.AppSettings.hw;
            }
            else
            {
                GameList.i[1].e = Resources.AppSettings.kk;
            }

            AppState.ListCount = 1;
        }

        return returnval;
    }
    /// <summary>
    /// Returns the 32-bit Program Files folder. A 64-bit process (IntPtr.Size 8), or a 32-bit
    /// process on 64-bit Windows where PROCESSOR_ARCHITEW6432 is set, reads ProgramFiles(x86). A
    /// 32-bit process on 32-bit Windows reads ProgramFiles. The result is null if the variable is
    /// missing.
    /// </summary>
    public string GetProgramFilesX86Path()
    {
        string path;
        if (8 == IntPtr.Size || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
        {
            path = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
        }
        else
        {
            path = Environment.GetEnvironmentVariable("ProgramFiles");
        }

        return path;
    }
}
