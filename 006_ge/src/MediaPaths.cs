// Front-end state: static holders and records read and written across MainForm, ArtworkResolver and Launcher.
// Fields only, typed from their callers; other branches may add members in <Type>.<branch>.cs pieces.

internal static partial class AppOptions2
{
	public static string[] AlwaysInclude;
	public static string CatverPath;
	public static bool ClonesOnly;
	public static string CustomFoldersPath;
	/// <summary>
	/// CustomList is a struct, so the array holds its elements inline. Changing a field on a copy
	/// (var item = CustomLists[i]) leaves the array unchanged; write through CustomLists[i].RomName
	/// instead.
	/// </summary>
	public static AppOptions2.CustomList[] CustomLists;
	public static bool FilterClones;
	public static bool HideCasino;
	public static bool HideClones;
	public static bool HideMahjong;
	public static bool HideMature;
	public static bool HideMultiScreen;
	public static string Mame32FavoritesPath;
	public static string NPlayersPath;
	public static bool PreferSupportedClones;
	/// <summary>
	/// RomSetList is the only field of AppOptions2 with an initializer, so it is never null after
	/// the type initializes. RomSet is a class, so every reader shares this one instance until
	/// someone assigns a new one.
	/// </summary>
	public static AppOptions2.RomSet RomSetList = new AppOptions2.RomSet();
	public static bool ShowAdult;
	public static bool ShowOriginal;
	public static bool SimpleControlsOnly;
	public static string UpdateFile;
	public static string UpdateFolder;
	public static string aa;
	public static string ab;
	public static string ac;
	public static string ad;
	public static string ae;
	public static int n;
	public static string o;
	public static string p;
	public static string q;
	public static string r;
	public static string s;
	public static bool z;
	public partial struct CustomList
	{
		public string RomName;
		public string box;
	}
	public partial class RomSet
	{
		/// <summary>
		/// A fresh RomSet starts with Enabled false and all its strings null, so RomSetList begins
		/// disabled and empty until it is set.
		/// </summary>
		public bool Enabled;
		public string IncludedSources;
		public string Roms;
		public string Sources;
		public string k;
	}

	// The MAME folder, program and rom path under the names the list rebuild uses (o, p, s elsewhere).
	public static string MameFolder { get => o; set => o = value; }
	public static string MameExe { get => p; set => p = value; }
	public static string RomPath { get => s; set => s = value; }
}

internal static partial class BackgroundSlots
{
	public static System.Drawing.Image BackgroundImage;
	public static System.Drawing.Image BakImage;
	/// <summary>
	/// Current reads and writes j, declared below, so both names share one storage. Setting either
	/// one changes what the other returns.
	/// </summary>
	public static string Current { get => j; set => j = value; }
	public static System.IDisposable CurrentVideo;
	public static string DeferredVideo;
	public static string Mode;
	public static System.Drawing.Image OverlayImage;
	/// <summary>
	/// Each BackgroundSlot in a new Slots array starts with Loaded false, Path null and Width and
	/// Height 0. Fields must be set through Slots[i] for the change to stay in the array.
	/// </summary>
	public static BackgroundSlots.BackgroundSlot[] Slots;
	public static string StartupVideoOverride;
	public static bool UseAppFolder;
	public static string VideoExtensions;
	public static bool e;
	public static string j;
	public static bool l;
	public static bool m;
	public partial struct BackgroundSlot
	{
		public int Height;
		public bool Loaded;
		public string Path;
		public int Width;
	}
}

internal static partial class BackupEnums
{
	// The theme's media folder below the program folder ("\\THEMES\\<theme>\\MEDIA\\"): one setting under three names.
	public static string MediaFolder { get => c; set => c = value; }
	public static string ThemeMediaPath { get => c; set => c = value; }
	/// <summary>
	/// bph is created at type initialization, so its Layout is never null at first. Each of its
	/// Rectangle fields starts as Rectangle.Empty (0, 0, 0, 0).
	/// </summary>
	public static BackupEnums.Layout bph = new BackupEnums.Layout();
	public static string bpi;
	public static string c;
	public static string g;
	public static bool h;
	/// <summary>
	/// No member has an explicit value, so each one's number is its place in the list. notselected
	/// is 0, which is also the default of any unset field of this type, AllGames is 1 and
	/// wallpapers is 26. Inserting a member shifts the numbers of every member after it.
	/// </summary>
	public enum BakSelected
	{
		notselected,
		AllGames,
		EmulatorSelect,
		Favorites,
		LastPlayed,
		MAMESelect,
		MameCab,
		MostPlayed,
		Start,
		StartPageImageList,
		ThemePicker,
		YouTube,
		bak,
		daphne,
		dvds,
		ebooks,
		emu,
		juke,
		karaoke,
		library,
		news,
		notselectedCur,
		pictures,
		radio,
		search,
		video,
		wallpapers,
	}
	public partial class Layout
	{
		public System.Drawing.Rectangle aa;
		public System.Drawing.Rectangle ab;
		public System.Drawing.Rectangle ac;
		public System.Drawing.Rectangle ad;
		public System.Drawing.Rectangle ai;
		public System.Drawing.Rectangle y;
		public System.Drawing.Rectangle z;
	}
}

