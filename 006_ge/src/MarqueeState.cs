/*
 * Static shared state for marquee work: thread and task holders, display flags and strings, and a
 * fixed table of Slot records. Defaults come from the field initializers and the static
 * constructor.
 */
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using Microsoft.VisualBasic.CompilerServices;

#pragma warning disable 162, 164, 219, 414

[StandardModule]
internal sealed partial class MarqueeState
{
    public static bool Initialized;

    public static ArrayList ActiveTasks = new ArrayList();

    public static string ConfigPath = "";

    public static string OutputPath = "";

    public static Thread WorkerThread = null;

    public static Thread MonitorThread = null;

    public static bool IsStopping;

    public static bool IsPaused;

    /// <summary>
    /// Holds 61 Slot values, indexes 0 to 60, each starting with zero ints, null strings and false
    /// flags until assigned.
    /// </summary>
    public static Slot[] Slots = new Slot[61];

    public static bool AutoRefresh = true;

    public static string CurrentMedia;

    public static bool IsLoading;

    public static bool IsPlaying;

    public static bool IsMuted;

    public static string Title = "";

    public static string Subtitle = "";

    public static string StatusText = "";

    public static bool ShowBorders = true;

    public static double Opacity;

    public static string MarqueesPath;

    public static int MaxThreads;

    public static int RetryCount;

    private static object o, p;

    /// <summary>
    /// Runs after the field initializers. Opacity is a double, so it keeps the value AppSettings.x
    /// had when the type was first initialized.
    /// </summary>
    static MarqueeState()
    {
        MarqueeState.o = null;
        MarqueeState.p = null;
        MarqueeState.Opacity = AppSettings.x;
        MarqueeState.MarqueesPath = "G:\\MAME32\\marquees";
        MarqueeState.MaxThreads = 4;
        MarqueeState.RetryCount = 0;
    }

    /// <summary>
    /// Pairs a Thread with a Socket in one value; as a struct it is copied on assignment, so copies
    /// do not see later field changes.
    /// </summary>
    public struct SocketSession
    {
        public Thread Thread;

        public Socket Socket;
    }

    public struct Slot
    {
        public int SlotId;

        public int SlotIndex;

        public GameList.GameEntry StartPoint;

        public GameList.GameEntry EndPoint;

        public ce.a Size;

        public bf.a Style;

        public string Name;

        public string Path;

        public string Caption;

        public string Extension;

        public string Layout;

        public string Directory;

        public string Source;

        public bool IsVisible;

        public bool IsLocked;

        public bool IsModified;

        public bool IsDefault;
    }
}
