/*
 * Keeps the program's shared settings and runtime flags as public static fields, gives them
 * starting values in a static constructor that runs once before any member is first used, and adds
 * small static helpers around them. EncodeValue and DecodeValue form a pair built on two private
 * marker strings that the constructor prepares. CleanTitle runs a title through regex removals and
 * bracket cuts and hands the result to StripDiskSuffix. ReplaceSpecialChars,
 * ReplaceSpecialCharsAndParens and KeepAlphanumeric flatten a name by stripping punctuation and
 * words. GetTimingInfo and IsRunAsAdmin query the operating system, and IsRunAsAdmin caches its
 * answer in two private fields.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using System.Threading;

internal sealed partial class AppState
{
    /// <summary>
    /// Receives composition timing from DwmGetCompositionTimingInfo. Sequential layout with Pack =
    /// 1 inserts no gaps, so Marshal.SizeOf adds the fields exactly: 4 + 8 + 8 + 8 + 8 + 8 + 4 + 8
    /// + 8 + 4 + 8 + 8 + 4 + 8 + 4 + 8 + 4 + 8 + 4 + 8 + 160 = 292 bytes, the value GetTimingInfo
    /// writes into StructSize. Field order and widths fix where the native side writes, so
    /// inserting, removing or retyping a field shifts every later one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct CompositionTimingInfo
    {
        /// <summary>
        /// Must hold the struct's own marshalled size before the native call. GetTimingInfo sets
        /// it, and on the early-return path it stays 0 from default().
        /// </summary>
        public int StructSize;
        public RateFraction RefreshRate;
        public ulong RefreshPeriod;
        public RateFraction ComposeRate;

        public ulong VBlankTime;

        public ulong VBlankCount;
        public uint DroppedFrames;

        public ulong PresentTime;
        public ulong PresentCount;

        public uint PresentRefresh;

        public ulong PresentQpcTicks;

        public ulong PresentQpc;
        public uint Flags1;

        public ulong Qpc3;


        public uint Flags2;

        public ulong Qpc4;

        public uint Flags3;

        public ulong Qpc5;

        public uint Flags4;

        public ulong Qpc6;

        /// <summary>
        /// Twenty ulong fields, 160 of the 292 bytes, that only enlarge the buffer handed to the
        /// native call. Nothing in this file gives them a meaning.
        /// </summary>
        public ulong Padding1;

        public ulong Padding2;

        public ulong Padding3;

        public ulong Padding4;

        public ulong Padding5;

        public ulong Padding6;

        public ulong Padding7;

        public ulong Padding8;

        public ulong Padding9;

        public ulong Padding10;

        public ulong Padding11;

        public ulong Padding12;

        public ulong Padding13;

        public ulong Padding14;

        public ulong Padding15;

        public ulong Padding16;

        public ulong Padding17;

        public ulong Padding18;

        public ulong Padding19;

        public ulong Padding20;
    }

    /// <summary>
    /// Two 32-bit unsigned values, 8 bytes with no gap, embedded twice in CompositionTimingInfo.
    /// The pair is kept as two integers with no division done here, and a default instance has
    /// Denominator 0.
    /// </summary>
    internal struct RateFraction
    {
        public uint Numerator;
        public uint Denominator;
    }

    /// <summary>
    /// Set once from Application.StartupPath in the static constructor. The artwork and log paths
    /// are built from it by plain string concatenation.
    /// </summary>
    public static string StartupDir;
    public static string ArtworkDownloadDir;
    public static string LogDir;
    public static bool IsEnabledByDefault = true;
    /// <summary>
    /// Written only by the static constructor and read by EncodeValue and DecodeValue. Changing
    /// either marker between an encode and the matching decode breaks the round trip.
    /// </summary>
    private static string EscapeMarker;
    private static string EqualsMarker;
    /// <summary>
    /// readonly, so it can be assigned only in the static constructor. It is true when the OS major
    /// version is 6 or more: 6.1 gives true and 5.1 gives false.
    /// </summary>
    public static readonly bool IsWindowsVistaOrLater;
    /// <summary>
    /// The four AccessFlagBit fields get 1, 2, 4 and 8, one distinct bit each. Any set of them
    /// combines with | and is tested with &amp;: 1 | 4 = 5, 5 &amp; 4 = 4, and 5 &amp; 2 = 0.
    /// </summary>
    public static uint AccessFlagBit1;
    public static uint AccessFlagBit2;
    public static uint AccessFlagBit4;
    public static uint AccessFlagBit8;
    /// <summary>
    /// Created once in the static constructor, so every lock taken on SyncLock shares one instance.
    /// Reassigning it while a thread holds the lock would let other threads lock a different
    /// object.
    /// </summary>
    public static object SyncLock;
    public static int StateCode;
    public static bool IsPaused;
    public static bool IsStopping;
    public static bool IsBusy;
    public static ItemFlagTable.ThemeSettings Theme;
    public static bool IsInitialized;
    public static int RetryCount;
    public static bool IsMinimized;
    public static bool ShowTrayIcon;
    public static bool ShowNotifications;
    public static string LastStatus;
    public static string LastMessage;
    public static bool IsSearching;
    public static bool IsSyncing;
    public static int ProgressCount;
    public static bool IsDirty;
    public static bool IsLocked;
    public static string CurrentFolder;
    public static int MaxThreads;
    public static string ProfileName;
    public static int ItemIndex;
    public static int ItemCount;
    public static bool IsConnected;
    public static bool IsAuthenticated;
    public static int ErrorCount;
    public static bool IsCancelled;
    public static bool IsPlaying;
    public static int VolumeLevel;
    public static bool IsMuted;
    public static byte ThemeId;
    /// <summary>
    /// Starts at 10600000, the double literal 10.6E6 cast to long.
    /// </summary>
    public static long TimeoutMs;
    public static bool IsFirstRun;
    public static bool IsUpdateAvailable;
    public static bool IsLogEnabled;
    public static bool IsDebugMode;
    public static bool IsOffline;
    public static int SelectedTab;
    public static string ServerUrl;
    public static bool IsCompactView;
    public static bool AutoSave;
    public static string BackupPath;
    public static bool IsExpanded;
    /// <summary>
    /// The last source SettingsReader consults on every lookup. The static constructor does not
    /// assign it, so it is null until code sets it, and any SettingsReader call before then throws
    /// NullReferenceException.
    /// </summary>
    public static IniFile2 ActiveProvider;
    public static int ColumnWidth;
    public static string ViewName;
    public static bool IsSortAscending;
    public static int RowHeight;
    public static bool IsLoaded;
    public static bool IsRefreshing;
    /// <summary>
    /// Cache for IsRunAsAdmin: AdminChecked turns true after the first call, and AdminResult keeps
    /// that call's answer for every later call.
    /// </summary>
    private static bool AdminChecked;
    private static bool AdminResult;
    public static bool IsDebugLogging;
    public static string UserNotes;
    public static Thread WorkerThread;
    public static bool IsIdle;
    public static int RetryDelay;
    public static bool IsSaved;
    /// <summary>
    /// Set to null by the static constructor, so readers must expect null until a session is
    /// assigned.
    /// </summary>
    public static SessionState Session;
    public static bool IsVisible;
    public static int PageSize;
    public static bool IsScanning;
    public static IntPtr WindowHandle;
    public static bool IsReady;
    public static string[] RecentFiles;
    public static bool IsTrackingEnabled;
    public static bool IsSilent;
    public static double ZoomLevel;
    public static double OpacityLevel;
    public static double DisplayRatio;
    public static bool IsHighlighted;
    public static bool IsSelectionMode;
    public static bool IsFiltered;
    public static bool IsGrouped;
    public static int GroupCount;
    public static bool IsTopMost;
    public static int RowCount;
    public static int ColumnCount;
    public static int PageIndex;
    public static bool IsCollapsed;
    public static bool IsPinned;
    public static bool IsHidden;
    public static bool IsReadOnly;
    public static bool IsChecked;
    public static bool AllowDrop;
    public static bool AllowResize;
    public static bool IsPrinting;
    public static DateTime LastUpdated;
    public static long LastSizeBytes;
    public static bool IsExporting;
    public static double DownloadRatio;
    public static int Priority;
    public static string ExportPath;
    public static int Attempts;
    public static bool ShowHints;
    public static bool ShowStatusBar;
    public static bool IsUnicode;
    public static bool IsCaseSensitive;
    public static bool IsRegex;
    public static bool IsExactMatch;
    public static string SearchText;
    public static bool IsHighContrast;
    public static int Timeout;
    public static long TotalBytes;
    public static bool IsVerbose;
    public static string ToolPath;
    public static bool UseProxy;
    public static bool IsAutoStart;
    public static bool IsMinimizedToTray;
    public static int ScrollOffset;
    public static bool IsEditable;
    public static bool IsRunningTask;
    public static bool IsSubmitted;
    public static bool IsCollapsedView;
    public static int MaxCount;
    public static int MinCount;
    public static bool IsBatch;
    public static bool IsSkipped;
    public static bool IsForced;
    public static bool IsAutoRefresh;
    public static bool IsDefaultView;
    public static int ExitCode;
    public static Exception LastException;
    public static DateTime LastErrorTime;
    public static double ElapsedSeconds;
    public static string CurrentUser;
    public static string LastUserName;
    public static ItemFlagTable.ThemeSettings ThemeOptions;
    public static string ExecutablePath;
    public static string ConfigPath;
    public static string TempPath;
    public static int SessionId;
    public static bool IsSessionValid;
    public static bool IsNetworkOnline;
    public static bool IsPortable;
    public static bool IsElevated;
    public static bool IsWaiting;
    public static bool IsDisposed;
    public static int DefaultWidth;
    public static int DefaultHeight;
    public static int WindowX;
    public static int WindowY;
    public static int DockPosition;
    public static bool IsWideLayout;
    public static bool IsTallLayout;
    public static bool IsResizable;
    public static bool IsHovered;
    public static bool IsPressed;
    public static bool IsDragging;
    public static bool IsFocused;
    public static bool IsEnabledView;
    public static int ScreenCount;
    public static int[] ColumnWidths;
    public static bool IsMaximized;
    public static bool IsFullScreen;
    public static bool IsTooltipShown;
    public static bool IsAnimating;
    public static bool IsLayoutDirty;
    public static bool IsRenderPending;
    public static bool IsScrolling;
    public static int ScrollSpeed;
    public static bool IsDropdownOpen;
    public static bool IsMenuOpen;
    public static string MenuTitle;
    public static bool IsToolbarVisible;
    public static string TitleText;
    /// <summary>
    /// Created in the static constructor, so it is non-null from type initialization on unless
    /// reassigned.
    /// </summary>
    public static BookmarkStore ItemCache;
    public static bool IsCacheValid;
    public static long CacheSize;
    public static bool IsCacheFull;
    public static int HistoryIndex;
    public static IntPtr ParentHandle;
    public static bool IsModal;
    public static bool IsHeadless;
    public static byte[] ImageBytes;
    public static bool IsImageLoaded;
    public static double Brightness;
    public static double Contrast;
    public static int Sharpness;
    public static bool IsHdEnabled;
    public static int BatchSize;
    public static int BatchIndex;
    public static bool IsAutoSaveEnabled;
    public static bool IsLocalOnly;
    public static bool IsPublic;
    public static string Tagline;
    public static bool IsEncrypted;
    public static bool IsCompressed;
    public static bool IsBackupEnabled;
    public static int BackupCount;
    public static bool IsRemembered;
    public static bool IsStartHidden;
    public static bool IsLoggingDisabled;
    public static bool IsNotified;
    public static string[] PendingFiles;
    public static int QueueLength;
    public static int QueueIndex;
    public static int QueueLimit;
    public static bool IsQueueActive;
    public static bool IsQueuePaused;
    public static double Gain;
    public static bool IsBoosted;
    public static bool IsNormalized;
    public static int Offset;
    public static bool IsSyncPending;
    public static bool IsSyncDone;
    public static int FrameCount;
    public static int FrameIndex;
    public static int FrameRate;
    public static int FrameLimit;
    public static bool IsFrameSkip;
    public static string RemoteHost;
    public static ak.ConnectionInfo Connection;
    public static int Port;
    public static bool IsSecure;
    public static bool IsProxyEnabled;
    public static double ScaleX;
    public static double ScaleY;
    public static bool IsAnchored;
    public static int Anchor;
    public static bool IsSnapping;
    public static double SnapDistance;
    public static int Margin;
    public static bool IsAligned;
    public static bool IsStretched;
    public static bool IsCentered;
    public static bool IsAutoCenter;
    public static bool IsWrapped;
    public static bool IsDoubleBuffered;
    /// <summary>
    /// When true, SettingsReader tries bj.PrimarySettings and then bj.FallbackSettings before
    /// ActiveProvider. The constructor starts it false, so only ActiveProvider is read until it is
    /// switched on.
    /// </summary>
    public static bool UseExternalSettings;
    /// <summary>
    /// Not assigned in the static constructor, so it holds the enum's zero value. The secondary and
    /// tertiary selections are set to notselected explicitly.
    /// </summary>
    public static bj.BakSelected PrimaryBakSelection;
    public static bj.BakSelected SecondaryBakSelection;
    public static int PrimaryIndex;
    public static int SecondaryIndex;
    public static bj.BakSelected TertiarySelection;
    public static bool IsTertiaryEnabled;
    public static bool IsAutoSelect;
    public static int Selection;
    public static bool IsSelectionLocked;
    public static string ArtistName;
    public static string AlbumName;
    public static byte Quality;
    public static bool IsHighQuality;
    public static int TrackNumber;
    public static int DiscNumber;
    public static int YearValue;
    public static int BitRate;
    public static string GenreName;
    public static int PlayCount;
    public static bool IsRated;
    public static int Rating;
    public static bool IsFavorite;
    public static int SkipCount;
    public static bool IsShuffle;
    public static string LastPlayedFile;
    public static bool IsRepeat;
    public static bool IsMute;
    public static bool IsTrackVisible;
    public static bool IsCoverShown;
    public static bool IsLyricsShown;
    public static int LyricIndex;
    /// <summary>
    /// A non-generic ArrayList, so items come out as object and need a cast.
    /// </summary>
    public static ArrayList PlayQueue;
    public static string Lyrics;
    public static string CoverPath;
    public static TrackInfo[] Tracks;
    public static bool[] TrackFlags;
    public static Thread RefreshThread;
    public static int RefreshCount;
    public static bool IsRefreshRunning;
    public static bool IsSearchRunning;
    public static bool IsUpdating;
    public static bool IsUpdateStarted;
    public static string UpdateMessage;
    public static string[] LogLines;
    public static bool IsLogFull;
    public static int LogLimit;
    public static bool IsLogClosed;
    public static bool IsLogTruncated;
    public static bool IsLogVisible;
    public static bool IsFileLocked;
    public static bool IsAutoUpdate;
    public static bool IsCheckingVersion;
    public static bool IsShowProgress;
    public static bool IsSubmitDisabled;
    public static bool IsLoginRequired;
    public static bool IsAuthorized;
    public static bool IsRegistered;
    public static int FailedAttempts;
    public static string[] BlockedPaths;
    public static int RecoveryIndex;
    public static int RecoveryLimit;
    public static int RetryIndex;
    public static int RetryLimit;
    public static bool IsVerifying;
    public static bool IsVerified;
    public static bool IsSigned;
    public static bool IsTrusted;
    public static bool IsChecksumOk;
    public static bool IsMd5Ok;
    public static float ScaleFactor;
    public static float ScaleOffset;
    public static int HeightSteps;
    public static int WidthSteps;
    public static int Zoom;
    public static int Depth;
    public static int Layer;
    public static int Level;
    public static int Step;
    public static double Delay;
    public static bool IsReverse;
    public static bool IsLooping;
    public static bool IsMirrored;
    public static int Index;
    public static bool IsSeekable;
    public static bool IsEnabledDefault;
    public static bool IsEasing;
    public static int Duration;
    public static int ElapsedTicks;
    public static string[] Aliases;
    public static bool IsAliased;
    public static bool IsLabelVisible;
    public static bool IsTitleVisible;
    public static bool IsAutoClose;
    public static double Width;
    public static double Height;
    public static bool IsFixedSize;
    public static bool IsScrollable;
    public static float LineSpacing;
    public static string FontName;
    public static int FontSize;
    public static double Top;
    public static double Bottom;
    public static double Left;
    public static float Rotation;
    public static bool IsBold;
    public static bool IsItalic;
    public static bool IsUnderlined;
    public static int Alignment;
    public static int Padding;
    public static int Spacing;
    public static double MinWidth;
    public static double MinHeight;
    public static bool IsResizeHandle;
    public static double MaxWidth;
    public static int ColumnSpan;
    public static int RowSpan;
    public static int Gutter;
    public static bool IsRowMode;
    public static int TabIndex;
    public static int ZOrder;
    public static int Rank;
    public static double Threshold;
    public static int Cursor;
    public static int Scale;
    public static int Multiplier;
    public static double MaxHeight;
    public static double Epsilon;
    public static double Tolerance;
    public static int Iterations;
    public static int Precision;
    public static double DefaultOpacity;
    public static int Minimum;
    public static bool IsBlinking;
    public static bool IsGlowing;
    public static int Round;
    public static int CornerRadius;
    public static int Stride;
    public static int Pitch;
    public static int Yaw;
    public static int Roll;
    public static int Angle;
    public static int Sequence;
    public static int Delta;
    public static string Separator;
    public static bool IsStrict;
    public static bool IsLenient;
    public static bool IsCaseFold;
    public static bool IsTrimmed;
    public static bool IsNormalizedText;
    public static bool IsCompressedZip;
    public static bool IsEncodedUtf;
    public static bool IsBase64;
    public static bool IsReserved;
    public static int RequestCount;
    public static int ResponseCount;
    public static bool IsRequestPending;
    public static bool IsResponseReady;
    public static bool IsCompleted;
    public static int ProtocolVersion;
    public static bool IsLegacyMode;
    public static string ServerName;
    public static string UserAgent;
    public static string Referrer;
    public static string CookieValue;
    public static string AuthToken;
    public static int PortNumber;
    public static int MaxRetries;
    public static int TimeoutSeconds;
    public static bool IsKeepAlive;
    public static int ReconnectDelay;
    public static int HeartbeatInterval;
    public static int PingLimit;
    public static string HostName;
    public static string DomainName;
    public static string UserName;
    public static string PasswordHint;
    public static bool IsRememberMe;
    public static bool IsAutoLogin;
    public static bool IsTlsRequired;
    public static int CertIndex;
    public static string CertPath;
    public static bool IsCertValid;
    public static bool IsDebugAllowed;
    public static bool IsStrictMode;
    public static string Locale;
    public static string TimeZone;
    public static string Culture;
    public static string DateFormat;
    public static int YearStart;
    public static int YearEnd;
    public static long StartTicks;
    public static long EndTicks;
    public static bool IsInterval;
    public static int MonthIndex;
    public static int DayIndex;
    public static string SubjectLine;
    public static string BodyText;
    public static string Signature;
    public static ThemeRecord CurrentTheme;
    public static bool IsThemeLocked;
    public static int ThemeIndex;
    public static bool IsBlurEnabled;
    public static bool IsShadowEnabled;
    public static int ShadowOffset;
    public static bool IsGlassEnabled;
    public static bool IsAcrylicEnabled;
    public static string BackgroundImage;
    public static string ForegroundText;
    public static bool IsColorInverted;
    public static int ColorIndex;
    public static bool IsGrayscale;
    public static int Saturation;
    public static bool IsDefaultLayout;
    public static bool IsSnapshotTaken;
    public static byte AlphaValue;
    public static byte Intensity;
    public static bool IsHalfOpacity;
    public static bool IsFlashing;
    public static int FlashCount;
    public static int FlashInterval;
    public static int FlashDuration;
    public static bool IsPulsing;
    public static bool IsAnimated;
    public static bool IsSmoothScroll;
    public static bool IsLowPower;
    public static bool IsHighPower;
    public static bool IsBatteryMode;
    public static bool IsChargingDetected;
    public static bool IsOnBattery;
    public static bool IsSleepAllowed;
    public static bool IsHibernating;
    public static bool IsStandby;
    public static bool IsPowerSaving;
    public static bool IsDisplayOn;
    public static bool IsDisplayDimmed;
    public static bool IsLockOnSleep;
    public static bool IsTimerRunning;
    public static int TimerTicks;
    public static int TimerLimit;
    public static bool IsTimerPaused;
    public static bool IsTimerStopped;
    public static int ClockHour;
    public static int ClockMinute;
    public static int ClockSecond;
    public static int ClockMillisecond;
    public static int ClockDayOffset;
    public static string TimeLabel;
    public static int FrameDelay;
    public static int FrameBudget;
    public static bool IsFrameCapped;
    public static bool IsVsyncEnabled;
    public static bool IsGpuAccelerated;
    public static bool IsTextAntialias;
    public static bool IsSubpixel;
    public static bool IsLigatures;
    public static bool IsKerning;
    public static bool IsHinting;
    public static int SpacingAdjust;
    public static bool IsPaletteMode;
    public static double Dpi;
    public static bool IsHighDpi;
    public static string ThemeName;
    public static int ThemeVersion;
    public static bool IsThemeEnabled;
    public static string ThemeAuthor;
    public static bool IsThemeDefault;

    /// <summary>
    /// Runs once, before the first access to any AppState member. Field initializers such as
    /// IsEnabledByDefault = true run just before this body, and fields not listed here keep the CLR
    /// defaults of 0, false or null. An exception thrown here surfaces as
    /// TypeInitializationException on that access and on every later one.
    /// </summary>
    static AppState()
    {
        StartupDir = Application.StartupPath;
        // No trailing separator, unlike LogDir. With StartupDir C:\Launcher the results are
        // C:\Launcher\MEDIA\DOWNLOADED ARTWORK and C:\Launcher\LOG\, so only LogDir can have a
        // file name appended directly.
        ArtworkDownloadDir = StartupDir + "\\MEDIA\\DOWNLOADED ARTWORK";
        LogDir = StartupDir + "\\LOG\\";
        // EscapeMarker joins two ArrayUtil.v(255) results and EqualsMarker two ArrayUtil.v(254)
        // results. Setting them here guarantees both exist before EncodeValue or DecodeValue can
        // run.
        EscapeMarker = ArrayUtil.v(255) + ArrayUtil.v(255);
        EqualsMarker = ArrayUtil.v(254) + ArrayUtil.v(254);
        Version osVersion;
        osVersion = Environment.OSVersion.Version;
        // Uses the same threshold of 6 as GetTimingInfo's Version check, but compares only the
        // major number.
        IsWindowsVistaOrLater = osVersion.Major >= 6;
        AccessFlagBit1 = 1;
        AccessFlagBit2 = 2;
        AccessFlagBit4 = 4;
        AccessFlagBit8 = 8;
        SyncLock = new object();
        StateCode = 1;
        IsPaused = false;
        IsStopping = false;
        IsBusy = false;
        IsInitialized = false;
        RetryCount = 0;
        IsMinimized = false;
        ShowTrayIcon = true;
        ShowNotifications = true;
        LastStatus = "";
        LastMessage = "";
        IsSearching = false;
        IsSyncing = false;
        ProgressCount = 0;
        IsDirty = false;
        IsLocked = false;
        ag = null;
        ItemCount = 0;
        IsConnected = false;
        IsAuthenticated = false;
        ErrorCount = 0;
        ThemeId = 0;
        TimeoutMs = (long)(10.6E6);
        IsOffline = false;
        SelectedTab = 0;
        IsCompactView = false;
        AutoSave = true;
        IsExpanded = false;
        ColumnWidth = 0;
        IsSortAscending = true;
        IsEnabledByDefault = true;
        IsDebugLogging = false;
        UserNotes = "";
        WorkerThread = null;
        IsIdle = true;
        RetryDelay = 0;
        bt = null;
        IsSaved = false;
        Session = null;
        IsVisible = true;
        IsScanning = false;
        IsReady = false;
        // One empty string rather than an empty array, so Length starts at 1 and RecentFiles[0] is
        // readable at once.
        RecentFiles = new string[] { "" };
        IsTrackingEnabled = true;
        IsHighlighted = false;
        IsSelectionMode = false;
        IsFiltered = false;
        IsGrouped = false;
        GroupCount = 0;
        IsTopMost = false;
        RowCount = 0;
        PageIndex = 0;
        IsCollapsed = false;
        IsPinned = false;
        IsHidden = false;
        IsReadOnly = false;
        IsChecked = false;
        AllowDrop = true;
        AllowResize = true;
        IsPrinting = false;
        IsExporting = false;
        ShowHints = true;
        ShowStatusBar = true;
        IsUnicode = false;
        IsCaseSensitive = false;
        IsRegex = false;
        IsExactMatch = false;
        IsHighContrast = false;
        IsVerbose = false;
        // A fixed absolute path under Program Files (x86). It is only a string here, and nothing
        // checks that the file exists.
        ToolPath = @"C:\Program Files (x86)\CPWizard\cpwizard.exe";
        UseProxy = false;
        IsAutoStart = false;
        IsMinimizedToTray = false;
        IsEditable = true;
        IsRunningTask = false;
        IsSubmitted = false;
        IsCollapsedView = false;
        MaxCount = 999;
        MinCount = 0;
        IsBatch = false;
        IsSkipped = false;
        IsForced = false;
        IsAutoRefresh = true;
        IsDefaultView = false;
        // A blank Exception instead of null, so LastException.Message can be read before any error
        // has been stored.
        LastException = new Exception();
        IsSessionValid = false;
        IsNetworkOnline = false;
        IsPortable = false;
        IsElevated = false;
        DefaultWidth = 600;
        DefaultHeight = 800;
        WindowY = 0;
        DockPosition = 0;
        IsWideLayout = false;
        IsTallLayout = false;
        IsResizable = true;
        // Five zero entries, valid indices 0 to 4.
        ColumnWidths = new int[] { 0, 0, 0, 0, 0 };
        IsMaximized = false;
        IsFullScreen = false;
        IsTooltipShown = false;
        IsAnimating = false;
        IsLayoutDirty = false;
        IsRenderPending = false;
        IsScrolling = false;
        IsDropdownOpen = false;
        ItemCache = new BookmarkStore();
        IsCacheValid = false;
        IsCacheFull = false;
        HistoryIndex = 0;
        IsModal = false;
        IsHeadless = false;
        // A single zero byte, so Length is 1, not 0.
        ImageBytes = new byte[] { 0 };
        IsImageLoaded = false;
        IsHdEnabled = false;
        BatchSize = 0;
        BatchIndex = 0;
        IsAutoSaveEnabled = true;
        IsLocalOnly = false;
        IsPublic = false;
        IsEncrypted = false;
        IsBackupEnabled = true;
        BackupCount = 0;
        IsRemembered = true;
        IsStartHidden = false;
        IsLoggingDisabled = false;
        IsNotified = false;
        // Six labels: index i holds "Disk " followed by i + 1, so index 0 is "Disk 1" and index 5
        // is "Disk 6".
        PendingFiles = new string[]
		{
			"Disk 1",
			"Disk 2",
			"Disk 3",
			"Disk 4",
			"Disk 5",
			"Disk 6"
		};
        QueueLength = 0;
        QueueIndex = 0;
        QueueLimit = 0;
        IsQueueActive = false;
        Gain = 1.0;
        IsNormalized = false;
        IsSyncPending = false;
        IsSyncDone = false;
        FrameIndex = 0;
        FrameRate = 0;
        IsFrameSkip = false;
        RemoteHost = "DeInterlace";
        Port = 0;
        IsSecure = true;
        IsProxyEnabled = false;
        IsAnchored = false;
        Anchor = 0;
        IsSnapping = false;
        SnapDistance = 255;
        IsAligned = false;
        IsStretched = true;
        IsCentered = false;
        IsAutoCenter = false;
        IsWrapped = false;
        IsDoubleBuffered = false;
        UseExternalSettings = false;
        SecondaryBakSelection = bj.BakSelected.notselected;
        // Starts at -1 rather than 0, so both indices begin outside any zero-based range.
        PrimaryIndex = -1;
        SecondaryIndex = -1;
        TertiarySelection = bj.BakSelected.notselected;
        IsTertiaryEnabled = false;
        IsAutoSelect = true;
        Selection = 0;
        IsSelectionLocked = false;
        IsHighQuality = false;
        IsRated = true;
        Rating = 0;
        IsFavorite = false;
        IsShuffle = true;
        IsTrackVisible = false;
        IsCoverShown = false;
        IsLyricsShown = false;
        LyricIndex = 0;
        PlayQueue = new ArrayList();
        // Empty arrays, not null, so Length reads 0 and foreach runs zero times. Tracks and
        // TrackFlags start at the same length.
        Tracks = new TrackInfo[] { };
        TrackFlags = new bool[] { };
        RefreshThread = null;
        IsRefreshRunning = false;
        IsSearchRunning = false;
        IsUpdating = false;
        IsUpdateStarted = false;
        // 4501 slots, indices 0 to 4500, each null until written.
        LogLines = new string[4501];
        IsLogFull = false;
        IsLogClosed = false;
        IsLogTruncated = false;
        IsLogVisible = false;
        IsAutoUpdate = true;
        IsCheckingVersion = false;
        IsShowProgress = true;
        IsAuthorized = false;
        IsRegistered = false;
        FailedAttempts = 0;
        BlockedPaths = new string[] { };
        RecoveryIndex = 0;
        RecoveryLimit = 0;
        IsVerifying = false;
        IsVerified = false;
        IsTrusted = false;
        IsChecksumOk = false;
        Layer = 0;
        Step = 1;
        IsReverse = false;
        IsLooping = false;
        IsMirrored = false;
        Index = 0;
        IsSeekable = false;
        IsEnabledDefault = true;
        Duration = 0;
        ElapsedTicks = 0;
        // Three entries: index 0 is "SHIFT", 1 is "ALT" and 2 is "CTRL".
        Aliases = new string[] { "SHIFT", "ALT", "CTRL" };
        IsAliased = false;
        IsLabelVisible = false;
        IsTitleVisible = false;
        IsAutoClose = true;
        Width = 0;
        Height = 0.3;
        FontSize = 2;
        Top = 0;
        Bottom = 20;
        Left = -148;
        Rotation = 0;
        IsBold = false;
        IsItalic = false;
        IsUnderlined = false;
        Alignment = 0;
        Spacing = 1;
        MinHeight = 0;
        IsResizeHandle = false;
        MaxWidth = 0;
        ColumnSpan = 1;
        RowSpan = 1;
        Gutter = 1;
        IsRowMode = false;
        TabIndex = 1;
        ZOrder = 1;
        Rank = 0;
        Threshold = -150;
        Cursor = 0;
        Scale = 1;
        Multiplier = 1;
        MaxHeight = 1;
        Epsilon = 0.01;
        Tolerance = 0;
        Precision = 0;
        Iterations = 0;
        DefaultOpacity = 2;
        IsBlinking = false;
        IsGlowing = false;
        Stride = 1;
        Pitch = 1;
        Yaw = 1;
        Roll = 1;
        Angle = 1;
        oe = new Rectangle[8];
        Sequence = 1;
        Delta = 0;
        Separator = "";
        RequestCount = 0;
        ResponseCount = 0;
        IsResponseReady = false;
        ProtocolVersion = 21;
        PortNumber = 1;
        MaxRetries = 2;
        TimeoutSeconds = 2;
        IsKeepAlive = false;
        ReconnectDelay = 2;
        HeartbeatInterval = 2;
        PingLimit = 2;
        IsAutoLogin = false;
        IsTlsRequired = false;
        IsDebugAllowed = false;
        IsStrictMode = false;
        Locale = "";
        TimeZone = "";
        Culture = "";
        DateFormat = "";
        YearStart = 0;
        YearEnd = 0;
        StartTicks = 0;
        EndTicks = 0;
        IsInterval = false;
        MonthIndex = 0;
        DayIndex = 0;
        SubjectLine = "";
        BodyText = "";
        Signature = "";
        CurrentTheme = null;
        IsThemeLocked = false;
        ThemeIndex = 0;
        IsBlurEnabled = false;
        IsShadowEnabled = false;
        IsGlassEnabled = false;
        IsAcrylicEnabled = false;
        BackgroundImage = "";
        ForegroundText = "";
        IsColorInverted = false;
        ColorIndex = 0;
        IsGrayscale = false;
        Saturation = 0;
        IsDefaultLayout = true;
        IsSnapshotTaken = false;
        AlphaValue = 0;
        Intensity = 50;
        IsHalfOpacity = false;
        IsFlashing = false;
        FlashCount = 30;
        FlashDuration = 30;
        IsPulsing = false;
        IsAnimated = true;
        IsSmoothScroll = false;
        IsLowPower = false;
        IsHighPower = false;
        IsBatteryMode = false;
        IsChargingDetected = false;
        IsOnBattery = false;
        IsSleepAllowed = false;
        IsHibernating = false;
        IsStandby = true;
        IsPowerSaving = true;
        IsDisplayOn = false;
        IsDisplayDimmed = false;
        IsLockOnSleep = false;
        ry = null;
        ClockMillisecond = 0;
        ClockDayOffset = 0;
        TimeLabel = "";
        FrameDelay = 0;
        FrameBudget = 0;
        IsFrameCapped = false;
        IsVsyncEnabled = false;
        IsGpuAccelerated = false;
        IsTextAntialias = true;
        IsSubpixel = true;
        IsLigatures = false;
        SpacingAdjust = 0;
        IsPaletteMode = false;
        Dpi = 0.1;
        IsHighDpi = false;
        ThemeName = "";
        ThemeVersion = 0;
        IsThemeEnabled = false;
        ThemeAuthor = "";
        IsThemeDefault = false;
    }

    /// <summary>
    /// Reads m.Created on every call and caches nothing.
    /// </summary>
    public static bool IsHostCreated()
    {
        return m.Created;
    }

    /// <summary>
    /// Two nested ArrayUtil.aq calls: the inner one receives ArrayUtil.bqe and EscapeMarker, and
    /// the outer one "=" and EqualsMarker. DecodeValue keeps the same nesting, inner EscapeMarker
    /// pair and outer EqualsMarker pair, with the two strings of each pair swapped.
    /// </summary>
    public static string EncodeValue(string value)
    {
        return ArrayUtil.aq(ArrayUtil.aq(value, ArrayUtil.bqe, EscapeMarker), "=", EqualsMarker);
    }

    public static string DecodeValue(string value)
    {
        return ArrayUtil.aq(ArrayUtil.aq(value, EscapeMarker, ArrayUtil.bqe), EqualsMarker, "=");
    }
    /// <summary>
    /// Binds to the dwmapi.dll export of the same name. The struct goes by ref so the native side
    /// fills the caller's copy, and the int result is an HRESULT where 0 means success. Where the
    /// DLL or export is absent, the call throws, and GetTimingInfo catches that.
    /// </summary>
    [DllImport("dwmapi.dll")]
    public static extern int DwmGetCompositionTimingInfo(IntPtr windowHandle, ref CompositionTimingInfo timingInfo);

    /// <summary>
    /// Returns a zeroed struct on versions below 6.0 without touching dwmapi.dll. Otherwise it sets
    /// StructSize, asks first with a null window handle, and asks again with windowHandle only when
    /// that first call returns a nonzero HRESULT. The second call's result is not checked and any
    /// exception is swallowed, so callers get whatever fields were filled, possibly all zero.
    /// </summary>
    public static CompositionTimingInfo GetTimingInfo(IntPtr windowHandle)
    {
        CompositionTimingInfo timingInfo;
        // Version("6.0") has no build part, so 6.0.6000 compares greater than it and passes.
        // 5.1.2600 takes the early return.
        if (Environment.OSVersion.Version < new Version("6.0"))
        {
            timingInfo = default(CompositionTimingInfo);
            return timingInfo;
        }
        timingInfo = default(CompositionTimingInfo);
        // 292 with Pack = 1, and it must be set before each native call.
        timingInfo.StructSize = Marshal.SizeOf(typeof(CompositionTimingInfo));
        try
        {
            // default(IntPtr) is a null window handle. windowHandle is used only when this first
            // call fails with a nonzero result.
            if (DwmGetCompositionTimingInfo(default(IntPtr), ref timingInfo) != 0)
            {
                DwmGetCompositionTimingInfo(windowHandle, ref timingInfo);
            }
        }
        catch (Exception ex)
        {
        }

        return timingInfo;
    }

    /// <summary>
    /// The first call asks the current Windows identity whether it is in the built-in
    /// Administrators role and stores the answer, and later calls return the stored value without
    /// asking again. If the check throws, AdminResult keeps its default false but AdminChecked is
    /// still set, so every later call also returns false.
    /// </summary>
    public static bool IsRunAsAdmin()
    {
        bool result;
        if (AdminChecked)
        {
            result = AdminResult;
            return result;
        }
        try
        {
            AdminResult = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
        catch (Exception ex)
        {
        }
        AdminChecked = true;
        result = AdminResult;
        return result;
    }

    /// <summary>
    /// A null title gives an empty string. Otherwise, in order: version tags and Rev tags are
    /// removed, the text is cut at '(', then '[', then '{' when one appears after the first
    /// character, underscores become spaces and " - " becomes ": ", runs of spaces shrink to one,
    /// and StripDiskSuffix runs last.
    /// </summary>
    public static string CleanTitle(string title)
    {
        string result;

        if (title == null)
        {
            result = "";
            return result;
        }
        // The '.' in the pattern matches any one character, so "Game v1.2a" loses "v1.2a" and
        // "Game v1-2" loses "v1-2". The match is case-sensitive, so "V1.2" stays. One Replace pass
        // then turns the left-over double space in "Game  Deluxe" into one.
        string text = Regex.Replace(title, "v[0-9]+.[0-9]+[a-z]?", "").Replace("  ", " ");
        text = Regex.Replace(text, "[ ]$+", "");
        // Removes a non-word character, then "Rev" or "rev", an optional second non-word
        // character, and a number with an optional decimal part and trailing letters. "Game Rev 2"
        // and "Game-rev3" both become "Game". An underscore is a word character, so "Game_rev3" is
        // not matched.
        text = Regex.Replace(text, "(\\W(Rev|rev)(|\\W))(\\d+\\.?\\d*[a-z]*)", "").Replace("  ", " ");
        // The test is > 0, so a bracket at index 0 does not trigger the cut. In "Title (USA)" the
        // '(' is at index 6, so ArrayUtil.ao receives 1 and 6. The same rule holds for '[' and '{'
        // below.
        if (text.IndexOf("(", StringComparison.Ordinal) > 0)
        {
            text = ArrayUtil.ao(text, 1, text.IndexOf("(", StringComparison.Ordinal)).Trim();
            text = text.Trim();
        }
        if (text.IndexOf("[", StringComparison.Ordinal) > 0)
        {
            text = ArrayUtil.ao(text, 1, text.IndexOf("[", StringComparison.Ordinal)).Trim();
            text = text.Trim();
        }
        if (text.IndexOf("{", StringComparison.Ordinal) > 0)
        {
            text = ArrayUtil.ao(text, 1, text.IndexOf("{", StringComparison.Ordinal)).Trim();
            text = text.Trim();
        }
        // The swaps run after the bracket cuts: "Part_One - Two" becomes "Part One - Two" and then
        // "Part One: Two".
        text = text.Replace("_", " ").Replace(" - ", ": ").Replace(ArrayUtil.bqg, " ");
        // Loops until no double space remains, because one Replace pass turns four spaces into
        // two, not one.
        while (text.Contains("  "))
        {
            text = text.Replace("  ", " ");
        }
        result = StripDiskSuffix(text);
        return result;
    }

    /// <summary>
    /// Applies ArrayUtil.aq with "%" and replacement, passes the result through ArrayUtil.ah, then
    /// runs a fixed chain of ordinal, case-sensitive Replace calls. The word patterns come first,
    /// so "the " and " and " are matched before later steps consume their spaces and commas, and
    /// each step also sees replacement text inserted by earlier steps. '.' and '(' are not in the
    /// chain: with replacement "" a chain input of "spy vs. spy!" comes out as "spyvs.spy".
    /// </summary>
    public static string ReplaceSpecialChars(string value, string replacement)
    {
        return ArrayUtil.ah(ArrayUtil.aq(value, "%", replacement)).Replace("the ", replacement).Replace(",the", replacement).Replace(", the", replacement).Replace(" and ", replacement).Replace("/", replacement).Replace("\\", replacement).Replace("]", replacement).Replace(")", replacement).Replace("!", replacement).Replace("@", replacement).Replace("?", replacement).Replace("!", replacement).Replace("'", replacement).Replace("*", replacement).Replace(">", replacement).Replace("<", replacement).Replace("`", replacement).Replace("¬", replacement).Replace("\"", replacement).Replace("£", replacement).Replace("$", replacement).Replace("^", replacement).Replace("&", replacement).Replace("_", replacement).Replace("-", replacement).Replace("+", replacement).Replace("=", replacement).Replace("}", replacement).Replace("{", replacement).Replace("#", replacement).Replace("~", replacement).Replace(";", replacement).Replace(":", replacement).Replace(",", replacement).Replace("|", replacement).Replace("%", replacement).Replace(" ", replacement);
    }

    /// <summary>
    /// Spaces are dropped after the ArrayUtil.aq step, and "demo" after ArrayUtil.ah. Then each
    /// position i from 1 to ArrayUtil.ag(text) is tested through ArrayUtil.ao(text, i, 1). A piece
    /// is kept when its ArrayUtil.s code is at least that of "0" and below that of "9", or at least
    /// that of "a" and below that of "z"; all others are dropped. The replacement argument is used
    /// only in the ArrayUtil.aq step.
    /// </summary>
    public static string KeepAlphanumeric(string value, string replacement)
    {
        string text = ArrayUtil.ah(ArrayUtil.aq(value, "%", replacement).Replace(" ", "")).Replace("demo", "");
        string result = "";
        int length = ArrayUtil.ag(text);
        for (int i = 1; i <= length; i++)
        {
            int charCode = ArrayUtil.s(ArrayUtil.ao(text, i, 1));
            if (charCode >= ArrayUtil.s("0") & charCode < ArrayUtil.s("9"))
            {
                result += ArrayUtil.ao(text, i, 1);
            }
            else if (charCode >= ArrayUtil.s("a") & charCode < ArrayUtil.s("z"))
            {
                result += ArrayUtil.ao(text, i, 1);
            }
        }
        return result;
    }

    /// <summary>
    /// Runs the same chain as ReplaceSpecialChars with two differences: '*' is not replaced, and
    /// '(' is replaced as the final step. With replacement "", a chain input of "a*(b)" yields
    /// "a*b" here, while ReplaceSpecialChars, which drops '*' and keeps '(', yields "a(b".
    /// </summary>
    public static string ReplaceSpecialCharsAndParens(string value, string replacement)
    {
        return ArrayUtil.ah(ArrayUtil.aq(value, "%", replacement)).Replace("the ", replacement).Replace(",the", replacement).Replace(", the", replacement).Replace(" and ", replacement).Replace("/", replacement).Replace("\\", replacement).Replace("]", replacement).Replace(")", replacement).Replace("!", replacement).Replace("@", replacement).Replace("?", replacement).Replace("!", replacement).Replace("'", replacement).Replace(">", replacement).Replace("<", replacement).Replace("`", replacement).Replace("¬", replacement).Replace("\"", replacement).Replace("£", replacement).Replace("$", replacement).Replace("^", replacement).Replace("&", replacement).Replace("_", replacement).Replace("-", replacement).Replace("+", replacement).Replace("=", replacement).Replace("}", replacement).Replace("{", replacement).Replace("#", replacement).Replace("~", replacement).Replace(";", replacement).Replace(":", replacement).Replace(",", replacement).Replace("|", replacement).Replace("%", replacement).Replace(" ", replacement).Replace("(", replacement);
    }

    /// <summary>
    /// A null input gives an empty string, and text whose lowercased form contains neither " disk"
    /// nor " disc" comes back unchanged. Otherwise the patterns " diskN", " disk N", " discN" and "
    /// disc N" go to LauncherUtils.ReplaceAllOccurrences for each N from 16 down to 1, and numbers
    /// above 16 are not covered.
    /// </summary>
    public static string StripDiskSuffix(string text)
    {
        string result;
        if (text == null)
        {
            result = "";
            return result;
        }
        if (!text.ToLower().Contains(" disk") && !text.ToLower().Contains(" disc"))
        {
            result = text;
            return result;
        }
        // Counting down matters: " disk12" contains " disk1", so the two-digit numbers have to be
        // passed before the single digits.
        int diskNumber = 16;
        do
        {
            text = LauncherUtils.ReplaceAllOccurrences(text, " disk" + diskNumber.ToString(), "");
            text = LauncherUtils.ReplaceAllOccurrences(text, " disk " + diskNumber.ToString(), "");
            text = LauncherUtils.ReplaceAllOccurrences(text, " disc" + diskNumber.ToString(), "");
            text = LauncherUtils.ReplaceAllOccurrences(text, " disc " + diskNumber.ToString(), "");
            diskNumber += -1;
        } while (diskNumber >= 1);
        // Three fixed passes rather than a loop, so runs of up to eight spaces end as one: eight
        // become four, then two, then one.
        result = text.Replace("  ", " ").Replace("  ", " ").Replace("  ", " ").Trim();
        return result;
    }
}
