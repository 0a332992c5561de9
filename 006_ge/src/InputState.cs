// Front-end state: static holders and records read and written across MainForm, ArtworkResolver and Launcher.
// Fields only, typed from their callers; other branches may add members in <Type>.<branch>.cs pieces.

internal enum AddinKind
{
	/// <summary>
	/// Emulator is the first member, so it has the value 0; default(AddinKind) and any unassigned
	/// AddinKind field read as Emulator.
	/// </summary>
	Emulator,
	General,
}

internal static partial class ContextSelection
{
	/// <summary>
	/// Every string field here starts null and every int starts at 0. Nothing in this class assigns
	/// a starting value, so the first caller to write a field sets its value.
	/// </summary>
	public static string ActiveMenu;
	public static bool AutoPlay;
	public static string Info;
	public static int Retries;
	public static string Source;
	public static string StreamInfo;
	public static string StreamPrefix;
	public static string StreamTitle;
	public static string StreamUrl;
	public static string Title;
	public static int TitleRefreshCounter;
	public static string Url;
	public static string e;
	public static string f;
}

internal enum ControlAction
{
	/// <summary>
	/// None is 0, so default(ControlAction) and every element of a newly created ControlAction
	/// array read as None until they are set.
	/// </summary>
	None,
	Back,
	ChannelDown,
	ChannelUp,
	DvdAngle,
	DvdAudio,
	DvdMenu,
	DvdSubtitle,
	FastForward,
	Guide,
	LiveTv,
	MoreInfo,
	Mute,
	MyMusic,
	MyPictures,
	MyTv,
	MyVideos,
	NextTrack,
	Oem1,
	Oem2,
	Pause,
	Play,
	PreviousTrack,
	Record,
	RecordedTv,
	Rewind,
	Stop,
	VolumeDown,
	VolumeUp,
}

internal static partial class ControlProfiles
{
	/// <summary>
	/// Each array here stays null until a caller assigns one, so reading Length or indexing before
	/// that throws a NullReferenceException.
	/// </summary>
	public static string[] BadRomNotes;
	public static string[] BadRoms;
	public static string[] Categories;
	public static string[] GoodRoms;
	public static int InfoProgress;
	/// <summary>
	/// Both thread fields start null and only hold a thread once a caller stores one, so they need
	/// a null check before use.
	/// </summary>
	public static System.Threading.Thread InfoThread;
	public static string[] Manufacturers;
	public static System.Threading.Thread SeriesThread;
	public static string[] Years;
	public static string[] d;
	public static string[] e;
	public static string[] f;
	public static int h;
}

internal static partial class CursorIdleState
{
	/// <summary>
	/// These fields start false or 0 when the class is first used.
	/// </summary>
	public static bool DesktopHidden;
	public static int Ticks;
	public static int a;
	public static bool b;
	public static bool c;
	public static bool d;
	public static int e;
}

