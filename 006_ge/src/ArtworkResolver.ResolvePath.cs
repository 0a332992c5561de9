/*
 * Picks the one media file to show for a list entry. It walks a long, ordered chain of candidate
 * paths and returns the first hit, or an empty string. ResolvePath reads shared state from
 * AppState2, MediaPaths, GameList and Launcher to decide which chain applies. It then probes
 * folders and name variants in fixed orders of videos, models and still images, and many branches
 * break out as soon as one matches. Unless ignoreState is set, it seeds its flags from MediaPaths
 * and AppState2 before the search and writes the path and media-type flags back there afterwards,
 * so callers get the result both as the return value and through those globals. A second lookup
 * pass can run once with the entry's name fields rewritten, and a background thread may be started
 * to fetch a remote file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;

internal sealed partial class ArtworkResolver
{
	/// <summary>
	/// Returns the chosen path, the system fallback path, or "" when an exception reaches the outer
	/// catch. Of the ref parameters only isFilePreview is ever written; it is set true when the
	/// entry's own file is chosen as a playing preview. useEntryPath, imagesOnly, suppressPreview
	/// and suppressThumbnail are only read. mode selects many branches on its own, separately from
	/// AppState2.sx. Fields d, r and p of entry can be rewritten during the search when names are
	/// normalised or retried.
	/// </summary>
	public static string ResolvePath(GameList.GameEntry entry, ref bool useEntryPath, ref bool imagesOnly, ref bool suppressPreview, ref bool suppressThumbnail, ref bool isFilePreview, bool forcePng, bool ignoreState, int mode, bool useTitle, bool useWheel, bool useMarquee, bool allowThumbnails, bool useCustomArt, bool noModels, bool useIndex, int index, bool skipSnaps)
	{
		// fallbackPath and fallbackIsVideo come from the selected system's ay and az fields in the
		// emulator category switch. They are applied at the end only when the search leaves path
		// empty. The custom-art branches clear fallbackPath, so a custom folder is not overridden
		// by the system default.
		string fallbackPath = "";
		bool fallbackIsVideo = false;
		// retried lets the name-rewrite retry at the bottom of the outer loop fire only once, so
		// at most two lookup passes run per call.
		bool retried = false;
		bool isAnimated = false;
		bool isVideo = false;
		bool isModel = false;
		bool isTransparent = false;
		// isSnapVideo marks a path found in a snap-video folder. It also keeps the MediaPaths.bx
		// video search from running, and it is stored in MediaPaths.bhx at the end.
		bool isSnapVideo = false;
		// mediaFolder stays null when no lookup pass runs (the sx 670 remote branch, or sx 25, 132
		// or 601). It is written to MediaPaths.bl at the end unless the result was cleared, so
		// that global can receive null.
		string mediaFolder = null;
		try
		{
			// The video, animation and model extensions are held in variables so the block below
			// can redirect every such probe at once; gifExt and apngExt are never redirected.
			string mp4Ext = ".mp4";
			string mkvExt = ".mkv";
			string aviExt = ".avi";
			string mpgExt = ".mpg";
			string mpegExt = ".mpeg";
			string gifExt = ".gif";
			string mngExt = ".mng";
			string modelExt = ".x";
			string apngExt = ".apng";
			bool canPlay = true;
			bool canAnimate = true;
			// With useWheel or forcePng, every video, mng and model extension becomes ".png", and
			// canPlay and canAnimate turn false. A probe such as am(art + mp4Ext) then tests
			// art.png. Every later isVideo = canPlay and isAnimated = canAnimate assignment writes
			// false, although seeded flags can still carry over.
			if (useWheel | forcePng)
			{
				mkvExt = ".png";
				mp4Ext = ".png";
				aviExt = ".png";
				mpegExt = ".png";
				mpgExt = ".png";
				mngExt = ".png";
				modelExt = ".png";
				forcePng = true;
				canPlay = false;
				canAnimate = false;
			}
			string path = "";
			string imageFolder = "";
			string videoFolder = "";
			string snapFolder = "";
			// systemIndex picks the Launcher.Games entry whose folders and fields are used. It
			// starts at Launcher.Height, is replaced by index when useIndex is set, and later
			// branches may move it to entry.u.
			int systemIndex = Launcher.Height;
			if (useIndex)
			{
				systemIndex = index;
			}
			bool runLookup;
			// When sx is 670 and af returns 1 for "http" in the q field of row
			// GameList.i[AppState2.ok], no local lookup runs. If FileCache.cgj accepts that row's
			// l, path is built from entry.l with ar. Otherwise a download thread is started and
			// path stays empty.
			if (AppState2.sx == 670 && StringHelper.af(GameList.i[AppState2.ok].q, "http") == 1)
			{
				runLookup = false;
				try
				{
					if (FileCache.cgj(GameList.i[AppState2.ok].l))
					{
						path = StringHelper.ar(entry.l, "\\", FileCache.bqd);
					}
					else if (WorkerThread == null)
					{
						// A download thread is launched only while WorkerThread is null, and this
						// method never sets it back to null. The lambda reads AppState2.ok and the
						// GameList row when the thread runs, not when it is created, so a change
						// to ok in between changes which row is fetched.
						WorkerThread = new Thread(() => DownloadFileWithFallback(GameList.i[AppState2.ok].q, StringHelper.ar(GameList.i[AppState2.ok].l, "\\", FileCache.bqd), AppState2.ok));
						WorkerThread.Start();
						// Thread.Sleep(3) pauses this caller for 3 ms after starting the thread;
						// nothing here waits for the download itself to finish.
						Thread.Sleep(3);
					}
				}
				catch (Exception)
				{
					// If the FileCache.cgj check or the path build throws, the same download
					// thread is started, again only when WorkerThread is null.
					if (WorkerThread == null)
					{
						WorkerThread = new Thread(() => DownloadFileWithFallback(GameList.i[AppState2.ok].q, StringHelper.ar(GameList.i[AppState2.ok].l, "\\", FileCache.bqd), AppState2.ok));
						WorkerThread.Start();
						Thread.Sleep(3);
					}
				}
			}
			else
			{
				// forcePng set here comes after the extension redirection, so mp4Ext and the
				// others keep their video extensions and canPlay stays true. Only probes that test
				// forcePng themselves skip video files; unguarded ones, such as the mpg and mpeg
				// probes in the logo chains, can still pick one.
				if (MediaHelper.h())
				{
					forcePng = true;
				}
				// For sx 25, 132 and 601 the lookup is skipped, so path stays "" unless the retry
				// below turns the lookup back on.
				runLookup = AppState2.sx != 25 && AppState2.sx != 132 && AppState2.sx != 601;
				if (runLookup)
				{
					mediaFolder = "";
				}
			}
			// clearResult forces an empty result. It ends the outer loop and blanks path after it,
			// and it stops MediaPaths.bl from being updated, though the other flags are still
			// written.
			bool clearResult = false;
			// The loop body normally runs once. It repeats only when the retry block sets restart,
			// and retried caps that at one repeat.
			while (true)
			{
				if (runLookup)
				{
					// reachedEnd becomes true only when the search body runs to its last statement
					// or throws. Any break out of the do block leaves it false, which keeps the
					// stream-URL fallback below from applying after a branch broke out.
					bool reachedEnd = false;
					try
					{
						// The do { } while (false) serves as a breakable block. Each break not
						// inside a switch or the inner logo loop jumps past reachedEnd = true to
						// the code after the block.
						do
						{
							// Unless ignoreState is set, path, mediaFolder and the isAnimated,
							// isVideo and isModel flags start from the last stored result. Most
							// branches assign flags only when they pick a file, and some break
							// without assigning path, so a stored path or video flag can carry
							// into this result. With ignoreState everything starts empty or false.
							if (!ignoreState)
							{
								isAnimated = AppState2.ke;
								isVideo = MediaPaths.bk;
								isModel = MediaPaths.bp;
								path = MediaPaths.ch;
								mediaFolder = MediaPaths.bl;
							}
							// useMainEntry is raised when TextCompare.a reports 0 for one of the
							// listed marker combinations of entry.t, d, p and e against the
							// ce.ConfigKeys values ("gamebaseextra", "||Rate||", "CP",
							// "Commands"/"Manual"/"GAMEMANUAL", "MUSIC"/"TVAD", "HI", "Fav",
							// "Other"). The art is then looked up for GameList.i[1] instead of
							// this row.
							bool useMainEntry = false;
							if (TextCompare.a(entry.t, "gamebaseextra", false) == 0)
							{
								useMainEntry = true;
							}
							if (TextCompare.a(entry.t, "||Rate||", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.f, false) == 0)
							{
								useMainEntry = true;
							}
							if (TextCompare.a(entry.d, "CP", false) == 0 && TextCompare.a(entry.p, "CP", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.il, false) == 0)
							{
								useMainEntry = true;
							}
							if (TextCompare.a(entry.p, "Commands", false) == 0 || TextCompare.a(entry.p, "Manual", false) == 0 || TextCompare.a(entry.t, "GAMEMANUAL", false) == 0)
							{
								if (TextCompare.a(entry.e, ce.ConfigKeys.cm, false) == 0 || TextCompare.a(entry.e, ce.ConfigKeys.cn, false) == 0)
								{
									useMainEntry = true;
								}
							}
							if (TextCompare.a(entry.e, ce.ConfigKeys.jj, false) == 0 || TextCompare.a(entry.e, ce.ConfigKeys.jk, false) == 0)
							{
								if (TextCompare.a(entry.t, "MUSIC", false) == 0 || TextCompare.a(entry.t, "TVAD", false) == 0)
								{
									useMainEntry = true;
								}
							}
							if (TextCompare.a(entry.d, "HI", false) == 0 && TextCompare.a(entry.p, "HI", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.he, false) == 0)
							{
								useMainEntry = true;
							}
							if (TextCompare.a(entry.d, "Fav", false) == 0 && TextCompare.a(entry.p, "Fav", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.hq, false) == 0)
							{
								useMainEntry = true;
							}
							if (TextCompare.a(entry.d, "Fav", false) == 0 && TextCompare.a(entry.p, "Fav", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.hr, false) == 0)
							{
								useMainEntry = true;
							}
							if (TextCompare.a(entry.d, "Other", false) == 0 && TextCompare.a(entry.p, "Other", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.ch, false) == 0)
							{
								useMainEntry = true;
							}
							// Rows whose d carries a ||text|| or ---text--- marker, as tested
							// through aj, af and TextCompare.a, are sorted by AppState2.sx. For sx
							// 12, 29, 229 and 4000-4002 nothing changes. The second case list and
							// sx 3200-3500 end the lookup with the seeded path. Every other sx
							// switches to GameList.i[1] except in one specific combination.
							if (StringHelper.af(StringHelper.aj(entry.d), "||text||") > 0 || TextCompare.a(StringHelper.aj(entry.d), "---text---", false) == 0)
							{
								bool stop = false;
								switch (AppState2.sx)
								{
								case 12:
								case 29:
								case 229:
								case 4000:
								case 4001:
								case 4002:
									break;
								case 8:
								case 10:
								case 20:
								case 81:
								case 82:
								case 83:
								case 84:
								case 85:
								case 110:
								case 112:
								case 220:
								case 222:
								case 224:
								case 226:
								case 228:
								case 300:
								case 304:
								case 2220:
								case 2222:
								case 2224:
								case 2226:
								case 2228:
									stop = true;
									break;
								default:
									if (AppState2.sx < 3200 || AppState2.sx > 3500)
									{
										// The exception needs all of: a non-empty entry.r, entry.w
										// of 90002, a non-empty entry.e that TextCompare.a matches
										// to GameList.i[1].e, AppState2.ok of 1,
										// Launcher.Games[systemIndex].p set, and sx 1001, 1003 or
										// 1004. The & operators evaluate every term even after one
										// is false.
										if (!(TextCompare.a(entry.r, "", false) != 0 & entry.w == 90002 & TextCompare.a(entry.e, "", false) != 0 & TextCompare.a(entry.e, GameList.i[1].e, false) == 0 & AppState2.ok == 1 & Launcher.Games[systemIndex].p & (AppState2.sx == 1001 || AppState2.sx == 1003 || AppState2.sx == 1004)))
										{
											useMainEntry = true;
										}
									}
									else
									{
										stop = true;
									}
									break;
								}
								// This break leaves the do block, not just the switch, so text
								// rows in those sx states return the seeded path untouched.
								if (stop)
								{
									break;
								}
							}
							if (useMainEntry)
							{
								// original keeps the row as passed in. The text-marker tests below
								// must look at the caller's row, while the other tests are re-run
								// on GameList.i[1].
								GameList.GameEntry original = entry;
								entry = GameList.i[1];
								// useMainEntry is recomputed from scratch for the replacement row.
								// It then decides whether the system index moves or the lookup
								// ends.
								useMainEntry = false;
								if (TextCompare.a(entry.d, "CP", false) == 0 && TextCompare.a(entry.p, "CP", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.il, false) == 0)
								{
									useMainEntry = true;
								}
								if (TextCompare.a(entry.p, "Commands", false) == 0 || TextCompare.a(entry.p, "Manual", false) == 0 || TextCompare.a(entry.t, "GAMEMANUAL", false) == 0)
								{
									if (TextCompare.a(entry.e, ce.ConfigKeys.cm, false) == 0 || TextCompare.a(entry.e, ce.ConfigKeys.cn, false) == 0)
									{
										useMainEntry = true;
									}
								}
								if (TextCompare.a(entry.e, ce.ConfigKeys.jj, false) == 0 || TextCompare.a(entry.e, ce.ConfigKeys.jk, false) == 0)
								{
									if (TextCompare.a(entry.t, "MUSIC", false) == 0 || TextCompare.a(entry.t, "TVAD", false) == 0)
									{
										useMainEntry = true;
									}
								}
								if (TextCompare.a(entry.d, "HI", false) == 0 && TextCompare.a(entry.p, "HI", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.he, false) == 0)
								{
									useMainEntry = true;
								}
								if (TextCompare.a(entry.d, "Fav", false) == 0 && TextCompare.a(entry.p, "Fav", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.hq, false) == 0)
								{
									useMainEntry = true;
								}
								if (TextCompare.a(entry.d, "Fav", false) == 0 && TextCompare.a(entry.p, "Fav", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.hr, false) == 0)
								{
									useMainEntry = true;
								}
								if (TextCompare.a(entry.d, "Other", false) == 0 && TextCompare.a(entry.p, "Other", false) == 0 && TextCompare.a(entry.e, ce.ConfigKeys.ch, false) == 0)
								{
									useMainEntry = true;
								}
								// This test checks for "||text|" rather than "||text||". Because &
								// binds tighter than ||, sx 1001, 1003 or 1004 is required only
								// for the ---TEXT--- form.
								if (StringHelper.af(StringHelper.aj(original.d), "||text|") > 0 || TextCompare.a(original.d, "---TEXT---", false) == 0 & (AppState2.sx == 1001 || AppState2.sx == 1003 || AppState2.sx == 1004))
								{
									useMainEntry = true;
								}
								// For the replacement row, the listed sx values and sx 3200-3500
								// leave useMainEntry as it is, while every other sx raises it.
								if (StringHelper.af(StringHelper.aj(entry.d), "||text|") > 0 || TextCompare.a(entry.d, "---TEXT---", false) == 0)
								{
									switch (AppState2.sx)
									{
									case 8:
									case 10:
									case 11:
									case 12:
									case 20:
									case 81:
									case 82:
									case 83:
									case 84:
									case 85:
									case 110:
									case 112:
									case 220:
									case 222:
									case 224:
									case 226:
									case 228:
									case 229:
									case 300:
									case 304:
									case 2220:
									case 2222:
									case 2224:
									case 2226:
									case 2228:
										break;
									default:
										if (AppState2.sx < 3200 || AppState2.sx > 3500)
										{
											useMainEntry = true;
										}
										break;
									}
								}
								// In the 1001/1003/1004 states the replacement row selects the
								// system through its u field, and the search continues for
								// GameList.i[1].
								if (useMainEntry & (AppState2.sx == 1001 || AppState2.sx == 1003 || AppState2.sx == 1004))
								{
									systemIndex = entry.u;
								}
								else if (useMainEntry & !useCustomArt & (StringHelper.af(StringHelper.aj(original.d), "||text|") <= 0 && !(TextCompare.a(original.d, "---TEXT---", false) == 0 & (AppState2.sx == 1001 || AppState2.sx == 1003 || AppState2.sx == 1004))))
								{
									break;
								}
							}
							// mediaFolder records entry.l here, after any swap, so the stored
							// MediaPaths.bl follows the row actually searched.
							mediaFolder = entry.l;
							// Addin rows use entry.d itself when ai reports more than 4 for it and
							// am accepts it; the extension test then only decides isVideo.
							// Otherwise control falls through to the sx checks below, not to the
							// mode 4000 branch.
							if (TextCompare.a(entry.p, "-|-Addin-|-", false) == 0)
							{
								if (StringHelper.ai(entry.d) > 4 && am(entry.d))
								{
									path = entry.d;
									string extension = StringHelper.ar(StringHelper.aj(Path.GetExtension(path)), ".", "");
									if (TextCompare.a(extension, "avi", false) == 0 || TextCompare.a(extension, "mp4", false) == 0 || TextCompare.a(extension, "mpg", false) == 0 || TextCompare.a(extension, "mpeg", false) == 0)
									{
										isVideo = canPlay;
									}
									break;
								}
							}
							else if (mode == 4000 | mode == 4001 | mode == 4002)
							{
								if (StringHelper.ai(entry.r) > 4)
								{
									// An r for which af returns 1 for "http" maps to a file under
									// MEDIA\ADDINCACHE\PREVIEWLOGOS named by
									// ReplaceUnsafeChars(entry.r, ""). The extension is mp4Ext
									// when entry.u is 1 and ".png" otherwise, and entry.u of 1
									// also marks the file as video.
									if (StringHelper.af(StringHelper.aj(entry.r), "http") == 1)
									{
										path = AppState2.bpv + "\\MEDIA\\ADDINCACHE\\PREVIEWLOGOS\\" + ReplaceUnsafeChars(entry.r, "");
										if (entry.u == 1)
										{
											path += mp4Ext;
										}
										else
										{
											path += ".png";
										}
									}
									else
									{
										path = entry.r;
									}
									if (entry.u == 1)
									{
										isVideo = canPlay;
									}
								}
								else
								{
									path = "";
								}
								// A non-empty r for which af finds neither "/" nor FileCache.bqd
								// is treated as a logo name instead, and the earlier result is
								// discarded. The theme LOGOS folder and then the default theme
								// LOGOS folder are probed, each with no extension first, then mp4,
								// avi, mpg, mpeg, gif, apng and png.
								if (TextCompare.a(entry.r, "", false) != 0 && StringHelper.af(entry.r, "/") <= 0 & StringHelper.af(entry.r, FileCache.bqd) <= 0)
								{
									path = "";
									isVideo = false;
									string themeLogo = AppState2.bpv + FolderNames.c + "LOGOS\\" + entry.r;
									string defaultLogo = AppState2.bpv + "\\THEMES\\Default - Default\\LOGOS\\" + entry.r;
									if (am(themeLogo))
									{
										path = themeLogo;
									}
									else if (am(themeLogo + mp4Ext) && !forcePng)
									{
										path = themeLogo + mp4Ext;
									}
									else if (am(themeLogo + aviExt) && !forcePng)
									{
										path = themeLogo + aviExt;
									}
									else if (am(themeLogo + mpgExt))
									{
										path = themeLogo + mpgExt;
									}
									else if (am(themeLogo + mpegExt))
									{
										path = themeLogo + mpegExt;
									}
									else if (am(themeLogo + gifExt))
									{
										path = themeLogo + gifExt;
									}
									else if (am(themeLogo + apngExt))
									{
										path = themeLogo + apngExt;
									}
									else if (am(themeLogo + ".png"))
									{
										path = themeLogo + ".png";
									}
									else if (am(defaultLogo))
									{
										path = defaultLogo;
									}
									else if (am(defaultLogo + mp4Ext) && !forcePng)
									{
										path = defaultLogo + mp4Ext;
									}
									else if (am(defaultLogo + aviExt) && !forcePng)
									{
										path = defaultLogo + aviExt;
									}
									else if (am(defaultLogo + mpgExt))
									{
										path = defaultLogo + mpgExt;
									}
									else if (am(defaultLogo + mpegExt))
									{
										path = defaultLogo + mpegExt;
									}
									else if (am(defaultLogo + gifExt))
									{
										path = defaultLogo + gifExt;
									}
									else if (am(defaultLogo + apngExt))
									{
										path = defaultLogo + apngExt;
									}
									else if (am(defaultLogo + ".png"))
									{
										path = defaultLogo + ".png";
									}
									// isVideo follows IsVideoFile on whatever was found, so a logo
									// name that already carries a video extension counts as video.
									if (TextCompare.a(path, "", false) != 0 && IsVideoFile(path))
									{
										isVideo = canPlay;
									}
								}
								break;
							}
							// sx 29 uses a rate logo: apng, then png in the theme LOGOS folder,
							// then the default theme's apng. The final default png is assigned
							// without any am check.
							if (AppState2.sx == 29)
							{
								if (am(AppState2.bpv + FolderNames.c + "LOGOS\\rate.apng"))
								{
									path = AppState2.bpv + FolderNames.c + "LOGOS\\rate.apng";
								}
								else if (am(AppState2.bpv + FolderNames.c + "LOGOS\\rate.png"))
								{
									path = AppState2.bpv + FolderNames.c + "LOGOS\\rate.png";
								}
								else if (am(AppState2.bpv + "\\THEMES\\Default - Default\\MEDIA\\LOGOS\\rate.apng"))
								{
									path = AppState2.bpv + "\\THEMES\\Default - Default\\MEDIA\\LOGOS\\rate.apng";
								}
								else
								{
									path = AppState2.bpv + "\\THEMES\\Default - Default\\MEDIA\\LOGOS\\rate.png";
								}
								break;
							}
							// sx 229 probes the system logo named by
							// Launcher.Games[systemIndex].an. When an is empty nothing is probed,
							// and the break returns the seeded path.
							if (AppState2.sx == 229)
							{
								string systemLogo = AppState2.bpv + FolderNames.c + "LOGOS\\" + Launcher.Games[systemIndex].an;
								if (TextCompare.a(Launcher.Games[systemIndex].an, "", false) != 0)
								{
									// The order here differs from the other chains: avi before
									// mp4, then mng (flagged video and animated), jpg, gif, apng
									// and png.
									if (am(systemLogo + aviExt) && !forcePng)
									{
										path = systemLogo + aviExt;
										isVideo = canPlay;
									}
									else if (am(systemLogo + mp4Ext) && !forcePng)
									{
										path = systemLogo + mp4Ext;
										isVideo = canPlay;
									}
									else if (am(systemLogo + mngExt))
									{
										path = systemLogo + mngExt;
										isVideo = canPlay;
										isAnimated = canAnimate;
									}
									else if (am(systemLogo + ".jpg"))
									{
										path = systemLogo + ".jpg";
									}
									else if (am(systemLogo + gifExt))
									{
										path = systemLogo + gifExt;
									}
									else if (am(systemLogo + apngExt))
									{
										path = systemLogo + apngExt;
									}
									else if (am(systemLogo + ".png"))
									{
										path = systemLogo + ".png";
									}
								}
								break;
							}
							// sx 1, 3 and 5 search MediaPaths.cw by the entry's e name and never
							// reach the general search. A miss here leads to the check below that
							// sets clearResult.
							if (AppState2.sx == 1 || AppState2.sx == 3 || AppState2.sx == 5)
							{
								// This search requires a non-empty entry.e, an entry.u of 0 and a
								// non-empty MediaPaths.cw.
								if (TextCompare.a(entry.e, "", false) != 0 && entry.u == 0 && TextCompare.a(MediaPaths.cw, "", false) != 0)
								{
									bool found = false;
									// attempt starts at 0 when af(entry.e, "/") is above 0. The
									// full name is then tried first, and the first element av
									// returns for "/" is tried second. Otherwise only attempt 1
									// runs. The loop stops at the first attempt that finds a file.
									for (int attempt = StringHelper.af(entry.e, "/") > 0 ? 0 : 1; attempt < 2 && !found; attempt++)
									{
										string name = attempt == 0 ? StringHelper.ay(RemoveUnsafeChars(StringHelper.ay(entry.e))) : StringHelper.ay(RemoveUnsafeChars(StringHelper.ay(StringHelper.av(entry.e, "/")[0])));
										string art = MediaPaths.cw + "\\" + name;
										// found is assumed true and reset only by the final else,
										// so any matched candidate ends the attempts.
										found = true;
										// For each name the order is: model file, model in a
										// same-named subfolder, apng, png, jpg, _TRANS avi, _TRANS
										// mng, avi, mpg, mpeg, mp4, mng. Models need both
										// !forcePng and !noModels.
										if (!forcePng && !noModels && am(art + modelExt))
										{
											path = art + modelExt;
											isModel = true;
										}
										else if (!forcePng && !noModels && am(art + "\\" + name + modelExt))
										{
											path = art + "\\" + name + modelExt;
											isModel = true;
										}
										else if (am(art + apngExt))
										{
											path = art + apngExt;
										}
										else if (am(art + ".png"))
										{
											path = art + ".png";
										}
										else if (am(art + ".jpg"))
										{
											path = art + ".jpg";
										}
										else if (am(art + "_TRANS" + aviExt) && !forcePng)
										{
											path = art + "_TRANS" + aviExt;
											isVideo = canPlay;
											isTransparent = true;
										}
										else if (am(art + "_TRANS" + mngExt) && !forcePng)
										{
											path = art + "_TRANS" + mngExt;
											// With ignoreState set, the mng path is still returned
											// but none of its flags are set.
											if (!ignoreState)
											{
												isVideo = canPlay;
												isAnimated = canAnimate;
												isTransparent = true;
											}
										}
										else if (am(art + aviExt) && !forcePng)
										{
											path = art + aviExt;
											isVideo = canPlay;
										}
										else if (am(art + mpgExt) && !forcePng)
										{
											path = art + mpgExt;
											isVideo = canPlay;
										}
										else if (am(art + mpegExt) && !forcePng)
										{
											path = art + mpegExt;
											isVideo = canPlay;
										}
										else if (am(art + mp4Ext) && !forcePng)
										{
											path = art + mp4Ext;
											isVideo = canPlay;
										}
										else if (am(art + mngExt) && !forcePng)
										{
											path = art + mngExt;
											if (!ignoreState)
											{
												isVideo = canPlay;
												isAnimated = canAnimate;
											}
										}
										else
										{
											found = false;
										}
									}
									if (found)
									{
										break;
									}
								}
							}
							// For an entry whose s is "90349" and whose p gives af above 0 for
							// "||||=", an empty path becomes the fixed marker C:\DATABASESNAP and
							// the lookup ends. Path is usually still the seeded value here.
							if (TextCompare.a(path, "", false) == 0 & TextCompare.a(entry.s, "90349", false) == 0 & StringHelper.af(entry.p, "||||=") > 0)
							{
								path = "C:\\DATABASESNAP";
								break;
							}
							// Any sx 1, 3 or 5 row that gets this far found nothing above, so its
							// result is cleared.
							if (AppState2.sx == 1 || AppState2.sx == 3 || AppState2.sx == 5)
							{
								clearResult = true;
								break;
							}
							bool systemArtMissing = false;
							// byPlatform (sx 130, 131, 133, 134) names the file after entry.p,
							// while the other listed sx values use entry.e. Both need a non-empty
							// entry.e and a non-empty di folder on the selected system.
							bool byPlatform = AppState2.sx == 130 || AppState2.sx == 131 || AppState2.sx == 133 || AppState2.sx == 134;
							if ((byPlatform || AppState2.sx == 2221 || AppState2.sx == 2223 || AppState2.sx == 2225 || AppState2.sx == 221 || AppState2.sx == 223 || AppState2.sx == 227 || AppState2.sx == 2227 || AppState2.sx == 225) && TextCompare.a(entry.e, "", false) != 0 && TextCompare.a(Launcher.Games[systemIndex].di, "", false) != 0)
							{
								string name = StringHelper.ay(RemoveUnsafeChars(StringHelper.ay(byPlatform ? entry.p : entry.e)));
								string art = Launcher.Games[systemIndex].di + "\\" + name;
								// The order is model, nested model, mp4, apng, png, jpg, _TRANS
								// avi, _TRANS mng, avi, mpg, mpeg, mng. Unlike the sx 1/3/5 chain,
								// mp4 is tried before the still images.
								if (!forcePng && !noModels && am(art + modelExt))
								{
									path = art + modelExt;
									isModel = true;
								}
								else if (!forcePng && !noModels && am(art + "\\" + name + modelExt))
								{
									path = art + "\\" + name + modelExt;
									isModel = true;
								}
								else if (am(art + mp4Ext) && !forcePng)
								{
									path = art + mp4Ext;
									isVideo = canPlay;
								}
								else if (am(art + apngExt))
								{
									path = art + apngExt;
								}
								else if (am(art + ".png"))
								{
									path = art + ".png";
								}
								else if (am(art + ".jpg"))
								{
									path = art + ".jpg";
								}
								else if (am(art + "_TRANS" + aviExt) && !forcePng)
								{
									path = art + "_TRANS" + aviExt;
									isVideo = canPlay;
									isTransparent = true;
								}
								else if (am(art + "_TRANS" + mngExt) && !forcePng)
								{
									path = art + "_TRANS" + mngExt;
									if (!ignoreState)
									{
										isVideo = canPlay;
										isAnimated = canAnimate;
										isTransparent = true;
									}
								}
								else if (am(art + aviExt) && !forcePng)
								{
									path = art + aviExt;
									isVideo = canPlay;
								}
								else if (am(art + mpgExt) && !forcePng)
								{
									path = art + mpgExt;
									isVideo = canPlay;
								}
								else if (am(art + mpegExt) && !forcePng)
								{
									path = art + mpegExt;
									isVideo = canPlay;
								}
								else if (am(art + mngExt) && !forcePng)
								{
									path = art + mngExt;
									if (!ignoreState)
									{
										isVideo = canPlay;
										isAnimated = canAnimate;
									}
								}
								else
								{
									systemArtMissing = true;
								}
								// systemArtMissing is raised only when this folder search ran and
								// found nothing; a hit breaks out at once.
								if (!systemArtMissing)
								{
									break;
								}
							}
							// The two "90348" checks differ. The first applies whenever the
							// system-folder search did not report a miss, whatever path holds. The
							// second applies only to an empty path.
							if (!systemArtMissing && TextCompare.a(entry.s, "90348", false) == 0 & StringHelper.af(entry.p, "||||=") > 0)
							{
								path = "C:\\DATABASESNAP";
								break;
							}
							if (TextCompare.a(entry.s, "90348", false) == 0 & StringHelper.af(entry.p, "||||=") > 0 & TextCompare.a(path, "", false) == 0)
							{
								path = "C:\\DATABASESNAP";
								break;
							}
							// Modes 570, 571, 572 and 576, with af reporting ".jpg" above 1 in
							// entry.s, download an image named from entry.s into the MEDIA
							// subfolder shown.
							if ((mode == 570 || mode == 571 || mode == 572 || mode == 576) & StringHelper.af(entry.s, ".jpg") > 1)
							{
								path = AppState2.bpv + "\\MEDIA\\NETFLIX\\" + StringHelper.ar(entry.s, "/", "-");
								WebClient webClient = new WebClient();
								// A file that am already accepts is reused without downloading.
								// After a download, building a Bitmap and passing it through
								// ImageTools.a must succeed, or path is emptied; a failed download
								// empties it too.
								if (!am(path))
								{
									try
									{
										webClient.DownloadFile("http://cdn-0.nflximg.com/images/" + entry.s, path);
										try
										{
											Bitmap bitmap = new Bitmap(path);
											ImageTools.a(ref bitmap);
										}
										catch (Exception)
										{
											path = "";
										}
									}
									catch (Exception)
									{
										path = "";
									}
								}
								// The WebClient is disposed after either outcome, because both
								// inner failures are caught. AppState2.ad and dl are then reset
								// either way. An empty path falls through to the later checks
								// instead of ending the lookup.
								webClient.Dispose();
								AppState2.ad = "";
								AppState2.dl = "";
								if (TextCompare.a(path, "", false) != 0)
								{
									break;
								}
							}
							// For rows where aj(entry.d) is "||catlist||" and p is non-empty, a
							// logo named after entry.p is looked for in the theme LOGOS folder,
							// then the default theme's. Each folder is tried in the order _TRANS
							// avi, _TRANS mng, avi, mpg, mpeg, mng, models, gif, apng, png, jpg.
							// The lookup ends here even when nothing matched.
							if (TextCompare.a(StringHelper.aj(entry.d), "||catlist||", false) == 0 && TextCompare.a(entry.p, "", false) != 0)
							{
								string themeLogo = AppState2.bpv + FolderNames.c + "LOGOS\\" + entry.p;
								string defaultLogo = AppState2.bpv + "\\themes\\Default - Default\\MEDIA\\LOGOS\\" + entry.p;
								if (am(themeLogo + "_TRANS" + aviExt) && !forcePng)
								{
									path = themeLogo + "_TRANS" + aviExt;
									isVideo = canPlay;
									isTransparent = true;
								}
								else if (am(themeLogo + "_TRANS" + mngExt) && !forcePng)
								{
									path = themeLogo + "_TRANS" + mngExt;
									if (!ignoreState)
									{
										isVideo = canPlay;
										isAnimated = canAnimate;
										isTransparent = true;
									}
								}
								else if (am(themeLogo + aviExt) && !forcePng)
								{
									path = themeLogo + aviExt;
									isVideo = canPlay;
								}
								else if (am(themeLogo + mpgExt) && !forcePng)
								{
									path = themeLogo + mpgExt;
									isVideo = canPlay;
								}
								else if (am(themeLogo + mpegExt) && !forcePng)
								{
									path = themeLogo + mpegExt;
									isVideo = canPlay;
								}
								else if (am(themeLogo + mngExt) && !forcePng)
								{
									path = themeLogo + mngExt;
									if (!ignoreState)
									{
										isVideo = canPlay;
										isAnimated = canAnimate;
									}
								}
								else if (!forcePng && !noModels && am(themeLogo + modelExt))
								{
									path = themeLogo + modelExt;
									isModel = true;
								}
								else if (!forcePng && !noModels && am(themeLogo + "\\" + entry.p + modelExt))
								{
									path = themeLogo + "\\" + entry.p + modelExt;
									isModel = true;
								}
								else if (am(themeLogo + gifExt))
								{
									path = themeLogo + gifExt;
								}
								else if (am(themeLogo + apngExt))
								{
									path = themeLogo + apngExt;
								}
								else if (am(themeLogo + ".png"))
								{
									path = themeLogo + ".png";
								}
								else if (am(themeLogo + ".jpg"))
								{
									path = themeLogo + ".jpg";
								}
								else if (am(defaultLogo + "_TRANS" + aviExt) && !forcePng)
								{
									path = defaultLogo + "_TRANS" + aviExt;
									isVideo = canPlay;
									isTransparent = true;
								}
								else if (am(defaultLogo + "_TRANS" + mngExt) && !forcePng)
								{
									// In the default-theme mng branches the flags are set even
									// with ignoreState, unlike the theme-folder ones.
									path = defaultLogo + "_TRANS" + mngExt;
									isVideo = canPlay;
									isAnimated = canAnimate;
									isTransparent = true;
								}
								else if (am(defaultLogo + aviExt) && !forcePng)
								{
									path = defaultLogo + aviExt;
									isVideo = canPlay;
								}
								else if (am(defaultLogo + mpgExt) && !forcePng)
								{
									path = defaultLogo + mpgExt;
									isVideo = canPlay;
								}
								else if (am(defaultLogo + mpegExt) && !forcePng)
								{
									path = defaultLogo + mpegExt;
									isVideo = canPlay;
								}
								else if (am(defaultLogo + mngExt) && !forcePng)
								{
									path = defaultLogo + mngExt;
									isVideo = canPlay;
									isAnimated = canAnimate;
								}
								else if (!forcePng && !noModels && am(defaultLogo + modelExt))
								{
									path = defaultLogo + modelExt;
									isModel = true;
								}
								else if (!forcePng && !noModels && am(defaultLogo + "\\" + entry.p + modelExt))
								{
									path = defaultLogo + "\\" + entry.p + modelExt;
									isModel = true;
								}
								else if (am(defaultLogo + gifExt))
								{
									path = defaultLogo + gifExt;
								}
								else if (am(defaultLogo + apngExt))
								{
									path = defaultLogo + apngExt;
								}
								else if (am(defaultLogo + ".png"))
								{
									path = defaultLogo + ".png";
								}
								else if (am(defaultLogo + ".jpg"))
								{
									path = defaultLogo + ".jpg";
								}
								break;
							}
							// For rows whose r is "-|-NEWS-|-" and whose s gives af above 0 for
							// ":\\", s is returned when am accepts it; otherwise the result is
							// cleared.
							if (TextCompare.a(entry.r, "-|-NEWS-|-", false) == 0 & StringHelper.af(entry.s, ":\\") > 0)
							{
								if (am(entry.s))
								{
									path = entry.s;
									break;
								}
								clearResult = true;
								break;
							}
							// "-|-CUSTOMMAMELIST-|-" rows look only in the theme LOGOS folder, by
							// entry.e. Videos and transparent videos come before models and still
							// images, and the result is cleared when nothing matches.
							if (TextCompare.a(entry.p, "-|-CUSTOMMAMELIST-|-", false) == 0)
							{
								string customLogo = AppState2.bpv + FolderNames.c + "LOGOS\\" + entry.e;
								if (am(customLogo + aviExt) && !forcePng)
								{
									path = customLogo + aviExt;
									isVideo = canPlay;
								}
								else if (am(customLogo + mpgExt) && !forcePng)
								{
									path = customLogo + mpgExt;
									isVideo = canPlay;
								}
								else if (am(customLogo + mpegExt) && !forcePng)
								{
									path = customLogo + mpegExt;
									isVideo = canPlay;
								}
								else if (am(customLogo + mngExt) && !forcePng)
								{
									path = customLogo + mngExt;
									isVideo = canPlay;
									isAnimated = canAnimate;
								}
								else if (am(customLogo + "_TRANS" + aviExt) && !forcePng)
								{
									path = customLogo + "_TRANS" + aviExt;
									isVideo = canPlay;
									isTransparent = true;
								}
								else if (am(customLogo + "_TRANS" + mngExt) && !forcePng)
								{
									path = customLogo + "_TRANS" + mngExt;
									isVideo = canPlay;
									isTransparent = true;
									isAnimated = canAnimate;
								}
								else if (!forcePng && !noModels && am(customLogo + modelExt))
								{
									path = customLogo + modelExt;
									isModel = true;
								}
								else if (!forcePng && !noModels && am(customLogo + "\\" + entry.e + modelExt))
								{
									path = customLogo + "\\" + entry.e + modelExt;
									isModel = true;
								}
								else if (am(customLogo + gifExt))
								{
									path = customLogo + gifExt;
								}
								else if (am(customLogo + apngExt))
								{
									path = customLogo + apngExt;
								}
								else if (am(customLogo + ".png"))
								{
									path = customLogo + ".png";
								}
								else if (am(customLogo + ".jpg"))
								{
									path = customLogo + ".jpg";
								}
								else if (am(customLogo + ".jpeg"))
								{
									path = customLogo + ".jpeg";
								}
								else
								{
									clearResult = true;
								}
								break;
							}
							// The general artwork search covers two kinds of row: those whose e is
							// non-empty after ar removes spaces and for which bu(entry.d, "|*") is
							// false (or sx is 12), and "||typejke||" rows. It first picks
							// imageFolder and videoFolder, then probes name variants in them.
							if (TextCompare.a(StringHelper.ar(entry.e, " ", ""), "", false) != 0 && (!StringHelper.bu(entry.d, "|*") || AppState2.sx == 12) || TextCompare.a(entry.d, "||typejke||", false) == 0)
							{
								// The category in entry.p, through aj, chooses the base image
								// folder. "fav", "other", "juke" and "dvd" get none. Unlisted
								// categories get MediaPaths.cv, except ||typejke|| rows, which
								// keep whatever imageFolder held (empty on the first pass).
								switch (StringHelper.aj(entry.p))
								{
								case "cabinet":
									imageFolder = MediaPaths.cz;
									break;
								case "title":
									imageFolder = AppState2.pn;
									break;
								case "panel":
									imageFolder = AppState2.pz;
									break;
								case "marquee":
									imageFolder = MediaPaths.cu;
									break;
								case "cabinet3d":
									imageFolder = MediaPaths.da;
									break;
								case "flyer":
									imageFolder = MediaPaths.cy;
									break;
								case "pcb":
									imageFolder = AppState2.pp;
									break;
								case "artwork":
									imageFolder = AppState2.pq;
									break;
								case "fav":
								case "other":
								case "juke":
								case "dvd":
									imageFolder = "";
									break;
								default:
									if (TextCompare.a(entry.d, "||typejke||", false) != 0)
									{
										imageFolder = MediaPaths.cv;
									}
									break;
								}
								// videoFolder follows imageFolder at every step below. Only the
								// emulator category cases can give it a separate value, from the
								// system's ax field.
								videoFolder = imageFolder;
								// For entry.w from 1 to 89999, with custom art on and a non-empty
								// MarqueeState.MarqueesPath, that path replaces the folder. A
								// later check returns it directly when am and IsImageFile accept
								// it.
								if (entry.w > 0 & entry.w < 90000 & useCustomArt & TextCompare.a(MarqueeState.MarqueesPath, "", false) != 0)
								{
									imageFolder = MarqueeState.MarqueesPath;
									videoFolder = imageFolder;
								}
								// Title and wheel requests replace only the generic MediaPaths.cv
								// folder. With both set, wheel wins because it is applied second.
								if (TextCompare.a(entry.d, "||typejke||", false) != 0 & TextCompare.a(imageFolder, MediaPaths.cv, false) == 0 & useTitle)
								{
									imageFolder = AppState2.pn;
									videoFolder = imageFolder;
								}
								if (TextCompare.a(entry.d, "||typejke||", false) != 0 & TextCompare.a(imageFolder, MediaPaths.cv, false) == 0 & useWheel)
								{
									imageFolder = AppState2.po;
									videoFolder = imageFolder;
								}
								// p values that bu matches to "-|-*", other than the two "Last"
								// markers, are looked up in the theme LOGOS folder.
								if (StringHelper.bu(StringHelper.aj(entry.p), "-|-*") && TextCompare.a(entry.p, "-|-Last-|-", false) != 0 && TextCompare.a(entry.p, "-|-LASTGAME-|-", false) != 0)
								{
									imageFolder = AppState2.bpv + FolderNames.c + "LOGOS";
									videoFolder = imageFolder;
								}
								// Wheel requests in modes 3200-3500 or mode 8 switch to the theme
								// WHEELLOGOS folder, even over the LOGOS choice above.
								if (useWheel)
								{
									if (mode >= 3200 & mode <= 3500 || mode == 8)
									{
										imageFolder = AppState2.bpv + FolderNames.c + "WHEELLOGOS";
										videoFolder = imageFolder;
									}
								}
								// Mode 120 treats entry.d itself as the folder; the mode 120 block
								// further down returns that folder as the path.
								if (mode == 120)
								{
									imageFolder = entry.d;
									videoFolder = imageFolder;
								}
								// The folder must still equal MarqueesPath here, so any override
								// above (title, wheel, LOGOS, mode 120) turns off the direct
								// marquee file.
								if (TextCompare.a(imageFolder, MarqueeState.MarqueesPath, false) == 0 & entry.w > 0 & entry.w < 90000 & useCustomArt & TextCompare.a(MarqueeState.MarqueesPath, "", false) != 0)
								{
									imageFolder = MarqueeState.MarqueesPath;
									videoFolder = imageFolder;
									if (am(MarqueeState.MarqueesPath) && IsImageFile(MarqueeState.MarqueesPath))
									{
										path = MarqueeState.MarqueesPath;
										break;
									}
								}
								// [EMU] and [DAPHNE] rows, and rows with w of 90002, select the
								// system by entry.u when it lies from 1 to bj(Launcher.Games).
								// Out-of-range values keep the current index.
								if (TextCompare.a(entry.s, "[EMU]", false) == 0 | TextCompare.a(entry.s, "[DAPHNE]", false) == 0)
								{
									if (entry.u > 0 & entry.u <= StringHelper.bj(Launcher.Games))
									{
										systemIndex = entry.u;
									}
								}
								else if (entry.w == 90002 & entry.u > 0 & entry.u <= StringHelper.bj(Launcher.Games))
								{
									systemIndex = entry.u;
								}
								// Rows for which af(entry.e, "[\\] ") returns 1 take, in order: an
								// r under MEDIA\people, a downloaded cover for a remote r, folder
								// art inside entry.d, or the theme's folder icon.
								if (StringHelper.af(entry.e, "[\\] ") == 1)
								{
									if (StringHelper.af(StringHelper.aj(entry.r), StringHelper.aj(AppState2.bpv + "\\MEDIA\\people")) > 0)
									{
										path = entry.r;
										imageFolder = path;
										videoFolder = imageFolder;
										if (TextCompare.a(path, "", false) != 0)
										{
											break;
										}
									}
									if (StringHelper.af(StringHelper.aj(entry.r), "http") == 1)
									{
										// A remote r is fetched into MEDIA\UPNP only when
										// FileCache.cgj rejects the target, named after entry.d
										// through RemoveUnsafeChars. Path points at that file even
										// if the download failed, since failures are swallowed.
										string coverFile = AppState2.bpv + "\\MEDIA\\UPNP\\" + RemoveUnsafeChars(entry.d) + ".jpg";
										path = coverFile;
										if (!FileCache.cgj(coverFile))
										{
											WebClient coverClient = new WebClient();
											try
											{
												coverClient.DownloadFile(entry.r, coverFile);
											}
											catch (Exception)
											{
											}
											coverClient.Dispose();
										}
									}
									else if (am(entry.d + "\\folder.apng"))
									{
										path = entry.d + "\\folder.apng";
									}
									else if (am(entry.d + "\\folder.png"))
									{
										path = entry.d + "\\folder.png";
									}
									else if (am(entry.d + "\\folder.jpg"))
									{
										path = entry.d + "\\folder.jpg";
									}
									else
									{
										// Without folder art, the theme LOGOS folder icon is used,
										// apng then png. The last fallback is the default theme's
										// folder.png, taken without an am check, so this branch
										// always ends with a non-empty path.
										imageFolder = AppState2.bpv + FolderNames.c + "LOGOS";
										videoFolder = imageFolder;
										if (am(AppState2.bpv + FolderNames.c + "LOGOS\\folder.apng"))
										{
											path = AppState2.bpv + FolderNames.c + "LOGOS\\folder.apng";
										}
										else if (am(AppState2.bpv + FolderNames.c + "LOGOS\\folder.png"))
										{
											path = AppState2.bpv + FolderNames.c + "LOGOS\\folder.png";
										}
										else
										{
											path = AppState2.bpv + "\\THEMES\\Default - Default\\MEDIA\\LOGOS\\folder.png";
										}
									}
									// imageFolder and videoFolder are set to the chosen file
									// itself, and the lookup ends whenever path is non-empty.
									imageFolder = path;
									videoFolder = imageFolder;
									if (TextCompare.a(path, "", false) != 0)
									{
										break;
									}
								}
								// Emulator-style rows: "-|-Last-|-" [EMU] rows outside wheel mode,
								// any [EMU] row, or any of the listed modes. Because && binds
								// tighter than ||, the mode list alone is enough.
								if (TextCompare.a(entry.s, "[EMU]", false) == 0 && TextCompare.a(entry.p, "-|-Last-|-", false) == 0 && !useWheel || (mode == 20 || mode == 21 || mode == 2226 || mode == 2224 || mode == 2222 || mode == 2227 || mode == 228 || mode == 2228 || mode == 226 || mode == 224 || mode == 222 || mode == 227 || mode == 220 || mode == 2220 || mode == 1003 || mode == 1004 || mode == 1001 || TextCompare.a(entry.s, "[EMU]", false) == 0))
								{
									if (TextCompare.a(entry.s, "[MAME]", false) != 0)
									{
										bool stop = false;
										// entry.t picks which of the system's folders applies; a
										// null t is handled as the empty case.
										switch (entry.t ?? "")
										{
										// gamebase rows use entry.p as the path and end the
										// lookup.
										case "gamebase":
											path = entry.p;
											stop = true;
											break;
										// The empty category loads the system defaults: the
										// fallback path and its video flag, the image folder, the
										// video folder (or the image folder when ax is empty) and
										// the snap folder.
										case "":
											fallbackPath = Launcher.Games[systemIndex].ay;
											fallbackIsVideo = Launcher.Games[systemIndex].az;
											imageFolder = Launcher.Games[systemIndex].aw;
											videoFolder = Launcher.Games[systemIndex].ax;
											if (TextCompare.a(videoFolder, "", false) == 0)
											{
												videoFolder = imageFolder;
											}
											snapFolder = Launcher.Games[systemIndex].ak;
											// When the system's k field is true, MediaHelper.a
											// chooses the path from systemIndex, entry.d and the
											// title, and the lookup ends even if it returns "".
											// For the hf and hg config keys the title comes from
											// GameList.q.e instead of the row.
											if (Launcher.Games[systemIndex].k)
											{
												string title = entry.e;
												if (TextCompare.a(title, ce.ConfigKeys.hf, false) == 0 | TextCompare.a(title, ce.ConfigKeys.hg, false) == 0)
												{
													title = GameList.q.e;
												}
												path = MediaHelper.a(systemIndex, entry.d, title);
												if (TextCompare.a(path, "", false) != 0)
												{
													string extension = StringHelper.aj(Path.GetExtension(path));
													// The extension is compared with mp4Ext, aviExt and
													// mkvExt. Under a forced PNG a ".png" result can
													// match mp4Ext, but isVideo then receives the false
													// canPlay.
													if (TextCompare.a(extension, mp4Ext, false) == 0 || TextCompare.a(extension, aviExt, false) == 0 || TextCompare.a(extension, mkvExt, false) == 0)
													{
														isVideo = canPlay;
													}
												}
												stop = true;
											}
											break;
										case "TITLE":
											imageFolder = Launcher.Games[systemIndex].co;
											videoFolder = imageFolder;
											break;
										case "BOX":
											imageFolder = Launcher.Games[systemIndex].cj;
											videoFolder = imageFolder;
											break;
										case "MARQUEE":
											imageFolder = Launcher.Games[systemIndex].ck;
											videoFolder = imageFolder;
											break;
										case "CART":
											imageFolder = Launcher.Games[systemIndex].cl;
											videoFolder = imageFolder;
											break;
										case "CUSTOMART1":
											imageFolder = Launcher.Games[systemIndex].ba;
											videoFolder = imageFolder;
											break;
										case "CUSTOMART2":
											imageFolder = Launcher.Games[systemIndex].bb;
											videoFolder = imageFolder;
											break;
										case "CUSTOMART3":
											imageFolder = Launcher.Games[systemIndex].bc;
											videoFolder = imageFolder;
											break;
										case "CUSTOMART4":
											imageFolder = Launcher.Games[systemIndex].bd;
											videoFolder = imageFolder;
											break;
										case "CUSTOMART5":
											imageFolder = Launcher.Games[systemIndex].be;
											videoFolder = imageFolder;
											break;
										case "CONTROLS":
											imageFolder = Launcher.Games[systemIndex].t;
											videoFolder = imageFolder;
											break;
										case "INSTRUCTIONS":
											imageFolder = Launcher.Games[systemIndex].u;
											videoFolder = imageFolder;
											break;
										// Unlisted categories behave like the empty one, but pass
										// entry.e to MediaHelper.a unchanged.
										default:
											fallbackPath = Launcher.Games[systemIndex].ay;
											fallbackIsVideo = Launcher.Games[systemIndex].az;
											imageFolder = Launcher.Games[systemIndex].aw;
											videoFolder = Launcher.Games[systemIndex].ax;
											snapFolder = Launcher.Games[systemIndex].ak;
											if (TextCompare.a(videoFolder, "", false) == 0)
											{
												videoFolder = Launcher.Games[systemIndex].aw;
											}
											if (Launcher.Games[systemIndex].k)
											{
												path = MediaHelper.a(systemIndex, entry.d, entry.e);
												if (TextCompare.a(path, "", false) != 0)
												{
													string extension = StringHelper.aj(Path.GetExtension(path));
													if (TextCompare.a(extension, mp4Ext, false) == 0 || TextCompare.a(extension, aviExt, false) == 0 || TextCompare.a(extension, mkvExt, false) == 0)
													{
														isVideo = canPlay;
													}
												}
												stop = true;
											}
											break;
										}
										if (stop)
										{
											break;
										}
										// With custom art requested, the system's r set and k
										// clear, the q field becomes the folder and the fallback
										// is dropped. If am and IsImageFile accept q itself, it is
										// returned at once.
										if (useCustomArt & Launcher.Games[systemIndex].r & !Launcher.Games[systemIndex].k)
										{
											imageFolder = Launcher.Games[systemIndex].q;
											videoFolder = imageFolder;
											fallbackPath = "";
											if (am(Launcher.Games[systemIndex].q) && IsImageFile(Launcher.Games[systemIndex].q))
											{
												path = Launcher.Games[systemIndex].q;
												break;
											}
										}
										// Title, wheel and marquee requests each replace the
										// folder in turn. When several are set the last one
										// applied wins: marquee over wheel over title.
										if (useTitle)
										{
											imageFolder = Launcher.Games[systemIndex].co;
											videoFolder = imageFolder;
										}
										if (useWheel)
										{
											imageFolder = Launcher.Games[systemIndex].cp;
											videoFolder = imageFolder;
										}
										if (useMarquee)
										{
											imageFolder = Launcher.Games[systemIndex].ck;
											videoFolder = imageFolder;
										}
									}
								}
								// useEntryPath takes entry.d as a video provisionally, but the
								// lookup does not stop, and any later hit overwrites it.
								if (useEntryPath && !forcePng)
								{
									path = entry.d;
									isVideo = canPlay;
								}
								// Mode 9, mode 1002 and [DAPHNE] rows pick a Launcher folder by
								// entry.t: TITLE, CABINET, FLYER, MARQUEE, PANEL, else Status.
								// Title and then wheel override that choice.
								if (mode == 9 || mode == 1002 || TextCompare.a(entry.s, "[DAPHNE]", false) == 0)
								{
									string category = entry.t;
									if (TextCompare.a(category, "TITLE", false) == 0)
									{
										imageFolder = Launcher.SortOrder;
									}
									else if (TextCompare.a(category, "CABINET", false) == 0)
									{
										imageFolder = Launcher.Suffix;
									}
									else if (TextCompare.a(category, "FLYER", false) == 0)
									{
										imageFolder = Launcher.Prefix;
									}
									else if (TextCompare.a(category, "MARQUEE", false) == 0)
									{
										imageFolder = Launcher.Tag;
									}
									else if (TextCompare.a(category, "PANEL", false) == 0)
									{
										imageFolder = Launcher.Source;
									}
									else
									{
										imageFolder = Launcher.Status;
									}
									if (useTitle)
									{
										imageFolder = Launcher.SortOrder;
									}
									if (useWheel)
									{
										imageFolder = Launcher.Filter;
									}
									videoFolder = imageFolder;
									// A non-empty AppState2.ba with custom art on replaces the
									// folder. It is returned directly when it is an image file;
									// otherwise the fallback path is dropped.
									if (useCustomArt & TextCompare.a(AppState2.ba, "", false) != 0)
									{
										imageFolder = AppState2.ba;
										videoFolder = imageFolder;
										if (am(AppState2.ba) && IsImageFile(AppState2.ba))
										{
											path = AppState2.ba;
											break;
										}
										fallbackPath = "";
									}
								}
								// Snap videos from MediaPaths.by are tried only for plain
								// requests: the generic folder, with none of imagesOnly,
								// useEntryPath, wheel, title or forcePng.
								if (!imagesOnly && TextCompare.a(MediaPaths.by, "", false) != 0 && TextCompare.a(imageFolder, MediaPaths.cv, false) == 0 && !useEntryPath && !useWheel && !useTitle && !forcePng)
								{
									bool skipSnap = false;
									// The listed modes and modes 3200-3500 never use snap videos.
									// The same list is repeated in the two other snap searches
									// below, so a change must be made in all three.
									switch (mode)
									{
									case 1:
									case 3:
									case 5:
									case 7:
									case 8:
									case 10:
									case 12:
									case 13:
									case 14:
									case 15:
									case 16:
									case 17:
									case 18:
									case 25:
									case 29:
									case 60:
									case 110:
									case 111:
									case 113:
									case 117:
									case 130:
									case 131:
									case 132:
									case 133:
									case 134:
									case 135:
									case 221:
									case 225:
									case 227:
									case 229:
									case 304:
									case 399:
									case 500:
									case 501:
									case 503:
									case 504:
									case 570:
									case 571:
									case 572:
									case 573:
									case 574:
									case 575:
									case 576:
									case 601:
									case 1001:
									case 1002:
									case 1003:
									case 1004:
									case 1005:
									case 2010:
									case 2014:
									case 2020:
									case 2221:
									case 2225:
									case 2227:
										skipSnap = true;
										break;
									default:
										if (mode >= 3200 & mode <= 3500)
										{
											skipSnap = true;
										}
										break;
									}
									// Snaps are also skipped when ar(GameList.i[1].d, " ", "") is
									// empty or AppSettings.y is off, in both cases except in sx
									// 2011. skipSnaps skips them in every state.
									if (TextCompare.a(StringHelper.ar(GameList.i[1].d, " ", ""), "", false) == 0 & AppState2.sx != 2011)
									{
										skipSnap = true;
									}
									if (!AppSettings.y & AppState2.sx != 2011)
									{
										skipSnap = true;
									}
									if (skipSnaps)
									{
										skipSnap = true;
									}
									if (!skipSnap)
									{
										// Launcher.LogText receives a "||"-separated record of d,
										// the two AppState2 folders, a fixed tag, o and g before
										// probing.
										Launcher.LogText = entry.d + "||" + AppState2.pn + "||" + AppState2.po + "||mame||" + entry.o + "||" + entry.g;
										// With MediaPaths.bo clear, d.mp4 is tried, then o.mp4. A
										// hit sets isSnapVideo and keeps the bx search from
										// running, but it does not end the lookup.
										if (!MediaPaths.bo)
										{
											if (am(MediaPaths.by + "\\" + entry.d + mp4Ext) && !useWheel && !useTitle)
											{
												path = MediaPaths.by + "\\" + entry.d + mp4Ext;
												isVideo = canPlay;
												isSnapVideo = true;
											}
											else if (am(MediaPaths.by + "\\" + entry.o + mp4Ext) && !forcePng)
											{
												path = MediaPaths.by + "\\" + entry.o + mp4Ext;
												isVideo = canPlay;
												isSnapVideo = true;
											}
										}
									}
								}
								// The mode 9, 1002 and [DAPHNE] variant uses MediaPaths.bz and
								// applies only when the folder chosen above is Launcher.Status. It
								// tries only d.mp4.
								if ((mode == 9 || mode == 1002 || TextCompare.a(entry.s, "[DAPHNE]", false) == 0) && ((!imagesOnly && TextCompare.a(MediaPaths.bz, "", false) != 0 && TextCompare.a(imageFolder, Launcher.Status, false) == 0 && !useEntryPath) & !useWheel & !forcePng & !useTitle && !forcePng))
								{
									bool skipSnap = false;
									switch (mode)
									{
									case 1:
									case 3:
									case 5:
									case 7:
									case 8:
									case 10:
									case 12:
									case 13:
									case 14:
									case 15:
									case 16:
									case 17:
									case 18:
									case 25:
									case 29:
									case 60:
									case 110:
									case 111:
									case 113:
									case 117:
									case 130:
									case 131:
									case 132:
									case 133:
									case 134:
									case 135:
									case 221:
									case 225:
									case 227:
									case 229:
									case 304:
									case 399:
									case 500:
									case 501:
									case 503:
									case 504:
									case 570:
									case 571:
									case 572:
									case 573:
									case 574:
									case 575:
									case 576:
									case 601:
									case 1001:
									case 1002:
									case 1003:
									case 1004:
									case 1005:
									case 2010:
									case 2014:
									case 2020:
									case 2221:
									case 2225:
									case 2227:
										skipSnap = true;
										break;
									default:
										if (mode >= 3200 & mode <= 3500)
										{
											skipSnap = true;
										}
										break;
									}
									if (TextCompare.a(StringHelper.ar(GameList.i[1].d, " ", ""), "", false) == 0 & AppState2.sx != 2011)
									{
										skipSnap = true;
									}
									if (!AppSettings.y & AppState2.sx != 2011)
									{
										skipSnap = true;
									}
									if (skipSnaps)
									{
										skipSnap = true;
									}
									if (!skipSnap)
									{
										Launcher.LogText = entry.d + "||" + Launcher.SortOrder + "||" + Launcher.Filter + "||daphne||" + "||";
										if (!MediaPaths.bo && am(MediaPaths.bz + "\\" + entry.d + mp4Ext) && !forcePng)
										{
											path = MediaPaths.bz + "\\" + entry.d + mp4Ext;
											isVideo = canPlay;
											isSnapVideo = true;
										}
									}
								}
								// MediaPaths.bx videos are tried for the generic folder when no
								// snap video was found: flv, mp4, avs, avi and mng named after d,
								// then the same named after o when o is non-empty.
								if (!imagesOnly && TextCompare.a(MediaPaths.bx, "", false) != 0 && TextCompare.a(imageFolder, MediaPaths.cv, false) == 0 && !useEntryPath && !isSnapVideo && !forcePng)
								{
									string byName = MediaPaths.bx + "\\" + entry.d;
									string byOther = MediaPaths.bx + "\\" + entry.o;
									if (am(byName + ".flv"))
									{
										path = byName + ".flv";
										isVideo = canPlay;
									}
									else if (am(byName + mp4Ext))
									{
										path = byName + mp4Ext;
										isVideo = canPlay;
									}
									else if (am(byName + ".avs"))
									{
										path = byName + ".avs";
										isVideo = canPlay;
									}
									else if (am(byName + aviExt))
									{
										path = byName + aviExt;
										isVideo = canPlay;
									}
									else if (am(byName + mngExt))
									{
										path = byName + mngExt;
										isVideo = canPlay;
										isAnimated = canAnimate;
									}
									else if (TextCompare.a(entry.o, "", false) != 0)
									{
										if (am(byOther + ".flv"))
										{
											path = byOther + ".flv";
											isVideo = canPlay;
										}
										else if (am(byOther + mp4Ext))
										{
											path = byOther + mp4Ext;
											isVideo = canPlay;
										}
										else if (am(byOther + ".avs"))
										{
											path = byOther + ".avs";
											isVideo = canPlay;
										}
										else if (am(byOther + aviExt))
										{
											path = byOther + aviExt;
											isVideo = canPlay;
										}
										else if (am(byOther + mngExt))
										{
											path = byOther + mngExt;
											isVideo = canPlay;
											isAnimated = canAnimate;
										}
									}
								}
								// In sx 399, an entry.l that am accepts wins outright and is
								// flagged as not video.
								if (AppState2.sx == 399 & TextCompare.a(entry.l, "", false) != 0 && am(entry.l))
								{
									path = entry.l;
									isVideo = false;
									break;
								}
								// Preview, thumbnail and folder-art handling runs when no video
								// has been picked so far, or always with imagesOnly. Because
								// isVideo can be seeded, a stored video flag can skip this whole
								// section.
								if (!isVideo || imagesOnly)
								{
									bool previewAllowed = true;
									if (TextCompare.a(GameList.i[0].q, "BIGIMAGES", false) != 0 && mode != 40 && mode != 110 && mode != 114 && mode != 399 && mode != 121 && mode != 2012 && mode != 2013 && !(mode == 410 & (ci.d || allowThumbnails)) && !(mode == 1005 & (ci.d || allowThumbnails)) && !(mode == 1005 & (!ci.d && !allowThumbnails) & TextCompare.a(entry.p, "BOX", false) == 0) && StringHelper.af(StringHelper.aj(entry.d), "http") != 1)
									{
										previewAllowed = StringHelper.af(StringHelper.aj(entry.d), "https://") == 1;
									}
									// Modes 11 and 12, rows with p "upnppicture" and rows with s
									// "videostream" never use this preview path.
									if (previewAllowed & mode != 11 & mode != 12 & TextCompare.a(entry.p, "upnppicture", false) != 0 & TextCompare.a(entry.s, "videostream", false) != 0)
									{
										// The still-image lookup runs unless thumbnails are
										// enabled (ci.c or allowThumbnails) and d is a video
										// without an "http" prefix with none of forcePng, title,
										// wheel or BIGIMAGES set. In that case the video preview
										// below is preferred.
										if (!ci.c && !allowThumbnails || (forcePng || useTitle || useWheel || TextCompare.a(GameList.i[0].q, "BIGIMAGES", false) == 0 || !IsVideoFile(entry.d) || StringHelper.af(StringHelper.aj(entry.d), "http") == 1))
										{
											// It searches only when path is empty or rejected by
											// am, and not in modes 410 or 1005, which have their
											// own box-art search.
											if ((TextCompare.a(path, "", false) == 0 || !am(path)) && mode != 410 && mode != 1005)
											{
												bool knownFolder = false;
												// knownFolder is set for a non-remote d whose
												// directory appears in AppState2.x. The needle is
												// ";" + aj(directory + ";"), so each listed folder
												// must have a semicolon on both sides to match.
												if (!(StringHelper.af(StringHelper.aj(entry.d), "http") == 1) & !(StringHelper.af(StringHelper.aj(entry.d), "https:/") == 1) && StringHelper.af(AppState2.x, ";" + StringHelper.aj(GetDirectoryOrEmpty(entry.d) + ";")) > 0)
												{
													knownFolder = true;
												}
												string dvdFolder = AppState2.bpv + "\\MEDIA\\DVD\\";
												string upnpFolder = AppState2.bpv + "\\MEDIA\\UPNP\\";
												// With a non-empty entry.s, both search folders
												// point at MEDIA\UPNP.
												if (TextCompare.a(entry.s, "", false) != 0)
												{
													dvdFolder = AppState2.bpv + "\\MEDIA\\UPNP\\";
												}
												string title;
												// The lookup title comes from entry.e for a remote d
												// (or from GameList.q.e for the listed config keys),
												// and otherwise from d's file name without
												// extension. ar is applied three times, pairing ':',
												// '/' and '\\' each with a space.
												if (StringHelper.af(StringHelper.aj(entry.d), "http") == 1)
												{
													if (TextCompare.a(entry.e, ce.ConfigKeys.ik, false) == 0 | TextCompare.a(entry.e, ce.ConfigKeys.ii, false) == 0 | TextCompare.a(entry.e, ce.ConfigKeys.kf, false) == 0 | TextCompare.a(entry.e, ce.ConfigKeys.kg, false) == 0 | TextCompare.a(entry.e, ce.ConfigKeys.kh, false) == 0 | TextCompare.a(entry.e, ce.ConfigKeys.dg, false) == 0)
													{
														title = StringHelper.ar(StringHelper.ar(StringHelper.ar(GameList.q.e, ":", " "), "/", " "), "\\", " ");
													}
													else
													{
														title = StringHelper.ar(StringHelper.ar(StringHelper.ar(entry.e, ":", " "), "/", " "), "\\", " ");
													}
												}
												else
												{
													title = StringHelper.ar(StringHelper.ar(StringHelper.ar(Path.GetFileNameWithoutExtension(entry.d), ":", " "), "/", " "), "\\", " ");
												}
												// The first candidate is the generated png under
												// MEDIA\VIDEOS. For known folders only this
												// candidate is considered, and it is dropped when
												// FileCache.cgj rejects it.
												path = AppState2.bpv + "\\MEDIA\\VIDEOS\\" + title + ".png";
												if (knownFolder && !FileCache.cgj(path))
												{
													path = "";
												}
												try
												{
													// For other folders the candidate is kept only when
													// FileCache.cgj accepts it, the row is not BOX and
													// no dvd-folder jpg exists. BOX rows start from
													// entry.d instead.
													if ((!FileCache.cgj(path) | TextCompare.a(entry.p, "BOX", false) == 0 | am(dvdFolder + title + ".jpg")) & !knownFolder)
													{
														path = "";
														if (TextCompare.a(entry.p, "BOX", false) == 0)
														{
															path = entry.d;
														}
														// The fallback order is dvd jpg, dvd png, upnp jpg,
														// upnp png, BOXART jpg, BOXART png, VIDEOS jpg, then
														// a dated thumbnail for non-BOX rows. A BOX row that
														// gets this far ends with an empty path.
														if (!FileCache.cgj(path) | am(dvdFolder + title + ".jpg") | am(dvdFolder + title + ".png"))
														{
															if (FileCache.cgj(dvdFolder + title + ".jpg"))
															{
																path = dvdFolder + title + ".jpg";
															}
															else if (FileCache.cgj(dvdFolder + title + ".png"))
															{
																path = dvdFolder + title + ".png";
															}
															else if (FileCache.cgj(upnpFolder + title + ".jpg"))
															{
																path = upnpFolder + title + ".jpg";
															}
															else if (FileCache.cgj(upnpFolder + title + ".png"))
															{
																path = upnpFolder + title + ".png";
															}
															else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + title + ".jpg"))
															{
																path = AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + title + ".jpg";
															}
															else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + title + ".png"))
															{
																path = AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + title + ".png";
															}
															else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\VIDEOS\\" + title + ".jpg"))
															{
																path = AppState2.bpv + "\\MEDIA\\VIDEOS\\" + title + ".jpg";
															}
															else if (TextCompare.a(entry.p, "BOX", false) != 0)
															{
																if (FileCache.cgj(entry.d))
																{
																	// The thumbnail name is the title, replaced by
																	// @as(thumbName, 70) when ai exceeds 70, shortened
																	// with ap before the "." that ac places past 1, and
																	// passed through aj. It is followed by the cge
																	// timestamp's year, month, day, hour and minute with
																	// no padding, then ".png". Month 3, day 7, hour 9
																	// and minute 5 add "3795" after the year.
																	string thumbName = title;
																	if (StringHelper.ai(thumbName) > 70)
																	{
																		thumbName = StringHelper.@as(thumbName, 70);
																	}
																	if (StringHelper.ac(thumbName, ".") > 1)
																	{
																		thumbName = StringHelper.ap(thumbName, 1, StringHelper.ac(thumbName, ".") - 1);
																	}
																	thumbName = StringHelper.aj(thumbName);
																	MediaFile mediaFile = new MediaFile(entry.d);
																	DateTime stamp = mediaFile.cge();
																	string thumbnail = AppState2.bpv + "\\MEDIA\\THUMBS\\" + thumbName + stamp.Year + stamp.Month + stamp.Day + stamp.Hour + stamp.Minute + ".png";
																	if (FileCache.cgj(thumbnail))
																	{
																		path = thumbnail;
																	}
																	else
																	{
																		path = "";
																	}
																}
																else
																{
																	path = "";
																}
															}
															else
															{
																path = "";
															}
														}
													}
												}
												catch (Exception)
												{
													// Any failure in this lookup, such as reading the
													// file timestamp, leaves path empty.
													path = "";
												}
											}
										}
										// The video-preview step runs only when all of these hold:
										// nothing usable was found (or the list is BIGIMAGES with
										// AppState2.sj and d is non-remote); thumbnails are
										// enabled or the row is BOX; none of imagesOnly,
										// suppressPreview, suppressThumbnail or forcePng is set;
										// and either the list is not BIGIMAGES or sj is set.
										if ((((TextCompare.a(path, "", false) == 0 || TextCompare.a(GameList.i[0].q, "BIGIMAGES", false) == 0 & AppState2.sj & !(StringHelper.af(StringHelper.aj(entry.d), "http") == 1) || !am(path) & !(StringHelper.af(StringHelper.aj(entry.d), "http") == 1)) && (ci.c || allowThumbnails || TextCompare.a(entry.p, "BOX", false) == 0)) & !(imagesOnly | suppressPreview | suppressThumbnail) && !forcePng) & (TextCompare.a(GameList.i[0].q, "BIGIMAGES", false) != 0 || AppState2.sj))
										{
											// BOX rows show entry.d directly.
											if (TextCompare.a(entry.p, "BOX", false) == 0)
											{
												path = entry.d;
											}
											else if ((mode != 410 & mode != 1005 & ci.c || (mode == 410 | mode == 1005) & ci.d) | allowThumbnails | mode == 110 & ci.c)
											{
												bool playFile = true;
												// Video files, any d that am accepts in mode 110,
												// and d with an "http" prefix are candidates to play
												// as the preview.
												if (IsVideoFile(entry.d) || mode == 110 & am(entry.d) || StringHelper.af(StringHelper.aj(entry.d), "http") == 1)
												{
													// Without allowThumbnails or ci.d, large local files
													// are refused. a() divided by 1024 three times above
													// 7 blocks every extension except .mp4 up to 12 and
													// .mkv up to 20. For example, a() of 10737418240
													// gives 10, so an .mp4 still plays but an .avi does
													// not. Remote d and any read error refuse playback.
													if (!allowThumbnails & !ci.d)
													{
														try
														{
															if (!(StringHelper.af(StringHelper.aj(entry.d), "http") == 1) & StringHelper.af(StringHelper.aj(entry.d), "http:") <= 1 & StringHelper.af(StringHelper.aj(entry.d), "https:") <= 1)
															{
																MediaFile mediaFile = new MediaFile(entry.d);
																if (mediaFile.a() / 1024d / 1024d / 1024d > 7d)
																{
																	string extension = StringHelper.aj(Path.GetExtension(entry.d));
																	if (TextCompare.a(extension, ".mp4", false) == 0)
																	{
																		if (mediaFile.a() / 1024d / 1024d / 1024d > 12d)
																		{
																			playFile = false;
																		}
																	}
																	else if (TextCompare.a(extension, ".mkv", false) == 0)
																	{
																		if (mediaFile.a() / 1024d / 1024d / 1024d > 20d)
																		{
																			playFile = false;
																		}
																	}
																	else
																	{
																		playFile = false;
																	}
																}
															}
															else
															{
																playFile = false;
															}
														}
														catch (Exception)
														{
															playFile = false;
														}
													}
													// A playable file becomes the path and is flagged as
													// video; isFilePreview tells the caller it is the
													// entry's own file.
													if (playFile)
													{
														path = entry.d;
														isVideo = canPlay;
														isFilePreview = true;
													}
													else
													{
														// A refused file falls back to dvd jpg, dvd png or
														// VIDEOS jpg by its cleaned file name. With none of
														// these, the lookup ends with an empty path.
														string cleanName = StringHelper.ar(StringHelper.ar(StringHelper.ar(Path.GetFileNameWithoutExtension(entry.d), ":", " "), "/", " "), "\\", " ");
														if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\DVD\\" + cleanName + ".jpg"))
														{
															path = AppState2.bpv + "\\MEDIA\\DVD\\" + cleanName + ".jpg";
														}
														else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\DVD\\" + cleanName + ".png"))
														{
															path = AppState2.bpv + "\\MEDIA\\DVD\\" + cleanName + ".png";
														}
														else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\VIDEOS\\" + cleanName + ".jpg"))
														{
															path = AppState2.bpv + "\\MEDIA\\VIDEOS\\" + cleanName + ".jpg";
														}
														else
														{
															path = "";
															break;
														}
													}
												}
											}
										}
									}
									// Any path that still gives af 1 for "http" is discarded here,
									// including a remote d chosen as the preview above.
									if (StringHelper.af(StringHelper.aj(path), "http") == 1)
									{
										path = "";
									}
									// Modes 121, 2012 and 2013 look for folder art only when
									// nothing has been found yet; modes 410 and 1005 never do.
									bool checkFolderArt = true;
									if (mode == 121 || mode == 2012 || mode == 2013)
									{
										checkFolderArt = TextCompare.a(path, "", false) == 0;
									}
									if (checkFolderArt & mode != 410 & mode != 1005)
									{
										// These modes check folder.jpg, folder.png, album.jpg,
										// album.png and the jpeg forms inside entry.r, and discard
										// any earlier video flag.
										if (mode == 10 || mode == 121 || mode == 2012 || mode == 2013 || mode == 11 || mode == 12 || mode == 14 || mode == 15 || mode == 16 || mode == 17 || mode == 18)
										{
											bool folderArtFound = false;
											isVideo = false;
											if (am(entry.r + "\\folder.jpg"))
											{
												path = entry.r + "\\folder.jpg";
												folderArtFound = true;
											}
											else if (am(entry.r + "\\folder.png"))
											{
												path = entry.r + "\\folder.png";
												folderArtFound = true;
											}
											else if (am(entry.r + "\\album.jpg"))
											{
												path = entry.r + "\\album.jpg";
												folderArtFound = true;
											}
											else if (am(entry.r + "\\album.png"))
											{
												path = entry.r + "\\album.png";
												folderArtFound = true;
											}
											else if (am(entry.r + "\\folder.jpeg"))
											{
												path = entry.r + "\\folder.jpeg";
												folderArtFound = true;
											}
											else if (am(entry.r + "\\album.jpeg"))
											{
												path = entry.r + "\\album.jpeg";
												folderArtFound = true;
											}
											// In modes 121, 2012 and 2013, folder art counts only
											// when @as(aj(entry.d), 4) is one of the listed
											// endings. A d whose two-character @as equals modelExt
											// is marked as a model instead, and anything else
											// loses the art.
											if (mode == 121 || mode == 2012 || mode == 2013)
											{
												switch (StringHelper.@as(StringHelper.aj(entry.d), 4))
												{
												case ".m4a":
												case ".mp1":
												case ".mp2":
												case ".mp3":
												case ".ogg":
												case ".wma":
												case ".wav":
												case "flac":
													break;
												default:
													if (TextCompare.a(StringHelper.@as(StringHelper.aj(entry.d), 2), modelExt, false) == 0)
													{
														isModel = true;
													}
													else
													{
														path = "";
														folderArtFound = false;
													}
													break;
												}
											}
											// These overrides decide whether the album store is
											// searched, and later rules win. sx 11 and the sx 12
											// ||TEXT|| case force the search, and in sx 12 an
											// empty f skips it. Outside sx 12, an empty f with a
											// non-empty i on the current row forces it, while an
											// empty i and f on the entry skip it.
											if (AppState2.sx == 11 || AppState2.sx == 12 & AppState2.ek == 1 & TextCompare.a(entry.d, "||TEXT||", false) == 0)
											{
												folderArtFound = false;
											}
											if ((AppState2.sx != 11 && !(AppState2.sx == 12 & AppState2.ek == 1 & TextCompare.a(entry.d, "||TEXT||", false) == 0)) & TextCompare.a(entry.f, "", false) == 0 & AppState2.sx == 12)
											{
												folderArtFound = true;
											}
											if (AppState2.sx != 12 & TextCompare.a(GameList.i[AppState2.ok].f, "", false) == 0 & TextCompare.a(GameList.i[AppState2.ok].i, "", false) != 0)
											{
												folderArtFound = false;
											}
											if (TextCompare.a(entry.i + entry.f, "", false) == 0 & AppState2.sx != 12)
											{
												folderArtFound = true;
											}
											// The MEDIA\ALBUMS store is keyed through
											// MediaHelper.cfw in this order: i_f jpg, i_f png, i_p
											// jpg and png (sx 12 only), i jpg, e jpg (i empty), i
											// png, e png (i empty).
											if (!folderArtFound)
											{
												string albums = AppState2.bpv + "\\MEDIA\\ALBUMS\\";
												if (FileCache.cgj(albums + MediaHelper.cfw(entry.i + "_" + entry.f) + ".jpg"))
												{
													path = albums + MediaHelper.cfw(entry.i + "_" + entry.f) + ".jpg";
												}
												else if (FileCache.cgj(albums + MediaHelper.cfw(entry.i + "_" + entry.f) + ".png"))
												{
													path = albums + MediaHelper.cfw(entry.i + "_" + entry.f) + ".png";
												}
												else if (FileCache.cgj(albums + MediaHelper.cfw(entry.i + "_" + entry.p) + ".jpg") & AppState2.sx == 12)
												{
													path = albums + MediaHelper.cfw(entry.i + "_" + entry.p) + ".jpg";
												}
												else if (FileCache.cgj(albums + MediaHelper.cfw(entry.i + "_" + entry.p) + ".png") & AppState2.sx == 12)
												{
													path = albums + MediaHelper.cfw(entry.i + "_" + entry.p) + ".png";
												}
												else if (FileCache.cgj(albums + MediaHelper.cfw(entry.i) + ".jpg"))
												{
													path = albums + MediaHelper.cfw(entry.i) + ".jpg";
												}
												else if (FileCache.cgj(albums + MediaHelper.cfw(entry.e) + ".jpg") & TextCompare.a(entry.i, "", false) == 0)
												{
													path = albums + MediaHelper.cfw(entry.e) + ".jpg";
												}
												else if (FileCache.cgj(albums + MediaHelper.cfw(entry.i) + ".png"))
												{
													path = albums + MediaHelper.cfw(entry.i) + ".png";
												}
												else if (FileCache.cgj(albums + MediaHelper.cfw(entry.e) + ".png") & TextCompare.a(entry.i, "", false) == 0)
												{
													path = albums + MediaHelper.cfw(entry.e) + ".png";
												}
											}
										}
										// Outside modes 410 and 1005, a non-empty path ends the
										// lookup here. The exception is modes 121, 2012 and 2013
										// when a path already existed, since this block was
										// skipped for them.
										if (TextCompare.a(path, "", false) != 0)
										{
											break;
										}
									}
									// Modes 410 and 1005 with no path look for box art named after
									// entry.e, then after GameList.q.e (1005 only), then a dated
									// thumbnail. With thumbnails enabled, a video d other than
									// .iso skips this.
									if (mode == 410 & TextCompare.a(path, "", false) == 0 || mode == 1005 & TextCompare.a(path, "", false) == 0)
									{
										if (!ci.d && !allowThumbnails || (TextCompare.a(StringHelper.aj(Path.GetExtension(entry.d)), ".iso", false) == 0 || !IsVideoFile(entry.d)))
										{
											if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\DVD\\" + entry.e + ".jpg"))
											{
												path = AppState2.bpv + "\\MEDIA\\DVD\\" + entry.e + ".jpg";
											}
											else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + entry.e + ".jpg"))
											{
												path = AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + entry.e + ".jpg";
											}
											else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + entry.e + ".png"))
											{
												path = AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + entry.e + ".png";
											}
											else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\DVD\\" + GameList.q.e + ".jpg") & mode == 1005)
											{
												path = AppState2.bpv + "\\MEDIA\\DVD\\" + GameList.q.e + ".jpg";
											}
											else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + GameList.q.e + ".jpg") & mode == 1005)
											{
												path = AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + GameList.q.e + ".jpg";
											}
											else if (FileCache.cgj(AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + GameList.q.e + ".png") & mode == 1005)
											{
												path = AppState2.bpv + "\\MEDIA\\VIDEOS\\BOXART\\" + GameList.q.e + ".png";
											}
											else
											{
												// This thumbnail name is built from the whole
												// entry.d, with ar applied to "\\", "/", ":" and " "
												// against "", unlike the title-based name above. It
												// is then shortened the same way.
												string thumbName = StringHelper.ar(StringHelper.ar(StringHelper.ar(StringHelper.ar(entry.d, "\\", ""), "/", ""), ":", ""), " ", "");
												if (StringHelper.ai(thumbName) > 70)
												{
													thumbName = StringHelper.@as(thumbName, 70);
												}
												if (StringHelper.ac(thumbName, ".") > 1)
												{
													thumbName = StringHelper.ap(thumbName, 1, StringHelper.ac(thumbName, ".") - 1);
												}
												thumbName = StringHelper.aj(thumbName);
												if (am(entry.d))
												{
													MediaFile mediaFile = new MediaFile(entry.d);
													DateTime stamp = mediaFile.cge();
													string thumbnail = AppState2.bpv + "\\MEDIA\\THUMBS\\" + thumbName + stamp.Year + stamp.Month + stamp.Day + stamp.Hour + stamp.Minute + ".png";
													if (am(thumbnail))
													{
														path = thumbnail;
													}
													else
													{
														path = "";
													}
												}
												else
												{
													path = "";
												}
											}
										}
									}
									// Modes 120, 121, 2012 and 2013 show the item itself when
									// af(entry.e, "[\\] ") is not 1. Mode 120 returns the folder
									// chosen earlier. The others return d when it has an image
									// ending or p is "upnppicture", and "upnppicture" rows are
									// downloaded.
									if (mode == 120 || mode == 121 || mode == 2012 || mode == 2013)
									{
										if (StringHelper.af(entry.e, "[\\] ") != 1)
										{
											if (mode == 120)
											{
												path = imageFolder;
											}
											else
											{
												string ending = StringHelper.@as(StringHelper.aj(entry.d), 4);
												if (TextCompare.a(ending, ".png", false) == 0 || TextCompare.a(ending, "jpeg", false) == 0 || TextCompare.a(ending, ".bmp", false) == 0 || TextCompare.a(ending, ".jpg", false) == 0 || TextCompare.a(ending, gifExt, false) == 0)
												{
													path = entry.d;
												}
												else if (TextCompare.a(entry.p, "upnppicture", false) == 0)
												{
													path = entry.d;
												}
											}
											if (TextCompare.a(entry.p, "upnppicture", false) == 0)
											{
												WebClient pictureClient = new WebClient();
												try
												{
													// Any old TempPicture files are passed to
													// FileCache.cgi first, and errors there are ignored.
													if (am(GetTempWorkingDirectory() + "\\TempPicture.png"))
													{
														FileCache.cgi(GetTempWorkingDirectory() + "\\TempPicture.png");
													}
													if (am(GetTempWorkingDirectory() + "\\TempPicture.jpg"))
													{
														FileCache.cgi(GetTempWorkingDirectory() + "\\TempPicture.jpg");
													}
												}
												catch (Exception)
												{
												}
												// The download is saved as TempPicture.jpg and must
												// load as a Bitmap through ImageTools.a. If that
												// fails it is downloaded again as TempPicture.png
												// and checked the same way; any remaining failure
												// empties path.
												try
												{
													pictureClient.DownloadFile(entry.d, GetTempWorkingDirectory() + "\\TempPicture.jpg");
													try
													{
														Bitmap picture = new Bitmap(GetTempWorkingDirectory() + "\\TempPicture.jpg");
														ImageTools.a(ref picture);
														path = GetTempWorkingDirectory() + "\\TempPicture.jpg";
													}
													catch (Exception)
													{
														pictureClient.DownloadFile(entry.d, GetTempWorkingDirectory() + "\\TempPicture.png");
														try
														{
															Bitmap picture = new Bitmap(GetTempWorkingDirectory() + "\\TempPicture.png");
															ImageTools.a(ref picture);
															path = GetTempWorkingDirectory() + "\\TempPicture.png";
														}
														catch (Exception)
														{
															path = "";
														}
													}
												}
												catch (Exception)
												{
													path = "";
												}
												pictureClient.Dispose();
												AppState2.ad = "";
												AppState2.dl = "";
												if (TextCompare.a(path, "", false) != 0)
												{
													break;
												}
											}
										}
									}
									// Mode 550 discards earlier results and folders. It uses d
									// when it is an image that am accepts, and otherwise p with
									// gif, apng, png or jpg appended.
									if (mode == 550)
									{
										imageFolder = "";
										videoFolder = "";
										path = "";
										if (IsImageFile(entry.d) && am(entry.d))
										{
											path = entry.d;
										}
										if (TextCompare.a(entry.p, "", false) != 0 & TextCompare.a(path, "", false) == 0)
										{
											if (am(entry.p + gifExt))
											{
												path = entry.p + gifExt;
											}
											else if (am(entry.p + apngExt))
											{
												path = entry.p + apngExt;
											}
											else if (am(entry.p + ".png"))
											{
												path = entry.p + ".png";
											}
											else if (am(entry.p + ".jpg"))
											{
												path = entry.p + ".jpg";
											}
											else
											{
												path = "";
											}
										}
									}
									// The logo search runs when a folder is known, nothing has
									// been found, and @as of the folder is not ".zip". logoSearch
									// records the outcome: 0 when the loop was not entered, which
									// leads to the name-based search below; 1 for a hit; 2 when
									// every folder missed.
									if (TextCompare.a(imageFolder, "", false) != 0 & TextCompare.a(path, "", false) == 0 && TextCompare.a(StringHelper.aj(StringHelper.@as(imageFolder, 4)), ".zip", false) != 0)
									{
										int logoSearch = 0;
										// It loops only for p values that bu matches to "-|-*",
										// and not in the w 90002 main-row case. The probe order,
										// named after entry.d, is _TRANS avi, _TRANS mng, flv,
										// mp4, mkv, avs, avi, mpg, mpeg, mng, models, gif, apng,
										// png, jpg.
										while (StringHelper.bu(StringHelper.aj(entry.p), "-|-*") & !(TextCompare.a(entry.r, "", false) != 0 & entry.w == 90002 & TextCompare.a(entry.e, "", false) != 0 & TextCompare.a(entry.e, GameList.i[1].e, false) == 0))
										{
											string video = videoFolder + "\\" + entry.d;
											string image = imageFolder + "\\" + entry.d;
											if (am(video + "_TRANS" + aviExt) && !imagesOnly)
											{
												path = video + "_TRANS" + aviExt;
												isVideo = canPlay;
												isTransparent = true;
											}
											else if (am(video + "_TRANS" + mngExt) && !forcePng && !imagesOnly)
											{
												path = video + "_TRANS" + mngExt;
												isVideo = canPlay;
												isAnimated = canAnimate;
												isTransparent = true;
											}
											else if (am(video + ".flv") && !forcePng && !imagesOnly)
											{
												path = video + ".flv";
												isVideo = canPlay;
											}
											else if (am(video + mp4Ext) && !imagesOnly)
											{
												path = video + mp4Ext;
												isVideo = canPlay;
											}
											else if (am(video + mkvExt) && !imagesOnly)
											{
												path = video + mkvExt;
												isVideo = canPlay;
											}
											else if (am(video + ".avs") && !forcePng && !imagesOnly)
											{
												path = video + ".avs";
												isVideo = canPlay;
											}
											else if (am(video + aviExt) && !imagesOnly)
											{
												path = video + aviExt;
												isVideo = canPlay;
											}
											else if (am(video + mpgExt) && !forcePng && !imagesOnly)
											{
												path = video + mpgExt;
												isVideo = canPlay;
											}
											else if (am(video + mpegExt) && !forcePng && !imagesOnly)
											{
												path = video + mpegExt;
												isVideo = canPlay;
											}
											else if (am(video + mngExt) && !forcePng && !imagesOnly)
											{
												path = video + mngExt;
												isVideo = canPlay;
												isAnimated = canAnimate;
											}
											else if (!forcePng && !noModels && am(image + modelExt) && !imagesOnly)
											{
												path = image + modelExt;
												isModel = true;
											}
											else if (!forcePng && !noModels && am(image + "\\" + entry.d + modelExt) && !imagesOnly)
											{
												path = image + "\\" + entry.d + modelExt;
												isModel = true;
											}
											else if (am(image + gifExt))
											{
												path = image + gifExt;
											}
											else if (am(image + apngExt))
											{
												path = image + apngExt;
											}
											else if (am(image + ".png"))
											{
												path = image + ".png";
											}
											else if (am(image + ".jpg"))
											{
												path = image + ".jpg";
											}
											if (TextCompare.a(path, "", false) != 0)
											{
												logoSearch = 1;
												break;
											}
											// A miss in the theme LOGOS folder moves to the
											// default theme LOGOS, and a miss in theme WHEELLOGOS
											// moves to the default WHEELLOGOS, unless the theme is
											// already the default.
											if (TextCompare.a(path, "", false) == 0 && TextCompare.a(imageFolder, AppState2.bpv + FolderNames.c + "LOGOS", false) == 0 && TextCompare.a(StringHelper.aj(FolderNames.c), StringHelper.aj("\\themes\\Default - Default\\media"), false) != 0 && TextCompare.a(StringHelper.aj(imageFolder), StringHelper.aj(AppState2.bpv + "\\themes\\Default - Default\\media\\LOGOS"), false) != 0)
											{
												imageFolder = AppState2.bpv + "\\themes\\Default - Default\\MEDIA\\LOGOS";
												videoFolder = imageFolder;
											}
											else if (TextCompare.a(path, "", false) == 0 && TextCompare.a(imageFolder, AppState2.bpv + FolderNames.c + "WHEELLOGOS", false) == 0 && TextCompare.a(StringHelper.aj(FolderNames.c), StringHelper.aj("\\themes\\Default - Default\\media"), false) != 0 && TextCompare.a(StringHelper.aj(imageFolder), StringHelper.aj(AppState2.bpv + "\\themes\\Default - Default\\media\\LOGOS"), false) != 0)
											{
												imageFolder = AppState2.bpv + "\\themes\\Default - Default\\MEDIA\\WHEELLOGOS";
												videoFolder = imageFolder;
											}
											else
											{
												// Any other miss ends the loop with logoSearch 2.
												// The exception is a miss in the default WHEELLOGOS
												// folder, which moves to the default LOGOS folder
												// for one more pass.
												if (TextCompare.a(path, "", false) != 0 || TextCompare.a(imageFolder, AppState2.bpv + "\\themes\\Default - Default\\media\\WHEELLOGOS", false) != 0 || TextCompare.a(StringHelper.aj(imageFolder), StringHelper.aj(AppState2.bpv + "\\themes\\Default - Default\\media\\LOGOS"), false) == 0)
												{
													logoSearch = 2;
													break;
												}
												imageFolder = AppState2.bpv + "\\themes\\Default - Default\\MEDIA\\LOGOS";
												videoFolder = imageFolder;
											}
										}
										if (logoSearch == 1)
										{
											break;
										}
										// After a full miss, wheel requests whose p bv matches to
										// "-|-emu*" or "-|-last*" fall back to an emus wheel logo:
										// theme apng, theme png, default apng, then the default
										// png without an am check.
										if (logoSearch == 2)
										{
											if (TextCompare.a(path, "", false) == 0 & useWheel & (StringHelper.bv(StringHelper.aj(entry.p), "-|-emu*") | StringHelper.bv(StringHelper.aj(entry.p), "-|-last*")))
											{
												path = AppState2.bpv + FolderNames.c + "WHEELLOGOS\\emus.apng";
												if (!am(path))
												{
													path = AppState2.bpv + FolderNames.c + "WHEELLOGOS\\emus.png";
													if (!am(path))
													{
														path = AppState2.bpv + "\\themes\\Default - Default\\MEDIA\\WHEELLOGOS\\emus.apng";
														if (!am(path))
														{
															path = AppState2.bpv + "\\themes\\Default - Default\\MEDIA\\WHEELLOGOS\\emus.png";
														}
													}
												}
												break;
											}
										}
										else if (TextCompare.a(entry.t, "CONTROLS", false) == 0 && am(imageFolder))
										{
											path = imageFolder;
										}
										else if (TextCompare.a(entry.t, "INSTRUCTIONS", false) == 0 && am(imageFolder))
										{
											path = imageFolder;
										}
										else
										{
											// The name-based search runs when the logo loop was
											// not entered. It normalises d for emulator rows,
											// tries snap videos, then tries videos, models and
											// images named after d, then after r, o and p.
											if (systemIndex >= 0 & systemIndex <= StringHelper.bj(Launcher.Games))
											{
												// For emulator rows on a system with p set, outside
												// sx 1001, 1003 and 1004, entry.d is shortened with
												// ap at its first "(" and then its first "[" when af
												// places them past 1, then passed through
												// MediaHelper.d. The rewritten d stays in the row
												// for every later probe and for the retry.
												if (((TextCompare.a(entry.s, "[EMU]", false) == 0 || GameList.t[AppState2.sx].a || AppState2.sx == 20 || AppState2.sx == 21) && (TextCompare.a(entry.d, "", false) != 0 && TextCompare.a(path, "", false) == 0) && TextCompare.a(entry.s, "[MAME]", false) != 0) & Launcher.Games[systemIndex].p & AppState2.sx != 1001 & AppState2.sx != 1003 & AppState2.sx != 1004)
												{
													if (StringHelper.af(entry.d, "(") > 1)
													{
														entry.d = StringHelper.ay(StringHelper.ap(entry.d, 1, StringHelper.af(entry.d, "(") - 1));
													}
													if (StringHelper.af(entry.d, "[") > 1)
													{
														entry.d = StringHelper.ay(StringHelper.ap(entry.d, 1, StringHelper.af(entry.d, "[") - 1));
													}
													entry.d = MediaHelper.d(entry.d);
												}
												// A text-marker row in the w 90002 main-row case
												// takes its name from entry.r and is normalised the
												// same way.
												if (StringHelper.bu(StringHelper.aj(entry.d), "||text|*") || TextCompare.a(entry.d, "---TEXT---", false) == 0)
												{
													if (TextCompare.a(entry.r, "", false) != 0 & entry.w == 90002 & TextCompare.a(entry.e, "", false) != 0 & TextCompare.a(entry.e, GameList.i[1].e, false) == 0 & AppState2.ok == 1 & Launcher.Games[systemIndex].p & (AppState2.sx == 1001 || AppState2.sx == 1003 || AppState2.sx == 1004))
													{
														entry.d = entry.r;
														if (StringHelper.af(entry.d, "(") > 1)
														{
															entry.d = StringHelper.ay(StringHelper.ap(entry.d, 1, StringHelper.af(entry.d, "(") - 1));
														}
														if (StringHelper.af(entry.d, "[") > 1)
														{
															entry.d = StringHelper.ay(StringHelper.ap(entry.d, 1, StringHelper.af(entry.d, "[") - 1));
														}
														entry.d = MediaHelper.d(entry.d);
													}
												}
											}
											// System snap videos need snapFolder, which only the
											// emulator category switch sets, and follow the same
											// skip rules as the other snap searches. A hit ends
											// the lookup.
											if ((!forcePng && !imagesOnly) & !useTitle & !useWheel & TextCompare.a(snapFolder, "", false) != 0)
											{
												bool skipSnap = false;
												switch (mode)
												{
												case 1:
												case 3:
												case 5:
												case 7:
												case 8:
												case 10:
												case 12:
												case 13:
												case 14:
												case 15:
												case 16:
												case 17:
												case 18:
												case 25:
												case 29:
												case 60:
												case 110:
												case 111:
												case 113:
												case 117:
												case 130:
												case 131:
												case 132:
												case 133:
												case 134:
												case 135:
												case 221:
												case 225:
												case 227:
												case 229:
												case 304:
												case 399:
												case 500:
												case 501:
												case 503:
												case 504:
												case 570:
												case 571:
												case 572:
												case 573:
												case 574:
												case 575:
												case 576:
												case 601:
												case 1001:
												case 1002:
												case 1003:
												case 1004:
												case 1005:
												case 2010:
												case 2014:
												case 2020:
												case 2221:
												case 2225:
												case 2227:
													skipSnap = true;
													break;
												default:
													if (mode >= 3200 & mode <= 3500)
													{
														skipSnap = true;
													}
													break;
												}
												if (TextCompare.a(StringHelper.ar(GameList.i[1].d, " ", ""), "", false) == 0 & AppState2.sx != 2011)
												{
													skipSnap = true;
												}
												if (!AppSettings.y & AppState2.sx != 2011)
												{
													skipSnap = true;
												}
												if (skipSnaps)
												{
													skipSnap = true;
												}
												if (!skipSnap)
												{
													// Launcher.LogText records d, the system's co, cp
													// and an fields, and g, joined by "||".
													Launcher.LogText = entry.d + "||" + Launcher.Games[systemIndex].co + "||" + Launcher.Games[systemIndex].cp + "||" + Launcher.Games[systemIndex].an + "||" + "||" + entry.g;
													if (!MediaPaths.bo)
													{
														if (am(snapFolder + "\\" + entry.d + mp4Ext) && !imagesOnly)
														{
															path = snapFolder + "\\" + entry.d + mp4Ext;
															isVideo = canPlay;
															isSnapVideo = true;
															break;
														}
														// With AppState2.gb set, the ak(snapFolder, d,
														// "mp4") form is also tried.
														if (AppState2.gb && am(ak(snapFolder, entry.d, "mp4")) && !forcePng && !imagesOnly)
														{
															path = ak(snapFolder, entry.d, "mp4");
															isVideo = canPlay;
															isSnapVideo = true;
															break;
														}
													}
												}
											}
											// Video and model hits named after d end the lookup at
											// once. flv and still-image hits fall through to the
											// check after this block, which also ends it.
											string video = videoFolder + "\\" + entry.d;
											string image = imageFolder + "\\" + entry.d;
											if (am(video + ".flv") && !forcePng && !imagesOnly)
											{
												path = video + ".flv";
												isVideo = canPlay;
											}
											else
											{
												if (am(video + mp4Ext) && !imagesOnly)
												{
													path = video + mp4Ext;
													isVideo = canPlay;
													break;
												}
												if (am(video + mkvExt) && !imagesOnly)
												{
													path = video + mkvExt;
													isVideo = canPlay;
													break;
												}
												if (am(video + ".avs") && !forcePng && !imagesOnly)
												{
													path = video + ".avs";
													isVideo = canPlay;
													break;
												}
												if (am(video + aviExt) && !imagesOnly)
												{
													path = video + aviExt;
													isVideo = canPlay;
													break;
												}
												if (am(video + mpgExt) && !forcePng && !imagesOnly)
												{
													path = video + mpgExt;
													isVideo = canPlay;
													break;
												}
												if (am(video + mngExt) && !forcePng && !imagesOnly)
												{
													path = video + mngExt;
													isVideo = canPlay;
													isAnimated = canAnimate;
													break;
												}
												// Here the nested model form is tried before the
												// flat one, the reverse of the other chains.
												if (!forcePng && !noModels && am(image + "\\" + entry.d + modelExt) && !imagesOnly)
												{
													path = image + "\\" + entry.d + modelExt;
													isModel = true;
													break;
												}
												if (!forcePng && !noModels && am(image + modelExt) && !imagesOnly)
												{
													path = image + modelExt;
													isModel = true;
													break;
												}
												if (am(image + gifExt))
												{
													path = image + gifExt;
												}
												else if (am(image + apngExt))
												{
													path = image + apngExt;
												}
												else if (am(image + ".png"))
												{
													path = image + ".png";
												}
												else if (am(image + ".jpg"))
												{
													path = image + ".jpg";
												}
												else if (AppState2.gb)
												{
													if (TextCompare.a(entry.s, "[EMU]", false) == 0 || GameList.t[AppState2.sx].a || AppState2.sx == 20 || AppState2.sx == 1001 || AppState2.sx == 1003 || AppState2.sx == 1004 || AppState2.sx == 40 || AppState2.sx == 0 || AppState2.sx == 21)
													{
														if (TextCompare.a(entry.d, "", false) != 0 && TextCompare.a(path, "", false) == 0 && TextCompare.a(entry.s, "[MAME]", false) != 0)
														{
															if (am(ak(videoFolder, entry.d, "avi")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.d, "avi");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.d, "mpg")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.d, "mpg");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.d, "flv")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.d, "flv");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.d, "mp4")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.d, "mp4");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.d, "avs")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.d, "avs");
																isVideo = canPlay;
															}
															else if (am(ak(imageFolder, entry.d, "apng")))
															{
																path = ak(imageFolder, entry.d, "apng");
															}
															else if (am(ak(imageFolder, entry.d, "png")))
															{
																path = ak(imageFolder, entry.d, "png");
															}
															else if (am(ak(imageFolder, entry.d, "jpg")))
															{
																path = ak(imageFolder, entry.d, "jpg");
															}
														}
													}
												}
												// When nothing named after d was found, the same
												// chain is tried with entry.r.
												if (TextCompare.a(entry.r, "", false) != 0 && TextCompare.a(path, "", false) == 0)
												{
													string romVideo = videoFolder + "\\" + entry.r;
													string romImage = imageFolder + "\\" + entry.r;
													if (am(romVideo + ".flv") && !forcePng && !imagesOnly)
													{
														path = romVideo + ".flv";
														isVideo = canPlay;
													}
													else if (am(romVideo + mp4Ext) && !imagesOnly)
													{
														path = romVideo + mp4Ext;
														isVideo = canPlay;
													}
													else if (am(romVideo + mkvExt) && !imagesOnly)
													{
														path = romVideo + mkvExt;
														isVideo = canPlay;
													}
													else if (am(romVideo + ".avs") && !forcePng && !imagesOnly)
													{
														path = romVideo + ".avs";
														isVideo = canPlay;
													}
													else if (am(romVideo + aviExt) && !imagesOnly)
													{
														path = romVideo + aviExt;
														isVideo = canPlay;
													}
													else if (am(romVideo + mpgExt) && !forcePng && !imagesOnly)
													{
														path = romVideo + mpgExt;
														isVideo = canPlay;
													}
													else if (am(romVideo + mngExt) && !forcePng && !imagesOnly)
													{
														path = romVideo + mngExt;
														isVideo = canPlay;
														isAnimated = canAnimate;
													}
													else if (am(romImage + gifExt))
													{
														path = romImage + gifExt;
													}
													else if (am(romImage + apngExt))
													{
														path = romImage + apngExt;
													}
													else if (am(romImage + ".png"))
													{
														path = romImage + ".png";
													}
													else if (am(romImage + ".jpg"))
													{
														path = romImage + ".jpg";
													}
													else if (AppState2.gb)
													{
														if (TextCompare.a(entry.s, "[EMU]", false) == 0 || GameList.t[AppState2.sx].a || AppState2.sx == 20 || AppState2.sx == 0 || AppState2.sx == 40 || AppState2.sx == 21)
														{
															if (am(ak(videoFolder, entry.r, "avi")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.r, "avi");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.r, "mpg")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.r, "mpg");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.r, "flv")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.r, "flv");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.r, "mp4")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.r, "mp4");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.r, "avs")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.r, "avs");
																isVideo = canPlay;
															}
															else if (am(ak(imageFolder, entry.r, "apng")))
															{
																path = ak(imageFolder, entry.r, "apng");
															}
															else if (am(ak(imageFolder, entry.r, "png")))
															{
																path = ak(imageFolder, entry.r, "png");
															}
															else if (am(ak(imageFolder, entry.r, "jpg")))
															{
																path = ak(imageFolder, entry.r, "jpg");
															}
														}
													}
												}
											}
										}
										// Any result so far ends the lookup.
										if (TextCompare.a(path, "", false) != 0)
										{
											break;
										}
										// Outside the emulator modes, and always for [MAME] rows,
										// an image named after entry.o is tried: apng, png, jpg,
										// then a nested model.
										if (mode != 20 && mode != 21 && mode != 1001 && mode != 1003 && mode != 1004 || TextCompare.a(entry.s, "[MAME]", false) == 0)
										{
											if (TextCompare.a(entry.o, "", false) != 0)
											{
												string other = imageFolder + "\\" + entry.o;
												if (am(other + apngExt))
												{
													path = other + apngExt;
												}
												else if (am(other + ".png"))
												{
													path = other + ".png";
												}
												else if (am(other + ".jpg"))
												{
													path = other + ".jpg";
												}
												else if (!forcePng && !noModels && am(other + "\\" + entry.o + modelExt) && !imagesOnly)
												{
													path = other + "\\" + entry.o + modelExt;
													isModel = true;
												}
											}
										}
										// Emulator rows other than [MAME] finally try names from
										// entry.p, with the same chain as for d and r.
										if (TextCompare.a(path, "", false) == 0 && TextCompare.a(entry.s, "[MAME]", false) != 0)
										{
											if (mode == 20 || mode == 21 || mode == 222 || mode == 227 || mode == 224 || mode == 226 || mode == 2222 || mode == 2227 || mode == 2228 || mode == 228 || mode == 2224 || mode == 2226 || mode == 220 || mode == 2220 || mode == 1003 || mode == 1004 || mode == 1001 || TextCompare.a(entry.s, "[EMU]", false) == 0)
											{
												if (TextCompare.a(entry.p, "", false) != 0)
												{
													string platformVideo = videoFolder + "\\" + entry.p;
													string platformImage = imageFolder + "\\" + entry.p;
													if (am(platformVideo + ".flv") && !forcePng && !imagesOnly)
													{
														path = platformVideo + ".flv";
														isVideo = canPlay;
													}
													else if (am(platformVideo + mp4Ext) && !imagesOnly)
													{
														path = platformVideo + mp4Ext;
														isVideo = canPlay;
													}
													else if (am(platformVideo + mkvExt) && !imagesOnly)
													{
														path = platformVideo + mkvExt;
														isVideo = canPlay;
													}
													else if (am(platformVideo + ".avs") && !forcePng && !imagesOnly)
													{
														path = platformVideo + ".avs";
														isVideo = canPlay;
													}
													else if (am(platformVideo + aviExt) && !imagesOnly)
													{
														path = platformVideo + aviExt;
														isVideo = canPlay;
													}
													else if (am(platformVideo + mpgExt) && !forcePng && !imagesOnly)
													{
														path = platformVideo + mpgExt;
														isVideo = canPlay;
													}
													else if (am(platformVideo + mngExt) && !forcePng && !imagesOnly)
													{
														path = platformVideo + mngExt;
														isVideo = canPlay;
														isAnimated = canAnimate;
													}
													else if (am(platformImage + gifExt))
													{
														path = platformImage + gifExt;
													}
													else if (am(platformImage + apngExt))
													{
														path = platformImage + apngExt;
													}
													else if (am(platformImage + ".png"))
													{
														path = platformImage + ".png";
													}
													else if (am(platformImage + ".jpg"))
													{
														path = platformImage + ".jpg";
													}
													else if (AppState2.gb)
													{
														if (TextCompare.a(entry.s, "[EMU]", false) == 0 || GameList.t[AppState2.sx].a || AppState2.sx == 20 || AppState2.sx == 0 || AppState2.sx == 40 || AppState2.sx == 21)
														{
															if (am(ak(videoFolder, entry.p, "avi")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.p, "avi");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.p, "mpg")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.p, "mpg");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.p, "flv")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.p, "flv");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.p, "mp4")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.p, "mp4");
																isVideo = canPlay;
															}
															else if (am(ak(videoFolder, entry.p, "avs")) && !forcePng && !imagesOnly)
															{
																path = ak(videoFolder, entry.p, "avs");
																isVideo = canPlay;
															}
															else if (am(ak(imageFolder, entry.p, "apng")))
															{
																path = ak(imageFolder, entry.p, "apng");
															}
															else if (am(ak(imageFolder, entry.p, "png")))
															{
																path = ak(imageFolder, entry.p, "png");
															}
															else if (am(ak(imageFolder, entry.p, "jpg")))
															{
																path = ak(imageFolder, entry.p, "jpg");
															}
														}
													}
												}
											}
										}
									}
								}
							}
							// Reached only when no branch broke out of the do block.
							reachedEnd = true;
						}
						while (false);
					}
					catch (Exception ex)
					{
						// A failure anywhere in the search passes the message and stack trace to
						// FileCache.h and empties the result. The stream fallback and the retry
						// can still run afterwards.
						FileCache.h(ex.Message);
						FileCache.h(ex.StackTrace);
						path = "";
						reachedEnd = true;
					}
					// clearResult also cancels the retry.
					if (clearResult)
					{
						break;
					}
					// For "videostream" rows where the full search found nothing, a d with an
					// "http" or "https:" prefix, or else such a p, is returned as a video stream.
					if (reachedEnd && TextCompare.a(path, "", false) == 0 & TextCompare.a(entry.s, "videostream", false) == 0)
					{
						if (StringHelper.af(StringHelper.aj(entry.d), "http") == 1 | StringHelper.af(StringHelper.aj(entry.d), "https:") == 1)
						{
							path = entry.d;
							isVideo = canPlay;
						}
						else if (StringHelper.af(StringHelper.aj(entry.p), "http") == 1 | StringHelper.af(StringHelper.aj(entry.p), "https:") == 1)
						{
							path = entry.p;
							isVideo = canPlay;
						}
					}
				}
				// For emulator-style rows other than [MAME], a retry runs once when all of these
				// hold: nothing was found, the system's bx is non-empty with at least one of bz,
				// ca and cb, and no retry has run yet. This test matches the category switch's
				// test except that it ignores useWheel.
				bool restart = false;
				if (TextCompare.a(entry.s, "[EMU]", false) == 0 && TextCompare.a(entry.p, "-|-Last-|-", false) == 0 || (mode == 20 || mode == 21 || mode == 2226 || mode == 2224 || mode == 2222 || mode == 2227 || mode == 228 || mode == 2228 || mode == 226 || mode == 224 || mode == 222 || mode == 227 || mode == 220 || mode == 2220 || mode == 1003 || mode == 1004 || mode == 1001 || TextCompare.a(entry.s, "[EMU]", false) == 0))
				{
					if (TextCompare.a(entry.s, "[MAME]", false) != 0 && TextCompare.a(path, "", false) == 0 & TextCompare.a(Launcher.Games[systemIndex].bx, "", false) != 0 & (TextCompare.a(Launcher.Games[systemIndex].bz, "", false) != 0 | TextCompare.a(Launcher.Games[systemIndex].ca, "", false) != 0 | TextCompare.a(Launcher.Games[systemIndex].cb, "", false) != 0) & !retried)
					{
						retried = true;
						// In modes 1001, 1003 and 1004 the new d is GameList.q.e with ar applied
						// to ": " and " - ", unless entry.t is OTHERSYS or d already equals it.
						// Other modes derive the new d from entry.e the same way.
						if (mode == 1001 || mode == 1003 || mode == 1004)
						{
							if (TextCompare.a(entry.t, "OTHERSYS", false) != 0 && TextCompare.a(entry.d, StringHelper.ar(GameList.q.e, ": ", " - "), false) != 0)
							{
								entry.d = StringHelper.ar(GameList.q.e, ": ", " - ");
								restart = true;
							}
						}
						else
						{
							entry.d = StringHelper.ar(entry.e, ": ", " - ");
							restart = true;
						}
						if (restart)
						{
							// r and p take the same value, so the d, r and p probes all use the
							// new name.
							entry.r = entry.d;
							entry.p = entry.d;
						}
					}
				}
				if (!restart)
				{
					break;
				}
				// runLookup is set even where it started off, such as the sx 670 remote branch or
				// sx 25, 132 and 601.
				runLookup = true;
			}
			// clearResult blanks any path, including a seeded one that a branch left in place.
			if (clearResult)
			{
				path = "";
			}
			// The system default fallback applies only to an empty result, including one emptied
			// just above.
			if (TextCompare.a(fallbackPath, "", false) != 0 & TextCompare.a(path, "", false) == 0)
			{
				path = fallbackPath;
				isVideo = fallbackIsVideo;
			}
			// Unless ignoreState is set, the result and flags are published for the rest of the
			// program. MediaPaths.bl keeps its old value when the result was cleared.
			if (!ignoreState)
			{
				if (!clearResult)
				{
					MediaPaths.bl = mediaFolder;
				}
				AppState2.ke = isAnimated;
				MediaPaths.bk = isVideo;
				MediaPaths.bhx = isSnapVideo;
				MediaPaths.bp = isModel;
				MediaPaths.ch = path;
				MediaPaths.bw = isTransparent;
			}
			return path;
		}
		catch (Exception)
		{
			// An exception outside the search's own catch, such as in the setup or the retry
			// block, returns "" without publishing any state.
			return "";
		}
	}
}
