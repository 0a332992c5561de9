/*
 * Runs a background media-download scan for the front end's emulator slots and its MAME game list,
 * then waits for the resulting download queues to empty. cf first waits on EmulatorConfig.blf and
 * checks the EnableDownloadService setting. It then logs a DownloadClient in with credentials from
 * the registry and, only when that login succeeds, walks a fixed order of media kinds. For each
 * kind it asks the client about every missing name and hands hits to QueueApiDownload. A second
 * phase uses fresh ResourceIndex instances and a FileResolver to queue items through
 * QueueMediaItem. EnsureMediaFolder, the message helpers, the two Scan helpers and the
 * name-matching helpers do the per-kind work, sharing the messageShown, downloaded and
 * iconsChanged flags passed by ref.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

public partial class MainForm : Form
{
	/// <summary>
	/// Entry point of the scan; it takes no arguments and reports through shared fields: atn and
	/// ato (queues it waits on), atp and atq (completion flags), ats, att and atu (ResourceIndex
	/// instances), atx, and several FileHelper and AppState flags. Most steps sit in their own try
	/// blocks, so one failing slot or kind does not stop the others. The early returns taken when
	/// an exit flag is seen leave the method before atp and atq are set and before any cleanup
	/// runs.
	/// </summary>
	private void cf()
	{
		// catalog stays null unless the login succeeds; every catalog-based scan below sits inside
		// the loggedIn branch, so none of them reads the null value.
		DownloadClient.GameRecord[] catalog = null;
		DownloadClient.ClientRequest request = default;
		DownloadClient client = null;
		// anyQueued becomes true when a scan both showed its message and had a download reported;
		// at the end it sets seven FileHelper flags.
		bool anyQueued = false;
		// iconsChanged is set by clone icon hits in ScanMameMedia and by icon queues in the second
		// phase, and at the end it is copied into AppState.ax.
		bool iconsChanged = false;
		// Read from EnableDownloadHDVideoes; it decides whether the second phase lists video_hd or
		// plain video.
		bool downloadHdVideos = false;
		try
		{
			// The connection limit applies to ServicePointManager-based HTTP connections created
			// after this point; a failure to set it is ignored.
			ServicePointManager.DefaultConnectionLimit = 25;
		}
		catch (Exception)
		{
		}
		try
		{
			// The |= adds TLS 1.2 to whatever protocols are already enabled instead of replacing
			// them.
			ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
		}
		catch (Exception)
		{
		}
		try
		{
			// Fresh queues and cleared completion flags for this run; the wait loop at the end
			// polls atn.Count + ato.Count, and atp and atq are set back to true only when the
			// method runs to its end.
			atn = new ArrayList();
			ato = new ArrayList();
			atp = false;
			atq = false;
			// When EmulatorConfig.blf exists and RuntimeFlags2.k is false, the scan polls every 50
			// ms until that thread ends, an exit flag is seen (then cf returns), or
			// EmulatorConfig.u reaches 3.
			if (EmulatorConfig.blf != null & !RuntimeFlags2.k)
			{
				while (EmulatorConfig.blf.IsAlive)
				{
					if (AppState.ExitRequested || AppState.o)
					{
						return;
					}
					Thread.Sleep(50);
					if (EmulatorConfig.u == 3)
					{
						break;
					}
				}
			}
			// The whole scan is skipped when the EnableDownloadService setting (default "True")
			// yields false through ProcessLauncher.cgb, unless RuntimeFlags2.k is set.
			if (!ProcessLauncher.cgb(AppState.ConfigStore.cfl("EnableDownloadService", "True")) & !RuntimeFlags2.k)
			{
				return;
			}
			downloadHdVideos = ProcessLauncher.cgb(AppState.ConfigStore.cfl("EnableDownloadHDVideoes", "True"));
			// userid and pass both default to the empty string when the registry values are
			// absent.
			string userId = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "software\\Download Service Utility", "userid", "").ToString();
			string password = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "software\\Download Service Utility", "pass", "").ToString();
			client = new DownloadClient();
			bool loggedIn = false;
			// A login is attempted only when both stored values differ from the empty string;
			// loggedIn then reflects client.a, and all the download-service scans depend on it.
			if (StringCompare.a(userId, "", false) != 0 && StringCompare.a(password, "", false) != 0 && client.a(request, userId, password, "YOUR_DOWNLOAD_SERVICE_KEY"))
			{
				loggedIn = true;
			}
			// The later code indexes slots up to 1005 of this copy, so EmulatorConfig.Emulators
			// must hold at least 1006 entries.
			EmulatorConfig.EmulatorInfo[] emulators = new EmulatorConfig.EmulatorInfo[StringUtil.bj(EmulatorConfig.Emulators) + 1];
			EmulatorConfig.Emulators.CopyTo(emulators, 0);
			// For slots 0 to 1000, af stays set only when it was already set and cg equals the
			// empty string; slot 1002 is cleared next, while slots 1001 and 1003 to 1005 keep
			// their af as copied.
			for (int i = 0; i <= 1000; i++)
			{
				if (!emulators[i].af || StringCompare.a(emulators[i].cg, "", false) != 0)
				{
					emulators[i].af = false;
				}
			}
			emulators[1002].af = false;
			if (loggedIn)
			{
				catalog = client.a();
			}
			// AppState.bqa is the root under which EnsureMediaFolder and the VIDEO and
			// VIDEO_THEMES fallbacks build per-system folders, so it is prepared before any of
			// them run.
			if (!FileHelper.t(ref AppState.bqa))
			{
				StringUtil.h(AppState.bqa);
			}
			bool messageShown = false;
			bool downloaded = false;
			// games is indexed from row 1; every MAME scan below first requires games[1].e to
			// differ from the empty string, so an empty first row disables all of them.
			GameList.GameEntry[] games = new GameList.GameEntry[StringUtil.bj(GameList.k) + 1];
			Array.Copy(GameList.k, games, StringUtil.bj(GameList.k) + 1);
			// mameIndex stays -1 unless the logged-in MAME branch finds a MAME catalog record;
			// every later MAME scan, including the icon scan outside the login branch, tests it.
			int mameIndex = -1;
			try
			{
				// When es reports the artwork download log, Logger.cgm is called on it; any
				// failure here is ignored.
				if (es(AppState.bqb + "LogArtWorkDownload.txt"))
				{
					Logger.cgm(AppState.bqb + "LogArtWorkDownload.txt");
				}
			}
			catch (Exception)
			{
			}
			// When EmulatorConfig.ai is set, slot 1000 is turned into a Daphne slot.
			// EnsureMediaFolder fills only paths that are still empty, and the slot's folders are
			// then pointed at them. Its snap folder doubles as its video folder (ax), and its box
			// folder (cj) is the marquee folder.
			if (EmulatorConfig.ai)
			{
				EnsureMediaFolder(ref EmulatorConfig.z, "DAPHNE", "SNAP");
				EnsureMediaFolder(ref EmulatorConfig.af, "DAPHNE", "TITLE");
				EnsureMediaFolder(ref EmulatorConfig.ae, "DAPHNE", "LOGO");
				EnsureMediaFolder(ref EmulatorConfig.ag, "DAPHNE", "MARQUEE");
				EnsureMediaFolder(ref EmulatorConfig.ad, "DAPHNE", "MANUAL");
				EnsureMediaFolder(ref EmulatorConfig.ac, "DAPHNE", "CABINET");
				EnsureMediaFolder(ref MediaPaths.bz, "DAPHNE", "VIDEO_THEMES");
				EnsureMediaFolder(ref MediaPaths.cc, "DAPHNE", "VIDEO_BACKGROUND");
				emulators[1000].af = true;
				emulators[1000].aw = EmulatorConfig.z;
				emulators[1000].ax = EmulatorConfig.z;
				emulators[1000].co = EmulatorConfig.af;
				emulators[1000].cj = EmulatorConfig.ag;
				emulators[1000].y = EmulatorConfig.ad;
				emulators[1000].cl = EmulatorConfig.ac;
				emulators[1000].cp = EmulatorConfig.ae;
				emulators[1000].ak = MediaPaths.bz;
				emulators[1000].am = MediaPaths.cc;
				emulators[1000].ai = "Daphne";
				emulators[1000].g = "Daphne";
				emulators[1000].aj = "Daphne";
				emulators[1000].bx = AppState.AppPath + "\\DATA\\EMU_1000.map";
				// EmulatorConfig.bn is passed through ArrayHelper.a with a 1001-element array when
				// its bound is below 1000, so index 1000 can be used for the Daphne slot.
				if (StringUtil.bj(EmulatorConfig.bn) < 1000)
				{
					EmulatorConfig.bn = (EmulatorConfig.EmulatorSlot[])ArrayHelper.a(EmulatorConfig.bn, new EmulatorConfig.EmulatorSlot[1001]);
				}
			}
			// A true DisableMAME setting makes AppState.jm skip every MAME scan in both phases.
			AppState.jm = ProcessLauncher.cgb(AppState.ConfigStore.cfl("DisableMAME", "False"));
			if (loggedIn)
			{
				try
				{
					// Naming slots 1002 to 1004 "Microsoft Windows" lets FindCatalogIndex match
					// them through the aj candidate.
					emulators[1002].aj = "Microsoft Windows";
					emulators[1003].aj = "Microsoft Windows";
					emulators[1004].aj = "Microsoft Windows";
					if (!AppState.jm && StringCompare.a(games[1].e, "", false) != 0)
					{
						EnsureMediaFolder(ref MediaPaths.by, "MAME", "VIDEO_THEMES");
						EnsureMediaFolder(ref MediaPaths.cd, "MAME", "VIDEO_BACKGROUND");
						EnsureMediaFolder(ref MediaPaths.cv, "MAME", "SNAP");
						EnsureMediaFolder(ref AppState.po, "MAME", "TITLE");
						EnsureMediaFolder(ref AppState.pp, "MAME", "LOGO");
						EnsureMediaFolder(ref AppState.qb, "MAME", "MANUAL");
						EnsureMediaFolder(ref MediaPaths.cu, "MAME", "MARQUEE");
						EnsureMediaFolder(ref MediaPaths.h, "MAME", "ICON");
						EnsureMediaFolder(ref MediaPaths.da, "MAME", "CABINET");
						EnsureMediaFolder(ref MediaPaths.bx, "MAME", "VIDEO");
						// The MAME folders are prepared only when MAME is enabled and the first
						// game row is filled; the snap scan then runs only if the catalog has a
						// MAME record.
						mameIndex = FindMameIndex(catalog);
						if (mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0)
						{
							ScanMameMedia(client, games, "Scanning MAME Snaps", MediaPaths.cv, 5, "snap", Resources.AppSettings.cj, new[] { ".png", ".jpg" }, new[] { ".png", ".jpg" }, false, ref messageShown, ref downloaded, ref iconsChanged);
							if (messageShown && downloaded)
							{
								anyQueued = true;
							}
						}
					}
				}
				catch (Exception)
				{
				}
				// Checked here as well because the MAME snap scan breaks out on exit flags without
				// telling cf.
				if (AppState.ExitRequested || AppState.o)
				{
					return;
				}
				// From here the kinds run in a fixed order: system snaps, MAME titles, system
				// logos and titles, MAME logos and marquees, system boxes and marquees, videos,
				// themes, default themes, carts, MAME cabinets, manuals, and finally MAME icons.
				messageShown = false;
				AppState.ConfigStore.a("general", "downloadservicevideotype", 1);
				// The snap scan runs twice over slots 1 to 1005 with the same arguments.
				for (int pass = 0; pass < 2; pass++)
				{
					for (int i = 1; i <= 1005; i++)
					{
						if (AppState.ExitRequested || AppState.o)
						{
							return;
						}
						// A slot with l set has af cleared in the local copy, which keeps it out
						// of every later scan in this run.
						if (emulators[i].l)
						{
							emulators[i].af = false;
						}
						messageShown = false;
						try
						{
							if (emulators[i].af)
							{
								int index = FindCatalogIndex(catalog, emulators[i]);
								// The & binds tighter than &&, so a slot is scanned when a catalog
								// index was found, that record lists the snap kind, and k is
								// false.
								if (index > -1 && CatalogHasKind(catalog[index], "snap") & !emulators[i].k)
								{
									bool changed = false;
									// gx supplies the slot's name table; ScanEmulatorMedia reads
									// rows from 1, column 0 as the file name and query, and column
									// 1 as the fallback query.
									string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, true);
									Logger.cgr("Scanning " + emulators[i].aj + " Snaps");
									// When FileHelper.a reports less than 5 for the slot's snap
									// folder, this slot is skipped with a log line and the loop
									// moves on.
									if (FileHelper.a(emulators[i].aw) < 5)
									{
										Logger.cgr("Not Enough Free Disk Space. Skipping");
									}
									else if (ScanEmulatorMedia(client, names, emulators[i].aw, ".png", ".jpg", "snap", "snap", catalog[index].a, !emulators[i].v | i == 1004, Resources.AppSettings.cj, false, ref messageShown, ref downloaded))
									{
										return;
									}
								}
							}
						}
						catch (Exception)
						{
						}
						// downloaded is never reset during the run, so once any download has been
						// reported, any later slot that only showed its message also sets
						// anyQueued.
						if (messageShown && downloaded)
						{
							anyQueued = true;
						}
					}
				}
				messageShown = false;
				if (mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0 && !AppState.jm)
				{
					try
					{
						// For MAME titles a clone counts as present only with a .png file, while
						// the game itself counts with either .png or .jpg.
						ScanMameMedia(client, games, "Scanning MAME Titles", AppState.po, 5, "title", Resources.AppSettings.cj, new[] { ".png", ".jpg" }, new[] { ".png" }, false, ref messageShown, ref downloaded, ref iconsChanged);
						if (messageShown && downloaded)
						{
							anyQueued = true;
						}
					}
					catch (Exception)
					{
					}
				}
				messageShown = false;
				for (int i = 1; i <= 1005; i++)
				{
					messageShown = false;
					if (AppState.ExitRequested || AppState.o)
					{
						return;
					}
					try
					{
						if (emulators[i].af)
						{
							int index = FindCatalogIndex(catalog, emulators[i]);
							if (index > -1 && CatalogHasKind(catalog[index], "logos") & !emulators[i].k)
							{
								bool changed = false;
								string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, true);
								// Logos are written to the slot's cp folder and use the "logos"
								// kind both for the primary and the fallback query.
								Logger.cgr("Scanning " + emulators[i].aj + " LOGOs");
								if (FileHelper.a(emulators[i].cp) < 5)
								{
									Logger.cgr("Not Enough Free Disk Space. Skipping");
								}
								else if (ScanEmulatorMedia(client, names, emulators[i].cp, ".png", ".jpg", "logos", "logos", catalog[index].a, !emulators[i].v | i == 1004, Resources.AppSettings.cj, false, ref messageShown, ref downloaded))
								{
									return;
								}
							}
						}
					}
					catch (Exception)
					{
					}
					if (messageShown && downloaded)
					{
						anyQueued = true;
					}
				}
				messageShown = false;
				for (int i = 1; i <= 1005; i++)
				{
					messageShown = false;
					if (AppState.ExitRequested || AppState.o)
					{
						return;
					}
					try
					{
						if (emulators[i].af)
						{
							int index = FindCatalogIndex(catalog, emulators[i]);
							if (index > -1 && CatalogHasKind(catalog[index], "title") & !emulators[i].k)
							{
								bool changed = false;
								string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, true);
								Logger.cgr("Scanning " + emulators[i].aj + " Titles");
								if (FileHelper.a(emulators[i].co) < 5)
								{
									Logger.cgr("Not Enough Free Disk Space. Skipping");
								}
								else if (ScanEmulatorMedia(client, names, emulators[i].co, ".png", ".jpg", "title", "title", catalog[index].a, !emulators[i].v | i == 1004, Resources.AppSettings.cj, false, ref messageShown, ref downloaded))
								{
									return;
								}
							}
						}
					}
					catch (Exception)
					{
					}
					if (messageShown && downloaded)
					{
						anyQueued = true;
					}
				}
				messageShown = false;
				if (mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0 && !AppState.jm)
				{
					try
					{
						// Both entries of ownExtensions are .png, so only a .png file counts as an
						// existing MAME logo.
						ScanMameMedia(client, games, "Scanning MAME LOGOs", AppState.pp, 5, "logos", Resources.AppSettings.cj, new[] { ".png", ".png" }, new[] { ".png" }, false, ref messageShown, ref downloaded, ref iconsChanged);
						if (messageShown && downloaded)
						{
							anyQueued = true;
						}
					}
					catch (Exception)
					{
					}
				}
				messageShown = false;
				if (mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0 && !AppState.jm)
				{
					try
					{
						ScanMameMedia(client, games, "Scanning MAME Marquees", MediaPaths.cu, 5, "marquee", Resources.AppSettings.cj, new[] { ".png", ".jpg" }, new[] { ".png", ".jpg" }, false, ref messageShown, ref downloaded, ref iconsChanged);
						if (messageShown && downloaded)
						{
							anyQueued = true;
						}
					}
					catch (Exception)
					{
					}
				}
				messageShown = false;
				for (int i = 1; i <= 1005; i++)
				{
					messageShown = false;
					if (AppState.ExitRequested || AppState.o)
					{
						return;
					}
					try
					{
						if (emulators[i].af)
						{
							int index = FindCatalogIndex(catalog, emulators[i]);
							// The Daphne slot asks for "marquee" where other slots ask for "box",
							// and the fallback query always uses "box"; because slot 1000's cj is
							// the marquee folder, Daphne marquees land there.
							string boxKind = i == 1000 ? "marquee" : "box";
							if (index > -1 && CatalogHasKind(catalog[index], boxKind) & !emulators[i].k)
							{
								bool changed = false;
								string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, true);
								Logger.cgr("Scanning " + emulators[i].aj + " Boxes");
								if (FileHelper.a(emulators[i].cj) < 5)
								{
									Logger.cgr("Not Enough Free Disk Space. Skipping");
								}
								else if (ScanEmulatorMedia(client, names, emulators[i].cj, ".png", ".jpg", boxKind, "box", catalog[index].a, !emulators[i].v & i != 1000, Resources.AppSettings.cj, false, ref messageShown, ref downloaded))
								{
									return;
								}
							}
						}
					}
					catch (Exception)
					{
					}
					if (messageShown && downloaded)
					{
						anyQueued = true;
					}
				}
				messageShown = false;
				for (int i = 1; i <= 1005; i++)
				{
					// Slot 1000 is skipped because its marquees were already fetched by the box
					// scan above.
					if (i == 1000)
					{
						continue;
					}
					messageShown = false;
					if (AppState.ExitRequested || AppState.o)
					{
						return;
					}
					try
					{
						if (emulators[i].af)
						{
							int index = FindCatalogIndex(catalog, emulators[i]);
							if (index > -1 && CatalogHasKind(catalog[index], "marquee") & !emulators[i].k)
							{
								bool changed = false;
								string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, true);
								Logger.cgr("Scanning " + emulators[i].aj + " Marquees");
								if (FileHelper.a(emulators[i].ck) < 5)
								{
									Logger.cgr("Not Enough Free Disk Space. Skipping");
									StringUtil.bd("skipping", 0, null);
								}
								else if (ScanEmulatorMedia(client, names, emulators[i].ck, ".png", ".jpg", "marquee", "marquee", catalog[index].a, !emulators[i].v & i != 1000, Resources.AppSettings.cj, false, ref messageShown, ref downloaded))
								{
									return;
								}
							}
						}
					}
					catch (Exception)
					{
					}
					if (messageShown && downloaded)
					{
						anyQueued = true;
					}
				}
				messageShown = false;
				if (!AppState.jm && StringCompare.a(games[1].e, "", false) != 0)
				{
					// mameIndex is looked up again here, and the MAME video scan also requires the
					// catalog's MAME record to list video_MP4_HI_QUAL; it needs at least 9 on
					// FileHelper.a instead of 5.
					mameIndex = FindMameIndex(catalog);
					if (mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0 && CatalogHasKind(catalog[mameIndex], "video_MP4_HI_QUAL"))
					{
						try
						{
							ScanMameMedia(client, games, "Scanning MAME Videos", MediaPaths.bx, 9, "video_MP4_HI_QUAL", Resources.AppSettings.fm, new[] { ".mp4", ".mp4" }, new[] { ".mp4" }, false, ref messageShown, ref downloaded, ref iconsChanged);
							if (messageShown && downloaded)
							{
								anyQueued = true;
							}
						}
						catch (Exception)
						{
						}
					}
				}
				messageShown = false;
				for (int i = 1; i <= 1005; i++)
				{
					messageShown = false;
					if (AppState.ExitRequested || AppState.o)
					{
						return;
					}
					try
					{
						if (emulators[i].af)
						{
							int index = FindCatalogIndex(catalog, emulators[i]);
							if (index > -1)
							{
								string system = emulators[i].aj;
								// When the slot has no video folder, one is built as
								// bqa\<aj>\VIDEO. For example, bqa "D:\Media" and aj "Genesis"
								// give "D:\Media\Genesis\VIDEO", with StringUtil.h called on each
								// level for which FileHelper.t returns false.
								if (StringCompare.a(emulators[i].ax, "", false) == 0)
								{
									emulators[i].ax = AppState.bqa;
									if (!FileHelper.t(ref AppState.bqa))
									{
										StringUtil.h(AppState.bqa);
									}
									emulators[i].ax = emulators[i].ax + "\\" + system;
									if (!FileHelper.t(ref emulators[i].ax))
									{
										StringUtil.h(emulators[i].ax);
									}
									emulators[i].ax += "\\VIDEO";
									if (!FileHelper.t(ref emulators[i].ax))
									{
										StringUtil.h(emulators[i].ax);
									}
								}
								// The high-quality kind is preferred; the plain video_MP4 kind is
								// used only when the record lacks it, and with neither kind listed
								// the slot is skipped.
								bool hasHighQuality = CatalogHasKind(catalog[index], "video_MP4_HI_QUAL");
								bool changed = false;
								string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, true);
								string videoKind = null;
								if (hasHighQuality && StringCompare.a(emulators[i].ax, "", false) != 0)
								{
									videoKind = "video_MP4_HI_QUAL";
								}
								else if (CatalogHasKind(catalog[index], "video_MP4") && StringCompare.a(emulators[i].ax, "", false) != 0)
								{
									videoKind = "video_MP4";
								}
								if (videoKind != null)
								{
									Logger.cgr("Scanning " + emulators[i].aj + " Videos");
									if (FileHelper.a(emulators[i].ax) < 5)
									{
										Logger.cgr("Not Enough Free Disk Space. Skipping");
									}
									else if (ScanEmulatorMedia(client, names, emulators[i].ax, ".mp4", ".m4v", videoKind, videoKind, catalog[index].a, !emulators[i].v | i == 1004, Resources.AppSettings.fm, false, ref messageShown, ref downloaded))
									{
										return;
									}
								}
							}
						}
					}
					catch (Exception)
					{
					}
					if (messageShown && downloaded)
					{
						anyQueued = true;
					}
				}
				messageShown = false;
				// The MAME theme scan also needs MediaPaths.bo to be false and at least 15 on
				// FileHelper.a; CatalogHasKind passes both kind spellings through StringUtil.aj
				// before comparing.
				if (ProcessLauncher.cgb(ConfigReader.a("DownloadVideoThemes", "True")))
				{
					messageShown = false;
					if (!AppState.jm && StringCompare.a(games[1].e, "", false) != 0)
					{
						mameIndex = FindMameIndex(catalog);
						if (mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0 && CatalogHasKind(catalog[mameIndex], "video_THEMES_MP4") & !MediaPaths.bo)
						{
							try
							{
								ScanMameMedia(client, games, "Scanning MAME Themes", MediaPaths.by, 15, "video_themes_mp4", Resources.AppSettings.fm, new[] { ".mp4", ".mp4" }, new[] { ".mp4" }, false, ref messageShown, ref downloaded, ref iconsChanged);
								if (messageShown && downloaded)
								{
									anyQueued = true;
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
				if (ProcessLauncher.cgb(ConfigReader.a("DownloadVideoThemes", "True")))
				{
					messageShown = false;
					if (!AppState.jm && StringCompare.a(games[1].e, "", false) != 0)
					{
						mameIndex = FindMameIndex(catalog);
						// MAME default themes are two fixed files, 4x3 from video_system_intro_mp4
						// and 16x9 from video_platforms_mp4, both queried with the first game's
						// name.
						if (mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0 && CatalogHasKind(catalog[mameIndex], "video_system_intro_MP4"))
						{
							try
							{
								Logger.cgr("Scanning MAME Default Themes");
								if (FileHelper.a(MediaPaths.cd) < 15)
								{
									Logger.cgr("Not Enough Free Disk Space. Skipping");
								}
								else if (StringUtil.bj(games) >= 1 && !(AppState.ExitRequested || AppState.o) && StringCompare.a(games[1].e, "", false) != 0)
								{
									// Each file is requested only when es reports no .mp4 file and
									// et reports no NOT FOUND marker for it.
									if (!es(MediaPaths.cd + "\\4x3.mp4") && !et(MediaPaths.cd + "\\NOT FOUND\\4x3.ntf"))
									{
										sk(1);
										ShowMameMessage(Resources.AppSettings.fm, ref messageShown);
										DownloadClient.DownloadResult result = client.a(games[1].d, "video_system_intro_mp4", "mame");
										if (result.b)
										{
											downloaded = true;
											QueueApiDownload(result.d + "|||" + MediaPaths.cd + "\\4x3." + result.e);
										}
										else
										{
											// Unlike most scans here, the marker is written
											// whenever result.b is false, without checking
											// result.a.
											ez(MediaPaths.cd + "\\NOT FOUND\\4x3");
										}
									}
									if (!(AppState.ExitRequested || AppState.o) && StringCompare.a(games[1].e, "", false) != 0 && !es(MediaPaths.cd + "\\16x9.mp4") && !et(MediaPaths.cd + "\\NOT FOUND\\16x9.ntf"))
									{
										sk(1);
										ShowMameMessage(Resources.AppSettings.fm, ref messageShown);
										DownloadClient.DownloadResult result = client.a(games[1].d, "video_platforms_mp4", "mame");
										if (result.b)
										{
											downloaded = true;
											QueueApiDownload(result.d + "|||" + MediaPaths.cd + "\\16x9." + result.e);
										}
										else
										{
											ez(MediaPaths.cd + "\\NOT FOUND\\16x9");
										}
									}
								}
								if (messageShown && downloaded)
								{
									anyQueued = true;
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
				if (ProcessLauncher.cgb(ConfigReader.a("DownloadVideoThemes", "True")))
				{
					for (int i = 1; i <= 1005; i++)
					{
						messageShown = false;
						if (AppState.ExitRequested || AppState.o)
						{
							return;
						}
						try
						{
							if (emulators[i].af)
							{
								int index = FindCatalogIndex(catalog, emulators[i]);
								if (index > -1)
								{
									string system = emulators[i].aj;
									// The slot's video theme folder falls back to
									// bqa\<aj>\VIDEO_THEMES when it is empty, built level by level
									// as for VIDEO.
									if (StringCompare.a(emulators[i].ak, "", false) == 0)
									{
										emulators[i].ak = AppState.bqa;
										if (!FileHelper.t(ref AppState.bqa))
										{
											StringUtil.h(AppState.bqa);
										}
										emulators[i].ak = emulators[i].ak + "\\" + system;
										if (!FileHelper.t(ref emulators[i].ak))
										{
											StringUtil.h(emulators[i].ak);
										}
										emulators[i].ak += "\\VIDEO_THEMES";
										if (!FileHelper.t(ref emulators[i].ak))
										{
											StringUtil.h(emulators[i].ak);
										}
									}
									// Themes require the record to list Video_Themes_MP4,
									// MediaPaths.bo to be false and the slot's k to be false.
									bool hasThemes = CatalogHasKind(catalog[index], "Video_Themes_MP4") & !MediaPaths.bo;
									bool changed = false;
									string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, true);
									if (hasThemes & !emulators[i].k)
									{
										Logger.cgr("Scanning " + emulators[i].aj + " Video Themes");
										if (FileHelper.a(emulators[i].ak) < 5)
										{
											Logger.cgr("Not Enough Free Disk Space. Skipping");
										}
										else if (ScanEmulatorMedia(client, names, emulators[i].ak, ".mp4", ".m4v", "Video_Themes_MP4", "Video_Themes_MP4", catalog[index].a, !emulators[i].v | i == 1004, Resources.AppSettings.fm, false, ref messageShown, ref downloaded))
										{
											return;
										}
									}
								}
							}
						}
						catch (Exception)
						{
						}
						if (messageShown && downloaded)
						{
							anyQueued = true;
						}
					}
				}
				messageShown = false;
				if (ProcessLauncher.cgb(ConfigReader.a("DownloadVideoThemes", "True")))
				{
					for (int i = 1; i <= 1005; i++)
					{
						messageShown = false;
						if (AppState.ExitRequested || AppState.o)
						{
							return;
						}
						try
						{
							if (emulators[i].af)
							{
								int index = FindCatalogIndex(catalog, emulators[i]);
								if (index > -1)
								{
									string system = emulators[i].aj;
									// The default-theme folder is read from and written back to
									// EmulatorConfig.Emulators itself, not the local copy, so a
									// built VIDEO_BACKGROUND path is kept in the shared
									// configuration.
									string themeFolder = EmulatorConfig.Emulators[i].am;
									if (StringCompare.a(themeFolder, "", false) == 0)
									{
										themeFolder = AppState.bqa;
										if (!FileHelper.t(ref AppState.bqa))
										{
											StringUtil.h(AppState.bqa);
										}
										themeFolder = themeFolder + "\\" + system;
										if (!FileHelper.t(ref themeFolder))
										{
											StringUtil.h(themeFolder);
										}
										themeFolder += "\\VIDEO_BACKGROUND";
										if (!FileHelper.t(ref themeFolder))
										{
											StringUtil.h(themeFolder);
										}
										EmulatorConfig.Emulators[i].am = themeFolder;
									}
									bool hasIntro = CatalogHasKind(catalog[index], "Video_System_Intro_MP4");
									bool changed = false;
									string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, true);
									if (hasIntro)
									{
										Logger.cgr("Scanning " + emulators[i].aj + " Default Video Theme");
										if (FileHelper.a(themeFolder) < 5)
										{
											Logger.cgr("Not Enough Free Disk Space. Skipping");
										}
										else if (StringUtil.bj(names) >= 1 && StringCompare.a(names[1, 0], "", false) != 0)
										{
											bool useFallback = !emulators[i].v | i == 1004;
											if (!es(themeFolder + "\\4x3.mp4") && !es(themeFolder + "\\4x3.m4v") && !et(themeFolder + "\\NOT FOUND\\4x3.ntf"))
											{
												if (AppState.ExitRequested || AppState.o)
												{
													return;
												}
												sk(1);
												ShowSystemMessage(catalog[index].a, Resources.AppSettings.fm, ref messageShown);
												// ?? "" turns a missing name into an empty query;
												// the second query, with column 1, runs only when
												// the first leaves result.b false and the fallback
												// is enabled.
												DownloadClient.DownloadResult result = client.a(names[1, 0] ?? "", "Video_System_Intro_MP4", catalog[index].a);
												if (!result.b && useFallback)
												{
													result = client.a(names[1, 1] ?? "", "Video_System_Intro_MP4", catalog[index].a);
												}
												if (result.b)
												{
													downloaded = true;
													QueueApiDownload(result.d + "|||" + themeFolder + "\\4x3." + result.e);
												}
												else if (!result.a)
												{
													ez(themeFolder + "\\NOT FOUND\\4x3");
												}
											}
											if (!es(themeFolder + "\\16x9.mp4") && !es(themeFolder + "\\16x9.m4v") && !et(themeFolder + "\\NOT FOUND\\16x9.ntf"))
											{
												if (AppState.ExitRequested || AppState.o)
												{
													return;
												}
												sk(1);
												ShowSystemMessage(catalog[index].a, Resources.AppSettings.fm, ref messageShown);
												DownloadClient.DownloadResult result = client.a(names[1, 0] ?? "", "video_platforms_MP4", catalog[index].a);
												if (!result.b && useFallback)
												{
													result = client.a(names[1, 1] ?? "", "video_platforms_MP4", catalog[index].a);
												}
												if (result.b)
												{
													downloaded = true;
													QueueApiDownload(result.d + "|||" + themeFolder + "\\16x9." + result.e);
												}
												else if (!result.a)
												{
													ez(themeFolder + "\\NOT FOUND\\16x9");
												}
											}
										}
									}
								}
							}
						}
						catch (Exception)
						{
						}
						if (messageShown && downloaded)
						{
							anyQueued = true;
						}
					}
				}
				messageShown = false;
				for (int i = 1; i <= 1005; i++)
				{
					messageShown = false;
					if (AppState.ExitRequested || AppState.o)
					{
						return;
					}
					try
					{
						if (emulators[i].af)
						{
							int index = FindCatalogIndex(catalog, emulators[i]);
							// Slot 1000 asks the catalog for CABINET and queries "cabinet", while
							// other slots use CART; both write into the slot's cl folder.
							if (index > -1 && CatalogHasKind(catalog[index], i == 1000 ? "CABINET" : "CART") & !emulators[i].k)
							{
								bool changed = false;
								string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, true);
								Logger.cgr("Scanning " + emulators[i].aj + " CARTs");
								if (FileHelper.a(emulators[i].cl) < 5)
								{
									Logger.cgr("Not Enough Free Disk Space. Skipping");
								}
								else if (ScanEmulatorMedia(client, names, emulators[i].cl, ".png", ".jpg", i == 1000 ? "cabinet" : "CART", "CART", catalog[index].a, !emulators[i].v & i != 1000, Resources.AppSettings.cj, true, ref messageShown, ref downloaded))
								{
									return;
								}
							}
						}
					}
					catch (Exception)
					{
					}
					if (messageShown && downloaded)
					{
						anyQueued = true;
					}
				}
				messageShown = false;
				if (mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0 && !AppState.jm)
				{
					try
					{
						ScanMameMedia(client, games, "Scanning MAME CABINETs", MediaPaths.da, 5, "CABINET", Resources.AppSettings.cj, new[] { ".png", ".png" }, new[] { ".png" }, false, ref messageShown, ref downloaded, ref iconsChanged);
						if (messageShown && downloaded)
						{
							anyQueued = true;
						}
					}
					catch (Exception)
					{
					}
				}
				messageShown = false;
				for (int i = 1; i <= 1005; i++)
				{
					messageShown = false;
					if (AppState.ExitRequested || AppState.o)
					{
						return;
					}
					try
					{
						if (emulators[i].af)
						{
							int index = FindCatalogIndex(catalog, emulators[i]);
							if (index > -1 && CatalogHasKind(catalog[index], "manual") & !emulators[i].k)
							{
								bool changed = false;
								// The manual scan passes false as gx's last argument, where the
								// other system scans pass true.
								string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, false);
								Logger.cgr("Scanning " + emulators[i].aj + " manual");
								if (FileHelper.a(emulators[i].y) < 5)
								{
									Logger.cgr("Not Enough Free Disk Space. Skipping");
								}
								else if (ScanEmulatorMedia(client, names, emulators[i].y, ".pdf", ".jpg", "manual", "manual", catalog[index].a, !emulators[i].v | i == 1004, Resources.AppSettings.cj, false, ref messageShown, ref downloaded))
								{
									return;
								}
							}
						}
					}
					catch (Exception)
					{
					}
					if (messageShown && downloaded)
					{
						anyQueued = true;
					}
				}
				// The MAME manual scan runs twice, and only when client.g equals 1.
				for (int pass = 0; pass < 2; pass++)
				{
					messageShown = false;
					if ((mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0 && !AppState.jm) & client.g == 1)
					{
						try
						{
							ScanMameMedia(client, games, "Scanning MAME manual", AppState.qb, 5, "manual", Resources.AppSettings.cj, new[] { ".pdf" }, new[] { ".pdf" }, false, ref messageShown, ref downloaded, ref iconsChanged);
							if (messageShown && downloaded)
							{
								anyQueued = true;
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
			// This icon scan sits outside the login branch, but since mameIndex is set only inside
			// it, it still runs only after a successful login.
			messageShown = false;
			if (mameIndex > -1 & StringCompare.a(games[1].e, "", false) != 0 && !AppState.jm)
			{
				try
				{
					// isIcon is true here, so a hit on the game's own name sets AppState.aw and a
					// hit on its clone sets iconsChanged.
					ScanMameMedia(client, games, "Scanning MAME ICON", MediaPaths.h, 5, "ICON", Resources.AppSettings.cj, new[] { ".ico" }, new[] { ".ico" }, true, ref messageShown, ref downloaded, ref iconsChanged);
					if (messageShown && downloaded)
					{
						anyQueued = true;
					}
				}
				catch (Exception)
				{
				}
			}
			messageShown = false;
			Logger.cgr("RalveRix Download Service");
			// cmk is called on any ResourceIndex left from an earlier run, with errors ignored,
			// before the fields are replaced with new instances.
			if (ats != null)
			{
				try
				{
					ats.cmk();
				}
				catch (Exception)
				{
				}
			}
			if (att != null)
			{
				try
				{
					att.cmk();
				}
				catch (Exception)
				{
				}
			}
			if (atu != null)
			{
				try
				{
					atu.cmk();
				}
				catch (Exception)
				{
				}
			}
			ats = new ResourceIndex("", "");
			att = new ResourceIndex("", "");
			atu = new ResourceIndex("", "");
			FileResolver resolver = new FileResolver(false);
			// The second phase runs only when atu.a() reports at least one system name, and that
			// list is used to match slots in FindSystemIndex.
			string[] systems = atu.a();
			if (StringUtil.bj(systems) > 0)
			{
				// Each entry is "slot kind|MAME and Daphne kind". For example, "cart|cabinet"
				// makes slot 5 use cart with folder cl, while slots 0 and 1000 use cabinet.
				ArrayList mediaKinds = new ArrayList();
				mediaKinds.Add("snap|snap");
				mediaKinds.Add("logo|logo");
				mediaKinds.Add("title|title");
				mediaKinds.Add("box|box");
				mediaKinds.Add("marquee|marquee");
				mediaKinds.Add("cart|cabinet");
				mediaKinds.Add("icon|icon");
				mediaKinds.Add("flyer|flyer");
				if (downloadHdVideos)
				{
					mediaKinds.Add("video_hd|video_hd");
				}
				else
				{
					mediaKinds.Add("video|video");
				}
				mediaKinds.Add("cbz|cbz");
				mediaKinds.Add("bezel|bezel");
				mediaKinds.Add("platform_video|platform_video");
				foreach (object item in mediaKinds)
				{
					string entry = ObjectConverter.a(item);
					if (AppState.ExitRequested || AppState.o)
					{
						break;
					}
					// Slot 0 stands for MAME and takes its names from the game list; the loop runs
					// to the upper slot of EmulatorConfig.Emulators.
					for (int i = 0, last = StringUtil.bj(EmulatorConfig.Emulators); i <= last; i++)
					{
						if (AppState.ExitRequested || AppState.o)
						{
							break;
						}
						// A slot takes part when af is set or it is slot 0 with MAME enabled and a
						// filled first game, and in both cases cg is equal to the empty string and
						// l is false.
						if (!((emulators[i].af || i == 0 & !AppState.jm & StringCompare.a(GameList.k[1].e, "", false) != 0) & StringCompare.a(emulators[i].cg, "", false) == 0 & !emulators[i].l))
						{
							continue;
						}
						string[] parts = StringUtil.av(entry, "|");
						string kind = parts[0];
						string folder = "";
						if (i == 0 | i == 1000)
						{
							kind = parts[1];
						}
						string extension = ".png";
						string altExtension = ".jpg";
						// Each kind picks a folder for MAME (slot 0), Daphne (slot 1000) or an
						// ordinary slot; kinds with no folder for a slot, such as box for slots 0
						// and 1000 or icon for any slot but 0, end up with an empty folder and are
						// skipped after the switch.
						switch (kind)
						{
						case "snap":
							folder = i == 0 ? MediaPaths.cv : (i == 1000 ? EmulatorConfig.z : emulators[i].aw);
							break;
						case "bezel":
							if (i == 1000)
							{
								continue;
							}
							folder = i == 0 ? MediaPaths.cw : emulators[i].cq;
							break;
						case "title":
							folder = i == 0 ? AppState.po : (i == 1000 ? EmulatorConfig.af : emulators[i].co);
							break;
						case "logo":
							folder = i == 0 ? AppState.pp : (i == 1000 ? EmulatorConfig.ae : emulators[i].cp);
							break;
						case "marquee":
							folder = i == 0 ? MediaPaths.cu : (i == 1000 ? EmulatorConfig.ag : emulators[i].ck);
							break;
						case "flyer":
							folder = i == 0 ? MediaPaths.cz : (i == 1000 ? EmulatorConfig.ab : "");
							break;
						case "cabinet":
							if (i == 0)
							{
								folder = MediaPaths.da;
							}
							else if (i == 1000)
							{
								folder = EmulatorConfig.ac;
							}
							break;
						case "cart":
							folder = emulators[i].cl;
							break;
						case "box":
							folder = (i == 0 || i == 1000) ? "" : emulators[i].cj;
							break;
						case "platform_video":
							extension = ".mp4";
							altExtension = ".mp4";
							folder = i == 0 ? MediaPaths.cd : (i == 1000 ? MediaPaths.cc : emulators[i].am);
							break;
						case "video":
						case "video_hd":
						case "video_title":
						case "video_title_hd":
							extension = ".mp4";
							altExtension = ".mp4";
							folder = i == 0 ? MediaPaths.bx : (i == 1000 ? EmulatorConfig.z : emulators[i].ax);
							// A set EmulatorConfig.Emulators[i].a blanks the video folder; the
							// video_upscaled case sets that flag.
							if (EmulatorConfig.Emulators[i].a)
							{
								folder = "";
							}
							break;
						case "platform_video_vpx":
							extension = ".webm";
							altExtension = ".webm";
							folder = i == 0 ? MediaPaths.cd : (i == 1000 ? MediaPaths.cc : emulators[i].am);
							break;
						case "video_vpx":
							extension = ".webm";
							altExtension = ".webm";
							folder = i == 0 ? MediaPaths.bx : (i == 1000 ? EmulatorConfig.z : emulators[i].ax);
							break;
						case "video_upscaled":
							EmulatorConfig.Emulators[i].a = true;
							extension = ".mp4";
							altExtension = ".mp4";
							folder = i == 0 ? MediaPaths.bx : (i == 1000 ? EmulatorConfig.z : emulators[i].ax);
							break;
						case "icon":
							extension = ".ico";
							altExtension = ".ico";
							folder = i == 0 ? MediaPaths.h : "";
							break;
						case "manual":
							extension = ".pdf";
							altExtension = ".cbr";
							folder = i == 0 ? AppState.qb : (i == 1000 ? EmulatorConfig.ad : emulators[i].y);
							break;
						case "manual_cbz":
						case "cbz":
							extension = ".cbz";
							altExtension = ".pdf";
							folder = i == 0 ? AppState.qb : (i == 1000 ? EmulatorConfig.ad : emulators[i].y);
							break;
						}
						if (StringCompare.a(folder, "", false) == 0)
						{
							continue;
						}
						string system = "";
						// MAME and Daphne use fixed system names, and other slots are matched
						// against the index's system list; slots 1002 to 1004 are then forced to
						// "Microsoft Windows", and a slot with no system name is skipped.
						switch (i)
						{
						case 0:
							system = "mame";
							break;
						case 1000:
							system = "daphne";
							break;
						default:
						{
							int systemIndex = FindSystemIndex(systems, emulators[i]);
							if (systemIndex >= 0)
							{
								system = systems[systemIndex];
							}
							break;
						}
						}
						if (i >= 1002 & i <= 1004)
						{
							system = "Microsoft Windows";
						}
						if (StringCompare.a(system, "", false) == 0)
						{
							continue;
						}
						MediaEntry[] entries = new MediaEntry[0];
						if (i == 0)
						{
							// entries is filled from row 1 of the source into index 0. At the
							// first row with an empty name it is cut: if rows 1 to 3 have names
							// and row 4 does not, ArrayHelper.a gets a 3-element array.
							entries = new MediaEntry[StringUtil.bj(games) + 1];
							for (int row = 1, lastRow = StringUtil.bj(games); row <= lastRow; row++)
							{
								if (StringCompare.a(games[row].d, "", false) == 0)
								{
									entries = (MediaEntry[])ArrayHelper.a(entries, new MediaEntry[row - 1]);
									break;
								}
								entries[row - 1].a = games[row].d;
							}
						}
						else
						{
							bool changed = false;
							string[,] names = gx(emulators[i].bx, i, "", "", "", "", 0, false, true, false, ref changed, true, true, false, emulators[i].k, false);
							entries = new MediaEntry[StringUtil.bj(names) + 1];
							for (int row = 1, lastRow = StringUtil.bj(names); row <= lastRow; row++)
							{
								if (StringCompare.a(names[row, 0], "", false) == 0)
								{
									entries = (MediaEntry[])ArrayHelper.a(entries, new MediaEntry[row - 1]);
									break;
								}
								entries[row - 1].a = names[row, 0];
								// The alternate name in column 1 is kept only when the fallback
								// rule holds (v false or slot 1004); otherwise b stays unset.
								if (!emulators[i].v | i == 1004)
								{
									entries[row - 1].b = names[row, 1];
								}
							}
						}
						// Slots whose entry list comes out empty or starts with an empty name are
						// skipped.
						if (StringUtil.bj(entries) < 0 || StringCompare.a(entries[0].a, "", false) == 0)
						{
							continue;
						}
						string[] supportedKinds = atu.a(system);
						bool supported = false;
						foreach (string supportedKind in supportedKinds)
						{
							if (StringCompare.a(kind, supportedKind, false) == 0)
							{
								supported = true;
								break;
							}
						}
						system = StringUtil.ar(system, "mame", "MAME");
						if (AppState.ExitRequested || AppState.o)
						{
							break;
						}
						// The kind is used only if atu lists it for this system, the folder is
						// set, and the slot's k is false; for .mp4 kinds k does not matter.
						if (!(supported & (StringCompare.a(extension, ".mp4", false) == 0 || !emulators[i].k) & StringCompare.a(folder, "", false) != 0))
						{
							continue;
						}
						// atu.a(system, kind) supplies the file list that FileResolver searches
						// for each name; a negative bound means no files, and the kind is skipped.
						string[] files = atu.a(system, kind);
						if (StringUtil.bj(files) < 0)
						{
							continue;
						}
						messageShown = false;
						Logger.cgr("Scanning " + system + " " + kind);
						for (int row = 0, lastRow = StringUtil.bj(entries); row <= lastRow; row++)
						{
							if (AppState.ExitRequested || AppState.o)
							{
								break;
							}
							string target = folder + "\\";
							string fileName = entries[row].a;
							// When RuntimeFlags2.k is set, the message is shown before the first
							// entry even if nothing gets queued.
							if (!messageShown & RuntimeFlags2.k)
							{
								ShowSystemMessage(system, Resources.AppSettings.cj + ".", ref messageShown);
							}
							// Platform videos are folder-wide, not per game; atx holds the last
							// target handled, so each folder is filled at most once, and only
							// while Logger.a(target, "") has a negative bound.
							if (ProcessLauncher.cgb(ConfigReader.a("DownloadVideoThemes", "True")) && (StringCompare.a(kind, "platform_video", false) == 0 || StringCompare.a(kind, "platform_video_vpx", false) == 0) && StringCompare.a(atx, target, false) != 0)
							{
								atx = target;
								if (StringUtil.bj(Logger.a(target, "")) < 0)
								{
									foreach (string file in files)
									{
										string baseName = Path.GetFileNameWithoutExtension(file);
										string source = resolver.a(files, baseName, system, kind);
										if (StringCompare.a(source, "", false) != 0)
										{
											if (StringCompare.a(StringUtil.aj(system), "mame", false) == 0 && !messageShown)
											{
												ShowSystemMessage(system, Resources.AppSettings.cj + ".", ref messageShown);
											}
											QueueMediaItem(system, kind, source, target + "\\" + baseName + Path.GetExtension(source));
										}
									}
								}
							}
							if (StringCompare.a(kind, "platform_video", false) != 0 & StringCompare.a(kind, "platform_video_vpx", false) != 0)
							{
								string name = Path.GetFileName(fileName);
								// A name is skipped when resolver.cmf reports its .notf marker,
								// when StringUtil.ai gives more than 140, or when es reports a
								// file with either extension.
								if (!(resolver.cmf(StringUtil.ar(target + "NOT FOUND\\" + name + ".notf", "\\", Logger.bqg)) || StringUtil.ai(fileName) > 140) && !es(StringUtil.ar(target + "\\" + name + extension, "\\", Logger.bqg)) & !es(StringUtil.ar(target + "\\" + name + altExtension, "\\", Logger.bqg)))
								{
									string source = resolver.a(files, name, system, kind);
									if (StringCompare.a(source, "", false) != 0)
									{
										if (!messageShown)
										{
											ShowSystemMessage(system, Resources.AppSettings.cj + ".", ref messageShown);
										}
										if (QueueMediaItem(system, kind, source, target + "\\" + name + Path.GetExtension(source)) && StringCompare.a(StringUtil.aj(kind), "icon", false) == 0)
										{
											iconsChanged = true;
										}
									}
									else if (StringCompare.a(entries[row].b, "", false) != 0)
									{
										if (i == 0)
										{
											fileName = FileHelper.f(entries[row].b);
										}
										name = Path.GetFileName(fileName);
										if (!resolver.cmf(Logger.cgp(StringUtil.ar(target + "NOT FOUND\\" + name + ".notf", "\\", Logger.bqg))) && !es(StringUtil.ar(target + "\\" + name + extension, "\\", Logger.bqg)) & !es(StringUtil.ar(target + "\\" + name + altExtension, "\\", Logger.bqg)))
										{
											source = resolver.a(files, Path.GetFileName(FileHelper.f(entries[row].b)), system, kind);
											if (StringCompare.a(source, "", false) != 0)
											{
												if (StringCompare.a(StringUtil.aj(system), "mame", false) == 0 && !messageShown)
												{
													ShowSystemMessage(system, Resources.AppSettings.cj + ".", ref messageShown);
												}
												QueueMediaItem(system, kind, source, target + "\\" + name + Path.GetExtension(source));
												if (StringCompare.a(StringUtil.aj(kind), "icon", false) == 0)
												{
													iconsChanged = true;
												}
											}
											else
											{
												// With no match for either name, resolver.a(target,
												// name) is called.
												resolver.a(StringUtil.ar(target, "\\", Logger.bqg), name);
											}
										}
									}
									else
									{
										resolver.a(StringUtil.ar(target, "\\", Logger.bqg), name);
									}
								}
							}
						}
						// In this phase anyQueued depends only on the message having been shown,
						// not on downloaded.
						if (messageShown)
						{
							anyQueued = true;
						}
					}
				}
			}
			// The FileHelper flags are set once for any queued item, whether it came from the
			// download service or from the resource index.
			if (anyQueued)
			{
				FileHelper.bly = true;
				FileHelper.blz = true;
				FileHelper.bmd = true;
				FileHelper.bmv = true;
				FileHelper.bmn = true;
				FileHelper.bnk = true;
				FileHelper.bnd = true;
			}
			if (AppState.ExitRequested || AppState.o)
			{
				return;
			}
			// The completion flags are set here only when no exit flag is pending, and the scan is
			// logged as complete.
			atp = true;
			atq = true;
			Logger.cgr("Scan Complete");
			if (iconsChanged)
			{
				AppState.ax = true;
			}
		}
		catch (Exception ex)
		{
			Logger.cgr(ex.Message + StringUtil.bsz + ex.StackTrace);
		}
		try
		{
			if (!RuntimeFlags2.k)
			{
				// Unless RuntimeFlags2.k is set, the method stays alive, calling sk(100) between
				// polls, until atn and ato are both empty. It returns early when AppState.a() is
				// false or when ExitRequested or lr is set, and those returns skip the cleanup
				// below.
				while (atn.Count + ato.Count > 0)
				{
					try
					{
						if (!AppState.a())
						{
							return;
						}
					}
					catch (Exception)
					{
					}
					if (AppState.ExitRequested | AppState.lr)
					{
						return;
					}
					sk(100);
				}
				Logger.cgr("Exit thread");
			}
		}
		catch (Exception)
		{
		}
		// The resource indexes and the client are released and nulled only when RuntimeFlags2.k is
		// false; errors from cmk or ces are ignored.
		if (!RuntimeFlags2.k)
		{
			if (ats != null)
			{
				try
				{
					ats.cmk();
				}
				catch (Exception)
				{
				}
				ats = null;
			}
			if (att != null)
			{
				try
				{
					att.cmk();
				}
				catch (Exception)
				{
				}
				att = null;
			}
			if (atu != null)
			{
				try
				{
					atu.cmk();
				}
				catch (Exception)
				{
				}
				atu = null;
			}
			if (client != null)
			{
				try
				{
					client.ces();
				}
				catch (Exception)
				{
				}
				client = null;
			}
		}
		// Reached on every path that does not return early, including after a logged exception.
		atp = true;
		atq = true;
	}

	/// <summary>
	/// Leaves a folder that is already set untouched; otherwise builds
	/// bqa\&lt;system&gt;\&lt;kind&gt;, for example bqa + "\DAPHNE\SNAP". Because FileHelper.t
	/// takes the path by ref, kind is appended to whatever value it leaves.
	/// </summary>
	private static void EnsureMediaFolder(ref string folder, string system, string kind)
	{
		if (StringCompare.a(folder, "", false) != 0)
		{
			return;
		}
		folder = AppState.bqa + "\\" + system;
		if (!FileHelper.t(ref folder))
		{
			StringUtil.h(folder);
		}
		folder += "\\" + kind;
		if (!FileHelper.t(ref folder))
		{
			StringUtil.h(folder);
		}
	}

	/// <summary>
	/// Shows the MAME download message at most once per messageShown flag; the flag is set even
	/// when DrawMessage throws.
	/// </summary>
	private void ShowMameMessage(string label, ref bool messageShown)
	{
		if (messageShown)
		{
			return;
		}
		try
		{
			DrawMessage(Resources.AppSettings.v + " " + Resources.AppSettings.jb + " " + label + ".", false);
		}
		catch (Exception)
		{
		}
		messageShown = true;
	}

	/// <summary>
	/// Same once-only rule as ShowMameMessage, with the system name in the text and the label
	/// appended as given.
	/// </summary>
	private void ShowSystemMessage(string system, string label, ref bool messageShown)
	{
		if (messageShown)
		{
			return;
		}
		try
		{
			DrawMessage(Resources.AppSettings.v + " " + system + " " + label, false);
		}
		catch (Exception)
		{
		}
		messageShown = true;
	}

	/// <summary>
	/// Walks the game list from row 1 and stops at the first row with an empty e or at an exit
	/// flag, returning nothing to the caller. The whole kind is skipped when FileHelper.a for the
	/// folder is below minimumFreeSpace. A game is requested only when no ownExtensions file exists
	/// and no NOT FOUND marker exists; when result.b is false its clone in games[i].o is tried, and
	/// result.d and result.e form the queued "url|||path" entry.
	/// </summary>
	private void ScanMameMedia(DownloadClient client, GameList.GameEntry[] games, string title, string folder, int minimumFreeSpace, string kind, string label, string[] ownExtensions, string[] cloneExtensions, bool isIcon, ref bool messageShown, ref bool downloaded, ref bool iconsChanged)
	{
		Logger.cgr(title);
		if (FileHelper.a(folder) < minimumFreeSpace)
		{
			Logger.cgr("Not Enough Free Disk Space. Skipping");
			return;
		}
		for (int i = 1, last = StringUtil.bj(games); i <= last; i++)
		{
			if (AppState.ExitRequested || AppState.o || StringCompare.a(games[i].e, "", false) == 0)
			{
				break;
			}
			string name = games[i].d;
			bool present = false;
			foreach (string extension in ownExtensions)
			{
				if (es(folder + "\\" + name + extension))
				{
					present = true;
					break;
				}
			}
			if (present || et(folder + "\\NOT FOUND\\" + name + ".ntf"))
			{
				continue;
			}
			sk(1);
			ShowMameMessage(label, ref messageShown);
			DownloadClient.DownloadResult result = client.a(name, kind, "mame");
			if (result.b)
			{
				downloaded = true;
				QueueApiDownload(result.d + "|||" + folder + "\\" + name + "." + result.e);
				if (isIcon)
				{
					AppState.aw = true;
				}
			}
			else
			{
				string clone = games[i].o;
				// cloneMissing starts from the clone's marker and is cleared if et reports the
				// clone under any of cloneExtensions; only then is the clone queried.
				bool cloneMissing = !et(folder + "\\NOT FOUND\\" + clone + ".ntf");
				foreach (string extension in cloneExtensions)
				{
					cloneMissing &= !et(folder + "\\" + clone + extension);
				}
				if (cloneMissing)
				{
					result = client.a(clone, kind, "mame");
					if (result.b)
					{
						downloaded = true;
						QueueApiDownload(result.d + "|||" + folder + "\\" + clone + "." + result.e);
						if (isIcon)
						{
							iconsChanged = true;
						}
					}
					// A clone marker is written only for a non-empty clone name whose query left
					// both result.b and result.a false.
					if (StringCompare.a(clone, "", false) != 0 && !result.b && !result.a)
					{
						ez(folder + "\\NOT FOUND\\" + clone);
					}
				}
			}
			// result may hold the clone's answer at this point, so the game's own marker is
			// written only when the clone query also left result.b and result.a false.
			if (!result.b && !result.a)
			{
				ez(folder + "\\NOT FOUND\\" + name);
			}
		}
	}

	/// <summary>
	/// Scans one slot's name table for one kind and returns true only when an exit flag is seen,
	/// which tells cf to stop. Rows run from 1 to the first empty name, and a row is skipped when
	/// es finds either extension or et finds its NOT FOUND marker. The download is always named
	/// after column 0, even when the column 1 fallback query, using fallbackKind, produced the hit.
	/// </summary>
	private bool ScanEmulatorMedia(DownloadClient client, string[,] names, string folder, string extension, string altExtension, string kind, string fallbackKind, string system, bool useFallback, string label, bool sleepFirst, ref bool messageShown, ref bool downloaded)
	{
		for (int row = 1, last = StringUtil.bj(names); row <= last; row++)
		{
			if (StringCompare.a(names[row, 0], "", false) == 0)
			{
				break;
			}
			if (es(folder + "\\" + names[row, 0] + extension) || es(folder + "\\" + names[row, 0] + altExtension) || et(folder + "\\NOT FOUND\\" + names[row, 0] + ".ntf"))
			{
				continue;
			}
			// sleepFirst only moves sk(1) before or after the exit check; either way it runs once
			// per requested row.
			if (sleepFirst)
			{
				sk(1);
			}
			if (AppState.ExitRequested || AppState.o)
			{
				return true;
			}
			if (!sleepFirst)
			{
				sk(1);
			}
			ShowSystemMessage(system, label, ref messageShown);
			DownloadClient.DownloadResult result = client.a(names[row, 0] ?? "", kind, system);
			if (!result.b && useFallback)
			{
				result = client.a(names[row, 1] ?? "", fallbackKind, system);
			}
			if (result.b)
			{
				downloaded = true;
				QueueApiDownload(result.d + "|||" + folder + "\\" + names[row, 0] + "." + result.e);
			}
			else if (!result.a)
			{
				ez(folder + "\\NOT FOUND\\" + names[row, 0]);
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first catalog record whose name, passed through StringUtil.aj, matches "mame",
	/// or -1 when none does.
	/// </summary>
	private static int FindMameIndex(DownloadClient.GameRecord[] catalog)
	{
		for (int i = 0, last = StringUtil.bj(catalog); i <= last; i++)
		{
			if (StringCompare.a(StringUtil.aj(catalog[i].a), "mame", false) == 0)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Looks through the kinds listed in record.c, passing both sides through StringUtil.aj, so
	/// callers can spell the kind differently from the catalog.
	/// </summary>
	private static bool CatalogHasKind(DownloadClient.GameRecord record, string kind)
	{
		for (int k = 0, last = StringUtil.bj(record.c); k <= last; k++)
		{
			if (StringCompare.a(StringUtil.aj(record.c[k].a), StringUtil.aj(kind), false) == 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns value unchanged unless StringUtil.af finds "]" at a position above 0; otherwise
	/// keeps the part after it.
	/// </summary>
	private static string AfterTag(string value)
	{
		if (StringUtil.af(value, "]") > 0)
		{
			value = StringUtil.ay(StringUtil.ao(value, StringUtil.af(value, "]") + 1));
		}
		return value;
	}

	private static string TrimTag(string value)
	{
		return AfterTag(StringUtil.ay(value));
	}

	/// <summary>
	/// Keeps the text after the first space only when StringUtil.af places that space after
	/// position 1.
	/// </summary>
	private static string AfterFirstWord(string value)
	{
		if (StringUtil.af(value, " ") > 1)
		{
			value = StringUtil.ay(StringUtil.ao(value, StringUtil.af(value, " ") + 1));
		}
		return value;
	}

	/// <summary>
	/// The order sets the match priority in both Find helpers: cz first, then aj and ai, then each
	/// of those two with its first word dropped.
	/// </summary>
	private static string[] NameCandidates(EmulatorConfig.EmulatorInfo emulator)
	{
		string systemName = TrimTag(emulator.aj);
		string emulatorName = TrimTag(emulator.ai);
		return new[] { TrimTag(emulator.cz), systemName, emulatorName, AfterFirstWord(systemName), AfterFirstWord(emulatorName) };
	}

	/// <summary>
	/// CatalogKey and SystemKey differ only in that SystemKey also passes "_" through
	/// StringUtil.ar; both feed the looser matching stages.
	/// </summary>
	private static string CatalogKey(string value)
	{
		return StringUtil.aj(StringUtil.ar(StringUtil.ar(value, "-", ""), " ", ""));
	}

	private static string SystemKey(string value)
	{
		return StringUtil.aj(StringUtil.ar(StringUtil.ar(StringUtil.ar(value, " ", ""), "-", ""), "_", ""));
	}

	/// <summary>
	/// Tries each name candidate in order against every catalog name. If none matches and ai is
	/// longer than 6 by StringUtil.ai, it looks for a catalog key containing ai's key. Last, for
	/// names mentioning mame, it takes a catalog record whose key is "mame", and it returns -1 if
	/// all stages fail.
	/// </summary>
	private static int FindCatalogIndex(DownloadClient.GameRecord[] catalog, EmulatorConfig.EmulatorInfo emulator)
	{
		int last = StringUtil.bj(catalog);
		foreach (string candidate in NameCandidates(emulator))
		{
			for (int k = 0; k <= last; k++)
			{
				if (StringCompare.a(StringUtil.aj(catalog[k].a), StringUtil.aj(candidate), false) == 0)
				{
					return k;
				}
			}
		}
		string name = StringUtil.ay(emulator.ai);
		if (StringUtil.ai(name) > 6)
		{
			string wanted = CatalogKey(AfterTag(name));
			for (int k = 0; k <= last; k++)
			{
				if (StringUtil.af(CatalogKey(StringUtil.aj(catalog[k].a)), wanted) > 0)
				{
					return k;
				}
			}
		}
		name = StringUtil.ay(emulator.ai);
		if (StringUtil.af(StringUtil.aj(name), "mame") > 0)
		{
			for (int k = 0; k <= last; k++)
			{
				if (StringCompare.a(CatalogKey(StringUtil.aj(catalog[k].a)), "mame", false) == 0)
				{
					return k;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Four stages, each over all candidates before the next starts: plain matching, matching
	/// SystemKey forms, containment either way between SystemKey forms, and a mame stage when
	/// StringUtil.af places "mame" in ai above position 1. Returns -1 when no stage finds a system.
	/// </summary>
	private static int FindSystemIndex(string[] systems, EmulatorConfig.EmulatorInfo emulator)
	{
		int last = StringUtil.bj(systems);
		string[] candidates = NameCandidates(emulator);
		foreach (string candidate in candidates)
		{
			for (int k = 0; k <= last; k++)
			{
				if (StringCompare.a(StringUtil.aj(systems[k]), StringUtil.aj(candidate), false) == 0)
				{
					return k;
				}
			}
		}
		foreach (string candidate in candidates)
		{
			string key = SystemKey(candidate);
			for (int k = 0; k <= last; k++)
			{
				if (StringCompare.a(SystemKey(systems[k]), key, false) == 0)
				{
					return k;
				}
			}
		}
		foreach (string candidate in candidates)
		{
			string key = SystemKey(candidate);
			for (int k = 0; k <= last; k++)
			{
				string other = SystemKey(systems[k]);
				if (StringUtil.af(StringUtil.aj(other), key) > 0 || StringUtil.af(StringUtil.aj(key), StringUtil.aj(other)) > 0)
				{
					return k;
				}
			}
		}
		string name = StringUtil.ay(emulator.ai);
		if (StringUtil.af(StringUtil.aj(name), "mame") > 1)
		{
			for (int k = 0; k <= last; k++)
			{
				string other = SystemKey(systems[k]);
				if (StringUtil.af(StringUtil.aj(other), "mame") > 0 || StringUtil.af(StringUtil.aj("mame"), StringUtil.aj(other)) > 0)
				{
					return k;
				}
			}
		}
		return -1;
	}
}
