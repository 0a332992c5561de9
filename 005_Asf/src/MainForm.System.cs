public partial class MainForm : global::System.Windows.Forms.Form {

    /// <summary>
    /// Builds a bracketed player-count label from free text, or returns an empty string when the
    /// text fits none of the accepted shapes. Every branch assigns result once, and the single
    /// return at the end hands it back.
    /// </summary>
    string FormatPlayerCount(string text) {
        string result;
        // The text is first passed through TextHelper.aq with a space and an empty string. When
        // OptionStore.a of that against an empty string gives 0, the method stops with an empty
        // label before any other check runs.
        if (OptionStore.a(TextHelper.aq(text, " ", ""), "", false) == 0) {
            result = "";
        } else {
            text = TextHelper.ax(text);
            // Text that already has both brackets and, in its TextHelper.ah form, the word player
            // is returned unchanged. A label produced earlier by this method therefore comes back
            // as it is.
            if (TextHelper.ae(text, "[") > 0 && TextHelper.ae(text, "]") > 0 && TextHelper.ae(TextHelper.ah(text), "player") > 0) {
                result = text;
            } else {
                // The switch tests the TextHelper.ah form, but the branches wrap the text itself.
                // "1" yields "[1 Player]" with the singular word, and "8" yields "[8 Players]".
                switch (TextHelper.ah(text)) {
                    case "1":
                        result = "[1 Player]";
                        break;
                    // Only the exact strings 2 through 24 reach this shared branch. Values such as
                    // "25" or "08" fall through to the default checks below.
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                    case "10":
                    case "11":
                    case "12":
                    case "13":
                    case "14":
                    case "15":
                    case "16":
                    case "17":
                    case "18":
                    case "19":
                    case "20":
                    case "21":
                    case "22":
                    case "23":
                    case "24":
                        result = string.Concat("[", text, " Players]");
                        break;
                    default:
                        // Text that reaches the default case with either bracket gets an empty
                        // label. This includes text with both brackets but no player word.
                        if (TextHelper.ae(TextHelper.ah(text), "[") > 0 || TextHelper.ae(TextHelper.ah(text), "]") > 0) {
                            result = "";
                        } else if (TextHelper.ae(TextHelper.ah(text), "player") > 0 || TextHelper.ae(TextHelper.ah(text), "players") > 0) {
                            // Text that already names players is wrapped in brackets as it stands,
                            // with no Players suffix added.
                            result = string.Concat("[", text, "]");
                        } else if (TextHelper.bw(text, "[1-9]-[1-9]") || TextHelper.bw(text, "[1-9]-[1-9][1-9]") || TextHelper.bw(text, "[1-9][1-9]-[1-9][1-9]")) {
                            result = string.Concat("[", text, " Players]");
                        } else {
                            // Anything else, such as a word without a number, gives an empty
                            // label.
                            result = "";
                        }
                        break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Records the width and height of the chosen screen in AppState.ll and AppState.lm, and
    /// derives AppState.lj and AppState.lk. The whole body sits in a try with an empty catch, so a
    /// failure part way leaves whichever fields were already set.
    /// </summary>
    void UpdateScreenMetrics()
    {
        try
        {
            // When DisplayConfig.f is set, the second entry of Screen.AllScreens is used. With
            // only one monitor attached, that index throws and the catch falls back to the primary
            // screen.
            if (DisplayConfig.f)
            {
                try
                {
                    AppState.ll = global::System.Windows.Forms.Screen.AllScreens[1].Bounds.Width;
                    AppState.lm = global::System.Windows.Forms.Screen.AllScreens[1].Bounds.Height;
                }
                catch (global::System.Exception)
                {
                    AppState.ll = global::System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                    AppState.lm = global::System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                }
            }
            else
            {
                AppState.ll = global::System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                AppState.lm = global::System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            }

            // The DisplayConfig value is only the default; it is replaced when the numerator read
            // through AppState.a on the form handle is above zero. Reading base.Handle creates the
            // window handle if it does not exist yet.
            AppState.lj = DisplayConfig.a().z;
            uint numerator = AppState.a(base.Handle).b.a;
            uint denominator = AppState.a(base.Handle).b.b;
            if (numerator > 0)
            {
                // The division is done in double, so a zero denominator gives infinity instead of
                // throwing. For example, 120 over 1 gives 120 before PathNormalizer.a and the
                // float conversion.
                AppState.lj = global::System.Convert.ToSingle(PathNormalizer.a((object)(numerator / (double)denominator)));
            }

            // lk starts equal to lj and is halved or quartered for high values. 100 stays 100 and
            // 144 becomes 72. 240 passes both tests, so the later quarter wins and gives 60.
            AppState.lk = AppState.lj;
            if ((double)AppState.lj >= 118.0)
            {
                AppState.lk = global::System.Convert.ToSingle((double)AppState.lj / 2.0);
            }

            if ((double)AppState.lj >= 238.0)
            {
                AppState.lk = global::System.Convert.ToSingle((double)AppState.lj / 4.0);
            }
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// Returns a one-line operating system description with a bitness suffix and, when asked, a
    /// memory size. The finished text is cached in bga, and once OptionStore.a reports bga as set,
    /// later calls return it at once whatever includeMemory says.
    /// </summary>
    public string GetOperatingSystemName(bool includeMemory)
    {
        if (OptionStore.a(bga, "", false) != 0)
        {
            return bga;
        }

        string osName = null;
        long windowsDirStamp = 0;
        try
        {
            try
            {
                // The Windows folder's last-write time, as an OLE Automation date string run
                // through TextHelper.aq and TextHelper.a, serves as a stamp. When it matches the
                // stored LastWinDirSize value, the stored OSName is reused and the registry read
                // below is skipped.
                global::System.IO.DirectoryInfo windowsDir = new global::System.IO.DirectoryInfo(global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.Windows));
                windowsDirStamp = TextHelper.a(TextHelper.aq(TextHelper.aq(TextHelper.aq(windowsDir.LastWriteTime.ToOADate().ToString(), " ", ""), ".", ""), ":", ""));
                if (AppState.bf.a("internal", "LastWinDirSize", 1L) == windowsDirStamp)
                {
                    osName = AppState.bf.a("internal", "OSName", "");
                }
            }
            catch (global::System.Exception)
            {
            }

            if (OptionStore.a(osName, "", false) == 0)
            {
                // With no cached name, the product name comes from the registry CurrentVersion
                // key, passed through TextHelper.aq with 10 and 11. A value found here is saved
                // together with the stamp, followed by cia, so the next start can reuse it.
                osName = TextHelper.aq(AppState.gc.a(RegistryRoots.xj.b, "Software\\Microsoft\\Windows nt\\CurrentVersion", "productname", "").ToString(), "10", "11");
                if (OptionStore.a(osName, "", false) != 0)
                {
                    AppState.bf.cij("internal", "LastWinDirSize", windowsDirStamp);
                    AppState.bf.b("internal", "OSName", osName);
                    AppState.bf.cia();
                }
            }

            // The suffix follows the pointer size of the running process, so a 32-bit process on a
            // 64-bit system reports 32-bit.
            if (global::System.IntPtr.Size == 8)
            {
                osName += " 64-bit";
            }
            else
            {
                osName += " 32-bit";
            }

            if (includeMemory)
            {
                try
                {
                    long memory;
                    // rr fills memory, which is divided by 1024 twice with rounding: 8388608
                    // becomes 8192 and then "(8GB)". A value of zero or less, or an exception,
                    // leaves the text without a memory part.
                    rr(out memory);
                    if (memory > 0L)
                    {
                        memory = global::System.Convert.ToInt64(memory / 1024d);
                        string gigabytes = global::System.Convert.ToInt32(memory / 1024d).ToString();
                        osName = string.Concat(osName, " (", gigabytes, "GB)");
                    }
                }
                catch (global::System.Exception)
                {
                }
            }

            // The result is cached even when includeMemory is false, so a later call asking for
            // memory gets the cached text without it.
            bga = osName;
            return osName;
        }
        catch (global::System.Exception)
        {
            // Any failure outside the inner catches caches a fixed fallback text, so later calls
            // return it without retrying.
            bga = "Unknown Operating System";
            return "Unknown Operating System";
        }
    }

    /// <summary>
    /// Runs wmic with the given arguments in a hidden window and returns one cleaned value line
    /// from its output. It returns an empty string when the process cannot start.
    /// </summary>
    public string RunWmicQuery(string arguments)
    {
        global::System.Diagnostics.Process process = new global::System.Diagnostics.Process();
        process.StartInfo.RedirectStandardOutput = true;
        process.StartInfo.WindowStyle = global::System.Diagnostics.ProcessWindowStyle.Hidden;
        process.StartInfo.FileName = "wmic";
        process.StartInfo.Arguments = arguments;
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.CreateNoWindow = true;
        try
        {
            process.Start();
        }
        catch (global::System.Exception)
        {
            return "";
        }

        // ReadToEnd returns only when the output stream closes, so this call blocks until wmic
        // finishes writing. The process is disposed only after that.
        string output = process.StandardOutput.ReadToEnd();
        try
        {
            process.Dispose();
        }
        catch (global::System.Exception)
        {
        }

        // Runs of three and then two TextHelper.bqi separators are each collapsed to one before
        // splitting, so repeated separators do not shift the wanted piece.
        output = TextHelper.aq(output, string.Concat(TextHelper.bqi, TextHelper.bqi, TextHelper.bqi), TextHelper.bqi);
        output = TextHelper.aq(output, string.Concat(TextHelper.bqi, TextHelper.bqi), TextHelper.bqi);
        string[] lines = TextHelper.au(output, TextHelper.bqi);
        if (TextHelper.bi(lines) < 1)
        {
            return "";
        }

        // Index 1 is the second piece; with wmic's usual layout of a header followed by values,
        // that is the first value. It is passed through TextHelper.aq with bqh, bqe and bqk, each
        // paired with an empty string, before the final TextHelper.ax.
        return TextHelper.ax(TextHelper.aq(TextHelper.aq(TextHelper.aq(lines[1], TextHelper.bqh, ""), TextHelper.bqe, ""), TextHelper.bqk, ""));
    }

    /// <summary>
    /// Writes a start-up block to the log: build line, OS name, environment checks, CPU and memory.
    /// It then stores a CPU signature and the version through AppState.bf.
    /// </summary>
    void LogSystemInfo()
    {
        string edition = " Core";
        if (global::System.IntPtr.Size == 8)
        {
            Log.d(string.Concat("RalveRix", edition, " Lite x64: Version 19.98: Starting Log"));
        }
        else
        {
            Log.d(string.Concat("RalveRix", edition, " Lite: Version 19.98: Starting Log"));
        }

        // A major version of 6 or higher gates the composition and volume-control steps below.
        int majorVersion = global::System.Environment.OSVersion.Version.Major;
        Log.d(GetOperatingSystemName(false));
        PathNormalizer.g();
        if (TextHelper.ae(PathNormalizer.p, "vmware") > 0 || TextHelper.ae(PathNormalizer.p, "oracle") > 0 || TextHelper.ae(PathNormalizer.p, "virtualbox") > 0)
        {
            Log.d("Detected Virtual Machine");
        }

        if (majorVersion >= 6 && PathNormalizer.bnq)
        {
            if (PathNormalizer.c())
            {
                Log.d("Aero running");
            }
            else
            {
                Log.d("Aero NOT running");
            }
        }

        if (PathNormalizer.i())
        {
            Log.d("Running under Remote Desktop");
        }

        if (majorVersion >= 6)
        {
            Log.d("Initializing Vista/Windows 7 volume control");
            // A false result from pb only adds an error line; start-up continues.
            if (!pb())
            {
                Log.d("Error initializing Vista/Windows 7 Volume control");
            }
        }

        Log.d("Getting CPU and RAM info");
        try
        {
            // Counts processor entries by probing registry subkeys 0, 1, 2 and so on until one is
            // missing, adding one to AppState.df per key found. gs is reset to 0, but df starts
            // from whatever value it held, and at most 257 keys (0 to 256) are probed.
            AppState.gs = 0;
            do
            {
                if (!AppState.gc.ckj(RegistryRoots.xj.b, string.Concat("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\", AppState.gs.ToString())))
                {
                    break;
                }

                AppState.df++;
                AppState.gs++;
            } while (AppState.gs <= 256);
        }
        catch (global::System.Exception)
        {
        }

        const string cpuKey = "HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0";
        string cpuSignature = "";
        try
        {
            // ProcessorNameString is preferred, with the Identifier value as a fallback when
            // OptionStore.a shows the name as empty.
            string cpuName = AppState.gc.a(RegistryRoots.xj.b, cpuKey, "ProcessorNameString", "").ToString();
            if (OptionStore.a(cpuName, "", false) == 0)
            {
                cpuName = AppState.gc.a(RegistryRoots.xj.b, cpuKey, "Identifier", "").ToString();
            }

            if (OptionStore.a(cpuName, "", false) != 0)
            {
                // The name is tidied with repeated TextHelper.aq calls on runs of spaces. A figure
                // is then appended: TextHelper.p() divided by 1024 twice and rounded, followed by
                // MB. This line both goes to the log and starts the CPU signature.
                string cpuLine = string.Concat(TextHelper.aq(TextHelper.aq(TextHelper.aq(TextHelper.aq(TextHelper.ax(TextHelper.aq(cpuName, TextHelper.bqk, "")), "   ", " "), "   ", " "), "  ", " "), "  ", " "), ", ", global::System.Convert.ToInt32(TextHelper.p() / 1024d / 1024d).ToString(), "MB");
                Log.d(cpuLine);
                cpuSignature += cpuLine;
            }
        }
        catch (global::System.Exception)
        {
        }

        try
        {
            string mhzText = AppState.gc.a(RegistryRoots.xj.b, cpuKey, "~Mhz", "").ToString();
            // Prefixing "0" makes an empty value parse as 0 instead of throwing. The block also
            // needs at least one counted processor.
            if (AppState.df > 0 && TextHelper.aw(mhzText) && int.Parse(string.Concat("0", mhzText)) > 0)
            {
                int mhz = int.Parse(string.Concat("0", mhzText));
                string speed;
                // Below 1000 the value is shown as is, so 800 gives 800Mhz. Otherwise it goes
                // through PathNormalizer.a, is divided by 1000 and rounded to two places, so 2400
                // gives 2.4Ghz.
                if (mhz < 1000)
                {
                    speed = string.Concat(mhz.ToString(), "Mhz");
                }
                else
                {
                    speed = string.Concat(global::System.Math.Round(PathNormalizer.a(string.Concat("0", mhzText)) / 1000d, 2).ToString(), "Ghz");
                }

                // With several processors, the log line and signature get the speed plus the
                // count, such as "2.4Ghz - 8 logical processors". With one, the signature gets the
                // raw megahertz figure plus Mhz instead of the formatted speed.
                if (AppState.df > 1)
                {
                    string speedLine = string.Concat(speed, " - ", AppState.df.ToString(), " logical processors");
                    Log.d(speedLine);
                    cpuSignature += speedLine;
                }
                else
                {
                    Log.d(speed);
                    cpuSignature = string.Concat(cpuSignature, mhz.ToString(), "Mhz");
                }
            }
        }
        catch (global::System.Exception)
        {
        }

        // A constant 5 is appended to the signature before the compare. Whenever the stored
        // LastCPUSTring differs, PathNormalizer.bns is set and the new signature is saved, so the
        // flag is raised once per change.
        cpuSignature += "5";
        if (OptionStore.a(AppState.bf.a("Internal", "LastCPUSTring", ""), cpuSignature, false) != 0)
        {
            PathNormalizer.bns = true;
            AppState.bf.b("Internal", "LastCPUSTring", cpuSignature);
            AppState.bf.cia();
        }

        Log.d("Running Randomize()");
        TextHelper.az();
        Log.d("Writing Version Number");
        // The version text is stored last, after TextHelper.az.
        AppState.bf.b("Internal", "Version", "19.98");
    }

    /// <summary>
    /// Makes one NativeMethods.l call with the four NativeMethods.wd flags combined by bitwise or.
    /// Any exception is swallowed, so the caller gets no sign of failure.
    /// </summary>
    public void PreventSleep()
    {
        try
        {
            NativeMethods.l(NativeMethods.wd.a | NativeMethods.wd.b | NativeMethods.wd.c | NativeMethods.wd.d);
        }
        catch (global::System.Exception)
        {
        }
    }

    /// <summary>
    /// For each thread of the process, opens a handle through NativeMethods.i with the thread ID
    /// and passes it to NativeMethods.j. GetProcessById throws ArgumentException when no process
    /// has that ID, and nothing here catches it.
    /// </summary>
    public void SuspendProcess(int processId)
    {
        global::System.Diagnostics.Process process = global::System.Diagnostics.Process.GetProcessById(processId);
        if (OptionStore.a(process.ProcessName, string.Empty, false) != 0)
        {
            foreach (global::System.Diagnostics.ProcessThread thread in process.Threads)
            {
                // The first thread whose handle comes back as zero ends the method. Threads
                // earlier in the list have been handled; later ones are left as they were.
                nint threadHandle = NativeMethods.i(NativeMethods.wc.b, true, (uint)thread.Id);
                if (threadHandle == global::System.IntPtr.Zero)
                {
                    return;
                }

                NativeMethods.j(threadHandle);
            }
        }
    }

    /// <summary>
    /// Mirrors SuspendProcess, but passes false as the second argument to NativeMethods.i and calls
    /// NativeMethods.k for each handle. The same early return on a zero handle applies.
    /// </summary>
    public void ResumeProcess(int processId)
    {
        global::System.Diagnostics.Process process = global::System.Diagnostics.Process.GetProcessById(processId);
        if (OptionStore.a(process.ProcessName, string.Empty, false) != 0)
        {
            foreach (global::System.Diagnostics.ProcessThread thread in process.Threads)
            {
                nint threadHandle = NativeMethods.i(NativeMethods.wc.b, false, (uint)thread.Id);
                if (threadHandle == global::System.IntPtr.Zero)
                {
                    return;
                }

                NativeMethods.k(threadHandle);
            }
        }
    }

    /// <summary>
    /// Runs the same loop as ResumeProcess on a Process object the caller already holds, which
    /// avoids the ID lookup and its exception when that ID is gone.
    /// </summary>
    public void ResumeProcessObject(global::System.Diagnostics.Process process)
    {
        if (OptionStore.a(process.ProcessName, string.Empty, false) != 0)
        {
            foreach (global::System.Diagnostics.ProcessThread thread in process.Threads)
            {
                nint threadHandle = NativeMethods.i(NativeMethods.wc.b, false, (uint)thread.Id);
                if (threadHandle == global::System.IntPtr.Zero)
                {
                    return;
                }

                NativeMethods.k(threadHandle);
            }
        }
    }

    /// <summary>
    /// Writes a fixed block of troubleshooting hints to the log, framed by blank lines; it reads
    /// and changes no state.
    /// </summary>
    void LogDirectXHelp()
    {
        Log.d("");
        Log.d("It was detected you experienced a DirectX error.");
        Log.d("  Please note the following for possible solutions to your problem:");
        Log.d("    1. Ensure you have the latest version of DirectX installed.");
        Log.d("    2. Ensure you have the latest Manufacturer provided video card drivers.");
        Log.d("       NOTE: Windows/Microsoft Update does not contain the latest.");
        Log.d("       NOTE: Manufacturer normally means ATI, NVidia, or Intel. Not the brand.");
        Log.d("             www.ati.com   www.nvidia.com");
        Log.d("    3. If you do not have a modern video card try the following. 1. Turn off advanced Graphics. 2. Try a lower resolution. 3. Try turning on and using 16-bit colour");
        Log.d("    4. Ensure any required video codecs are installed.");
        Log.d("    5. Try a different theme, or try running the theme at the resolution it was designed for");
        Log.d("    6. Try the latest version of RalveRix. RalveRix is updated all the time.");
        Log.d("    7. If you performed an auto update to this version. Try performing a manual download and install.");
        Log.d("");
    }

    /// <summary>
    /// Tears down the current page's media and images. clearBackground also drops the image in
    /// bm.n, and keepPlayback skips every step that touches AppState.br, bz and bm.l.
    /// </summary>
    void ReleaseResources(bool clearBackground, bool keepPlayback = false)
    {
        if (PageTimer.p.r != null)
        {
            // Only the first non-null entry of PageTimer.p.r gets b() called, because the break
            // ends the loop there. The whole array is then set to null.
            for (int index = 0; index <= TextHelper.bi(PageTimer.p.r); index++)
            {
                if (PageTimer.p.r[index] != null)
                {
                    try
                    {
                        PageTimer.p.r[index].b();
                    }
                    catch (global::System.Exception)
                    {
                    }

                    break;
                }
            }

            PageTimer.p.r = null;
        }

        // Every entry of PageTimer.p.q is passed by reference to SceneRenderer.a, but the array
        // itself is kept.
        if (PageTimer.p.q != null)
        {
            for (int index = 0; index <= TextHelper.bi(PageTimer.p.q); index++)
            {
                SceneRenderer.a(ref PageTimer.p.q[index]);
            }
        }

        if (!keepPlayback)
        {
            if (AppState.br != null)
            {
                // Waits until the AppState.br thread has ended and this.bp() is at least 25 past
                // AppState.by, calling rb(1) on each pass. The 20000-pass cap keeps a thread that
                // never ends from stalling the teardown forever.
                for (int attempt = 1; attempt <= 20000; attempt++)
                {
                    if (!AppState.br.IsAlive && this.bp() - AppState.by >= 25)
                    {
                        break;
                    }

                    rb(1);
                }
            }

            try
            {
                // bz.d runs only when TextHelper.f of bz.c() is true, inside its own try, so a
                // failure there still lets g, f and cjy(false) run.
                if (TextHelper.f(bz.c()))
                {
                    try
                    {
                        bz.d();
                    }
                    catch (global::System.Exception)
                    {
                    }
                }

                bz.g();
                bz.f();
                bz.cjy(false);
            }
            catch (global::System.Exception)
            {
            }
        }

        try
        {
            if (clearBackground)
            {
                // AppState.iw is reset only on this path, together with bm.n.
                AppState.iw = InputState.BakSelected.notselected;
                if (bm.n != null)
                {
                    try
                    {
                        bm.n.Dispose();
                    }
                    catch (global::System.Exception)
                    {
                    }

                    bm.n = null;
                }
            }
        }
        catch (global::System.Exception)
        {
        }

        // bm.m is released whatever the flags, before AppState.bw is handled and before the
        // CacheReference.c wait.
        if (bm.m != null)
        {
            try
            {
                bm.m.Dispose();
            }
            catch (global::System.Exception)
            {
            }

            bm.m = null;
        }

        try
        {
            if (AppState.bw != null)
            {
                AppState.bw.d();
                AppState.bw = null;
            }
        }
        catch (global::System.Exception)
        {
        }

        try
        {
            if (CacheReference.c != null)
            {
                // After waiting up to 20000 passes for the CacheReference.c thread to end, bm.m is
                // checked again. Any value present at that point is also disposed and cleared.
                for (int attempt = 1; attempt <= 20000; attempt++)
                {
                    if (!CacheReference.c.IsAlive)
                    {
                        break;
                    }

                    rb(1);
                }
            }

            if (bm.m != null)
            {
                try
                {
                    bm.m.Dispose();
                }
                catch (global::System.Exception)
                {
                }

                bm.m = null;
            }
        }
        catch (global::System.Exception)
        {
        }

        if (!keepPlayback)
        {
            // The same AppState.br wait is repeated before bm.l is released.
            if (AppState.br != null)
            {
                for (int attempt = 1; attempt <= 20000; attempt++)
                {
                    if (!AppState.br.IsAlive && this.bp() - AppState.by >= 25)
                    {
                        break;
                    }

                    rb(1);
                }
            }

            try
            {
                if (bm.l != null)
                {
                    try
                    {
                        bm.l.Dispose();
                    }
                    catch (global::System.Exception)
                    {
                    }

                    bm.l = null;
                }
            }
            catch (global::System.Exception)
            {
            }
        }

        // These final resets run on every path and outside any try, so an AppState.ny outside the
        // range of ItemCatalog.i throws to the caller.
        global::a.bb(ref EffectPlayer.h);
        AppState.lw = -1;
        ItemCatalog.i[AppState.ny].aa = "";
        AppState.dm = "";
        AppState.ae = "";
    }

    /// <summary>
    /// Plays a start-up video until bz reports an end, AppState.kr is set or the window state stops
    /// it, then shuts bz down. Nothing runs when PathNormalizer.bnn is set.
    /// </summary>
    void PlayStartupVideo()
    {
        if (PathNormalizer.bnn)
        {
            return;
        }

        bool useThemeFolder = bm.g;
        string videoPath = "";
        // A path already in bm.d wins; otherwise the StartupVideo setting is read from br.
        if (OptionStore.a(bm.d, "", false) != 0)
        {
            videoPath = bm.d;
        }
        else
        {
            try
            {
                string configured = br.a("StartupVideo", "");
                // When FileHelper.s accepts the setting, it is used as a folder and FileHelper.au
                // lists entries matching bm.bnw there. Any exception leaves videoPath empty for
                // the fallback below.
                if (FileHelper.s(ref configured))
                {
                    string folder;
                    if (OptionStore.a(TextHelper.ar(br.a("StartupVideo", ""), 1), "\\", false) == 0)
                    {
                        folder = TextHelper.ao(br.a("StartupVideo", ""), 1, TextHelper.ag(br.a("StartupVideo", "")) - 1);
                    }
                    else
                    {
                        folder = br.a("StartupVideo", "");
                    }

                    string[] videos = FileHelper.au(TextHelper.aq(folder, "/", Log.bof), "", bm.bnw, false, false);
                    if (videos.Length > 0)
                    {
                        TextHelper.az();
                        // The index is TextHelper.ba() times the last index, rounded by
                        // Convert.ToInt32. With 5 videos and 0.6 it is 2.4, giving videos[2]; a
                        // single video always gives index 0.
                        videoPath = videos[global::System.Convert.ToInt32(TextHelper.ba() * (videos.Length - 1))];
                    }
                }
            }
            catch (global::System.Exception)
            {
            }

            // With no pick, the setting itself is the path, joined to AppState.bnz first when bm.g
            // is set.
            if (OptionStore.a(videoPath, "", false) == 0)
            {
                if (!useThemeFolder)
                {
                    videoPath = br.a("StartupVideo", "");
                }
                else
                {
                    videoPath = TextHelper.aq(string.Concat(AppState.bnz, "\\", br.a("StartupVideo", "")), "\\\\", Log.bof);
                }
            }
        }

        // When Log.cji rejects the path, it is stored in bm.e and nothing plays.
        if (!Log.cji(videoPath))
        {
            bm.e = videoPath;
            return;
        }

        SplashBox.Visible = false;
        try
        {
            this.iy();
            SceneRenderer.es.v(0);
            bz.f();
            // Any result from bz.a other than 1 returns at once. The splash box is already hidden,
            // and the cleanup below does not run.
            if (bz.a(videoPath, global::System.IntPtr.Zero, true, true) != 1)
            {
                return;
            }

            // The frame eh is sized from the c and d values of bz.cjz(). The same size is used as
            // the source rectangle when drawing onto the AppState.fa by AppState.ez area.
            SceneRenderer.eu.cmz();
            SceneRenderer.eu.a(bz.cjz().c);
            SceneRenderer.eu.b(bz.cjz().d);
            int videoWidth = SceneRenderer.eu.a();
            int videoHeight = SceneRenderer.eu.b();
            eh frame = new eh(SceneRenderer.eu, DeviceContext.c);
            bz.cka();
            // The single & evaluates bz.a(false) on every pass, even when AppState.kr is already
            // set.
            while (!AppState.kr & bz.a(false) == 0)
            {
                try
                {
                    this.js(true);
                }
                catch (global::System.Exception)
                {
                }

                bz.a(ref frame, videoWidth, videoHeight, 0, false, false);
                SceneRenderer.es.aj(new global::System.Drawing.Rectangle(0, 0, AppState.fa, AppState.ez), frame, new global::System.Drawing.Rectangle(0, 0, videoWidth, videoHeight), 16777216);
                bam.h();
                _ = InputKeys.cn;
                // Each pass polls codes 1 to 143 through NativeMethods.ax. Any one returning
                // -32767 sets AppState.kr, which ends the loop at the next test.
                for (int key = 1; key <= 143; key++)
                {
                    if (NativeMethods.ax(key) == -32767)
                    {
                        AppState.kr = true;
                    }
                }

                rb(1);
                try
                {
                    this.jh(false);
                    this.ie(true, true, false);
                    // A minimized window ends playback only when AppState.im is set. An exception
                    // in these calls is logged with its stack trace and also stops playback.
                    if (AppState.im && base.WindowState == global::System.Windows.Forms.FormWindowState.Minimized)
                    {
                        break;
                    }

                    // A value waiting in ao.j moves to InputKeys.bf and is cleared, unless
                    // AppState.qs is set.
                    if (OptionStore.a(ao.j, "", false) != 0 && !AppState.qs)
                    {
                        InputKeys.bf = ao.j;
                        ao.j = "";
                    }
                }
                catch (global::System.Exception ex)
                {
                    Log.d(string.Concat(ex.Message, TextHelper.bqi, ex.StackTrace));
                    AppState.kr = true;
                }

                // When AppState.a() returns false, the loop is stopped through kr and AppState.ld
                // is also set.
                if (!AppState.a())
                {
                    AppState.kr = true;
                    AppState.ld = true;
                }
            }

            // The normal exit frees the frame, then calls d, g, a(1) and cjy(false) on bz, in that
            // order.
            SceneRenderer.a(ref frame);
            bz.d();
            bz.g();
            bz.a(1);
            bz.cjy(false);
        }
        catch (global::System.Exception)
        {
            // On an exception, each cleanup call has its own try, so one failing does not skip the
            // rest. The closing cjy(false) is not wrapped, so an error there reaches the caller.
            try
            {
                bz.d();
            }
            catch (global::System.Exception)
            {
            }

            try
            {
                bz.g();
            }
            catch (global::System.Exception)
            {
            }

            try
            {
                bz.a(1);
            }
            catch (global::System.Exception)
            {
            }

            bz.cjy(false);
        }
    }

    /// <summary>
    /// Loops forever and never returns, so the calling thread stays occupied. After a first
    /// rb(6000), each round calls DeviceContext.k.b() and clears AppState.au, then waits.
    /// </summary>
    void RunBackgroundLoop()
    {
        rb(6000);
        while (true)
        {
            if (DeviceContext.k != null)
            {
                try
                {
                    DeviceContext.k.b();
                    AppState.au = false;
                }
                catch (global::System.Exception)
                {
                }
            }

            // Each wait is rb with 9000 plus TextHelper.ba() times 5000, which is 11500 for 0.5.
            // Up to 120 waits run, but a null DeviceContext.k or a set AppState.au cuts the round
            // short. While k stays null, the outer loop skips the call and waits one interval at a
            // time.
            for (int wait = 1; wait <= 120; wait++)
            {
                rb(9000 + global::System.Convert.ToInt32(TextHelper.ba() * 5000f));
                if (DeviceContext.k == null || AppState.au)
                {
                    break;
                }
            }
        }
    }
}