internal static partial class MediaOptions
{
	/// <summary>
	/// These are untyped ArrayLists, so every element comes back as object and readers must cast
	/// it. They are null until assigned.
	/// </summary>
	public static System.Collections.ArrayList WindowList;
	public static System.Collections.ArrayList a;
	public static bool b;
	public static System.Collections.ArrayList c;
	public static System.Collections.ArrayList d;
	public static System.Collections.ArrayList e;
	public static System.Collections.ArrayList f;
	public static bool h;
	public static int n;
	public static string r;
	public static bool s;
}

internal static partial class MediaPaths
{
	public static string BezelImage;
	public static string BezelMask;
	public static string CustomBezelFolder;
	/// <summary>
	/// LoaderThread and c are separate Thread fields. Both are null until a caller assigns one.
	/// </summary>
	public static System.Threading.Thread LoaderThread;
	public static bool UseBezelBuilder;
	public static string VideoFolder;
	public static int ab;
	public static int al;
	public static bool ap;
	/// <summary>
	/// AqEntry is a struct of 26 fields, so reading aq[i] into a variable copies all of them.
	/// Changes must go through aq[i].field to reach the array.
	/// </summary>
	public static MediaPaths.AqEntry[] aq;
	public static int ar;
	/// <summary>
	/// The @ is needed because "as" is a C# keyword. Other code must also write MediaPaths.@as.
	/// </summary>
	public static System.Collections.ArrayList @as;
	public static System.Collections.ArrayList at;
	public static int b;
	public static bool bc;
	public static bool bd;
	public static bool bhx;
	public static bool bia;
	public static bool bk;
	public static string bl;
	public static bool bo;
	public static bool bp;
	public static bool bq;
	public static bool br;
	public static bool bw;
	public static string bx;
	public static string by;
	public static string bz;
	public static System.Threading.Thread c;
	public static string cc;
	public static string cd;
	public static bool ce;
	public static int cf;
	public static double cg;
	public static string ch;
	public static string ck;
	public static int cm;
	public static int co;
	public static int cp;
	public static int cq;
	public static int cr;
	public static bool ct;
	public static string cu;
	public static string cv;
	public static string cw;
	public static string cy;
	public static string cz;
	public static string da;
	public static string f;
	public static int g;
	public static string h;
	public partial struct AqEntry
	{
		public int b;
		public string bic;
		public int c;
		public int d;
		public int e;
		public int f;
		public int g;
		public int h;
		public int i;
		public int j;
		public int k;
		public int l;
		public string m;
		public string n;
		public string o;
		public string p;
		public string q;
		public string r;
		public string s;
		public string t;
		public string u;
		public string v;
		public string w;
		public string x;
		public string y;
		public int z;
	}
}

internal static partial class Playlist
{
	// The music playlist under the names MainForm.Playlists builds it with, one storage with the short
	// names the player reads (MainForm.Timers): the files k, their source i, the index n, the tags f and
	// their display copies b.
	public static int CurrentIndex { get => n; set => n = value; }
	/// <summary>
	/// DisplayTags stores into b and Tags into f. They are separate fields, so they hold different
	/// arrays unless a caller assigns the same array to both.
	/// </summary>
	public static Playlist.PlaylistEntry[] DisplayTags { get => b; set => b = value; }
	/// <summary>
	/// None of these properties checks CurrentIndex (n) against Files.Length. A reader indexing
	/// Files[CurrentIndex] must first check that Files is not null and the index is in range.
	/// </summary>
	public static string[] Files { get => k; set => k = value; }
	public static string Source { get => i; set => i = value; }
	public static Playlist.PlaylistEntry[] Tags { get => f; set => f = value; }
	public static Playlist.PlaylistEntry[] b;
	public static Playlist.PlaylistEntry[] d;
	public static string e;
	public static Playlist.PlaylistEntry[] f;
	public static Playlist.PlaylistEntry[] h;
	public static string i;
	public static string[] k;
	public static string[] m;
	public static int n;
	public static bool o;
	public static string p;
	public static int q;
	public partial struct PlaylistEntry
	{
		/// <summary>
		/// In a new PlaylistEntry array, every tag field of each element starts as null, not an
		/// empty string.
		/// </summary>
		public string Album;
		public string Artist;
		public string Comment;
		public string Genre;
		public string Title;
		public string b;
		public string bpd;
		public string c;
		public string f;
	}
}
