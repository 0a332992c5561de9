// Front-end state: static holders and records read and written across MainForm, ArtworkResolver and Launcher.
// Fields only, typed from their callers; other branches may add members in <Type>.<branch>.cs pieces.

internal static partial class AppState
{
	public static int ActiveDialog;
	public static bool AlwaysMapKeys;
	public static double AnimationClock;
	public static int ArcadeMode;
	public static int ArtworkSlot;
	public static bool AvailableRomsOnly;
	public static bool BackRequested;
	public static bool BackgroundHidden;
	public static BackupEnums.BakSelected BackgroundSource;
	public static BackupEnums.BakSelected BakSelection;
	public static string BaseDirectory;
	public static double BorderWidth;
	public static bool CleanEmuNames;
	public static bool CleanEmulatorTitles;
	public static bool CleanMameNames;
	public static bool CleanMameTitles;
	// A click on the window in background mode (set by HandleMouseClick), taken by the mouse pass.
	public static bool ClickPending;
	public static bool CloseRequested;
	public static bool ControllerConnected;
	public static bool ControllerDisconnected;
	public static int ControllerEvent;
	public static bool CpWizardEnabled;
	public static string CpWizardPath;
	public static AppState.GameInfo CurrentGameInfo = new AppState.GameInfo();
	public static string CurrentGameName;
	public static string CurrentList;
	public static int CurrentScreen { get => sy; set => sy = value; }
	public static string CurrentVideoFile;
	public static string CurrentVideoTitle;
	public static int CursorOffset;
	public static bool DisableMouseEmulation;
	public static int DisplayMode;
	public static int EmulatorCount;
	public static bool EmulatorSelectionMode;
	public static int EntryIndex;
	public static string ExcludeWords;
	public static bool ExitOnFocusLoss;
	public static bool ExitWhenMaximized;
	public static string[] Favorites;
	public static int FeedStatus;
	public static bool FocusEnterKey;
	public static bool ForceEmulatorMenu;
	public static bool ForceLaunch;
	public static int FrameRate;
	public static bool FrameReady;
	public static bool FrontEndDisabled;
	public static int GameIndex;
	public static bool GameRunning;
	public static bool GuestMode;
	public static bool HasOverscan;
	public static bool HideExit;
	public static bool HideHibernate;
	public static bool HideLogOff;
	public static bool HideRestart;
	public static bool HideShutdown;
	public static bool HideSuspend;
	public static bool HideSystemPages;
	public static bool HideWhileRunning;
	public static string HistoryDatPath;
	public static int IdleCounter;
	public static int IdleExitMinutes;
	public static bool InGame;
	public static bool InfoVisible;
	public static bool InputBlocked;
	public static bool InputLocked;
	public static bool IsBackgrounded;
	public static bool IsBlocked;
	public static bool IsBusy { get => mm; set => mm = value; }
	public static bool IsClosing;
	public static bool IsDragging;
	public static bool IsLaunching;
	public static bool IsScrolling;
	public static bool IsUpdating;
	public static string LastGameName;
	public static string LastInput;
	public static string LastMediaType;
	public static int LaunchMode;
	public static System.DateTime LaunchTime;
	// The count of the shown list.
	public static int ListCount;
	public static int ListPosition;
	public static int ListScrollOffset;
	public static string[] Lists;
	public static bool MameDisabled;
	public static string MameInfoPath;
	public static int MaxPlayMinutes;
	public static int MediaStream;
	public static string MediaType;
	public static bool MenuLoaded;
	// The application launcher's name for mm (a confirmed row still to be acted on), cleared before its launch.
	public static bool MenuShown { get => mm; set => mm = value; }
	public static int MenuStage;
	public static int MenuTimer;
	public static bool MinimizeOnFocusLoss;
	public static bool MinimizeWhileRunning;
	public static long MusicPosition;
	public static bool OnlineEnabled;
	public static System.Windows.Forms.Form Overlay;
	public static bool OverlayEnabled;
	public static double OverscanHeight;
	public static double OverscanWidth;
	public static int PageIndex;
	public static bool PanelVisible;
	public static int PendingAction;
	public static bool PingPending;
	public static string PlayControlArgs;
	public static string PlayControlPath;
	public static string PlayControlTitle;
	public static bool PlaybackActive;
	public static bool PlaylistReady;
	public static AppState.PlugInMessageInfo PlugInMessage = new AppState.PlugInMessageInfo();
	public static int PointerFade;
	public static bool RedrawRequested;
	public static bool RefreshPending;
	public static bool ReloadRequired;
	public static bool RenderingPaused;
	public static bool RestartPending;
	public static bool RestrictedMode;
	public static int ResumeMusic;
	public static string ReturnMode;
	public static bool ReturnToMenu;
	public static string[] RomPaths;
	public static bool Rotated;
	public static bool RotatedClockwise;
	public static int ScreenMode { get => sy; set => sy = value; }
	public static int ScrollDelay;
	public static int ScrollOffset;
	public static double ScrollPosition;
	public static string SearchText;
	// The game last launched (its title, set by every launch): the YouTube screen's search words.
	public static string SelectedGameName;
	public static int SelectedIndex { get => ol; set => ol = value; }
	public static int SelectedList;
	public static int SelectedVideo;
	public static int SelectionDelay;
	public static bool ShowAtari;
	public static bool ShowCps;
	public static bool ShowFavorites;
	public static bool ShowFourPlayer;
	public static bool ShowGenres;
	public static bool ShowGolden;
	public static bool ShowHiddenItems;
	public static bool ShowHorizontal;
	public static bool ShowLastGame;
	public static bool ShowLightGun;
	public static bool ShowLive;
	public static bool ShowNeoGeo;
	public static bool ShowNotPlayed;
	public static bool ShowPlayed;
	public static bool ShowScreenSaver;
	public static bool ShowSearch;
	public static bool ShowSpinner;
	public static bool ShowStatistics;
	public static bool ShowThemePicker;
	public static bool ShowTrackball;
	public static bool ShowTwoPlayer;
	public static bool ShowUpdate;
	public static bool ShowVector;
	public static bool ShowVertical;
	public static bool SingleMenu;
	public static string SnapFolder;
	public static bool SourcesOnly;
	public static bool StopPlayback;
	public static int StreamHandle;
	public static bool StripTitleBrackets;
	public static bool SuppressDrawing;
	public static bool TimersEnabled;
	public static int TitleBarHeight;
	public static bool VerifyRoms;
	public static bool VideoPlaying;
	public static int ViewMode;
	public static bool Windowed;
	public static bool WindowedMode;
	public static System.Threading.Thread WorkerThread;
	public static int WorkerTick;
	public static int ak;
	public static bool am;
	public static bool ao;
	public static bool @as;
	public static int at;
	public static bool aw;
	public static bool ax;
	public static bool az;
	public static int ba;
	public static bool bc;
	public static string be;
	public static bool bf;
	public static bool bi;
	public static int bj;
	public static bool bk;
	public static bool bl;
	public static bool bq;
	public static string bqa;
	public static string bqb;
	public static System.Threading.Thread bs;
	public static bool bt;
	public static int bu;
	public static bool bw;
	public static string bx;
	public static bool by;
	public static int bz;
	public static System.IntPtr cb;
	public static bool cc;
	public static int cg;
	public static double ci;
	public static int cn;
	public static int cp;
	public static int cq;
	public static bool ct;
	public static bool cv;
	public static bool cw;
	public static bool cz;
	public static long db;
	public static double dd;
	public static int de;
	public static bool di;
	public static bool dk;
	public static int dp;
	public static long dq;
	public static string ds;
	public static bool dt;
	public static bool dv;
	public static int dw;
	public static bool dy;
	public static bool dz;
	public static bool ea;
	public static bool ee;
	public static bool ef;
	public static bool eg;
	public static bool eh;
	public static int ei;
	public static System.Exception ej;
	public static System.DateTime ek;
	public static double em;
	public static string eo;
	public static GameList.GameEntry ep;
	public static string eq;
	public static string er;
	public static string es;
	public static int et;
	public static int fd;
	public static int fe;
	public static bool ff;
	public static bool fh;
	public static System.Drawing.Point fl;
	public static bool fn;
	public static bool fo;
	public static bool fp;
	public static int fr;
	public static bool ft;
	public static bool fu;
	public static bool fv;
	public static bool fw;
	public static bool fx;
	public static int ga;
	public static string gd;
	public static bool ge;
	public static string gf;
	public static long gi;
	public static int gk;
	public static System.IntPtr gl;
	public static bool gm;
	public static bool gn;
	public static bool gp;
	public static AppState.LogoLayout gq = new AppState.LogoLayout();
	public static int gw;
	public static int gx;
	public static bool hb;
	public static bool he;
	public static bool hh;
	public static bool hi;
	public static bool hj;
	public static bool hl;
	public static System.Drawing.Rectangle hm;
	public static bool ho;
	public static string[] hq;
	public static int hr;
	public static int hs;
	public static int ht;
	public static double hw;
	public static bool hz;
	public static bool ib;
	public static int id;
	public static int ie;
	public static int ih;
	public static string ij;
	public static int il;
	public static bool im;
	public static bool @in;
	public static double io;
	public static double ip;
	public static int @is;
	public static bool it;
	public static double iu;
	public static int iv;
	public static bool iy;
	public static bool iz;
	public static bool ja;
	public static bool jb;
	public static BackupEnums.BakSelected je;
	public static BackupEnums.BakSelected jh;
	public static int jk;
	public static bool jm;
	public static string jn;
	public static string jo;
	public static int jw;
	public static int ka;
	public static bool ke;
	public static int ki;
	public static string[] kj;
	public static int kp;
	public static bool kq;
	public static bool kr;
	public static bool ks;
	public static bool kt;
	public static int kx;
	public static object l = new object();
	public static bool lc;
	public static bool ld;
	public static bool lg;
	public static bool li;
	public static AppState.ListFlags[] ll;
	public static int lm;
	public static int ln;
	public static int lo;
	public static int lp;
	public static bool lr;
	public static bool lt;
	public static bool lv;
	public static double lw;
	public static int ly;
	public static int lz;
	public static int me;
	public static int mf;
	public static int mj;
	public static bool mk;
	public static bool ml;
	public static bool mm;
	public static int mn;
	public static string[] mp;
	public static double mu;
	public static double mv;
	public static bool mw;
	public static bool mx;
	public static float my;
	public static int na;
	public static double nb;
	public static double nc;
	public static double nd;
	public static float ne;
	public static int nk;
	public static double nl;
	public static double nm;
	public static bool nn;
	public static double no;
	public static int np;
	public static int nq;
	public static int nr;
	public static int nt;
	public static int nu;
	public static int nv;
	public static double nw;
	public static int nx;
	public static int ny;
	public static int nz;
	public static bool o;
	public static double oa;
	public static double oc;
	public static int oe;
	public static double of;
	public static int og;
	public static bool oh;
	public static bool oi;
	public static int ol;
	public static int om;
	public static int on;
	public static int oo;
	public static int op;
	public static System.Drawing.Rectangle oq;
	public static System.Drawing.Rectangle @or;
	public static System.Drawing.Rectangle[] os;
	public static System.Drawing.Rectangle ot;
	public static int ou;
	public static int ov;
	public static int pg;
	public static double ph;
	public static int pl;
	public static string po;
	public static string pp;
	public static int ps;
	public static int pt;
	public static int pu;
	public static int pw;
	public static int py;
	public static bool q;
	public static string qb;
	public static bool qd;
	public static bool qj;
	public static bool qk;
	public static string ql;
	public static string qm;
	public static string qn;
	public static string qo;
	public static int qp;
	public static int qq;
	public static long qr;
	public static long qs;
	public static bool qt;
	public static int qv;
	public static string qw;
	public static string qx;
	public static string qy;
	public static bool ra;
	public static bool rd;
	public static int re;
	public static bool rf;
	public static string rh;
	public static string rl;
	public static int rn;
	public static bool ro;
	public static bool rq;
	public static System.Drawing.Rectangle rs;
	public static int rt;
	public static double rx;
	public static double rz;
	public static bool sa;
	public static bool sb;
	public static bool sf;
	public static bool sg;
	public static bool sh;
	public static bool sn;
	public static bool so;
	public static bool sq;
	public static int sx;
	public static int sy;
	public static int sz;
	public static string ta;
	public static int tc;
	public static bool td;
	public static bool te;
	public static bool tg;
	public static bool th;
	public static int tj;
	public static bool tm;
	public static int to;
	public static bool tp;
	public static bool u;
	public static string AppPath;
	public static string UserName { get => jo; set => jo = value; }
	public static int ScreenWidth;
	public static int ScreenHeight;
	public static int CurrentGameIndex { get => ol; set => ol = value; }
	// The size of the screen the front end runs on.
	public static int DesktopWidth => System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
	public static int DesktopHeight => System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
	// The exit asked for (the frame loop ends on it).
	public static bool ExitRequested;
	public partial class GameInfo
	{
		public string Album;
		public string Artist;
		public string GameName;
		public string MediaAlbum;
		public string MediaArtist;
		public string MediaTitle;
		public string Status;
		public string Title;
		public string b;
		public string blr;
		public string c;
		public string d;
		public string f;
		public string g;
		public string h;
		public string i;
		public string k;
		public string l;
		public string m;
		public string n;
	}
	public partial struct ListFlags
	{
		public bool b;
		public bool c;
	}
	public partial class LogoLayout
	{
		public bool a;
		public int b;
		public string c;
		public string d;
		public double e;
		public System.Drawing.Rectangle f;
	}
	public partial class PlugInMessageInfo
	{
		public bool Active;
		public double FadeStep;
		public string Text;
		public int Timeout;
		public string Title;
	}
}

