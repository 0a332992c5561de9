using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

internal sealed class LauncherUtils
{
    /// <summary>
    /// Turns every comma into a period and then parses with the invariant culture, so "3,5" and
    /// "3.5" both give 3.5. Text that has both separators, such as "1,234.5", becomes "1.234.5" and
    /// fails to parse. Any failure returns 0.0, including a null argument, where the Replace call
    /// throws, so callers cannot tell a parse failure from a real zero.
    /// </summary>
    public static double ParseDoubleCommaDecimal(string value)
    {
        double result;
        try
        {
            result = double.Parse(value.Replace(",", "."), CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            result = 0.0;
        }
        return result;
    }

    /// <summary>
    /// Parses with the invariant culture and no comma conversion. The default number style for this
    /// overload allows thousands separators, so "3,5" reads as 35 rather than 3.5. Any exception,
    /// null included, gives 0.0.
    /// </summary>
    public static double ParseDoubleInvariant(string value)
    {
        double result;
        try
        {
            result = double.Parse(value, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            result = 0.0;
        }
        return result;
    }

    /// <summary>
    /// Same comma-to-period conversion as ParseDoubleCommaDecimal, but it works on the object's
    /// ToString text. A null object throws inside the try and gives 0.0, as does any value whose
    /// text is not numeric.
    /// </summary>
    public static double ParseObjectDouble(object value)
    {
        double result;
        try
        {
            result = double.Parse(value.ToString().Replace(",", "."), CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            result = 0.0;
        }
        return result;
    }

    /// <summary>
    /// Each listed character is passed to ArrayUtil.aq with an empty replacement, and each call's
    /// result feeds the next, ending with the period. Spaces, brackets, parentheses, underscores
    /// and hyphens are not in this list, unlike the Strip methods below.
    /// </summary>
    public static string RemoveFileNameSymbols(string name)
    {
        name = ArrayUtil.aq(name, "/", "");
        name = ArrayUtil.aq(name, "\\", "");
        name = ArrayUtil.aq(name, "!", "");
        name = ArrayUtil.aq(name, "?", "");
        name = ArrayUtil.aq(name, ",", "");
        name = ArrayUtil.aq(name, "#", "");
        name = ArrayUtil.aq(name, "@", "");
        name = ArrayUtil.aq(name, "$", "");
        name = ArrayUtil.aq(name, "\u00A3", "");
        name = ArrayUtil.aq(name, "&", "");
        name = ArrayUtil.aq(name, "{", "");
        name = ArrayUtil.aq(name, "}", "");
        name = ArrayUtil.aq(name, "~", "");
        name = ArrayUtil.aq(name, "\u00AC", "");
        name = ArrayUtil.aq(name, "\"", "");
        name = ArrayUtil.aq(name, "%", "");
        name = ArrayUtil.aq(name, "*", "");
        name = ArrayUtil.aq(name, "^", "");
        name = ArrayUtil.aq(name, ">", "");
        name = ArrayUtil.aq(name, "<", "");
        name = ArrayUtil.aq(name, "+", "");
        name = ArrayUtil.aq(name, "=", "");
        name = ArrayUtil.aq(name, "|", "");
        name = ArrayUtil.aq(name, "'", "");
        name = ArrayUtil.aq(name, ":", "");
        return ArrayUtil.aq(name, ".", "");
    }

    /// <summary>
    /// Builds lines one character at a time, adding to lineWidth the Width of the ListMode.v entry
    /// that ArrayUtil.s selects for each character. A break is taken once left + lineWidth reaches
    /// right minus a quarter of the Width of the "W" entry. For example, with left 10, right 210
    /// and a "W" width of 20, the limit is 205, so characters are appended freely while lineWidth
    /// is below 195. Any exception ends wrapping, and the lines gathered so far are returned.
    /// AppState.PlayQueue is cleared on every call, before the empty-text check.
    /// </summary>
    public static string[] WrapTextToLines(int left, int right, string text, int unique = -1)
    {
        ArrayList lines = new ArrayList();
        try
        {
            AppState.PlayQueue.Clear();
            // Text that ArrayUtil.ax turns into an empty string gives a single empty line, not an
            // empty array.
            if (TextComparer.CompareStrings(ArrayUtil.ax(text), "", false) == 0)
            {
                return new string[]
                {
                    ""
                };
            }
            int length = ArrayUtil.ag(text);
            string line = "";
            int lineWidth = 0;
            for (int position = 1; position <= length; position++)
            {
                // Below the limit the character is simply appended. At or past the limit, the
                // current character is still appended and a break point is then looked for.
                if (left + lineWidth < right - Convert.ToInt32(ListMode.v[ArrayUtil.s("W")].Width / 4.0))
                {
                    line += ArrayUtil.ao(text, position, 1);
                }
                else
                {
                    // noSpace becomes true only when the backward scan of line reaches its first
                    // character without finding a space. In that case the line is kept whole and
                    // broken mid-word.
                    bool noSpace = false;
                    line += ArrayUtil.ao(text, position, 1);
                    // textSpace walks back through the whole text from the current position to the
                    // nearest space. If none is found it ends at 0.
                    int textSpace = position;
                    while (textSpace >= 1)
                    {
                        if (TextComparer.CompareStrings(ArrayUtil.ao(text, textSpace, 1), " ", false) == 0)
                        {
                            break;
                        }
                        textSpace += -1;
                    }
                    int lineSpace = ArrayUtil.ag(line);
                    while (lineSpace >= 1)
                    {
                        if (TextComparer.CompareStrings(ArrayUtil.ao(line, lineSpace, 1), " ", false) == 0)
                        {
                            break;
                        }
                        if (lineSpace == 1)
                        {
                            noSpace = true;
                        }
                        lineSpace--;
                    }
                    // When line holds a space, it is cut at that space, and position is rewound to
                    // the matching space in the text so the loop restarts with the word that did
                    // not fit. A space at position 1 or no space at all leaves position unchanged.
                    if (!noSpace)
                    {
                        line = ArrayUtil.ao(line, 1, lineSpace);
                        if (textSpace > 1)
                        {
                            position = textSpace;
                        }
                    }
                    // Lines that become empty after ArrayUtil.ax are dropped rather than added as
                    // blank entries.
                    if (TextComparer.CompareStrings(ArrayUtil.ax(line), "", false) != 0)
                    {
                        lines.Add(ArrayUtil.ax(line));
                    }
                    lineWidth = 0;
                    line = "";
                }
                // This runs after a break too, so the Width of the character at the possibly
                // rewound position, often the space itself, is counted toward the new line before
                // position advances.
                lineWidth += ListMode.v[ArrayUtil.s(ArrayUtil.ao(text, position, 1))].Width;
            }
            // Whatever remains after the last character becomes the final line, subject to the
            // same empty check.
            if (TextComparer.CompareStrings(ArrayUtil.ax(line), "", false) != 0)
            {
                lines.Add(ArrayUtil.ax(line));
            }
        }
        catch (Exception)
        {
        }
        return (string[])lines.ToArray(typeof(string));
    }

    /// <summary>
    /// Removes punctuation and symbols with plain string.Replace but keeps spaces and parentheses.
    /// For example "Zelda: Link's (USA)" becomes "Zelda Links (USA)". A null argument returns an
    /// empty string.
    /// </summary>
    public static string StripTitleSymbols(string text)
    {
        return !(text == null) ? text.Replace(".", "").Replace("/", "").Replace("\\", "").Replace("[", "").Replace("]", "").Replace("!", "").Replace("@", "").Replace("?", "").Replace("|", "").Replace("'", "").Replace("*", "").Replace(">", "").Replace("<", "").Replace("`", "").Replace("\u00AC", "").Replace("\"", "").Replace("\u00A3", "").Replace("$", "").Replace("%", "").Replace("^", "").Replace("&", "").Replace("_", "").Replace("-", "").Replace("+", "").Replace("=", "").Replace("}", "").Replace("{", "").Replace("#", "").Replace("~", "").Replace(";", "").Replace(":", "").Replace(",", "").Replace("|", "") : "";
    }

    /// <summary>
    /// Same as StripTitleSymbols but also removes spaces and parentheses, so "Zelda: Link's (USA)"
    /// becomes "ZeldaLinksUSA". Null gives an empty string.
    /// </summary>
    public static string StripNameSymbols(string text)
    {
        return !(text == null) ? text.Replace(".", "").Replace("/", "").Replace("\\", "").Replace(" ", "").Replace("[", "").Replace("]", "").Replace("(", "").Replace(")", "").Replace("!", "").Replace("@", "").Replace("?", "").Replace("|", "").Replace("'", "").Replace("*", "").Replace(">", "").Replace("<", "").Replace("`", "").Replace("\u00AC", "").Replace("\"", "").Replace("\u00A3", "").Replace("$", "").Replace("%", "").Replace("^", "").Replace("&", "").Replace("_", "").Replace("-", "").Replace("+", "").Replace("=", "").Replace("}", "").Replace("{", "").Replace("#", "").Replace("~", "").Replace(";", "").Replace(":", "").Replace(",", "").Replace("|", "") : "";
    }

    /// <summary>
    /// Thread.Sleep throws for negative values other than -1, which means an infinite wait. That
    /// exception is swallowed here, so a bad value returns at once, while -1 blocks the thread
    /// forever.
    /// </summary>
    public static void SleepMilliseconds(int milliseconds)
    {
        try
        {
            Thread.Sleep(milliseconds);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The checked flag is set before the probe, so DosDeviceNative.bi(86) is called at most once
    /// per process. An exception there leaves metric at 0 and caches false. Any nonzero return is
    /// treated as true.
    /// </summary>
    public static bool IsRemoteSession()
    {
        bool result;
        if (LauncherUtils.RemoteSessionChecked)
        {
            result = LauncherUtils.IsRemoteSession2;
        }
        else
        {
            LauncherUtils.RemoteSessionChecked = true;
            int metric = 0;
            try
            {
                metric = DosDeviceNative.bi(86);
            }
            catch (Exception)
            {
            }
            if (metric != 0)
            {
                LauncherUtils.IsRemoteSession2 = true;
                result = true;
            }
            else
            {
                LauncherUtils.IsRemoteSession2 = false;
                result = false;
            }
        }
        return result;
    }

    public static bool IsLegacyCheckDisabled()
    {
        return false;
    }

    /// <summary>
    /// Major versions below 6 are false. Otherwise "major.minor" is parsed as a number: 6.2 and
    /// 10.0 reach 6.2 and return true, while 6.0 and 6.1 fall through to the DosDeviceNative.t
    /// probe. Nothing is cached, so the probe runs on every call for those versions.
    /// </summary>
    public static bool IsWindows8OrLater()
    {
        bool result;
        if (Environment.OSVersion.Version.Major < 6)
        {
            result = false;
        }
        else if (LauncherUtils.ParseDoubleCommaDecimal(Environment.OSVersion.Version.Major.ToString() + "." + Environment.OSVersion.Version.Minor.ToString()) >= 6.2)
        {
            result = true;
        }
        else
        {
            int enabled = 0;
            try
            {
                // A nonzero value written through the ref argument means true. An exception from
                // the call means false.
                DosDeviceNative.t(ref enabled);
                result = enabled != 0;
            }
            catch (Exception)
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns true at the first process whose name, after ArrayUtil.ah, equals one of the four
    /// listed strings, with or without ".exe". Any exception during enumeration yields false, so a
    /// failure reads as not running.
    /// </summary>
    public static bool IsKodiRunning()
    {
        try
        {
            Process[] processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                if (TextComparer.CompareStrings(ArrayUtil.ah(process.ProcessName), "xbmc.exe", false) == 0 || TextComparer.CompareStrings(ArrayUtil.ah(process.ProcessName), "xbmc", false) == 0)
                {
                    return true;
                }
                if (TextComparer.CompareStrings(ArrayUtil.ah(process.ProcessName), "kodi.exe", false) == 0 || TextComparer.CompareStrings(ArrayUtil.ah(process.ProcessName), "kodi", false) == 0)
                {
                    return true;
                }
            }
        }
        catch (Exception)
        {
        }
        return false;
    }

    public static bool IsDisabledCheck()
    {
        // default(bool) is false, so this always returns false.
        bool result = default;
        return result;
    }

    /// <summary>
    /// Returns the cached CodecResult once CodecChecked is set. Otherwise it delegates to
    /// TryMarkCodecChecked, which sets the flag.
    /// </summary>
    public static bool IsCodecInstalledCached()
    {
        bool result;
        if (LauncherUtils.CodecChecked)
        {
            result = LauncherUtils.CodecResult;
        }
        else
        {
            result = LauncherUtils.TryMarkCodecChecked();
        }
        return result;
    }

    /// <summary>
    /// The first call marks the check as done and returns false. Every later call, from here or
    /// from IsCodecInstalledCached, returns whatever CodecResult holds.
    /// </summary>
    public static bool TryMarkCodecChecked()
    {
        bool result;
        if (LauncherUtils.CodecChecked)
        {
            result = LauncherUtils.CodecResult;
        }
        else
        {
            LauncherUtils.CodecChecked = true;
            result = false;
        }
        return result;
    }

    /// <summary>
    /// FfdshowChecked is set before probing, so the folder tests run once per process and their
    /// answer, or false after an exception, is reused.
    /// </summary>
    public static bool IsFfdshowOrLavInstalled()
    {
        if (LauncherUtils.FfdshowChecked)
        {
            return LauncherUtils.FfdshowInstalled;
        }
        LauncherUtils.FfdshowChecked = true;
        try
        {
            // The non-short-circuit | operator makes all four DebugLog.b calls run, covering the
            // ffdshow and lav filters folders under both program-files roots. TryMarkCodecChecked
            // is consulted only when all four are false, and it also sets CodecChecked as a side
            // effect.
            if ((DebugLog.b(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\ffdshow") | DebugLog.b(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\lav filters") | DebugLog.b(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\ffdshow") | DebugLog.b(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\lav filters")) || LauncherUtils.TryMarkCodecChecked())
            {
                LauncherUtils.FfdshowInstalled = true;
                return true;
            }
        }
        catch (Exception)
        {
        }
        LauncherUtils.FfdshowInstalled = false;
        return false;
    }

    /// <summary>
    /// Month, day, hour, minute and second are each prefixed with "0" and passed with a length of 2
    /// to ArrayUtil.ar. The parts are joined as year, "-", month, "-", day, space, hour, ":",
    /// minute, ":", second.
    /// </summary>
    public static string FormatDateTimeStamp(DateTime time)
    {
        return ValueConverters.IntToString(time.Year) + "-" + ArrayUtil.ar("0" + time.Month.ToString(), 2) + "-" + ArrayUtil.ar("0" + time.Day.ToString(), 2) + " " + ArrayUtil.ar("0" + time.Hour.ToString(), 2) + ":" + ArrayUtil.ar("0" + time.Minute.ToString(), 2) + ":" + ArrayUtil.ar("0" + time.Second.ToString(), 2);
    }

    /// <summary>
    /// Compares the handle from DosDeviceNative.ar() with the argument as 64-bit integers, so the
    /// test is by handle value.
    /// </summary>
    public static bool IsForegroundWindow(IntPtr handle)
    {
        bool result;
        if (DosDeviceNative.ar().ToInt64() == handle.ToInt64())
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Both thread values are read first. When they differ, the DosDeviceNative.at and cd(handle,
    /// 5) calls are wrapped by DosDeviceNative.@as with true before and false after, using the same
    /// two values both times, so the pairing must stay balanced. When they match, only at and cd
    /// run. The @ prefix is needed because "as" is a C# keyword.
    /// </summary>
    public static void ForceForegroundWindow(IntPtr handle)
    {
        uint foregroundThread = DosDeviceNative.ap(DosDeviceNative.ar(), IntPtr.Zero);
        uint currentThread = DosDeviceNative.aq();
        if (foregroundThread != currentThread)
        {
            DosDeviceNative.@as(foregroundThread, currentThread, true);
            DosDeviceNative.at(handle);
            DosDeviceNative.cd(handle, 5);
            DosDeviceNative.@as(foregroundThread, currentThread, false);
            return;
        }
        DosDeviceNative.at(handle);
        DosDeviceNative.cd(handle, 5);
    }

    /// <summary>
    /// Reads the WinForms TerminalServerSession property on every call, with no caching, unlike
    /// IsRemoteSession. It stores the answer in IsTerminalSession each time, and an exception
    /// stores and returns false.
    /// </summary>
    public static bool IsTerminalServerSession()
    {
        try
        {
            if (SystemInformation.TerminalServerSession)
            {
                LauncherUtils.IsTerminalSession = true;
                return true;
            }
        }
        catch (Exception)
        {
        }
        LauncherUtils.IsTerminalSession = false;
        return false;
    }

    /// <summary>
    /// Returns the shared WindowTitles list itself, not a copy. A caller still holding an earlier
    /// result sees it cleared and refilled by the next call. On an exception a new empty list is
    /// returned instead.
    /// </summary>
    public static ArrayList GetOpenWindowTitles()
    {
        LauncherUtils.WindowTitles.Clear();
        ArrayList result;
        try
        {
            // The callback delegate is created once and kept in a static field, so every
            // enumeration reuses the same instance and it stays reachable while the class is
            // loaded.
            if (!LauncherUtils.WindowCallbackCreated)
            {
                LauncherUtils.WindowCallback = new DosDeviceNative.WindowEnumCallback(AddWindowTitle);
                LauncherUtils.WindowCallbackCreated = true;
            }
            DosDeviceNative.af(LauncherUtils.WindowCallback, 0);
            result = LauncherUtils.WindowTitles;
        }
        catch (Exception)
        {
            result = new ArrayList();
        }
        return result;
    }

    /// <summary>
    /// Adds one entry per handle in the form title + "--||--" + handle, for example
    /// "Untitled--||--65552", so callers can split off the handle. It returns false only when
    /// reading or adding the title throws. The buffer capacity of 255 is also passed as the length
    /// limit.
    /// </summary>
    private static bool AddWindowTitle(int handle, int lParam)
    {
        StringBuilder title = new StringBuilder(255);
        try
        {
            DosDeviceNative.by((IntPtr)handle, title, 255);
            LauncherUtils.WindowTitles.Add(title.ToString() + "--||--" + handle.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Takes a whole command line and splits it into a file name and arguments. windowStyle 0 and 6
    /// start hidden with no window, 1 normal, 2 minimized, 3 maximized, and any other value normal.
    /// Exceptions from Process.Start are not caught and reach the caller. The process id is
    /// returned, after the process exits when waitForExit is true.
    /// </summary>
    public static int StartProcess(string command, short windowStyle = 1, bool waitForExit = false)
    {
        command = ArrayUtil.ax(command);
        Process process = new Process();
        string fileName = command;
        string arguments = "";
        if (windowStyle == 0)
        {
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
        }
        else if (windowStyle == 1)
        {
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
        }
        else if (windowStyle == 3)
        {
            process.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
        }
        else if (windowStyle == 2)
        {
            process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
        }
        else if (windowStyle == 6)
        {
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
        }
        else
        {
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
        }
        bool quoted = false;
        // The quoted form applies when the first character is a double quote and the value
        // ArrayUtil.ad(2, command, "\"") is above 2 and no greater than the command length. That
        // value marks the end of the file name, quotes included, and arguments start one after it.
        if (TextComparer.CompareStrings(ArrayUtil.ao(command, 1, 1), "\"", false) == 0 & ArrayUtil.ad(2, command, "\"") > 2 & ArrayUtil.ad(2, command, "\"") <= ArrayUtil.ag(command))
        {
            fileName = ArrayUtil.ax(ArrayUtil.ao(command, 1, ArrayUtil.ad(2, command, "\"")));
            if (ArrayUtil.ad(2, command, "\"") < ArrayUtil.ag(command))
            {
                arguments = ArrayUtil.ax(ArrayUtil.an(command, ArrayUtil.ad(2, command, "\"") + 1));
            }
            quoted = true;
        }
        else
        {
            // Finds the ".bat" and ".exe" positions and keeps ".exe" when ".bat" is absent or
            // ".exe" comes first, so the earlier extension wins.
            int extensionPos = ArrayUtil.ae(ArrayUtil.ah(command), ".bat");
            if (extensionPos == 0 || (ArrayUtil.ae(ArrayUtil.ah(command), ".exe") < extensionPos && ArrayUtil.ae(ArrayUtil.ah(command), ".exe") > 0))
            {
                extensionPos = ArrayUtil.ae(ArrayUtil.ah(command), ".exe");
            }
            // The split is applied only when five characters fit past the extension position and
            // the first space, as ArrayUtil.ae reports it, lies at or after that position. After
            // the += 5, the file name takes extensionPos - 2 characters, three more than the
            // position found, and it is used only if the command starts with it.
            if (extensionPos > 0 && extensionPos + 5 <= ArrayUtil.ag(command) && ArrayUtil.ae(command, " ") >= extensionPos)
            {
                extensionPos += 5;
                if (ArrayUtil.ae(ArrayUtil.ax(ArrayUtil.ah(command)), ArrayUtil.ah(ArrayUtil.ax(ArrayUtil.ao(command, 1, extensionPos - 2)))) == 1)
                {
                    arguments = ArrayUtil.ax(ArrayUtil.an(command, extensionPos));
                    fileName = ArrayUtil.ax(ArrayUtil.ao(command, 1, extensionPos - 2));
                }
            }
        }
        // Fallback for unquoted commands that still have no arguments but contain a space: the
        // pieces from ArrayUtil.au(command, "[]") become the file name, then the rest joined with
        // single spaces.
        if (TextComparer.CompareStrings(arguments, "", false) == 0 & ArrayUtil.ae(command, " ") > 0 & !quoted)
        {
            string[] parts = ArrayUtil.au(command, "[]");
            fileName = parts[0];
            int lastIndex = ArrayUtil.bi(parts);
            for (int i = 1; i <= lastIndex; i++)
            {
                if (TextComparer.CompareStrings(arguments, "", false) != 0)
                {
                    arguments += " ";
                }
                arguments += parts[i];
            }
        }
        // Style 0 also sets CreateNoWindow here, after parsing, which matches what style 6 sets in
        // the branch above.
        if (windowStyle == 0)
        {
            process.StartInfo.CreateNoWindow = true;
        }
        process.StartInfo.FileName = fileName;
        process.StartInfo.Arguments = arguments;
        process.Start();
        if (waitForExit)
        {
            process.WaitForExit();
        }
        return process.Id;
    }

    /// <summary>
    /// Each pass finds the match using the ArrayUtil.ah form of both strings, copies the
    /// original-cased text at that spot, and replaces every exact occurrence of that copy.
    /// Differently cased variants are then handled on later passes. The cap stops after 5001 passes
    /// when newString itself reintroduces the search text, for example replacing "ab" with "xaby".
    /// </summary>
    public static string ReplaceAllOccurrences(string str, string replaceText, string newString)
    {
        int iterations = 0;
        string search = ArrayUtil.ah(replaceText);
        while (ArrayUtil.ah(str).Contains(search))
        {
            iterations++;
            int startIndex = ArrayUtil.ae(ArrayUtil.ah(str), search);
            string searchString = ArrayUtil.ao(str, startIndex, search.Length);
            str = str.Replace(searchString, newString);
            if (iterations > 5000)
            {
                break;
            }
        }
        return str;
    }

    public static string RemoveVersionText(string text)
    {
        // Null and empty input give an empty string. Otherwise a lowercase "v" followed by digit
        // groups, as in "Game v1.2b", is removed first and double spaces are collapsed once. Then
        // a non-word character, "Rev" or "rev", an optional separator and a number are removed, so
        // "Sonic Rev 2" becomes "Sonic".
        return !(text == null) ? (!(TextComparer.CompareStrings(text, "", false) != 0) ? "" : Regex.Replace(Regex.Replace(Regex.Replace(text, "v[0-9]+.[0-9]+[a-z]?", "").Replace("  ", " "), "[ ]$+", ""), "(\\W(Rev|rev)(|\\W))(\\d+\\.?\\d*[a-z]*)", "").Replace("  ", " ")) : "";
    }

    /// <summary>
    /// Accepts only "true", "on", "yes" and "1", compared after ArrayUtil.ah. Anything else,
    /// including null-derived or unknown text, returns false.
    /// </summary>
    public static bool IsTruthyString(string text)
    {
        bool result;
        string value = ArrayUtil.ah(text);
        if (TextComparer.CompareStrings(value, "true", false) == 0 || TextComparer.CompareStrings(value, "on", false) == 0 || TextComparer.CompareStrings(value, "yes", false) == 0 || TextComparer.CompareStrings(value, "1", false) == 0)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    public static int BoolToInt(bool value)
    {
        int result;
        if (value)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Results are cached per index and key pair, so a repeated call returns CachedResultPath, an
    /// empty miss included, without touching the database or disk. The cache keys are updated
    /// before the lookup starts. A video match for the record's title takes priority over the
    /// screenshot file, and exceptions from the query helper or Directory.GetDirectories are not
    /// caught.
    /// </summary>
    public static string FindGameScreenshotPath(int index, string key, string title)
    {
        if (index == LauncherUtils.CachedKeyId & TextComparer.CompareStrings(key, LauncherUtils.CachedKeyText, false) == 0)
        {
            return LauncherUtils.CachedResultPath;
        }
        LauncherUtils.CachedKeyId = index;
        LauncherUtils.CachedKeyText = key;
        string connectionString = "Driver={Microsoft Access Driver (*.mdb, *.accdb)};Dbq=" + AppSettings.az[index].cy;
        long gameId;
        // Only the parsed long is concatenated into the query, so the SQL text carries nothing
        // from the key except a number. NumberStyles.Integer allows surrounding white space and a
        // leading sign. An empty split or a non-numeric first element returns and caches an empty
        // string.
        if (ArrayUtil.bi(ArrayUtil.au(key, "[]")) == 0 || !long.TryParse(ArrayUtil.au(key, "[]")[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out gameId))
        {
            LauncherUtils.CachedResultPath = "";
            return "";
        }
        string cmdText = "Select ScrnshotFilename, Games.Name from games where ga_id=" + gameId.ToString(CultureInfo.InvariantCulture);
        // The connection is reopened only when the normalized connection string changes. The old
        // connection's Close and Dispose each sit in their own try, so a failing Close still lets
        // Dispose run. LastConnectionString is updated only after Open succeeds, so a failed open
        // is retried on the next call.
        if (TextComparer.CompareStrings(ArrayUtil.ah(ArrayUtil.ax(connectionString)), ArrayUtil.ah(ArrayUtil.ax(LauncherUtils.LastConnectionString)), false) != 0)
        {
            try
            {
                if (TextComparer.CompareStrings(LauncherUtils.LastConnectionString, "", false) != 0)
                {
                    try
                    {
                        DatabaseHelper.bog.Close();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        DatabaseHelper.bog.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
                DatabaseHelper.bog = new OdbcConnection(connectionString);
                DatabaseHelper.bog.Open();
                LauncherUtils.LastConnectionString = ArrayUtil.ah(connectionString);
            }
            catch (Exception)
            {
                LauncherUtils.CachedResultPath = "";
                return "";
            }
        }
        DataTable dataTable = DatabaseHelper.a(DatabaseHelper.bog, cmdText);
        if (dataTable.Rows.Count == 0)
        {
            LauncherUtils.CachedResultPath = "";
            return "";
        }
        // The title used from here on comes from the second column of the first row, not from the
        // argument.
        title = dataTable.Rows[0][1].ToString();
        // Video matching runs only when the entry's AppSettings.az[index].ax value and the title
        // are both non-empty. Each variant tries "mp4" first, then "avi".
        if (TextComparer.CompareStrings(AppSettings.az[index].ax, "", false) != 0 && TextComparer.CompareStrings(title, "", false) != 0)
        {
            string textBeforeClean = title;
            string videoPath;
            while (true)
            {
                // Steps that reassign title carry their change into every later step. The "+" to
                // "-" rewrite and the moves of ", the" to the front and "the " to the end build on
                // each other, while the variant with both forms of "the" removed goes into
                // newString and leaves title alone.
                title = title.ToLower();
                videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "mp4");
                if (TextComparer.CompareStrings(videoPath, "", false) == 0)
                {
                    videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "avi");
                }
                if (TextComparer.CompareStrings(videoPath, "", false) == 0 & ArrayUtil.ae(title, "+") > 0)
                {
                    title = ArrayUtil.aq(title, "+", "-");
                    videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "mp4");
                    if (TextComparer.CompareStrings(videoPath, "", false) == 0)
                    {
                        videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "avi");
                    }
                }
                if (TextComparer.CompareStrings(videoPath, "", false) == 0 & (ArrayUtil.ae(title, "the ") > 0 | ArrayUtil.ae(title, ", the") > 0))
                {
                    string newString = ArrayUtil.aq(title, "the ", "");
                    newString = ArrayUtil.aq(newString, ", the", "");
                    videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(newString, ""), "mp4");
                    if (TextComparer.CompareStrings(videoPath, "", false) == 0)
                    {
                        videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(newString, ""), "avi");
                    }
                }
                if (TextComparer.CompareStrings(videoPath, "", false) == 0 & ArrayUtil.ae(title, ", the") > 0)
                {
                    title = "the " + ArrayUtil.aq(title, ", the", "");
                    videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "mp4");
                    if (TextComparer.CompareStrings(videoPath, "", false) == 0)
                    {
                        videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "avi");
                    }
                }
                if (TextComparer.CompareStrings(videoPath, "", false) == 0 & ArrayUtil.ae(title, "the ") > 0)
                {
                    title = ArrayUtil.aq(title, "the ", "") + ", the";
                    videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "mp4");
                    if (TextComparer.CompareStrings(videoPath, "", false) == 0)
                    {
                        videoPath = MediaLocator.FindBestMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "avi");
                    }
                }
                // Last attempt in a pass: MediaLocator.FindMatchFile is used instead of
                // FindBestMatchFile on the current title.
                if (TextComparer.CompareStrings(videoPath, "", false) == 0)
                {
                    videoPath = MediaLocator.FindMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "mp4");
                    if (TextComparer.CompareStrings(videoPath, "", false) == 0)
                    {
                        videoPath = MediaLocator.FindMatchFile(AppSettings.az[index].ax, MediaLocator.ReplaceInvalidNameChars(title, ""), "avi");
                    }
                }
                // Another pass runs only when nothing was found, the text that began this pass is
                // longer than 4 by ArrayUtil.ag, and ". " is found at position 2 or 3. Each pass
                // keeps only the text after the first space, and the ". " test guarantees a space
                // exists, so the string shrinks and the loop ends.
                if (!(TextComparer.CompareStrings(videoPath, "", false) == 0 & ArrayUtil.ag(textBeforeClean) > 4))
                {
                    break;
                }
                title = textBeforeClean;
                if (TextComparer.CompareStrings(ArrayUtil.ao(title, 2, 2), ". ", false) != 0 && TextComparer.CompareStrings(ArrayUtil.ao(title, 3, 2), ". ", false) != 0)
                {
                    break;
                }
                title = ArrayUtil.an(title, ArrayUtil.ae(title, " ") + 1);
                textBeforeClean = title;
            }
            if (TextComparer.CompareStrings(videoPath, "", false) != 0)
            {
                LauncherUtils.CachedResultPath = videoPath;
                return videoPath;
            }
        }
        // Screenshot fallback: the file name from the first column is tried under the folders in
        // paths.ini keys Pictures/1 and Pictures/2, then under each subfolder of the base folder
        // in the order Directory.GetDirectories returns them. The first existing file wins.
        IniFile paths = new IniFile(AppSettings.az[index].bk + "\\paths.ini");
        string folder = paths.a("Pictures", "1", "");
        string fileName = dataTable.Rows[0][0].ToString();
        if (TextComparer.CompareStrings(fileName, "", false) == 0)
        {
            LauncherUtils.CachedResultPath = "";
            return "";
        }
        if (TextComparer.CompareStrings(folder, "", false) != 0 && DebugLog.cje(folder + "\\" + fileName))
        {
            LauncherUtils.CachedResultPath = folder + "\\" + fileName;
            return folder + "\\" + fileName;
        }
        folder = paths.a("Pictures", "2", "");
        if (TextComparer.CompareStrings(folder, "", false) != 0 && DebugLog.cje(folder + "\\" + fileName))
        {
            LauncherUtils.CachedResultPath = folder + "\\" + fileName;
            return folder + "\\" + fileName;
        }
        string[] directories = Directory.GetDirectories(AppSettings.az[index].bk);
        for (int i = 0; i < directories.Length; i++)
        {
            string directory = directories[i];
            if (DebugLog.cje(directory + "\\" + fileName))
            {
                LauncherUtils.CachedResultPath = directory + "\\" + fileName;
                return directory + "\\" + fileName;
            }
        }
        LauncherUtils.CachedResultPath = "";
        return "";
    }

    /// <summary>
    /// Unlike FindGameScreenshotPath this has no result cache and runs the query on every call. It
    /// shares the same connection and LastConnectionString reuse rules. paths.ini is read before
    /// the key is checked.
    /// </summary>
    public static string FindGameExtrasPath(int index, string key)
    {
        IniFile paths = new IniFile(AppSettings.az[index].bk + "\\paths.ini");
        string folder = paths.a("Extras", "1", "");
        string connectionString = "Driver={Microsoft Access Driver (*.mdb, *.accdb)};Dbq=" + AppSettings.az[index].cy;
        long gameId;
        if (ArrayUtil.bi(ArrayUtil.au(key, "[]")) == 0 || !long.TryParse(ArrayUtil.au(key, "[]")[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out gameId))
        {
            return "";
        }
        string cmdText = "SELECT Path FROM Games INNER JOIN Extras ON Games.GA_Id = Extras.GA_Id where games.ga_id=" + gameId.ToString(CultureInfo.InvariantCulture);
        if (TextComparer.CompareStrings(ArrayUtil.ah(ArrayUtil.ax(connectionString)), ArrayUtil.ah(ArrayUtil.ax(LauncherUtils.LastConnectionString)), false) != 0)
        {
            try
            {
                if (TextComparer.CompareStrings(LauncherUtils.LastConnectionString, "", false) != 0)
                {
                    try
                    {
                        DatabaseHelper.bog.Close();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        DatabaseHelper.bog.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
                DatabaseHelper.bog = new OdbcConnection(connectionString);
                DatabaseHelper.bog.Open();
                LauncherUtils.LastConnectionString = ArrayUtil.ah(connectionString);
            }
            catch (Exception)
            {
                return "";
            }
        }
        // Each row is one extras path. Rows are tested in query order, and only entries that
        // MediaLocator.IsImageFile accepts and that exist on disk count.
        DataTable dataTable = DatabaseHelper.a(DatabaseHelper.bog, cmdText);
        if (dataTable.Rows.Count == 0)
        {
            return "";
        }
        if (TextComparer.CompareStrings(folder, "", false) != 0)
        {
            foreach (DataRow dataRow in dataTable.Rows)
            {
                string extraPath = dataRow[0].ToString();
                if (MediaLocator.IsImageFile(extraPath) && DebugLog.cje(folder + "\\" + extraPath))
                {
                    return folder + "\\" + extraPath;
                }
            }
        }
        folder = paths.a("Extras", "2", "");
        if (TextComparer.CompareStrings(folder, "", false) != 0)
        {
            foreach (DataRow dataRow in dataTable.Rows)
            {
                string extraPath = dataRow[0].ToString();
                if (MediaLocator.IsImageFile(extraPath) && DebugLog.cje(folder + "\\" + extraPath))
                {
                    return folder + "\\" + extraPath;
                }
            }
        }
        // The subfolder loop is outer and the rows inner, so an image in an earlier subfolder
        // beats an earlier row in a later subfolder.
        string[] directories = Directory.GetDirectories(AppSettings.az[index].bk);
        for (int i = 0; i < directories.Length; i++)
        {
            string directory = directories[i];
            foreach (DataRow dataRow in dataTable.Rows)
            {
                string extraPath = dataRow[0].ToString();
                if (MediaLocator.IsImageFile(extraPath) && DebugLog.cje(directory + "\\" + extraPath))
                {
                    return directory + "\\" + extraPath;
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Builds a suffix such as " (Disc 2) (Europe) (v1.1)" from tags in the name, always in disc,
    /// region, version order. It returns empty when AppSettings.az[index].bs is set or when name or
    /// extra is empty.
    /// </summary>
    public static string BuildRegionSuffix(int index, string name, string extra)
    {
        string result;
        if (AppSettings.az[index].bs || TextComparer.CompareStrings(name, "", false) == 0 || TextComparer.CompareStrings(extra, "", false) == 0)
        {
            result = "";
        }
        else
        {
            string text = "";
            RegexOptions options = RegexOptions.IgnoreCase;
            // Takes the disc number from "(Disc 2 of 3)", "[1/2]" or "(disc 3)",
            // case-insensitively. The lookbehind skips the bracket and the word "disc", so only
            // the digits are captured.
            Match match = Regex.Match(name, "(?<=(\\(|\\[)(disc\\s*)?)\\d+(?=((\\s*/\\s*\\d+)|(\\s*of\\s*\\d+))\\s*(\\]|\\)))|(((?<=(\\(|\\[)(disc\\s*))\\d+)(?=\\s*(\\]|\\))))", options);
            if (match.Success)
            {
                text += string.Format(" (Disc {0})", match.Groups[0].Value);
            }
            // At most one region is added: the first pattern that matches wins, and Japan is
            // tested first, so "(Japan, USA)" gives Japan. Each code must be followed directly by
            // the closing bracket, which is why "(eu,us)" fails the Europe and USA tests and
            // reaches the combined Europe/USA pattern.
            if (Regex.IsMatch(name, "[\\[\\(](j|jp|jap|japan|(japan,.*))[\\]\\)]", options))
            {
                text += " (Japan)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](e||eu|euro|europe)[\\]\\)]", options))
            {
                text += " (Europe)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](u|us|usa|america|american)[\\]\\)]", options))
            {
                text += " (USA)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](g|de|german|germany)[\\]\\)]", options))
            {
                text += " (German)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](f|fr|france|french)[\\]\\)]", options))
            {
                text += " (France)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](s|sp|es|spain|spanish)[\\]\\)]", options))
            {
                text += " (Spain)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](i|it|italy|italian)[\\]\\)]", options))
            {
                text += " (Italy)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](kr|korea|korean)[\\]\\)]", options))
            {
                text += " (Korea)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](eu-us|eu/us|us-eu|eu,us)[\\]\\)]", options))
            {
                text += " (Europe/USA)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](pal)[\\]\\)]", options))
            {
                text += " (PAL)";
            }
            else if (Regex.IsMatch(name, "[\\[\\(](ntsc)[\\]\\)]", options))
            {
                text += " (NTSC)";
            }
            // This pattern is case-sensitive: a digit run preceded by "v", or by "rev" plus
            // non-word characters, is taken as the version, as in "v1.1" giving " (v1.1)". Beta
            // and demo tags are checked only when no version matched.
            match = Regex.Match(name, "(?<=v|rev\\W+?)(\\d+\\.?\\d*[a-z]*)");
            if (match.Success)
            {
                text += string.Format(" (v{0})", match.Groups[0].Value);
            }
            else if (Regex.IsMatch(name, "(\\[|\\()(b|beta|promo)(\\]|\\))", options))
            {
                text += " (Beta)";
            }
            else if (Regex.IsMatch(name, "(\\[|\\()(\\.?demo)(\\]|\\))", options))
            {
                text += " (Demo)";
            }
            result = text;
        }
        return result;
    }

    /// <summary>
    /// Sets d to 10000000.0 on every table entry, then sets individual flags. Flags not named here
    /// keep their previous values. Index 10050 is written, so ItemFlagTable.t must have more than
    /// 10050 entries or an IndexOutOfRangeException is thrown.
    /// </summary>
    public static void InitializeItemFlags()
    {
        int lastIndex = ArrayUtil.bi(ItemFlagTable.t);
        for (int i = 0; i <= lastIndex; i++)
        {
            ItemFlagTable.t[i].d = 10000000.0;
        }
        // Sets b on the inclusive ranges 3200 to 3300 (101 entries) and 10000 to 10050 (51
        // entries).
        int item = 3200;
        do
        {
            ItemFlagTable.t[item].b = true;
            item++;
        }
        while (item <= 3300);
        int highItem = 10000;
        do
        {
            ItemFlagTable.t[highItem].b = true;
            highItem++;
        }
        while (highItem <= 10050);
        ItemFlagTable.t[29].b = true;
        ItemFlagTable.t[1003].a = true;
        ItemFlagTable.t[1004].a = true;
        ItemFlagTable.t[220].a = true;
        ItemFlagTable.t[228].a = true;
        ItemFlagTable.t[221].a = true;
        ItemFlagTable.t[222].a = true;
        ItemFlagTable.t[223].a = true;
        ItemFlagTable.t[224].a = true;
        ItemFlagTable.t[225].a = true;
        ItemFlagTable.t[226].a = true;
        ItemFlagTable.t[227].a = true;
        ItemFlagTable.t[228].a = true;
        ItemFlagTable.t[229].a = true;
        // The b flags on entries 670 to 672 follow AppState.IsRunningTask: true when no task is
        // running, false when one is. They are written both ways, so repeated calls keep them
        // current.
        if (!AppState.IsRunningTask)
        {
            ItemFlagTable.t[670].b = true;
            ItemFlagTable.t[671].b = true;
            ItemFlagTable.t[672].b = true;
        }
        else
        {
            ItemFlagTable.t[670].b = false;
            ItemFlagTable.t[671].b = false;
            ItemFlagTable.t[672].b = false;
        }
        ItemFlagTable.t[2220].a = true;
        ItemFlagTable.t[2221].a = true;
        ItemFlagTable.t[2222].a = true;
        ItemFlagTable.t[2223].a = true;
        ItemFlagTable.t[2224].a = true;
        ItemFlagTable.t[2225].a = true;
        ItemFlagTable.t[2226].a = true;
        ItemFlagTable.t[2227].a = true;
        ItemFlagTable.t[2228].a = true;
        ItemFlagTable.t[2229].a = true;
        ItemFlagTable.t[121].g = true;
        ItemFlagTable.t[30].b = true;
        ItemFlagTable.t[304].b = true;
        ItemFlagTable.t[50].b = true;
        ItemFlagTable.t[135].b = true;
        ItemFlagTable.t[399].b = true;
        ItemFlagTable.t[401].b = true;
        ItemFlagTable.t[341].b = true;
        ItemFlagTable.t[402].b = true;
        ItemFlagTable.t[403].b = true;
        ItemFlagTable.t[404].b = true;
        ItemFlagTable.t[2020].b = true;
        ItemFlagTable.t[2021].b = true;
        ItemFlagTable.t[405].b = true;
        ItemFlagTable.t[406].b = true;
        ItemFlagTable.t[407].b = true;
        ItemFlagTable.t[410].b = true;
        ItemFlagTable.t[1005].b = true;
        ItemFlagTable.t[2010].g = true;
        ItemFlagTable.t[2011].b = true;
        ItemFlagTable.t[2012].b = true;
        ItemFlagTable.t[2013].b = true;
        ItemFlagTable.t[500].b = true;
        ItemFlagTable.t[501].b = true;
        ItemFlagTable.t[503].b = true;
        ItemFlagTable.t[600].b = true;
        ItemFlagTable.t[700].b = true;
        ItemFlagTable.t[800].b = true;
        ItemFlagTable.t[801].b = true;
        ItemFlagTable.t[550].b = true;
        ItemFlagTable.t[551].b = true;
        ItemFlagTable.t[2000].b = true;
        ItemFlagTable.t[8].b = true;
        ItemFlagTable.t[81].b = true;
        ItemFlagTable.t[82].b = true;
        ItemFlagTable.t[83].b = true;
        ItemFlagTable.t[84].b = true;
        ItemFlagTable.t[85].b = true;
        ItemFlagTable.t[9].b = true;
        ItemFlagTable.t[25].b = true;
        ItemFlagTable.t[45].b = true;
        ItemFlagTable.t[600].b = true;
        ItemFlagTable.t[700].b = true;
        ItemFlagTable.t[120].g = true;
        ItemFlagTable.t[125].g = true;
        ItemFlagTable.t[1205].g = true;
        ItemFlagTable.t[70].g = true;
        ItemFlagTable.t[10].g = true;
        ItemFlagTable.t[11].g = true;
        ItemFlagTable.t[12].g = true;
        ItemFlagTable.t[13].g = true;
        ItemFlagTable.t[14].g = true;
        ItemFlagTable.t[15].g = true;
        ItemFlagTable.t[16].g = true;
        ItemFlagTable.t[17].g = true;
        ItemFlagTable.t[18].g = true;
        ItemFlagTable.t[601].g = true;
        ItemFlagTable.t[110].g = true;
        ItemFlagTable.t[111].g = true;
        ItemFlagTable.t[112].g = true;
        ItemFlagTable.t[113].g = true;
        ItemFlagTable.t[114].g = true;
        ItemFlagTable.t[115].g = true;
        ItemFlagTable.t[116].g = true;
        ItemFlagTable.t[117].g = true;
        ItemFlagTable.t[10].k = true;
        ItemFlagTable.t[11].k = true;
        ItemFlagTable.t[12].k = true;
        ItemFlagTable.t[14].k = true;
        ItemFlagTable.t[15].k = true;
        ItemFlagTable.t[16].k = true;
        ItemFlagTable.t[17].k = true;
        ItemFlagTable.t[18].k = true;
        ItemFlagTable.t[19].k = true;
        ItemFlagTable.t[110].k = true;
        ItemFlagTable.t[111].k = true;
        ItemFlagTable.t[112].k = true;
        ItemFlagTable.t[113].k = true;
        ItemFlagTable.t[114].k = true;
        ItemFlagTable.t[115].k = true;
        ItemFlagTable.t[116].k = true;
        ItemFlagTable.t[117].k = true;
        ItemFlagTable.t[118].k = true;
        ItemFlagTable.t[10].g = true;
        ItemFlagTable.t[10].g = true;
        ItemFlagTable.t[16].g = true;
        ItemFlagTable.t[40].g = true;
        ItemFlagTable.t[410].g = true;
        ItemFlagTable.t[1005].g = true;
        ItemFlagTable.t[130].g = true;
        ItemFlagTable.t[131].g = true;
        ItemFlagTable.t[132].g = true;
        ItemFlagTable.t[133].g = true;
        ItemFlagTable.t[134].g = true;
        ItemFlagTable.t[600].k = true;
        ItemFlagTable.t[601].k = true;
        ItemFlagTable.t[120].g = true;
        ItemFlagTable.t[125].g = true;
        ItemFlagTable.t[1205].g = true;
        ItemFlagTable.t[300].k = true;
        ItemFlagTable.t[300].k = true;
        ItemFlagTable.t[300].k = true;
        ItemFlagTable.t[300].k = true;
        ItemFlagTable.t[300].k = true;
        ItemFlagTable.t[300].k = true;
        ItemFlagTable.t[300].b = true;
        ItemFlagTable.t[400].b = true;
        ItemFlagTable.t[20].h = true;
        ItemFlagTable.t[21].h = true;
        ItemFlagTable.t[1001].h = true;
        ItemFlagTable.t[9].i = true;
        ItemFlagTable.t[1002].i = true;
        ItemFlagTable.t[81].b = true;
        ItemFlagTable.t[82].b = true;
        ItemFlagTable.t[83].b = true;
        ItemFlagTable.t[84].b = true;
        ItemFlagTable.t[85].b = true;
        ItemFlagTable.t[86].b = true;
        // Assignments run in order, so this false on entry 130 holds after the call even though
        // entry 130 also receives g above.
        ItemFlagTable.t[130].b = false;
        ItemFlagTable.t[1001].b = true;
        ItemFlagTable.t[1002].b = true;
        ItemFlagTable.t[4000].c = true;
        ItemFlagTable.t[4001].c = true;
        ItemFlagTable.t[4002].c = true;
        ItemFlagTable.t[2010].b = true;
        if (ListMode.j)
        {
            ItemFlagTable.t[2010].b = true;
        }
    }

    /// <summary>
    /// The normalized connection string DatabaseHelper.bog was last opened with. It is compared by
    /// both lookup methods and written only after a successful Open.
    /// </summary>
    public static string LastConnectionString;
    public static bool IsCacheFlagA = false;
    public static bool IsCacheFlagB = false;
    public static bool IsCacheFlagC = false;
    public static bool IsCacheFlagD = false;
    public static bool IsCacheFlagE = false;
    public static bool IsCacheFlagF = false;
    /// <summary>
    /// Set before the first remote-session probe, and then IsRemoteSession2 holds the cached
    /// answer.
    /// </summary>
    public static bool RemoteSessionChecked;
    public static bool IsRemoteSession2;
    public static int CacheCounter = 0;
    /// <summary>
    /// FfdshowChecked is set once the folder probe has run, and FfdshowInstalled keeps its outcome.
    /// </summary>
    public static bool FfdshowChecked;
    public static bool FfdshowInstalled;
    /// <summary>
    /// CodecChecked is set by the first TryMarkCodecChecked call, and CodecResult is what later
    /// calls return.
    /// </summary>
    public static bool CodecChecked;
    public static bool CodecResult;
    public static bool HasLegacyFlag;
    public static string PendingText = "";
    /// <summary>
    /// Rewritten by every IsTerminalServerSession call.
    /// </summary>
    public static bool IsTerminalSession;
    /// <summary>
    /// Lets GetOpenWindowTitles build the callback delegate only once. The delegate is then kept in
    /// WindowCallback.
    /// </summary>
    public static bool WindowCallbackCreated;
    public static DosDeviceNative.WindowEnumCallback WindowCallback;
    /// <summary>
    /// Filled by AddWindowTitle and handed out by reference from GetOpenWindowTitles.
    /// </summary>
    private static ArrayList WindowTitles = new ArrayList();
    /// <summary>
    /// Index, key and path of the last FindGameScreenshotPath call. A call with the same index and
    /// key returns the stored path.
    /// </summary>
    public static int CachedKeyId;
    public static string CachedKeyText;
    public static string CachedResultPath;
}
