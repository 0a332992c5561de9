/*
 * Draws rows of on-screen keys and menu items, sends frames to the Direct3D9 device, starts and
 * stops a helper executable next to full-screen mode, hides and restores the desktop window,
 * wallpaper and taskbar button, and reads high-score tables by running an external converter and
 * caching its output in an INI file. Most state is shared through static fields rather than
 * parameters: HandleMenuInput writes the hovered key into AppState.be before PressKey reads it,
 * and InitHiScoreDatabase fills HiScoreCache.a before GetHiScoreText can look a game up.
 * BackupWallpaperSettings must run before RestoreWallpaperSettings, which reuses the gd, gf and ge
 * values the backup stores. StartEmulator, WaitForEmulatorWindow and StopEmulator share the
 * process id in CursorIdleState.a and the running flag CursorIdleState.b. CA1416 is silenced
 * because the file calls Windows-only APIs such as System.Drawing and the registry.
 */
#pragma warning disable CA1416


public partial class MainForm : System.Windows.Forms.Form
{
    #region Methodds

    /// <summary>
    /// Draws one row of square keys from left to right, starting at (x, y), each size pixels wide
    /// with a 2-pixel gap, and hit-tests the stored cursor position against each key. Hovering a
    /// key makes it the selection and records rowIndex in selectedRow, so callers can keep a single
    /// selection across several rows. For example, with x = 10 and size = 30 the third key starts
    /// at X = 10 + 2 * 32 = 74.
    /// </summary>
    private void HandleMenuInput(int x, int y, int size, System.Collections.ArrayList items, ref int selectedIndex, ref bool hasSelection, int rowIndex, ref int selectedRow)
    {
        // itemBounds moves right by size + 2 for each item, while its Y and its size stay fixed
        // for the whole row.
        System.Drawing.Rectangle itemBounds = new System.Drawing.Rectangle(x,y,size,size);
        int index = 0;

        // The cursor position is recomputed only while the cursor is shown (InputMode == 1) and no other
        // input mode holds it. Otherwise the last stored InputState.bi/bj are reused for hit
        // testing.
        if (InputState.InputMode == 1 && global::AppState.oa == 0d && global::AppState.na != 15 && !InputState.bop)
        {
            // With ft set the axes swap: the cursor's X feeds bj and its Y feeds bi. fx decides
            // which of the two is mirrored against the screen size.
            if (global::AppState.ft)
            {
                if (!global::AppState.fx)
                {
                    // Example: with ScreenHeight 1080 and a cursor X of 100, bj becomes 980.
                    InputState.bj = global::AppState.ScreenHeight - GetCursorX();
                    InputState.bi = GetCursorY();
                }
                else
                {
                    InputState.bj = GetCursorX();
                    InputState.bi = global::AppState.ScreenWidth - GetCursorY();
                }
            }
            else
            {
                InputState.bi = GetCursorX();
                InputState.bj = GetCursorY();
            }
            // With sa set, half of rx and half of rz are taken off; an rx of 200 lowers bi by 100.
            if (global::AppState.sa)
            {
                InputState.bi = InputState.bi - System.Convert.ToInt32(global::AppState.rx / 2d);
                InputState.bj = InputState.bj - System.Convert.ToInt32(global::AppState.rz / 2d);
            }
            // In windowed mode the form's Left and half of iv come off X, so bi becomes relative
            // to the form.
            if (global::AppState.Windowed)
            {
                InputState.bi = InputState.bi - base.Left - System.Convert.ToInt32(global::AppState.iv / 2d);
            }
            // The form's Top and the whole of @is come off Y.
            if (global::AppState.Windowed)
            {
                InputState.bj = InputState.bj - base.Top - global::AppState.@is;
            }
            // Precedence makes this test full screen with FeatureFlags.g set and StringUtil.bj of
            // the screen list above 0. Coordinates are then measured from the corner of
            // AllScreens[1], which is read directly.
            if (!global::AppState.Windowed & FeatureFlags.g & StringUtil.bj(System.Windows.Forms.Screen.AllScreens) > 0)
            {
                InputState.bi -= System.Windows.Forms.Screen.AllScreens[1].Bounds.Left;
                InputState.bj -= System.Windows.Forms.Screen.AllScreens[1].Bounds.Top;
            }
        }
        {
            // lastIndex is the last valid index. With an empty list the loop body never runs and
            // nothing is drawn.
            int lastIndex = items.Count - 1;
            index = 0;
            for (; index <= lastIndex; index++)
            {
                bool highlighted = false;
                // && binds looser than | and &, so this reads hasSelection && ((index ==
                // selectedIndex) | (selectedIndex >= Count - 1 & StringCompare.a returns 0 for the
                // last item's text and this one's)). Without hasSelection this test never
                // highlights. With 5 items and selectedIndex 7, every key whose text gives 0
                // against item 4's text is highlighted. Both operands of | and & are always
                // evaluated.
                if (hasSelection && index == selectedIndex | selectedIndex >= items.Count - 1 & StringCompare.a(items[items.Count - 1].ToString(), items[index].ToString(), false) == 0)
                {
                    highlighted = true;
                    // be ends up holding the text of the last highlighted key in the row, and
                    // PressKey reads it later.
                    global::AppState.be = items[index].ToString();
                }
                // The hit test includes both edges, so a key of width 30 at X 74 accepts bi from
                // 74 to 104. The next key starts at 106, so adjacent keys never share a pixel.
                if (InputState.bi >= itemBounds.X & InputState.bi <= itemBounds.X + itemBounds.Width & InputState.bj >= itemBounds.Y & InputState.bj <= itemBounds.Y + itemBounds.Height & InputState.InputMode == 1 & !InputState.bop)
                {
                    // SoundPlayer.a(ref SoundPlayer.v) is called only when the hover moves to a
                    // different key or nothing was selected, so resting on one key doesn't repeat
                    // the call.
                    if(!(index == selectedIndex) | !hasSelection)
                        {
                        SoundPlayer.a(ref SoundPlayer.v);
                        }
                    highlighted = true;
                    global::AppState.be = items[index].ToString();
                    selectedIndex = index;
                    selectedRow = rowIndex;
                    // PressKey runs only while InputState.MouseHeld and cb are both set. The hover
                    // update above runs first, so be already holds this key's text.
                    if (InputState.MouseHeld & InputState.cb)
                    {
                        PressKey();
                    }
                }
                // Every key is drawn whether or not it was hit; highlighted picks its look.
                DrawMenuItem(itemBounds,items[index].ToString(),highlighted);
                itemBounds.X = itemBounds.X + (size + 2);
            }
        }
    }

