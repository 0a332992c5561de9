using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

/// <summary>
/// MainForm members that its pieces call and that were missing: the event handlers the constructor
/// hooks, the waits and message pumps, and the short helpers. Where one method is called under
/// several names, the other names call the one body.
/// </summary>
public partial class MainForm
{
    // Main calls this first; 2 is per-monitor DPI awareness. A failure is swallowed by Main.
    [DllImport("shcore.dll", EntryPoint = "SetProcessDpiAwareness")]
    private static extern int a(int awareness);

    // The handlers the constructor hooks, each on the handler written for that event.
    private void dr(object sender, KeyEventArgs e) => HandleKeyDownPending(sender, e);
    private void ds(object sender, KeyEventArgs e) => HandleKeyDown(sender, e);
    // The window's press: the pending click of background mode (HandleMouseClick); the pointer pass presses the left
    // and right buttons, which it polls, so only the middle button's press (Enter) goes to HandleMouseDown from here.
    private void du(object sender, MouseEventArgs e)
    {
        HandleMouseClick(sender, e);
        if (e.Button == MouseButtons.Middle)
            HandleMouseDown(e);
    }
    private void dv(object sender, MouseEventArgs e) => HandleMouseUpEmpty(sender, e);
    private void dw(object sender, EventArgs e) { }
    private void dx(object sender, EventArgs e) => HandleActivated(sender, e);
    private void dy(object sender, DragEventArgs e) => HandleDragDropEmpty(sender, e);
    private void dz(object sender, FormClosingEventArgs e) => HandleFormClosing(sender, e);
    private void ea(object sender, MouseEventArgs e) => HandleMouseWheel(sender, e);
    private void eb(object sender, MouseEventArgs e) => HandleMouseMoveEmpty(sender, e);
    private void ec(object sender, EventArgs e) => ClampToScreen(sender, e);
    private void ed(object sender, EventArgs e) => RememberSize(sender, e);
    private void ee(object sender, EventArgs e) => HandleSizeChanged(sender, e);
    private void ef(object sender, EventArgs e) => ClampToScreen(sender, e);
    private void HandleClick(MouseEventArgs e) => HandleMouseDown(e);
    // The e-book screen opens the selected file as the manual viewer does.
    private void ci(string path) => OpenManual(path);
    // The manual and history commands show their file in the same viewer.
    private void om(string path) => OpenManual(path);

    // Resuming from sleep rebuilds the display, as a return from a game does.
    private void u(object sender, PowerModeChangedEventArgs e)
    {
        if (e.Mode == PowerModes.Resume)
        {
            amg = false;
            amh = false;
        }
    }

    // The global hook's events while a game runs: any key or click counts as input, so the idle
    // and attract counters restart.
    private void z(object sender, MouseEventArgs e) => CursorIdleState.e = 0;
    private void aa(object sender, KeyEventArgs e) => AppState.nv = 0;
    private void ab(object sender, KeyPressEventArgs e) => AppState.nv = 0;
    private void ac(object sender, KeyEventArgs e) => AppState.nv = 0;

    /// <summary>
    /// Sleeps the given milliseconds. It does not handle the window's messages (callers that need
    /// that call dp after it, as in "sk(10); dp();"): the frame limiter sleeps with it, and a key
    /// tick handled there would be cleared with the pass's input at its end.
    /// </summary>
    private void sk(int milliseconds)
    {
        Thread.Sleep(Math.Max(0, milliseconds));
    }
    private void Wait(int milliseconds) => sk(milliseconds);
    private void Delay(int milliseconds) => sk(milliseconds);
    private void WaitAndPump(int milliseconds) => sk(milliseconds);
    private void Pause(int milliseconds) => sk(milliseconds);
    private void WaitMilliseconds(int milliseconds) => sk(milliseconds);

    private void dp() => Application.DoEvents();
    private void ProcessEvents() => dp();
    private void PumpMessages() => dp();

    /// <summary>
    /// Moves to another screen: AppState.CurrentScreen becomes the screen and DispatchState builds it (its
    /// switch is on CurrentScreen; azk keeps the screen it came from). azi marks the change as running, so the
    /// frame loop shows the wait frame and input waits.
    /// </summary>
    private void ChangeScreen(int screen, bool a, bool b, bool c)
    {
        if (c & !MediaPaths.ap)
        {
            RecordScreen();
        }
        AppState.tc = screen;
        azk = AppState.CurrentScreen;
        AppState.CurrentScreen = screen;
        azf = ReadTickCount();
        azi = true;
        // The screen is built once the caller has set what it asks for (MediaType, bl ...), as by the
        // dispatch thread the loop waits for: on the window's next message pass.
        if (IsHandleCreated)
        {
            BeginInvoke((Action)RunWithErrorLogging);
        }
        else
        {
            RunWithErrorLogging();
        }
    }
    private void StartSession(bool fromCommandLine) => TryStartWorkerWithFlag(fromCommandLine);

    // The four-flag frame call, the eight-argument message call and the timed message are the
    // same drawing under other names.
    // The loop's af, called mid-frame before the background and list are drawn, is not this
    // present (the frame is presented once at its end): its work is open.
    private void af(bool a, bool b, bool c, bool d) { }
    private void RefreshView(bool a, bool b, bool c, bool d) => RenderFrame(a, b, c, d);
    private void DrawMessage(int x, int y, string text, bool a, bool b, bool c, bool d, bool e) => sa(x, y, text, a, b, c, d, e);
    private void ShowMessage(string message, int seconds) => sf(message, seconds);
    private void sf(string message, int seconds) => ShowMessage(message);

    /// <summary>Draws one line of text at a screen position; alpha is its opacity.</summary>
    private void rw(int x, int y, string text, int alpha)
    {
        if (DisplayInfo.bqq != null && !string.IsNullOrEmpty(text))
        {
            DisplayInfo.bqq.a(text, x, y, Color.FromArgb(Math.Min(255, Math.Max(0, alpha)), 255, 255, 255));
        }
    }
    private void se(int x, int y, string text) => rw(x, y, text, 255);
    private void rv(int x, int y, string text) => rw(x, y, text, 255);
    private void DrawText(int x, int y, string text, byte alpha) => rw(x, y, text, alpha);
    private void sa(int x, int y, string text, bool a, bool b, bool c, bool d, bool e) => rw(x, y, text, 255);
    private void rz(int x, int y, string text, bool a, bool b, bool c, bool d, bool e) => rw(x, y, text, 255);
    private void ry(int x, int y, string text, bool a, int b, int c, int alpha, bool d) => rw(x, y, text, alpha);

