/*
 * Forwards file, folder and artwork-path calls to ArtworkResolver and adds no logic of its own.
 * Several members are other names for one ArtworkResolver method, such as FileExists and Exists,
 * or t, DirectoryExists and FolderExists, so a change to that method changes each of them. The
 * properties read and write ArtworkResolver's own statics, so a value set through FileHelper is
 * the value ArtworkResolver sees at once. Only blz, bnd and bs are stored in this class itself.
 */
using System;
using System.IO;
using System.Threading;

#pragma warning disable 162, 164, 219, 414

/// <summary>
/// ArtworkResolver's file and folder calls under the names the main form uses. The cache flags
/// are the ones ArtworkResolver's lookups reset on (setting one empties that cache once).
/// </summary>
internal sealed class FileHelper
{
    /// <summary>
    /// A plain field of this class, separate from ArtworkResolver's state; the same holds for bnd
    /// and bs.
    /// </summary>
    public static bool blz;

    public static bool bnd;

    public static bool bs;

    /// <summary>
    /// No copy is kept here: each get and set goes straight to ArtworkResolver.IsCancelled, and the
    /// properties below work the same way.
    /// </summary>
    public static bool bly { get => ArtworkResolver.IsCancelled; set => ArtworkResolver.IsCancelled = value; }

    public static bool bmd { get => ArtworkResolver.HasPendingRefresh; set => ArtworkResolver.HasPendingRefresh = value; }

    public static bool bmv { get => ArtworkResolver.IsConnected; set => ArtworkResolver.IsConnected = value; }

    public static bool bmn { get => ArtworkResolver.ShowHiddenShares; set => ArtworkResolver.ShowHiddenShares = value; }

    public static bool bnk { get => ArtworkResolver.IsInitialized; set => ArtworkResolver.IsInitialized = value; }

    /// <summary>
    /// Assigning this replaces ArtworkResolver.WorkerThread itself; nothing here stops or joins the
    /// thread it held before.
    /// </summary>
    public static Thread blw { get => ArtworkResolver.WorkerThread; set => ArtworkResolver.WorkerThread = value; }

    /// <summary>
    /// The path goes by ref, so any rewrite ArtworkResolver makes to it reaches the caller's
    /// variable; the same holds for FileExists, Exists, t, DirectoryExists and FolderExists.
    /// </summary>
    public static bool az(ref string path) => ArtworkResolver.IsValidPath(ref path);

    public static bool FileExists(ref string path) => ArtworkResolver.FileExists(ref path);

    public static bool Exists(ref string path) => ArtworkResolver.FileExists(ref path);

    public static bool t(ref string path) => ArtworkResolver.CheckUncPathAccessible(ref path);

    public static bool DirectoryExists(ref string path) => ArtworkResolver.CheckUncPathAccessible(ref path);

    public static bool FolderExists(ref string path) => ArtworkResolver.CheckUncPathAccessible(ref path);

    public static bool al(string path) => ArtworkResolver.FileExistsInCache(path);

    // Whether a found preview is a video (played into BackgroundSlots.o) rather than a picture.
    public static bool aw(string path) => ArtworkResolver.IsVideoFile(path);

    public static bool av(string path) => ArtworkResolver.DirectoryHasEntry(path);

    /// <summary>
    /// Returns whatever int ArtworkResolver.GetDriveFreeGigabytes gives for the path, with no
    /// conversion here.
    /// </summary>
    public static int a(string path) => ArtworkResolver.GetDriveFreeGigabytes(path);

    public static string ab() => ArtworkResolver.GetTempWorkingDirectory();

    public static string GetTempFolder() => ArtworkResolver.GetTempWorkingDirectory();

    public static string at() => ArtworkResolver.GetActiveWindowTitle();

    public static void ac(string folder) => ArtworkResolver.DeleteDirectoryTree(folder);

    public static void DeleteFolder(string folder) => ArtworkResolver.DeleteDirectoryTree(folder);

    public static void bc(string archive, string target) => ArtworkResolver.ExtractArchive(archive, target);

    public static void ExtractZip(string archive, string target) => ArtworkResolver.ExtractArchive(archive, target);

    public static string f(string name) => ArtworkResolver.RemoveUnsafeChars(name);

    public static string g(string name) => ArtworkResolver.RemoveReservedChars(name);

    /// <summary>
    /// ax, GetFileNames and GetFiles are three names for one call, with the five arguments passed
    /// in the same order.
    /// </summary>
    public static string[] ax(string folder, string directoryPattern, string filePatterns, bool recurse, bool throttle) => ArtworkResolver.ListFilesRecursive(folder, directoryPattern, filePatterns, recurse, throttle);

    public static string[] GetFileNames(string folder, string directoryPattern, string filePatterns, bool recurse, bool throttle) => ArtworkResolver.ListFilesRecursive(folder, directoryPattern, filePatterns, recurse, throttle);

    public static string[] GetFiles(string folder, string directoryPattern, string filePatterns, bool recurse, bool throttle) => ArtworkResolver.ListFilesRecursive(folder, directoryPattern, filePatterns, recurse, throttle);

    public static FileSystemInfo[] ad(string folder, string folderPattern, string filePattern, bool recursive) => ArtworkResolver.GetMatchingEntries(folder, folderPattern, filePattern, recursive);

    public static FileSystemInfo[] GetFileEntries(string folder, string folderPattern, string filePattern, bool recursive) => ArtworkResolver.GetMatchingEntries(folder, folderPattern, filePattern, recursive);

    /// <summary>
    /// Passes all eighteen arguments in the order received; whatever ArtworkResolver writes to the
    /// five ref flags is visible to the caller after the call, along with the returned path.
    /// </summary>
    public static string d(GameList.GameEntry entry, ref bool useEntryPath, ref bool imagesOnly, ref bool suppressPreview, ref bool suppressThumbnail, ref bool isFilePreview, bool forcePng, bool ignoreState, int mode, bool useTitle, bool useWheel, bool useMarquee, bool allowThumbnails, bool useCustomArt, bool noModels, bool useIndex, int index, bool skipSnaps)
        => ArtworkResolver.ResolvePath(entry, ref useEntryPath, ref imagesOnly, ref suppressPreview, ref suppressThumbnail, ref isFilePreview, forcePng, ignoreState, mode, useTitle, useWheel, useMarquee, allowThumbnails, useCustomArt, noModels, useIndex, index, skipSnaps);
}
