/*
 * Handles per-frame timing, screen resizing, crash reporting and handing download entries to two
 * background threads. SetScreenSize applies a changed size and then calls UpdateFrame, which
 * counts frames over roughly one-second windows and runs RunMainLoop. ReportCrash logs the stored
 * first exception and an optional later one, then either writes and starts a restart batch file or
 * opens the log viewer, and closes the form. QueueApiDownload and QueueMediaItem start the threads
 * running cg and ch on first use. They then alternate entries between the atn and ato lists,
 * blocking while the counters ath and ati are high.
 */
using System;
using System.IO;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// Returns Environment.TickCount unless atg is set. A failed read sets atg, so every later call
    /// returns 0 without trying again.
    /// </summary>
    public int ReadTickCount()
    {
        int num = 0;
        if (!atg)
        {
            try
            {
                num = Environment.TickCount;
                return num;
            }
            catch (Exception)
            {
                atg = true;
                return num;
            }
        }
        return num;
    }

    public void SetScreenSize(int width, int height)
    {
        // Resizing only runs when the size differs from AppState.ScreenWidth/ScreenHeight; the frame update below
        // runs on every call either way.
        if (width != AppState.ScreenWidth || height != AppState.ScreenHeight)
        {
            // Before the new size is stored, the current NotifierCore is handed this form through
            // ab and then cleared.
            if (AppHost.NotifierCore != null)
            {
                AppHost.NotifierCore.ab(this);
                AppHost.NotifierCore = null;
            }
            AppState.ScreenWidth = width;
            AppState.ScreenHeight = height;
            // The size is also copied into apd/ape and AppState.ly/lz, so every copy agrees before
            // iw(false, true, false) runs.
            apd = width;
            ape = height;
            AppState.ly = width;
            AppState.lz = height;
            iw(false, true, false);
        }
        // An exception from the frame is not rethrown. It is logged with its message and stack
        // trace, and both ExitRequested and lr are set.
        try
        {
            UpdateFrame();
        }
        catch (Exception ex)
        {
            Logger.h("Critical exception");
            Logger.h("RalveRix will exit");
            Logger.h(ex.Message);
            Logger.h(ex.StackTrace);
            AppState.ExitRequested = true;
            AppState.lr = true;
        }
    }

    public void UpdateFrame()
    {
        int num = ReadTickCount();
        // A new window starts after more than 999 ms, or on the first call while ie is 0. For
        // example, with ie=5000, num=6001 and id=58, d becomes "58/60" and id restarts at 0.
        if (num - AppState.ie > 999 || AppState.ie == 0)
        {
            AppState.ie = num;
            AppState.CurrentGameInfo.d = AppState.id + "/60";
            AppState.id = 0;
        }
        AppState.rf = false;
        // asp takes a second tick reading just before RunMainLoop, separate from the one used for
        // the window check.
        asp = ReadTickCount();
        RunMainLoop();
        // The count rises after the loop, so the frame that reset id is counted in the new window.
        AppState.id++;
    }

    /// <summary>
    /// AppState.ej must be set before this runs, because its Message and StackTrace are read
    /// unconditionally. The optional ex is only logged as the last exception.
    /// </summary>
    private void ReportCrash(Exception ex = null)
    {
        Logger.h("First Exception:");
        Logger.h(AppState.ej.Message);
        Logger.h(AppState.ej.StackTrace);
        // ti() runs when StringUtil.af returns above zero for either "SlimDX" or "sharpdx" in the
        // first exception's stack trace.
        if (StringUtil.af(StringUtil.aj(AppState.ej.StackTrace), StringUtil.aj("SlimDX")) > 0 || StringUtil.af(StringUtil.aj(AppState.ej.StackTrace), StringUtil.aj("sharpdx")) > 0)
        {
            ti();
        }
        if (ex != null)
        {
            Logger.h("Last Exception:");
            Logger.h(ex.Message);
            Logger.h(ex.StackTrace);
        }
        AppState.ExitRequested = true;
        // With the registry value cabpatch1 set to "1", a batch file is written that changes to
        // the program folder, pauses three times and starts ralverix.exe again. Otherwise the log
        // viewer opens.
        if (StringCompare.a(AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "software\\ralverix", "cabpatch1", "0").ToString(), "1", false) == 0)
        {
            StreamWriter streamWriter = new StreamWriter(File.Create(AppState.AppPath + "\\DATA\\runit.bat"), (System.Text.Encoding)all);
            streamWriter.WriteLine("");
            streamWriter.WriteLine(StringUtil.ao(AppState.AppPath, 2));
            streamWriter.WriteLine("cd \"" + AppState.AppPath + "\"");
            streamWriter.WriteLine("sleep");
            streamWriter.WriteLine("sleep");
            streamWriter.WriteLine("sleep");
            streamWriter.WriteLine("ralverix.exe");
            streamWriter.Flush();
            streamWriter.Close();
            streamWriter.Dispose();
            ProcessLauncher.a("\"" + AppState.AppPath + "\\DATA\\runit.bat\"", 0, false);
        }
        else
        {
            ProcessLauncher.a("\"" + AppState.AppPath + "\\showlog.exe\"", 3, false);
        }
        dp();
        dp();
        sk(100);
        dp();
        // A failure in NotifierCore.bc is swallowed, so the taskbar button is still restored and
        // the form still closes.
        try
        {
            AppHost.NotifierCore.bc();
        }
        catch (Exception)
        {
        }
        dp();
        SetTaskbarButtonVisible(true);
        Close();
    }

    public void QueueApiDownload(string entry)
    {
        // Both threads are created in one block guarded only by atl, so atm exists whenever atl
        // does. The 70 ms sleep follows their start.
        if (atl == null)
        {
            atl = new System.Threading.Thread(new System.Threading.ThreadStart(cg))
            {
                IsBackground = true,
                Priority = System.Threading.ThreadPriority.BelowNormal
            };
            atl.Start();
            atm = new System.Threading.Thread(new System.Threading.ThreadStart(ch))
            {
                IsBackground = true,
                Priority = System.Threading.ThreadPriority.BelowNormal
            };
            atm.Start();
            System.Threading.Thread.Sleep(70);
        }
        // array[1] is used for logging and status, so an entry needs at least one "|||" separator
        // or indexing throws.
        string[] array = StringUtil.av(entry, "|||");
        // atr flips on each call, so the first entry goes to atn, the second to ato, and so on.
        if (atr == 0)
        {
            atr = 1;
            // The wait starts only above 800 and lasts until the counter is 350 or less, polling
            // with sk(60). With ath=900, the status shows "Downloading media: 550".
            if (ath > 800)
            {
                Logger.a("Thread 1: Waiting for more downloads to complete", true);
                while (ath > 350)
                {
                    if (RuntimeFlags2.k)
                    {
                        AppState.qn = "Downloading media: " + (ath - 350).ToString();
                    }
                    // Shutdown (ExitRequested) abandons the wait, and the entry is not queued.
                    if (AppState.ExitRequested)
                    {
                        return;
                    }
                    sk(60);
                }
            }
            Logger.a("Thread 1: " + array[1], true);
            // atn entries pass through StringUtil.ar with the api2 prefix, while ato entries use
            // api3.
            atn.Add(StringUtil.ar(entry, "http://api.", "http://api2."));
        }
        else
        {
            atr = 0;
            if (ati > 800)
            {
                Logger.a("Thread 2: Waiting for more downloads to complete", true);
                while (ati > 350)
                {
                    if (RuntimeFlags2.k)
                    {
                        AppState.qn = "Downloading media: " + (ati - 350).ToString();
                    }
                    if (AppState.ExitRequested)
                    {
                        return;
                    }
                    sk(60);
                }
            }
            Logger.a("Thread 2: " + array[1], true);
            ato.Add(StringUtil.ar(entry, "http://api.", "http://api3."));
        }
        // qn is only updated while RuntimeFlags2.k is set.
        if (RuntimeFlags2.k)
        {
            AppState.qn = Path.GetFileNameWithoutExtension(array[1]);
        }
    }

    /// <summary>
    /// Clearing k after RunDownloadScan stops the queue methods from writing progress text into qn.
    /// </summary>
    private void FinishLoading()
    {
        RunDownloadScan();
        RuntimeFlags2.k = false;
    }

    public bool QueueMediaItem(string url, string destination, string option, string filePath)
    {
        if (atl == null)
        {
            atl = new System.Threading.Thread(new System.Threading.ThreadStart(cg))
            {
                IsBackground = true,
                Priority = System.Threading.ThreadPriority.BelowNormal
            };
            atl.Start();
            atm = new System.Threading.Thread(new System.Threading.ThreadStart(ch))
            {
                IsBackground = true,
                Priority = System.Threading.ThreadPriority.BelowNormal
            };
            atm.Start();
            System.Threading.Thread.Sleep(70);
        }
        // atv ends up holding StringUtil.aj of url plus destination either way; the comparison
        // only skips a redundant assignment.
        if (StringCompare.a(atv, StringUtil.aj(url + destination), false) != 0)
        {
            atv = StringUtil.aj(url + destination);
        }
        // atw alternates independently of atr, so media and API entries each keep their own
        // alternation.
        if (atw == 0)
        {
            atw = 1;
            // Media entries wait on the combined ath+ati: above 900 until 450 or less. With 500
            // each, the status shows "Waiting for downloads: 550".
            if (ati + ath > 900)
            {
                Logger.a("Thread 1: Waiting for more downloads to complete", true);
                while (ati + ath > 450)
                {
                    if (RuntimeFlags2.k)
                    {
                        AppState.qn = "Waiting for downloads: " + (ati + ath - 450).ToString();
                    }
                    if (AppState.ExitRequested)
                    {
                        // Abandoning the wait on exit still returns true; the method never returns
                        // false.
                        return true;
                    }
                    sk(60);
                }
            }
            Logger.a("Thread 1: " + filePath, true);
            // The record puts filePath second, matching the array[1] field that QueueApiDownload
            // reads from its entries.
            atn.Add(url + "|||" + filePath + "|||" + destination + "|||" + option + "|||");
        }
        else
        {
            atw = 0;
            if (ati + ath > 900)
            {
                Logger.a("Thread 2: Waiting for more downloads to complete", true);
                while (ati + ath > 450)
                {
                    if (RuntimeFlags2.k)
                    {
                        AppState.qn = "Waiting for downloads: " + (ati + ath - 450).ToString();
                    }
                    if (AppState.ExitRequested)
                    {
                        return true;
                    }
                    sk(60);
                }
            }
            Logger.a("Thread 2: " + filePath, true);
            ato.Add(url + "|||" + filePath + "|||" + destination + "|||" + option + "|||");
        }
        if (RuntimeFlags2.k)
        {
            AppState.qn = Path.GetFileNameWithoutExtension(filePath);
        }
        return true;
    }
}
