// Front-end state: static holders and records read and written across MainForm, ArtworkResolver and Launcher.
// Fields only, typed from their callers; other branches may add members in <Type>.<branch>.cs pieces.

internal static partial class GameList
{
	public static GameList.GameEntry[] Backup;
	public static string[] BackupNames;
	/// <summary>
	/// GameEntry is a struct, so Current, CurrentGame, SelectedEntry, f and q each hold their own
	/// copy; changing a field on one changes no array element and none of the others.
	/// </summary>
	public static GameList.GameEntry Current;
	public static GameList.GameEntry CurrentGame;
	public static GameList.GameEntry[] Entries;
	public static int[] ExtraIndexes;
	public static string[] ExtraNames;
	public static GameList.GameEntry[] Games;
	// The list the launch and radio commands of MainForm.LaunchCommands, .EbookViewer and .Playlists read: the shown list (one storage with i).
	public static GameList.GameEntry[] Items { get => i; set => i = value; }
	public static GameList.GameEntry[] MameGames;
	// The menu that BuildMenu fills is the shown list (one storage with i).
	public static GameList.GameEntry[] MenuItems { get => i; set => i = value; }
	public static GameList.GameEntry SelectedEntry;
	public static GameList.SettingEntry[] Settings;
	public static string[] SourceFiles;
	public static string VerifyOutput;
	public static string[] boi;
	public static int[] boj;
	/// <summary>
	/// A static string of the class, not the d of a GameEntry, which is the storage behind an
	/// entry's Data.
	/// </summary>
	public static string d;
	/// <summary>
	/// Created along with the class, so it is an empty ArrayList rather than null before anything
	/// adds to it, unlike the arrays here.
	/// </summary>
	public static System.Collections.ArrayList e = new System.Collections.ArrayList();
	public static GameList.GameEntry f;
	public static bool g;
	public static int h;
	/// <summary>
	/// Items and MenuItems both read and write this field, so assigning any of the three replaces
	/// the list the other two see.
	/// </summary>
	public static GameList.GameEntry[] i;
	public static GameList.GameEntry[] k;
	public static GameList.GameEntry q;
	public static GameList.TEntry[] t;
	public static int w;
	public partial struct GameEntry
	{
		public int AppId;
		public string AttachedFile;
		public int Buttons;
		public string Caption;
		/// <summary>
		/// Category is another name for s; writing either one changes both.
		/// </summary>
		public string Category { get => s; set => s = value; }
		public int CategoryId;
		public string CloneOf;
		public string Command;
		public string Controls;
		public bool CustomEmulator;
		public string Data { get => d; set => d = value; }
		public string Description;
		public string DisplayName;
		public string Driver;
		public int EmulatorId;
		public int EmulatorNumber;
		/// <summary>
		/// EmulatorOverride is ac under another name; it is an int field separate from EmulatorId,
		/// EmulatorNumber and OriginalEmulator.
		/// </summary>
		public int EmulatorOverride { get => ac; set => ac = value; }
		public string Extra;
		public bool Favorite;
		public string Genre;
		public bool Hidden;
		public int IconId;
		/// <summary>
		/// Index is stored in u, so setting Index and setting u are one and the same write.
		/// </summary>
		public int Index { get => u; set => u = value; }
		public string Info;
		public string InfoText;
		public bool IsFavorite;
		public string ItemType;
		public string Kind;
		public string LaunchStatus;
		public string ListTag;
		public string ListType;
		public string MameInfo;
		public string Manufacturer;
		public string MapKeys;
		public int MediaSize;
		/// <summary>
		/// Name is stored in p, separate from DisplayName, Title, Caption and RomName, which are
		/// fields of their own.
		/// </summary>
		public string Name { get => p; set => p = value; }
		public int Number;
		public string Options;
		public string Orientation;
		public int OriginalEmulator;
		/// <summary>
		/// Parameters is aa under another name, so code that fills aa fills Parameters too.
		/// </summary>
		public string Parameters { get => aa; set => aa = value; }
		public string Parent;
		public string Path;
		public int Players;
		public string Publisher;
		public int Rating;
		public double RefreshRate;
		public int ResX;
		public int ResY;
		public string RomFile;
		public string RomName;
		public string RomPath;
		public string Series;
		public string ShowDesktop;
		public string Snap;
		public string Status;
		public string Tag;
		public string Text;
		public int TimesPlayed;
		public string Title;
		public string Type;
		public string Url;
		public bool Verified;
		public string VideoFile;
		public string Year;
		public double a;
		public string aa;
		public int ac;
		public string d;
		public string e;
		public string f;
		public string g;
		public string h;
		public string i;
		public string l;
		public int m;
		public int n;
		public string o;
		public string p;
		public string q;
		public string r;
		public string s;
		public string t;
		public int u;
		public bool v;
		public int w;
		public string z;
	}
	public partial struct PlaylistItem
	{
		public int a;
	}
	public partial struct SettingEntry
	{
		public bool Enabled;
	}
	public partial struct TEntry
	{
		public bool a;
		public bool b;
	}
}
