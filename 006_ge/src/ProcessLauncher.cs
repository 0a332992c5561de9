using System;
using System.Collections;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#pragma warning disable 162, 164, 219, 414

/// <summary>
/// Starts programs (VB Shell), replaces [tokens] in command lines, and reads the run flags the
/// command line sets. MediaHelper is the same class seen from the artwork files.
/// </summary>
internal class ProcessLauncher
{
    /// <summary>-background: runs without showing the menu.</summary>
    public static bool bpn;

    /// <summary>-dontuploadlist.</summary>
    public static bool bpp;

    public static bool bpq;

    public static bool bpr;

    public static bool q;

    public static bool IsRunning;

    public static bool GameRunning;

    public static bool UseUtf8;

    public static bool MediaDisabled;

    /// <summary>
    /// VB Shell: runs a command line ("program" args, or program args) with an AppWinStyle window
    /// style and returns the process id; with wait set it waits for the exit and returns 0.
    /// </summary>
    public static int a(string command, int style, bool wait)
    {
        command = command.Trim();
        string file;
        string arguments = "";
        if (command.StartsWith("\""))
        {
            int end = command.IndexOf('"', 1);
            file = end < 0 ? command.Substring(1) : command.Substring(1, end - 1);
            if (end >= 0) arguments = command.Substring(end + 1).Trim();
        }
        else
        {
            int space = command.IndexOf(' ');
            file = space < 0 ? command : command.Substring(0, space);
            if (space >= 0) arguments = command.Substring(space + 1).Trim();
        }
        // As on Windows, a batch file is run by the command shell.
        if (file.EndsWith(".bat", StringComparison.OrdinalIgnoreCase) || file.EndsWith(".cmd", StringComparison.OrdinalIgnoreCase))
        {
            arguments = ("/c \"" + file + "\" " + arguments).Trim();
            file = "cmd.exe";
        }
        // As on Windows, a program named without a folder is looked for first where the front end was started from.
        string besideProgram = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        if (!System.IO.Path.IsPathRooted(file) && System.IO.File.Exists(besideProgram)) file = besideProgram;
        ProcessStartInfo info = new ProcessStartInfo(file, arguments);
        info.UseShellExecute = false;
        switch (style)
        {
            case 0: info.WindowStyle = ProcessWindowStyle.Hidden; info.CreateNoWindow = true; break;
            case 2: case 6: info.WindowStyle = ProcessWindowStyle.Minimized; break;
            case 3: info.WindowStyle = ProcessWindowStyle.Maximized; break;
            default: info.WindowStyle = ProcessWindowStyle.Normal; break;
        }
        using (Process process = Process.Start(info))
        {
            if (!wait) return process.Id;
            process.WaitForExit();
            return 0;
        }
    }

    public static int Run(string command, int style, bool wait) => a(command, style, wait);

    /// <summary>Replaces every find in text, ignoring case, as VB Replace with text compare.</summary>
    public static string a(string text, string find, string replacement)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(find)) return text ?? "";
        return Regex.Replace(text, Regex.Escape(find), (replacement ?? "").Replace("$", "$$"), RegexOptions.IgnoreCase);
    }

    public static string ReplaceToken(string text, string find, string replacement) => a(text, find, replacement);

    public static string ReplaceText(string text, string find, string replacement) => a(text, find, replacement);

    /// <summary>True while the window with this handle is the active form.</summary>
    public static bool a(IntPtr handle) => Form.ActiveForm != null && Form.ActiveForm.Handle == handle;

    public static bool cgb(string value) => ValueConverters.ParseBool(value);

    public static bool ParseBool(string value) => ValueConverters.ParseBool(value);

    public static bool ToBoolean(string value) => ValueConverters.ParseBool(value);

    public static bool ToBool(string value) => ValueConverters.ParseBool(value);

    public static bool IsTrue(object value) => value is string text ? ValueConverters.ParseBool(text) : Convert.ToBoolean(value);

    public static double a(string value) => ValueConverters.ParseDouble(value);

    public static double ParseNumber(string value) => ValueConverters.ParseDouble(value);

    public static double ToNumber(string value) => ValueConverters.ParseDouble(value);

    public static double ToDouble(object value) => Convert.ToDouble(value);

    /// <summary>The text made fit for a file name.</summary>
    public static string cga(string text) => ArtworkResolver.RemoveReservedChars(text);

    public static string c(string text) => ArtworkResolver.RemoveReservedChars(text);

    public static string cgc(string text) => ArtworkResolver.RemoveReservedChars(text);

    /// <summary>A title without its version suffix.</summary>
    public static string CleanTitle(string title) => new FileNameMatcher().StripVersion(title);

    public static string GetTitle(string title) => new FileNameMatcher().StripVersion(title);

    /// <summary>The visible windows as "title--||--handle".</summary>
    public static ArrayList cgd()
    {
        ArrayList windows = new ArrayList();
        foreach (Process process in Process.GetProcesses())
        {
            try
            {
                if (process.MainWindowHandle != IntPtr.Zero)
                    windows.Add(process.MainWindowTitle + "--||--" + process.MainWindowHandle.ToInt64());
            }
            catch (Exception)
            {
            }
        }
        return windows;
    }

    public static void cgf(IntPtr handle) => StringUtil.i(handle);

    /// <summary>A Remote Desktop session.</summary>
    public static bool i() => SystemInformation.TerminalServerSession;

    /// <summary>Hosted by another program (background mode): no desktop cover, no shutdown entries.</summary>
    public static bool g() => bpn;

    public static bool IsHostedMode() => bpn;

    public static bool b() => bpn;
}
