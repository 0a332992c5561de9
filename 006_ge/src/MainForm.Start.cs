using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

/// <summary>
/// The start that Main runs after the switches: the settings, the lists, the display, the main menu
/// and the frame loop, until the exit flags end it.
/// </summary>
public partial class MainForm
{
    /// <summary>
    /// Starts the front end in the given program folder (Main passes the exe's folder) and runs it
    /// until AppState.ExitRequested is set.
    /// </summary>
    internal static void Start(string appFolder)
    {
        // One storage for the program folder (AppPath, AppFolder, AppState2.bpv); the settings and
        // the log are opened from it.
        AppState.AppPath = appFolder.TrimEnd('\\', '/');
        AppState.bg = null;
        Logger.LogPath = AppState.AppPath + "\\LOG\\RalveRix.log";
        AppState.ExitRequested = false;
        AppState.lr = false;
        ReadSettings();
        SetMediaFolders();

        // The lists that the constructor and the loop read before anything fills them.
        GameList.i = new GameList.GameEntry[1001];
        GameList.Games = new GameList.GameEntry[101];
        AppState.ol = 1;
        // The list has the input (2; 1 is the picture pane).
        AppState.ps = 2;
        // The frame rate the loop holds (UpdateFrame shows frames per second against 60).
        AppState.cg = 60;
        // The menus fade in over ten frames.
        RuntimeFlags2.w = 0.1;
        AppState.nk = 1;
        GameList.t = new GameList.TEntry[10002];
        // The screens' settings, by screen as GameList.t (the keyboard reads 2010's; none is set).
        GameList.Settings = new GameList.SettingEntry[10002];
        // The browser screen's (30) flags of the page it shows, by EmulatorConfig.CurrentIndex as the emulators are
        // (an HTML application, or 500 to 505 for the built-in pages); no setting sets them.
        AppState.ll = new AppState.ListFlags[1101];
        // The emulator groups 1 to 30 (none set up).
        EmulatorConfig.Groups = new EmulatorConfig.EmulatorGroup[31];
        // No add-ins registered until the plug-ins load.
        AddinRegistry.Addins = new object[0];
        AddinRegistry.Kinds = new int[0];
        AddinRegistry.ImagePaths = new string[0];
        AddinRegistry.zn = new string[0];
        // The last keys pressed (slots 1 to 5), as BACK resets them.
        AppState.hq = new string[6];
        AppState.hr = 1;
        // The list names, the first of which the MAME list rebuild makes the current one.
        AppState.Lists = new string[2];
        // The roms that the rebuilt MAME list always keeps (none set).
        AppOptions2.AlwaysInclude = new string[0];
        EmulatorConfig.Load();
        AppState.ScreenWidth = ConfigReader.a("XRESOLUTION", 800);
        AppState.ScreenHeight = ConfigReader.a("YRESOLUTION", 600);
        Logger.h("RalveRix started in " + AppState.AppPath + " (settings " + AppState.ConfigStore.GetFilePath() + ", " + AppState.ScreenWidth + "x" + AppState.ScreenHeight + ", theme " + AppState.bg.cfl("THEME", "") + ")");

        MainForm form = new MainForm(null, 0f, 0);
        // The MAME table (GameList.k) that the genre lists, the launch and the favourites read.
        form.gq("", "", "", false, true);
        form.ClearScreensaverSetting();
        SystemEvents.PowerModeChanged += form.aly;
        form.ClientSize = new System.Drawing.Size(AppState.ScreenWidth, AppState.ScreenHeight);
        form.Show();
        // -createvideos: the video creation dialog, whose choices the launches read (CreateVideosForm).
        if (BackgroundSlots.e)
        {
            new CreateVideosForm().Show(form);
        }
        form.jh(false, false);
        form.CreateWeatherView();
        // The four timers run while the menus are shown, as after a game (input, fade, display, playback).
        form.b.Enabled = form.d.Enabled = form.e.Enabled = form.f.Enabled = true;
        form.ChangeScreen(8, true, false, true);
        // Once, at the start: the plug-ins and the update check (on its own thread).
        form.asn = true;
        try
        {
            form.LoadPlugIns();
        }
        catch (Exception ex)
        {
            Logger.h(ex.Message);
        }
        form.StartUpdateCheck();
        // -launchgame: the named game is played; the launchers leave the display down in this mode,
        // so the front end ends with the game.
        if (RuntimeFlags2.e)
        {
            form.BeginInvoke((Action)(() =>
            {
                form.LaunchCommandLineGame();
                AppState.ExitRequested = true;
            }));
        }
        while (!AppState.ExitRequested && !form.IsDisposed)
        {
            form.SetScreenSize(AppState.ScreenWidth, AppState.ScreenHeight);
            Application.DoEvents();
        }
        SystemEvents.PowerModeChanged -= form.aly;
        Logger.h("RalveRix exits");
        form.Dispose();
        RunExitAction();
    }