internal static partial class AppState2
{
	public static string CurrentScanFolder;
	public static string ad;
	public static string ba;
	public static int ek;
	public static bool gb;
	public static int jo;
	public static bool ke;
	public static bool ld;
	public static string pp;
	public static string pq;
	public static string pz;
	public static bool sj;
	public static string subst_path;
	public static string x;
	public static string bpv { get => AppState.AppPath; set => AppState.AppPath = value; }
	public static string dl { get => AppState.SearchText; set => AppState.SearchText = value; }
	public static int ez { get => AppState.ScreenHeight; set => AppState.ScreenHeight = value; }
	public static int fa { get => AppState.ScreenWidth; set => AppState.ScreenWidth = value; }
	public static bool fs { get => AppState.ft; set => AppState.ft = value; }
	public static bool ft { get => AppState.fu; set => AppState.fu = value; }
	public static bool fu { get => AppState.fv; set => AppState.fv = value; }
	public static bool lp { get => AppState.ExitRequested; set => AppState.ExitRequested = value; }
	public static int mi { get => AppState.mj; set => AppState.mj = value; }
	public static int nj { get => AppState.nk; set => AppState.nk = value; }
	public static int ok { get => AppState.ol; set => AppState.ol = value; }
	public static string pn { get => AppState.po; set => AppState.po = value; }
	public static string po { get => AppState.pp; set => AppState.pp = value; }
	public static string qk { get => AppState.ql; set => AppState.ql = value; }
	public static string ql { get => AppState.qm; set => AppState.qm = value; }
	public static string qm { get => AppState.qn; set => AppState.qn = value; }
	public static bool sf { get => AppState.sg; set => AppState.sg = value; }
	public static bool sn { get => AppState.so; set => AppState.so = value; }
	public static int sx { get => AppState.sy; set => AppState.sy = value; }
}