    /// <summary>
    /// Presses the on-screen keyboard's key AppState.be: a click on it, or the search screen's keys
    /// (pq). It types its character into the search text, deletes with DEL, or takes ENT.
    /// </summary>
    private void PressKey()
    {
        // axj is reset to 0 on every key press, before any branch runs.
        axj = 0;
        string character = "";
        // SPC maps to a space, and ENT and DEL are cleared below so they append nothing. Any other
        // label, such as a letter, is used as it stands.
        if (StringCompare.a(global::AppState.be, "SPC", false) == 0)
        {
            character = " ";
        }
        else
        {
            character = global::AppState.be;
        }
        if (StringCompare.a(global::AppState.be, "ENT", false) == 0)
        {
            character = "";
        }
        if (StringCompare.a(global::AppState.be, "DEL", false) == 0)
        {
            // For DEL, rl is rebuilt through StringUtil.ay and StringUtil.ap followed by one
            // space, or set to a single space when StringUtil.ai of rl is below 2.
            if (StringUtil.ai(global::AppState.rl) < 2)
            {
                global::AppState.rl = " ";
            }
            else
            {
                global::AppState.rl = StringUtil.ay(global::AppState.rl);
                global::AppState.rl = StringUtil.ap(global::AppState.rl, 1, StringUtil.ai(global::AppState.rl) - 1) + " ";
            }
            character = "";
        }
        // Only SPC and ordinary labels reach this block. SPC appends "_ " rather than a bare
        // space.
        if (StringCompare.a(character, "", false) != 0)
        {
            if (StringCompare.a(character, " ", false) == 0)
            {
                global::AppState.rl = StringUtil.ay(global::AppState.rl);
                global::AppState.rl = global::AppState.rl + "_ ";
            }
            else
            {
                global::AppState.rl = StringUtil.ay(global::AppState.rl) + " ";
                if (StringCompare.a(character, "", false) != 0)
                {
                    // character goes in front of a fresh trailing space, built from the text left
                    // by the line above through StringUtil.ap.
                    global::AppState.rl = StringUtil.ap(global::AppState.rl, 1, StringUtil.ai(global::AppState.rl) - 1) + character + " ";
                }
            }
        }
        // SoundPlayer.a(ref SoundPlayer.l) is called for every key, including ENT and DEL.
        SoundPlayer.a(ref SoundPlayer.l);
        // ENT in mode ps == 2 either submits the entry (when bf is set and the
        // text isn't blank), switching na to 16 and CurrentScreen to 2011, or steps back to
        // mode 1.
        if (global::AppState.ps == 2 && StringCompare.a(global::AppState.be, "ENT", false) == 0)
        {
            if (global::AppState.bf)
            {
                // When pr(rl) gives "", ENT does nothing in this branch, and ps stays at 2.
                if (StringCompare.a(pr(global::AppState.rl), "", false) != 0)
                {
                    global::AppState.na = 16;
                    global::AppState.tg = false;
                    global::AppState.th = false;
                    global::AppState.CurrentScreen = 2011;
                    global::AppState.te = false;
                }
            }
            else
            {
                global::AppState.ps = 1;
            }
        }
    }

    /// <summary>
    /// Draws one key as a box with alpha 160, or 230 when highlighted, through DisplayInfo.ax or
    /// ay. The label is then drawn at alpha + 10, giving 170 or 240, which always fits in a byte.
    /// ProcessLauncher.b() picks between rw and avk.a for the text.
    /// </summary>
    private void DrawMenuItem(System.Drawing.Rectangle bounds, string text, bool highlighted)
    {
        byte alpha = 160;
        if (highlighted)
        {
            alpha = System.Convert.ToByte(230);
        }

        if (highlighted)
        {
            DisplayInfo.ax.q((bounds),alpha);
        }
        else
        {
            DisplayInfo.ay.q((bounds),alpha);
        }
        // Moving by 2 and shrinking by 4 keeps the text area centred: a 30-pixel key gets a
        // 26-pixel area at offset 2.
        bounds.X = bounds.X + 2;
        bounds.Y = bounds.Y + 2;
        bounds.Width = bounds.Width - 4;
        bounds.Height = bounds.Height - 4;
        if(ProcessLauncher.b())
        {
            rw(bounds.X,bounds.Y, text, System.Convert.ToByte(alpha + 10));
        }
        else
        {
            avk.a(text, (bounds), true, System.Drawing.Color.FromArgb((byte)(alpha + 10), 255, 255, 255));
        }
    }