    /// <summary>The width in pixels that a line of text takes in the display's text font (the one iw makes).</summary>
    private int fo(string text)
    {
        using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(12, AppState.ScreenHeight / 24), GraphicsUnit.Pixel))
        {
            return TextRenderer.MeasureText(text ?? "", font).Width;
        }
    }

    /// <summary>A rectangle grown or shrunk about its centre by the given factor.</summary>
    private RectangleF sq(RectangleF rect, double factor)
    {
        float width = (float)(rect.Width * factor);
        float height = (float)(rect.Height * factor);
        return new RectangleF(rect.X + (rect.Width - width) / 2f, rect.Y + (rect.Height - height) / 2f, width, height);
    }
    private RectangleF so(RectangleF rect, double factor) => sq(rect, factor);

    /// <summary>A source rectangle in page pixels for a rectangle in screen pixels.</summary>
    private RectangleF ScaleRect(RectangleF rect, double scale)
    {
        return new RectangleF((float)(rect.X / scale), (float)(rect.Y / scale), (float)(rect.Width / scale), (float)(rect.Height / scale));
    }

    private bool es(string path) => File.Exists(path);
    // A ".ntf" marker records that a file was looked for online and not found.
    private bool et(string path) => File.Exists(path);
    private void ez(string path)
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path + ".ntf", "");
        }
        catch (Exception)
        {
        }
    }
    private void ey(string folder) => CreateFolder(folder);
    private void EnsureFolder(string folder) => CreateFolder(folder);
    private void CreateFolder(string folder)
    {
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
    }

    private string EscapeXml(string text) => System.Security.SecurityElement.Escape(text ?? "");

    private DateTime TruncateToMinute(DateTime time) => new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0, time.Kind);

    // The first and last index of the game table (GameList.k) where a rom name is looked for: the
    // whole table, so every entry is compared.
    private int ib(string romName) => 1;
    private int ic(string romName) => StringUtil.UBound(GameList.k);

    /// <summary>Downloads a page as text; any failure gives "".</summary>
    private string DownloadString(string url)
    {
        try
        {
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(url);
            }
        }
        catch (Exception)
        {
            return "";
        }
    }
    private string DownloadPage(string url) => DownloadString(url);
    private string DownloadPlaylist(string url) => DownloadString(url);
    private string DownloadText(string url) => DownloadString(url);
    private void RequestUrl(string url) => DownloadString(url);
    private void su(string url) => DownloadString(url);
    private string dg(TimedWebClient client, string url, string postData) => client.UploadString(url, postData);

    /// <summary>Removes the bracketed and parenthesised parts of a title, as the menus show it.</summary>
    private string CleanSearchText(string text)
    {
        text = System.Text.RegularExpressions.Regex.Replace(text ?? "", @"\([^)]*\)|\[[^\]]*\]", "");
        return System.Text.RegularExpressions.Regex.Replace(text, @"\s+", " ").Trim();
    }
    private void CleanGameName(ref string name) => name = CleanSearchText(name);
    private void CleanTitle(ref string title) => title = CleanSearchText(title);
    private string rr(string text) => WebUtility.HtmlDecode(text ?? "").Trim();

    private bool my(string processName) => Process.GetProcessesByName(Path.GetFileNameWithoutExtension(processName)).Length > 0;
    // The other front end that started this one is paused while its game runs (tf) and woken
    // after (tg), thread by thread. Where a thread cannot be opened the call stops there.
    [DllImport("kernel32.dll")]
    private static extern IntPtr OpenThread(int access, bool inheritHandle, uint threadId);
    [DllImport("kernel32.dll")]
    private static extern uint SuspendThread(IntPtr thread);
    [DllImport("kernel32.dll")]
    private static extern int ResumeThread(IntPtr thread);

    private void tf(int processId)
    {
        foreach (ProcessThread thread in Process.GetProcessById(processId).Threads)
        {
            IntPtr handle = OpenThread(2, true, (uint)thread.Id);
            if (handle == IntPtr.Zero)
            {
                return;
            }
            SuspendThread(handle);
        }
    }

    private void tg(int processId)
    {
        foreach (ProcessThread thread in Process.GetProcessById(processId).Threads)
        {
            IntPtr handle = OpenThread(2, false, (uint)thread.Id);
            if (handle == IntPtr.Zero)
            {
                return;
            }
            ResumeThread(handle);
        }
    }

    // Every 721 frames of the full-screen menu the machine is told that it is in use, so it does
    // not sleep or blank the screen; where that call does not exist, nothing happens.
    [DllImport("kernel32.dll")]
    private static extern uint SetThreadExecutionState(uint flags);

    private void te()
    {
        try
        {
            SetThreadExecutionState(0x80000000u | 0x1u | 0x2u | 0x40u);
        }
        catch (Exception)
        {
        }
    }
    /// <summary>Loads an image (".png", else ".bmp") into a texture slot; a missing file leaves the slot empty.</summary>
    private void ip(ref fd slot, string path, int kind)
    {
        DisplayInfo.a(ref slot);
        string file = File.Exists(path + ".png") ? path + ".png" : path + ".bmp";
        if (File.Exists(file))
        {
            slot = new fd(file, AppHost.c);
        }
    }

    /// <summary>
    /// Draws the theme background image scaled to the screen into the working bitmap, with the
    /// foreground on top when there is one, and makes the result the background texture.
    /// </summary>
    private void jc(ref Graphics graphics, string name, Image foreground, ref Bitmap bitmap, ref fd slot)
    {
        string file = AppState.AppPath + BackupEnums.c + name + ".png";
        if (!File.Exists(file))
        {
            file = AppState.AppPath + BackupEnums.c + name + ".bmp";
        }
        if (!File.Exists(file))
        {
            return;
        }
        if (bitmap == null)
        {
            bitmap = new Bitmap(Math.Max(1, AppState.ScreenWidth), Math.Max(1, AppState.ScreenHeight));
            graphics = Graphics.FromImage(bitmap);
        }
        using (Stream stream = File.OpenRead(file))
        using (Image image = Image.FromStream(stream))
        {
            graphics.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
        }
        if (foreground != null)
        {
            graphics.DrawImage(foreground, 0, 0, bitmap.Width, bitmap.Height);
        }
        slot = new ImageFrame(bitmap, AppHost.c);
    }

    /// <summary>
    /// Draws the emulator screens' background: the theme's "emubak" image with its foreground, as
    /// RenderBackdrop draws the other sections (unchanged when it is already shown); a theme
    /// without one gets the plain background. While the waiting loop runs (azj) the draw is left
    /// to its next pass (azm), as RenderBackdrop leaves its own (azl).
    /// </summary>
    private bool sj()
    {
        if (azj)
        {
            azm = true;
            return true;
        }
        if (!Logger.cgn(AppState.AppPath + BackupEnums.c + "emubak.png") && !Logger.cgn(AppState.AppPath + BackupEnums.c + "emubak.bmp"))
        {
            AppState.BackgroundSource = BackupEnums.BakSelected.bak;
            RenderBackdrop();
            return true;
        }
        if (AppState.ea || AppState.je == BackupEnums.BakSelected.emu)
        {
            return true;
        }
        Image foreground = null;
        var bitmap = new Bitmap(Math.Max(1, AppState.ScreenWidth), Math.Max(1, AppState.ScreenHeight));
        var graphics = Graphics.FromImage(bitmap);
        DisplayInfo.a(ref DisplayInfo.ab);
        DisplayInfo.a(ref DisplayInfo.ad);
        jc(ref graphics, "emubak", foreground, ref bitmap, ref DisplayInfo.ab);
        jd(ref graphics, "emubak_Foreground", ref foreground, ref bitmap, ref DisplayInfo.ad);
        AppState.je = BackupEnums.BakSelected.emu;
        GraphicsUtil.a(ref bitmap);
        GraphicsUtil.a(ref graphics);
        return true;
    }

    /// <summary>Loads the "_Foreground" layer of a theme background into its own texture.</summary>
    private void jd(ref Graphics graphics, string name, ref Image foreground, ref Bitmap bitmap, ref fd slot)
    {
        string file = AppState.AppPath + BackupEnums.c + name + ".png";
        if (File.Exists(file))
        {
            foreground = new Bitmap(new MemoryStream(File.ReadAllBytes(file)));
            slot = new fd(new Bitmap(foreground), AppHost.c);
        }
    }

    private ImageFrame LoadImageFrame(string path)
    {
        // Through a stream, so the backslash paths the viewer builds open as other files do.
        using (var stream = File.OpenRead(path))
        using (var bitmap = new Bitmap(stream))
        {
            return new ImageFrame(bitmap, AppHost.c);
        }
    }
    // The window's own position and size, kept while it is windowed (px) and put back on return (py).
    private void px()
    {
        asz = Left;
        ata = Top;
        asx = Width;
        asy = Height;
    }

    private void py()
    {
        if (asx > 0 && asy > 0)
        {
            Left = asz;
            Top = ata;
            Width = asx;
            Height = asy;
        }
    }
    /// <summary>
    /// Creates the display at the screen size (AppState.ScreenWidth x ScreenHeight): the device, the line painter and
    /// the text font. AppState.in marks the display as up; ShutdownDisplay clears it.
    /// </summary>
    private void iw(bool a, bool vsync, bool wide)
    {
        AppHost.c = new DisplayDevice(this, AppState.ScreenWidth, AppState.ScreenHeight, AppState.Windowed, vsync, wide, ProcessLauncher.b());
        DisplayInfo.Canvas = new Painter(AppHost.c);
        DisplayInfo.Device = DisplayInfo.Canvas;
        Font font = new Font(FontFamily.GenericSansSerif, Math.Max(12, AppState.ScreenHeight / 24), GraphicsUnit.Pixel);
        DisplayInfo.bqq = new fb(font, AppHost.c);
        // The weather view, made once at the start, draws on this display (after a game, a new one).
        AppHost.k?.SetDisplay(new RenderHost(AppHost.c), DisplayInfo.bqq);
        // The on-screen keyboard's key labels (avk, DrawMenuItem), in a smaller font that fits "ENT" on a key.
        avk = new fb(new Font(FontFamily.GenericSansSerif, Math.Max(10, AppState.ScreenHeight / 36), GraphicsUnit.Pixel), AppHost.c);
        // The size of each character of the text font, by its code, that text positions are measured with.
        RuntimeFlags2.r = new Size[256];
        for (int code = 0; code < 256; code++)
        {
            RuntimeFlags2.r[code] = TextRenderer.MeasureText(((char)code).ToString(), font);
        }
        aws = new fd(AppState.ScreenWidth, AppState.ScreenHeight, AppHost.c);
        AppState.@in = true;
    }

    /// <summary>Rebuilds the display after it was shut down or lost, with its flag surfaces.</summary>
    private void jh(bool a, bool b)
    {
        if (AppHost.c != null)
        {
            AppHost.c.ab(this);
        }
        // The back surface kept as render target belonged to the display let go above.
        DisplayInfo.j = null;
        iw(a, true, b);
        CreateSurfaces();
        LoadThemeTextures();
        // No backdrop is drawn on the new display yet (after a game the launcher redraws it).
        AppState.je = BackupEnums.BakSelected.notselected;
        DisplayInfo.d = false;
        Visible = true;
    }

    /// <summary>Applies the window mode that AppState.Windowed now holds (windowed or full screen) and rebuilds the display.</summary>
    private void ix(bool a, bool b, bool c, bool d)
    {
        if (AppState.Windowed)
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            WindowState = FormWindowState.Normal;
            ClientSize = new Size(AppState.ScreenWidth, AppState.ScreenHeight);
            py();
        }
        else
        {
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
        }
        jh(a, b);
    }

    /// <summary>
    /// Draws the visible rows of the list, from row top with row selected highlighted, into the
    /// list texture DisplayInfo.f, and records the list rectangle (rs) and the rows that fit (ny).
    /// With ready set it only tells whether the texture holds a drawn list.
    /// </summary>
    private bool hq(int top, int selected, bool a, bool ready)
    {
        if (ready)
        {
            return DisplayInfo.f != null;
        }
        if (AppHost.c == null || DisplayInfo.bqq == null || GameList.i == null)
        {
            return false;
        }
        if (DisplayInfo.f == null)
        {
            DisplayInfo.f = new fd(AppState.ScreenWidth, AppState.ScreenHeight, AppHost.c);
        }
        int rowHeight = Math.Max(16, AppState.ScreenHeight / 16);
        AppState.ny = Math.Max(4, AppState.ScreenHeight / rowHeight - 1);
        AppState.rs = new Rectangle(AppState.ScreenWidth / 3, rowHeight / 2, AppState.ScreenWidth - AppState.ScreenWidth / 3, AppState.ny * rowHeight);
        AppHost.c.bq(DisplayInfo.f.cch);
        AppHost.c.aw(Color.Transparent);
        int last = Math.Min(StringUtil.UBound(GameList.i), top + AppState.ny - 1);
        for (int row = Math.Max(1, top); row <= last; row++)
        {
            Color color = row == selected ? Color.White : Color.FromArgb(160, 160, 160);
            DisplayInfo.bqq.a(GameList.i[row].e ?? "", AppState.rs.X, AppState.rs.Y + (row - top) * rowHeight, color);
        }
        AppHost.c.bq(AppHost.c.bp());
        DisplayInfo.d = true;
        return true;
    }

    /// <summary>Sorts the emulator entries of the menu (MenuItems from 1 up to the first empty one) by title.</summary>
    private void SortEmulatorMenu()
    {
        int count = 0;
        while (count + 1 <= StringUtil.UBound(GameList.MenuItems) && !string.IsNullOrEmpty(GameList.MenuItems[count + 1].e))
        {
            count++;
        }
        Array.Sort(GameList.MenuItems, 1, count, Comparer<GameList.GameEntry>.Create((x, y) => string.Compare(x.e, y.e, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>An emulator is ready when its rom folder is set and exists.</summary>
    private bool IsEmulatorReady(int emulator)
    {
        return EmulatorConfig.Emulators != null && emulator <= StringUtil.UBound(EmulatorConfig.Emulators)
            && !string.IsNullOrEmpty(EmulatorConfig.Emulators[emulator].RomPath) && Directory.Exists(EmulatorConfig.Emulators[emulator].RomPath);
    }

    /// <summary>True when at least one of the numbered emulators is enabled and ready.</summary>
    private bool HasEmulatorSelection()
    {
        for (int emulator = 1; EmulatorConfig.Emulators != null && emulator <= StringUtil.UBound(EmulatorConfig.Emulators); emulator++)
        {
            if (EmulatorConfig.Emulators[emulator].Enabled && IsEmulatorReady(emulator))
            {
                return true;
            }
        }
        return false;
    }

    // Music stops before a game or the exit (qc) and is started again after it (qb): from the
    // position kept in AppState.gi (seconds) after a stop, or where it was paused.
    private void qc() => DialogHelper.hk(SoundPlayer.i);
    private void qb(bool resume)
    {
        if (!resume)
        {
            DialogHelper.hu(SoundPlayer.i, AppState.gi * 1000, 0);
        }
        DialogHelper.hl(SoundPlayer.i, 0);
    }
    private void SuspendFrontend() => qc();
    private void ResumeFrontend(bool resume) => qb(resume);
    private void StopMusic() => DialogHelper.bb(ref SoundPlayer.i);
    private void StopMedia() => VideoDecoder.Stop();
    private void StopVideo(string a, string b, string c, bool d, bool e) => StopMedia();
    /// <summary>Starts a frame on the display unless one is open; with clear set it starts black.</summary>
    private void je(bool clear, bool a, bool b)
    {
        if (AppHost.c != null && !AppHost.c.af())
        {
            AppHost.c.ar(clear);
        }
    }
    /// <summary>
    /// The rom folder of an emulator that holds the rom file; an emulator can list several folders
    /// separated by ";". When none holds it, the first folder.
    /// </summary>
    private string cz(string romFile, int emulator)
    {
        string[] folders = (EmulatorConfig.Emulators[emulator].RomPath ?? "").Split(';');
        foreach (string folder in folders)
        {
            if (File.Exists(folder.Trim() + "\\" + romFile))
            {
                return folder.Trim();
            }
        }
        return folders[0].Trim();
    }
    private string GetRomFolder(string romFile, int emulator) => cz(romFile, emulator);
    private string GetAlternateRomFolder(string romFile, int emulator) => cz(romFile, emulator);

    /// <summary>The rom file found anywhere below the emulator's rom folders, or "".</summary>
    private string FindRomFile(string romFile, int emulator)
    {
        foreach (string folder in (EmulatorConfig.Emulators[emulator].RomPath ?? "").Split(';'))
        {
            if (folder.Trim() != "" && Directory.Exists(folder.Trim()))
            {
                string[] found = Directory.GetFiles(folder.Trim(), romFile, SearchOption.AllDirectories);
                if (found.Length > 0)
                {
                    return found[0];
                }
            }
        }
        return "";
    }

    // Steam (1002): installed when its folder is in the registry; a game when Steam marks it installed.
    private bool HasDefaultLauncher() => StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\Valve\\Steam", "SteamPath", "").ToString(), "", false) != 0;
    private bool HasAlternateRomSource() => HasDefaultLauncher();
    private bool IsSpecialGameAvailable(int emulator, string appId) => StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\Valve\\Steam\\Apps\\" + appId, "Installed", "0").ToString(), "1", false) == 0;
    private bool CheckSpecialRom(int emulator, string appId) => IsSpecialGameAvailable(emulator, appId);

    // TeknoParrot (1005) is there when its program is in the emulator's folder.
    private bool IsStoreLauncherAvailable() => File.Exists(EmulatorConfig.Emulators[1005].bk + "\\teknoparrotui.exe");
    private bool IsOptionalEmulatorAvailable() => IsStoreLauncherAvailable();
    /// <summary>
    /// Reloads the front end after its settings changed (a new theme is already saved): the display
    /// is built again with the settings and theme pictures read anew, the backdrop redrawn and the
    /// main menu shown. False when that fails, with the failure kept as the first exception that the
    /// crash report the loop then makes (AppState.hh) writes.
    /// </summary>
    private bool c(bool a, string theme, bool b)
    {
        try
        {
            ReadSettings();
            jh(false, false);
            ChangeScreen(8, true, false, true);
            return true;
        }
        catch (Exception ex)
        {
            AppState.ej = ex;
            return false;
        }
    }
    private void ReloadFrontend(bool a, string theme, bool b) => c(a, theme, b);
    /// <summary>Records the play time of the game that was started at launchTime, for the online user.</summary>
    private void qn(DateTime launchTime, string romFile, string a, int emulator, bool b, bool c)
    {
        string userName = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "U", "").ToString();
        if (StringCompare.a(userName, "", false) != 0)
        {
            PublishPlayTimeAsync(userName, romFile, Math.Round((DateTime.Now - launchTime).TotalMinutes, 1));
        }
    }
    /// <summary>Lists the letters of the optical drives in MediaOptions.d, where the DVD code looks for video_ts.</summary>
    private void au(bool a)
    {
        MediaOptions.d = new ArrayList();
        foreach (DriveInfo drive in DriveInfo.GetDrives())
        {
            if (drive.DriveType == DriveType.CDRom)
            {
                MediaOptions.d.Add(drive.Name.Substring(0, 1));
            }
        }
    }
    /// <summary>
    /// Sorts the game list (Entries from 1 up to the first one without a rom name) by description,
    /// case-insensitively and keeping equal ones in their order; the source file of each entry moves with it.
    /// </summary>
    private void SortGameList()
    {
        int count = 0;
        while (count + 1 <= StringUtil.UBound(GameList.Entries) && !IsEmpty(GameList.Entries[count + 1].RomName))
        {
            count++;
        }
        int[] order = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Range(1, count),
            i => GameList.Entries[i].Description ?? "", StringComparer.OrdinalIgnoreCase));
        GameList.GameEntry[] entries = (GameList.GameEntry[])GameList.Entries.Clone();
        string[] sources = GameList.SourceFiles == null ? null : (string[])GameList.SourceFiles.Clone();
        for (int i = 0; i < count; i++)
        {
            GameList.Entries[i + 1] = entries[order[i]];
            if (sources != null && order[i] < sources.Length && i + 1 < sources.Length)
            {
                GameList.SourceFiles[i + 1] = sources[order[i]];
            }
        }
    }
    /// <summary>While a game runs: polls the pads and tells whether the exit combination is held.</summary>
    private bool pv(int emulator)
    {
        ControllerHelper.Poll();
        return ControllerHelper.b();
    }
    private bool PollController(int controller) => pv(controller);
    /// <summary>Sends keystrokes to the window with the given title (au.bhv.r): it is brought to the front first.</summary>
    private void pu(string keys, string window)
    {
        try
        {
            Microsoft.VisualBasic.Interaction.AppActivate(window);
        }
        catch (Exception)
        {
        }
        pu(keys, true);
    }

    /// <summary>Sends keystrokes, written as the "sendkeys" settings hold them, to the window in front; wait lets them be handled first.</summary>
    private void pu(string keys, bool wait)
    {
        if (wait)
        {
            SendKeys.SendWait(keys);
        }
        else
        {
            SendKeys.Send(keys);
        }
    }
    /// <summary>
    /// Reads DATA\gamelist.txt, one game a line in FormatGameLine's 22 fields, into GameList.Entries
    /// and SourceFiles from 1, and every game that is not hidden into the MAME table GameList.k. A
    /// non-empty filter (the value picked in a category, manufacturer or year list) keeps only the
    /// games that have it as their category, manufacturer or year; hidden games are kept only when
    /// withHidden is set, and without them the list is also the one shown.
    /// </summary>
    private void gq(string filter1, string filter2, string filter3, bool a, bool withHidden)
    {
        string path = AppState.AppPath + "\\DATA\\gamelist.txt";
        string[] lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        GameList.Entries = new GameList.GameEntry[lines.Length + 2];
        GameList.SourceFiles = new string[lines.Length + 2];
        int count = 0;
        favoriteGames = null;
        playedGames = null;
        var table = new List<GameList.GameEntry> { default };
        foreach (string line in lines)
        {
            string[] f = line.Split('|');
            if (f.Length < 22 || IsEmpty(f[0]))
            {
                continue;
            }
            GameList.GameEntry entry = default;
            entry.RomName = f[0];
            entry.Description = f[1];
            entry.Manufacturer = f[2];
            entry.Year = f[3];
            entry.CustomEmulator = ProcessLauncher.ParseBool(f[4]);
            entry.Category = f[5];
            entry.Verified = ProcessLauncher.ParseBool(f[6]);
            entry.Orientation = f[7];
            int.TryParse(f[8], out entry.Players);
            int.TryParse(f[9], out entry.Buttons);
            entry.CloneOf = f[10];
            entry.InfoText = f[11];
            entry.Series = f[12];
            entry.MameInfo = f[13];
            int.TryParse(f[14], out entry.EmulatorId);
            entry.Favorite = ProcessLauncher.ParseBool(f[15]);
            entry.Hidden = ProcessLauncher.ParseBool(f[16]);
            entry.Controls = f[17];
            entry.Status = f[18];
            double.TryParse(f[20], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out entry.RefreshRate);
            entry.Extra = f[21];
            entry.Driver = f[19];
            // The same game under the short names that the MAME table (GameList.k) is read by.
            entry.d = entry.RomName;
            entry.e = entry.Description;
            entry.f = entry.Manufacturer;
            entry.g = entry.Year;
            entry.i = entry.Category;
            entry.o = entry.CloneOf;
            entry.a = entry.RefreshRate;
            entry.v = entry.Favorite;
            if (!entry.Hidden)
            {
                entry.w = table.Count;
                table.Add(entry);
            }
            if ((entry.Hidden && !withHidden) || !HasFilterValue(entry, filter1) || !HasFilterValue(entry, filter2) || !HasFilterValue(entry, filter3)
                || (!withHidden && AppState.CurrentScreen == 0 && !IsInOpenList(entry)) || (!withHidden && StringUtil.af(AppOptions2.ad, ";" + StringUtil.aj(entry.RomName) + ";") > 0))
            {
                continue;
            }
            count++;
            GameList.Entries[count] = entry;
            GameList.SourceFiles[count] = f[19];
        }
        table.Add(default);
        GameList.k = table.ToArray();
        // A list loaded for the screen (hidden games left out) becomes the shown list: each row
        // shows the description and carries the rom name, as the other lists of DispatchState do.
        if (!withHidden)
        {
            GameList.i = new GameList.GameEntry[count + 2];
            for (int row = 1; row <= count; row++)
            {
                GameList.i[row] = GameList.Entries[row];
                GameList.i[row].e = GameList.Entries[row].Description;
                GameList.i[row].d = GameList.Entries[row].RomName;
            }
            AppState.ListCount = count;
        }

        bool HasFilterValue(GameList.GameEntry entry, string value) =>
            IsEmpty(value) || SameText(entry.Category, value) || SameText(entry.Manufacturer, value) || SameText(entry.Year, value);
    }
    private void LoadGameList(string filter1, string filter2, string filter3, bool a, bool withHidden) => gq(filter1, filter2, filter3, a, withHidden);
    /// <summary>
    /// Loads the MAME game table (gamelist.txt) into GameList.MameGames, the same table as GameList.k
    /// (the games that are not hidden, whichever list is open), each game shown under its description,
    /// without disturbing GameList.Entries or the shown list.
    /// </summary>
    private void LoadMameGames(bool withHidden, ref GameList.GameEntry[] games)
    {
        GameList.GameEntry[] entries = GameList.Entries, shown = GameList.i;
        string[] sources = GameList.SourceFiles;
        int shownCount = AppState.ListCount;
        gq("", "", "", false, true);
        games = GameList.k;
        for (int i = 1; i < games.Length; i++)
        {
            if (!IsEmpty(games[i].RomName))
            {
                games[i].DisplayName = games[i].Description;
                games[i].Title = games[i].Description;
                games[i].e = games[i].Description;
                games[i].d = games[i].RomName;
            }
        }
        GameList.MameGames = games;
        GameList.Entries = entries;
        GameList.SourceFiles = sources;
        GameList.i = shown;
        AppState.ListCount = shownCount;
    }

    /// <summary>The MAME table's entry of a rom (its name with or without the file extension), or an empty entry.</summary>
    private GameList.GameEntry FindMameGame(string romFile)
    {
        if (GameList.MameGames == null)
        {
            GameList.GameEntry[] games = null;
            LoadMameGames(false, ref games);
        }
        string romName = Path.GetFileNameWithoutExtension(romFile ?? "");
        for (int i = 1; i < GameList.MameGames.Length; i++)
        {
            if (!IsEmpty(GameList.MameGames[i].RomName) && (SameText(StringUtil.LCase(GameList.MameGames[i].RomName), StringUtil.LCase(romFile)) || SameText(StringUtil.LCase(GameList.MameGames[i].RomName), StringUtil.LCase(romName))))
            {
                return GameList.MameGames[i];
            }
        }
        GameList.GameEntry none = default;
        none.RomName = "";
        return none;
    }
    /// <summary>The video of a name without extension (mp4, webm, m4v, avi or flv, in that order), or "".</summary>
    private string FindVideoFile(string path)
    {
        foreach (string extension in new[] { ".mp4", ".webm", ".m4v", ".avi", ".flv" })
        {
            if (File.Exists(path + extension))
            {
                return path + extension;
            }
        }
        return "";
    }

    private bool CheckFile(ref string path, bool a) => File.Exists(path);
    /// <summary>A rom set that MAME's verification listed as good (or best available).</summary>
    private bool IsGoodRom(string romName) => ControlProfiles.GoodRoms != null && Array.IndexOf(ControlProfiles.GoodRoms, StringUtil.LCase(romName), 1) > 0;
    /// <summary>
    /// Searches the MAME table for the text in AppState.rl (in the description, ignoring case) and
    /// shows the games found, or one row saying that nothing was found.
    /// </summary>
    private void ps()
    {
        string text = StringUtil.LCase(pr(AppState.rl));
        GameList.GameEntry[] games = null;
        LoadMameGames(false, ref games);
        var found = new ArrayList();
        for (int i = 1; i < games.Length; i++)
        {
            if (!IsEmpty(games[i].RomName) && StringUtil.af(StringUtil.LCase(games[i].Description), text) > 0)
            {
                found.Add(games[i].RomName);
            }
        }
        ShowSearchResults(found);
    }

    // The search cache of one search text holds the rom names found, one a line (hy writes it,
    // hv shows it again).
    private void hy(string path) => File.WriteAllLines(path, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(
        System.Linq.Enumerable.Range(1, AppState.ListCount), row => GameList.i[row].d ?? "")));
    private void hv(string path) => ShowSearchResults(new ArrayList(File.ReadAllLines(path)));

    private void ShowSearchResults(ArrayList romNames)
    {
        GameList.i = new GameList.GameEntry[romNames.Count + 2];
        AppState.ListCount = 0;
        foreach (string romName in romNames)
        {
            GameList.GameEntry game = FindMameGame(romName);
            if (!IsEmpty(game.RomName))
            {
                AppState.ListCount++;
                GameList.i[AppState.ListCount] = game;
                GameList.i[AppState.ListCount].e = game.Description;
                GameList.i[AppState.ListCount].d = game.RomName;
            }
        }
        if (AppState.ListCount == 0)
        {
            AppState.ListCount = 1;
            GameList.i[1].e = Resources.AppSettings.hs;
            GameList.i[1].d = "";
        }
    }
    /// <summary>
    /// The two download threads: each takes the entries of its queue ("url|||file|||...") in order
    /// and saves each url to its file, keeping the count of what is left (ath, ati). An entry of the
    /// media catalog (QueueMediaItem: system|||file|||kind|||name|||) is fetched through the thread's
    /// catalog (ats, att). A thread ends at shutdown or once its queue has stayed empty for two seconds.
    /// </summary>
    private void cg() => RunDownloads(atn, ref ath);
    private void ch() => RunDownloads(ato, ref ati);

    private void RunDownloads(ArrayList queue, ref int pending)
    {
        int idle = 0;
        while (!AppState.ExitRequested && idle < 20)
        {
            string entry = null;
            lock (queue)
            {
                pending = queue.Count;
                if (queue.Count > 0)
                {
                    entry = (string)queue[0];
                    queue.RemoveAt(0);
                }
            }
            if (entry == null)
            {
                idle++;
                Thread.Sleep(100);
                continue;
            }
            idle = 0;
            string[] parts = StringUtil.av(entry, "|||");
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(parts[1]));
                if (parts.Length > 3)
                {
                    (queue == atn ? ats : att).a(parts[0], parts[2], parts[3], parts[1]);
                    continue;
                }
                using (var client = new WebClient())
                {
                    client.DownloadFile(parts[0], parts[1]);
                }
            }
            catch (Exception ex)
            {
                Logger.h("Download failed: " + parts[0] + " " + ex.Message);
            }
        }
        pending = 0;
    }
    // A channel's level packs the left channel in its low word and the right one in the high word (0 to 32768).
    private int sl(long level) => level < 0 ? 0 : (int)(level & 0xFFFF);
    private int sm(long level) => level < 0 ? 0 : (int)((level >> 16) & 0xFFFF);
    /// <summary>Shows a picture over the whole screen: an emulator's own picture of the game that is starting.</summary>
    private void ot(bool a, bool b, string path)
    {
        if (AppHost.c == null)
        {
            return;
        }
        var picture = new fd(path, AppHost.c);
        je(true, false, false);
        picture.q(new RectangleF(0, 0, AppState.ScreenWidth, AppState.ScreenHeight), 255);
        AppHost.c.ay();
        picture.y();
    }

    /// <summary>Puts the flash game (a web address or a file) where the player opens it.</summary>
    private void sr(string source, string target)
    {
        if (StringUtil.af(StringUtil.aj(source), "http") == 1)
        {
            using (var client = new WebClient())
            {
                client.DownloadFile(source, target);
            }
        }
        else
        {
            File.Copy(source, target, true);
        }
    }
    /// <summary>
    /// Shows the category list (screen 1): every category of the MAME table once, sorted; picking
    /// one opens its games (screen 2 loads them with gq and the category as filter).
    /// </summary>
    private void gt() => ShowGameValues(game => game.Category);
    /// <summary>The manufacturer list (screen 3); picking one opens its games (screen 4: gq with the maker as filter).</summary>
    private void gu() => ShowGameValues(game => game.Manufacturer);
    /// <summary>The year list (screen 5); picking one opens its games (screen 6: gq with the year as filter).</summary>
    private void ha() => ShowGameValues(game => game.Year);

    /// <summary>Shows every value of one field of the MAME table once, sorted, as the rows of the list.</summary>
    private void ShowGameValues(Func<GameList.GameEntry, string> field)
    {
        GameList.GameEntry[] games = null;
        LoadMameGames(false, ref games);
        string[] values = GameValues(games, field);
        GameList.i = new GameList.GameEntry[values.Length + 1];
        for (int row = 1; row < values.Length; row++)
        {
            GameList.i[row].e = values[row];
            GameList.i[row].d = values[row];
        }
        AppState.ListCount = values.Length - 1;
    }

    /// <summary>Every value of one field of the games (from index 1), once and sorted, in a list that starts at index 1.</summary>
    private static string[] GameValues(GameList.GameEntry[] games, Func<GameList.GameEntry, string> field)
    {
        var values = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 1; i < games.Length; i++)
        {
            if (!IsEmpty(games[i].RomName) && !IsEmpty(field(games[i])))
            {
                values.Add(field(games[i]).Trim());
            }
        }
        var list = new List<string> { "" };
        list.AddRange(values);
        return list.ToArray();
    }

    /// <summary>
    /// The rebuild's import: runs the MAME executable with -listxml and fills GameList.Entries (and
    /// GameList.SourceFiles) from slot 1 with every runnable machine that is neither a device nor a
    /// BIOS, leaving room after them for the [ADD_n] games. Orientation has one letter per screen
    /// (H, or V for a screen turned by 90 or 270 degrees); controls are joined with ",".
    /// False when MAME gives no game.
    /// </summary>
    private bool ImportMameList()
    {
        var games = new List<GameList.GameEntry>();
        var sources = new List<string>();
        Process process = new Process();
        process.StartInfo.FileName = AppOptions2.MameFolder + "\\" + AppOptions2.MameExe;
        process.StartInfo.WorkingDirectory = AppOptions2.MameFolder;
        process.StartInfo.Arguments = "-listxml";
        process.StartInfo.RedirectStandardOutput = true;
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.CreateNoWindow = true;
        process.Start();
        var settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Ignore };
        using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(process.StandardOutput, settings))
        {
            GameList.GameEntry game = default;
            bool skip = true;
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && (reader.Name == "machine" || reader.Name == "game") && !skip)
                {
                    games.Add(game);
                    if (games.Count % 1000 == 0)
                    {
                        SetMediaName("Importing MAME Game List (" + games.Count + ")");
                    }
                    continue;
                }
                if (reader.NodeType != System.Xml.XmlNodeType.Element)
                {
                    continue;
                }
                switch (reader.Name)
                {
                    case "machine":
                    case "game":
                        game = default;
                        game.RomName = reader.GetAttribute("name");
                        game.CloneOf = reader.GetAttribute("cloneof") ?? "";
                        game.Orientation = "";
                        game.Controls = "";
                        game.Extra = "";
                        skip = reader.IsEmptyElement || reader.GetAttribute("isdevice") == "yes" || reader.GetAttribute("isbios") == "yes" || reader.GetAttribute("runnable") == "no";
                        if (!skip)
                        {
                            sources.Add(reader.GetAttribute("sourcefile") ?? "");
                        }
                        break;
                    case "description":
                        game.Description = reader.ReadString();
                        break;
                    case "year":
                        game.Year = reader.ReadString();
                        break;
                    case "manufacturer":
                        game.Manufacturer = reader.ReadString();
                        break;
                    case "display":
                        string rotate = reader.GetAttribute("rotate");
                        game.Orientation += rotate == "90" || rotate == "270" ? "V" : "H";
                        double.TryParse(reader.GetAttribute("refresh"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out game.RefreshRate);
                        break;
                    case "input":
                        int.TryParse(reader.GetAttribute("players"), out game.Players);
                        int.TryParse(reader.GetAttribute("buttons"), out game.Buttons);
                        AddControl(ref game, reader.GetAttribute("control"), null);
                        break;
                    case "control":
                        AddControl(ref game, reader.GetAttribute("type"), reader.GetAttribute("ways"));
                        int.TryParse(reader.GetAttribute("buttons"), out int buttons);
                        game.Buttons = Math.Max(game.Buttons, buttons);
                        break;
                    case "driver":
                        game.Status = reader.GetAttribute("status") ?? "";
                        break;
                }
            }
        }
        process.WaitForExit();
        GameList.Entries = new GameList.GameEntry[games.Count + 202];
        GameList.SourceFiles = new string[games.Count + 202];
        games.CopyTo(GameList.Entries, 1);
        sources.CopyTo(GameList.SourceFiles, 1);
        return games.Count > 0;

        void AddControl(ref GameList.GameEntry entry, string type, string ways)
        {
            string control = IsEmpty(type) ? "" : type + (IsEmpty(ways) ? "" : ways + "way");
            if (!IsEmpty(control) && !HasWord(entry.Controls, control))
            {
                entry.Controls += (IsEmpty(entry.Controls) ? "" : ",") + control;
            }
        }
    }

    /// <summary>The rebuild's categories: each game listed under [Category] of catver.ini (rom=Category / Sub) gets that category.</summary>
    private void AddCatverInfo()
    {
        var categories = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        bool inCategories = false;
        foreach (string line in File.ReadAllLines(AppOptions2.CatverPath))
        {
            string text = line.Trim();
            if (text.StartsWith("["))
            {
                inCategories = SameText(text, "[Category]");
            }
            else if (inCategories && text.IndexOf('=') > 0)
            {
                categories[text.Substring(0, text.IndexOf('=')).Trim()] = text.Substring(text.IndexOf('=') + 1).Trim();
            }
        }
        for (int i = 1; i <= StringUtil.UBound(GameList.Entries) && !IsEmpty(GameList.Entries[i].RomName); i++)
        {
            if (categories.TryGetValue(GameList.Entries[i].RomName, out string category))
            {
                GameList.Entries[i].Category = category;
            }
        }
    }

    /// <summary>
    /// The rebuild's info texts from history.dat: the $bio text of each "$info=rom1,rom2," entry
    /// (up to $end) becomes the InfoText of those games, its lines joined with "[-LF-]".
    /// </summary>
    private void AddHistoryInfo()
    {
        var texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        string[] roms = new string[0];
        List<string> bio = null;
        foreach (string line in File.ReadAllLines(global::AppState.HistoryDatPath))
        {
            if (line.StartsWith("$info="))
            {
                roms = line.Substring(6).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            else if (line.StartsWith("$bio"))
            {
                bio = new List<string>();
            }
            else if (line.StartsWith("$end") && bio != null)
            {
                while (bio.Count > 0 && bio[bio.Count - 1] == "")
                {
                    bio.RemoveAt(bio.Count - 1);
                }
                foreach (string rom in roms)
                {
                    texts[rom.Trim()] = string.Join("[-LF-]", bio);
                }
                bio = null;
            }
            else if (bio != null)
            {
                if (bio.Count > 0 || line.Trim() != "")
                {
                    bio.Add(line.TrimEnd());
                }
            }
        }
        for (int i = 1; i <= StringUtil.UBound(GameList.Entries) && !IsEmpty(GameList.Entries[i].RomName); i++)
        {
            if (texts.TryGetValue(GameList.Entries[i].RomName, out string text))
            {
                GameList.Entries[i].InfoText = text;
            }
        }
    }

    // The rebuild's name lists (written to yearlist/manulist/catlist.txt) from the new game list.
    private void UpdateYearList() => ControlProfiles.Years = GameValues(GameList.Entries, game => game.Year);
    private void UpdateManufacturerList() => ControlProfiles.Manufacturers = GameValues(GameList.Entries, game => game.Manufacturer);
    private void UpdateCategoryList() => ControlProfiles.Categories = GameValues(GameList.Entries, game => game.Category);

    /// <summary>Sorts the shown rows (1 to AppState.ListCount) by their text.</summary>
    private void hb()
    {
        if (AppState.ListCount > 1)
        {
            GameList.GameEntry[] rows = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(
                System.Linq.Enumerable.Skip(System.Linq.Enumerable.Take(GameList.i, AppState.ListCount + 1), 1), row => row.e ?? "", StringComparer.OrdinalIgnoreCase));
            Array.Copy(rows, 0, GameList.i, 1, rows.Length);
        }
    }

    /// <summary>Drops the shown rows whose text an earlier row already has (the genre lists take one row per tag of each system and game) and closes the gaps.</summary>
    private void ik()
    {
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        int kept = 0;
        for (int row = 1; row <= AppState.ListCount; row++)
        {
            if (seen.Add(GameList.i[row].e ?? ""))
            {
                GameList.i[++kept] = GameList.i[row];
            }
        }
        if (kept > 0)
        {
            Array.Clear(GameList.i, kept + 1, AppState.ListCount - kept);
            AppState.ListCount = kept;
        }
    }

    /// <summary>True when emulator system n stands alone, in no enabled group of EmulatorConfig.bg.</summary>
    private bool cr(int emulator) => cs(emulator) == 0;

    /// <summary>The enabled group of EmulatorConfig.bg that holds emulator system n, or 0.</summary>
    private int cs(int emulator)
    {
        for (int group = 1; EmulatorConfig.bg != null && group <= StringUtil.bj(EmulatorConfig.bg); group++)
        {
            if (EmulatorConfig.bg[group].a && EmulatorConfig.bg[group].i != null && Array.IndexOf(EmulatorConfig.bg[group].i, emulator) >= 0)
            {
                return group;
            }
        }
        return 0;
    }

    /// <summary>
    /// The Daphne list (screen 9): the enabled games of [daphne] (slots 1 to 100, as the launcher
    /// looks them up), each row with the rom name (d), the game's name (e) and its options (i).
    /// </summary>
    private void gv()
    {
        GameList.i = new GameList.GameEntry[102];
        AppState.ListCount = 0;
        for (int slot = 1; slot <= 100; slot++)
        {
            string rom = ConfigReader.a("daphne", "RomName_" + slot, "");
            if (ProcessLauncher.cgb(ConfigReader.a("daphne", "Enabled_" + slot, "False")) && !IsEmpty(rom))
            {
                AppState.ListCount++;
                GameList.i[AppState.ListCount].d = rom;
                GameList.i[AppState.ListCount].e = ConfigReader.a("daphne", "GameName_" + slot, rom);
                GameList.i[AppState.ListCount].i = ConfigReader.a("daphne", "GameOptions_" + slot, "");
                GameList.i[AppState.ListCount].p = slot.ToString();
            }
        }
    }
}
