using System;
using System.IO;

#pragma warning disable 162, 164, 219, 414

/// <summary>
/// The front end's log and file front: h(string) and its twins write a line to the log, the rest
/// are VB-style file calls. bqg and its twins are the path separator of the platform it runs on.
/// FileCache is the same class seen from the artwork files.
/// </summary>
internal class Logger
{
    public static string bqg = Path.DirectorySeparatorChar.ToString();

    public static string PathSeparator = bqg;

    public static string Backslash = bqg;

    public static string DirSeparator = bqg;

    public static string CompareMode = bqg;

    /// <summary>The log file: LOG\RalveRix.log beside the program.</summary>
    public static string LogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LOG", "RalveRix.log");

    private static readonly object logLock = new object();

    public static void h(string text)
    {
        lock (logLock)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
            File.AppendAllText(LogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ": " + text + "\r\n");
        }
    }

    public static void Write(string text) => h(text);

    public static void Log(string text) => h(text);

    public static void cgr(string text) => h(text);

    public static void a(string text, bool flag) => h(text);

    public static bool cgn(string path) => File.Exists(path);

    public static bool FileExists(string path) => File.Exists(path);

    public static bool Exists(string path) => File.Exists(path);

    public static bool DirectoryExists(string path) => Directory.Exists(path);

    public static void cgm(string path) => File.Delete(path);

    public static void DeleteFile(string path) => File.Delete(path);

    public static StreamWriter CreateText(string path) => File.CreateText(path);

    public static StreamReader cgo(string path) => File.OpenText(path);

    public static StreamReader OpenText(string path) => File.OpenText(path);

    /// <summary>The path with its backslashes turned into the platform's separator.</summary>
    public static string cgp(string path) => StringUtil.ar(path, "\\", bqg);

    public static string[] a(string folder, string pattern) => Directory.GetFiles(folder, pattern);

    public static string[] GetFiles(string folder, string pattern) => Directory.GetFiles(folder, pattern);

    public static bool IsVideo(string path) => ArtworkResolver.IsVideoFile(path);
}

/// <summary>Logger under the names the artwork and launcher files use.</summary>
internal class FileCache : Logger
{
    public static string bqd = bqg;

    public static bool cgj(string path) => File.Exists(path);

    /// <summary>A file or folder is there.</summary>
    public static bool IsExists(string path) => File.Exists(path) || Directory.Exists(path);

    public static void cgi(string path) => File.Delete(path);

    public static StreamReader cgk(string path) => File.OpenText(path);
}