    /// <summary>
    /// Calls ip eight times, filling DisplayInfo.l through DisplayInfo.s. Each path is AppPath +
    /// BackupEnums.c with a different letter in parentheses, and each call passes DisplayInfo.eu.
    /// The log line is written only when AppState.ml is set.
    /// </summary>
    private void CreateSurfaces()
    {
        if (global::AppState.ml)
        {
            Logger.h("Creating Surfaces Flags");
        }

        ip(ref DisplayInfo.l, global::AppState.AppPath + BackupEnums.c + "(U)", DisplayInfo.eu);
        ip(ref DisplayInfo.m, global::AppState.AppPath + BackupEnums.c + "(E)", DisplayInfo.eu);
        ip(ref DisplayInfo.n, global::AppState.AppPath + BackupEnums.c + "(J)", DisplayInfo.eu);
        ip(ref DisplayInfo.o, global::AppState.AppPath + BackupEnums.c + "(f)", DisplayInfo.eu);
        ip(ref DisplayInfo.p, global::AppState.AppPath + BackupEnums.c + "(g)", DisplayInfo.eu);
        ip(ref DisplayInfo.q, global::AppState.AppPath + BackupEnums.c + "(i)", DisplayInfo.eu);
        ip(ref DisplayInfo.r, global::AppState.AppPath + BackupEnums.c + "(s)", DisplayInfo.eu);
        ip(ref DisplayInfo.s, global::AppState.AppPath + BackupEnums.c + "(a)", DisplayInfo.eu);
    }
    private void DrawBackdrop()
    {
        // The destination rectangle is sized from DisplayInfo.es.cbn.a() and b(), against a fixed
        // 100 by 100 source rectangle, with 255 as the last argument.
        DisplayInfo.al.m(new System.Drawing.Rectangle(0, 0, DisplayInfo.es.cbn.a(), DisplayInfo.es.cbn.b()), new System.Drawing.Rectangle(0, 0, 100, 100), 255);
    }
    private void RenderFrame(bool clear)
    {
        // RenderFrame passes false for alternate, and RenderScene never reads alternate.
        RenderScene(clear,false);
    }
    /// <summary>
    /// Renders only when a device exists and is usable, and not in screen 30, or state 400 with t
    /// == 1. A null AppHost.c returns at once, before any later call dereferences it.
    /// </summary>
    private void RenderScene(bool clear, bool alternate)
    {
        // canDraw collects every reason not to draw; each check below can only clear it.
        bool canDraw = true;
        if (AppHost.c == null)
        {
            canDraw = false;
            return;
        }
        // Drawing needs AppHost.c.ad() or AppHost.a to be non-null. Both are evaluated, because
        // this uses & rather than &&.
        if (AppHost.c.ad() == null & AppHost.a == null)
        {
            canDraw = false;
        }
        // & binds before |, so this means screen 30, or screen 400 with RuntimeFlags2.t equal to
        // 1. Screen 30 blocks drawing whatever t holds.
        if (global::AppState.CurrentScreen == 30 | global::AppState.CurrentScreen == 400 & RuntimeFlags2.t == 1d)
        {
            canDraw = false;
        }
        // AppHost.c.bl() or af() returning true blocks the frame. Both are tested again right
        // before ar.
        if (AppHost.c.bl())
        {
            canDraw = false;
        }
        if (AppHost.c.af())
        {
            canDraw = false;
        }
        if (canDraw)
        {
            // The clear and bq steps run only when AppHost.a is null. When AppHost.a is set, the
            // code goes straight to ar.
            if (AppHost.a == null)
            {
                // DisplayInfo.j is fetched from bp() once and kept for later frames.
                if (DisplayInfo.j == null)
                {
                    DisplayInfo.j = AppHost.c.bp();
                }

                if (clear)
                {
                    // Clears the render target to opaque black (BGRA 0, 0, 0, 255), the depth
                    // buffer to 1 and the stencil to 0.
                    AppHost.c.ad().Clear(SharpDX.Direct3D9.ClearFlags.Target | SharpDX.Direct3D9.ClearFlags.ZBuffer, new SharpDX.Mathematics.Interop.RawColorBGRA(0, 0, 0, 255), 1f, 0);
                }

                AppHost.c.bq(aws.cch);
            }
            if (AppHost.c != null && !AppHost.c.af() && !AppHost.c.bl())
            {
                // oi is cleared before ar gets the same clear flag.
                global::AppState.oi = false;
                AppHost.c.ar(clear);
            }
        }

    }
    /// <summary>
    /// Builds a width by height bitmap with a translucent dark box, a white border and text centred
    /// horizontally 5 pixels from the top. The font shrinks by 0.2 per pass until half the height
    /// of text + StringUtil.bsz + text, measured within 640 pixels, is at most height - 11. If any
    /// shrinking happened, the caller's font is replaced through the ref parameter, so the next
    /// call starts from the fitted size. The caller owns the returned bitmap.
    /// </summary>
    private System.Drawing.Bitmap CreateLabelBitmap(string text, ref System.Drawing.Font font, int width, int height)
    {
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);
        System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
        System.Drawing.Font fitFont = new System.Drawing.Font(font, font.Style);
        bool shrunk = false;
        float textWidth, fontSize;
        // Example: with height 40, the halved measured height must reach 29 or less. A font whose
        // halved height is 34 keeps shrinking until it does.
        while (graphics.MeasureString(text + StringUtil.bsz + text, fitFont, 640).Height / 2f > height - 11)
        {
            fontSize = fitFont.Size;
            // Each old trial font is disposed before it is replaced, so only one trial font is
            // live at a time.
            fitFont.Dispose();
            fitFont = ScrollState.a(font.Name, System.Convert.ToSingle(fontSize - 0.2), font.Style, System.Drawing.GraphicsUnit.Pixel);
            shrunk = true;
        }
        // The width is measured over five copies and divided by 5, so the fixed padding
        // MeasureString adds counts only a fifth as much.
        textWidth = graphics.MeasureString(text + text + text + text + text, fitFont, 6640).Width / 5f;
        graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(70, 0, 0, 0)), new System.Drawing.Rectangle(2, 2, width - 5, height - 5));
        graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.FromArgb(230, 255, 255, 255)), new System.Drawing.Rectangle(2, 2, width - 5, height - 5));
        // X centres the text within width - 6. With width 200 and textWidth 50, X = 97 - 25 = 72.
        graphics.DrawString(text, fitFont, new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(240, 255, 255, 255)), System.Convert.ToInt32(((bitmap.Width - 6) / 2d) - (textWidth / 2f)), 5f);
        if (shrunk)
        {
            // The caller's old Font is disposed here, so any other reference to it must not be
            // used after this call.
            font.Dispose();
            font = new System.Drawing.Font(fitFont, fitFont.Style);
        }
        // The copy above is made before fitFont is disposed, so the font handed back stays usable.
        fitFont.Dispose();
        graphics.Dispose();
        return bitmap;

    }

    /// <summary>
    /// Draws bitmap at location and returns its area shrunk by 2 pixels on each side, as X, Y,
    /// width, height and tag joined by "x". A 100 by 40 bitmap at (10, 20) with tag "A" gives
    /// "12x22x96x36xA".
    /// </summary>
    private string DrawBitmapAt(System.Drawing.Graphics graphics, System.Drawing.Bitmap bitmap, System.Drawing.Point location, string tag)
    {
        graphics.DrawImage(bitmap,location);
        return (location.X + 2).ToString() + "x" + (location.Y + 2).ToString() + "x" + (bitmap.Width - 4).ToString() + "x" + (bitmap.Height - 4).ToString() + "x" + tag;
    }
    public bool IsFormFocused()
    {
        bool returnValue = false;
        try {
            // Reading Focused can throw, so it is wrapped in a try; a failed read returns false.
            returnValue = Focused;
        } catch (System.Exception) {
        }
        return returnValue;
    }

    private void StartEmulator()
    {
        // Starts the helper without waiting for its window.
        LaunchHideOs(false);
    }

    private void StartEmulatorAndWait()
    {
        // Starts the helper and then polls through WaitForEmulatorWindow.
        LaunchHideOs(true);
    }

    /// <summary>
    /// Starts hideos.exe from AppPath only in full-screen mode, and only when CursorIdleState.b is
    /// clear, ProcessLauncher.g() and bpn are false, and RuntimeFlags.e is clear. The id returned
    /// by ProcessLauncher.a goes into CursorIdleState.a and b is set, which StopEmulator and
    /// WaitForEmulatorWindow depend on. If ProcessLauncher.a throws, the exception is swallowed and
    /// a and b stay unchanged.
    /// </summary>
    private void LaunchHideOs(bool wait, string arguments = "")
     {
        if ((!CursorIdleState.b & ProcessLauncher.g() == false) & ProcessLauncher.bpn == false & !RuntimeFlags.e)
        {
            // A non-empty arguments string gets a leading space so it stays apart from the quoted
            // path: "x" becomes " x".
            if (StringCompare.a(arguments, "", false) != 0)
            {
                arguments = " " + arguments;
            }
            if (global::AppState.Windowed == false)
            {
                try
                {
                    // Without FeatureFlags.g the helper starts with 4 as the second argument. With
                    // the flag set it starts with the "second" argument and 1, but only when
                    // StringUtil.bj of the screen list is 0; otherwise nothing starts.
                    if (FeatureFlags.g == false)
                    {
                        CursorIdleState.a = ProcessLauncher.a("\"" + global::AppState.AppPath + "\\hideos.exe\"" + arguments, 4, false);
                        CursorIdleState.b = true;
                        if (wait)
                            WaitForEmulatorWindow();
                    }
                    else if (StringUtil.bj(System.Windows.Forms.Screen.AllScreens) == 0)
                    {
                        CursorIdleState.a = ProcessLauncher.a("\"" + global::AppState.AppPath + "\\hideos.exe\"  second" + arguments, 1, false);
                        CursorIdleState.b = true;
                        if (wait)
                            WaitForEmulatorWindow();
                    }
                }
                catch (System.Exception)
                {

                }
            }
        }
    }

    /// <summary>
    /// Returns false when no process id is stored, true at once when ProcessLauncher.g() is set,
    /// and false when CursorIdleState.b is clear, in that order. Otherwise it polls
    /// KeyboardInput.an on KeyboardInput.ar() until the id it reports equals CursorIdleState.a.
    /// Polling stops after more than 3000 ms of TickCount or 701 passes, with sk(5) between passes.
    /// </summary>
    private bool WaitForEmulatorWindow()
    {
        int processId = 0;
        bool found;
        if (CursorIdleState.a == 0)
        {
            found = false;
        }
        else if (ProcessLauncher.g())
        {
            found = true;
        }
        else if (CursorIdleState.b == false)
        {
            found = false;
        }
        else
        {
            int startTicks = System.Environment.TickCount;
            int attempts = 0;
            found = false;
            do
            {
                KeyboardInput.an(KeyboardInput.ar(), ref processId);
                if (CursorIdleState.a == processId)
                {
                    found = true;
                    break;
                }

                // The time limit is checked before the sleep, so a pass that finds the process
                // never waits.
                if (System.Environment.TickCount - startTicks > 3000)
                {
                    break;
                }
                sk(5);
                attempts++;
            } while (attempts <= 700);
        }

        return found;
    }

    /// <summary>
    /// Acts only when CursorIdleState.b is set, and clears it first so a second call does nothing.
    /// It asks the process to close its main window, waits through sk(160), then calls Kill even
    /// when that request failed, and waits through sk(130). Errors from a missing or already exited
    /// process are swallowed. Zeroing CursorIdleState.a afterwards makes WaitForEmulatorWindow
    /// return false.
    /// </summary>
    private void StopEmulator() {
        if (CursorIdleState.b) {
            CursorIdleState.b = false;
            try {
                ayi = System.Diagnostics.Process.GetProcessById(CursorIdleState.a);
                try {
                    ayi.CloseMainWindow();
                    sk(160);
                } catch (System.Exception) {
                }
                ayi.Kill();
                sk(130);
            } catch (System.Exception) {
            }
            CursorIdleState.a = 0;
        }
    }
    /// <summary>
    /// Looks up the top-level window of class "Progman" through KeyboardInput.ai, with zero parent
    /// and child handles and a null window name, then passes it to KeyboardInput.av with command 5.
    /// Any failure is swallowed.
    /// </summary>
    public void ShowDesktop()
    {
        try
        {
            int command;
            nint zero = default;
            nint parent = zero;
            string className = "Progman";
            nint childAfter = parent;
            string windowName = null;
            nint handle = KeyboardInput.ai(parent, childAfter, ref className, ref windowName);
            command = 5;
            KeyboardInput.av(handle, System.Convert.ToUInt32(command));

        }
        catch (System.Exception)
        {
        }
    }
    /// <summary>
    /// Same lookup as ShowDesktop, with command 0 instead of 5.
    /// </summary>
    public void HideDesktop()
    {
        try
        {
            int command;
            nint zero = default;
            nint parent = zero;
            string className = "Progman";
            nint childAfter = parent;
            string windowName = null;
            nint handle = KeyboardInput.ai(parent, childAfter, ref className, ref windowName);
            command = 0;
            KeyboardInput.av(handle, System.Convert.ToUInt32(command));

        }
        catch (System.Exception)
        {
        }
    }
    /// <summary>
    /// Saves the user's wallpaper settings and then switches to a tiled black bitmap. Values
    /// already stored under Software\RalveRix win over the live ones, so a run that ended without
    /// restoring does not save the black wallpaper as the user's own.
    /// </summary>
    private void BackupWallpaperSettings()
     {
        // The live desktop values are read first and ScreenSaverUtil.a() gives the starting ge.
        // Non-empty saved copies then override them.
        global::AppState.gf = ObjectConverter.a(global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Control Panel\\desktop\\", "TileWallPaper", ""));
        global::AppState.gd = ObjectConverter.a(global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Control Panel\\desktop\\", "WallPaper", ""));
        global::AppState.ge = ScreenSaverUtil.a();
        if(StringCompare.a(global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "TileWallPaper", "").ToString(),"",false)!=0)
        {
            global::AppState.gf = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "TileWallPaper", "").ToString();
        }

        if(StringCompare.a(global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "WallPaper", "").ToString(),"",false)!=0)
        {
            global::AppState.gd = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "WallPaper", "").ToString();
        }

        // MinAnimate is saved either as ge.ToString() or as "", so any non-empty saved value means
        // ge was true.
        if(StringCompare.a(global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "MinAnimate", "").ToString(),"",false)!=0)
        {
            global::AppState.ge = true;
        }
        // The chosen originals are written back under Software\RalveRix before the desktop values
        // change, so a restore is possible even after a crash.
        global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "Wallpaper", (object)global::AppState.gd, true);
        // Reads use "TileWallPaper" and "WallPaper" and writes use "TileWallpaper" and
        // "Wallpaper". Registry value names ignore case, so both refer to the same values.
        global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "TileWallpaper", (object)global::AppState.gf, true);
        if(global::AppState.ge)
        {
            global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "MinAnimate", (object)global::AppState.ge.ToString(), true);
        }
        else
        {
            global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "MinAnimate", (object)"", true);
        }
        // The desktop is pointed at the tiled MEDIA\black.bmp only after the backup values have
        // been written.
        global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Control Panel\\desktop\\", "Wallpaper", (object)(global::AppState.AppPath + "\\MEDIA\\black.bmp"), false);
        global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Control Panel\\desktop\\", "TileWallpaper", (object)"1", false);
        long action = 20L;
        int parameter = 0;
        string wallpaperPath = global::AppState.AppPath + "\\MEDIA\\black.bmp";
        // KeyboardInput.ag gets 20, 0, the bitmap path and 3. RestoreWallpaperSettings makes the
        // same call with the saved path.
        KeyboardInput.ag(action, parameter, ref wallpaperPath, 3);
        // ScreenSaverUtil.a(false) is called only when ScreenSaverUtil.a() is true. ge keeps the
        // earlier state for the restore.
        if (ScreenSaverUtil.a())
        {
            ScreenSaverUtil.a(false);
        }
    }
    /// <summary>
    /// Writes the saved wallpaper and tile values back only when they are non-empty. It then
    /// applies the saved wallpaper through KeyboardInput.ag and calls ScreenSaverUtil.a(true) only
    /// when ge is set. An empty gd leaves the current wallpaper untouched, so a restore without a
    /// prior backup changes nothing there.
    /// </summary>
    private void RestoreWallpaperSettings()
    {
        if (StringCompare.a(global::AppState.gd, "", false) != 0)
        {
            global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Control Panel\\desktop\\", "Wallpaper", (object)global::AppState.gd, false);
        }
        if (StringCompare.a(global::AppState.gf, "", false) != 0)
        {
            global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Control Panel\\desktop\\", "TileWallpaper", (object)global::AppState.gf, false);
        }
        if(StringCompare.a(global::AppState.gd,"",false)!=0)
        {
            KeyboardInput.ag(20L, 0 ,ref global::AppState.gd, 3);
        }
        if(global::AppState.ge)
        {
            ScreenSaverUtil.a(global::AppState.ge);
        }
    }
    /// <summary>
    /// Hides the cursor unless it rests in the on-screen keyboard band, meaning il is above 0, jk
    /// is 3, h is off, and Y lies between 0 and il + 18 * hw. The cursor stays visible on screen
    /// 30 while am is set.
    /// </summary>
    private void HideCursorIfIdle()
     {
        // Runs only while InputMode is 1. Hiding the cursor drops InputMode to 0, so a later
        // ShowCursor can show it again.
        if (InputState.InputMode == 1)
        {
            // cursorY follows HandleMenuInput's rules: with ft set it comes from the cursor's X,
            // and sa takes off half of rz. In windowed mode it is recomputed from the raw Y, so
            // the rotation and sa adjustments don't apply there.
            int cursorY = GetCursorY();
            if (global::AppState.ft)
            {
                if (!global::AppState.fx)
                {
                    cursorY = global::AppState.ScreenHeight - GetCursorX();
                }
                else
                {
                    cursorY = GetCursorX();
                }
            }
            if (global::AppState.sa)
            {
                cursorY = cursorY - System.Convert.ToInt32(global::AppState.rz / 2d);
            }
            if (global::AppState.Windowed)
            {
                cursorY = GetCursorY();
                cursorY = cursorY - base.Top - global::AppState.@is;
            }
            // Example: with il = 300, hw = 2, jk = 3 and BackupEnums.h off, the cursor stays
            // visible for Y from 0 to 335, since 300 + 36 = 336 is excluded.
            if(global::AppState.il<=0 || BackupEnums.h || global::AppState.jk!=3 || !(cursorY< global::AppState.il + (18d * global::AppState.hw) ) || cursorY< 0)
            {
                // On screen 30 with InputState.am set nothing happens, and InputMode stays 1.
                if (!(global::AppState.CurrentScreen == 30 & InputState.am))
                {
                    // Cursor.Hide is skipped when ProcessLauncher.g() is true, but InputMode still
                    // drops to 0.
                    if (ProcessLauncher.g() == false)
                    {
                        System.Windows.Forms.Cursor.Hide();
                    }

                    InputState.InputMode = 0;
                }
            }
        }

    }

    private void ShowCursor()
     {
        // With InputState.ax set the cursor is never shown, and InputMode is forced to 0.
        if (InputState.ax)
        {
            InputState.InputMode = 0;
            return;
        }
        // Show is called only on the move from mode 0 to 1, keeping it paired with the Hide in
        // HideCursorIfIdle. Windows keeps a display count for these calls, so unpaired calls would
        // pile up.
        if (InputState.InputMode == 0)
        {
            if (ProcessLauncher.g() == false)
            {
                System.Windows.Forms.Cursor.Show();
            }

            InputState.InputMode = 1;
        }
    }

    /// <summary>
    /// Acts only when CursorIdleState.c is set. ayj records that the button is hidden, so a
    /// repeated call with the same value does nothing. Showing calls dp.cip() and command 5 on the
    /// handle, then clears ayj; hiding calls dp.ciq() and command 0, then sets ayj. A zero handle
    /// skips the window calls but still flips ayj. Exceptions are swallowed.
    /// </summary>
    public void SetTaskbarButtonVisible(bool visible)
    {
        try
        {
            if (CursorIdleState.c)
            {
                // On OS major version 6 or later the handle comes from KeyboardInput.bw("Button",
                // null) once and is cached in AppState.cb.
                if(   (System.Environment.OSVersion.Version.Major >= 6) &  System.IntPtr.Zero == global::AppState.cb)
                {
                    global::AppState.cb = KeyboardInput.bw("Button", null);
                }
                if (visible)
                {
                    if (ayj)
                    {
                        global::dp.cip();
                        if (!(System.IntPtr.Zero == global::AppState.cb))
                        {
                            if (!(global::AppState.cb == default(nint)))
                            {
                                KeyboardInput.cd(global::AppState.cb, 5);
                                KeyboardInput.aj(global::AppState.cb);
                            }
                        }
                        ayj = false;
                    }
                }
                else if (!ayj)
                {
                    global::dp.ciq();
                    if (!(System.IntPtr.Zero == global::AppState.cb))
                    {
                        if (!(global::AppState.cb == default(nint)))
                        {
                            KeyboardInput.cd(global::AppState.cb, 0);
                            KeyboardInput.aj(global::AppState.cb);
                        }
                    }
                    ayj = true;
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Fills HiScoreCache.a with the sorted names of DATA\hiscoredb\*.xml and returns true once the
    /// list exists. The registry check runs only once: ayk marks it done and ayl holds its result,
    /// so after a failed check later calls return false at once. A disabled EnableHiScore setting,
    /// a failed FileHelper.t folder check or an empty file list also return false, but these cases
    /// are tried again on the next call.
    /// </summary>
    private bool InitHiScoreDatabase()
    {
        bool returnValue;
        if(HiScoreCache.a!=null)
        {
            returnValue = true;
        }
        else if (ayk & !ayl)
        {
            returnValue = false;
        }
        else
        {
            string[] files;
            if (ayk == false)
            {
                ayk = true;

                // Release is read from the first key and then, if it is 0, from the Wow6432Node
                // key. A value of at least 378389 sets ayl.
                int release = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Release", 0);
                if (release == 0)
                {
                    release = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "SOFTWARE\\Wow6432Node\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full", "Release", 0);
                }
                if(release >= 378389)
                {
                    ayl = true;
                }
            }
            if (ayl == false)
            {
                returnValue = false;
            }
            else if(ProcessLauncher.cgb(global::AppState.ConfigStore.cfl("EnableHiScore", "True")) == false)
            {
                returnValue = false;
            }
            else
            {
                string databaseFolder = global::AppState.AppPath + "\\DATA\\hiscoredb";
                if (!FileHelper.t(ref databaseFolder))
                {
                    returnValue = false;
                }
                else
                {
                    files = Logger.a(global::AppState.AppPath + "\\DATA\\hiscoredb", "*.xml");
                    // StringUtil.bj below 0 on the file list is treated as having no files.
                    if (StringUtil.bj(files) < 0)
                    {
                        returnValue = false;
                    }
                    else
                    {
                        // Each name from GetFileNameWithoutExtension goes through StringUtil.aj
                        // and gets a trailing space. The array is then sorted, so GetHiScoreText
                        // can search it for name + " ".
                        HiScoreCache.a = new string[StringUtil.bj(files) + 1];
                        for (int last = StringUtil.bj(files),i = 0; i <= last; i++)
                        {
                            HiScoreCache.a[i] = StringUtil.aj(System.IO.Path.GetFileNameWithoutExtension(files[i])) + " ";
                        }
                        System.Array.Sort(HiScoreCache.a);
                        returnValue = true;
                    }
                }
            }
        }
        return returnValue;
    }
    /// <summary>
    /// Returns a game's high-score text, or "" when any step fails. The name must be in
    /// HiScoreCache.a, and a .hi file must exist under AppOptions2.o\hi. Otherwise the converter
    /// executable in AppPath is run and its output cached in DATA's high-score INI: the header row
    /// as Fields, up to three rows as HI_1 to HI_3, and the whole text as FullString. changed tells
    /// the caller the INI was written.
    /// </summary>
    private string GetHiScoreText(string game, bool useCache, ref bool changed)
    {
        string returnValue = null;
        changed = false;
        // A name that StringUtil.ar reduces to "" once " " and StringUtil.btb are passed returns
        // "" at once.
        if (StringCompare.a(StringUtil.ar(StringUtil.ar(game, " ", ""), StringUtil.btb, ""), "", false) == 0)
        {
            returnValue = "";
        }
        else
        {
            // The database loads on demand unless ProcessLauncher.g() is set. In that case a
            // missing list makes every lookup return "".
            if (HiScoreCache.a == null & !ProcessLauncher.g())
            {
                InitHiScoreDatabase();
            }
            if (HiScoreCache.a == null)
            {
                returnValue = "";
            }
            else if (StringUtil.bj(HiScoreCache.a) < 3)
            {
                returnValue = "";
            }
            else
            {
                game = StringUtil.ay(StringUtil.aj(game));
                // BinarySearch depends on the default-comparer sort done in InitHiScoreDatabase; a
                // negative result means the name isn't listed.
                if (System.Array.BinarySearch(HiScoreCache.a, game + " ") < 0)
                {
                    returnValue = "";
                }
                else
                {
                    try
                    {
                        if (Logger.cgn(AppOptions2.o + "\\hi\\" + game + ".hi") == false)
                        {
                            return "";
                        }
                    }
                    catch (System.Exception)
                    {
                        return "";
                    }

                    // The INI object is created once and kept in HiScoreCache.b for later calls.
                    if (HiScoreCache.b == null)
                    {
                        HiScoreCache.b = new IniFile(global::AppState.AppPath + "\\DATA\\MAMEHiScores.ini");
                    }
                    // writeTime starts from StringUtil.bq() and is replaced by
                    // GameListReader.cgi() for the .hi file when that call succeeds.
                    System.DateTime writeTime = StringUtil.bq();
                    string stamp = "";
                    try
                    {
                        GameListReader reader = new GameListReader(AppOptions2.o + "\\hi\\" + game + ".hi");
                        writeTime = reader.cgi();
                    }
                    catch (System.Exception)
                    {
                    }
                    System.Diagnostics.Process process ;
                    string arguments, datArgument, output;
                    bool readOk;
                    int lineIndex;
                    try
                    {
                        // The stamp joins year, month, day, hour, minute and second with no
                        // separators or zero padding, so minute 5 adds "5", not "05".
                        string[] parts = {null, null, null, null, null, null};
                        parts[0] = writeTime.Year.ToString();
                        parts[1] = writeTime.Month.ToString();
                        parts[2] = writeTime.Day.ToString();
                        parts[3] = writeTime.Hour.ToString();
                        parts[4] = writeTime.Minute.ToString();
                        parts[5] = writeTime.Second.ToString();
                        stamp = string.Concat(parts);
                    }
                    catch (System.Exception)
                    {
                    }
                    // With useCache, a non-empty FullString is returned after AppState.b is
                    // applied, unless that gives "".
                    if (useCache)
                    {
                        string cached = HiScoreCache.b.a(game, "FullString", "");
                        if (StringCompare.a(cached, "", false) != 0)
                        {
                            cached = global::AppState.b(cached);
                            if (StringCompare.a(cached, "", false) != 0)
                            {
                                return cached;
                            }
                        }
                        // A stamp equal to the stored LastWriteTime returns "" without running the
                        // converter. LastWriteTime is written only in the no-table branch below,
                        // so this skips only files that produced no table last time.
                        if (StringCompare.a(stamp, "", false) != 0 && StringCompare.a(stamp, HiScoreCache.b.a(game, "LastWriteTime", ""), false) == 0)
                        {
                            return "";
                        }
                    }
                    process = new System.Diagnostics.Process();
                    process.StartInfo.FileName = System.IO.Path.Combine(global::AppState.AppPath, "Hi2Txt.exe");
                    // aym caches the -hiscoredat argument across calls.
                    // plugins\hiscore\hiscore.dat is preferred, then hiscore.dat at the root of
                    // AppOptions2.o. A single space marks that neither exists and becomes no
                    // argument below.
                    if (StringCompare.a(aym, "", false) == 0)
                    {
                        string datPath = AppOptions2.o + "\\plugins\\hiscore\\hiscore.dat";
                        if (FileHelper.az(ref datPath))
                        {
                            aym = "-hiscoredat \"" + AppOptions2.o + "\\plugins\\hiscore\\hiscore.dat" + "\" ";
                        }
                        else
                        {
                            datPath = AppOptions2.o + "\\hiscore.dat";
                            if (FileHelper.az(ref datPath))
                            {
                                aym = "-hiscoredat \"" + AppOptions2.o + "\\hiscore.dat" + "\" ";
                            }
                            else
                            {
                                aym = " ";
                            }
                        }
                    }
                    arguments = "-descr \"" + global::AppState.AppPath + "\\DATA\\hiscoredb" + "\" -r \"" + AppOptions2.o + "\\hi\\" + game + ".hi" + "\"";
                    datArgument = aym;
                    if (StringCompare.a(datArgument, " ", false) == 0)
                    {
                        datArgument = "";
                    }
                    // The arguments end up as -hiscoredat "<dat>" -descr
                    // "<AppPath>\DATA\hiscoredb" -r "<o>\hi\<game>.hi", with the first part
                    // dropped when there is no dat file.
                    process.StartInfo.Arguments = datArgument + arguments;
                    // Redirecting output requires UseShellExecute to be false. Output is read as
                    // UTF-8, and no console window is created.
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.StandardOutputEncoding = System.Text.Encoding.UTF8;
                    process.StartInfo.CreateNoWindow = true;
                    try
                    {
                        process.Start();
                    }
                    catch (System.Exception)
                    {
                        return "";
                    }
                    output = "";
                    readOk = false;
                    try
                    {
                        // ReadToEnd blocks until the converter closes its standard output.
                        output = process.StandardOutput.ReadToEnd();
                        readOk = true;
                    }
                    catch (System.Exception)
                    {
                    }
                    // Output counts as a table only when StringUtil.af finds both "|" and
                    // StringUtil.bsz in it.
                    if(StringUtil.af(output,"|")>0 & StringUtil.af(output, StringUtil.bsz) > 0)
                    {
                        string[] lines = StringUtil.av(output,StringUtil.bsz);
                        int row = -1;
                        string[] lineArray = lines;
                        lineIndex = 0;
                        for (; lineIndex < lineArray.Length; lineIndex = checked(lineIndex + 1))
                        {
                            string line = lineArray[lineIndex];
                            // Lines that StringUtil.av splits on "|" into more than one piece are
                            // table rows. Row 0 is stored as Fields, rows 1 to 3 as HI_1 to HI_3,
                            // and the loop stops at the fifth such line.
                            if(StringUtil.bj(StringUtil.av(line,"|"))>0)
                            {
                                row++;
                                if (row > 3)
                                {
                                    break;
                                }
                                else if (row > 0)
                                {
                                    HiScoreCache.b.b(StringUtil.aj(game), "HI_" + row.ToString(), StringUtil.ar(StringUtil.ar(StringUtil.ar(line, "   ", " "), "  ", " "), "  ", " "));
                                }
                                else
                                {
                                    HiScoreCache.b.b(StringUtil.aj(game), "Fields", line);
                                    // FullString is the trimmed output passed through
                                    // StringUtil.ar several times and then through AppState.a. The
                                    // cache read above applies AppState.b to it.
                                    HiScoreCache.b.b(StringUtil.aj(game), "FullString", global::AppState.a(StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ar(output.Trim(), StringUtil.bsz + StringUtil.bsz + StringUtil.bsz, StringUtil.bsz), StringUtil.bsz + StringUtil.bsz, StringUtil.bsz), "   ", " "), "  ", " "), "  ", " ")));
                                }
                            }
                        }

                        // changed is set once the output qualifies as a table, even when no row
                        // was stored.
                        changed = true;
                        // WaitForExit and Dispose run only when readOk is true.
                        if (readOk & !process.HasExited)
                        {
                            process.WaitForExit();
                        }
                        if (readOk)
                        {
                            process.Dispose();
                        }
                        // The raw output is returned, not the processed FullString.
                        returnValue = output;
                    }
                    else
                    {
                        // With no table, the stamp is recorded so cached calls skip the converter
                        // until the .hi file's time changes.
                        if (StringCompare.a(stamp, "", false) != 0)
                        {
                            HiScoreCache.b.b(game, "LastWriteTime", stamp);
                            changed = true;
                        }

                        if (readOk & !process.HasExited)
                        {
                            process.WaitForExit();
                        }
                        if (readOk)
                        {
                            process.Dispose();
                        }
                        returnValue = "";
                    }
                }
            }

        }

        return returnValue;
    }
    /// <summary>
    /// Splits text into lines on StringUtil.bsz and each line on "|", and stores the pieces in a
    /// [column, row] array. The column count comes from the first line alone, and rows stop at the
    /// first line in which StringUtil.af finds no "|". It returns null when the text lacks either
    /// separator.
    /// </summary>
    private string[,] ParseDelimitedTable(string text)
    {
        string[,] returnValue;
        if (StringUtil.af(text, "|") > 0 & StringUtil.af(text, StringUtil.bsz) > 0)
        {
            string[] lines = StringUtil.av(text, StringUtil.bsz);
            int lastColumn = StringUtil.bj(StringUtil.av(lines[0], "|"));
            int lastRow = -1;
            string[,] table;
            for (int lastLine = StringUtil.bj(lines), lineIndex = 0; lineIndex <= lastLine; lineIndex++)
            {
                if (StringUtil.af(lines[lineIndex], "|") <= 0)
                {
                    break;
                }

                lastRow++;
            }
            table = new string[lastColumn + 1, lastRow + 1];
            for (int rowCount = lastRow, row = 0; row <= rowCount; row++)
            {
                for (int columnCount = lastColumn, column = 0; column <= columnCount; column++)
                {
                    table[column, row] = StringUtil.av(lines[row], "|")[column];
                }
            }
            returnValue = table;
        }
        else
        {
            returnValue = null;
        }
        return returnValue;
    }
    /// <summary>
    /// Scans text one character at a time. A "&lt;" or "&amp;" opens a tag, whose closing mark is
    /// taken from "&gt;;" at the index StringUtil.af gives for that character in "&lt;&amp;". When
    /// a tag closes and StringUtil.af finds it in breakTags, StringUtil.bsz is added. Text outside
    /// tags is kept while no tag has been seen yet, or when the last tag isn't found in skipTags.
    /// Case is normalised with StringUtil.ak before every test.
    /// </summary>
    private string StripRedirects(string text, string skipTags, string breakTags)
    {
        string source;
        string result = "";
        bool inTag = false;
        string character;
        int position;
        string currentTag = "";
        string skipList, breakList;
        int markerIndex;
        string closingMarker = "";
        skipList = skipTags;
        breakList = breakTags;
        source = text;
        {
            int length = StringUtil.ai(source);
            position = 1;
            for (; position <= length; position++)
            {
                character = StringUtil.ap(source, position, 1);
                if (inTag)
                {
                    currentTag = currentTag + character;
                    if (StringCompare.a(StringUtil.ak(character), StringUtil.ak(closingMarker), false) == 0)
                    {
                        inTag = false;
                        if (StringUtil.af(StringUtil.ak(breakList), StringUtil.ak(currentTag)) > 0)
                        {
                            result = result + StringUtil.bsz;
                        }
                    }
                }
                else if (StringUtil.af(StringUtil.ak("<&"), StringUtil.ak(character)) > 0)
                {
                    markerIndex = StringUtil.af(StringUtil.ak("<&"), StringUtil.ak(character));
                    closingMarker = StringUtil.ap(">;", markerIndex, 1);
                    inTag = true;
                    currentTag = character;
                }
                else if (StringUtil.af(StringUtil.ak(skipList), StringUtil.ak(currentTag)) == 0 || StringCompare.a(currentTag, "", false) == 0)
                {
                    result = result + character;
                }
            }
        }
        // When StringUtil.ar of result with " " gives "", the unstripped text is returned instead.
        if (StringCompare.a(StringUtil.ar(result, " ", ""), "", false) == 0)
        {
            result = text;
        }
        return result;
    }
    /// <summary>
    /// Same scan as StripRedirects, but only "&lt;" opens a tag, so "&amp;" sequences stay in the
    /// text. Text is kept only by the skipTags test, because there is no separate test for an empty
    /// currentTag.
    /// </summary>
    private string StripAngleBrackets(string text, string skipTags, string breakTags)
    {
        string source;
        string result = "";
        bool inTag = false;
        string character;
        int position;
        string currentTag = "";
        string skipList, breakList;
        int markerIndex;
        string closingMarker = "";
        skipList = skipTags;
        breakList = breakTags;
        source = text;
        {
            int length = StringUtil.ai(source);
            position = 1;
            for (; position <= length; position++)
            {
                character = StringUtil.ap(source, position, 1);
                if (inTag)
                {
                    currentTag = currentTag + character;
                    if (StringCompare.a(StringUtil.ak(character), StringUtil.ak(closingMarker), false) == 0)
                    {
                        inTag = false;
                        if (StringUtil.af(StringUtil.ak(breakList), StringUtil.ak(currentTag)) > 0)
                        {
                            result = result + StringUtil.bsz;
                        }
                    }
                }
                else if (StringUtil.af(StringUtil.ak("<"), StringUtil.ak(character)) > 0)
                {
                    markerIndex = StringUtil.af(StringUtil.ak("<"), StringUtil.ak(character));
                    closingMarker = StringUtil.ap(">;", markerIndex, 1);
                    inTag = true;
                    currentTag = character;
                }
                else if (StringUtil.af(StringUtil.ak(skipList), StringUtil.ak(currentTag)) == 0)
                {
                    result = result + character;
                }
            }
        }
        // When StringUtil.ar of result with " " gives "", the original text is returned.
        if (StringCompare.a(StringUtil.ar(result, " ", ""), "", false) == 0)
        {
            result = text;
        }
        return result;

    }
    private void RefreshState()
     {
        // lx gets ayy's value from before this call, so only the first call can pass a value other
        // than true.
        lx(ayy, false);
        ayy = true;
    }

    /// <summary>
    /// Calls KeyboardEmitter.b.cif once, with the index as a short, for each set entry of
    /// InputState.ak from 0 to StringUtil.bj of the array. InputState.ak itself is left unchanged.
    /// </summary>
    private void SendKeyReleases()
    {
        {
            int key;
            int lastKey = StringUtil.bj(InputState.ak);
            for (key = 0; key <= lastKey; key++)
            {
                if (InputState.ak[key])
                {
                    KeyboardEmitter.b.cif(System.Convert.ToInt16(key));
                }
            }
        }
    }
    /// <summary>
    /// Returns false when StringUtil.bj of InputState.aj is below 0. Otherwise it returns true only
    /// if KeyboardInput.blb gives a value for every entry with at least one bit set under the mask
    /// -268435456, which is 0xF0000000, the top four bits.
    /// </summary>
    private bool AllEntriesSet()
     {
        if (StringUtil.bj(InputState.aj) < 0)
        {
            return false;
        }
        int[] entries = InputState.aj;
        for (int i = 0; i < entries.Length; i = checked(i + 1))
        {
            if ((KeyboardInput.blb(entries[i]) & -268435456) == 0)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Runs three rounds of 16 passes. Each pass scans key codes 0 to 255 through KeyboardInput.ax
    /// and calls dp() for non-zero results, then calls dp() once more; each round ends with one
    /// extra dp(). That makes 16 * 3 + 3 = 51 unconditional dp() calls. pumped is never reset, so
    /// key-driven calls total at most 15 across all rounds.
    /// </summary>
    private void PumpMessages2()
    {
        int key;
        int pass;
        int round = 0;
        int pumped = default;
        do
        {
            for (pass = 0; pass <= 15; pass++)
            {
                key = 0;
                do
                {
                    // The same test runs twice per key, so one key can account for two of the 15
                    // key-driven calls.
                    if (KeyboardInput.ax(key) != 0 && pumped < 15)
                    {
                        dp();
                        pumped = checked(pumped + 1);
                    }
                    if (KeyboardInput.ax(key) != 0 && pumped < 15)
                    {
                        dp();
                        pumped = checked(pumped + 1);
                    }
                    key++;
                }
                while (key <= 255);
                dp();
            }
            dp();
            round = checked(round + 1);
        }
        while (round <= 2);
    }
    #endregion

}
