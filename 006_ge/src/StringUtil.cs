/*
 * Gathers string, date, random, folder, process, message and window helpers behind static members,
 * grouped by several names per operation so that callers using any of those names reach the same
 * call. Most members forward to StringHelpers, BasicHelpers or the Microsoft.VisualBasic runtime
 * classes (Strings, DateAndTime, VBMath, FileSystem, Conversions); a few are written out with .NET
 * calls. None of them keeps state between calls. StringHelper inherits everything here and adds a
 * few more names, so its members and the inherited ones reach the same code.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Devices;

#pragma warning disable 162, 164, 219, 414

/// <summary>
/// The VB runtime front of the front end (Strings, Interaction, DateAndTime, VBMath, FileSystem) under
/// its obfuscated and readable names. StringHelper is the same class seen from the artwork files.
/// String positions are 1-based. The logic is 005's StringHelpers/BasicHelpers.
/// </summary>
internal class StringUtil
{
    /// <summary>
    /// The line-break and tab constants are public static fields, not const, so any caller can
    /// reassign them; each group of names starts with the same value but is a separate field, so
    /// changing one leaves the others as they were.
    /// </summary>
    public static string bsz = "\r\n";

    /// <summary>
    /// A carriage return followed by a line feed, the Windows line break; bsz holds the same pair.
    /// </summary>
    public static string NewLine = "\r\n";

    public static string btb = "\t";

    public static string Tab = "\t";

    public static string TabChar = "\t";

    public static string bsy = "\r";

    public static string CarriageReturn = "\r";

    public static string CrChar = "\r";

    public static string bsv = "\n";

    public static string LineFeed = "\n";

    public static string LfChar = "\n";

    public static string aj(string text) => StringHelpers.LowerText(text);

    public static string LCase(string text) => StringHelpers.LowerText(text);

    public static string ToLower(string text) => StringHelpers.LowerText(text);

    public static string FileName(string text) => StringHelpers.LowerText(text);

    /// <summary>
    /// A null text gives "" instead of throwing, and ToUpper uses the current culture's casing
    /// rules.
    /// </summary>
    public static string ak(string text) => text == null ? "" : text.ToUpper();

    public static string UCase(string text) => ak(text);

    public static string Extension(string text) => ak(text);

    public static int bj(Array array) => StringHelpers.UpperBound(array);

    public static int UBound(Array array) => StringHelpers.UpperBound(array);

    public static int UpperBound(Array array) => StringHelpers.UpperBound(array);

    public static string ar(string text, string find, string replacement) => BasicHelpers.Replace(text, find, replacement);

    public static string Replace(string text, string find, string replacement) => BasicHelpers.Replace(text, find, replacement);

    public static string CleanPath(string text, string find, string replacement) => BasicHelpers.Replace(text, find, replacement);

    public static int af(string text, string find) => StringHelpers.InStr(text, find);

    public static int InStr(string text, string find) => StringHelpers.InStr(text, find);

    public static int IndexOf(string text, string find) => StringHelpers.InStr(text, find);

    public static int InStrFrom(int start, string text, string find) => StringHelpers.InStrAt(start, text, find);

    public static int IndexOfFrom(int start, string text, string find) => StringHelpers.InStrAt(start, text, find);

    public static int ac(string text, string find) => StringHelpers.InStrRev(text, find);

    public static int InStrRev(string text, string find) => StringHelpers.InStrRev(text, find);

    public static string ap(string text, int start, int length) => StringHelpers.Mid(text, start, length);

    public static string Mid(string text, int start, int length) => StringHelpers.Mid(text, start, length);

    public static string ao(string text, int start) => StringHelpers.Mid(text, start);

    public static string Mid(string text, int start) => StringHelpers.Mid(text, start);

    public static string MidToEnd(string text, int start) => StringHelpers.Mid(text, start);

    public static string MidFrom(string text, int start) => StringHelpers.Mid(text, start);

    public static string @as(string text, int length) => StringHelpers.Right(text, length);

    public static string Right(string text, int length) => StringHelpers.Right(text, length);

    /// <summary>
    /// Strings.Left returns the first length characters: Left("launcher", 3) gives "lau", a length
    /// past the end such as Left("ab", 5) gives "ab", null text gives "", and a negative length
    /// throws ArgumentException.
    /// </summary>
    public static string al(string text, int length) => Strings.Left(text, length);

    public static string Left(string text, int length) => Strings.Left(text, length);

    public static int ai(string text) => StringHelpers.Length(text);

    public static int Len(string text) => StringHelpers.Length(text);

    public static int Length(string text) => StringHelpers.Length(text);

    public static string ay(string text) => BasicHelpers.Trim(text);

    public static string Trim(string text) => BasicHelpers.Trim(text);

    /// <summary>
    /// Only blanks are removed, not tabs or line breaks: RTrim("\t a  ") gives "\t a", and LTrim of
    /// the same text leaves it unchanged because it starts with a tab; null text gives "" in both.
    /// </summary>
    public static string RTrim(string text) => text == null ? "" : text.TrimEnd(' ');

    public static string LTrim(string text) => text == null ? "" : text.TrimStart(' ');

    public static string[] av(string text, string separator) => StringHelpers.Split(text, separator);

    public static string[] Split(string text, string separator) => StringHelpers.Split(text, separator);

    public static bool bv(string text, string pattern) => StringHelpers.Like(text, pattern);

    public static bool bu(string text, string pattern) => StringHelpers.Like(text, pattern);

    public static bool Like(string text, string pattern) => StringHelpers.Like(text, pattern);

    public static bool Contains(string text, string pattern) => StringHelpers.Like(text, pattern);

    public static bool ContainsPattern(string text, string pattern) => StringHelpers.Like(text, pattern);

    /// <summary>
    /// Unlike Like above, the pattern is a case-sensitive .NET regular expression matched anywhere
    /// in the text; a null text is tested as "".
    /// </summary>
    public static bool IsMatch(string text, string pattern) => Regex.IsMatch(text ?? "", pattern);

    public static bool ax(string text) => StringHelpers.IsNumeric(text);

    public static int s(string text) => StringHelpers.FirstCharCode(text);

    public static int Asc(string text) => StringHelpers.FirstCharCode(text);

    public static string v(int code) => StringHelpers.CodeToString(code);

    public static string Chr(int code) => StringHelpers.CodeToString(code);

    /// <summary>
    /// Builds count blanks, so j(3) gives three spaces and j(0) gives ""; a negative count makes
    /// the string constructor throw ArgumentOutOfRangeException.
    /// </summary>
    public static string j(int count) => new string(' ', count);

    // The page viewer's file names (tmppdf-1.png, as Ghostscript numbers them) are built with it: no leading blank.
    public static string dh(int value) => value.ToString();

    /// <summary>
    /// Conversions.ToBoolean turns a nonzero number or the text "True" into true and zero or
    /// "False" into false; text it cannot read throws InvalidCastException.
    /// </summary>
    public static bool IsTrue(object value) => Conversions.ToBoolean(value);

    public static string x(string text) => StringHelpers.UrlEncodeChunked(text);

    public static string UrlEncode(string text) => StringHelpers.UrlEncodeChunked(text);

    /// <summary>
    /// Regex.Unescape turns escape sequences into their characters, so the text a\tb becomes a, a
    /// tab, then b; null gives "", and a lone trailing backslash throws ArgumentException.
    /// </summary>
    public static string DecodeText(string text) => Regex.Unescape(text ?? "");

    public static DateTime bq() => StringHelpers.Now();

    public static DateTime Now() => StringHelpers.Now();

    public static long bn(int interval, DateTime startDate, DateTime endDate, int firstDayOfWeek, int firstWeekOfYear) => StringHelpers.DateDiff(interval, startDate, endDate, firstDayOfWeek, firstWeekOfYear);

    /// <summary>
    /// The enum overload casts each enum to int, so all three DateDiff overloads reach the same
    /// StringHelpers.DateDiff.
    /// </summary>
    public static long DateDiff(DateInterval interval, DateTime startDate, DateTime endDate, FirstDayOfWeek firstDayOfWeek, FirstWeekOfYear firstWeekOfYear) => StringHelpers.DateDiff((int)interval, startDate, endDate, (int)firstDayOfWeek, (int)firstWeekOfYear);

    public static long DateDiff(int interval, DateTime startDate, DateTime endDate, int firstDayOfWeek, int firstWeekOfYear) => StringHelpers.DateDiff(interval, startDate, endDate, firstDayOfWeek, firstWeekOfYear);

    /// <summary>
    /// The int is cast to DateInterval, so callers pass its numbers: DateAdd(4, 2, date) is
    /// DateInterval.Day and gives the date two days later.
    /// </summary>
    public static DateTime DateAdd(int interval, double number, DateTime date) => DateAndTime.DateAdd((DateInterval)interval, number, date);

    public static DateTime bm(int interval, double number, DateTime date) => DateAndTime.DateAdd((DateInterval)interval, number, date);

    public static DateTime DateAdd(DateInterval interval, double number, DateTime date) => DateAndTime.DateAdd(interval, number, date);

    /// <summary>
    /// VBMath.Rnd returns a value of at least 0 and below 1; until Randomize seeds it from the
    /// system timer, each run repeats the same sequence.
    /// </summary>
    public static float Rnd() => VBMath.Rnd();

    public static float bb() => VBMath.Rnd();

    public static float Random() => VBMath.Rnd();

    public static float NextRandom() => VBMath.Rnd();

    public static void Randomize() => VBMath.Randomize();

    public static void ba() => VBMath.Randomize();

    /// <summary>
    /// FileSystem.MkDir throws IOException when the folder already exists.
    /// </summary>
    public static void h(string path) => FileSystem.MkDir(path);

    public static void MkDir(string path) => FileSystem.MkDir(path);

    /// <summary>VB Shell: starts a command line and returns its process id.</summary>
    public static int bi(string command, int style, bool wait, int timeout) => ProcessLauncher.a(command, style, wait);

    public static int Shell(string command, int style, bool wait, int timeout) => ProcessLauncher.a(command, style, wait);

    /// <summary>
    /// MessageBox.Show blocks the calling thread until the box is dismissed; a null title gives an
    /// empty caption.
    /// </summary>
    public static void bd(string prompt, int style, string title) => MessageBox.Show(prompt, title ?? "");

    public static void ShowMessage(string prompt, int style, string title) => MessageBox.Show(prompt, title ?? "");

    /// <summary>The machine's physical memory in bytes.</summary>
    public static double p() => new ComputerInfo().TotalPhysicalMemory;

    /// <summary>
    /// Windows can refuse the request under its foreground rules; i and ActivateWindow drop the
    /// returned flag, so a refusal goes unnoticed.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    public static void i(IntPtr handle) => SetForegroundWindow(handle);

    public static void ActivateWindow(IntPtr handle) => SetForegroundWindow(handle);
}

/// <summary>StringUtil under the names the artwork and launcher files use.</summary>
internal class StringHelper : StringUtil
{
    public static string bsx = "\t";

    public static string aq(string text, int start, int length) => StringHelpers.Mid(text, start, length);

    /// <summary>
    /// Searches from the end of the text, but the position returned is still counted from its
    /// start.
    /// </summary>
    public static int ag(string text, string find) => StringHelpers.InStrRev(text, find);

    public static bool k(string text, string pattern) => StringHelpers.Like(text, pattern);

    /// <summary>
    /// Treats an InStr result above zero as found, so an empty or missing match comes back false.
    /// </summary>
    public static bool bt(string text, string find) => StringHelpers.InStr(text, find) > 0;
}
