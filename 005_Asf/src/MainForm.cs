/*
 * Runs the whole life of the main form in RunApplication. It passes a set of entry guards, sets up
 * the working folder and log folder, sets network and threading defaults, and loads an ini file in
 * PathNormalizer.bnn mode. It then loops on this.br() and this.cp() while the form is created.
 * Afterwards startupError and exitWithErrors choose the full ordered teardown or a shorter error
 * teardown, and a shared tail then handles registry values, waits on RuleStore.bjr, may start a
 * helper copy of the program and closes the form. Both paths share state through static members of
 * AppState, PathNormalizer, RuleStore and other classes. The Timer properties keep each Tick
 * handler attached only to the timer currently stored.
 */
using System;
using Microsoft.VisualBasic;
using NetVideoPlayer;
using SharpDX.Direct3D9;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

public partial class MainForm : Form
{
    /// <summary>
    /// NoInlining keeps RunApplication as its own frame in stack traces, including the trace logged
    /// for startupError, and NoOptimization keeps the JIT from optimizing its body. All of the work
    /// sits inside the this.t() check, so when that is false the method returns without changing
    /// any state.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
    public void RunApplication()
    {
        if (this.t())
        {
            // flag is read only at the end, in the conditions that decide whether a helper process
            // is started.
            bool flag = false;
            // num sets the length of the wait below: 0x18 is 24, and it is lowered to 20 in
            // PathNormalizer.bnn mode.
            int num = 0x18;
            if (PathNormalizer.bnn)
            {
                num = 20;
            }
            // When this.s() is already true at entry, startup waits for it to turn false, unless
            // PathNormalizer.g() ends the run at once.
            if (this.s())
            {
                if (PathNormalizer.g())
                {
                    return;
                }
                // The countdown runs from num * 9 down to 0 inclusive, so 24 gives 217 passes and
                // 20 gives 181. Each pass calls rb(100), and the loop stops early as soon as
                // this.s() turns false.
                for (int num2 = num * 9; num2 >= 0; num2 += -1)
                {
                    if (!this.s())
                    {
                        break;
                    }
                    rb(100);
                }
                // If this.s() is still true after the full countdown, rb gets TextHelper.ba()
                // scaled by 1000 and the method returns without starting up. For example, 2.5
                // gives rb(2500).
                if (this.s())
                {
                    rb(Convert.ToInt32(TextHelper.ba() * 1000f));
                    return;
                }
            }
            // AppState.n is set to this form before any setup, and it is set again just before the
            // main loop.
            AppState.n = this;
            // Two checks on AppState.bnz run in order, first against a backslash and then against
            // a forward slash. Each tests the result of TextHelper.ar(bnz, 1), and on a 0 result
            // rebuilds bnz through TextHelper.ao with TextHelper.ag(bnz) minus one. The second
            // check sees the value left by the first.
            if (OptionStore.a(TextHelper.ar(AppState.bnz, 1), @"\", false) == 0)
            {
                AppState.bnz = TextHelper.ao(AppState.bnz, 1, TextHelper.ag(AppState.bnz) - 1);
            }
            if (OptionStore.a(TextHelper.ar(AppState.bnz, 1), "/", false) == 0)
            {
                AppState.bnz = TextHelper.ao(AppState.bnz, 1, TextHelper.ag(AppState.bnz) - 1);
            }
            // SetCurrentDirectory throws when the folder is missing or not accessible. The error
            // is ignored and the previous working directory stays, while the paths built below are
            // still formed from AppState.bnz itself.
            try
            {
                Directory.SetCurrentDirectory(AppState.bnz);
            }
            catch (Exception)
            {
            }
            // AppState.boa and AppState.bob are built by appending fixed subfolder names to
            // AppState.bnz, so they depend on the value settled just above.
            AppState.boa = AppState.bnz + @"\MEDIA\DOWNLOADED ARTWORK";
            // The LOG folder is chosen only when this.arc yields 0 against an empty string.
            // FileHelper.s gets the path by ref, and TextHelper.h is called with it when that
            // returns false. The trailing backslash is added last, so file names can be
            // concatenated straight onto AppState.bob.
            if (OptionStore.a(this.arc, "", false) == 0)
            {
                AppState.bob = AppState.bnz + @"\LOG";
                if (!FileHelper.s(ref AppState.bob))
                {
                    TextHelper.h(AppState.bob);
                }
                AppState.bob += @"\";
            }
            bool flag2 = false;
            try
            {
                // DefaultConnectionLimit caps the concurrent connections a ServicePoint opens to
                // one host. Raising it to 25 lets more HTTP requests run at the same time than the
                // framework default allows, and a failure here is ignored.
                ServicePointManager.DefaultConnectionLimit = 25;
            }
            catch (Exception)
            {
            }
            try
            {
                // The |= adds TLS 1.2 while keeping whatever protocols are already enabled. The
                // setter can throw on a platform that lacks the protocol, and the empty catch
                // absorbs that.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }  catch (Exception) { }
            // With CheckForIllegalCrossThreadCalls off, Windows Forms no longer raises
            // InvalidOperationException in debug runs when a control is touched from a thread
            // other than the one that created it.
            Control.CheckForIllegalCrossThreadCalls = false;
            // These two values pick the teardown afterwards. The normal path needs startupError
            // null and exitWithErrors false, and the error path runs if either is set.
            Exception startupError = null;
            bool exitWithErrors = false;
            try
            {
                try
                {
                    // A LastLoginStatus value of 3, read through AppState.gc.a from the program's
                    // key under RegistryRoots.xj.a, sets PathNormalizer.bnp. Any failure while
                    // reading leaves bnp as it was.
                    if (AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "LastLoginStatus", 0) == 3)
                    {
                        PathNormalizer.bnp = true;
                    }
                }
                catch (Exception)
                {
                }
                // A StreamWriter from Log.a writes an empty line to testwrite.txt under
                // AppState.bnz and is closed, then the path goes to Log.cjh. If any step throws,
                // PathNormalizer.g() is called and the method returns before the main loop, so
                // neither teardown path nor the final tail runs.
                try
                {
                    StreamWriter writer = Log.a(AppState.bnz + @"\testwrite.txt");
                    writer.WriteLine("");
                    writer.Close();
                    writer.Dispose();
                    Log.cjh(AppState.bnz + @"\testwrite.txt");
                }
                catch (Exception)
                {
                    PathNormalizer.g();
                    return;
                }
                Log.a();
                // In PathNormalizer.bnn mode an IniFile is loaded into AppState.bf first, and
                // startup continues only if flag3 ends up true.
                if (PathNormalizer.bnn)
                {
                    bool flag3 = false;
                    // The ini file is chosen in this order. AppState.jb is used when it yields
                    // nonzero against an empty string and FileHelper.aw accepts it. Otherwise the
                    // CONFIG ini under this.arc is used when this.arc is nonzero, and failing that
                    // the same file under AppState.bnz. The this.arc form uses forward slashes and
                    // the bnz form uses backslashes.
                    if (OptionStore.a(AppState.jb, "", false) != 0)
                    {
                        if (FileHelper.aw(ref AppState.jb))
                        {
                            AppState.bf = new IniFile(AppState.jb);
                        }
                        else if (OptionStore.a(this.arc, "", false) != 0)
                        {
                            AppState.bf = new IniFile(this.arc + "/CONFIG/RalveRix.ini");
                        }
                        else
                        {
                            AppState.bf = new IniFile(AppState.bnz + @"\CONFIG\RalveRix.ini");
                        }
                    }
                    else if (OptionStore.a(this.arc, "", false) != 0)
                    {
                        AppState.bf = new IniFile(this.arc + "/CONFIG/RalveRix.ini");
                    }
                    else
                    {
                        AppState.bf = new IniFile(AppState.bnz + @"\CONFIG\RalveRix.ini");
                    }
                    // flag3 needs all four tests to pass. PathNormalizer.ciw must accept
                    // Login/Enabled and gameexonline/EnableBackground, each read with "True" as
                    // the third argument. The U and pass values under the online registry key must
                    // both be nonzero against an empty string.
                    if (PathNormalizer.ciw(AppState.bf.a("Login", "Enabled", "True")) && (OptionStore.a(AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRixOnline", "U", "").ToString(), "", false) != 0) && (OptionStore.a(AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRixOnline", "pass", "").ToString(), "", false) != 0) && PathNormalizer.ciw(AppState.bf.a("gameexonline", "EnableBackground", "True")))
                    {
                        flag3 = true;
                    }
                    // Without flag3 the method returns here, so in PathNormalizer.bnn mode no main
                    // loop, teardown or final tail runs.
                    if (!flag3)
                    {
                        return;
                    }
                }
                // When this.c(false, "", false) is true, the process's current priority class and
                // priority-boost setting are kept in ara and arb. ara is set to Normal first, so
                // it still holds a value if reading the real class throws.
                if (this.c(false, "", false))
                {
                    try
                    {
                        ara = ProcessPriorityClass.Normal;
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        ara = Process.GetCurrentProcess().PriorityClass;
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        arb = Process.GetCurrentProcess().PriorityBoostEnabled;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // When this.c returns false, ld() is called and exitWithErrors sends the run
                    // to the error path, which skips the main loop.
                    ld();
                    exitWithErrors = true;
                }
            }
            catch (Exception ex5)
            {
                // Any other startup exception is kept in startupError, whose message and stack
                // trace are logged later and which selects the error path. The marker line is
                // logged only when AppState.cy is false.
                startupError = ex5;
                if (!AppState.cy)
                {
                    Log.d("--**--");
                }
            }

            if (startupError == null && !exitWithErrors)
            {
                // AppState.a() is tested twice. When it is false, ld() is called, and the second
                // test then decides whether the loop and the rest of the normal teardown run at
                // all.
                if (!AppState.a())
                {
                    ld();
                }
                if (AppState.a())
                {
                    AppState.n = this;
                    if (!aw.e)
                    {
                        // aw.e suppresses this log line; on the normal path it also skips the
                        // texture cleanup and the desktop restore.
                        Log.d("Initialization OK! Starting RalveRix!");
                    }
                    this.SplashBox.Visible = false;
                    // AppState.ly marks a single test pass. It is logged here and cleared at the
                    // end of every loop iteration. If it is still set after the loop, the loop
                    // body never ran and the run is counted as failed.
                    if (AppState.ly)
                    {
                        Log.d("Testing Main Loop Once: Processing Frame");
                    }
                    // Each pass calls this.br() and then this.cp() for as long as this.Created is
                    // true. In PathNormalizer.bnn mode, a true this.s() closes the form and leaves
                    // the loop, and the break runs whether or not Close throws.
                    while (this.Created)
                    {
                        if (PathNormalizer.bnn && this.s())
                        {
                            try
                            {
                                this.Close();
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        }

                        // Get the current drawing frame processed
                        this.br();

                        this.cp();
                        AppState.ly = false;
                    }
                    // After the loop, ld() is called and AppState.o and AppState.ld are set before
                    // any resource is released.
                    ld();
                    AppState.o = true;
                    AppState.ld = true;

                    // Delete the 7-Zip unzipped folder from LocalAppData
                    try { FileHelper.ab((FileHelper.aa() + "Unzipped7-Zip")); }
                    catch (Exception) { }

                    // The desktop steps run only when the loop really ran, with AppState.ly
                    // cleared, and neither AppState.im nor aw.e is set. When @as.d is set,
                    // Wallpaper, TileWallpaper and MinAnimate are each passed with an empty string
                    // and true to AppState.gc.a after RestoreWallpaper.
                    if (!AppState.ly)
                    {
                        Log.d("Exiting RalveRix!");
                        if (!AppState.im & !aw.e)
                        {
                            this.SetStartButtonVisible(true);
                            if (@as.d)
                            {
                                this.HideDesktopIcons();
                                this.RestoreWallpaper();
                                AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "Wallpaper", "", true);
                                AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "TileWallpaper", "", true);
                                AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "MinAnimate", "", true);
                            }
                            Log.d("Closing HideOS.exe");
                            this.StopHideOsProcess();
                            try
                            {
                                // hideos.exe under AppState.bnz is passed with the close argument
                                // to PathNormalizer.a only when bnn, g() and d() are all false.
                                // The non-short-circuit & evaluates all three every time.
                                if (!PathNormalizer.bnn & !PathNormalizer.g() & !PathNormalizer.d())
                                {
                                    PathNormalizer.a("\"" + AppState.bnz + "\\hideos.exe\" close", 1, false);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    // Each thread among bed, ave, avf and avg that is still alive is polled with
                    // rb(5) until it ends. All four share one deadline counted from tickCount2:
                    // once the bp() difference divided by 1000 exceeds 50, meaning a gap over
                    // 50000, each remaining wait stops. If the first wait uses 30000, the others
                    // have about 20000 left between them.
                    int tickCount2 = this.bp();
                    if ((this.bed != null))
                    {
                        while (this.bed.IsAlive)
                        {
                            if ((double)Math.Abs(this.bp() - tickCount2) / 1000.0 > 50.0)
                            {
                                break;
                            }
                            rb(5);
                        }
                    }
                    if ((this.ave != null))
                    {
                        while (this.ave.IsAlive)
                        {
                            if ((double)Math.Abs(this.bp() - tickCount2) / 1000.0 > 50.0)
                            {
                                break;
                            }
                            rb(5);
                        }
                    }
                    if ((this.avf != null))
                    {
                        while (this.avf.IsAlive)
                        {
                            if ((double)Math.Abs(this.bp() - tickCount2) / 1000.0 > 50.0)
                            {
                                break;
                            }
                            rb(5);
                        }
                    }
                    if ((this.avg != null))
                    {
                        while (this.avg.IsAlive)
                        {
                            if ((double)Math.Abs(this.bp() - tickCount2) / 1000.0 > 50.0)
                            {
                                break;
                            }
                            rb(5);
                        }
                    }
                    // Sixteen calls pass empty values for the LCD subkey names to AppState.gc.a,
                    // with false as the last argument, where the wallpaper calls pass true.
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "PageStatus", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "Item", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "SongMovie", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "Artist", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "Album", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "fps", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "CPU", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "Artist", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "Album", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "Controls", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "Category", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "Manufacturer", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "GameInfo", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "System", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "TimesPlayed", "", false);
                    AppState.gc.a(RegistryRoots.xj.a, "Software\\RalveRix\\LCD", "PlayTimer", "", false);
                    // AppState.ly still set here means no loop iteration cleared it, so
                    // exitWithErrors is set, the normal teardown below is skipped and the error
                    // path runs instead.
                    if (AppState.ly)
                    {
                        Log.d("Testing Main Loop Once: Main Loop did not run.");
                        exitWithErrors = true;
                    }
                }

                // The normal teardown runs in a fixed order. It handles videos and copied files,
                // then the image list and fonts, then the seven objects whose a() is called, then
                // textures and settings, then external windows, the shutdown call ov(), helper
                // processes and finally the end action.
                if (!exitWithErrors)
                {
                    // Called at the end of the app to force any remaining preview videos to close
                    Log.d("Disposing all videos");
                    ReleaseResources(true, false);
                    Log.d("Deleting temporary Karaoke videos");
                    // FileHelper.s first checks the CopiedVideos folder by ref. Each file listed
                    // by Log.a for the *.* pattern then goes to Log.cjh in its own try, so one
                    // failing file does not stop the rest.
                    string text = AppState.bnz + @"\MEDIA\CopiedVideos";
                    if (FileHelper.s(ref text))
                    {
                        string[] array = Log.a(AppState.bnz + @"\MEDIA\CopiedVideos", "*.*");
                        string[] array2 = array;
                        for (int i = 0; i < array2.Length; i++)
                        {
                            string file = array2[i];
                            try
                            {
                                Log.cjh(file);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    Log.d("Disposing Image List");
                    // AppState.bw is set to null only when bw.d() returns normally; if d() throws,
                    // the reference stays.
                    if (AppState.bw != null)
                    {
                        try
                        {
                            AppState.bw.d();
                            AppState.bw = null;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    Log.d("Disposing Fonts");
                    // After this.ed(), FontMetrics.e is disposed but stays assigned, while
                    // FontMetrics.f is disposed and then set to null in a separate try.
                    this.ed();
                    if (FontMetrics.e != null)
                    {
                        try
                        {
                            FontMetrics.e.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (FontMetrics.f != null)
                    {
                        try
                        {
                            FontMetrics.f.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            FontMetrics.f = null;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Seven objects get the same guarded call in the order awt, awp, awr,
                    // SceneRenderer.bon, aws, awq, awu. Each is skipped when null and any
                    // exception from its a() is ignored, so one failure does not stop the next.
                    // The error path repeats this sequence.
                    if (this.awt != null)
                    {
                        try
                        {
                            this.awt.a();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (this.awp != null)
                    {
                        try
                        {
                            this.awp.a();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (this.awr != null)
                    {
                        try
                        {
                            this.awr.a();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (SceneRenderer.bon != null)
                    {
                        try
                        {
                            SceneRenderer.bon.a();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (this.aws != null)
                    {
                        try
                        {
                            this.aws.a();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (this.awq != null)
                    {
                        try
                        {
                            this.awq.a();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (this.awu != null)
                    {
                        try
                        {
                            this.awu.a();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    Log.d("Disposing Surfaces");
                    try
                    {
                        // ih(true, false, true) is skipped when aw.e is set, and anything it
                        // throws is ignored.
                        if (!aw.e)
                        {
                            // Called at closing of the application to clean up anything still loaded into textures
                            this.ih(true, false, true);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // In PathNormalizer.bnn mode only a log line is written here; this.op() runs
                    // only outside that mode.
                    if (PathNormalizer.bnn)
                    {
                        Log.d("Saving Settings");
                    }
                    if (!PathNormalizer.bnn)
                    {
                        this.op();
                    }
                    // AppState.bf.b receives RuleStore.i only when that value yields nonzero
                    // against an empty string. AppState.bf.cia() and this.om() then follow.
                    if (OptionStore.a(RuleStore.i, "", false) != 0)
                    {
                        AppState.bf.b(RuleStore.i);
                    }
                    if (!flag2)
                    {
                        AppState.bf.cia();
                    }
                    this.om();
                    // The close requests go out when PathNormalizer.ciw accepts the
                    // ExitWithRalveRix key or ao.a is set. GetProcessesByName returns an empty
                    // array when nothing matches. CloseMainWindow only posts a close message to
                    // each main window, so those processes can still be running while shutdown
                    // continues.
                    if (PathNormalizer.ciw(AppState.bf.a("GameExtenderViewer", "ExitWithRalveRix", "false")) || ao.a)
                    {
                        Log.d("Closing GameExtender Viewer");
                        try
                        {
                            Process[] processesByName = Process.GetProcessesByName("GameExtender");
                            for (int j = 0; j < processesByName.Length; j++)
                            {
                                processesByName[j].CloseMainWindow();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            Process[] processesByName2 = Process.GetProcessesByName("GameExtender.exe");
                            for (int k = 0; k < processesByName2.Length; k++)
                            {
                                processesByName2[k].CloseMainWindow();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            Process[] processesByName = Process.GetProcessesByName("GameExtender");
                            for (int j = 0; j < processesByName.Length; j++)
                            {
                                processesByName[j].CloseMainWindow();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            Process[] processesByName2 = Process.GetProcessesByName("GameExtender.exe");
                            for (int k = 0; k < processesByName2.Length; k++)
                            {
                                processesByName2[k].CloseMainWindow();
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // ClockTimer is disabled before ov(), so its Tick handler dh stops firing for
                    // the rest of the teardown.
                    this.ClockTimer.Enabled = false;
                    try
                    {
                        Log.d("Shutting down Bass");
                        this.ov();
                    }
                    catch (Exception)
                    {
                    }
                    // Inside this block, hideos.exe gets its close command again under the same
                    // three conditions. Then, when PathNormalizer.d() is true and bnn is false,
                    // each process whose name through TextHelper.ah yields 0 against any of four
                    // listed names has its MainWindowHandle passed to PathNormalizer.cja, with
                    // this.cp() before and after. The scan runs twice over fresh process lists.
                    if (!AppState.im & !aw.e)
                    {
                        try
                        {
                            if (!PathNormalizer.bnn & !PathNormalizer.g() & !PathNormalizer.d())
                            {
                                PathNormalizer.a("\"" + AppState.bnz + "\\hideos.exe\" close", 1, false);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            if (PathNormalizer.d() & !PathNormalizer.bnn)
                            {
                                Process[] processes = Process.GetProcesses();
                                for (int i = 0; i < processes.Length; i++)
                                {
                                    Process process = processes[i];
                                    if (OptionStore.a(TextHelper.ah(process.ProcessName), "xbmc", false) == 0 || OptionStore.a(TextHelper.ah(process.ProcessName), "xbmc.exe", false) == 0 || OptionStore.a(TextHelper.ah(process.ProcessName), "kodi", false) == 0 || OptionStore.a(TextHelper.ah(process.ProcessName), "kodi.exe", false) == 0)
                                    {
                                        this.cp();
                                        PathNormalizer.cja(process.MainWindowHandle);
                                        this.cp();
                                    }
                                }
                                Process[] processes2 = Process.GetProcesses();
                                for (int l = 0; l < processes2.Length; l++)
                                {
                                    Process process2 = processes2[l];
                                    if (OptionStore.a(TextHelper.ah(process2.ProcessName), "xbmc", false) == 0 || OptionStore.a(TextHelper.ah(process2.ProcessName), "xbmc.exe", false) == 0 || OptionStore.a(TextHelper.ah(process2.ProcessName), "kodi", false) == 0 || OptionStore.a(TextHelper.ah(process2.ProcessName), "kodi.exe", false) == 0)
                                    {
                                        this.cp();
                                        PathNormalizer.cja(process2.MainWindowHandle);
                                        this.cp();
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        this.cp();
                        this.cp();
                    }
                    // this.aq() and bu.a() run on both teardown paths, just before the final
                    // action or error logging.
                    this.aq();
                    bu.a();
                    // AppState.bj picks the end action. Values 1, 2 and 3 each construct a df and
                    // pass db.d, db.a or db.c to df.a, and only case 1 reads ForceShutdown for the
                    // second argument. Any other value runs the launch-on-exit steps.
                    switch (AppState.bj)
                    {
                        case 1:
                            // Shut down Windows
                            new df();
                            df.a(db.d, PathNormalizer.ciw(AppState.bf.cig("ForceShutdown", "False")));
                            break;
                        case 2:
                            // Restart Windows
                            new df();
                            df.a(db.a, false);
                            break;

                        case 3:
                            // Sleep Windows
                            new df();
                            df.a(db.c, false);
                            break;
                        default:
                            // Exit RalveRix normally
                            Log.d("Checking for applications to Launch On Exit");
                            // global:: is needed because this class has its own br() method, so a
                            // bare br would not name the top-level type br. LaunchOnExit is passed
                            // to PathNormalizer.a with true and LaunchOnExitNoWait with false. The
                            // log lines pair these with waiting and not waiting.
                            if (OptionStore.a(global::br.a("LaunchOnExit", ""), "", false) != 0)
                            {
                                Log.d("Launching and waiting: " + global::br.a("LaunchOnExit", ""));
                                try
                                {
                                    PathNormalizer.a(global::br.a("LaunchOnExit", ""), 1, true);
                                }
                                catch (Exception ex19)
                                {
                                    Log.d(ex19.Message);
                                }
                            }
                            if (OptionStore.a(global::br.a("LaunchOnExitNoWait", ""), "", false) != 0)
                            {
                                Log.d("Launching and not waiting: " + global::br.a("LaunchOnExitNoWait", ""));
                                try
                                {
                                    PathNormalizer.a(global::br.a("LaunchOnExitNoWait", ""), 1, false);
                                }
                                catch (Exception ex20)
                                {
                                    Log.d(ex20.Message);
                                }
                            }
                            // When aw.a is nonzero against an empty string, it is started with
                            // aw.b as arguments. UseShellExecute lets the shell open it as a
                            // document or any registered target, and start failures are ignored.
                            if (OptionStore.a(aw.a, "", false) != 0)
                            {
                                try
                                {
                                    Process process3 = new Process();
                                    process3.StartInfo.FileName = aw.a;
                                    process3.StartInfo.Arguments = aw.b;
                                    process3.StartInfo.UseShellExecute = true;
                                    process3.Start();
                                }
                                catch (Exception)
                                {
                                }
                            }

                            cp();
                            // The ehshell.exe step runs only when no aw.a target was set and the
                            // file exists under the folder from FileHelper.ar(). ay.a picks the
                            // rule: 1 tests TextHelper.bi over the running ehshell processes
                            // against 0, 2 depends on ay.b, and any other value does nothing.
                            if ((OptionStore.a(aw.a, "", false) == 0) && Log.cji(FileHelper.ar() + @"\ehome\ehshell.exe"))
                            {
                                switch (ay.a)
                                {
                                    case 1:
                                        if (TextHelper.bi(Process.GetProcessesByName("ehshell")) >= 0)
                                        {
                                            Log.d("Launching Media Center");
                                            PathNormalizer.a("\"" + FileHelper.ar() + "\\ehome\\ehshell.exe\"\"", 3, false);
                                            bap.c = 3;
                                            cp();
                                        }
                                        else
                                        {
                                            Log.d("Media Center currently not open, so not launching");
                                        }
                                        break;
                                    case 2:
                                        if (ay.b)
                                        {
                                            Log.d("Launching Media Center");
                                            PathNormalizer.a("\"" + FileHelper.ar() + "\\ehome\\ehshell.exe\"\"", 3, false);
                                            // Mode 2 pauses 200 milliseconds with Thread.Sleep
                                            // before calling cp().
                                            System.Threading.Thread.Sleep(200);
                                            cp();
                                        }
                                        else
                                        {
                                            Log.d("Media Center was not open when starting RalveRix, so not launching");
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }
            }

            // The error's message and stack trace are logged. LogDirectXHelp() runs if
            // TextHelper.ae, comparing TextHelper.ah of the trace with TextHelper.ah of either
            // wrapper name, gives more than 0. The single | evaluates both comparisons.
            if (startupError != null)
            {
                AppState.o = true;
                Log.d("Error: " + startupError.Message);
                Log.d(startupError.StackTrace);
                if (TextHelper.ae(TextHelper.ah(startupError.StackTrace),  TextHelper.ah("SlimDX")) > 0 | TextHelper.ae(TextHelper.ah(startupError.StackTrace),  TextHelper.ah("sharpdx")) > 0)
                {
                    LogDirectXHelp();
                }
            }

            // The error path is a shorter teardown, reached when startup threw, this.c failed, or
            // a test-mode loop never ran. Its desktop steps check only AppState.im and not aw.e.
            // It sends close requests only to processes named "GameExtender", and it may end by
            // starting showlog.exe.
            if (startupError != null || exitWithErrors)
            {
                this.aq();
                bu.a();
                Log.d("RalveRix is exiting with errors");
                ReleaseResources(true, false);
                if (AppState.bw != null)
                {
                    try
                    {
                        AppState.bw.d();
                        AppState.bw = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                ed();
                if (FontMetrics.e != null)
                {
                    try
                    {
                        FontMetrics.e.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (FontMetrics.f != null)
                {
                    try
                    {
                        FontMetrics.f.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        FontMetrics.f = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (awt != null)
                {
                    try
                    {
                        awt.a();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (awp != null)
                {
                    try
                    {
                        awp.a();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (awr != null)
                {
                    try
                    {
                        awr.a();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (SceneRenderer.bon != null)
                {
                    try
                    {
                        SceneRenderer.bon.a();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (aws != null)
                {
                    try
                    {
                        aws.a();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (awq != null)
                {
                    try
                    {
                        awq.a();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (awu != null)
                {
                    try
                    {
                        awu.a();
                    }
                    catch (Exception)
                    {
                    }
                }
                om();
                if (PathNormalizer.ciw(AppState.bf.a("GameExtenderViewer", "ExitWithRalveRix", "false")) || ao.a)
                {
                    try
                    {
                        Process[] processesByName = Process.GetProcessesByName("GameExtender");
                        for (int j = 0; j < processesByName.Length; j++)
                        {
                            Process process = processesByName[j];
                            Log.d("Closing GameExtender Viewer");
                            process.CloseMainWindow();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                try
                {
                    this.ClockTimer.Enabled = false;
                }
                catch (Exception)
                {
                }
                // Here only AppState.im gates the desktop steps, and HideDesktopIcons has its own
                // try so that RestoreWallpaper still runs if it throws.
                if (!AppState.im)
                {
                    this.SetStartButtonVisible(true);
                    if (@as.d)
                    {
                        try
                        {
                            this.HideDesktopIcons();
                        }
                        catch (Exception)
                        {
                        }
                        this.RestoreWallpaper();
                        AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "Wallpaper", "", true);
                        AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "TileWallpaper", "", true);
                        AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "MinAnimate", "", true);
                    }
                }

                try
                {
                    ov();
                }
                catch (Exception)
                {
                }

                cp();
                if (!AppState.im)
                {
                    this.StopHideOsProcess();
                    try
                    {
                        // In this path the hideos.exe close command depends only on
                        // PathNormalizer.g(), not also on bnn and d() as in the normal path.
                        if (!(PathNormalizer.g()))
                        {
                            PathNormalizer.a("\"" + AppState.bnz + "\\hideos.exe\" close", 1, false);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                cp();
                cp();

                Log.d("ERRORS DETECTED: EXITING");

                // showlog.exe is started when the cabpatch1 value, read from RegistryRoots.xj.b as
                // a string, yields nonzero against "1" and PathNormalizer.bnn is false.
                if (OptionStore.a(AppState.gc.a(RegistryRoots.xj.b, "software\\ralverix", "cabpatch1", "0").ToString(), "1", false) != 0)
                {
                    try
                    {
                        if (!PathNormalizer.bnn)
                        {
                            PathNormalizer.a("\"" + AppState.bnz + "\\showlog.exe\"", 3, false);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // AppState.ld is also set at the end of the error path.
                AppState.ld = true;
            }

            // The tail below runs after either path, and also when the normal path skipped the
            // loop. The three desktop registry values go to AppState.gc.a again, and ii(true)
            // runs. When AppState.s is set, DisplayConfig.a gets DisplayConfig.bod and the flag is
            // cleared.
            AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "Wallpaper", "", true);
            AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "TileWallpaper", "", true);
            AppState.gc.a(RegistryRoots.xj.a, @"Software\RalveRix", "MinAnimate", "", true);
            this.ii(true);
            if (AppState.s)
            {
                DisplayConfig.a(DisplayConfig.bod);
                AppState.s = false;
            }
            // While the RuleStore.bjr thread is alive, AppState.o is set again on every poll. The
            // wait stops once bp() has moved more than 10000 past num3, so a thread that never
            // ends cannot hold up the close indefinitely.
            if (RuleStore.bjr != null && RuleStore.bjr.IsAlive)
            {
                AppState.o = true;
                Log.d("Logging out of RalveRix Online");
                int num3 = this.bp();
                while (RuleStore.bjr.IsAlive)
                {
                    rb(10);
                    AppState.o = true;
                    if (this.bp() - num3 > 10000)
                    {
                        break;
                    }
                }
            }
            try
            {
                // bam.b(true) runs only when InputKeys.z is set. It and ew.cnf() each sit in their
                // own empty catch, so neither can stop the form from closing.
                if (InputKeys.z)
                {
                    bam.b(true);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                ew.cnf();
            }
            catch (Exception)
            {
            }
            // When RuleStore.k is set, df.a is called with db.d and false, unlike the switch cases
            // that construct a df first. RuleStore.k also blocks the relaunch below.
            if (RuleStore.k)
            {
                df.a(db.d, false);
            }
            Log.d("Bye");
            // Relaunch is skipped when PathNormalizer.g() is true or RuleStore.k is set. The outer
            // test needs RuleStore.i nonzero, or bnn off with EnableBackground accepted. The inner
            // test needs bnn off with RuleStore.i nonzero, or EnableBackground accepted. With bnn
            // off, i empty and EnableBackground true, both pass and the background copy starts.
            // With bnn on, i set and EnableBackground false, the inner test fails.
            if (!(flag | PathNormalizer.g()))
            {
                if ((OptionStore.a(RuleStore.i, "", false) != 0 || (!PathNormalizer.bnn && PathNormalizer.ciw(AppState.bf.a("gameexonline", "EnableBackground", "True")))) & !RuleStore.k)
                {
                    if ((!PathNormalizer.bnn && OptionStore.a(RuleStore.i, "", false) != 0) || PathNormalizer.ciw(AppState.bf.a("gameexonline", "EnableBackground", "True")))
                    {
                        // Launch RalveRix Online
                        if (!flag)
                        {
                            Process process4 = new Process();
                            // The default target is the current process name plus .exe under
                            // AppState.bnz, started with that folder as its working directory.
                            process4.StartInfo.FileName = AppState.bnz + "\\" + Process.GetCurrentProcess().ProcessName + ".exe";
                            process4.StartInfo.WorkingDirectory = AppState.bnz;
                            // By default the helper is a new copy of this same program. In the
                            // PathNormalizer.bnn mode, or when RuleStore.i is empty, it is the
                            // RalveRix_Background copy started with -background.
                            if (PathNormalizer.bnn || OptionStore.a(RuleStore.i, "", false) == 0)
                            {
                                process4.StartInfo.FileName = AppState.bnz + "\\RalveRix_Background.exe";
                                process4.StartInfo.Arguments = "-background";
                            }
                            try
                            {
                                // Unless AppState.bnz.ToLower() contains TextHelper.ah of a fixed
                                // folder path, the main exe and dll are copied over the
                                // _Background names with overwrite set, so those copies match the
                                // current files. Copy failures are ignored and the start is still
                                // attempted.
                                if (!AppState.bnz.ToLower().Contains(TextHelper.ah("G:\\Dropbox\\-DATA-\\- SVN PROJECTS -\\- RalveRix -\\")))
                                {
                                    File.Copy(AppState.bnz + @"\RalveRix.exe", AppState.bnz + @"\RalveRix_Background.exe", true);
                                    File.Copy(AppState.bnz + @"\RalveRix.dll", AppState.bnz + @"\RalveRix_Background.dll", true);
                                }
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                process4.Start();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            try
            {
                // DoEvents handles pending window messages before the form is closed. base.Close()
                // and fn.b() then run, each in its own try so a failure in one does not skip the
                // other.
                Application.DoEvents();
            }
            catch (Exception)
            {
            }
            try
            {
                base.Close();
            }
            catch (Exception)
            {
            }
            try
            {
                fn.b();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Disposes anq when disposing is true and anq is not null. base.Dispose always gets the flag,
    /// so the form's own cleanup runs in both cases.
    /// </summary>
    protected void DisposeResources(bool disposing)
    {
        if (disposing && (anq != null))
        { anq.Dispose(); }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Each Timer property swaps its backing field under a lock on the form instance, because
    /// MethodImplOptions.Synchronized on an instance member locks this. The setter moves the Tick
    /// handler from the old timer to the new one. The handler is read before the swap, and
    /// assigning null only detaches it. Reassigning the same timer removes and re-adds the handler,
    /// leaving one subscription.
    /// </summary>
    internal virtual Timer MainTimer
    {
        get
        {
            return this.arl;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler obj = this.dn;
            Timer timer = this.arl;
            // Unsubscribing before the field changes matters: if it were left out, the old timer
            // would keep raising the handler alongside the new one.
            if ((timer is not null))
            {
                timer.Tick -= obj;
            }

            this.arl = value;
            timer = this.arl;
            if ((timer is not null))
            {
                timer.Tick += obj;
            }
        }
    }

    /// <summary>
    /// Same pattern as MainTimer, with backing field arm and handler dj; this property is private.
    /// </summary>
    private Timer RefreshTimer
    {
        get
        {
            return this.arm;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler obj = this.dj;
            Timer timer = this.arm;
            if ((timer is not null))
            {
                timer.Tick -= obj;
            }

            this.arm = value;
            timer = this.arm;
            if ((timer is not null))
            {
                timer.Tick += obj;
            }
        }
    }

    /// <summary>
    /// Same pattern as MainTimer, with backing field arn and handler dq.
    /// </summary>
    internal virtual Timer AnimationTimer
    {
        get
        {
            return this.arn;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler obj = this.dq;
            Timer timer = this.arn;
            if ((timer is not null))
            {
                timer.Tick -= obj;
            }

            this.arn = value;
            timer = this.arn;
            if ((timer is not null))
            {
                timer.Tick += obj;
            }
        }
    }

    /// <summary>
    /// Same pattern as MainTimer, with backing field aro and handler ds.
    /// </summary>
    internal virtual Timer StatusTimer
    {
        get
        {
            return this.aro;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler obj = this.ds;
            Timer timer = this.aro;
            if ((timer is not null))
            {
                timer.Tick -= obj;
            }

            this.aro = value;
            timer = this.aro;
            if ((timer is not null))
            {
                timer.Tick += obj;
            }
        }
    }

    /// <summary>
    /// Same pattern as MainTimer, with backing field arp and handler dl.
    /// </summary>
    internal virtual Timer IdleTimer
    {
        get
        {
            return this.arp;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler obj = this.dl;
            Timer timer = this.arp;
            if ((timer is not null))
            {
                timer.Tick -= obj;
            }

            this.arp = value;
            timer = this.arp;
            if ((timer is not null))
            {
                timer.Tick += obj;
            }
        }
    }

    /// <summary>
    /// Same pattern as MainTimer, with backing field arq and handler dh. RunApplication reads this
    /// getter to disable arq on both teardown paths.
    /// </summary>
    internal virtual Timer ClockTimer
    {
        get
        {
            return this.arq;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            EventHandler obj = this.dh;
            Timer timer = this.arq;
            if ((timer is not null))
            {
                timer.Tick -= obj;
            }

            this.arq = value;
            timer = this.arq;
            if ((timer is not null))
            {
                timer.Tick += obj;
            }
        }
    }

    /// <summary>
    /// The PictureBox and Label properties only store into their backing fields under the same
    /// instance lock; no events are attached or removed.
    /// </summary>
    internal virtual PictureBox ArtworkBox
    {
        get
        {
            return this.arr;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set

        {
            this.arr = value;
        }
    }

    internal virtual PictureBox PreviewBox
    {
        get
        {
            return this.ars;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set

        {
            this.ars = value;
        }
    }

    internal virtual PictureBox ThumbnailBox
    {
        get
        {
            return this.art;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set

        {
            this.art = value;
        }
    }

    internal virtual PictureBox CoverBox
    {
        get
        {
            return this.aru;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set

        {
            this.aru = value;
        }
    }

    internal virtual Label StatusLabel
    {
        get
        {
            return this.arv;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set

        {
            this.arv = value;
        }
    }

    /// <summary>
    /// RunApplication hides SplashBox just before the first pass of the main loop.
    /// </summary>
    internal virtual PictureBox SplashBox
    {
        get
        {
            return this.arw;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set

        {
            this.arw = value;
        }
    }
}
