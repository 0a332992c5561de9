/*
 * Holds the static state shared by the partial class, declares three Windows networking imports,
 * and offers two helpers: a free-space lookup and a download into a destination path. The flags,
 * lists and arrays are class-wide, so every caller and thread that uses the class sees and changes
 * the same values. GetDriveFreeGigabytes either returns a fixed figure or reads the first matching
 * ready drive. FormatItemLabel forwards to ResolvePath. DownloadFileWithFallback skips paths
 * already accepted by FileCache.cgj, and resets the same three external fields whether the
 * download succeeds or fails.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

internal sealed partial class ArtworkResolver
{
    public static int ActiveScanCount = 0;
    public static bool IsScanning = false;
    public static bool IsCancelled = false;
    public static bool IsPaused = false;
    private static CacheEntry[] CacheEntries;
    public static bool HasPendingRefresh = false;
    private static CacheEntry[] AltCacheEntries;
    private static string LastDirectory;
    public static bool ShowHiddenShares;
    private static CacheEntry[] SelectedNodes;
    public static bool IsConnected = false;
    private static CacheEntry[] RootNodes;
    public static bool AutoReconnect = false;
    public static bool IsInitialized = false;
    private static CacheEntry[] ClipboardNodes;
    private static string CurrentPath;
    private static int RetryCount;
    private static int ErrorCount;
    private static string StatusText;
    private static bool IsBusy;
    private static string ServerFilter;
    private static bool UseCache;
    private static string UserName;
    private static bool ReadOnlyMode;
    public static bool DriveListLoaded = false;
    public static bool ConnectedListLoaded = false;
    public static bool DebugLogging = false;
    private static string ExportFolder;
    private static bool IsExporting;
    private static ArrayList PendingItems = new ArrayList();
    private static ArrayList CompletedItems = new ArrayList();
    private static ArrayList FailedItems = new ArrayList();
    public static Thread WorkerThread = null;
    private static ArrayList DirectoryCaches = new ArrayList();
    private static ArrayList DirectoryListings = new ArrayList();
    private static ArrayList AltDirectoryListings = new ArrayList();
    private static ArrayList AltDirectoryCaches = new ArrayList();
    private static string[] AltPathKeys = new string[0];
    /// <summary>
    /// Starts at -2, which is never a valid array index.
    /// </summary>
    private static int AltLastIndex = -2;
    private static string[] AltSortedKeys = new string[0];
    private static int[] AltIndexes = new int[0];
    private static ArrayList AltKeyList = new ArrayList();
    private static ArrayList IncludedNames = new ArrayList();
    private static ArrayList PendingPaths = new ArrayList();
    private static string[] FilePaths = new string[0];
    private static string[] FileNames = new string[0];
    private static int[] FileSizes = new int[0];
    private static ArrayList VisitedPaths = new ArrayList();
    private static ArrayList ErrorMessages = new ArrayList();
    private static ArrayList WarningMessages = new ArrayList();
    private static string[] ServerAddresses = new string[0];
    private static string[] ShareAddresses = new string[0];
    private static int[] ShareFlags = new int[0];
    private static ArrayList ConnectionHandles = new ArrayList();
    private static ArrayList HistoryItems = new ArrayList();
    private static ArrayList BookmarkItems = new ArrayList();
    private static string[] ColumnHeaders = new string[0];
    private static string[] ColumnValues = new string[0];
    private static int[] ColumnWidths = new int[0];
    private static ArrayList SortedItems = new ArrayList();
    private static ArrayList FilteredItems = new ArrayList();
    private static ArrayList GroupedItems = new ArrayList();
    private static string[] DisplayNames = new string[0];
    private static string[] TooltipTexts = new string[0];
    private static int[] IconIndexes = new int[0];
    private static ArrayList ContextMenuItems = new ArrayList();
    private static ArrayList PathKeys = new ArrayList();
    private static string[] RecentPaths = new string[0];
    private static string[] RecentFiles = new string[0];
    private static int[] ItemOrder = new int[0];
    private static int LastCacheIndex = -2;
    /// <summary>
    /// Built from the platform's invalid file-name characters plus colon and both slash kinds; some
    /// of these may appear twice, which only matters to code that counts characters.
    /// </summary>
    private static string InvalidNameChars = new string(Path.GetInvalidFileNameChars()) + ":/\\";
    /// <summary>
    /// Kept as the highest valid index so loops over the string need not recompute it.
    /// </summary>
    private static int InvalidNameCharsLastIndex = (InvalidNameChars.Length - 1);
    /// <summary>
    /// The StringHelper.v results are appended after the listed symbols; their characters are not
    /// visible here.
    /// </summary>
    private static string ForbiddenPathChars = new string(Path.GetInvalidFileNameChars()) + "\\/:*?<>|\"" + StringHelper.v(8) + StringHelper.v(0);
    private static int ForbiddenPathCharsLastIndex = (ForbiddenPathChars.Length - 1);
    public static string[] KnownDrives = new string[0];
    private static string[] CachedFiles = new string[0];
    private static string[] SkippedPaths = new string[0];
    private static string ExportHeader = "";
    private static string ExportFooter = "";

    // The five listing caches of the lookups in ArtworkResolver.ExistingFiles.cs: folder keys (ArrayList),
    // listings, sorted keys with their list positions, and the CacheEntry copies.
    private static ArrayList blz = new ArrayList(), blx = new ArrayList(), bnp = new ArrayList();
    private static string be = "";
    private static int bf = -2;
    private static string[] bnq = new string[0], bnr = new string[0];
    private static int[] bd = new int[0];
    private static CacheEntry[] bly = new CacheEntry[0];
    private static string ca;
    private static bool cb;
    private static string bme = "";
    private static int bmg = -2;
    private static ArrayList bmb = new ArrayList(), bmj = new ArrayList(), bmc = new ArrayList();
    private static string[] bmf = new string[0], bmh = new string[0];
    private static int[] bmi = new int[0];
    private static CacheEntry[] bmd = new CacheEntry[0];
    private static ArrayList bmt = new ArrayList(), bmz = new ArrayList(), bmu = new ArrayList();
    private static string[] bmw = new string[0], bmx = new string[0];
    private static int[] bmy = new int[0];
    private static CacheEntry[] bmv = new CacheEntry[0];
    private static ArrayList bml = new ArrayList(), bmr = new ArrayList(), bmm = new ArrayList();
    private static string[] bmo = new string[0], bmp = new string[0];
    private static int[] bmq = new int[0];
    private static CacheEntry[] bmn = new CacheEntry[0];
    private static ArrayList bni = new ArrayList(), bno = new ArrayList(), bnj = new ArrayList();
    private static string[] bnl = new string[0], bnm = new string[0];
    private static int[] bnn = new int[0];
    private static CacheEntry[] bnk = new CacheEntry[0];

    /// <summary>Whether the file exists, through the memoised listing cache.</summary>
    private static bool am(string path) => CachedFileExists(path);

    /// <summary>The artwork file for title in folder, tried under its article variants.</summary>
    private static string ak(string folder, string title, string extension) => ResolveArticleFileUncached(folder, title, extension);
    
    /// <summary>
    /// The three imports form one sequence: WNetOpenEnum yields an enumeration handle,
    /// WNetEnumResource reads entries from it, and WNetCloseEnum releases it. CharSet.Auto selects
    /// the wide-character entry points on current Windows.
    /// </summary>
    [DllImport("MPR.dll", CharSet=CharSet.Auto)]
    public static extern int WNetEnumResource(IntPtr a, ref int p1, IntPtr p2, ref int p3);
    [DllImport("MPR.dll", CharSet=CharSet.Auto)]
    public static extern int WNetOpenEnum(uint a, uint p1, uint p2, [In][MarshalAs(UnmanagedType.AsAny)] object p3, out IntPtr p4);
    [DllImport("MPR.dll", CharSet=CharSet.Auto)]
    public static extern int WNetCloseEnum(IntPtr a);

    public static int GetDriveFreeGigabytes(string path)
    {
        int freeGigabytes;
        // The StringHelper tests are run against both the "//" and the backslash prefix; if either
        // returns 1, the drive list is never queried.
        if (StringHelper.af(StringHelper.ay(path), "//") == 1 | StringHelper.af(StringHelper.ay(path), @"\\") == 1)
        {
            // This fixed figure is reported regardless of the real free space behind the path.
            freeGigabytes = 2000;
        }
        else
        {
            // Stays -1 when no ready drive passes the match below, so callers can tell "unknown"
            // apart from zero.
            freeGigabytes = -1;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Skipping drives that are not ready avoids the IOException that reading
                // TotalFreeSpace raises on them, for example an empty optical drive.
                if (drive.IsReady)
                {
                    // The match is tested in both argument orders, path against root and root
                    // against path. The first ready drive with a positive result wins; later
                    // drives are not examined.
                    if (StringHelper.af(StringHelper.aj(path), StringHelper.aj(drive.RootDirectory.FullName)) > 0 || StringHelper.af(StringHelper.aj(drive.RootDirectory.FullName), StringHelper.aj(path)) > 0)
                    {
                        // Free bytes are divided by 1024 three times and rounded by
                        // Convert.ToInt32 to the nearest even integer on ties. For example,
                        // 53,687,091,200 bytes gives 50, and 1.5 GiB gives 2.
                        freeGigabytes = Convert.ToInt32(drive.TotalFreeSpace / 1024.0 / 1024.0 / 1024.0);
                        break;
                    }
                }
            }
        }
        return freeGigabytes;
    }
    
    public static string FormatItemLabel(GameList.GameEntry entry, ref bool state1, ref bool state2, ref bool state3, ref bool state4, ref bool state5, bool option1, bool option2, int index, bool option3, bool option4, bool option5, bool option6, bool option7)
    {
        // Arguments pass straight through, with false, false, 0 and false filled into the extra
        // ResolvePath parameters. The five ref flags go through by reference, so whatever
        // ResolvePath writes to them reaches this method's caller.
        return ArtworkResolver.ResolvePath(entry, ref state1, ref state2, ref state3, ref state4, ref state5, option1, option2, index, option3, option4, false, option5, option6, option7, false, 0, false);
    }

    /// <summary>
    /// Requires gameIndex to be a valid index into GameList.i, because both the success and the
    /// failure branch write to that element.
    /// </summary>
    public static void DownloadFileWithFallback(string url, string destinationPath, int gameIndex)
    {
        WebClient client = default(WebClient);
        try
        {
            // A true result from FileCache.cgj ends the call before any network access. If the
            // check itself throws, the exception is discarded and the download still goes ahead.
            if (FileCache.cgj(destinationPath))
            {
                return;
            }
        }
        catch (Exception)
        {
        }
        client = new WebClient();
        try
        {
            // DownloadFile blocks the calling thread until the transfer finishes or throws.
            client.DownloadFile(url, destinationPath);
            // These three resets repeat in the catch branch, so the fields end up the same whether
            // or not the download succeeded.
            MediaPaths.ch = "";
            AppState2.mi = -1;
            GameList.i[gameIndex].aa = "";
        }
        catch (Exception)
        {
            try
            {
                // After a failed download, the destination path is handed to FileCache.cgi, and
                // any exception from that call is ignored so the resets still run.
                FileCache.cgi(destinationPath);
            }
            catch (Exception)
            {
            }

            MediaPaths.ch = "";
            AppState2.mi = -1;
            GameList.i[gameIndex].aa = "";
        }

        // This line is reached after either branch, because the catch handles every Exception from
        // the download block.
        client.Dispose();
        client = null;
    }
}
