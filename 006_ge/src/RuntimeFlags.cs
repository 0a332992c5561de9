// Front-end state: static holders and records read and written across MainForm, ArtworkResolver and Launcher.
// Fields only, typed from their callers; other branches may add members in <Type>.<branch>.cs pieces.

internal static partial class ActionState
{
	// The update check is on unless something turns it off (as in the other version, 005).
	public static bool a = true;
	public static bool c;
}

internal static partial class AddinRegistry
{
	public static object[] Addins;
	public static string[] ImagePaths;
	public static int[] Kinds;
	public static int m;
	public static string[] zn;
}

internal static partial class AmazonState
{
	public static int a;
	public static int b;
}

internal static partial class AppFlags
{
	public static bool a;
	public static bool b;
	public static bool c;
	public static bool d;
}

internal static partial class CustomMenuState
{
	public static bool a;
	public static bool b;
	public static string[] c;
}

internal static partial class DisplayCount
{
	public static int Count;
	public static int b;
	public static int e;
}

internal partial struct EpicLaunchEntry
{
	public string a;
	public string c;
	public string d;
	public string e;
}

internal static partial class FeatureFlags
{
	public static bool UseSecondaryScreen;
	public static bool bqe;
	public static bool c;
	public static bool g;
}

internal static partial class FolderNames
{
	/// <summary>The theme's MEDIA folder under the program folder, one storage with BackupEnums.c.</summary>
	public static string c { get => BackupEnums.c; set => BackupEnums.c = value; }
}

internal static partial class HiScoreCache
{
	public static string[] a;
}

internal static partial class PublishState
{
	public static bool Enabled;
	public static string GameName;
	public static double PlayTime;
	public static string UserName;
}

internal static partial class RuntimeFlags
{
	public static string a;
	public static int c;
	public static bool d;
	// -launchgame sets these under RuntimeFlags; the list code reads them as RuntimeFlags2.e and GameList.f,
	// the application launcher as Headless.
	public static bool e { get => RuntimeFlags2.e; set => RuntimeFlags2.e = value; }
	public static bool Headless { get => e; set => e = value; }
	public static ref GameList.GameEntry f => ref GameList.f;
}

internal static partial class RuntimeFlags2
{
	public static bool ArcadeOnly;
	public static bool CategoryMode;
	public static bool CompactMenu;
	// The launch fade under the name MainForm.AppLaunch and .LaunchCommands use (t elsewhere).
	public static double FadeLevel { get => t; set => t = value; }
	public static double FadeStep { get => w; set => w = value; }
	public static bool FavoritesView;
	public static bool GameListReady;
	public static bool ListChanged;
	public static double LoadProgress;
	public static bool NoVideo;
	public static double Opacity;
	public static bool SearchView;
	public static bool SimpleMenu;
	public static double boy;
	public static RuntimeFlags2.BozEntry[] boz = new RuntimeFlags2.BozEntry[1];
	public static bool d;
	public static bool e;
	public static bool f;
	public static bool g;
	public static string h;
	public static bool i;
	public static bool j;
	public static bool k;
	public static bool l;
	public static bool m;
	public static int n;
	public static int o;
	public static bool p;
	public static System.Drawing.Size[] r;
	public static double t;
	public static double u;
	public static double v;
	public static double w;
	public static double x;
	public static bool y;
	public static partial class AppState
	{
		public static ImageFrame[] Frames;
		public static int b;
		public static int bpa;
		public static bool[] m;
		public static GameList.GameEntry[] n;
	}
	public partial struct BozEntry
	{
		public int a;
		public string bpb;
		public string c;
		public string d;
		public string e;
		public string i;
	}
}

internal static partial class ShutdownState
{
	public static int a;
	public static bool b;
}

internal partial struct WrapperEntry
{
	public string b;
	public string c;
	public string e;
}

internal static partial class bi
{
	public static string c;
}

internal static partial class ci
{
	public static bool c;
	public static bool d;
	public static bool e;
	public static long s;
	public static long t;
	public static long u;
}
