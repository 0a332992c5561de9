/*
 * Turns controller and keyboard input into calls that drive the host. Directions and buttons are
 * gathered into an au.InputState snapshot, then sent through KeyboardInput.q or as press/release
 * pairs through VideoDecoder.a, using the codes held in au.bhv.f. Button output, and direction
 * output outside keyboard mode, fires only on a change against the previous snapshot in
 * InputState.u. ApplyKeyboardMovement and ReadPlayerInput overwrite u at their end and
 * ReleaseHeldInputs reads it, so u must hold the last snapshot sent before a release pass. The
 * rest of the file checks key bindings and key presses, clears input before resuming, turns cursor
 * drift into list navigation, saves and restores list state around a pause, and tests for an
 * overlay or a live process. Controller loops share the global counter AppState.gx.
 */
using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Windows.Forms;

public partial class MainForm : Form {
    /// <summary>
    /// Builds one input snapshot from the controllers (only when InputState.z is set) and from the
    /// keyboard. Directions become KeyboardInput.q calls with code 1 and a signed offset of step,
    /// and the two buttons become press/release code pairs. Directions repeat on every call while
    /// held, but buttons fire only when they differ from InputState.u. result is never set, so the
    /// method returns false on every path, including after a swallowed exception.
    /// </summary>
    private bool ApplyKeyboardMovement(int step) {
        bool result = false;
        // Every flag starts false on each call and is only ever set to true, so several
        // controllers and the keyboard combine by OR: a left stick on any controller or the LEFT
        // key both set a.
        var state = default(global::au.InputState);
        try {
            if (global::InputState.z) {
                int len = StringUtil.bj(ControllerHelper.bhq);
                // The loop counter is the shared global AppState.gx, not a local, so other code
                // that reads gx sees it change. The bound is inclusive, so the StringUtil.bj
                // result is treated as the last index rather than a count.
                for (global::AppState.gx = 0; global::AppState.gx <= len; global::AppState.gx++) {
                    if (ControllerHelper.a(global::AppState.gx, false)) {
                        var buttons = AppOptions.bho;
                        // An axis must pass ±500 to count, which leaves a dead zone from -500 to
                        // 500; for example, c = -700 sets a, while c = 300 sets nothing. Axis c
                        // feeds a/c (the LEFT/RIGHT flags below), and axis d feeds bhz/b
                        // (UP/DOWN).
                        if (AppOptions.bhm.c < -500)
                            state.a = true;
                        if (AppOptions.bhm.c > 500)
                            state.c = true;
                        if (AppOptions.bhm.d < -500)
                            state.bhz = true;
                        if (AppOptions.bhm.d > 500)
                            state.b = true;
                        if (buttons[0])
                            state.e = true;
                        if (buttons[1])
                            state.f = true;
                    }
                }
            }

            // Animator.b(false) runs before the Animator.c key checks below. Each flag accepts any
            // of several key names, and a flag already set by a controller stays set.
            Animator.b(false);

            if (Animator.c("LEFT") || Animator.c("leftarrow") || Animator.c("numpad4"))
                state.a = true;
            if (Animator.c("RIGHT") || Animator.c("rightarrow") || Animator.c("numpad6"))
                state.c = true;
            if (Animator.c("UP") || Animator.c("uparrow") || Animator.c("numpad8"))
                state.bhz = true;
            if (Animator.c("DOWN") || Animator.c("downarrow") || Animator.c("numpad2"))
                state.b = true;
            if (Animator.c("leftcontrol") || Animator.c("d7"))
                state.e = true;
            if (Animator.c("leftalt") || Animator.c("l") || Animator.c("h"))
                state.f = true;

            // The offset goes in the second argument (x) and the third (y): b adds +step to y, bhz
            // adds -step, c adds +step to x and a adds -step. If opposite flags are both held,
            // both calls are sent, so with step 4, holding left and right sends -4 and +4 in the
            // same call.
            if (state.b)
                KeyboardInput.q(1, 0, step, 0, 0);
            if (state.bhz)
                KeyboardInput.q(1, 0, -step, 0, 0);
            if (state.c)
                KeyboardInput.q(1, step, 0, 0, 0);
            if (state.a)
                KeyboardInput.q(1, -step, 0, 0, 0);

            // Button e is edge-triggered against the previous snapshot. Code 3 is sent only on the
            // first call where e is down, and code 5 only on the first call where it is up again.
            // While the button is held, or while it stays idle, nothing is sent.
            if (state.e) {
                if (!global::InputState.u.e)
                    KeyboardInput.q(3, 0, 0, 0, 0);
            }
            else if (global::InputState.u.e)
                KeyboardInput.q(5, 0, 0, 0, 0);

            // Button f follows the same pattern with codes 9 (down) and 17 (up).
            if (state.f) {
                if (!global::InputState.u.f)
                    KeyboardInput.q(9, 0, 0, 0, 0);
            }
            else if (global::InputState.u.f)
                KeyboardInput.q(17, 0, 0, 0, 0);

            // Storing the snapshot is what makes the next call's edge checks work. If an exception
            // is thrown earlier, it is swallowed and u keeps the older snapshot.
            global::InputState.u = state;
        }
        catch (Exception) {
        }

        return result;
    }

