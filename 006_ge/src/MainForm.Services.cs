using System;
using System.Globalization;
using System.IO;
using System.Threading;

/// <summary>
/// The joins of the settings, exit, weather, update, online and download jobs (screens-b): what the
/// screens and commands call and no first-commit piece holds.
/// </summary>
public partial class MainForm
{
    /// <summary>
    /// After the frame loop: the program that LogOffUser named (RuntimeFlags.a, the login screen) is
    /// started, and the power action of the exit menu is carried out (AppState.bj: 1 shut down,
    /// 2 log off, 3 restart; the Windows call is a stand-in that logs).
    /// </summary>
    internal static void RunExitAction()
    {
        if (!string.IsNullOrEmpty(RuntimeFlags.a))
        {
            Logger.h("Starting " + RuntimeFlags.a);
            try
            {
                ProcessLauncher.a("\"" + RuntimeFlags.a.Replace("\\", Logger.bqg) + "\"", 1, false);
            }
            catch (Exception ex)
            {
                Logger.h(ex.Message);
            }
            RuntimeFlags.a = "";
        }
        switch (AppState.bj)
        {
            case 1:
                ExitHandler.a(global::dy.a, false);
                break;
            case 2:
                ExitHandler.a(global::dy.c, false);
                break;
            case 3:
                ExitHandler.a(global::dy.b, false);
                break;
        }
        AppState.bj = 0;
    }

    /// <summary>
    /// The weather view (AppHost.k) of the [Weather] Code city, drawn on the weather screen with the icons
    /// of MEDIA\ICONS\WEATHERv2 (one per answer code); the main
    /// menu offers the weather page only once it exists.
    /// </summary>
    private void CreateWeatherView()
    {
        string city = AppState.ConfigStore.ReadValue("Weather", "Code", "London");
        if (AppHost.c != null && city != "")
        {
            AppHost.k = new WeatherWidget(new RenderHost(AppHost.c), this, city, DisplayInfo.bqq, RegionInfo.CurrentRegion.IsMetric, AppState.AppPath + "\\MEDIA\\ICONS\\WEATHERv2\\");
        }
    }

    /// <summary>The update check on its own thread (amj); the frame loop offers the update once it has ended.</summary>
    private void StartUpdateCheck()
    {
        if (ActionState.a && amj == null)
        {
            amj = new Thread(CheckForUpdate) { IsBackground = true, Priority = ThreadPriority.BelowNormal };
            amj.Start();
        }
    }

    /// <summary>The theme picker's list: one row a folder of THEMES (d = the folder name written as THEME).</summary>
    private void sh()
    {
        GameList.ClearGameList();
        int row = 0;
        string[] themes = new string[0];
        try
        {
            themes = Directory.GetDirectories(AppState.AppPath + Logger.bqg + "THEMES");
        }
        catch (Exception)
        {
        }
        Array.Sort(themes, StringComparer.OrdinalIgnoreCase);
        foreach (string theme in themes)
        {
            if (row + 1 > StringUtil.bj(GameList.i))
                break;
            row++;
            GameList.i[row].d = Path.GetFileName(theme);
            GameList.i[row].e = GameList.i[row].d;
            if (StringCompare.a(GameList.i[row].d, AppState.ConfigStore.cfl("THEME", ""), true) == 0)
                AppState.ol = row;
        }
        AppState.ListCount = row;
    }

    /// <summary>
    /// The screen saver (screen 341, the menu's Screen Saver entry): attract mode plays random games of
    /// the emulator system last opened (EmulatorConfig.CurrentIndex), each through LaunchGame(true) for [GENERAL]
    /// AtractModeNewGameTimer minutes, the next when one has run its time, until a player takes over or
    /// leaves, then brings the front end back. The display tick calls it unforced; only the menu entry starts it.
    /// </summary>
    private void al(bool force)
    {
        if (!force || EmulatorConfig.CurrentIndex < 1 || EmulatorConfig.CurrentIndex > StringUtil.bj(EmulatorConfig.Emulators))
            return;
        cm(true, EmulatorConfig.CurrentIndex);
        var random = new Random();
        int games = StringUtil.bj(GameList.i) - 1;
        bool next = games > 0;
        while (next && !AppState.ExitRequested)
        {
            AppState.ol = random.Next(1, games + 1);
            Logger.h("Attract mode: " + GameList.i[AppState.ol].e);
            next = LaunchGame(true);
        }
        // Attract mode over: the front end comes back as LaunchGame brings it back after a game that
        // is not in attract mode (its window, display with the list's backdrop, and timers).
        WindowState = amf;
        jh(true, false);
        AppState.BackgroundSource = BackupEnums.BakSelected.notselectedCur;
        sj();
        AppState.BackgroundSource = BackupEnums.BakSelected.emu;
        e.Enabled = DisplayCount.b > 0;
        d.Enabled = true;
        b.Enabled = true;
        f.Enabled = true;
        AppState.eg = true;
        RuntimeFlags2.t = 0.05;
    }

    /// <summary>
    /// Wraps text into the lines (AppState.kj) that fit a row of the given width in pixels, less the
    /// margin, in the menu font: the feed list makes one row a line.
    /// </summary>
    private void ru(int width, int margin, string text, int alpha)
    {
        var lines = new System.Collections.Generic.List<string>();
        string line = "";
        foreach (string word in (text ?? "").Split(' '))
        {
            string longer = line == "" ? word : line + " " + word;
            if (line != "" && width > margin && fo(longer) > width - margin)
            {
                lines.Add(line);
                line = word;
            }
            else
            {
                line = longer;
            }
        }
        if (line.Trim() != "")
            lines.Add(line);
        AppState.kj = lines.ToArray();
    }

    /// <summary>
    /// The online login thread (EmulatorConfig.blf), started with the hardware report (EmulatorConfig.t):
    /// signs in the stored user (Software\RalveRixOnline U, pass); signed in is u 3, which ratings and the
    /// download pass wait for. The sign-in service is a stand-in that refuses: the status becomes 0.
    /// </summary>
    private void di()
    {
        string user = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "U", "").ToString();
        string password = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "pass", "").ToString();
        bool signedIn = OnlineSignIn.a(user, password, EmulatorConfig.t);
        EmulatorConfig.u = signedIn ? 3 : 0;
        Logger.h("Online login of " + user + (signedIn ? ": signed in" : ": refused"));
        SaveLoginStatus(signedIn ? 4 : 0);
    }

    /// <summary>The artwork and metadata download pass (cf), run by the download thread.</summary>
    private void RunDownloadScan() => cf();

    /// <summary>
    /// The download thread (atk), started once: the download pass, which ends the download-only
    /// mode (-artworkdownload) when it is done.
    /// </summary>
    private void StartDownloadThread()
    {
        if (atk == null)
        {
            atk = new Thread(FinishLoading) { IsBackground = true, Priority = ThreadPriority.BelowNormal };
            atk.Start();
        }
    }
}
