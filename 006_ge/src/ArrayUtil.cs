/*
 * Forwards to StringUtil and Logger: ArrayUtil's short members each call a StringUtil method with
 * the same arguments, and DebugLog adds short aliases over Logger. Several aliases share a target
 * (ae and af both call InStr, au and av call Split, ao and ap call three-argument Mid), so either
 * name gives the same result.
 */
using System;

#pragma warning disable 162, 164, 219, 414

/// <summary>StringUtil under the names 005's classes use (IniFile2 ...).</summary>
internal partial class ArrayUtil
{
    /// <summary>
    /// bqe and bqg copy StringUtil's values once, when ArrayUtil is initialized; later changes to
    /// those StringUtil members don't reach them.
    /// </summary>
    public static string bqe = StringUtil.bsz;

    public static string bqg = StringUtil.btb;

    public static int bi(Array array) => StringUtil.UBound(array);

    public static string aq(string text, string find, string replacement) => StringUtil.Replace(text, find, replacement);

    public static string v(int code) => StringUtil.Chr(code);

    public static int ae(string text, string find) => StringUtil.InStr(text, find);

    public static int af(string text, string find) => StringUtil.InStr(text, find);

    public static string ah(string text) => StringUtil.LCase(text);

    public static string ax(string text) => StringUtil.Trim(text);

    public static bool aw(string text) => StringUtil.ax(text);

    public static string[] au(string text, string separator) => StringUtil.Split(text, separator);

    public static string[] av(string text, string separator) => StringUtil.Split(text, separator);

    public static string an(string text, int start) => StringUtil.Mid(text, start);

    public static string ao(string text, int start, int length) => StringUtil.Mid(text, start, length);

    public static string ap(string text, int start, int length) => StringUtil.Mid(text, start, length);

    public static string ar(string text, int length) => StringUtil.Right(text, length);

    public static string aj(string text, int length) => StringUtil.Left(text, length);

    public static int ag(string text) => StringUtil.Len(text);
}

/// <summary>Logger under the names 005's classes use.</summary>
internal partial class DebugLog : Logger
{
    /// <summary>
    /// boc copies bqg once, when DebugLog is initialized.
    /// </summary>
    public static string boc = bqg;

    public static string cjg(string path) => cgp(path);

    public static System.IO.StreamReader cjf(string path) => OpenText(path);
}
