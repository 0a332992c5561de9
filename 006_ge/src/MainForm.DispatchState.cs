/*
 * DispatchState prepares the front end for the screen stored in AppState.CurrentScreen. It first
 * writes a pending launch-list entry (GameList.f) into the selected row and resets shared
 * per-screen state. Then one switch branch picks a backdrop through BackgroundSource and
 * RenderBackdrop and fills GameList.i for that screen. Most branches then either keep the list
 * selection with SaveListSelection or, when MediaPaths.ap is set, take the entry from
 * MediaPaths.aq[MediaPaths.ar] and call LoadSelectedListEntry. Several branches rewrite
 * CurrentScreen, for example 300 and 81–85 to 8, 2239 to 2220 and 1001 to 1003. After the switch
 * the screen and a signature string of the list are recorded in sz and ta, and rd forces te off;
 * the 2239 branch and one path of 551 return before that bookkeeping.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using SlimDX.Direct3D9;
using SlimDX.DirectInput;
using SlimDX.Windows;
using Keyboard = SlimDX.DirectInput.Keyboard;

public partial class MainForm : Form
{
	/// <summary>
	/// The parameter a is only read in cases 60 and 7, where a value of 50 makes the first flag
	/// passed to gm false when the entry comes from MediaPaths; it is never assigned here despite
	/// being passed by ref.
	/// </summary>
	private void DispatchState(ref int a)
	{
		// azg is cleared first, so the caller sees it true only when the 2239 branch or the
		// theme-apply path of 551 sets it and returns.
		azg = false;
		// RuntimeFlags2.y stays false unless the 2011 search branch finishes its cache handling.
		RuntimeFlags2.y = false;
		// The pending entry is written only when RuntimeFlags2.e is on and GameList.f has a
		// non-empty e, d or p. Screens 7, 60 and 1001–1004 are excluded because their branches
		// pass the current row straight to gm, gn or go. The non-short-circuit & evaluates both
		// sides, but neither side has effects.
		if ((RuntimeFlags2.e & (StringCompare.a(GameList.f.e, "", false) != 0 || StringCompare.a(GameList.f.d, "", false) != 0 || StringCompare.a(GameList.f.p, "", false) != 0)) && !(global::AppState.CurrentScreen == 7 || global::AppState.CurrentScreen == 60 || global::AppState.CurrentScreen == 1003 || global::AppState.CurrentScreen == 1004 || global::AppState.CurrentScreen == 1001 || global::AppState.CurrentScreen == 1002))
		{
			MediaPaths.al = -11;
			MediaPaths.ab = -12;
			// Row ol takes the pending entry f before its u field is overwritten on the next
			// lines, so the emulator index in boz takes priority over the one f carried.
			GameList.i[global::AppState.ol] = GameList.f;
			// An index of 0 or below in boz[n].a leaves both the row's u and
			// EmulatorConfig.CurrentIndex unchanged.
			if (RuntimeFlags2.boz[RuntimeFlags2.n].a > 0)
			{
				GameList.i[global::AppState.ol].u = RuntimeFlags2.boz[RuntimeFlags2.n].a;
				EmulatorConfig.CurrentIndex = RuntimeFlags2.boz[RuntimeFlags2.n].a;
			}
			// Only the e text is shown; an entry with only d or p filled is written into the row
			// silently.
			if (StringCompare.a(GameList.f.e, "", false) != 0)
			{
				ShowMessage(GameList.f.e);
			}
		}
		else if (RuntimeFlags2.e && RuntimeFlags2.boz[RuntimeFlags2.n].a > 0)
		{
			// Even when the entry is not written (excluded screen or empty f), the launch list
			// still selects its emulator whenever RuntimeFlags2.e is on and boz[n].a is positive.
			EmulatorConfig.CurrentIndex = RuntimeFlags2.boz[RuntimeFlags2.n].a;
		}
		GameList.i[0].e = "";
		// te starts true for every screen; the default branch and the rd check at the end are the
		// places in this method that turn it off.
		global::AppState.te = true;
		// GameList.w keeps the screen as entered, before any branch rewrites CurrentScreen; for
		// 300 it holds 300 while sz ends up 8.
		GameList.w = global::AppState.CurrentScreen;
		global::AppState.mj = -20;
		// ol must be above 0 and below the value StringUtil.bj returns for GameList.i, so row 0
		// and the boundary row keep their aa text.
		if (global::AppState.ol < StringUtil.bj(GameList.i) && global::AppState.ol > 0)
		{
			GameList.i[global::AppState.ol].aa = "";
		}
		try
		{
			// Every PendingInput entry from 0 up to the bound bj returns gets q cleared; any
			// exception here is swallowed and the project error cleared, so a failure never stops
			// the dispatch.
			int num = StringUtil.bj(PendingInput.i);
			for (int i = 0; i <= num; i++)
			{
				PendingInput.i[i].q = false;
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
		MediaPaths.ch = "";
		// Each case below is one screen number, and a case may set CurrentScreen to another
		// screen; the value written there is what sz and ta record afterwards.
		switch (global::AppState.CurrentScreen)
		{
		// 2239 redirects to 2220 and returns immediately, so sz, ta and the final rd check are
		// skipped and the list for 2220 is not built here; the flags set before returning,
		// including azg, are left for the caller.
		case 2239:
			global::AppState.CurrentScreen = 2220;
			global::AppState.te = true;
			global::AppState.th = true;
			global::AppState.tg = true;
			global::AppState.na = 5;
			global::AppState.mm = true;
			azs = true;
			azg = true;
			return;
		// Screen 50 marks jh as not selected, uses the bak backdrop and hands the rest to bc
		// without touching the list selection.
		case 50:
			global::AppState.jh = BackupEnums.BakSelected.notselected;
			global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
			RenderBackdrop();
			bc();
			break;
		case 29:
			// With a MediaPaths entry only q.d is replaced and rd is set; the list path copies the
			// whole row ol into q first.
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				global::AppState.rd = true;
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				// A rating m outside 1..10 is sent as 0 and leaves rd as it was; for example m = 7
				// sends 7 and sets rd, while m = 0 or m = 11 sends 0.
				if (GameList.i[global::AppState.ol].m <= 0 || GameList.i[global::AppState.ol].m > 10)
				{
					SubmitGameRating(GameList.i[global::AppState.ol].p, GameList.i[global::AppState.ol].d, 0);
				}
				else
				{
					SubmitGameRating(GameList.i[global::AppState.ol].p, GameList.i[global::AppState.ol].d, GameList.i[global::AppState.ol].m);
					global::AppState.rd = true;
				}
				// Only the list path saves the selection; the MediaPaths path neither saves nor
				// loads it in this screen.
				SaveListSelection();
			}
			break;
		// Screens 570 through 576 run identical code: video backdrop, then either q.d from the
		// MediaPaths entry plus LoadSelectedListEntry, or a copy of row ol into q plus
		// SaveListSelection. A change to one of these seven cases must be repeated in the other
		// six.
		case 573:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.video;
			RenderBackdrop();
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				LoadSelectedListEntry();
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				SaveListSelection();
			}
			break;
		case 575:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.video;
			RenderBackdrop();
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				LoadSelectedListEntry();
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				SaveListSelection();
			}
			break;
		case 574:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.video;
			RenderBackdrop();
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				LoadSelectedListEntry();
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				SaveListSelection();
			}
			break;
		case 571:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.video;
			RenderBackdrop();
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				LoadSelectedListEntry();
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				SaveListSelection();
			}
			break;
		case 572:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.video;
			RenderBackdrop();
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				LoadSelectedListEntry();
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				SaveListSelection();
			}
			break;
		case 570:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.video;
			RenderBackdrop();
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				LoadSelectedListEntry();
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				SaveListSelection();
			}
			break;
		case 576:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.video;
			RenderBackdrop();
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				LoadSelectedListEntry();
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				SaveListSelection();
			}
			break;
		// 10 and 110 share one call; the argument is "Jukebox" for 10 and "Karaoke" for every
		// other screen that reaches here, which can only be 110.
		case 10:
		case 110:
			LoadSongList(global::AppState.CurrentScreen == 10 ? "Jukebox" : "Karaoke");
			break;
		// The ebook screen opens the chosen book with ci before the selection is saved or loaded,
		// so ci sees the same path that was just stored in q or q.d.
		case 2020:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.ebooks;
			RenderBackdrop();
			// The book opens once, here: no held confirm repeats ci while the fade its guard waits for runs down.
			RuntimeFlags2.t = -0.5;
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				ci(MediaPaths.aq[MediaPaths.ar].q);
				LoadSelectedListEntry();
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				ci(GameList.i[global::AppState.ol].d);
				SaveListSelection();
			}
			break;
		// Screens 40 and 120 rebuild their own libraries through LoadMovieLibrary and LoadPictures
		// and do not save or load the selection here.
		case 40:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.video;
			RenderBackdrop();
			LoadMovieLibrary();
			break;
		case 120:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.pictures;
			RenderBackdrop();
			LoadPictures();
			break;
		// Screen 131 records the chosen station with SetFavoriteEntry, taking t and q from the
		// MediaPaths entry or p and d from row ol. Unlike 130, its list path does not copy the row
		// into q.
		case 131:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.radio;
			RenderBackdrop();
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				SetFavoriteEntry(MediaPaths.aq[MediaPaths.ar].t, MediaPaths.aq[MediaPaths.ar].q);
				LoadSelectedListEntry();
			}
			else
			{
				SetFavoriteEntry(GameList.i[global::AppState.ol].p, GameList.i[global::AppState.ol].d);
				SaveListSelection();
			}
			break;
		// Screen 134 only lists stations; no entry is taken from the list or from MediaPaths.
		case 134:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.radio;
			RenderBackdrop();
			ListRadioStations(false);
			break;
		// gw runs after q (or q.d) has been set in both paths, so it works on the entry the user
		// chose.
		case 130:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.radio;
			RenderBackdrop();
			if (MediaPaths.ap)
			{
				GameList.q.d = MediaPaths.aq[MediaPaths.ar].q;
				gw();
				LoadSelectedListEntry();
			}
			else
			{
				GameList.q = GameList.i[global::AppState.ol];
				gw();
				SaveListSelection();
			}
			break;
		// The two search paths below differ in three ways: the MediaPaths path takes the search
		// text rl from aq[ar].n, while the other keeps the rl typed earlier, and they end with
		// LoadSelectedListEntry and SaveListSelection respectively. TryStartWorker and StopWorker
		// bracket the cache work in both paths.
		case 2011:
			if (MediaPaths.ap)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.search;
				global::AppState.qd = true;
				RenderBackdrop();
				TryStartWorker();
				global::AppState.rl = MediaPaths.aq[MediaPaths.ar].n;
				// StringUtil.ay is applied and a space appended before the cache name is built, so
				// the file name depends on ProcessLauncher.c of the padded text; for example "pac"
				// becomes "pac " before c sees it.
				global::AppState.rl = StringUtil.ay(global::AppState.rl) + " ";
				global::AppState.rn = StringUtil.ai(global::AppState.rl);
				try
				{
					// If the cache file AppPath\DATA\Search_Games_Cache_<c(rl)>_.searchcache
					// exists (Logger.cgn), hv reads it. Otherwise ps builds the results and hy
					// writes them under the same name.
					if (Logger.cgn(global::AppState.AppPath + "\\DATA\\Search_Games_Cache_" + ProcessLauncher.c(global::AppState.rl) + "_.searchcache"))
					{
						hv(global::AppState.AppPath + "\\DATA\\Search_Games_Cache_" + ProcessLauncher.c(global::AppState.rl) + "_.searchcache");
					}
					else
					{
						ps();
						hy(global::AppState.AppPath + "\\DATA\\Search_Games_Cache_" + ProcessLauncher.c(global::AppState.rl) + "_.searchcache");
					}
				}
				catch (Exception ex)
				{
					// After any failure ps and hy are retried, each in its own try, so an
					// exception from ps still lets hy run; every error is discarded.
					ProjectData.SetProjectError(ex);
					try
					{
						ps();
					}
					catch (Exception ex2)
					{
						ProjectData.SetProjectError(ex2);
						ProjectData.ClearProjectError();
					}
					try
					{
						hy(global::AppState.AppPath + "\\DATA\\Search_Games_Cache_" + ProcessLauncher.c(global::AppState.rl) + "_.searchcache");
					}
					catch (Exception ex3)
					{
						ProjectData.SetProjectError(ex3);
						ProjectData.ClearProjectError();
					}
					ProjectData.ClearProjectError();
				}
				// y is set only after the cache step, whether that step succeeded or not.
				RuntimeFlags2.y = true;
				StopWorker();
				LoadSelectedListEntry();
			}
			else
			{
				// Same sequence as the MediaPaths path above, using the rl already held in
				// AppState.
				global::AppState.BackgroundSource = BackupEnums.BakSelected.search;
				global::AppState.qd = true;
				RenderBackdrop();
				TryStartWorker();
				global::AppState.rl = StringUtil.ay(global::AppState.rl) + " ";
				global::AppState.rn = StringUtil.ai(global::AppState.rl);
				try
				{
					if (Logger.cgn(global::AppState.AppPath + "\\DATA\\Search_Games_Cache_" + ProcessLauncher.c(global::AppState.rl) + "_.searchcache"))
					{
						hv(global::AppState.AppPath + "\\DATA\\Search_Games_Cache_" + ProcessLauncher.c(global::AppState.rl) + "_.searchcache");
					}
					else
					{
						ps();
						hy(global::AppState.AppPath + "\\DATA\\Search_Games_Cache_" + ProcessLauncher.c(global::AppState.rl) + "_.searchcache");
					}
				}
				catch (Exception ex4)
				{
					ProjectData.SetProjectError(ex4);
					try
					{
						ps();
					}
					catch (Exception ex5)
					{
						ProjectData.SetProjectError(ex5);
						ProjectData.ClearProjectError();
					}
					try
					{
						hy(global::AppState.AppPath + "\\DATA\\Search_Games_Cache_" + ProcessLauncher.c(global::AppState.rl) + "_.searchcache");
					}
					catch (Exception ex6)
					{
						ProjectData.SetProjectError(ex6);
						ProjectData.ClearProjectError();
					}
					ProjectData.ClearProjectError();
				}
				RuntimeFlags2.y = true;
				StopWorker();
				SaveListSelection();
			}
			break;
		// The search entry screen clears the list and saves the selection before it writes its
		// single row, so row 1 holds only the search prompt (text ca, p "-|-SEARCH-|-", d
		// "search"). ListCount is not changed here.
		case 2010:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.search;
			global::AppState.qd = true;
			RenderBackdrop();
			GameList.ClearGameList();
			SaveListSelection();
			global::AppState.ps = 2;
			GameList.i[1].e = Resources.AppSettings.ca;
			GameList.i[1].p = "-|-SEARCH-|-";
			GameList.i[1].d = "search";
			// AppState.ps ends as 2, or as 1 when the entry came from MediaPaths.
			if (MediaPaths.ap)
			{
				global::AppState.ps = 1;
			}
			break;
		// Any exception from al(true) is swallowed; th and rd are set whether al succeeded or not,
		// and rd then turns te off at the end.
		case 341:
			try
			{
				al(true);
			}
			catch (Exception ex7)
			{
				ProjectData.SetProjectError(ex7);
				ProjectData.ClearProjectError();
			}
			global::AppState.th = true;
			global::AppState.rd = true;
			break;
		// Screen 69 builds no list; it only sets th and rd and clears tg.
		case 69:
			global::AppState.th = true;
			global::AppState.rd = true;
			global::AppState.tg = false;
			break;
		// 300 loads gp(0) and then becomes screen 8, so sz and ta record 8; this path does not
		// save or load the selection.
		case 300:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			RenderBackdrop();
			gp(0);
			global::AppState.CurrentScreen = 8;
			break;
		// Screens 20, 220 and 304 share one body, and flag ends true on every path, so StopWorker
		// always pairs with the TryStartWorker call. Screen 304 keeps the Start backdrop and uses
		// nd; 20 and 220 call sj, use the emu backdrop and call cm(true, index).
		case 20:
		case 220:
		case 304:
		{
			bool flag = true;
			TryStartWorker();
			// When aop is false, TryStart(false) runs first; the bx check in the else branch does
			// not change flag, which is already true.
			if (!aop)
			{
				TryStart(false);
				flag = true;
			}
			else if (StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].bx, "", false) == 0)
			{
				flag = true;
			}
			if (global::AppState.CurrentScreen != 304)
			{
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			}
			if (!MediaPaths.ap)
			{
				if (global::AppState.CurrentScreen == 304)
				{
					nd(EmulatorConfig.CurrentIndex);
				}
				else
				{
					cm(true, EmulatorConfig.CurrentIndex);
				}
				SaveListSelection();
				// An emulator with cx set for which cr(CurrentIndex) holds also saves the
				// selection again, sets mm, th and tg, calls RefreshViewDefault and clears te;
				// screen 304 never takes this path.
				if (global::AppState.CurrentScreen != 304 && EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cx && cr(EmulatorConfig.CurrentIndex))
				{
					global::AppState.te = false;
					SaveListSelection();
					global::AppState.mm = true;
					RefreshViewDefault();
					global::AppState.th = true;
					global::AppState.tg = true;
				}
			}
			else
			{
				if (global::AppState.CurrentScreen == 304)
				{
					// On 304 with a MediaPaths entry, MediaType always ends as "EMUERR" before nd
					// runs with the entry's emulator index z.
					if (StringCompare.a(global::AppState.MediaType, "EMUERR", false) != 0)
					{
						global::AppState.MediaType = "EMUERR";
					}
					nd(MediaPaths.aq[MediaPaths.ar].z);
				}
				else
				{
					cm(true, MediaPaths.aq[MediaPaths.ar].z);
				}
				LoadSelectedListEntry();
				// Here cx is read from the entry's emulator aq[ar].z, while cr is called with
				// CurrentIndex.
				if (global::AppState.CurrentScreen != 304 && EmulatorConfig.Emulators[MediaPaths.aq[MediaPaths.ar].z].cx && cr(EmulatorConfig.CurrentIndex))
				{
					global::AppState.te = false;
					SaveListSelection();
					global::AppState.mm = true;
					RefreshViewDefault();
					global::AppState.th = true;
					global::AppState.tg = true;
				}
			}
			if (flag)
			{
				StopWorker();
			}
			// On 20 or 220, an emulator with a non-empty cz and cd false moves the screen to 220
			// and sets aze, so entering 20 can be recorded as 220. The non-short-circuit &
			// evaluates both tests.
			if (global::AppState.CurrentScreen != 304 && (StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cz, "", false) != 0 & !EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cd))
			{
				global::AppState.CurrentScreen = 220;
				aze = true;
			}
			break;
		}
		// 2220 always selects emulator 1 and, since 2220 lies in 2220–2229, the AllGames backdrop.
		// Both paths call co with the same arguments and differ only in how the selection is saved
		// or loaded. num2 is always 1, so StopWorker always runs.
		case 2220:
		{
			TryStartWorker();
			int num2 = 1;
			if (!aop)
			{
				TryStart(false);
			}
			EmulatorConfig.CurrentIndex = 1;
			if (global::AppState.CurrentScreen >= 2220 && global::AppState.CurrentScreen <= 2229)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
			}
			else
			{
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			if (!MediaPaths.ap)
			{
				co(true, EmulatorConfig.CurrentIndex, "", "", "", "", false, false, true, false, true, true);
				SaveListSelection();
			}
			else
			{
				co(true, EmulatorConfig.CurrentIndex, "", "", "", "", false, false, true, false, true, true);
				LoadSelectedListEntry();
			}
			if (num2 != 0)
			{
				StopWorker();
			}
			break;
		}
		// Screens 800 and 801 rebuild the list with BuildGameList and LoadGameList(false). The
		// launch-list override that follows replaces the selection just saved.
		case 800:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.MostPlayed;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.MostPlayed;
			if (!MediaPaths.ap)
			{
				BuildGameList();
				SaveListSelection();
			}
			else
			{
				BuildGameList();
				LoadSelectedListEntry();
			}
			if ((RuntimeFlags2.e | RuntimeFlags2.d) & !MediaPaths.ap)
			{
				// With RuntimeFlags2.e or d on and no MediaPaths entry, ol and nk come from the
				// INTERNAL keys for launch list n, defaulting to 1; for n = 3 these are
				// GLaunchListSelected_3 and GLaunchListTop_3.
				global::AppState.ol = global::AppState.ConfigStore.a("INTERNAL", "GLaunchListSelected_" + RuntimeFlags2.n, 1);
				global::AppState.nk = global::AppState.ConfigStore.a("INTERNAL", "GLaunchListTop_" + RuntimeFlags2.n, 1);
			}
			break;
		case 801:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.LastPlayed;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.LastPlayed;
			if (!MediaPaths.ap)
			{
				LoadGameList(false);
				SaveListSelection();
			}
			else
			{
				LoadGameList(false);
				LoadSelectedListEntry();
			}
			if ((RuntimeFlags2.e | RuntimeFlags2.d) & !MediaPaths.ap)
			{
				global::AppState.ol = global::AppState.ConfigStore.a("INTERNAL", "GLaunchListSelected_" + RuntimeFlags2.n, 1);
				global::AppState.nk = global::AppState.ConfigStore.a("INTERNAL", "GLaunchListTop_" + RuntimeFlags2.n, 1);
			}
			break;
		// The filter screens 222/2222, 224/2224, 226/2226 and 228/2228 share a shape. Each puts
		// the chosen value in one string slot of co: 222 the first, 226 the third, 224 the second,
		// 228 the fourth. The value is d of row ol, or from MediaPaths p, o, m and o respectively.
		// The last co argument is true only for the 2222–2229 variants; screen 2224 gives true,
		// while 224 gives false.
		case 224:
		case 2224:
		{
			bool num3 = global::AppState.CurrentScreen >= 2222 & global::AppState.CurrentScreen <= 2229;
			// Screens 2220–2229 use the AllGames backdrop; the plain 2xx variants call sj and use
			// the emu backdrop, which is written both before and after sj.
			if (global::AppState.CurrentScreen >= 2220 && global::AppState.CurrentScreen <= 2229)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			if (!MediaPaths.ap)
			{
				co(true, EmulatorConfig.CurrentIndex, "", GameList.i[global::AppState.ol].d, "", "", true, false, false, false, true, num3);
				SaveListSelection();
			}
			else
			{
				co(true, EmulatorConfig.CurrentIndex, "", MediaPaths.aq[MediaPaths.ar].o, "", "", true, false, false, false, true, num3);
				LoadSelectedListEntry();
			}
			break;
		}
		case 228:
		case 2228:
		{
			bool num5 = global::AppState.CurrentScreen >= 2222 & global::AppState.CurrentScreen <= 2229;
			if (global::AppState.CurrentScreen >= 2220 && global::AppState.CurrentScreen <= 2229)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			if (!MediaPaths.ap)
			{
				co(true, EmulatorConfig.CurrentIndex, "", "", "", GameList.i[global::AppState.ol].d, true, false, false, false, true, num5);
				SaveListSelection();
			}
			else
			{
				co(true, EmulatorConfig.CurrentIndex, "", "", "", MediaPaths.aq[MediaPaths.ar].o, true, false, false, false, true, num5);
				LoadSelectedListEntry();
			}
			break;
		}
		case 226:
		case 2226:
		{
			bool num4 = global::AppState.CurrentScreen >= 2222 & global::AppState.CurrentScreen <= 2229;
			if (global::AppState.CurrentScreen >= 2220 && global::AppState.CurrentScreen <= 2229)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			if (!MediaPaths.ap)
			{
				co(true, EmulatorConfig.CurrentIndex, "", "", GameList.i[global::AppState.ol].d, "", true, false, false, false, true, num4);
				SaveListSelection();
			}
			else
			{
				co(true, EmulatorConfig.CurrentIndex, "", "", MediaPaths.aq[MediaPaths.ar].m, "", true, false, false, false, true, num4);
				LoadSelectedListEntry();
			}
			break;
		}
		// Screen 229 may switch to the emulator's selection music, then fills the list with hm for
		// CurrentIndex; both paths call hm the same way.
		case 229:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			sj();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			// Selection music starts only when the emulator_<index> setting PlaySelectionMusic
			// parses as true and tp is off. The folder, read with a default for unset values, is
			// used only when it differs from EmulatorConfig.bj and FileHelper.t accepts it.
			// Choosing the same folder again does nothing.
			if (ProcessLauncher.cgb(global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "PlaySelectionMusic", "False")) && !global::AppState.tp)
			{
				bool flag3 = false;
				string text = global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "SelectionMusicFolder", "C\\sdhwsduiwhdiuwhdiuw\\swhiushwiuehwiu");
				if (StringCompare.a(text, EmulatorConfig.bj, false) != 0)
				{
					if (FileHelper.t(ref text))
					{
						flag3 = true;
					}
					if (flag3)
					{
						// RestoreListState runs only when no selection music was playing before
						// (bj empty); the new folder is then stored in bj before
						// BuildMusicPlaylist builds the playlist from it.
						if (StringCompare.a(EmulatorConfig.bj, "", false) == 0)
						{
							RestoreListState();
						}
						DialogHelper.bb(ref global::AppState.dp);
						EmulatorConfig.bj = text;
						JukeboxState.c = false;
						BuildMusicPlaylist(true, text);
					}
				}
			}
			if (!MediaPaths.ap)
			{
				hm(EmulatorConfig.CurrentIndex);
				SaveListSelection();
			}
			else
			{
				hm(EmulatorConfig.CurrentIndex);
				LoadSelectedListEntry();
			}
			break;
		case 222:
		case 2222:
		{
			bool num = global::AppState.CurrentScreen >= 2222 & global::AppState.CurrentScreen <= 2229;
			if (global::AppState.CurrentScreen >= 2220 && global::AppState.CurrentScreen <= 2229)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			if (!MediaPaths.ap)
			{
				co(true, EmulatorConfig.CurrentIndex, GameList.i[global::AppState.ol].d, "", "", "", true, false, false, false, true, num);
				SaveListSelection();
			}
			else
			{
				co(true, EmulatorConfig.CurrentIndex, MediaPaths.aq[MediaPaths.ar].p, "", "", "", true, false, false, false, true, num);
				LoadSelectedListEntry();
			}
			break;
		}
		// Screens 0 to 6 list games through gq, gt, gu or ha. A MediaType whose aj form is "fav"
		// uses the Favorites backdrop. Otherwise bak is overwritten by MameCab before
		// RenderBackdrop, so MameCab is the backdrop drawn on screens 0, 2, 4 and 6.
		case 0:
			if (StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) == 0)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
				global::AppState.BackgroundSource = BackupEnums.BakSelected.MameCab;
				RenderBackdrop();
			}
			if (!MediaPaths.ap)
			{
				gq("", "", "", false, false);
				// ja: the command that opened the screen changed the list (ku is set with ow before this runs).
				if (StringCompare.a(global::AppState.MediaType, global::AppState.LastMediaType, false) == 0 && !global::AppState.ja)
				{
					global::AppState.ol = global::AppState.nt;
					global::AppState.nk = global::AppState.nu;
				}
				else
				{
					SaveListSelection();
				}
				global::AppState.ja = false;
			}
			else
			{
				gq("", "", "", false, false);
				LoadSelectedListEntry();
			}
			if ((RuntimeFlags2.e | RuntimeFlags2.d) & !MediaPaths.ap)
			{
				global::AppState.ol = global::AppState.ConfigStore.a("INTERNAL", "GLaunchListSelected_" + RuntimeFlags2.n, 1);
				global::AppState.nk = global::AppState.ConfigStore.a("INTERNAL", "GLaunchListTop_" + RuntimeFlags2.n, 1);
			}
			// The prompt is considered when gamelist.txt is missing or MAMEPromptUpdate is true,
			// and only when jm is off, the list is not favourites and ProcessLauncher.g() is
			// false. All four tests are evaluated because & does not short-circuit.
			if ((!Logger.cgn(global::AppState.AppPath + "\\DATA\\gamelist.txt") || ProcessLauncher.cgb(global::AppState.ConfigStore.a("INTERNAL", "MAMEPromptUpdate", "False"))) & !global::AppState.jm & StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) != 0 & !ProcessLauncher.g())
			{
				bool flag2 = true;
				string text2 = AppOptions2.o + "\\" + AppOptions2.p;
				// flag2 turns false only when FileHelper.az rejects the path
				// AppOptions2.o\AppOptions2.p while gamelist.txt exists; otherwise the prompt is
				// shown.
				if (!FileHelper.az(ref text2) && Logger.cgn(global::AppState.AppPath + "\\DATA\\gamelist.txt"))
				{
					flag2 = false;
				}
				if (flag2)
				{
					// MAMEPromptUpdate is reset to False before the message is shown, so the
					// prompt requested by that setting appears once; gq gets a set, e 0.05, b 4
					// and text lm, and mm is cleared.
					global::AppState.ConfigStore.b("INTERNAL", "MAMEPromptUpdate", "False");
					global::AppState.gq.a = true;
					global::AppState.gq.e = 0.05;
					global::AppState.gq.b = 4;
					global::AppState.gq.c = Resources.AppSettings.lm;
					global::AppState.mm = false;
				}
			}
			break;
		// Screen 1 fills the list with gt; with an unchanged media type it restores the position
		// from op/np instead of saving a new one.
		case 1:
			if (StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) == 0)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
			}
			gt();
			if (!MediaPaths.ap)
			{
				if (StringCompare.a(global::AppState.MediaType, global::AppState.LastMediaType, false) == 0)
				{
					global::AppState.ol = global::AppState.op;
					global::AppState.nk = global::AppState.np;
				}
				else
				{
					SaveListSelection();
				}
			}
			else
			{
				LoadSelectedListEntry();
			}
			break;
		// Screen 10001 keeps the Start backdrop, saves or loads the selection and sets na to 90.
		case 10001:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			if (!MediaPaths.ap)
			{
				SaveListSelection();
			}
			else
			{
				LoadSelectedListEntry();
			}
			global::AppState.na = 90;
			break;
		// Screen 10000 reads stored account details, asks the online utility page for a reply and
		// then lists two fixed rows.
		case 10000:
		{
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			if (!MediaPaths.ap)
			{
				SaveListSelection();
			}
			else
			{
				LoadSelectedListEntry();
			}
			try
			{
				// Each ServicePointManager change is wrapped separately so a failure in one still
				// lets the other and the request run; |= adds TLS 1.2 to the protocols already
				// enabled.
				ServicePointManager.DefaultConnectionLimit = 25;
			}
			catch (Exception ex10)
			{
				ProjectData.SetProjectError(ex10);
				ProjectData.ClearProjectError();
			}
			try
			{
				ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
			}
			catch (Exception ex11)
			{
				ProjectData.SetProjectError(ex11);
				ProjectData.ClearProjectError();
			}
			WebClient webClient = new WebClient();
			string text3 = "";
			string text4 = "";
			string text5 = "";
			// The stored password value is read from the current-user registry key; an empty value
			// skips all credential handling, and the request is then sent with empty user and
			// password.
			string text6 = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "pass", "").ToString();
			if (StringCompare.a(text6, "", false) != 0)
			{
				Cipher cipher = new Cipher();
				cipher.a(Cipher.wc.b);
				// A value without the "|||EE" suffix is encrypted once, given the suffix and
				// written back, so later runs find it already converted; for example a stored
				// "abc" becomes the cipher text of "abc" followed by "|||EE".
				if (StringUtil.af(text6, "|||EE") <= 0)
				{
					text6 = cipher.a(text6, "CIPHER_KEY_PLACEHOLDER") + "|||EE";
					global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "pass", text6, true);
				}
				// The user name is read back only when the u value is non-empty, and the password
				// is decrypted from the part before "|||EE"; if decryption throws, both are
				// cleared and the request is sent without credentials.
				if (StringCompare.a(global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "u", "").ToString(), "", false) != 0)
				{
					text3 = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "U", "").ToString();
					try
					{
						text4 = cipher.b(StringUtil.av(global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "pass", "").ToString(), "|||EE")[0], "CIPHER_KEY_PLACEHOLDER");
					}
					catch (Exception ex12)
					{
						ProjectData.SetProjectError(ex12);
						text4 = "";
						text3 = "";
						ProjectData.ClearProjectError();
					}
				}
			}
			try
			{
				// User and password pass through StringUtil.x before going into the query string;
				// any download error leaves text5 empty, so reply holds no usable code.
				text5 = webClient.DownloadString("https://online.arcadeportal.example/utility.aspx?u=" + StringUtil.x(text3) + "&p=" + StringUtil.x(text4));
			}
			catch (Exception ex13)
			{
				ProjectData.SetProjectError(ex13);
				ProjectData.ClearProjectError();
			}
			webClient.Dispose();
			webClient = null;
			// The reply is split on "||-||"; the list is cleared before the fixed rows are added.
			string[] reply = StringUtil.av(text5, "||-||");
			GameList.ClearGameList();
			int num7 = 0;
			// num7 is always 0 here, so this block always runs and ListCount ends at 2: row 1 is
			// "Change Emulator" and row 2 "Edit ROM folder", each with the same marker in d and p.
			if (num7 == 0)
			{
				num7++;
				GameList.i[num7].e = "Change Emulator";
				GameList.i[num7].d = "-|-CHANGEEMU-|-";
				GameList.i[num7].p = "-|-CHANGEEMU-|-";
				global::AppState.ListCount = num7;
				num7++;
				GameList.i[num7].e = "Edit ROM folder";
				GameList.i[num7].d = "-|-EDITROMPATH-|-";
				GameList.i[num7].p = "-|-EDITROMPATH-|-";
				global::AppState.ListCount = num7;
			}
			// A reply with a code and no user: this front end is not linked yet, and the connection
			// screen shows the code until the account is linked (PollConnectionCode).
			if (StringUtil.bj(reply) > 3 && StringCompare.a(reply[3], "", false) == 0)
			{
				azp = reply[2];
				global::AppState.na = 89;
			}
			break;
		}
		// Screens 2, 4 and 6 filter gq by the chosen row: 6 uses the first slot, 4 the second and
		// 2 the third. A row whose d contains "||" passes its e text instead of d, and a
		// MediaPaths entry passes p, o or m respectively.
		case 2:
			if (StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) == 0)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
				global::AppState.BackgroundSource = BackupEnums.BakSelected.MameCab;
				RenderBackdrop();
			}
			if (!MediaPaths.ap)
			{
				if (StringUtil.af(GameList.i[global::AppState.ol].d, "||") > 0)
				{
					gq("", "", GameList.i[global::AppState.ol].e, false, false);
				}
				else
				{
					gq("", "", GameList.i[global::AppState.ol].d, false, false);
				}
				SaveListSelection();
			}
			else
			{
				gq("", "", MediaPaths.aq[MediaPaths.ar].p, false, false);
				LoadSelectedListEntry();
			}
			break;
		// Screen 3 uses gu and restores from oo/nq when the media type is unchanged, as screen 1
		// does with op/np.
		case 3:
			if (StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) == 0)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
			}
			gu();
			if (!MediaPaths.ap)
			{
				if (StringCompare.a(global::AppState.MediaType, global::AppState.LastMediaType, false) == 0)
				{
					global::AppState.ol = global::AppState.oo;
					global::AppState.nk = global::AppState.nq;
				}
				else
				{
					SaveListSelection();
				}
			}
			else
			{
				LoadSelectedListEntry();
			}
			break;
		case 4:
			if (StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) == 0)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
				global::AppState.BackgroundSource = BackupEnums.BakSelected.MameCab;
				RenderBackdrop();
			}
			if (!MediaPaths.ap)
			{
				if (StringUtil.af(GameList.i[global::AppState.ol].d, "||") > 0)
				{
					gq("", GameList.i[global::AppState.ol].e, "", false, false);
				}
				else
				{
					gq("", GameList.i[global::AppState.ol].d, "", false, false);
				}
				SaveListSelection();
			}
			else
			{
				gq("", MediaPaths.aq[MediaPaths.ar].o, "", false, false);
				LoadSelectedListEntry();
			}
			break;
		// Screen 5 uses ha and restores from on/nr when the media type is unchanged.
		case 5:
			if (StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) == 0)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
			}
			ha();
			if (!MediaPaths.ap)
			{
				if (StringCompare.a(global::AppState.MediaType, global::AppState.LastMediaType, false) == 0)
				{
					global::AppState.ol = global::AppState.on;
					global::AppState.nk = global::AppState.nr;
				}
				else
				{
					SaveListSelection();
				}
			}
			else
			{
				LoadSelectedListEntry();
			}
			break;
		// Screen 9 fills the list with gv; both branches of the media-type test call
		// SaveListSelection, so no earlier position is restored here.
		case 9:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.daphne;
			RenderBackdrop();
			gv();
			if (!MediaPaths.ap)
			{
				if (StringCompare.a(global::AppState.MediaType, global::AppState.LastMediaType, false) == 0)
				{
					SaveListSelection();
				}
				else
				{
					SaveListSelection();
				}
			}
			else
			{
				LoadSelectedListEntry();
			}
			break;
		case 6:
			if (StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) == 0)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Favorites;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
				global::AppState.BackgroundSource = BackupEnums.BakSelected.MameCab;
				RenderBackdrop();
			}
			if (!MediaPaths.ap)
			{
				if (StringUtil.af(GameList.i[global::AppState.ol].d, "||") > 0)
				{
					gq(GameList.i[global::AppState.ol].e, "", "", false, false);
				}
				else
				{
					gq(GameList.i[global::AppState.ol].d, "", "", false, false);
				}
				SaveListSelection();
			}
			else
			{
				gq(MediaPaths.aq[MediaPaths.ar].m, "", "", false, false);
				LoadSelectedListEntry();
			}
			break;
		// Screen 700 builds its list with ne only when no MediaPaths entry is selected; rd is set
		// when awd is off or an entry came from MediaPaths.
		case 700:
			TryStartWorker();
			if (!MediaPaths.ap)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
				ne();
			}
			StopWorker();
			if (!awd || MediaPaths.ap)
			{
				global::AppState.rd = true;
			}
			break;
		// Screen 550 fills the theme list with sh between the TryStartWorker and StopWorker calls,
		// in both paths.
		case 550:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.ThemePicker;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.ThemePicker;
			TryStartWorker();
			if (!MediaPaths.ap)
			{
				sh();
				SaveListSelection();
			}
			else
			{
				sh();
				LoadSelectedListEntry();
			}
			StopWorker();
			break;
		case 551:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.ThemePicker;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.ThemePicker;
			if (StringUtil.af(StringUtil.aj(GameList.i[global::AppState.ol].p), "https://") == 1)
			{
				global::AppState.gq.a = true;
				global::AppState.gq.e = 0.05;
				global::AppState.gq.b = 30;
				global::AppState.gq.c = Resources.AppSettings.ah;
				global::AppState.gq.d = GameList.i[global::AppState.ol].m + "MB";
				global::AppState.CurrentScreen = 550;
				break;
			}
			// The theme name d is always stored in bpi. When rd is off, the theme and the list
			// position are also saved, azh, azg and azj are set, and the method returns before the
			// final bookkeeping; with rd on it falls through and only bpi changes.
			BackupEnums.bpi = GameList.i[global::AppState.ol].d;
			if (!global::AppState.rd)
			{
				global::AppState.ConfigStore.b("GENERAL", "THEME", BackupEnums.bpi);
				global::AppState.ConfigStore.b("INTERNAL", "SelectedGame", ObjectConverter.cme(global::AppState.ol));
				global::AppState.ConfigStore.b("INTERNAL", "GameListTop", ObjectConverter.cme(global::AppState.nk));
				azh = true;
				azg = true;
				azj = true;
				return;
			}
			break;
		// Screen 25 fills the list with cl after sj and the emu backdrop.
		case 25:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			sj();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			if (!MediaPaths.ap)
			{
				cl();
				SaveListSelection();
			}
			else
			{
				cl();
				LoadSelectedListEntry();
			}
			break;
		// Screens 60 and 7 start a game through gm: 60 passes AppState.ij and 7 passes d of row
		// ol, with the first flag true. These list paths save the selection and break early, so
		// LoadSelectedListEntry runs only for MediaPaths entries.
		case 60:
		{
			global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
			global::AppState.BackgroundSource = BackupEnums.BakSelected.MameCab;
			RenderBackdrop();
			if (!MediaPaths.ap)
			{
				bool num9 = true;
				bool num10 = false;
				bool num11 = false;
				string ban = "";
				gm(global::AppState.ij, num9, num10, num11, ref ban, false, false);
				SaveListSelection();
				break;
			}
			else if (a == 50)
			{
				bool num12 = false;
				bool num13 = false;
				bool num14 = false;
				string ban = "";
				gm(MediaPaths.aq[MediaPaths.ar].q, num12, num13, num14, ref ban, false, false);
			}
			else
			{
				bool num15 = true;
				bool num16 = false;
				bool num17 = false;
				string ban = "";
				gm(MediaPaths.aq[MediaPaths.ar].q, num15, num16, num17, ref ban, false, false);
			}
			LoadSelectedListEntry();
			break;
		}
		case 7:
		{
			global::AppState.BackgroundSource = BackupEnums.BakSelected.bak;
			global::AppState.BackgroundSource = BackupEnums.BakSelected.MameCab;
			RenderBackdrop();
			if (!MediaPaths.ap)
			{
				bool num6 = true;
				bool num8 = false;
				bool num18 = false;
				string ban = "";
				gm(GameList.i[global::AppState.ol].d, num6, num8, num18, ref ban, false, false);
				SaveListSelection();
				break;
			}
			else if (a == 50)
			{
				bool num19 = false;
				bool num20 = false;
				bool num21 = false;
				string ban = "";
				gm(MediaPaths.aq[MediaPaths.ar].q, num19, num20, num21, ref ban, false, false);
			}
			else
			{
				bool num22 = true;
				bool num23 = false;
				bool num24 = false;
				string ban = "";
				gm(MediaPaths.aq[MediaPaths.ar].q, num22, num23, num24, ref ban, false, false);
			}
			LoadSelectedListEntry();
			break;
		}
		// Screens 1003 and 1004 may switch selection music like 229, then start the entry through
		// gn with p and e of row ol, or with a pair chosen from the MediaPaths entry.
		case 1003:
		case 1004:
		{
			sj();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			if (ProcessLauncher.cgb(global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "PlaySelectionMusic", "False")) && !global::AppState.tp)
			{
				bool flag7 = false;
				string text9 = global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "SelectionMusicFolder", "C\\sdhwsduiwhdiuwhdiuw\\swhiushwiuehwiu");
				if (StringCompare.a(text9, EmulatorConfig.bj, false) != 0)
				{
					if (FileHelper.t(ref text9))
					{
						flag7 = true;
					}
					if (flag7)
					{
						if (StringCompare.a(EmulatorConfig.bj, "", false) == 0)
						{
							RestoreListState();
						}
						DialogHelper.bb(ref global::AppState.dp);
						EmulatorConfig.bj = text9;
						JukeboxState.c = false;
						BuildMusicPlaylist(true, text9);
					}
				}
			}
			if (!MediaPaths.ap)
			{
				bool num46 = true;
				bool num47 = false;
				bool num48 = false;
				string ban = "";
				gn(GameList.i[global::AppState.ol].p, GameList.i[global::AppState.ol].e, num46, num47, num48, ref ban, false, false);
				SaveListSelection();
			}
			else
			{
				// For a MediaPaths entry the pair is chosen by y. If y is neither "OTHERSYS" nor
				// "||Rate||", v and w are used when v is non-empty and u and w when it is empty.
				// If y is one of those two, u and bic are used.
				if (StringCompare.a(MediaPaths.aq[MediaPaths.ar].v, "", false) != 0 & StringCompare.a(MediaPaths.aq[MediaPaths.ar].y, "OTHERSYS", false) != 0 & StringCompare.a(MediaPaths.aq[MediaPaths.ar].y, "||Rate||", false) != 0)
				{
					bool num49 = true;
					bool num50 = false;
					bool num51 = false;
					string ban = "";
					gn(MediaPaths.aq[MediaPaths.ar].v, MediaPaths.aq[MediaPaths.ar].w, num49, num50, num51, ref ban, false, false);
				}
				else if (StringCompare.a(MediaPaths.aq[MediaPaths.ar].y, "OTHERSYS", false) != 0 & StringCompare.a(MediaPaths.aq[MediaPaths.ar].y, "||Rate||", false) != 0)
				{
					bool num52 = true;
					bool num53 = false;
					bool num54 = false;
					string ban = "";
					gn(MediaPaths.aq[MediaPaths.ar].u, MediaPaths.aq[MediaPaths.ar].w, num52, num53, num54, ref ban, false, false);
				}
				else
				{
					bool num55 = true;
					bool num56 = false;
					bool num57 = false;
					string ban = "";
					gn(MediaPaths.aq[MediaPaths.ar].u, MediaPaths.aq[MediaPaths.ar].bic, num55, num56, num57, ref ban, false, false);
				}
				LoadSelectedListEntry();
			}
			break;
		}
		// The tag screens 221/2221, 223/2223, 225/2225 and 227/2227 build the list from one tag
		// array per emulator. In 2221–2229 the source is every emulator with af set. Otherwise it
		// is the current emulator when cr accepts it, or else the members of its group cs. The
		// four differ in which array they read and in extra rows.
		case 221:
		case 2221:
		{
			hn(false);
			if (global::AppState.CurrentScreen >= 2220 && global::AppState.CurrentScreen <= 2229)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			GameList.ClearGameList();
			bh(EmulatorConfig.CurrentIndex);
			global::AppState.qy = "";
			global::AppState.qw = "";
			global::AppState.qx = "";
			int row = 1;
			if (ProcessLauncher.cgb(global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "PlaySelectionMusic", "False")) && !global::AppState.tp)
			{
				bool musicFound = false;
				string musicFolder = global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "SelectionMusicFolder", "C\\sdhwsduiwhdiuwhdiuw\\swhiushwiuehwiu");
				if (StringCompare.a(musicFolder, EmulatorConfig.bj, false) != 0)
				{
					if (FileHelper.t(ref musicFolder))
					{
						musicFound = true;
					}
					if (musicFound)
					{
						if (StringCompare.a(EmulatorConfig.bj, "", false) == 0)
						{
							RestoreListState();
						}
						DialogHelper.bb(ref global::AppState.dp);
						EmulatorConfig.bj = musicFolder;
						JukeboxState.c = false;
						BuildMusicPlaylist(true, musicFolder);
					}
				}
			}
			// For 2221 an emulator counts only when af is set and its z array exists; the
			// single-emulator path skips the z check.
			int[] emulators = new int[0];
			if (global::AppState.CurrentScreen >= 2221 && global::AppState.CurrentScreen <= 2229)
			{
				int lastEmulator = StringUtil.bj(EmulatorConfig.Emulators);
				for (int i = 0; i <= lastEmulator; i++)
				{
					if (EmulatorConfig.Emulators[i].af && EmulatorConfig.Emulators[i].z != null)
					{
						// ArrayHelper.a enlarges emulators and the index is then written at the
						// position StringUtil.bj reports for the enlarged array, appending it
						// after those already found.
						emulators = (int[])ArrayHelper.a(emulators, new int[StringUtil.bj(emulators) + 2]);
						emulators[StringUtil.bj(emulators)] = i;
					}
				}
			}
			else if (cr(EmulatorConfig.CurrentIndex))
			{
				emulators = new int[1];
				emulators[0] = EmulatorConfig.CurrentIndex;
			}
			else
			{
				int group = cs(EmulatorConfig.CurrentIndex);
				foreach (int member in EmulatorConfig.bg[group].i)
				{
					if (EmulatorConfig.Emulators[member].z != null)
					{
						emulators = (int[])ArrayHelper.a(emulators, new int[StringUtil.bj(emulators) + 2]);
						emulators[StringUtil.bj(emulators)] = member;
					}
				}
			}
			// count only counts tag rows, not the extra k rows added afterwards, and decides
			// whether names are shortened below.
			int count = 0;
			foreach (int emulator in emulators)
			{
				int lastTag = StringUtil.bj(EmulatorConfig.Emulators[emulator].ae);
				// Tag arrays are read from index 1, so index 0 is never listed; the shared
				// AppState.gx serves as the loop counter and keeps its last value afterwards.
				for (global::AppState.gx = 1; global::AppState.gx <= lastTag; global::AppState.gx++)
				{
					string tag = EmulatorConfig.Emulators[emulator].ae[global::AppState.gx];
					if (StringCompare.a(tag, "", false) != 0)
					{
						count++;
						GameList.i[row].e = tag;
						GameList.i[row].d = tag;
						// p and s are left unset only when the screen is outside 2221–2229 and the
						// emulator has k set. Otherwise p encodes screen, emulator and tag; screen
						// 2221, emulator 4 and tag "Shooter" give "2221--4||||=Shooter".
						if (!((global::AppState.CurrentScreen < 2221 || global::AppState.CurrentScreen > 2229) & EmulatorConfig.Emulators[emulator].k))
						{
							GameList.i[row].p = global::AppState.CurrentScreen + "--" + emulator + "||||=" + tag;
							GameList.i[row].s = "90348";
						}
						global::AppState.ListCount = row;
						row++;
					}
				}
			}
			// z tags follow the ae tags in the same rows sequence, so a tag present in both arrays
			// appears twice.
			foreach (int emulator in emulators)
			{
				int lastTag = StringUtil.bj(EmulatorConfig.Emulators[emulator].z);
				for (global::AppState.gx = 1; global::AppState.gx <= lastTag; global::AppState.gx++)
				{
					string tag = EmulatorConfig.Emulators[emulator].z[global::AppState.gx];
					if (StringCompare.a(tag, "", false) != 0)
					{
						count++;
						GameList.i[row].e = tag;
						GameList.i[row].d = tag;
						if (!((global::AppState.CurrentScreen < 2221 || global::AppState.CurrentScreen > 2229) & EmulatorConfig.Emulators[emulator].k))
						{
							GameList.i[row].p = global::AppState.CurrentScreen + "--" + emulator + "||||=" + tag;
							GameList.i[row].s = "90348";
						}
						global::AppState.ListCount = row;
						row++;
					}
				}
			}
			// In 2221–2229 the i names of GameList.k are appended with emulator 0 in p.
			if (global::AppState.CurrentScreen >= 2221 && global::AppState.CurrentScreen <= 2229)
			{
				int lastItem = StringUtil.bj(GameList.k);
				for (global::AppState.gx = 1; global::AppState.gx <= lastItem; global::AppState.gx++)
				{
					if (StringCompare.a(GameList.k[global::AppState.gx].i, "", false) != 0)
					{
						GameList.i[row].e = GameList.k[global::AppState.gx].i;
						GameList.i[row].d = GameList.k[global::AppState.gx].i;
						GameList.i[row].p = global::AppState.CurrentScreen + "--0||||=" + GameList.k[global::AppState.gx].i;
						GameList.i[row].s = "90348";
						global::AppState.ListCount = row;
						row++;
					}
				}
			}
			// Shortening runs only in 2221–2229 with ht positive and more than one tag row. Each e
			// and d keeps the text before the first "/" and then before Logger.bqg, passed through
			// ay; "Action / Platform" keeps "Action " before ay.
			if ((global::AppState.CurrentScreen >= 2221 && !(global::AppState.CurrentScreen > 2229)) & global::AppState.ht > 0 & count > 1)
			{
				int lastRow = global::AppState.ListCount;
				for (global::AppState.gx = 1; global::AppState.gx <= lastRow; global::AppState.gx++)
				{
					GameList.i[global::AppState.gx].e = StringUtil.ay(StringUtil.av(StringUtil.av(GameList.i[global::AppState.gx].e, "/")[0], Logger.bqg)[0]);
					GameList.i[global::AppState.gx].d = StringUtil.ay(StringUtil.av(StringUtil.av(GameList.i[global::AppState.gx].d, "/")[0], Logger.bqg)[0]);
				}
			}
			hb();
			ik();
			// An empty row 1 after hb and ik is replaced by one row with text hs and ListCount 1,
			// so the screen never shows an empty list.
			if (StringCompare.a(GameList.i[1].e, "", false) == 0)
			{
				global::AppState.ListCount = 1;
				GameList.i[1].e = Resources.AppSettings.hs;
			}
			if (MediaPaths.ap)
			{
				LoadSelectedListEntry();
			}
			else
			{
				SaveListSelection();
			}
			break;
		}
		// 223/2223 lists the ac tags. bh is called for every group member and again for every
		// chosen emulator before its tags are read, and names are never shortened here.
		case 223:
		case 2223:
		{
			hn(false);
			if (global::AppState.CurrentScreen >= 2220 && global::AppState.CurrentScreen <= 2229)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			global::AppState.qy = "";
			global::AppState.qw = "";
			global::AppState.qx = "";
			GameList.ClearGameList();
			int row = 1;
			if (ProcessLauncher.cgb(global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "PlaySelectionMusic", "False")) && !global::AppState.tp)
			{
				bool musicFound = false;
				string musicFolder = global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "SelectionMusicFolder", "C\\sdhwsduiwhdiuwhdiuw\\swhiushwiuehwiu");
				if (StringCompare.a(musicFolder, EmulatorConfig.bj, false) != 0)
				{
					if (FileHelper.t(ref musicFolder))
					{
						musicFound = true;
					}
					if (musicFound)
					{
						if (StringCompare.a(EmulatorConfig.bj, "", false) == 0)
						{
							RestoreListState();
						}
						DialogHelper.bb(ref global::AppState.dp);
						EmulatorConfig.bj = musicFolder;
						JukeboxState.c = false;
						BuildMusicPlaylist(true, musicFolder);
					}
				}
			}
			int[] emulators = new int[0];
			if (global::AppState.CurrentScreen >= 2221 && global::AppState.CurrentScreen <= 2229)
			{
				int lastEmulator = StringUtil.bj(EmulatorConfig.Emulators);
				for (int i = 0; i <= lastEmulator; i++)
				{
					if (EmulatorConfig.Emulators[i].af && EmulatorConfig.Emulators[i].z != null)
					{
						emulators = (int[])ArrayHelper.a(emulators, new int[StringUtil.bj(emulators) + 2]);
						emulators[StringUtil.bj(emulators)] = i;
					}
				}
			}
			else if (cr(EmulatorConfig.CurrentIndex))
			{
				emulators = new int[1];
				emulators[0] = EmulatorConfig.CurrentIndex;
			}
			else
			{
				int group = cs(EmulatorConfig.CurrentIndex);
				foreach (int member in EmulatorConfig.bg[group].i)
				{
					bh(member);
					if (EmulatorConfig.Emulators[member].z != null)
					{
						emulators = (int[])ArrayHelper.a(emulators, new int[StringUtil.bj(emulators) + 2]);
						emulators[StringUtil.bj(emulators)] = member;
					}
				}
			}
			foreach (int emulator in emulators)
			{
				bh(emulator);
				int lastTag = StringUtil.bj(EmulatorConfig.Emulators[emulator].ac);
				for (global::AppState.gx = 1; global::AppState.gx <= lastTag; global::AppState.gx++)
				{
					string tag = EmulatorConfig.Emulators[emulator].ac[global::AppState.gx];
					if (StringCompare.a(tag, "", false) != 0)
					{
						GameList.i[row].e = tag;
						GameList.i[row].d = tag;
						if (!((global::AppState.CurrentScreen < 2221 || global::AppState.CurrentScreen > 2229) & EmulatorConfig.Emulators[emulator].k))
						{
							GameList.i[row].p = global::AppState.CurrentScreen + "--" + emulator + "||||=" + tag;
							GameList.i[row].s = "90348";
						}
						global::AppState.ListCount = row;
						row++;
					}
				}
			}
			ik();
			if (StringCompare.a(GameList.i[1].e, "", false) == 0)
			{
				global::AppState.ListCount = 1;
				GameList.i[1].e = Resources.AppSettings.hs;
			}
			if (MediaPaths.ap)
			{
				LoadSelectedListEntry();
			}
			else
			{
				SaveListSelection();
			}
			break;
		}
		// 227/2227 matches 223/2223 but reads the ab tag arrays.
		case 227:
		case 2227:
		{
			hn(false);
			if (global::AppState.CurrentScreen >= 2220 && global::AppState.CurrentScreen <= 2229)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			global::AppState.qy = "";
			global::AppState.qw = "";
			global::AppState.qx = "";
			GameList.ClearGameList();
			int row = 1;
			if (ProcessLauncher.cgb(global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "PlaySelectionMusic", "False")) && !global::AppState.tp)
			{
				bool musicFound = false;
				string musicFolder = global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "SelectionMusicFolder", "C\\sdhwsduiwhdiuwhdiuw\\swhiushwiuehwiu");
				if (StringCompare.a(musicFolder, EmulatorConfig.bj, false) != 0)
				{
					if (FileHelper.t(ref musicFolder))
					{
						musicFound = true;
					}
					if (musicFound)
					{
						if (StringCompare.a(EmulatorConfig.bj, "", false) == 0)
						{
							RestoreListState();
						}
						DialogHelper.bb(ref global::AppState.dp);
						EmulatorConfig.bj = musicFolder;
						JukeboxState.c = false;
						BuildMusicPlaylist(true, musicFolder);
					}
				}
			}
			int[] emulators = new int[0];
			if (global::AppState.CurrentScreen >= 2221 && global::AppState.CurrentScreen <= 2229)
			{
				int lastEmulator = StringUtil.bj(EmulatorConfig.Emulators);
				for (int i = 0; i <= lastEmulator; i++)
				{
					if (EmulatorConfig.Emulators[i].af && EmulatorConfig.Emulators[i].z != null)
					{
						emulators = (int[])ArrayHelper.a(emulators, new int[StringUtil.bj(emulators) + 2]);
						emulators[StringUtil.bj(emulators)] = i;
					}
				}
			}
			else if (cr(EmulatorConfig.CurrentIndex))
			{
				emulators = new int[1];
				emulators[0] = EmulatorConfig.CurrentIndex;
			}
			else
			{
				int group = cs(EmulatorConfig.CurrentIndex);
				foreach (int member in EmulatorConfig.bg[group].i)
				{
					bh(member);
					if (EmulatorConfig.Emulators[member].z != null)
					{
						emulators = (int[])ArrayHelper.a(emulators, new int[StringUtil.bj(emulators) + 2]);
						emulators[StringUtil.bj(emulators)] = member;
					}
				}
			}
			foreach (int emulator in emulators)
			{
				bh(emulator);
				int lastTag = StringUtil.bj(EmulatorConfig.Emulators[emulator].ab);
				for (global::AppState.gx = 1; global::AppState.gx <= lastTag; global::AppState.gx++)
				{
					string tag = EmulatorConfig.Emulators[emulator].ab[global::AppState.gx];
					if (StringCompare.a(tag, "", false) != 0)
					{
						GameList.i[row].e = tag;
						GameList.i[row].d = tag;
						if (!((global::AppState.CurrentScreen < 2221 || global::AppState.CurrentScreen > 2229) & EmulatorConfig.Emulators[emulator].k))
						{
							GameList.i[row].p = global::AppState.CurrentScreen + "--" + emulator + "||||=" + tag;
							GameList.i[row].s = "90348";
						}
						global::AppState.ListCount = row;
						row++;
					}
				}
			}
			ik();
			if (StringCompare.a(GameList.i[1].e, "", false) == 0)
			{
				global::AppState.ListCount = 1;
				GameList.i[1].e = Resources.AppSettings.hs;
			}
			if (MediaPaths.ap)
			{
				LoadSelectedListEntry();
			}
			else
			{
				SaveListSelection();
			}
			break;
		}
		// 225/2225 selects emulators whose ad array exists instead of z and lists the ad tags.
		case 225:
		case 2225:
		{
			hn(false);
			if (global::AppState.CurrentScreen >= 2220 && global::AppState.CurrentScreen <= 2229)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.AllGames;
			}
			else
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
				sj();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			}
			GameList.ClearGameList();
			global::AppState.qy = "";
			global::AppState.qw = "";
			global::AppState.qx = "";
			int row = 1;
			if (ProcessLauncher.cgb(global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "PlaySelectionMusic", "False")) && !global::AppState.tp)
			{
				bool musicFound = false;
				string musicFolder = global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "SelectionMusicFolder", "C\\sdhwsduiwhdiuwhdiuw\\swhiushwiuehwiu");
				if (StringCompare.a(musicFolder, EmulatorConfig.bj, false) != 0)
				{
					if (FileHelper.t(ref musicFolder))
					{
						musicFound = true;
					}
					if (musicFound)
					{
						if (StringCompare.a(EmulatorConfig.bj, "", false) == 0)
						{
							RestoreListState();
						}
						DialogHelper.bb(ref global::AppState.dp);
						EmulatorConfig.bj = musicFolder;
						JukeboxState.c = false;
						BuildMusicPlaylist(true, musicFolder);
					}
				}
			}
			bh(EmulatorConfig.CurrentIndex);
			int[] emulators = new int[0];
			if (global::AppState.CurrentScreen >= 2221 && global::AppState.CurrentScreen <= 2229)
			{
				int lastEmulator = StringUtil.bj(EmulatorConfig.Emulators);
				for (int i = 0; i <= lastEmulator; i++)
				{
					if (EmulatorConfig.Emulators[i].af && EmulatorConfig.Emulators[i].ad != null)
					{
						emulators = (int[])ArrayHelper.a(emulators, new int[StringUtil.bj(emulators) + 2]);
						emulators[StringUtil.bj(emulators)] = i;
					}
				}
			}
			else if (cr(EmulatorConfig.CurrentIndex))
			{
				emulators = new int[1];
				emulators[0] = EmulatorConfig.CurrentIndex;
			}
			else
			{
				int group = cs(EmulatorConfig.CurrentIndex);
				foreach (int member in EmulatorConfig.bg[group].i)
				{
					if (EmulatorConfig.Emulators[member].ad != null)
					{
						emulators = (int[])ArrayHelper.a(emulators, new int[StringUtil.bj(emulators) + 2]);
						emulators[StringUtil.bj(emulators)] = member;
					}
				}
			}
			foreach (int emulator in emulators)
			{
				int lastTag = StringUtil.bj(EmulatorConfig.Emulators[emulator].ad);
				for (global::AppState.gx = 1; global::AppState.gx <= lastTag; global::AppState.gx++)
				{
					string tag = EmulatorConfig.Emulators[emulator].ad[global::AppState.gx];
					if (StringCompare.a(tag, "", false) != 0)
					{
						GameList.i[row].e = tag;
						GameList.i[row].d = tag;
						if (!((global::AppState.CurrentScreen < 2221 || global::AppState.CurrentScreen > 2229) & EmulatorConfig.Emulators[emulator].k))
						{
							GameList.i[row].p = global::AppState.CurrentScreen + "--" + emulator + "||||=" + tag;
							GameList.i[row].s = "90348";
						}
						global::AppState.ListCount = row;
						row++;
					}
				}
			}
			// The k rows come from their f names with s "90349". They are added only in 2221–2229,
			// when jm is off and k[1].d is non-empty.
			if ((global::AppState.CurrentScreen >= 2221 && !(global::AppState.CurrentScreen > 2229)) & !global::AppState.jm & StringCompare.a(GameList.k[1].d, "", false) != 0)
			{
				int lastItem = StringUtil.bj(GameList.k);
				for (global::AppState.gx = 1; global::AppState.gx <= lastItem; global::AppState.gx++)
				{
					if (StringCompare.a(GameList.k[global::AppState.gx].f, "", false) != 0)
					{
						GameList.i[row].e = GameList.k[global::AppState.gx].f;
						GameList.i[row].d = GameList.k[global::AppState.gx].f;
						GameList.i[row].p = global::AppState.CurrentScreen + "--0||||=" + GameList.k[global::AppState.gx].f;
						GameList.i[row].s = "90349";
						global::AppState.ListCount = row;
						row++;
					}
				}
			}
			ik();
			if (StringCompare.a(GameList.i[1].e, "", false) == 0)
			{
				global::AppState.ListCount = 1;
				GameList.i[1].e = Resources.AppSettings.hs;
			}
			if (MediaPaths.ap)
			{
				LoadSelectedListEntry();
			}
			else
			{
				SaveListSelection();
			}
			break;
		}
		// Screen 1001 reads row ol into entry before the music switch and starts it through gn;
		// the MediaPaths entry picks its pair as in 1003/1004.
		case 1001:
		{
			sj();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.emu;
			GameList.GameEntry entry = GameList.i[global::AppState.ol];
			if (ProcessLauncher.cgb(global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "PlaySelectionMusic", "False")) && !global::AppState.tp)
			{
				bool flag6 = false;
				string text8 = global::AppState.ConfigStore.a("emulator_" + EmulatorConfig.CurrentIndex, "SelectionMusicFolder", "C\\sdhwsduiwhdiuwhdiuw\\swhiushwiuehwiu");
				if (StringCompare.a(text8, EmulatorConfig.bj, false) != 0)
				{
					if (FileHelper.t(ref text8))
					{
						flag6 = true;
					}
					if (flag6)
					{
						if (StringCompare.a(EmulatorConfig.bj, "", false) == 0)
						{
							RestoreListState();
						}
						DialogHelper.bb(ref global::AppState.dp);
						EmulatorConfig.bj = text8;
						JukeboxState.c = false;
						BuildMusicPlaylist(true, text8);
					}
				}
			}
			if (!MediaPaths.ap)
			{
				bool num25 = true;
				bool num26 = false;
				bool num27 = false;
				string ban = "";
				gn(entry.p, entry.e, num25, num26, num27, ref ban, false, false);
				SaveListSelection();
			}
			else
			{
				if (StringCompare.a(MediaPaths.aq[MediaPaths.ar].v, "", false) != 0 & StringCompare.a(MediaPaths.aq[MediaPaths.ar].y, "OTHERSYS", false) != 0 & StringCompare.a(MediaPaths.aq[MediaPaths.ar].y, "||Rate||", false) != 0)
				{
					bool num28 = true;
					bool num29 = false;
					bool num30 = false;
					string ban = "";
					gn(MediaPaths.aq[MediaPaths.ar].v, MediaPaths.aq[MediaPaths.ar].w, num28, num29, num30, ref ban, false, false);
				}
				else if (StringCompare.a(MediaPaths.aq[MediaPaths.ar].y, "OTHERSYS", false) != 0 & StringCompare.a(MediaPaths.aq[MediaPaths.ar].y, "||Rate||", false) != 0)
				{
					bool num31 = true;
					bool num32 = false;
					bool num33 = false;
					string ban = "";
					gn(MediaPaths.aq[MediaPaths.ar].u, MediaPaths.aq[MediaPaths.ar].w, num31, num32, num33, ref ban, false, false);
				}
				else
				{
					bool num34 = true;
					bool num35 = false;
					bool num36 = false;
					string ban = "";
					gn(MediaPaths.aq[MediaPaths.ar].u, MediaPaths.aq[MediaPaths.ar].bic, num34, num35, num36, ref ban, false, false);
				}
				LoadSelectedListEntry();
			}
			// An emulator with a non-empty cz and br set moves the screen on to 1003 after the
			// start.
			if (StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cz, "", false) != 0 && EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].br)
			{
				global::AppState.CurrentScreen = 1003;
			}
			break;
		}
		// Screen 1002 starts a game through go with p of row ol or u of the MediaPaths entry, on
		// the daphne backdrop.
		case 1002:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.daphne;
			RenderBackdrop();
			if (!MediaPaths.ap)
			{
				bool num39 = true;
				bool num40 = false;
				bool num41 = false;
				string ban = "";
				go(GameList.i[global::AppState.ol].p, num39, num40, num41, ref ban, false, false);
				SaveListSelection();
			}
			else
			{
				bool num42 = true;
				bool num43 = false;
				bool num44 = false;
				string ban = "";
				go(MediaPaths.aq[MediaPaths.ar].u, num42, num43, num44, ref ban, false, false);
				LoadSelectedListEntry();
			}
			break;
		// Screens 8 and 81–85 load gp with 0–5 and each of 81–85 records itself as 8.
		// CurrentScreen changes before the selection is saved or loaded, so those calls already
		// see screen 8.
		case 8:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			gp(0);
			if (!MediaPaths.ap)
			{
				SaveListSelection();
			}
			else
			{
				LoadSelectedListEntry();
			}
			break;
		case 81:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.MAMESelect;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.MAMESelect;
			gp(1);
			global::AppState.CurrentScreen = 8;
			if (!MediaPaths.ap)
			{
				SaveListSelection();
			}
			else
			{
				LoadSelectedListEntry();
			}
			break;
		case 82:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.EmulatorSelect;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.EmulatorSelect;
			gp(2);
			global::AppState.CurrentScreen = 8;
			if (!MediaPaths.ap)
			{
				SaveListSelection();
			}
			else
			{
				LoadSelectedListEntry();
			}
			break;
		case 83:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			gp(3);
			global::AppState.CurrentScreen = 8;
			if (!MediaPaths.ap)
			{
				SaveListSelection();
			}
			else
			{
				LoadSelectedListEntry();
			}
			break;
		case 84:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			gp(4);
			global::AppState.CurrentScreen = 8;
			if (!MediaPaths.ap)
			{
				SaveListSelection();
			}
			else
			{
				LoadSelectedListEntry();
			}
			break;
		case 85:
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			RenderBackdrop();
			global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
			gp(5);
			global::AppState.CurrentScreen = 8;
			if (!MediaPaths.ap)
			{
				SaveListSelection();
			}
			else
			{
				LoadSelectedListEntry();
			}
			// Only 85 of this group applies the launch-list position override after gp.
			if ((RuntimeFlags2.e | RuntimeFlags2.d) & !MediaPaths.ap)
			{
				global::AppState.ol = global::AppState.ConfigStore.a("INTERNAL", "GLaunchListSelected_" + RuntimeFlags2.n, 1);
				global::AppState.nk = global::AppState.ConfigStore.a("INTERNAL", "GLaunchListTop_" + RuntimeFlags2.n, 1);
			}
			break;
		// 8788 builds nothing but still goes through the bookkeeping after the switch.
		case 8788:
			break;
		case 1170:
			// The weather page is up: the loop draws the weather view (AppHost.k) while th holds.
			global::AppState.th = true;
			break;
		case 503:
			// The YouTube screen lists the videos found for the selected game.
			SearchYouTubeFeed("", false);
			break;
		default:
			// Screens 3200–3500 behave like screen 8 with gp(0) but keep their own number.
			if (global::AppState.CurrentScreen >= 3200 && global::AppState.CurrentScreen <= 3500)
			{
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
				RenderBackdrop();
				global::AppState.BackgroundSource = BackupEnums.BakSelected.Start;
				gp(0);
				if (!MediaPaths.ap)
				{
					SaveListSelection();
				}
				else
				{
					LoadSelectedListEntry();
				}
			}
			else
			{
				// Any other screen clears te, so it is not treated like a list screen.
				global::AppState.te = false;
				// No list code for this screen: it offers no rows, not those of the screen before (the
				// browser, 30, and the news and video pages, 501 and 504, show the page of the row that opened them).
				if (global::AppState.CurrentScreen != 30 && global::AppState.CurrentScreen != 501 && global::AppState.CurrentScreen != 504)
				{
					ClearList();
				}
			}
			break;
		}
		// sz records the screen after any rewrite in the switch.
		global::AppState.sz = global::AppState.CurrentScreen;
		// ta joins screen, ListCount and p, r, ac, e and d of row 1 with no separator. Changing
		// the screen, the count or the first row changes the pieces it is built from; screen 2221
		// with ListCount 5 starts the string with "22215".
		global::AppState.ta = global::AppState.CurrentScreen.ToString() + global::AppState.ListCount + GameList.i[1].p + GameList.i[1].r + GameList.i[1].ac + GameList.i[1].e + GameList.i[1].d;
		// rd overrides whatever te a branch left, so any branch that set rd (29, 341, 69, 700,
		// 551) ends with te false.
		if (global::AppState.rd)
		{
			global::AppState.te = false;
		}
	}
}
