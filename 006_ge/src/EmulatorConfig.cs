// Front-end state: static holders and records read and written across MainForm, ArtworkResolver and Launcher.
// Fields only, typed from their callers; other branches may add members in <Type>.<branch>.cs pieces.

internal static partial class EmulatorConfig
{
	// The selected system.
	public static int CurrentIndex;
	public static bool DaphneDisabled;
	/// <summary>
	/// Load reads it from [Daphne] Enabled through ProcessLauncher.cgb, with "False" when the key
	/// is absent, so Daphne stays off unless the settings turn it on.
	/// </summary>
	public static bool DaphneEnabled;
	public static bool DaphneHidden;
	public static EmulatorConfig.EmulatorMapEntry[] EmulatorMap;
	public static bool ForceEmulatorsEntry;
	public static EmulatorConfig.EmulatorGroup[] Groups;
	public static bool GroupsEnabled;
	public static bool IsStarting;
	public static int Layout;
	public static bool Model2Enabled;
	public static bool Model2Found;
	public static string Model2Path;
	public static bool Model3Enabled;
	public static bool Model3Found;
	public static string Model3Path;
	public static int OnlineMode;
	public static bool UseEmulatorMap;
	public static bool ZincDisabled;
	public static bool ZincEnabled;
	public static string ZincExe;
	public static string ZincPath;
	public static string ab;
	public static string ac;
	public static string ad;
	public static string ae;
	public static string af;
	public static string ag;
	public static bool ai;
	/// <summary>
	/// Load stores [Daphne] Options here, empty by default; this is a static of the class, not the
	/// aj of an EmulatorInfo, which holds a system's name.
	/// </summary>
	public static string aj;
	public static string ao;
	public static string ap;
	public static string aq;
	public static bool ar;
	public static EmulatorConfig.AsEntry[] @as;
	public static bool at;
	public static string av;
	public static string aw;
	public static bool ax;
	public static string az;
	public static string ba;
	public static string bb;
	public static bool bc;
	public static string bd;
	public static EmulatorConfig.BgEntry[] bg;
	public static int bi;
	public static string bj;
	public static int bk;
	public static string bld;
	public static string ble;
	public static System.Threading.Thread blf;
	public static string bll;
	public static EmulatorConfig.EmulatorSlot[] bn;
	public static string j;
	public static int k;
	public static int l;
	public static EmulatorConfig.MState m = new EmulatorConfig.MState();
	public static bool p;
	public static bool q;
	public static bool s;
	public static EmulatorConfig.TState t = new EmulatorConfig.TState();
	public static int u;
	public static bool v;
	public static EmulatorConfig.LibraryItem[] x;
	public static bool y;
	public static string z;

	// The Daphne folder and program.
	public static string DaphnePath;
	/// <summary>
	/// Load takes it from [Daphne] Exe as written, without the [apppath] replacement DaphnePath
	/// gets.
	/// </summary>
	public static string DaphneExe;
	public partial struct AsEntry
	{
		public string a;
		public string c;
	}
	public partial struct BgEntry
	{
		public bool a;
		public string f;
		public int[] i;
	}
	public partial struct EmulatorGroup
	{
		public int[] EmulatorNumbers;
		public bool Enabled;
		public string Image;
		public bool InEmulatorMenu;
		public string Title;
	}
	public partial struct EmulatorInfo
	{
		/// <summary>
		/// Load sets this and RequireRomFile to true for each system it reads from an [Emulator_N]
		/// section; slot 1000 and slots with no section keep false.
		/// </summary>
		public bool CheckRomExists;
		public string Error;
		public bool HasRomFilter;
		public bool Loaded;
		public string NameFile;
		public bool RequireRomFile;
		/// <summary>
		/// For systems 1 to 999 this is the RomPath setting after [apppath] expansion; for slot
		/// 1000 Load stores the Daphne Path here and in DaphnePath, and assigning a new string to
		/// one later leaves the other unchanged.
		/// </summary>
		public string RomPath;
		public bool Scanned;
		/// <summary>
		/// Shares its storage with cy, so setting either one sets both.
		/// </summary>
		public bool SkipGameList { get => cy; set => cy = value; }
		public string TitleListFile;
		public bool UseNameFile;
		public bool UseTitleList;
		public bool UsesCustomLauncher;
		public bool a;
		public string[] ab;
		public string[] ac;
		public string[] ad;
		public string[] ae;
		/// <summary>
		/// The storage of the Enabled property, from the section's Enabled key, "True" when absent.
		/// </summary>
		public bool af;
		public bool ah;
		public string ai;
		/// <summary>
		/// Name, Title and DisplayName all read and write this; Load skips any section whose
		/// StartPageName is empty, so a loaded system never has it empty.
		/// </summary>
		public string aj;
		public string ak;
		public string am;
		public string an;
		public string ao;
		/// <summary>
		/// The RomFilter setting, "*.*" when absent, kept without [apppath] expansion.
		/// </summary>
		public string ap;
		public bool aq;
		public string aw;
		public string ax;
		/// <summary>
		/// The Logo setting after [apppath] expansion; the Image property reads and writes it.
		/// </summary>
		public string ay;
		/// <summary>
		/// The WorkingPath setting after [apppath] expansion, and the storage of the Path property,
		/// so Path gives this folder, not RomPath.
		/// </summary>
		public string bk;
		public bool bl;
		public int bm;
		public string bn;
		public bool br;
		public string bu;
		public bool bv;
		public bool bw;
		public string bx;
		public bool cd;
		/// <summary>
		/// The Command setting as written; Load expands no [apppath] in it, nor in LaunchBefore,
		/// LaunchAfter and AlsoLaunch (ch, ci, bu).
		/// </summary>
		public string cf;
		public string cg;
		public string ch;
		public string ci;
		public string cj;
		public string ck;
		public string cl;
		public string co;
		public string cp;
		public string cq;
		public string cs;
		public string ct;
		public bool cx;
		public bool cy;
		public string cz;
		public bool db;
		public bool de;
		public int dk;
		public string g;
		public EmulatorConfig.ScanState i;
		public bool k;
		public bool l;
		public string t;
		public string u;
		public bool v;
		public bool w;
		public string x;
		public string y;
		public string[] z;
	}
	public partial struct EmulatorMapEntry
	{
		public int EmulatorId;
		public string RomName;
	}
	public partial struct EmulatorSlot
	{
	}
	public partial struct LibraryItem
	{
		public string l;
	}
	public partial class MState
	{
		public string b;
	}
	public partial struct ScanState
	{
		public bool a;
		public bool blm;
		public bool c;
		public int d;
		public int e;
		public int f;
		public bool g;
		public bool h;
		public bool i;
		public bool k;
	}
	public partial class TState
	{
		public int a;
		public string b;
		public int c;
		public string[] d;
	}
}