internal static partial class InputState
{
	public static bool AltExitCombo;
	public static bool AnimationsEnabled;
	public static bool ArcadeHidden;
	public static bool ArrowScrollEnabled;
	// The pass's command, the command waiting for the next tick (PendingCommand) and its flag.
	public static string Command;
	public static bool CommandReady;
	/// <summary>
	/// ControlTypes is null until assigned. Writing ControlTypes[i].Pattern updates the element in
	/// place, because an array element is a variable; copying the struct to a local first would
	/// change only the copy.
	/// </summary>
	public static InputState.ControlType[] ControlTypes;
	public static string ControllerCommand;
	public static bool ControllerMode;
	public static bool CursorVisible;
	public static int CursorX;
	public static int CursorY;
	public static bool DevicesChanged;
	public static string HeldCommand;
	public static int InputMode;
	public static bool JoystickEnabled;
	public static string LastAction;
	public static string LastCommand;
	public static bool LightgunOnly;
	/// <summary>
	/// This single instance is created when the class initialises, so it is not null unless a
	/// caller replaces it. Callers share it and change LeftDown and RightDown on it in place.
	/// </summary>
	public static InputState.MouseButtonState MouseButtons = new InputState.MouseButtonState();
	public static bool MouseDragging;
	public static bool MouseEnabled;
	// The left button's press (ba, set by HandleMouseDown), which the mouse pass lets go of a frame later.
	public static bool MouseHeld;
	public static int MouseX;
	public static int MouseY;
	public static string PendingCommand;
	public static string Rotation;
	public static int Sample;
	public static bool ShowClickEffect;
	public static bool ShowExitHint;
	public static bool ShowLaunchHelp;
	public static bool ae;
	public static string af;
	public static bool ag;
	/// <summary>
	/// aj starts as an empty array rather than null, so Length is 0 and a foreach runs zero times
	/// before any assignment.
	/// </summary>
	public static int[] aj = new int[0];
	public static bool[] ak;
	public static bool am;
	public static bool ao;
	public static bool ap;
	public static bool aq;
	/// <summary>
	/// The @ prefix lets the keyword as be used as a field name; as a field it is simply as.
	/// </summary>
	public static bool @as;
	public static bool at;
	public static int aw;
	public static bool ax;
	public static int ay;
	public static bool az;
	public static string bc;
	public static string bd;
	public static int be;
	public static bool bf;
	public static bool bg;
	public static int bi;
	public static int bj;
	public static int bk;
	public static int bl;
	public static int bm;
	public static int bn;
	public static int bo;
	public static bool bop;
	public static bool bq;
	public static int bt;
	public static bool bu;
	public static bool bv;
	public static bool bw;
	public static bool bx;
	public static bool cb;
	public static int cd;
	public static int ce;
	public static bool cg;
	public static bool ch;
	public static bool ci;
	public static bool cj;
	public static bool ck;
	public static int cl;
	public static bool cm;
	/// <summary>
	/// au.InputState is spelled out because, inside this class, the plain name InputState would
	/// refer to the enclosing class. Since the field is a struct, assigning InputState.u = default
	/// clears all sixteen flags at once.
	/// </summary>
	public static au.InputState u;
	public static bool w;
	public static bool z;
	public partial struct ControlType
	{
		public int Id;
		public string Pattern;
	}
	public partial class MouseButtonState
	{
		public bool LeftDown;
		public bool RightDown;
	}
}

internal static partial class PendingInput
{
	/// <summary>
	/// Command reads and writes s directly, so both names share one value.
	/// </summary>
	public static string Command { get => s; set => s = value; }
	/// <summary>
	/// i is null until assigned. Elements of a new array start with a and bof at 0, m null and the
	/// three flags false.
	/// </summary>
	public static PendingInput.PendingEntry[] i;
	public static bool l;
	public static bool m;
	public static bool n;
	public static System.Drawing.Bitmap o;
	public static string s;
	public static bool t;
	public static double u;
	public static int w;
	public static int x;
	public partial struct PendingEntry
	{
		public int a;
		public int bof;
		public string m;
		public bool n;
		public bool p;
		public bool q;
	}
}

internal static partial class ScrollState
{
	public static int l;
	public static double q;
	public static int s;
	public static bool v;
}

internal static partial class SearchFlags
{
	// The viewer's names for the page maker's cancel flag and page count (one storage with a and d).
	public static bool CancelRequested { get => a; set => a = value; }
	public static int PagesExtracted { get => d; set => d = value; }
	public static bool a;
	public static string b;
	public static string c;
	public static int d;
}

internal static partial class au
{
	/// <summary>
	/// bhv is one instance created when the class initialises and shared by every caller. Its s and
	/// t start as empty arrays, not null.
	/// </summary>
	public static au.InputMapping bhv = new au.InputMapping();
	public partial class InputMapping
	{
		public bool b;
		public bool bhw;
		public bool c;
		public bool d;
		/// <summary>
		/// f is a struct held in a class instance, so bhv.f.a = x changes the stored value in place
		/// rather than a copy.
		/// </summary>
		public au.KeyCodes f;
		public bool g;
		public bool h;
		public int i;
		public string j;
		public string k;
		public string l;
		public string m;
		public string n;
		public string o;
		public string r;
		public string[] s = new string[0];
		public string[] t = new string[0];
	}
	public partial struct InputState
	{
		public bool a;
		public bool b;
		public bool bhz;
		public bool c;
		public bool e;
		public bool f;
		public bool g;
		public bool h;
		public bool i;
		public bool j;
		public bool k;
		public bool l;
		public bool m;
		public bool n;
		public bool o;
		public bool p;
	}
	public partial struct KeyCodes
	{
		/// <summary>
		/// default(KeyCodes) has all sixteen ints at 0, so an unset mapping reads as zero for every
		/// code.
		/// </summary>
		public int a;
		public int b;
		public int bhy;
		public int d;
		public int e;
		public int f;
		public int g;
		public int h;
		public int i;
		public int j;
		public int k;
		public int l;
		public int m;
		public int n;
		public int o;
		public int p;
	}
}
