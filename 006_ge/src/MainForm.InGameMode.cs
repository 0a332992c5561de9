/*
 * Runs the in-game menu while a launched game is open, and fetches or caches movie descriptions.
 * RunInGameMode waits for the VideoPlayer thread to end and picks a window handle to return to,
 * from the ProcessLauncher.cgd records and the front-end process. It then calls tf on the front
 * end, or pu("p"), saves a large set of AppState and GameList values, and builds a screen for the
 * game. Next it loops on UpdateFrame, then restores everything in reverse and calls tg, or pu("p")
 * again. GetMovieDetails reads the MOVIES table first and falls back to ResolveTitle and
 * LookupMovieInfo, writing any result back to the table. ClearCaches empties two shared lists.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// The frontEndName, isMameLaunch, isPinballLaunch and romName arguments steer which handle is
    /// returned to, which screen builder runs, and whether tf/tg or pu("p") bracket the menu.
    /// </summary>
    private void RunInGameMode(string frontEndName, bool isMameLaunch, bool isPinballLaunch, bool option, string romName)
    {
        try
        {
            // When ProcessLauncher.bpn is true the method does nothing, and no state is saved or
            // changed.
            if (global::ProcessLauncher.bpn == false)
            {
                // Stays null if no running process name matches frontEndName; the tf and tg calls
                // below then throw, and their catch blocks log a failure.
                global::System.Diagnostics.Process FrontEndProcess = null;
                bool booEnableForm;
                bool booReturnVis;
                int n;
                int intReturnState;
                double dblViewTime;
                bool booVideoPlayer;
                bool booPostVideoLoopToAll;
                bool booRetractFocusVidPlayer;
                int intMP64MenuPos;
                global::GameList.GameEntry[] objVideoRecord;
                int intGameArrayCountOnEnter;
                global::Logger.h("Entering In Game Mode");
                // While the VideoPlayer thread is alive, h is set to true again between sk(100)
                // calls, so this blocks until that thread ends.
                if (!(global::VideoPlayer.bsn == null))
                {
                    global::VideoPlayer.h = true;
                    while (global::VideoPlayer.bsn.IsAlive)
                    {
                        sk(100);
                        global::VideoPlayer.h = true;
                    }

                    // In windowed mode the form is briefly shown minimized, then hidden again.
                    if (global::AppState.Windowed)
                    {
                        base.Visible = true;
                        base.WindowState = FormWindowState.Minimized;
                        this.dp();
                        base.Visible = false;
                    }
                    global::VideoPlayer.bsn = null;
                }
                // Handle priority: a MAME or ume record for the rom wins, then the front-end main
                // window fills in only if still zero, and a "visual pinball " record overrides
                // both.
                IntPtr hwndReturnHwnd = IntPtr.Zero;


                ArrayList LaunchedProcesses = new global::System.Collections.ArrayList();
                // Only MAME launches read the launched-process records here; otherwise the empty
                // list makes the next loop a no-op.
                if (isMameLaunch)
                    LaunchedProcesses = global::ProcessLauncher.cgd();

                foreach (object Item in LaunchedProcesses)
                {
                    string Str = global::ObjectConverter.a(Item);
                    // Records hold fields joined by "--||--", and the second field is the handle
                    // number. The last matching record wins. int.Parse throws on a non-numeric
                    // field, which the outermost catch logs before it ends the whole mode.
                    if (global::StringUtil.bv(global::StringUtil.aj(Str), "*mame*" + global::StringUtil.aj(romName) + "*") || (global::StringUtil.bv(global::StringUtil.aj(Str), "*ume*" + global::StringUtil.aj(romName) + "*")))
                        hwndReturnHwnd = new IntPtr(int.Parse(global::StringUtil.av(Str, "--||--")[1]));
                }

                // Process names are compared both as given and with ".exe" removed from both
                // sides. The | operator evaluates both comparisons, and the last matching process
                // becomes FrontEndProcess.
                global::System.Diagnostics.Process[] processes2 = Process.GetProcesses();
                for (int n2 = 0; n2 < processes2.Length; n2++)
                {
                    Process TheProcess = processes2[n2];
                    if ((global::StringCompare.a(global::StringUtil.aj(frontEndName), global::StringUtil.aj(TheProcess.ProcessName), false) == 0) | (global::StringCompare.a(global::StringUtil.ar(global::StringUtil.aj(frontEndName), ".exe", ""), global::StringUtil.ar(global::StringUtil.aj(TheProcess.ProcessName), ".exe", ""), false) == 0))
                    {
                        FrontEndProcess = TheProcess;
                        if (hwndReturnHwnd == IntPtr.Zero)
                        {
                            hwndReturnHwnd = FrontEndProcess.MainWindowHandle;
                        }

                    }
                }
                ArrayList ChildrenProcesses = global::ProcessLauncher.cgd();
                bool boolPixelBoy = false;
                string[] Str2;
                if (ChildrenProcesses != null)
                {
                    var enumerator = ChildrenProcesses.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            Str2 = global::StringUtil.av(global::ObjectConverter.a(enumerator.Current), "--||--");
                            // A record whose first field passes the af check against "visual
                            // pinball " replaces the return handle and sets boolPixelBoy. This
                            // later skips every KeyboardInput call on that handle.
                            if ((global::StringUtil.bj(Str2) > 0) && (global::StringUtil.af(global::StringUtil.aj(Str2[0]), global::StringUtil.aj("visual pinball ")) == 1))
                            {
                                hwndReturnHwnd = (IntPtr)global::ObjectConverter.clv(Str2[1]);
                                boolPixelBoy = true;
                            }
                        }
                    }
                    finally
                    {
                        if ((object)enumerator is IDisposable)
                        {
                            ((IDisposable)enumerator).Dispose();
                        }
                    }
                }

                // With no handle found the method leaves here, before any shared state has been
                // touched, so nothing needs restoring.
                if (hwndReturnHwnd == IntPtr.Zero)
                {
                    return;
                }

                var enumerator2 = ChildrenProcesses.GetEnumerator();
                try
                {
                    while (enumerator2.MoveNext())
                    {
                        Str2 = global::StringUtil.av(global::ObjectConverter.a(enumerator2.Current), "--||--");
                        // Records labelled "gameexhideos" have cgf called on their handle, each
                        // followed by dp, sk(100), dp. The same pass is repeated during teardown.
                        if ((global::StringCompare.a(global::StringUtil.aj(Str2[0]), global::StringUtil.aj("gameexhideos"), false) == 0) && (global::StringUtil.bj(Str2) > 0))
                        {
                            global::ProcessLauncher.cgf((IntPtr)global::ObjectConverter.clv(Str2[1]));
                            this.dp();
                            sk(100);
                            this.dp();
                        }
                    }
                }
                finally
                {
                    if ((object)enumerator2 is IDisposable)
                    {
                        ((IDisposable)enumerator2).Dispose();
                    }
                }
                // The form is made visible and normal, and cgf is called with its own handle, with
                // dp/sk calls between each step.
                this.dp();
                base.Visible = true;

                this.dp();
                base.WindowState = FormWindowState.Normal;
                this.dp();
                sk(16);
                this.dp();
                sk(16);
                global::ProcessLauncher.cgf(Handle);
                sk(16);
                this.dp();
                sk(16);

                try
                {
                    try
                    {
                        // The KeyboardInput calls run only for non-pinball launches without a
                        // visual-pinball record. cd with 0 here pairs with cd with 1 on the way
                        // out, and any exception is swallowed.
                        if (!boolPixelBoy & !isPinballLaunch)
                        {
                            this.dp();
                            global::KeyboardInput.ah(hwndReturnHwnd);
                            sk(200);
                            this.dp();
                            global::KeyboardInput.cd(hwndReturnHwnd, 0);
                            this.dp();
                        }
                        sk(200);
                    }
                    catch (Exception)
                    {
                    }

                    this.dp();
                    // Non-pinball launches pass the front-end process id to tf, and pinball
                    // launches call pu("p", false) instead. The exit path mirrors this with tg and
                    // a second pu("p", false).
                    if ((isPinballLaunch == false))
                    {
                        try
                        {
                            tf(FrontEndProcess.Id);
                        }
                        catch (Exception ex2)
                        {
                            global::Logger.h("Suspend Process Failed: " + global::StringUtil.bsz + ex2.Message);
                        }
                    }

                    if ((isPinballLaunch == true))
                    {
                        pu("p", false);
                    }

                    this.dp();

                    sk(200);
                }
                catch (Exception)
                {
                }
                // From here to the menu loop, each value that is restored later is first copied
                // into a local. The pairs are b.Enabled/booEnableForm, eg/booReturnVis, ol/n,
                // nk/intReturnState, RuntimeFlags2.t/dblViewTime, and tg, th and te with their
                // booleans.
                global::AppState.bw = true;
                global::AppState.dv = true;
                this.dp();
                booEnableForm = this.b.Enabled;
                this.b.Enabled = true;
                booReturnVis = global::AppState.eg;
                global::AppState.eg = true;
                global::AppFlags.a = false;
                n = global::AppState.ol;
                intReturnState = global::AppState.nk;
                global::AppState.ol = 1;
                global::AppState.nk = 1;
                global::MediaPaths.ch = "";
                global::AppState.SearchText = "";
                global::AppState.oa = 0.0;
                global::AppState.ps = 2;
                dblViewTime = global::RuntimeFlags2.t;
                booVideoPlayer = global::AppState.tg;
                booPostVideoLoopToAll = global::AppState.th;
                booRetractFocusVidPlayer = global::AppState.te;
                // t starts at 0.05 for the menu loop. Each overlay pass lowers it by 0.002, so
                // about 22 such passes bring it to the 0.006 exit threshold.
                global::RuntimeFlags2.t = 0.05;
                global::AppState.mj = -20;
                global::AppState.ks = false;
                // ol was just forced to 1, so this clears the aa field of entry 1.
                global::GameList.i[global::AppState.ol].aa = "";
                global::AppState.SearchText = "";
                this.dp();
                sk(30);
                base.Visible = true;
                base.WindowState = this.amf;
                this.dp();
                sk(50);
                if (global::AppState.Windowed)
                {
                    this.py();
                }
                this.dp();

                sk(50);
                this.dp();
                base.Visible = true;
                this.dp();
                sk(50);
                base.Activate();
                this.dp();
                // The current screen is saved so the caller's screen is restored after the menu.
                intMP64MenuPos = global::AppState.CurrentScreen;
                // The snapshot covers indices 0 through ListCount inclusive, hence the extra slot.
                // For example, ListCount 5 copies 6 entries, and the same range is written back
                // after ListCount is reset.
                objVideoRecord = new global::GameList.GameEntry[global::AppState.ListCount + 1];
                intGameArrayCountOnEnter = global::AppState.ListCount;
                int num = global::AppState.ListCount;
                for (int n3 = 0; n3 <= num; n3++)
                {
                    objVideoRecord[n3] = global::GameList.i[n3];
                }
                string ShowVideo = "";
                // MAME launches build screen 7 through gm, using romName or, when romName is
                // empty, the d field of entry ol. Other non-pinball launches build screen 1001
                // through gn, and pinball launches build screen 1002 through go.
                if (isMameLaunch)
                {
                    if (global::StringCompare.a(romName, "", false) != 0)
                    {
                        this.gm(romName, false, false, false, ref ShowVideo, false, false);
                    }
                    else
                    {
                        this.gm(global::GameList.i[global::AppState.ol].d, false, false, false, ref ShowVideo, false, false);
                    }

                    global::AppState.CurrentScreen = 7;
                }
                else if (!isPinballLaunch)
                {
                    this.gn(global::GameList.i[global::AppState.ol].p, global::GameList.i[global::AppState.ol].e, true, false, false, ref ShowVideo, false, false);
                    global::AppState.CurrentScreen = 1001;
                }
                else
                {
                    this.go(global::GameList.i[global::AppState.ol].p, true, false, false, ref ShowVideo, false, false);
                    global::AppState.CurrentScreen = 1002;
                }
                // Values the screen builder may have changed are reset to the menu defaults. This
                // includes ol and nk back to 1.
                global::RuntimeFlags2.x = global::RuntimeFlags2.boy;
                global::GameList.i[global::AppState.ol].aa = "";
                global::MediaPaths.ch = "";
                global::AppState.SearchText = "";
                global::AppState.oa = 0.0;
                global::RuntimeFlags2.t = 0.05;
                global::AppState.ps = 2;
                global::AppState.tg = true;
                global::AppState.th = true;
                global::AppState.mj = -20;
                global::AppState.ol = 1;
                global::GameList.i[global::AppState.ol].aa = "";
                global::MediaPaths.ck = "";
                global::AppState.ol = 1;
                global::AppState.nk = 1;
                try
                {
                    // A RefreshPointer failure is ignored, so the menu still opens.
                    this.RefreshPointer(false);
                }
                catch (Exception)
                {
                }
                global::AppState.ao = false;
                bool boolTemp;
                // CursorIdleState.b is forced true only around jh and is restored afterwards,
                // whether or not jh succeeded.
                boolTemp = global::CursorIdleState.b;
                global::CursorIdleState.b = true;
                bool booLoaded = true;
                try
                {
                    // jh gets one retry after sk(2000). A second failure clears booLoaded, which
                    // skips the menu loop, but teardown and restoration still run.
                    this.jh(true, false);
                }
                catch (Exception)
                {
                    sk(2000);
                    try
                    {
                        this.jh(true, false);
                    }
                    catch (Exception)
                    {
                        booLoaded = false;
                    }
                }
                global::CursorIdleState.b = boolTemp;
                if (booLoaded)
                {
                    this.af(false, false, false, false);
                    global::AppState.gn = true;
                    // Menu loop. It exits on an UpdateFrame failure, on AppState.ExitRequested, or once
                    // RuntimeFlags2.t has been stepped down to 0.006 or less.
                    while (global::AppState.a())
                    {

                        // BACK in either command slot is cleared before UpdateFrame runs, except
                        // on screen 50. HOME is always cleared.
                        if (global::StringCompare.a(global::InputState.Command, "BACK", false) == 0 | global::StringCompare.a(global::InputState.PendingCommand, "BACK", false) == 0)
                        {
                            if ((global::AppState.CurrentScreen != 50))
                            {
                                global::InputState.Command = "";
                                global::InputState.PendingCommand = "";
                            }
                        }

                        if (global::StringCompare.a(global::InputState.Command, "HOME", false) == 0 | global::StringCompare.a(global::InputState.PendingCommand, "HOME", false) == 0)
                        {
                            global::InputState.Command = "";
                            global::InputState.PendingCommand = "";
                        }

                        try
                        {
                            this.UpdateFrame();
                        }
                        catch (Exception)
                        {
                            break;
                        }
                        this.dp();
                        global::AppState.ps = 2;
                        // While AppFlags.a is set or an overlay is active, the video flags are
                        // forced on, pending commands are dropped, and t is stepped down until the
                        // loop gives up.
                        if (global::AppFlags.a || this.IsOverlayActive())
                        {
                            global::AppState.tg = true;
                            global::AppState.th = true;
                            global::AppState.te = true;
                            global::AppState.mm = true;
                            global::InputState.Command = "";
                            global::InputState.PendingCommand = "";
                            if (!(global::RuntimeFlags2.t > 0.006))
                            {
                                break;
                            }
                            global::RuntimeFlags2.t = global::RuntimeFlags2.t - 0.002;
                        }
                        if (global::AppState.ExitRequested)
                        {
                            break;
                        }

                    }
                }
                // ks is set only after the loop has ended, by whichever exit.
                global::AppState.ks = true;

                // Teardown of the menu display runs only when AppFlags.b is false. Restoration
                // below runs in both cases.
                if (!global::AppFlags.b)
                {
                    this.ResetInputState();
                    try
                    {
                        this.ReleaseResources(true, false);
                    }
                    catch (Exception)
                    {
                    }
                    // StartEmulator, followed by sk(900), runs only with AppFlags.c set,
                    // CursorIdleState.b false and fullscreen mode.
                    if (global::AppFlags.c && !global::CursorIdleState.b && !global::AppState.Windowed)
                    {
                        this.StartEmulator();
                        sk(900);
                    }
                    try
                    {
                        this.ShutdownDisplay(false);
                    }
                    catch (Exception)
                    {
                    }
                    ArrayList LaunchedProcessesBot;
                    LaunchedProcessesBot = global::ProcessLauncher.cgd();
                    foreach (object BotItem in LaunchedProcessesBot)
                    {
                        // This second "gameexhideos" pass reads the handle with int.Parse, where
                        // the first pass used ObjectConverter.clv.
                        string[] Strbot = global::StringUtil.av(global::ObjectConverter.a(BotItem), "--||--");
                        if (global::StringCompare.a(global::StringUtil.aj(Strbot[0]), global::StringUtil.aj("gameexhideos"), false) == 0 && global::StringUtil.bj(Strbot) > 0)
                        {

                            global::ProcessLauncher.cgf(new IntPtr(int.Parse(Strbot[1])));
                            this.dp();
                        }
                    }
                }
                this.ResetInputState();
                // Restoration mirrors the saves made before the menu: list position, return state,
                // list count, list entries and screen.
                global::AppState.ol = n;
                global::AppState.nk = intReturnState;
                // ListCount is reset before the copy-back so the loop covers the same range the
                // snapshot did.
                global::AppState.ListCount = intGameArrayCountOnEnter;
                int num2 = global::AppState.ListCount;
                for (int n4 = 0; n4 <= num2; n4++)
                {
                    global::GameList.i[n4] = objVideoRecord[n4];
                }

                global::AppState.CurrentScreen = intMP64MenuPos;



                global::AppState.te = booRetractFocusVidPlayer;
                global::RuntimeFlags2.t = dblViewTime;
                global::AppState.tg = booVideoPlayer;
                global::AppState.th = booPostVideoLoopToAll;
                // mm is cleared rather than restored; no earlier value of it was saved.
                global::AppState.mm = false;



                sk(200);
                this.b.Enabled = booEnableForm;
                global::AppState.eg = booReturnVis;
                global::AppState.dv = false;
                this.dp();
                sk(100);
                this.ResetInputState();



                try
                {
                    this.dp();
                    sk(100);
                    this.dp();
                    sk(100);
                    this.dp();
                    // Mirrors the tf call on entry: the front end gets tg, or pinball gets pu("p",
                    // false).
                    if ((isPinballLaunch == false))
                    {
                        try
                        {
                            tg(FrontEndProcess.Id);
                        }
                        catch (Exception ex11)
                        {
                            global::Logger.h("Resume Process Failed: " + global::StringUtil.bsz + ex11.Message);
                        }
                    }

                    if ((isPinballLaunch == true))
                    {

                        pu("p", false);
                    }

                    this.dp();

                    sk(200);


                    // The return handle gets cd with 1, then cc, under the same condition that
                    // guarded cd with 0 on entry.
                    if (((!boolPixelBoy & !isPinballLaunch)))
                    {
                        this.dp();

                        global::KeyboardInput.cd(hwndReturnHwnd, 1);

                        sk(200);
                        this.dp();

                        sk(200);
                        this.dp();

                        if ((boolPixelBoy == false))
                        {
                            global::KeyboardInput.cc(hwndReturnHwnd);
                        }

                        sk(100);

                        this.dp();
                        this.dp();
                    }
                }
                catch (Exception ex12)
                {
                    // Errors anywhere in this exit block are logged with their stack trace, and
                    // the method continues.
                    global::Logger.h(ex12.Message + global::StringUtil.bsz + ex12.StackTrace);
                }

                // ReleaseResources runs here on every path, whether or not the AppFlags.b teardown
                // already called it.
                this.ReleaseResources(true, false);

                // A VideoPlayer thread that is present but not running is restarted after 61
                // rounds of dp and sk(100), with h set to false just before the start.
                if (!(global::VideoPlayer.bsn == null))
                {
                    if (!global::VideoPlayer.bsn.IsAlive)
                    {
                        int intWait = 0;
                        do
                        {
                            this.dp();
                            sk(100);
                            intWait = intWait + 1;
                        }
                        while (intWait <= 60);
                        global::VideoPlayer.h = false;
                        global::VideoPlayer.bsn.Start();
                    }
                }
                global::AppState.mj = -20;
                global::GameList.i[global::AppState.ol].aa = "";
                global::MediaPaths.ck = "";
                global::MediaPaths.ch = "";
                global::AppState.SearchText = "";

                global::Logger.h("Exiting In Game Mode");

            }
        }

        catch (Exception ex13)
        {
            global::Logger.h("In Game Mode Exception: + " + global::StringUtil.bsz + ex13.Message);

        }
    }


    /// <summary>
    /// Returns a description for name and fills the ref fields from the MOVIES table or from an
    /// online lookup. It returns "" when a lookup is blocked or fails.
    /// </summary>
    private string GetMovieDetails(string filePath, string name, ref global::System.Data.SQLite.SQLiteConnection connection, bool offline, bool keepWorker, ref string rating, string mediaType, string description, ref string year, ref string genre, ref string actors, ref string director, ref string collection, ref string status)
    {
        // Records whether this method opened the connection. Only a connection opened here is
        // closed; one passed in by the caller is left as it is.
        bool booDatLocalConnect = false;
        name = global::StringUtil.ay(name);
        if ((connection == null))
        {



            string strNameSer;
            strNameSer = global::ConnectionStrings.b;
            connection = new global::System.Data.SQLite.SQLiteConnection(strNameSer);
            connection.Open();
            booDatLocalConnect = true;

        }

        // In online mode, awd being false marks AmazonState.a as failed (2) and returns "".
        // AmazonState.b equal to 10 also returns "".
        if ((offline == false))
        {
            if ((this.awd == false))
            {
                global::AmazonState.a = 2;
                if (booDatLocalConnect == true)
                {
                    connection.Close();
                }
                return "";
            }

            if ((global::AmazonState.b == 10))
            {
                if (booDatLocalConnect == true)
                {
                    connection.Close();
                }
                return "";
            }
        }
        try
        {
            string strCheck;
            // Each column comes from its own FavoriteStore.a query on MOVIES, with single quotes
            // in the name doubled inside the WHERE text.
            strCheck = global::FavoriteStore.a(ref connection, "MOVIES", "Description", "[NAME]='" + global::StringUtil.ar(name, "'", "''") + "'", "");

            rating = global::FavoriteStore.a(ref connection, "MOVIES", "Rating", "[NAME]='" + global::StringUtil.ar(name, "'", "''") + "'", "");
            year = global::FavoriteStore.a(ref connection, "MOVIES", "yr", "[NAME]='" + global::StringUtil.ar(name, "'", "''") + "'", "");
            actors = global::FavoriteStore.a(ref connection, "MOVIES", "actors", "[NAME]='" + global::StringUtil.ar(name, "'", "''") + "'", "");
            director = global::FavoriteStore.a(ref connection, "MOVIES", "director", "[NAME]='" + global::StringUtil.ar(name, "'", "''") + "'", "");
            collection = global::FavoriteStore.a(ref connection, "MOVIES", "Collection", "[NAME]='" + global::StringUtil.ar(name, "'", "''") + "'", "");
            genre = global::FavoriteStore.a(ref connection, "MOVIES", "Genre", "[NAME]='" + global::StringUtil.ar(name, "'", "''") + "'", "");
            if (booDatLocalConnect == true)
            {
                connection.Close();
            }

            // A stored non-empty description ends the call here with status "NOTCHECKED", and the
            // ref fields hold the stored values.
            if ((global::StringCompare.a(strCheck, "", false) != 0))
            {
                status = "NOTCHECKED";
                return strCheck;
            }
        }
        catch (Exception ex)
        {
            if (booDatLocalConnect == true)
            {
                connection.Close();
            }
            global::Logger.h(ex.Message);
        }

        // Without AppState.bi, or in offline mode, a missing description returns "" and nothing is
        // written.
        if (!global::AppState.bi | offline)
        {
            return "";
        }

        // AmazonState.a acts as a once-only probe state: 0 means not tried, 1 means su succeeded,
        // and 2 means it failed, after which every later call returns "" at the next check.
        if (global::AmazonState.a == 0)
        {
            try
            {
                this.su("https://www.amazon.com");
                global::AmazonState.a = 1;
            }
            catch (Exception ex5)
            {
                global::AmazonState.a = 2;
                global::Logger.h(ex5.Message);
            }
        }

        if ((global::AmazonState.a == 2))
        {
            return "";
        }

        try
        {
            // When keepWorker is false the worker is started here, and StopWorker is called on
            // each exit path below.
            if ((keepWorker == false))
            {
                this.TryStartWorker();
            }

            string text2 = description;
            try
            {
                // A caller-supplied description is kept, but ResolveTitle still runs so that the
                // ref fields get filled; its return value is then ignored.
                if ((global::StringCompare.a(text2, "", false) == 0))
                {
                    text2 = this.ResolveTitle("", "", name, ref rating, mediaType, ref year, ref genre, ref actors, ref director, ref collection, ref status);
                }
                else
                {
                    this.ResolveTitle("", "", name, ref rating, mediaType, ref year, ref genre, ref actors, ref director, ref collection, ref status);
                }
            }
            catch (Exception ex6)
            {
                global::Logger.h(ex6.Message);
                if ((keepWorker == false))
                {
                    this.StopWorker();
                }
                return "";
            }

            if ((global::StringCompare.a(text2, "", false) != 0))
            {
                // <br> becomes one bsz and <p> or </p> becomes two before StripRedirects runs.
                text2 = global::StringUtil.ar(text2, "<br>", global::StringUtil.bsz);
                text2 = global::StringUtil.ar(text2, "<p>", global::StringUtil.bsz + global::StringUtil.bsz);
                text2 = global::StringUtil.ar(text2, "</p>", global::StringUtil.bsz + global::StringUtil.bsz);
                text2 = this.StripRedirects(text2, "", "");
                // A description made only of spaces, line-break characters and &nbsp; entities
                // counts as empty and is stored as "No Data Available".
                if ((global::StringCompare.a(global::StringUtil.aj(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(text2, " ", ""), global::StringUtil.btb, ""), global::StringUtil.bsy, ""), global::StringUtil.bsv, ""), "&nbsp;", "")), "", false) == 0))
                {
                    text2 = "No Data Available";
                }

            }
            else
            {
                text2 = "No Data Available";
            }

            // The two lists are parallel, column names in arrayList and values in arrayList2, so
            // an Add to one needs a matching Add to the other at the same position.
            ArrayList arrayList;
            ArrayList arrayList2;
            arrayList = new ArrayList();
            arrayList.Add("Description");
            arrayList2 = new ArrayList();
            arrayList2.Add(text2);
            arrayList.Add("Rating");
            arrayList2.Add(rating);
            arrayList.Add("YR");
            arrayList2.Add(year);
            arrayList.Add("Genre");
            arrayList2.Add(genre);
            arrayList.Add("Actors");
            arrayList2.Add(actors);
            arrayList.Add("Director");
            arrayList2.Add(director);
            arrayList.Add("Collection");

            // The phrases go to ProcessLauncher.a longest first, each with "" as the replacement
            // argument. The shorter phrases sit inside the longer ones, so changing the order
            // changes which text each call sees.
            collection = global::ProcessLauncher.a(collection, "the collection !", "");
            collection = global::ProcessLauncher.a(collection, "the collection!", "");
            collection = global::ProcessLauncher.a(collection, "the collection", "");

            collection = global::ProcessLauncher.a(collection, "collection !", "");
            collection = global::ProcessLauncher.a(collection, "collection!", "");
            collection = global::ProcessLauncher.a(collection, "collection", "");
            arrayList2.Add(collection);
            arrayList.Add("FilePath");
            arrayList2.Add(filePath);
            // If a row with this name exists it is updated in place. Otherwise [name] and
            // [Visible]="1" are appended, the row is inserted, and the insert result is passed to
            // ProcessLauncher.cgb.
            if ((global::StringCompare.a(global::FavoriteStore.a(ref connection, "MOVIES", "NAME", "[name]='" + global::StringUtil.ar(name, "'", "''") + "'", ""), "", false) != 0))
            {
                global::FavoriteStore.a(ref connection, "MOVIES", arrayList, arrayList2, "[NAME]='" + global::StringUtil.ar(name, "'", "''") + "'");
            }
            else
            {
                arrayList.Add("[name]");
                arrayList2.Add(name);
                arrayList.Add("[Visible]");
                arrayList2.Add("1");
                global::ProcessLauncher.cgb(global::FavoriteStore.a(ref connection, "MOVIES", arrayList, arrayList2));
            }

            if ((keepWorker == false))
            {
                this.StopWorker();
            }

            if ((global::StringCompare.a(global::StringUtil.aj(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(text2, " ", ""), global::StringUtil.btb, ""), global::StringUtil.bsy, ""), global::StringUtil.bsv, ""), "&nbsp;", "")), "", false) == 0))
            {
                return "";
            }

            return text2;
        }
        catch (Exception ex7)
        {
            global::Logger.h(ex7.Message + global::StringUtil.bsz + ex7.StackTrace);

            if ((keepWorker == false))
            {
                this.StopWorker();
            }

            return "";
        }
    }

    /// <summary>
    /// Returns a description for title through LookupMovieInfo, filling the ref fields as a side
    /// effect. It returns "" when every attempt misses.
    /// </summary>
    private string ResolveTitle(string reserved1, string reserved2, string title, ref string rating, string mediaType, ref string year, ref string genre, ref string actors, ref string director, ref string collection, ref string status)
    {
        // Dots, hyphens and underscores become spaces, and the result is tested against season and
        // episode patterns such as "* s[0-9]*" and "ep[0-9]*". Any hit forces mediaType to "tv",
        // whatever the caller passed.
        string strGeneralTest = global::StringUtil.aj(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(title, ".", " "), "-", " "), "_", " "));
        if ((global::StringUtil.bv(strGeneralTest, "* [0-9]x[0-9]*") | global::StringUtil.bv(strGeneralTest, "* s[0-9]*") | global::StringUtil.bv(strGeneralTest, "* [0-9][0-9]x[0-9]*") | global::StringUtil.bv(strGeneralTest, "* se[0-9]*") | global::StringUtil.bv(strGeneralTest, "* ep[0-9]*") | global::StringUtil.bv(strGeneralTest, "[0-9]x[0-9]*") | global::StringUtil.bv(strGeneralTest, "s[0-9]*") | global::StringUtil.bv(strGeneralTest, "[0-9][0-9]x[0-9]*") | global::StringUtil.bv(strGeneralTest, "se[0-9]*") | global::StringUtil.bv(strGeneralTest, "ep[0-9]*")))
        {
            mediaType = "tv";
        }

        string text = "";
        if ((global::StringCompare.a(global::StringUtil.aj(mediaType), "tv", false) == 0))
        {

            // strArr and text2 start from the same chain of pairs given to StringUtil.ar: "(" to "
            // (", then space, dot and underscore to "-", then "--" to "-" applied twice.
            string strArr = global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(title, "(", " ("), " ", "-"), ".", "-"), "_", "-"), "--", "-"), "--", "-");
            string text2 = global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(title, "(", " ("), " ", "-"), ".", "-"), "_", "-"), "--", "-"), "--", "-");
            if ((global::StringUtil.ai(strArr) <= 1))
            {
                strArr = " ";
            }

            int num = 1;

            while (global::StringUtil.bv(global::StringUtil.ao(strArr, num), "#*") & global::StringUtil.ai(strArr) > 1)
            {
                strArr = global::StringUtil.ao(strArr, num + 1);
                if ((global::StringUtil.ai(strArr) == 1))
                {
                    break;
                }
            }
            strArr = global::StringUtil.ay(strArr);
            strArr = global::StringUtil.ay(strArr);
            if ((global::StringUtil.ai(strArr) > 1))
            {
                string[] array = global::StringUtil.av(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(strArr, "(", " ("), " ", "-"), ".", "-"), "_", "-"), "--", "-"), "--", "-"), "-");
                int num2 = global::StringUtil.bj(array);

                for (int num3 = 0; num3 <= num2; num3++)
                {
                    for (int intStartInsert = global::StringUtil.bj(array); intStartInsert >= 0; intStartInsert += -1)
                    {
                        string text3 = "";
                        for (int num12 = num3; num12 <= intStartInsert; num12++)
                        {
                            text3 = text3 + global::StringUtil.ay(array[num12]) + " ";
                        }
                        global::StringCompare.a(global::StringUtil.ar(text3, " ", ""), "", false);
                        if ((global::StringCompare.a(text, "", false) != 0))
                        {
                            return text;
                        }
                    }
                    if ((global::StringCompare.a(text, "", false) != 0))
                    {
                        return text;
                    }
                }
            }
            text2 = global::StringUtil.ay(text2);
            string[] array2;
            array2 = global::StringUtil.av(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(text2, "(", " ("), " ", "-"), ".", "-"), "_", "-"), "--", "-"), "--", "-"), "-");
            int num15 = global::StringUtil.bj(array2);
            for (int num16 = 0; num16 <= num15; num16++)
            {
                for (int intStartInsert2 = global::StringUtil.bj(array2); intStartInsert2 >= 0; intStartInsert2 += -1)
                {
                    string text5 = "";
                    for (int num25 = num16; num25 <= intStartInsert2; num25++)
                    {
                        text5 = text5 + global::StringUtil.ay(array2[num25]) + " ";
                    }
                    global::StringCompare.a(global::StringUtil.ar(text5, " ", ""), "", false);
                    if ((global::StringCompare.a(text, "", false) != 0))
                    {
                        return text;
                    }
                }
                if ((global::StringCompare.a(text, "", false) != 0))
                {
                    return text;
                }
            }
        }

        // The whole title is looked up first, and a non-empty result is returned at once.
        if ((global::StringCompare.a(text, "", false) == 0))
        {
            text = this.LookupMovieInfo(title, ref rating, ref year, ref genre, ref actors, ref director, ref collection, ref status);
        }
        if ((global::StringCompare.a(text, "", false) != 0))
        {
            return text;
        }
        if ((global::StringCompare.a(text, "", false) == 0))
        {
            // Waits while any of aow, aov or aou is set, for at most 201 passes with sk(50)
            // between. Exceptions raised while reading the flags are ignored.
            int num28 = 0;
            do
            {
                try
                {
                    if ((this.aow == false && this.aov == false && this.aou == false))
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                }
                sk(50);
                num28++;
            }
            while (num28 <= 200);
            if ((global::StringCompare.a(text, "", false) == 0))
            {

                // The fallback splits the title on "-" and tries contiguous word runs, longest
                // first from each start. For words w0..w3 the order is w0-w3, w0-w2, w0-w1, then
                // w1-w3, w1-w2, and so on; runs that end before they start stay empty.
                string text7 = global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(global::StringUtil.ar(title, " ", "-"), ".", "-"), "_", "-"), "--", "-"), "--", "-");
                string[] array3;
                array3 = global::StringUtil.av(text7, "-");
                int num29 = global::StringUtil.bj(array3);
                for (int num30 = 0; num30 <= num29; num30++)
                {
                    for (int num34 = global::StringUtil.bj(array3); num34 >= 1; num34 += -1)
                    {
                        string text8 = "";
                        for (int num39 = num30; num39 <= num34; num39++)
                        {
                            text8 = text8 + global::StringUtil.ay(array3[num39]) + " ";
                        }
                        // Only runs passing the af check for " " are looked up. The first
                        // non-empty result is returned, and rating is cleared after each miss.
                        if ((global::StringUtil.af(global::StringUtil.ay(text8), " ") > 0))
                        {
                            text = this.LookupMovieInfo(global::StringUtil.ay(text8), ref rating, ref year, ref genre, ref actors, ref director, ref collection, ref status);
                            if ((global::StringCompare.a(text, "", false) != 0))
                            {
                                return text;
                            }
                            rating = "";
                        }
                    }
                }

            }
        }
        // Every lookup missed; the ref fields may still hold values set during the attempts.
        return "";
    }

    /// <summary>
    /// Empties the GameList.e collection and replaces EmulatorConfig.x with a new empty array. Any
    /// code still holding the old array keeps its old contents.
    /// </summary>
    private void ClearCaches()
    {


        global::GameList.e.Clear();


        global::EmulatorConfig.x = new global::EmulatorConfig.LibraryItem[0];
    }

}