    /// <summary>
    /// Reads up to twelve controller buttons, and falls back to the four slots polled through am.a
    /// when no controller reports anything. The keyboard is read only when au.bhv.h is set. Each
    /// flag then goes out either as KeyboardInput.q calls (keyboard mode) or as VideoDecoder.a
    /// press/release calls using the codes in au.bhv.f. result is never set, so the method returns
    /// false on every path.
    /// </summary>
    private bool ReadPlayerInput() {
        bool result = false;
        var state = default(global::au.InputState);
        try {
            // With neither controller input (InputState.z) nor keyboard mode (au.bhv.h) enabled,
            // nothing is read, nothing is sent and u is left as it was.
            if ((!global::InputState.z) & (!global::au.bhv.h)) {
                result = false;
                return result;
            }

            // Reading controllers also needs au.bhv.g. anyInput records whether any controller set
            // a flag, and it decides whether the fallback further down runs.
            if (global::InputState.z & global::au.bhv.g) {
                bool anyInput = false;
                int len = StringUtil.bj(ControllerHelper.bhq);
                for (global::AppState.gx = 0; global::AppState.gx <= len; global::AppState.gx++) {
                    if (ControllerHelper.a(global::AppState.gx, false)) {
                        // The buttons here come from AppOptions.bhm.a, while ApplyKeyboardMovement
                        // reads AppOptions.bho.
                        var buttons = AppOptions.bhm.a;
                        // When this controller entry's g flag is set, the axes are turned: c below
                        // -500 gives b and above 500 gives bhz, while d below -500 gives a and
                        // above 500 gives c. Without g, the mapping matches ApplyKeyboardMovement
                        // (c feeds a/c, d feeds bhz/b).
                        if (ControllerHelper.bhq[global::AppState.gx].g) {
                            if (AppOptions.bhm.c < -500) {
                                state.b = true;
                                anyInput = true;
                            }
                            if (AppOptions.bhm.c > 500) {
                                state.bhz = true;
                                anyInput = true;
                            }
                            if (AppOptions.bhm.d < -500) {
                                state.a = true;
                                anyInput = true;
                            }
                            if (AppOptions.bhm.d > 500) {
                                state.c = true;
                                anyInput = true;
                            }
                        }
                        else {
                            if (AppOptions.bhm.c < -500) {
                                state.a = true;
                                anyInput = true;
                            }
                            if (AppOptions.bhm.c > 500) {
                                state.c = true;
                                anyInput = true;
                            }
                            if (AppOptions.bhm.d < -500) {
                                state.bhz = true;
                                anyInput = true;
                            }
                            if (AppOptions.bhm.d > 500) {
                                state.b = true;
                                anyInput = true;
                            }
                        }

                        // Indices 0 to 5 are read without a length check. Indices 6 to 11 each
                        // need StringUtil.bj(buttons) to be at least that index; for example, a
                        // result of 7 allows buttons[6] and buttons[7] but not buttons[8].
                        if (buttons[0]) {
                            state.e = true;
                            anyInput = true;
                        }
                        if (buttons[1]) {
                            state.f = true;
                            anyInput = true;
                        }
                        if (buttons[2]) {
                            state.g = true;
                            anyInput = true;
                        }
                        if (buttons[3]) {
                            state.h = true;
                            anyInput = true;
                        }
                        if (buttons[4]) {
                            state.i = true;
                            anyInput = true;
                        }
                        if (buttons[5]) {
                            state.j = true;
                            anyInput = true;
                        }
                        if (StringUtil.bj(buttons) > 5) {
                            if (buttons[6]) {
                                state.k = true;
                                anyInput = true;
                            }
                        }

                        if (StringUtil.bj(buttons) > 6) {
                            if (buttons[7]) {
                                state.l = true;
                                anyInput = true;
                            }
                        }

                        if (StringUtil.bj(buttons) > 7) {
                            if (buttons[8]) {
                                state.m = true;
                                anyInput = true;
                            }
                        }

                        if (StringUtil.bj(buttons) > 8) {
                            if (buttons[9]) {
                                state.n = true;
                                anyInput = true;
                            }
                        }

                        if (StringUtil.bj(buttons) > 9) {
                            if (buttons[10]) {
                                state.o = true;
                                anyInput = true;
                            }
                        }

                        if (StringUtil.bj(buttons) > 10) {
                            if (buttons[11]) {
                                state.p = true;
                                anyInput = true;
                            }
                        }
                    }
                }

                // The fallback runs only when no controller set a flag and azb is false. It polls
                // four slots by casting 0 to 3 to ak for am.a.
                if (!anyInput) {
                    if (!azb) {
                        try {
                            for (global::AppState.gx = 0; global::AppState.gx <= 3; global::AppState.gx++) {
                                AppOptions.bhn = global::am.a((global::ak)global::AppState.gx);
                                // A slot counts only when cev() is true, and a reading of 0 counts
                                // as pressed. cex() supplies the four directions (c to a, d to c,
                                // a to bhz, b to b), and cew() supplies ten buttons that map to e
                                // through n. Flags o and p are never set from this path.
                                if (AppOptions.bhn.cev()) {
                                    if ((int)AppOptions.bhn.cex().c() == 0) {
                                        state.a = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cex().d() == 0) {
                                        state.c = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cex().a() == 0) {
                                        state.bhz = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cex().b() == 0) {
                                        state.b = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().h() == 0) {
                                        state.e = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().i() == 0) {
                                        state.f = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().j() == 0) {
                                        state.g = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().k() == 0) {
                                        state.h = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().e() == 0) {
                                        state.i = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().f() == 0) {
                                        state.j = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().b() == 0) {
                                        state.k = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().a() == 0) {
                                        state.l = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().c() == 0) {
                                        state.m = true;
                                        anyInput = true;
                                    }

                                    if ((int)AppOptions.bhn.cew().d() == 0) {
                                        state.n = true;
                                        anyInput = true;
                                    }
                                }
                            }
                        }
                        catch (Exception) {
                            // Any exception in the fallback sets azb, so the fallback is skipped
                            // on later calls for as long as azb stays true. Flags already set
                            // before the exception are kept and still sent.
                            azb = true;
                        }
                    }
                }
            }

            // In keyboard mode, keys are read with the same names as in ApplyKeyboardMovement, and
            // directions move by au.bhv.i instead of a parameter. These flags OR with any
            // controller flags set above.
            if (global::au.bhv.h) {
                Animator.b(false);

                if (Animator.c("LEFT") || Animator.c("leftarrow") || Animator.c("numpad4"))
                    state.a = true;
                if (Animator.c("RIGHT") || Animator.c("rightarrow") || Animator.c("numpad6"))
                    state.c = true;
                if (Animator.c("UP") || Animator.c("uparrow") || Animator.c("numpad8"))
                    state.bhz = true;
                if (Animator.c("DOWN") || Animator.c("downarrow") || Animator.c("numpad2"))
                    state.b = true;
                if (Animator.c("leftcontrol") || Animator.c("d7"))
                    state.e = true;
                if (Animator.c("leftalt") || Animator.c("l") || Animator.c("h"))
                    state.f = true;

                if (state.b)
                    KeyboardInput.q(1, 0, global::au.bhv.i, 0, 0);
                if (state.bhz)
                    KeyboardInput.q(1, 0, -global::au.bhv.i, 0, 0);
                if (state.c)
                    KeyboardInput.q(1, global::au.bhv.i, 0, 0, 0);
                if (state.a)
                    KeyboardInput.q(1, -global::au.bhv.i, 0, 0, 0);
            }
            else {
                // Outside keyboard mode, each direction becomes a VideoDecoder.a press (false,
                // false) on the first call it is set and a release (true) on the first call it
                // clears. A direction whose code is 0 or less is skipped. Flag a uses f.a, c uses
                // f.bhy, b uses f.b and bhz uses f.d. The code is cast to byte, so in an unchecked
                // context only its low eight bits go out; 300 would arrive as 44.
                if (global::au.bhv.f.a > 0) {
                    if (state.a) {
                        if (!global::InputState.u.a)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.a, false, false);
                    }
                    else if (global::InputState.u.a)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.a, true);
                }

                if (global::au.bhv.f.bhy > 0) {
                    if (state.c) {
                        if (!global::InputState.u.c)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.bhy, false, false);
                    }
                    else if (global::InputState.u.c)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.bhy, true);
                }

                if (global::au.bhv.f.b > 0) {
                    if (state.b) {
                        if (!global::InputState.u.b)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.b, false, false);
                    }
                    else if (global::InputState.u.b)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.b, true);
                }

                if (global::au.bhv.f.d > 0) {
                    if (state.bhz) {
                        if (!global::InputState.u.bhz)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.d, false, false);
                    }
                    else if (global::InputState.u.bhz)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.d, true);
                }
            }

            // Buttons e and f go to VideoDecoder.a with f.e and f.f outside keyboard mode. In
            // keyboard mode they use the same KeyboardInput.q pairs as ApplyKeyboardMovement: 3/5
            // for e and 9/17 for f.
            if (!global::au.bhv.h) {
                if (global::au.bhv.f.e > 0) {
                    if (state.e) {
                        if (!global::InputState.u.e)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.e, false, false);
                    }
                    else if (global::InputState.u.e)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.e, true);
                }

                if (global::au.bhv.f.f > 0) {
                    if (state.f) {
                        if (!global::InputState.u.f)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.f, false, false);
                    }
                    else if (global::InputState.u.f)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.f, true);
                }
            }
            else {
                if (state.e) {
                    if (!global::InputState.u.e)
                        KeyboardInput.q(3, 0, 0, 0, 0);
                }
                else if (global::InputState.u.e)
                    KeyboardInput.q(5, 0, 0, 0, 0);

                if (state.f) {
                    if (!global::InputState.u.f)
                        KeyboardInput.q(9, 0, 0, 0, 0);
                }
                else if (global::InputState.u.f)
                    KeyboardInput.q(17, 0, 0, 0, 0);
            }

            // Buttons g through p are sent only while controllers are being read. Each uses its
            // own code in au.bhv.f and is skipped when that code is 0 or less.
            if (global::InputState.z & global::au.bhv.g) {
                if (global::au.bhv.f.g > 0) {
                    if (state.g) {
                        if (!global::InputState.u.g)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.g, false, false);
                    }
                    else if (global::InputState.u.g)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.g, true);
                }

                if (global::au.bhv.f.h > 0) {
                    if (state.h) {
                        if (!global::InputState.u.h)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.h, false, false);
                    }
                    else if (global::InputState.u.h)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.h, true);
                }

                if (global::au.bhv.f.i > 0) {
                    if (state.i) {
                        if (!global::InputState.u.i)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.i, false, false);
                    }
                    else if (global::InputState.u.i)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.i, true);
                }

                if (global::au.bhv.f.j > 0) {
                    if (state.j) {
                        if (!global::InputState.u.j)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.j, false, false);
                    }
                    else if (global::InputState.u.j)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.j, true);
                }

                if (global::au.bhv.f.k > 0) {
                    if (state.k) {
                        if (!global::InputState.u.k)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.k, false, false);
                    }
                    else if (global::InputState.u.k)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.k, true);
                }

                if (global::au.bhv.f.l > 0) {
                    if (state.l) {
                        if (!global::InputState.u.l)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.l, false, false);
                    }
                    else if (global::InputState.u.l)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.l, true);
                }

                if (global::au.bhv.f.m > 0) {
                    if (state.m) {
                        if (!global::InputState.u.m)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.m, false, false);
                    }
                    else if (global::InputState.u.m)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.m, true);
                }

                if (global::au.bhv.f.n > 0) {
                    if (state.n) {
                        if (!global::InputState.u.n)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.n, false, false);
                    }
                    else if (global::InputState.u.n)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.n, true);
                }

                if (global::au.bhv.f.o > 0) {
                    if (state.o) {
                        if (!global::InputState.u.o)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.o, false, false);
                    }
                    else if (global::InputState.u.o)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.o, true);
                }

                if (global::au.bhv.f.p > 0) {
                    if (state.p) {
                        if (!global::InputState.u.p)
                            VideoDecoder.a(1, (byte)global::au.bhv.f.p, false, false);
                    }
                    else if (global::InputState.u.p)
                        VideoDecoder.a(1, (byte)global::au.bhv.f.p, true);
                }
            }

            // The snapshot is saved only when the whole method ran without an exception.
            // ReleaseHeldInputs reads it to know what is still held.
            global::InputState.u = state;
        }
        catch (Exception) {
        }

        return result;
    }

    /// <summary>
    /// Sends a release for every flag set in InputState.u, using the same code mapping as
    /// ReadPlayerInput. In keyboard mode, e and f are released through KeyboardInput.q codes 5 and
    /// 17 instead. u itself is left unchanged, so a later ReadPlayerInput still compares against
    /// the old flags. The method returns false on every path, and an exception stops the remaining
    /// releases.
    /// </summary>
    private bool ReleaseHeldInputs() {
        try {
            if (global::InputState.u.a)
                VideoDecoder.a(1, (byte)global::au.bhv.f.a, true);
            if (global::InputState.u.c)
                VideoDecoder.a(1, (byte)global::au.bhv.f.bhy, true);
            if (global::InputState.u.b)
                VideoDecoder.a(1, (byte)global::au.bhv.f.b, true);
            if (global::InputState.u.bhz)
                VideoDecoder.a(1, (byte)global::au.bhv.f.d, true);

            // The branch depends on au.bhv.h at the time of release, so it matches how
            // ReadPlayerInput pressed e and f only if the mode has not changed in between.
            if (!global::au.bhv.h) {
                if (global::InputState.u.e)
                    VideoDecoder.a(1, (byte)global::au.bhv.f.e, true);
                if (global::InputState.u.f)
                    VideoDecoder.a(1, (byte)global::au.bhv.f.f, true);
            }
            else {
                if (global::InputState.u.e)
                    KeyboardInput.q(5, 0, 0, 0, 0);
                if (global::InputState.u.f)
                    KeyboardInput.q(17, 0, 0, 0, 0);
            }

            if (global::InputState.u.g)
                VideoDecoder.a(1, (byte)global::au.bhv.f.g, true);
            if (global::InputState.u.h)
                VideoDecoder.a(1, (byte)global::au.bhv.f.h, true);
            if (global::InputState.u.i)
                VideoDecoder.a(1, (byte)global::au.bhv.f.i, true);
            if (global::InputState.u.j)
                VideoDecoder.a(1, (byte)global::au.bhv.f.j, true);
            if (global::InputState.u.k)
                VideoDecoder.a(1, (byte)global::au.bhv.f.k, true);
            if (global::InputState.u.l)
                VideoDecoder.a(1, (byte)global::au.bhv.f.l, true);
            if (global::InputState.u.m)
                VideoDecoder.a(1, (byte)global::au.bhv.f.m, true);
            if (global::InputState.u.n)
                VideoDecoder.a(1, (byte)global::au.bhv.f.n, true);
            if (global::InputState.u.o)
                VideoDecoder.a(1, (byte)global::au.bhv.f.o, true);
            if (global::InputState.u.p)
                VideoDecoder.a(1, (byte)global::au.bhv.f.p, true);
        }
        catch (Exception) {
        }

        bool result = false;
        return result;
    }

    /// <summary>
    /// Reads InputState.af as a list of numbers separated by "|". Returns true only when at least
    /// one number lies in 1 to 254 and every such number passes the KeyboardInput.blb mask test; in
    /// that case dp() is called before returning.
    /// </summary>
    private bool TryParseKeyBindings() {
        bool result;
        // The values "", "-1" and "0" are treated as no list, so false is returned without
        // parsing.
        if ((StringCompare.a(global::InputState.af, "", false) == 0) | (StringCompare.a(global::InputState.af, "-1", false) == 0) | (StringCompare.a(global::InputState.af, "0", false) == 0))
            result = false;
        else {
            string[] parts = StringUtil.av(global::InputState.af, "|");
            bool foundKey = false;
            var arr = parts;
            for (int i = 0; i < arr.Length; i++) {
                string text = arr[i];
                // Spaces and every StringUtil.btb occurrence are removed first. StringUtil.ax must
                // accept the text before int.Parse runs, and a parse failure only skips that part.
                text = StringUtil.ar(StringUtil.ar(text, " ", ""), StringUtil.btb, "");
                if (StringCompare.a(text, "", false) != 0 && StringUtil.ax(text)) {
                    try {
                        int val = int.Parse(text);
                        // Numbers below 1, and 255 or above, are ignored and do not affect the
                        // result. For example, "17| 65" gives 17 and 65; if blb(17) has none of
                        // the masked bits set, false is returned at once and 65 is never checked.
                        if (val > 0 & val < 255) {
                            foundKey = true;
                            // The mask -268435456 keeps only the top four bits of the int. Any
                            // single in-range number whose blb result has all four clear decides
                            // the whole call.
                            if ((KeyboardInput.blb(val) & -268435456) == 0) {
                                result = false;
                                return result;
                            }
                        }
                    }
                    catch (Exception) {
                    }
                }
            }

            // If every part was empty, non-numeric or out of range, the result is false and dp()
            // is not called.
            if (!foundKey)
                result = false;
            else {
                dp();
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Polls codes 2 to 230 with KeyboardInput.ax and returns true on the first that returns
    /// exactly -32767; later codes are not read on that call, and codes 0 and 231 to 255 are never
    /// polled. Code 1 counts only while InputState.@as is false. ControllerHelper.a() is asked
    /// last, so it is consulted only when no key matched.
    /// </summary>
    private bool IsAnyKeyPressed() {
        bool result;
        for (int i = 2; i <= 230; i++) {
            if (KeyboardInput.ax(i) == -32767) {
                result = true;
                return result;
            }
        }

        if ((!global::InputState.@as && KeyboardInput.ax(1) == -32767))
            result = true;
        else if (ControllerHelper.a())
            result = true;
        else
            result = false;

        return result;
    }

    /// <summary>
    /// Clears the queued commands and cm, then polls every code 0 to 255 through ax and blb twice.
    /// The results are discarded, so only the calls' side effects matter, and dp() runs before,
    /// between and after the passes. A failing Animator.a() is ignored so the polling still
    /// happens. Ends by setting be to the current tick plus 380 (tick 10000 gives 10380) and
    /// raising bf and bg.
    /// </summary>
    public void ResetInputState() {
        global::InputState.Command = "";
        global::InputState.PendingCommand = "";
        global::InputState.cm = false;

        dp();
        try {
            Animator.a();
        }
        catch (Exception) {
        }

        for (int i = 0; i <= 255; i++) {
            KeyboardInput.ax(i);
            KeyboardInput.blb(i);
        }

        dp();
        for (int j = 0; j <= 255; j++) {
            KeyboardInput.ax(j);
            KeyboardInput.blb(j);
        }

        dp();
        global::InputState.be = ReadTickCount() + 380;
        global::InputState.bf = true;
        global::InputState.bg = true;
    }

    private void RecenterMouseLook() {
        if (global::AppState.@in && !global::AppState.ml && global::AppHost.c is not null && global::AppHost.c.ad() is not null && global::InputState.ax) {
            // In this mode, drift changes RuntimeFlags2.AppState.b, which stays within 1..bpa.
            // Otherwise it queues "DOWN" or "UP" list commands in InputState.Command.
            if ((global::AppState.sg & global::AppState.so & global::RuntimeFlags2.AppState.n is not null & global::RuntimeFlags2.AppState.m is not null)) {
                // The centre is ScreenWidth / 2 and ScreenHeight / 2, rounded by Convert.ToInt32,
                // which rounds .5 to even, so a width of 1365 gives 682. With centre 960 and ay
                // 10, X 971 counts as forward (961 > 960), X 955 as neither, and X 949 as back
                // (959 < 960).
                if ((GetCursorX() - global::InputState.ay > Convert.ToInt32(global::AppState.ScreenWidth / 2d)) | (GetCursorY() - global::InputState.ay > Convert.ToInt32(global::AppState.ScreenHeight / 2d))) {
                    // b goes up by one but never past bpa. After a clamped move the cursor is
                    // still recentred and the flags still reset.
                    if (global::RuntimeFlags2.AppState.b < global::RuntimeFlags2.AppState.bpa)
                        global::RuntimeFlags2.AppState.b++;
                    // The cursor is shown, moved back to centre and hidden again, so it ends
                    // hidden. az marks that a recentre happened on this call, and cd, cj, cg and
                    // CommandReady are cleared.
                    Cursor.Show();
                    Cursor.Position = new Point(Convert.ToInt32(global::AppState.ScreenWidth / 2d), Convert.ToInt32(global::AppState.ScreenHeight / 2d));
                    Cursor.Hide();
                    global::InputState.az = true;
                    global::InputState.cd = 0;
                    global::InputState.cj = false;
                    global::InputState.cg = false;
                    global::InputState.CommandReady = false;
                }
                else if ((GetCursorX() + global::InputState.ay < Convert.ToInt32(global::AppState.ScreenWidth / 2d)) | (GetCursorY() + global::InputState.ay < Convert.ToInt32(global::AppState.ScreenHeight / 2d))) {
                    // b stops at 1 going down. Only the backward branches also zero AppState.nv.
                    if (global::RuntimeFlags2.AppState.b > 1)
                        global::RuntimeFlags2.AppState.b--;
                    Cursor.Show();
                    Cursor.Position = new Point(Convert.ToInt32(global::AppState.ScreenWidth / 2d), Convert.ToInt32(global::AppState.ScreenHeight / 2d));
                    Cursor.Hide();
                    global::InputState.az = true;
                    global::InputState.cd = 0;
                    global::InputState.cj = false;
                    global::InputState.cg = false;
                    global::InputState.CommandReady = false;
                    global::AppState.nv = 0;
                }
                else
                    global::InputState.az = false;
            }
            else if ((GetCursorX() - global::InputState.ay > Convert.ToInt32(global::AppState.ScreenWidth / 2d)) | (GetCursorY() - global::InputState.ay > Convert.ToInt32(global::AppState.ScreenHeight / 2d))) {
                // A forward move queues "DOWN" while ol is below ListCount, or when ol equals
                // ListCount and sn or sf is set. ps becomes 2 on every forward move, even when no
                // command is queued.
                if ((global::AppState.ol < global::AppState.ListCount) ||
                    (((global::AppState.sn || global::AppState.sf) & global::AppState.ListCount == global::AppState.ol))) {
                    global::InputState.Command = "DOWN";
                    if (global::AppState.ol < global::AppState.ListCount)
                        global::AppState.ps = 2;
                }
                global::AppState.ps = 2;
                Cursor.Show();
                Cursor.Position = new Point(Convert.ToInt32(global::AppState.ScreenWidth / 2d), Convert.ToInt32(global::AppState.ScreenHeight / 2d));
                Cursor.Hide();
                global::InputState.az = true;
                global::InputState.cd = 0;
                global::InputState.cj = false;
                global::InputState.cg = false;
                global::InputState.CommandReady = false;
            }
            else if ((GetCursorX() + global::InputState.ay < Convert.ToInt32(global::AppState.ScreenWidth / 2d)) | (GetCursorY() + global::InputState.ay < Convert.ToInt32(global::AppState.ScreenHeight / 2d))) {
                // A backward move queues "UP" while ol is above 1, or when sn or sf is set and
                // ListCount is over 1. ps is set to 2 only in the first case; for example, ol 1
                // with sn set and ListCount 5 queues "UP" but leaves ps unchanged.
                if ((global::AppState.ol > 1) ||
                    (((global::AppState.sn || global::AppState.sf) & global::AppState.ListCount > 1))) {

                    global::InputState.Command = "UP";
                    if (global::AppState.ol > 1)
                        global::AppState.ps = 2;
                }

                Cursor.Show();
                Cursor.Position = new Point(Convert.ToInt32(global::AppState.ScreenWidth / 2d), Convert.ToInt32(global::AppState.ScreenHeight / 2d));
                Cursor.Hide();
                global::InputState.az = true;
                global::InputState.cd = 0;
                global::InputState.cj = false;
                global::InputState.cg = false;
                global::InputState.CommandReady = false;
                global::AppState.nv = 0;
            }
            else
                global::InputState.az = false;
        }
    }

    /// <summary>
    /// Returns screen coordinates straight from Cursor.Position. RecenterMouseLook compares these
    /// values against the centre, and ResumeFromPause stores them.
    /// </summary>
    public int GetCursorX() {
        return Cursor.Position.X;
    }

    public int GetCursorY() {
        return Cursor.Position.Y;
    }

    public Point GetCursorPosition() {
        return Cursor.Position;
    }

    /// <summary>
    /// Saves the list state into the backup fields, but only when Playlist.m is not null and
    /// StringUtil.bj(m) is above 0. JukeboxState.c takes qt, Playlist.n takes qq minus one, and qs
    /// takes qr. Arrays m, h and d are copied element by element into new arrays k, f and b, each
    /// with StringUtil.bj + 1 slots (indices 0 through the bj result). When h or d is null, its
    /// backup keeps its previous contents.
    /// </summary>
    private void BackupListState() {
        if ((global::Playlist.m is not null) && StringUtil.bj(global::Playlist.m) > 0) {
            global::JukeboxState.c = global::AppState.qt;
            global::Playlist.n = global::AppState.qq;
            global::Playlist.n--;
            global::AppState.qs = global::AppState.qr;
            if (global::Playlist.m is not null) {
                global::Playlist.k = new string[StringUtil.bj(global::Playlist.m) + 1];
                int len = StringUtil.bj(global::Playlist.m);

                for (int i = 0; i <= len; i++)
                    global::Playlist.k[i] = global::Playlist.m[i];
            }

            if (global::Playlist.h is not null) {
                global::Playlist.f = new global::Playlist.PlaylistEntry[StringUtil.bj(global::Playlist.h) + 1];
                int len = StringUtil.bj(global::Playlist.h);

                for (int i = 0; i <= len; i++)
                    global::Playlist.f[i] = global::Playlist.h[i];
            }

            if (global::Playlist.d is not null) {
                global::Playlist.b = new global::Playlist.PlaylistEntry[StringUtil.bj(global::Playlist.d) + 1];
                int len = StringUtil.bj(global::Playlist.d);

                for (int i = 0; i <= len; i++)
                    global::Playlist.b[i] = global::Playlist.d[i];
            }
        }
    }

    /// <summary>
    /// Writes the backups back, with no precondition, unlike BackupListState. qq takes Playlist.n
    /// as saved, so a backup made with qq 7 restores 6. qr and qs are zeroed, and qr is then read
    /// again through DialogHelper.hv only when the handle state of dp is MediaHandleState.b. Each
    /// array is rebuilt as a fresh copy only when its backup is not null; otherwise the live array
    /// is kept.
    /// </summary>
    private void RestoreListState() {
        global::AppState.qr = 0L;
        global::AppState.qs = 0L;
        global::AppState.qt = global::JukeboxState.c;
        global::AppState.qq = global::Playlist.n;
        if (global::DialogHelper.hf(global::AppState.dp) == global::DialogHelper.MediaHandleState.b)
            global::AppState.qr = global::DialogHelper.hv(global::AppState.dp, 0);

        if (global::Playlist.k is not null) {
            global::Playlist.m = new string[StringUtil.bj(global::Playlist.k) + 1];
            int len = StringUtil.bj(global::Playlist.k);
            for (int i = 0; i <= len; i++)
                global::Playlist.m[i] = global::Playlist.k[i];
        }

        if (global::Playlist.f is not null) {
            global::Playlist.h = new global::Playlist.PlaylistEntry[StringUtil.bj(global::Playlist.f) + 1];
            int len = StringUtil.bj(global::Playlist.f);

            for (int i = 0; i <= len; i++)
                global::Playlist.h[i] = global::Playlist.f[i];
        }

        if (global::Playlist.b is not null) {
            global::Playlist.d = new global::Playlist.PlaylistEntry[StringUtil.bj(global::Playlist.b) + 1];
            int len = StringUtil.bj(global::Playlist.b);

            for (int i = 0; i <= len; i++)
                global::Playlist.d[i] = global::Playlist.b[i];
        }
    }

    /// <summary>
    /// Brings the form back after a pause. When ProcessLauncher.bpn is false, input is reset, f is
    /// enabled, the window is restored and shown, and graphics are rebuilt through jh. The cursor
    /// position, the Enabled flags of b, d and e, and the search state are then set whether or not
    /// bpn was set. An exception from jh leaves the method once CurrentScreen is restored, so none
    /// of the later steps run.
    /// </summary>
    private void ResumeFromPause() {
        if (!global::ProcessLauncher.bpn) {
            ResetInputState();
            f.Enabled = true;
        }

        if (!global::ProcessLauncher.bpn) {
            // sk(50) runs before the window is restored. When Windowed is set, WindowState takes
            // amf before the form is shown, and py() runs after it is shown.
            sk(50);
            Logger.h("Restoring Window");
            if (global::AppState.Windowed)
                WindowState = amf;

            Visible = true;

            if (global::AppState.Windowed)
                py();
            global::AppHost.j.aa = true;
            Logger.h("Reinitializing Graphics System");

            // jh may change AppState.CurrentScreen. The old value is put back on both paths, and on failure
            // the exception is thrown again after the restore.
            int oldSy = global::AppState.CurrentScreen;
            try {
                jh(false, false);
            }
            catch (Exception exception) {
                global::AppState.CurrentScreen = oldSy;

                throw exception;
            }

            global::AppState.CurrentScreen = oldSy;
            // The new display has no backdrop yet: the shown screen's one is drawn again, as the emulator launcher does.
            RenderBackdrop();
            // oe is set to 1 only when SoundPlayer.bpe is set. Visible is set to true a second
            // time after the graphics rebuild.
            if (global::SoundPlayer.bpe)
                global::AppState.oe = 1;
            Visible = true;
        }

        // bk and bl record the cursor position at resume; if reading it fails, they keep their old
        // values.
        try {
            global::InputState.bk = GetCursorX();
            global::InputState.bl = GetCursorY();
        }
        catch (Exception) {
        }

        // e and d are re-enabled only when DisplayCount.b is above 0, while b is always
        // re-enabled.
        if (global::DisplayCount.b > 0) {
            e.Enabled = true;
            d.Enabled = true;
        }

        global::AppState.eg = true;
        b.Enabled = true;
        global::CursorIdleState.e = 58;
        global::RuntimeFlags2.t = 0.05;
        global::AppState.mj = -21;
        // The entry at index ol in GameList.i has its aa text cleared along with SearchText, and
        // ks is cleared before HideCursorIfIdle runs.
        global::GameList.i[global::AppState.ol].aa = "";
        global::AppState.SearchText = "";
        global::AppState.ks = false;
        HideCursorIfIdle();
        Logger.h("Returning to RalveRix");
    }

    /// <summary>
    /// Returns true when any of EmulatorConfig.q, p or s is set. Otherwise it returns false while
    /// AppState.hl is clear. When hl is set, the result depends on StringUtil.bj of the process
    /// array found by name being 0 or more.
    /// </summary>
    private bool IsOverlayActive() {
        bool func;
        if (global::EmulatorConfig.q | global::EmulatorConfig.p | global::EmulatorConfig.s)
            func = true;
        else if (!global::AppState.hl)
            func = false;
        else if (StringUtil.bj(Process.GetProcessesByName("ehshell")) >= 0)
            func = true;
        else
            func = false;
        return func;
    }

    /// <summary>
    /// Returns true only when a process with id a is found and HasExited is false. Any exception,
    /// such as GetProcessById finding no process with that id, gives false.
    /// </summary>
    private bool IsProcessRunning(int a) {
        try {
            if (Process.GetProcessById(a).HasExited)
                return false;
            else
                return true;
        }
        catch (Exception) {
            return false;
        }
    }
}
