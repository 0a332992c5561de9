// Front-end state: static holders and records read and written across MainForm, ArtworkResolver and Launcher.
// Fields only, typed from their callers; other branches may add members in <Type>.<branch>.cs pieces.

internal static partial class AppSettings
{
	/// <summary>
	/// q is created at type initialization, so it starts non-null; x and y start at 0 and false.
	/// </summary>
	public static AppSettings.HelpState q = new AppSettings.HelpState();
	public static double x;
	public static bool y;
	public partial class HelpState
	{
		public int b;
		/// <summary>
		/// m has no initializer, so it stays null until something assigns an array; index it only
		/// after that.
		/// </summary>
		public bool[] m;
	}
}

internal static partial class Resources
{
	public static partial class AppSettings
	{
		/// <summary>
		/// Every property here returns a literal and has no setter, so each read gives the same
		/// text; the long names run alphabetically, and many short names below repeat their texts
		/// as separate literals, so changing one text leaves its copies unchanged.
		/// </summary>
		public static string AddToFavoritesText => "Add To Favorites";
		public static string CheckedText => "Checked";
		public static string ControllerConnectedText => "Controller Connected";
		public static string ControllerDisconnectedText => "Controller Disconnected";
		public static string DownloadingText => "Downloading";
		public static string ExitKeyHint => "Press Esc to exit";
		public static string FavoriteAddedText => "Favorite Added";
		public static string FavoriteRemovedText => "Favorite Removed";
		/// <summary>
		/// FavoritesFolder, MenuFavorites and dw all return "Favorites".
		/// </summary>
		public static string FavoritesFolder => "Favorites";
		public static string GamesSuffix => "games";
		/// <summary>
		/// LastGameText and MenuLastGame both return "Last Game".
		/// </summary>
		public static string LastGameText => "Last Game";
		public static string LaunchingText => "Launching";
		public static string ListenText => "Listen";
		public static string MenuAdult => "Adult";
		public static string MenuAllEmulators => "All Emulators";
		public static string MenuAtari => "Atari";
		public static string MenuChd => "Chd";
		public static string MenuControl => "Control";
		public static string MenuCps => "Cps";
		public static string MenuDaphne => "Daphne";
		public static string MenuDeleteFavorite => "Delete Favorite";
		public static string MenuEmulators => "Emulators";
		public static string MenuExit => "Exit";
		public static string MenuFavorites => "Favorites";
		public static string MenuFourPlayer => "Four Player";
		public static string MenuGenres => "Genres";
		public static string MenuGolden => "Golden";
		public static string MenuHibernate => "Hibernate";
		public static string MenuHighestRated => "Highest Rated";
		public static string MenuHorizontal => "Horizontal";
		public static string MenuLastGame => "Last Game";
		public static string MenuLastPlayed => "Last Played";
		public static string MenuLightGun => "Light Gun";
		public static string MenuLive => "Live";
		public static string MenuLogOff => "Log Off";
		public static string MenuLogOffUser => "Log Off User";
		public static string MenuMame => "Mame";
		public static string MenuMameAll => "Mame All";
		public static string MenuModel2 => "Model2";
		public static string MenuModel3 => "Model3";
		public static string MenuMostPlayed => "Most Played";
		public static string MenuMultiplayer => "Multiplayer";
		public static string MenuNeoGeo => "Neo Geo";
		public static string MenuNotPlayed => "Not Played";
		public static string MenuOnlineFavorites => "Online Favorites";
		public static string MenuOnlineMostPlayed => "Online Most Played";
		public static string MenuOriginal => "Original";
		public static string MenuPlayed => "Played";
		public static string MenuRandom => "Random";
		public static string MenuRestart => "Restart";
		public static string MenuScreenSaver => "Screen Saver";
		/// <summary>
		/// MenuSearch, SearchTitle, bv and ca all return "Search".
		/// </summary>
		public static string MenuSearch => "Search";
		public static string MenuShutdown => "Shutdown";
		public static string MenuSpinner => "Spinner";
		public static string MenuStatistics => "Statistics";
		public static string MenuSuspend => "Suspend";
		public static string MenuThemes => "Themes";
		public static string MenuTrackball => "Trackball";
		public static string MenuTwoPlayer => "Two Player";
		public static string MenuUpdate => "Update";
		public static string MenuVector => "Vector";
		public static string MenuVertical => "Vertical";
		public static string MenuWeather => "Weather";
		public static string MenuZinc => "Zinc";
		public static string NextText => "Next";
		public static string NoGamesText => "No Games";
		public static string NoRecentGamesText => "No Recent Games";
		public static string NoVideosText => "No Videos";
		public static string NowPlayingText => "Now Playing";
		public static string PressBackText => "Press Back";
		public static string RandomGameText => "Random Game";
		public static string RemoveFromFavoritesText => "Remove From Favorites";
		public static string SearchTitle => "Search";
		public static string UncheckedText => "Unchecked";
		/// <summary>
		/// YouTubeFeedTitle and kl both return "YouTube".
		/// </summary>
		public static string YouTubeFeedTitle => "YouTube";
		/// <summary>
		/// Several short names return their own name as text (ah gives "ah", q gives "q"), so text
		/// shown from them reads as that name.
		/// </summary>
		public static string ah => "ah";
		public static string aq => "aq";
		public static string ar => "ar";
		public static string at => "at";
		public static string au => "au";
		public static string av => "av";
		public static string aw => "aw";
		public static string ax => "ax";
		public static string ay => "ay";
		public static string bi => "bi";
		/// <summary>
		/// bl matches MenuAllEmulators and bpg matches MenuHighestRated.
		/// </summary>
		public static string bl => "All Emulators";
		public static string bpg => "Highest Rated";
		public static string bv => "Search";
		public static string ca => "Search";
		/// <summary>
		/// cd, cf, cj and cw give texts that no Menu property holds.
		/// </summary>
		public static string cd => "Media Player";
		public static string cf => "E-Books";
		public static string cj => "Snaps";
		public static string cw => "DVD Disk";
		/// <summary>
		/// di, dt, dw and dy repeat MenuThemes, MenuMame, MenuFavorites and MenuVector; jb also
		/// returns "Mame".
		/// </summary>
		public static string di => "Themes";
		public static string dr => "";
		public static string dt => "Mame";
		public static string du => "du";
		public static string dw => "Favorites";
		public static string dy => "Vector";
		/// <summary>
		/// e returns "Rate", a text no other property here gives.
		/// </summary>
		public static string e => "Rate";
		/// <summary>
		/// From ea to fu most properties repeat a Menu text (ea and MenuCps give "Cps", eu and
		/// MenuNeoGeo give "Neo Geo"); fm, fn, fo, fq and fs give texts no Menu property holds.
		/// </summary>
		public static string ea => "Cps";
		public static string eb => "Two Player";
		public static string ed => "Four Player";
		public static string eg => "Atari";
		public static string ei => "Light Gun";
		public static string ek => "Trackball";
		public static string em => "Spinner";
		public static string eo => "Model2";
		public static string es => "Golden";
		public static string eu => "Neo Geo";
		public static string ew => "Multiplayer";
		public static string ey => "Live";
		public static string fa => "Played";
		public static string fc => "Horizontal";
		public static string fe => "Chd";
		public static string fg => "Not Played";
		public static string fi => "Vertical";
		public static string fj => "Zinc";
		public static string fm => "Videos";
		public static string fn => "A new version is available.";
		public static string fo => "Update now?";
		public static string fq => "Jukebox";
		public static string fs => "Karaoke";
		public static string fu => "Daphne";
		public static string ha => "ha";
		public static string hb => "hb";
		public static string hc => "hc";
		public static string hd => "hd";
		public static string hf => "hf";
		public static string hg => "hg";
		/// <summary>
		/// hs and NoGamesText both return "No Games"; kk and NoVideosText both return "No Videos".
		/// </summary>
		public static string hs => "No Games";
		public static string hw => "hw";
		public static string ia => "ia";
		/// <summary>
		/// ig, ih, je, jr and kj give texts that no Menu property holds.
		/// </summary>
		public static string ig => "Pictures";
		public static string ih => "Radio";
		public static string ip => "ip";
		public static string iq => "iq";
		public static string @is => "Original";
		public static string iu => "Adult";
		/// <summary>
		/// jb, jc and jd repeat MenuMame, MenuEmulators and MenuControl.
		/// </summary>
		public static string jb => "Mame";
		public static string jc => "Emulators";
		public static string jd => "Control";
		public static string je => "Applications";
		public static string jr => "Media";
		public static string kf => "kf";
		public static string kj => "News";
		public static string kk => "No Videos";
		public static string kl => "YouTube";
		public static string ks => "ks";
		/// <summary>
		/// kx and kz repeat MenuLastPlayed and MenuMostPlayed.
		/// </summary>
		public static string kx => "Last Played";
		public static string kz => "Most Played";
		/// <summary>
		/// lb and lc pair Enter with yes and Back with no; ld is a question with a yes-or-no
		/// answer.
		/// </summary>
		public static string lb => "Enter: Yes";
		public static string lc => "Back: No";
		public static string ld => "Delete from this list?";
		public static string li => "Weather not available";
		public static string lm => "lm";
		/// <summary>
		/// Inside Resources the name AppSettings finds this nested class first, so this q and x are
		/// these strings, not the HelpState field and double of the outer AppSettings, which code
		/// here reaches as global::AppSettings.
		/// </summary>
		public static string q => "q";
		public static string r => "r";
		public static string s => "s";
		public static string t => "t";
		public static string v => "v";
		public static string w => "w";
		public static string x => "x";
	}
}

internal static partial class ce
{
	public static partial class ConfigKeys
	{
		/// <summary>
		/// Every ConfigKeys property returns its own name as text (al gives "al").
		/// </summary>
		public static string al => "al";
		public static string am => "am";
		public static string ch => "ch";
		public static string cm => "cm";
		public static string cn => "cn";
		public static string dg => "dg";
		public static string f => "f";
		public static string he => "he";
		/// <summary>
		/// hf, hg and kf also exist on Resources.AppSettings with the same texts; they are separate
		/// literals, so changing one doesn't change the other.
		/// </summary>
		public static string hf => "hf";
		public static string hg => "hg";
		public static string hq => "hq";
		public static string hr => "hr";
		public static string ii => "ii";
		public static string ik => "ik";
		public static string il => "il";
		public static string jj => "jj";
		public static string jk => "jk";
		public static string kf => "kf";
		public static string kg => "kg";
		public static string kh => "kh";
	}
}