    /// <summary>
    /// Runs on every frame of the menus: BACK's return to the screen before (ReturnToPreviousScreen),
    /// and a screen that has just been built (state 16, set by the start and by screen changes) becomes
    /// the menu that takes input (state 5), where it fades in by RuntimeFlags2.w a frame. The menus'
    /// mouse pass is the loop's own RefreshPointer(false), without the ENTER bar: the bar's command
    /// would come after the pass's dispatch, which clears it; the page viewer draws the bar.
    /// </summary>
    private void hp()
    {
        ReturnToPreviousScreen();
        if (AppState.na == 16)
        {
            AppState.na = 5;
        }
    }

    /// <summary>The settings that the menus read under their own names, from [General].</summary>
    private static void ReadSettings()
    {
        BackupEnums.c = "\\THEMES\\" + AppState.ConfigStore.cfl("THEME", "") + "\\MEDIA\\";
        AppState.MameDisabled = Setting("DisableMAME");
        AppState.SingleMenu = Setting("SingleMenu");
        AppState.ShowGenres = Setting("ShowGenres");
        AppState.ShowSearch = Setting("ShowSearch");
        AppState.ShowFavorites = Setting("ShowFavorites");
        AppState.HideExit = Setting("HideExit");
        AppState.HideShutdown = Setting("HideShutdown");
        AppState.HideRestart = Setting("HideRestart");
        AppState.HideLogOff = Setting("HideLogOff");
        AppState.HideSuspend = Setting("HideSuspend");
        AppState.HideHibernate = Setting("HideHibernate");
        AppState.ShowThemePicker = Setting("ShowThemePicker");
        AppState.ShowScreenSaver = Setting("ShowScreenSaver");
        // The MAME list rows of the menu.
        AppOptions2.ShowOriginal = Setting("ShowOriginal");
        AppOptions2.ShowAdult = Setting("ShowAdult");
        AppState.ShowTwoPlayer = Setting("ShowTwoPlayer");
        AppState.ShowFourPlayer = Setting("ShowFourPlayer");
        AppState.ShowLastGame = Setting("ShowLastGame");
        AppState.ShowVector = Setting("ShowVector");
        AppState.ShowNotPlayed = Setting("ShowNotPlayed");
        AppState.ShowHorizontal = Setting("ShowHorizontal");
        AppState.ShowVertical = Setting("ShowVertical");
        AppState.ShowLive = Setting("ShowLive");
        AppState.ShowPlayed = Setting("ShowPlayed");
        AppState.ShowNeoGeo = Setting("ShowNeoGeo");
        AppState.ShowCps = Setting("ShowCps");
        AppState.ShowAtari = Setting("ShowAtari");
        AppState.ShowLightGun = Setting("ShowLightGun");
        AppState.ShowTrackball = Setting("ShowTrackball");
        AppState.ShowSpinner = Setting("ShowSpinner");
        AppState.ShowGolden = Setting("ShowGolden");
    }

    /// <summary>
    /// The theme's pictures that the frame draws, from its MEDIA folder (.png or .bmp): loaded with
    /// each display (jh), let go with it (js).
    /// </summary>
    private void LoadThemeTextures()
    {
        string media = AppState.AppPath + BackupEnums.c;
        ip(ref DisplayInfo.ep, media + "Splash", 0);
        ip(ref DisplayInfo.cu, media + "MenuBak", 0);
        // The box of the confirm and update offers (DrawOverlayBox).
        ip(ref DisplayInfo.x, media + "MessageBak", 0);
        // The strip behind a launched game's name (RunGame, DrawOverlayLabels).
        ip(ref DisplayInfo.DisplayInfo, media + "FooterBak", 0);
        // The page viewer's textures: the sprite it draws through (es, screen sized), the plain black
        // it clears the screen with (al, 100 x 100, DrawBackdrop) and its backdrop (ao, whose height
        // bounds the pointer fade).
        DisplayInfo.es = new fd(AppState.ScreenWidth, AppState.ScreenHeight, AppHost.c);
        using (var black = new Bitmap(100, 100))
        using (var graphics = Graphics.FromImage(black))
        {
            graphics.Clear(Color.Black);
            DisplayInfo.al = new fd(black, AppHost.c);
            DisplayInfo.ao = new ImageFrame(black, AppHost.c);
            // The on-screen keyboard's keys and the box behind the message banner (ay), the highlighted key and
            // the level bars (ax): no theme file names them.
            graphics.Clear(Color.FromArgb(48, 48, 48));
            DisplayInfo.ay = new fd(black, AppHost.c);
            graphics.Clear(Color.FromArgb(70, 110, 170));
            DisplayInfo.ax = new fd(black, AppHost.c);
        }
    }

    private static bool Setting(string key) => ProcessLauncher.ParseBool(ConfigReader.a(key, "False"));
}
