/*
 * Decides what activating the entry at GameList.i[AppState.ol] does: switch screens, set MediaType
 * and LastMediaType, change shared flags, or build an AudioPlayer.LaunchRequest and start a
 * launch. ActivateSelectedItem first runs a guard, then a loop that handles input, record
 * shortcuts, special tags and per-screen launches, then dispatches on the entry's command string.
 * Entries on other screens that no branch returns for end up in the MAME request at the bottom.
 * State lives in shared statics (AppState, GameList, EmulatorConfig, RuntimeFlags2) and the form
 * fields awd and awe, so the order of writes matters: for example, ja is tested against
 * LastMediaType before MediaType and LastMediaType are overwritten.
 */
using System;
using System.Windows.Forms;

#nullable disable warnings

public partial class MainForm : Form
{
	/// <summary>
	/// force lets the call pass the blocked guard, and skipListInput keeps ProcessLaunchListInput
	/// from running on each loop pass. The method returns nothing; all of its effects are writes to
	/// shared state and calls to ChangeScreen or the launch helpers.
	/// </summary>
	private void ActivateSelectedItem(bool force, bool skipListInput)
	{
		// blocked starts true, so any state that does not match the guarded condition below blocks
		// the call. Example: with AppState.na at 4 the if is skipped, blocked stays true, and the
		// call returns unless force is set or the screen 2010 exception applies.
		var blocked = true;
		// blocked can only be cleared when one of three things holds: StringCompare.a of
		// InputState.Command and "" is nonzero, mm is set, or the screen is 2010. In addition,
		// gq.a must be false, the screen must not be 50, and na must equal 5. While gq.a stays
		// true, which the -|-Update-|- branch sets, later calls stay blocked.
		if ((StringCompare.a(InputState.Command, "", false) != 0 || global::AppState.mm || global::AppState.CurrentScreen == 2010)
			&& !global::AppState.gq.a && global::AppState.CurrentScreen != 50 && global::AppState.na == 5)
		{
			// Even in the allowed state, the call is blocked when ps is 1 and dy is set, unless sg
			// and so are both set. Example: ps 2 gives blocked false whatever dy holds.
			blocked = (global::AppState.ps == 1 && global::AppState.dy) & !(global::AppState.sg & global::AppState.so);
		}

		// A blocked call still proceeds in three cases: blocked is false, force is true, or
		// GameList.t[2010].b is set while CurrentScreen is 2010. Non-short-circuit & is used, so
		// every operand is evaluated, including the GameList.t lookup.
		if (blocked & !force & !(GameList.t[2010].b & global::AppState.CurrentScreen == 2010))
		{
			return;
		}

		string command;
		string tag;
		// launchMame and otherItem record which break left the loop. If neither is set, the break
		// came from the unmatched-command else, and the command dispatch after the loop runs.
		var launchMame = false;
		var otherItem = false;
		// This loop runs at most twice. The only continue is in the LastConsole branch, which sets
		// CurrentScreen to 2220 and goes round once more. Every other path returns or breaks out to the
		// otherItem or launchMame handling after the loop.
		while (true)
		{
			// On screen 2010, everything after the guard is handed to pq. The LastConsole repeat
			// never reaches this point through 2010, because it sets CurrentScreen to 2220.
			if (global::AppState.CurrentScreen == 2010)
			{
				pq();
				return;
			}

			// command and tag are read from the entry's p and r on each pass. The later branches
			// compare both, and every launch request except the Daphne ones copies command into
			// f.e.
			command = GameList.i[global::AppState.ol].p;
			tag = GameList.i[global::AppState.ol].r;
			// Unless sg, so and mm are all true, the call continues only when oa is exactly 0.0
			// and ps is 2. Example: oa 0.5 with ps 2 returns here.
			if ((global::AppState.oa != 0.0 || global::AppState.ps != 2) && !(global::AppState.sg & global::AppState.so & global::AppState.mm))
			{
				return;
			}

			// ProcessLaunchListInput runs before any of the InputState.Command tests below on the
			// same pass.
			if (!skipListInput)
			{
				ProcessLaunchListInput();
			}

			// HandleNavigationInput runs only when three things hold: the sg/so/BIGIMAGES
			// condition fails or mm is set, RuntimeFlags2.t is exactly 1.0, and it is not the case
			// that sb is set without by while sg is false. After the RESUME, EXITGAME or
			// RECORDVIDEO branches lower t by a nonzero w, t is no longer 1.0 and this call is
			// skipped.
			if (!(global::AppState.sg & (global::AppState.so | StringCompare.a(GameList.i[0].q, "BIGIMAGES", false) == 0)) || global::AppState.mm)
			{
				if (RuntimeFlags2.t == 1.0 && !((global::AppState.sb & !global::AppState.by) & !global::AppState.sg))
				{
					HandleNavigationInput();
				}
			}

			// RECORDX switches to screen 25 only from the listed screens. On any other screen it
			// falls through to the ENTER/MENU test, which returns unless mm is set.
			// ResetInputState runs before ChangeScreen.
			if (StringCompare.a(InputState.Command, "RECORDX", false) == 0 && (global::AppState.CurrentScreen == 20 | global::AppState.CurrentScreen == 222 | global::AppState.CurrentScreen == 223 | global::AppState.CurrentScreen == 224
				| global::AppState.CurrentScreen == 225 | global::AppState.CurrentScreen == 226 | global::AppState.CurrentScreen == 227 | global::AppState.CurrentScreen == 2227 | global::AppState.CurrentScreen == 2220 | global::AppState.CurrentScreen == 2221
				| global::AppState.CurrentScreen == 2222 | global::AppState.CurrentScreen == 2223 | global::AppState.CurrentScreen == 2228 | global::AppState.CurrentScreen == 228 | global::AppState.CurrentScreen == 2224 | global::AppState.CurrentScreen == 2225
				| global::AppState.CurrentScreen == 2226 | global::AppState.CurrentScreen == 220 | global::AppState.CurrentScreen == 228 | global::AppState.CurrentScreen == 21))
			{
				ResetInputState();
				ChangeScreen(25, true, false, true);
				return;
			}

			// RECORD is acted on only on screen 40, the screen that -|-VIDEO-|- and -|-MOVIES-|-
			// open, and it leads to screen 45.
			if (StringCompare.a(InputState.Command, "RECORD", false) == 0 && global::AppState.CurrentScreen == 40)
			{
				ResetInputState();
				ChangeScreen(45, true, false, true);
				return;
			}

			// From here on, the command must be ENTER or MENU, or mm must already be set. The
			// LastConsole branch sets mm, which also lets its repeat pass this test.
			if (StringCompare.a(InputState.Command, "ENTER", false) != 0 && StringCompare.a(InputState.Command, "MENU", false) != 0 && !global::AppState.mm)
			{
				return;
			}

			// Each non-null slot of RuntimeFlags2.AppState.r, from 0 through the value
			// StringUtil.bj returns, gets chw called and is then set to null. The two calls sit in
			// separate try blocks, so a slot is cleared even when chw throws. The sweep is skipped
			// when sg and so are both set.
			if (RuntimeFlags2.AppState.r != null && !(global::AppState.sg & global::AppState.so))
			{
				var lastIndex = StringUtil.bj(RuntimeFlags2.AppState.r);
				for (var i = 0; i <= lastIndex; i++)
				{
					if (RuntimeFlags2.AppState.r[i] != null)
					{
						try
						{
							RuntimeFlags2.AppState.r[i].chw();
						}
						catch (Exception)
						{
						}

						try
						{
							RuntimeFlags2.AppState.r[i] = null;
						}
						catch (Exception)
						{
						}
					}
				}
			}

			// An entry whose n is 9009 only clears mm and ends the call.
			if (GameList.i[global::AppState.ol].n == 9009)
			{
				global::AppState.mm = false;
				return;
			}

			// An entry is dropped here if its d, after StringUtil.aj, passes StringUtil.bv with
			// "||text|*", or if its d equals "---TEXT---". mm is cleared before returning.
			if (StringUtil.bv(StringUtil.aj(GameList.i[global::AppState.ol].d), "||text|*") || StringCompare.a(GameList.i[global::AppState.ol].d, "---TEXT---", false) == 0)
			{
				global::AppState.mm = false;
				return;
			}

			// RESUME, EXITGAME and RECORDVIDEO are recognised in either tag (the entry's r) or the
			// entry's t, and the single | evaluates both comparisons. Each sets AppFlags.a and
			// lowers RuntimeFlags2.t by RuntimeFlags2.w. Example: t 1.0 with w 0.25 leaves 0.75,
			// so on later calls the t == 1.0 checks fail and launches skip AudioPlayer.a.
			if (StringCompare.a(tag, "-|-RESUME-|-", false) == 0 | StringCompare.a(GameList.i[global::AppState.ol].t, "-|-RESUME-|-", false) == 0)
			{
				AppFlags.a = true;
				RuntimeFlags2.t -= RuntimeFlags2.w;
				return;
			}

			if (StringCompare.a(tag, "-|-EXITGAME-|-", false) == 0 | StringCompare.a(GameList.i[global::AppState.ol].t, "-|-EXITGAME-|-", false) == 0)
			{
				AppFlags.a = true;
				AppFlags.c = true;
				RuntimeFlags2.t -= RuntimeFlags2.w;
				return;
			}

			// RECORDVIDEO calls StopEmulator before it sets any flags, and it sets AppFlags.b
			// where EXITGAME sets AppFlags.c.
			if (StringCompare.a(tag, "-|-RECORDVIDEO-|-", false) == 0 | StringCompare.a(GameList.i[global::AppState.ol].t, "-|-RECORDVIDEO-|-", false) == 0)
			{
				StopEmulator();
				AppFlags.a = true;
				AppFlags.b = true;
				RuntimeFlags2.t -= RuntimeFlags2.w;
				return;
			}

			// awd takes the value of awe on every screen except 7 and 1001–1004, where awd keeps
			// whatever it already holds. A MENU command then forces awd true. The screen 20,
			// screen 9 and -|-DVD-|- branches read awd.
			if (!(global::AppState.CurrentScreen == 7) & !(global::AppState.CurrentScreen == 1001) & !(global::AppState.CurrentScreen == 1002) & !(global::AppState.CurrentScreen == 1003) & !(global::AppState.CurrentScreen == 1004))
			{
				awd = awe;
			}

			if (StringCompare.a(InputState.Command, "MENU", false) == 0)
			{
				awd = true;
			}

			// This second text check returns on an empty d, on a d passing StringUtil.bv with
			// "||text*", or on "---TEXT---". Unlike the earlier check, it leaves mm as it is.
			if (StringCompare.a(GameList.i[global::AppState.ol].d, "", false) == 0 || StringUtil.bv(StringUtil.aj(GameList.i[global::AppState.ol].d), "||text*")
				|| StringCompare.a(GameList.i[global::AppState.ol].d, "---TEXT---", false) == 0)
			{
				return;
			}

			// On screens 4000–4002 the entry's p picks the target: "-|-Addin-|-", an empty p or
			// "0" lead to 4000, and any other value leads to 4001. MediaType becomes ADDIN either
			// way.
			if (global::AppState.CurrentScreen == 4000 || global::AppState.CurrentScreen == 4001 || global::AppState.CurrentScreen == 4002)
			{
				if ((StringCompare.a(GameList.i[global::AppState.ol].p, "-|-Addin-|-", false) == 0
					|| StringCompare.a(GameList.i[global::AppState.ol].p, "", false) == 0) || StringCompare.a(GameList.i[global::AppState.ol].p, "0", false) == 0)
				{
					ChangeScreen(4000, true, false, true);
				}
				else
				{
					ChangeScreen(4001, true, false, true);
				}

				global::AppState.MediaType = "ADDIN";
				global::AppState.LastMediaType = global::AppState.MediaType;
				return;
			}

			// An entry whose e equals Resources.AppSettings.hg and whose r is OTHERMAME breaks out
			// with launchMame set. It skips every remaining test and goes straight to the MAME
			// request at the end.
			if (StringCompare.a(GameList.i[global::AppState.ol].e, Resources.AppSettings.hg, false) == 0 & StringCompare.a(GameList.i[global::AppState.ol].r, "OTHERMAME", false) == 0)
			{
				launchMame = true;
				break;
			}

			// The four handlers run in this order, and || stops at the first one that returns
			// true, so handlers after it are not called.
			if (HandleListCommand() || HandleNavigationCommand() || RunLaunchCommand() || RunSecondaryCommand())
			{
				return;
			}

			// On screens 670 and 671 the entry's s picks the action. "play" and "info" clear s
			// before ChangeScreen, so the next activation of the same entry takes the plain 670
			// path. "info" also copies e into GameList.q.e and replaces p with l before screen 399
			// opens.
			if (global::AppState.CurrentScreen == 670 | global::AppState.CurrentScreen == 671)
			{
				if (StringCompare.a(GameList.i[global::AppState.ol].s, "play", false) == 0)
				{
					BackgroundSlots.j = "VIDEO";
					GameList.i[global::AppState.ol].s = "";
					ChangeScreen(400, true, false, true);
				}
				else if (StringCompare.a(GameList.i[global::AppState.ol].s, "info", false) == 0)
				{
					BackgroundSlots.j = "VIDEO";
					GameList.q.e = GameList.i[global::AppState.ol].e;
					GameList.i[global::AppState.ol].s = "";
					GameList.i[global::AppState.ol].p = GameList.i[global::AppState.ol].l;
					ChangeScreen(399, true, false, true);
				}
				else
				{
					ChangeScreen(670, true, false, true);
				}

				global::AppState.MediaType = "TV";
				global::AppState.LastMediaType = global::AppState.MediaType;
				return;
			}

			// Screen 672 always opens screen 400, and it sets BackgroundSlots.j after ChangeScreen
			// rather than before.
			if (global::AppState.CurrentScreen == 672)
			{
				ChangeScreen(400, true, false, true);
				BackgroundSlots.j = "VIDEO";
				global::AppState.MediaType = "TV";
				global::AppState.LastMediaType = global::AppState.MediaType;
				return;
			}

			if (global::AppState.CurrentScreen == 20)
			{
				// On screen 20, a [DAPHNE] entry returns here only when awd or ForceLaunch is set.
				// Otherwise no branch returns, and the screen test below sets otherItem. The
				// [DAPHNE] branch after the loop then launches the entry with a DAPHNE request.
				if (StringCompare.a(GameList.i[global::AppState.ol].s, "[DAPHNE]", false) == 0)
				{
					if (awd || global::AppState.ForceLaunch)
					{
						// CurrentIndex 1000 matches the AudioPlayer.bqx value that the Daphne
						// launches after the loop use.
						EmulatorConfig.CurrentIndex = 1000;
						ChangeScreen(1002, true, false, true);
						global::AppState.SearchText = "";
						return;
					}
				}
				else
				{
					// && binds tighter than ||, so ForceLaunch alone takes this path; otherwise
					// awd must be set and the current emulator's cy must be clear. The branch
					// returns whatever AudioPlayer.chi gives for the emulator's aj, and screen
					// 1001 opens only when chi returns true.
					if (awd && !EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cy || global::AppState.ForceLaunch)
					{
						if (AudioPlayer.chi(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj))
						{
							if (global::AppState.CurrentScreen == 29)
							{
								global::AppState.MediaType = "EMU";
								global::AppState.LastMediaType = global::AppState.MediaType;
							}

							ChangeScreen(1001, true, false, true);
						}

						return;
					}

					// b and d come from the current emulator entry (aj and ao), c and e come from
					// the selected entry (e and d), f.a–f.d come from its i, f, h and g, and f.e
					// comes from command. mm is set before the launch attempt and cleared again
					// when AudioPlayer.a returns false.
					var request = default(AudioPlayer.LaunchRequest);
					global::AppState.mm = true;
					request.b = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj;
					request.c = GameList.i[global::AppState.ol].e;
					request.d = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ao;
					request.e = GameList.i[global::AppState.ol].d;
					request.f.a = GameList.i[global::AppState.ol].i;
					request.f.c = GameList.i[global::AppState.ol].h;
					request.f.d = GameList.i[global::AppState.ol].g;
					request.f.b = GameList.i[global::AppState.ol].f;
					request.f.e = command;
					AudioPlayer.bqx = EmulatorConfig.CurrentIndex;
					// When RuntimeFlags2.t is not exactly 1.0, AudioPlayer.a is not called and mz
					// runs directly. The same split appears in every launch below.
					if (RuntimeFlags2.t == 1.0)
					{
						if (AudioPlayer.a(request, ""))
						{
							mz();
						}
						else
						{
							global::AppState.mm = false;
						}
					}
					else
					{
						mz();
					}

					return;
				}
			}

			if (global::AppState.CurrentScreen == 21)
			{
				// ac replaces the emulator index only when it is positive; an ac of 0 keeps the
				// current EmulatorConfig.CurrentIndex. Screen 21 then launches through
				// LaunchGame(false) rather than mz.
				if (GameList.i[global::AppState.ol].ac > 0)
				{
					EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].ac;
				}

				global::AppState.mm = true;
				var listRequest = default(AudioPlayer.LaunchRequest);
				listRequest.b = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj;
				listRequest.c = GameList.i[global::AppState.ol].e;
				listRequest.d = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ao;
				listRequest.e = GameList.i[global::AppState.ol].d;
				listRequest.f.a = GameList.i[global::AppState.ol].i;
				listRequest.f.c = GameList.i[global::AppState.ol].h;
				listRequest.f.d = GameList.i[global::AppState.ol].g;
				listRequest.f.b = GameList.i[global::AppState.ol].f;
				listRequest.f.e = command;
				AudioPlayer.bqx = EmulatorConfig.CurrentIndex;
				if (RuntimeFlags2.t == 1.0)
				{
					if (AudioPlayer.a(listRequest, ""))
					{
						LaunchGame(false);
					}
					else
					{
						global::AppState.mm = false;
					}
				}
				else
				{
					LaunchGame(false);
				}

				return;
			}

			// Only screens 8, 3200–3500 and 9999–10020 reach the command dispatch; every other
			// screen breaks with otherItem set. Example: CurrentScreen 2220 breaks here, while
			// 3300 continues.
			if (global::AppState.CurrentScreen != 8 && !(global::AppState.CurrentScreen >= 3200 && global::AppState.CurrentScreen <= 3500)
				&& !(global::AppState.CurrentScreen >= 9999 && global::AppState.CurrentScreen <= 10020))
			{
				otherItem = true;
				break;
			}

			// Most screen-opening branches below share one pattern. They call ChangeScreen and
			// clear the entry's aa. They set ja when StringCompare.a of LastMediaType and "" is
			// nonzero and MediaPaths.ap is false. Then they set MediaType and copy it to
			// LastMediaType. The ja test runs before that overwrite, so it sees the previous media
			// type. A matched branch ends at the return after the chain.
			if (StringCompare.a(command, "-|-MENU-|-", false) == 0)
			{
				ChangeScreen(GameList.i[global::AppState.ol].u, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				// The media type suffix is ObjectConverter.cme of the entry's u, the same value
				// passed to ChangeScreen.
				global::AppState.MediaType = "LIST__" + ObjectConverter.cme(GameList.i[global::AppState.ol].u);
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-STARTMAME-|-", false) == 0)
			{
				ChangeScreen(81, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "LIST";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-STARTEMU-|-", false) == 0)
			{
				ChangeScreen(82, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "LIST";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-STARTMEDIA-|-", false) == 0)
			{
				ChangeScreen(83, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "LIST";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-STARTSEARCH-|-", false) == 0)
			{
				ChangeScreen(2010, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "SEARCH";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-STARTAPPS-|-", false) == 0)
			{
				ChangeScreen(84, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "LIST";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-STARTCONTROL-|-", false) == 0)
			{
				ChangeScreen(85, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "LIST";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-MAMENET-|-", false) == 0)
			{
				ChangeScreen(257, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-MAMEALL-|-", false) == 0)
			{
				// MAMEALL changes nothing when AudioPlayer.chi("MAME") returns false, and the
				// chain still ends at the return.
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-TOGGLE-|-", false) == 0)
			{
				// TOGGLE steps lt, qd and dy. With BackupEnums.h set, it flips lt. Otherwise it
				// cycles through four states: dy false with lt false, then lt true, then dy true
				// with lt false and fn false, then lt true again. After that it returns to dy
				// false with lt false, reading fn from the showbuttons setting through
				// ProcessLauncher.cgb. In every case qd ends as the opposite of lt.
				ResetInputState();
				if (BackupEnums.h)
				{
					if (global::AppState.lt)
					{
						global::AppState.lt = false;
						global::AppState.qd = true;
					}
					else
					{
						global::AppState.lt = true;
						global::AppState.qd = false;
					}
				}
				else if (!global::AppState.dy)
				{
					if (!global::AppState.lt)
					{
						global::AppState.lt = true;
						global::AppState.qd = false;
					}
					else
					{
						global::AppState.dy = true;
						global::AppState.fn = false;
						global::AppState.lt = false;
						global::AppState.qd = true;
					}
				}
				else if (!global::AppState.lt)
				{
					global::AppState.lt = true;
					global::AppState.qd = false;
				}
				else
				{
					global::AppState.dy = false;
					global::AppState.fn = ProcessLauncher.cgb(ConfigReader.a("showbuttons", "true"));
					global::AppState.lt = false;
					global::AppState.qd = true;
				}

				global::AppState.mm = false;
				SoundPlayer.a(ref SoundPlayer.l);
				MediaPaths.ch = "";
				global::AppState.mj = -1;
				GameList.i[global::AppState.ol].aa = "";
				// After the toggle, the entry's aa is cleared and jh(false, false) runs. TOGGLE
				// neither changes screen nor touches MediaType.
				jh(false, false);
			}
			else if (StringCompare.a(command, "-|-THEMEPICKER-|-", false) == 0)
			{
				ChangeScreen(550, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "THEMES";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Addin-|-", false) == 0)
			{
				ChangeScreen(4000, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "ADDIN";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-NEWS-|-", false) == 0)
			{
				ChangeScreen(500, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "NEWS";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Random-|-", false) == 0)
			{
				ChangeScreen(700, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				global::AppState.MediaType = "RANDOM";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Most-|-", false) == 0)
			{
				ChangeScreen(800, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				global::AppState.MediaType = "MOST";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Last-|-", false) == 0 || StringCompare.a(tag, "-|-Last-|-", false) == 0)
			{
				ChangeScreen(801, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				global::AppState.MediaType = "LAST";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-LastConsole-|-", false) == 0 || StringCompare.a(tag, "-|-LastConsole-|-", false) == 0)
			{
				// The entry's u becomes the emulator index and mm is set. CurrentScreen is written
				// directly instead of through ChangeScreen. On the repeat pass, screen 2220
				// reaches the screen test above and breaks with otherItem set.
				global::AppState.mm = true;
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				global::AppState.CurrentScreen = 2220;
				continue;
			}
			else
			{
				// A command that matches nothing here leaves the loop with both flags false, so
				// the second dispatch after the loop handles it.
				break;
			}

			return;
		}

		// This dispatch runs only on screens 8, 3200–3500 and 9999–10020, for a command the first
		// chain did not match. It always ends at the return below, so it never falls into the MAME
		// launch. Many branches are gated by AudioPlayer.chi("MAME") and change nothing when chi
		// returns false.
		if (!launchMame && !otherItem)
		{
			if (StringCompare.a(command, "-|-SETUP-|-", false) == 0)
			{
				ChangeScreen(10000, true, false, true);
			}
			else if (StringCompare.a(command, "-|-SETUPWIZARD-|-", false) == 0)
			{
				ChangeScreen(10001, true, false, true);
			}
			else if (StringCompare.a(command, "-|-MAMEF-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					// Most branches in this chain test ja against their own media type name.
					// Example: if LastMediaType is already FAV, choosing -|-MAMEF-|- again leaves
					// ja untouched.
					if (StringCompare.a(global::AppState.LastMediaType, "FAV", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "FAV";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-NeoGeo-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "NEOGEO", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "NEOGEO";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-ORIGINAL-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "ORIGINAL", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "ORIGINAL";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-GENRES-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(2221, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "GENRES", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "GENRES";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-ADULT-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "ADULT", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "ADULT";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-CHD-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "CHD", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "CHD";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-HORIZONTAL-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "HORIZONTAL", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "HORIZONTAL";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-MAWS-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					// The MAWS media type is a composite string built from
					// Resources.AppSettings.ey, AppPath and a path under DATA. The comparison and
					// the assignment build it the same way, so repeating the selection leaves ja
					// untouched; the GAMEEXPLAYED branch does the same with fa.
					if (StringCompare.a(global::AppState.LastMediaType, "CUSTOMMAMELIST=" + Resources.AppSettings.ey + "=" + global::AppState.AppPath + "\\DATA\\Maws.ini=mawsonline", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "CUSTOMMAMELIST=" + Resources.AppSettings.ey + "=" + global::AppState.AppPath + "\\DATA\\Maws.ini=mawsonline";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-GAMEEXPLAYED-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "CUSTOMMAMELIST=" + Resources.AppSettings.fa + "=" + global::AppState.AppPath + "\\DATA\\RalveRixPlayed.ini=gameexonline", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "CUSTOMMAMELIST=" + Resources.AppSettings.fa + "=" + global::AppState.AppPath + "\\DATA\\RalveRixPlayed.ini=gameexonline";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-NOTPLAYED-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "NOTPLAYED", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "NOTPLAYED";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-VERTICAL-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "VERTICAL", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "VERTICAL";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-ATARI-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "ATARI", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "ATARI";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-GUN-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "GUN", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "GUN";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-SPINNER-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "SPINNER", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "SPINNER";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-TRACKBALL-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "TRACKBALL", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "TRACKBALL";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-GOLDEN-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "GOLDEN", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "GOLDEN";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-CPS-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "CPS", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "CPS";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-LASTGAME-|-", false) == 0)
			{
				ChangeScreen(60, true, false, true);
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Vector-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "VECTOR", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "VECTOR";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-Daphne-|-", false) == 0)
			{
				ChangeScreen(9, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "DAPHNE", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "DAPHNE";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-4player-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "4PLAYER", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "4PLAYER";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-MAMEMulti-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "MULTI", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "MULTI";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-Jukebox-|-", false) == 0)
			{
				// Jukebox and Karaoke open their song lists (ChangeScreen builds them). When
				// ContextSelection.e is non-empty, hf runs before the state flags are cleared.
				global::AppState.te = false;
				ChangeScreen(10, true, false, true);
				JukeboxState.g = true;
				global::AppState.na = 16;
				if (StringCompare.a(ContextSelection.e, "", false) != 0)
				{
					DialogHelper.hf(global::AppState.dp);
				}

				global::AppState.tg = false;
				global::AppState.th = false;
				global::AppState.mm = false;
				SoundPlayer.a(ref SoundPlayer.l);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "JUKEBOX", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "JUKEBOX";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Karaoke-|-", false) == 0)
			{
				global::AppState.te = false;
				ChangeScreen(110, true, false, true);
				global::AppState.na = 16;
				if (StringCompare.a(ContextSelection.e, "", false) != 0)
				{
					DialogHelper.hf(global::AppState.dp);
				}

				global::AppState.tg = false;
				global::AppState.th = false;
				global::AppState.mm = false;
				SoundPlayer.a(ref SoundPlayer.l);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "KARAOKE", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "KARAOKE";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-RandomEXNOTHING-|-", false) == 0)
			{
				ChangeScreen(300, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				global::AppState.MediaType = "RANDOM";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-AllEmu-|-", false) == 0)
			{
				// AllEmu and Emu call AudioPlayer.chi with the entry's e rather than "MAME".
				// AllEmu always sets index 1, while Emu takes the entry's u. Both also require
				// RuntimeFlags2.d and RuntimeFlags2.e to be false before they set ja.
				if (AudioPlayer.chi(GameList.i[global::AppState.ol].e))
				{
					ChangeScreen(2220, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					EmulatorConfig.CurrentIndex = 1;
					if (StringCompare.a(global::AppState.LastMediaType, "EMU", false) != 0 && !MediaPaths.ap && !RuntimeFlags2.d && !RuntimeFlags2.e)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "EMU";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-EmuErr-|-", false) == 0)
			{
				ChangeScreen(304, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				// The entry's u becomes the emulator index, but it is reset to 0 when it exceeds
				// the value StringUtil.bj returns for EmulatorConfig.Emulators. Example: u 7 with
				// bj giving 5 leaves CurrentIndex at 0.
				if (EmulatorConfig.CurrentIndex > StringUtil.bj(EmulatorConfig.Emulators))
				{
					EmulatorConfig.CurrentIndex = 0;
				}

				if (StringCompare.a(global::AppState.LastMediaType, "EMUERR", false) != 0 && !MediaPaths.ap && !RuntimeFlags2.d && !RuntimeFlags2.e)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "EMUERR";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Emu-|-", false) == 0)
			{
				if (AudioPlayer.chi(GameList.i[global::AppState.ol].e))
				{
					ChangeScreen(20, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
					if (EmulatorConfig.CurrentIndex > StringUtil.bj(EmulatorConfig.Emulators))
					{
						EmulatorConfig.CurrentIndex = 0;
					}

					if (StringCompare.a(global::AppState.LastMediaType, "EMU", false) != 0 && !MediaPaths.ap && !RuntimeFlags2.d && !RuntimeFlags2.e)
					{
						global::AppState.ja = true;
					}

					// ChangeScreen(20) runs first, so ow and ku are only updated if the mode is 29 after
					// that call.
					if (global::AppState.CurrentScreen == 29)
					{
						global::AppState.MediaType = "EMU";
						global::AppState.LastMediaType = global::AppState.MediaType;
					}
				}
			}
			else if (StringCompare.a(command, "-|-App-|-", false) == 0)
			{
				global::AppState.mm = true;
				// -|-App-|- sets mm and calls LaunchGame(false, 0) without building a launch
				// request or consulting AudioPlayer.
				LaunchGame(false, 0);
			}
			else if (StringCompare.a(command, "-|-HTML-|-", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				ChangeScreen(30, true, false, true);
				global::AppState.MediaType = "HTML";
				global::AppState.LastMediaType = global::AppState.MediaType;
				GameList.i[global::AppState.ol].aa = "";
			}
			else if (StringCompare.a(command, "-|-MCEEXPORT-|-", false) == 0)
			{
				ChangeScreen(2000, true, false, true);
				global::AppState.MediaType = "MCEEXPORT";
				global::AppState.LastMediaType = global::AppState.MediaType;
				GameList.i[global::AppState.ol].aa = "";
			}
			else if (StringCompare.a(command, "-|-WEATHER-|-", false) == 0)
			{
				// The null-conditional call skips Refresh when AppHost.k is null, and screen 1170
				// opens either way.
				AppHost.k?.Refresh();
				ChangeScreen(1170, true, false, true);
				global::AppState.MediaType = "WEATHER";
				global::AppState.LastMediaType = global::AppState.MediaType;
				GameList.i[global::AppState.ol].aa = "";
			}
			else if (StringCompare.a(command, "-|-SCREENIE-|-", false) == 0)
			{
				ChangeScreen(341, true, false, true);
				global::AppState.MediaType = "SCREENIE";
				global::AppState.LastMediaType = global::AppState.MediaType;
				GameList.i[global::AppState.ol].aa = "";
			}
			else if (StringCompare.a(command, "-|-VIDEO-|-", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				if (EmulatorConfig.CurrentIndex > StringUtil.bj(EmulatorConfig.Emulators))
				{
					EmulatorConfig.CurrentIndex = 0;
				}

				ChangeScreen(40, true, false, true);
				global::AppState.MediaType = "VIDEO";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-MOVIES-|-", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				if (EmulatorConfig.CurrentIndex > StringUtil.bj(EmulatorConfig.Emulators))
				{
					EmulatorConfig.CurrentIndex = 0;
				}

				ChangeScreen(40, true, false, true);
				global::AppState.MediaType = "VIDEO";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-DVDDISK-|-", false) == 0)
			{
				ChangeScreen(410, true, false, true);
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				if (EmulatorConfig.CurrentIndex > StringUtil.bj(EmulatorConfig.Emulators))
				{
					EmulatorConfig.CurrentIndex = 0;
				}

				global::AppState.MediaType = "DVDDISK";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Pictures-|-", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				ChangeScreen(120, true, false, true);
				global::AppState.MediaType = "PICTURES";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Mediaplayer-|-", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				ChangeScreen(121, true, false, true);
				global::AppState.MediaType = "MEDIAPLAYER";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-YOUTUBE-|-", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				ChangeScreen(503, true, false, true);
				global::AppState.MediaType = "YOUTUBE";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-TV-|-", false) == 0)
			{
				ChangeScreen(670, true, false, true);
				global::AppState.MediaType = "TV";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-EBOOK-|-", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				ChangeScreen(2020, true, false, true);
				global::AppState.MediaType = "EBOOK";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-DVD-|-", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				// discTitle stays the empty string unless awd is set, in which case it comes from
				// GetFirstDiscTitle through StringUtil.ay.
				var discTitle = "";
				if (awd)
				{
					discTitle = StringUtil.ay(GetFirstDiscTitle());
				}

				// InitializeDvdRipFolder sits behind a non-short-circuit &, so it runs even when
				// awd is false and can run twice in one call. When awd is false, the title is
				// empty and screen 400 opens. When awd is true and the title is empty, it is
				// called here, and if it returns true it is called again in the else-if, which
				// then opens 1005. A non-empty title skips the call here, because ||
				// short-circuits, and calls it once below. A false result there falls to the
				// bookmark test.
				if (!(StringCompare.a(discTitle, "", false) != 0 || awd & InitializeDvdRipFolder()))
				{
					ChangeScreen(400, true, false, true);
				}
				else if (!(awd & InitializeDvdRipFolder()))
				{
					// The bookmark test opens 1005 when FileHelper.az returns true for
					// DATA\DVDBOOKMARKS\<discTitle> under AppPath, and 400 otherwise.
					var bookmarkPath = global::AppState.AppPath + "\\DATA\\DVDBOOKMARKS\\" + discTitle;
					if (FileHelper.az(ref bookmarkPath))
					{
						ChangeScreen(1005, true, false, true);
					}
					else
					{
						ChangeScreen(400, true, false, true);
					}
				}
				else
				{
					ChangeScreen(1005, true, false, true);
				}

				BackgroundSlots.j = "DVD";
				global::AppState.MediaType = "DVD";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Radio-|-", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				if (global::AppState.tp)
				{
					ChangeScreen(130, true, false, true);
				}
				else
				{
					ChangeScreen(134, true, false, true);
				}

				global::AppState.MediaType = "RADIO";
				global::AppState.LastMediaType = global::AppState.MediaType;
			}
			else if (StringCompare.a(command, "-|-Update-|-", false) == 0)
			{
				// Update opens no screen; it sets the four gq fields and clears mm. With gq.a
				// true, the guard at the top of this method leaves blocked true, so later calls
				// return unless force is passed.
				global::AppState.gq.a = true;
				global::AppState.gq.e = 0.05;
				global::AppState.gq.b = 4;
				global::AppState.gq.c = Resources.AppSettings.lm;
				global::AppState.mm = false;
			}
			else if (StringCompare.a(command, "-|-Zinc-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "ZINC", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "ZINC";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-CUSTOMMAMELIST-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "CUSTOMMAMELIST=" + GameList.i[global::AppState.ol].d, false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "CUSTOMMAMELIST=" + GameList.i[global::AppState.ol].d;
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-MODEL2-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "MODEL2", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "MODEL2";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-MODEL3-|-", false) == 0)
			{
				if (AudioPlayer.chi("MAME"))
				{
					ChangeScreen(0, true, false, true);
					GameList.i[global::AppState.ol].aa = "";
					if (StringCompare.a(global::AppState.LastMediaType, "MODEL3", false) != 0 && !MediaPaths.ap)
					{
						global::AppState.ja = true;
					}

					global::AppState.MediaType = "MODEL3";
					global::AppState.LastMediaType = global::AppState.MediaType;
				}
			}
			else if (StringCompare.a(command, "-|-Exit-|-", false) == 0)
			{
				var canExit = true;
				// Exit and the Shutdown, Restart, LogOff, Suspend and Hibernate branches do
				// nothing while amv is non-null and IsAlive. Nothing in this method retries them
				// afterwards.
				if (amv != null && amv.IsAlive)
				{
					canExit = false;
				}

				if (canExit)
				{
					global::AppState.ExitRequested = true;
					global::AppState.mm = false;
					global::AppState.th = false;
					global::AppState.tg = true;
					SoundPlayer.a(ref SoundPlayer.l);
				}
			}
			else if (StringCompare.a(command, "-|-Shutdown-|-", false) == 0)
			{
				var canShutdown = true;
				if (amv != null && amv.IsAlive)
				{
					canShutdown = false;
				}

				if (canShutdown)
				{
					global::AppState.MediaType = "";
					pw();
					global::AppState.ExitRequested = true;
					global::AppState.th = false;
					global::AppState.tg = true;
					global::AppState.mm = false;
					SoundPlayer.a(ref SoundPlayer.l);
					// Shutdown, Restart and LogOff each call pw, set ExitRequested, and leave a
					// different bj value: 1, 3 and 2. Exit sets ExitRequested without calling pw
					// and leaves bj unchanged.
					global::AppState.bj = 1;
				}
			}
			else if (StringCompare.a(command, "-|-Restart-|-", false) == 0)
			{
				var canRestart = true;
				if (amv != null && amv.IsAlive)
				{
					canRestart = false;
				}

				if (canRestart)
				{
					global::AppState.MediaType = "";
					pw();
					global::AppState.ExitRequested = true;
					global::AppState.th = false;
					global::AppState.tg = true;
					global::AppState.mm = false;
					SoundPlayer.a(ref SoundPlayer.l);
					global::AppState.bj = 3;
				}
			}
			else if (StringCompare.a(command, "-|-DELETEFAV-|-", false) == 0)
			{
				global::AppState.te = false;
				global::AppState.na = 16;
				global::AppState.tg = false;
				global::AppState.th = false;
				global::AppState.mm = false;
				global::AppState.MediaType = "";
				FavoriteStore.cgz();
				SoundPlayer.a(ref SoundPlayer.l);
			}
			else
			{
				// LogOffUser is a separate if, not part of the chain below. A command matching it
				// fails the LogOff, Suspend and Hibernate tests, so only this block runs. It
				// stores the login.exe path under AppPath in RuntimeFlags.a.
				if (StringCompare.a(command, "-|-LogOffUser-|-", false) == 0)
				{
					pw();
					global::AppState.ExitRequested = true;
					global::AppState.MediaType = "";
					global::AppState.th = false;
					global::AppState.tg = true;
					global::AppState.mm = false;
					SoundPlayer.a(ref SoundPlayer.l);
					RuntimeFlags.a = global::AppState.AppPath + "\\login.exe";
				}

				if (StringCompare.a(command, "-|-LogOff-|-", false) == 0)
				{
					var canLogOff = true;
					if (amv != null && amv.IsAlive)
					{
						canLogOff = false;
					}

					if (canLogOff)
					{
						global::AppState.MediaType = "";
						pw();
						global::AppState.ExitRequested = true;
						global::AppState.th = false;
						global::AppState.tg = true;
						global::AppState.mm = false;
						SoundPlayer.a(ref SoundPlayer.l);
						global::AppState.bj = 2;
					}
				}
				else if (StringCompare.a(command, "-|-Suspend-|-", false) == 0)
				{
					var canSuspend = true;
					if (amv != null && amv.IsAlive)
					{
						canSuspend = false;
					}

					if (canSuspend)
					{
						InputState.Command = "";
						// Suspend and Hibernate clear InputState.Command and set gw to 1 and 11.
						// Neither sets ExitRequested.
						global::AppState.gw = 1;
						global::AppState.mm = false;
						SoundPlayer.a(ref SoundPlayer.l);
					}
				}
				else if (StringCompare.a(command, "-|-Hibernate-|-", false) == 0)
				{
					var canHibernate = true;
					if (amv != null && amv.IsAlive)
					{
						canHibernate = false;
					}

					if (canHibernate)
					{
						InputState.Command = "";
						global::AppState.gw = 11;
						global::AppState.mm = false;
						SoundPlayer.a(ref SoundPlayer.l);
					}
				}
			}

			return;
		}

		if (otherItem)
		{
			// The otherItem break leads here. The branches run in order and each returns; an entry
			// that matches none of them falls through to the MAME request at the end. On screen 9,
			// awd or ForceLaunch opens screen 1002 when AudioPlayer.chi("DAPHNE") returns true.
			// Otherwise the entry is launched directly.
			if (global::AppState.CurrentScreen == 9)
			{
				if (awd || global::AppState.ForceLaunch)
				{
					if (AudioPlayer.chi("DAPHNE"))
					{
						// MediaType becomes DAPHNE only if CurrentScreen is 29, but LastMediaType
						// is copied in both cases, so it takes whatever MediaType holds at that
						// point.
						if (global::AppState.CurrentScreen == 29)
						{
							global::AppState.MediaType = "DAPHNE";
						}

						global::AppState.LastMediaType = global::AppState.MediaType;
						ChangeScreen(1002, true, false, true);
					}

					return;
				}

				// The Daphne request takes d from EmulatorConfig.DaphnePath, leaves c as the empty
				// string, and takes f.e from the entry's p. bqx is set to 1000, the index the
				// screen 20 [DAPHNE] path assigns, and RunGame starts the launch.
				var daphneRequest = default(AudioPlayer.LaunchRequest);
				daphneRequest.b = "DAPHNE";
				daphneRequest.c = "";
				daphneRequest.d = EmulatorConfig.DaphnePath;
				daphneRequest.e = GameList.i[global::AppState.ol].d;
				daphneRequest.f.a = GameList.i[global::AppState.ol].i;
				daphneRequest.f.c = GameList.i[global::AppState.ol].g;
				daphneRequest.f.d = GameList.i[global::AppState.ol].g;
				daphneRequest.f.b = GameList.i[global::AppState.ol].f;
				daphneRequest.f.e = GameList.i[global::AppState.ol].p;
				AudioPlayer.bqx = 1000;
				if (RuntimeFlags2.t == 1.0)
				{
					if (AudioPlayer.a(daphneRequest, ""))
					{
						RunGame();
					}
					else
					{
						global::AppState.mm = false;
					}
				}
				else
				{
					RunGame();
				}

				return;
			}

			// Either the REQUESTNETPLAY command or being on screen 257, the screen -|-MAMENET-|-
			// opens, leads to screen 258.
			if (StringCompare.a(command, "-|-REQUESTNETPLAY-|-", false) == 0 || global::AppState.CurrentScreen == 257)
			{
				ChangeScreen(258, true, false, true);
				GameList.i[global::AppState.ol].aa = "";
				if (StringCompare.a(global::AppState.LastMediaType, "", false) != 0 && !MediaPaths.ap)
				{
					global::AppState.ja = true;
				}

				global::AppState.MediaType = "";
				global::AppState.LastMediaType = global::AppState.MediaType;
				return;
			}

			// An entry whose s is [EMU] uses its own u as the emulator index. It launches like the
			// screen 20 path, including the RuntimeFlags2.t split between AudioPlayer.a and a
			// direct mz call.
			if (StringCompare.a(GameList.i[global::AppState.ol].s, "[EMU]", false) == 0)
			{
				EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
				global::AppState.mm = true;
				var emuRequest = default(AudioPlayer.LaunchRequest);
				emuRequest.b = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj;
				emuRequest.c = GameList.i[global::AppState.ol].e;
				emuRequest.d = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ao;
				emuRequest.e = GameList.i[global::AppState.ol].d;
				emuRequest.f.a = GameList.i[global::AppState.ol].i;
				emuRequest.f.c = GameList.i[global::AppState.ol].h;
				emuRequest.f.d = GameList.i[global::AppState.ol].g;
				emuRequest.f.b = GameList.i[global::AppState.ol].f;
				emuRequest.f.e = command;
				AudioPlayer.bqx = EmulatorConfig.CurrentIndex;
				if (RuntimeFlags2.t == 1.0)
				{
					if (AudioPlayer.a(emuRequest, ""))
					{
						mz();
					}
					else
					{
						global::AppState.mm = false;
					}
				}
				else
				{
					mz();
				}

				return;
			}

			if (StringCompare.a(GameList.i[global::AppState.ol].s, "[DAPHNE]", false) == 0)
			{
				var daphneItemRequest = default(AudioPlayer.LaunchRequest);
				daphneItemRequest.b = "DAPHNE";
				daphneItemRequest.c = "";
				daphneItemRequest.d = EmulatorConfig.DaphnePath;
				daphneItemRequest.e = GameList.i[global::AppState.ol].d;
				daphneItemRequest.f.a = GameList.i[global::AppState.ol].i;
				daphneItemRequest.f.c = GameList.i[global::AppState.ol].g;
				daphneItemRequest.f.d = GameList.i[global::AppState.ol].g;
				daphneItemRequest.f.b = GameList.i[global::AppState.ol].f;
				daphneItemRequest.f.e = GameList.i[global::AppState.ol].p;
				AudioPlayer.bqx = 1000;
				if (RuntimeFlags2.t == 1.0)
				{
					if (AudioPlayer.a(daphneItemRequest, ""))
					{
						RunGame();
					}
					else
					{
						global::AppState.mm = false;
					}
				}
				else
				{
					RunGame();
				}

				return;
			}

			// This third text check tests the raw d with "||*", without StringUtil.aj, and clears
			// mm before returning. Screen 30, which -|-HTML-|- opens, then ends the call before
			// the command words below are tested.
			if (StringUtil.bv(GameList.i[global::AppState.ol].d, "||*") || StringCompare.a(GameList.i[global::AppState.ol].d, "---TEXT---", false) == 0)
			{
				global::AppState.mm = false;
				return;
			}

			if (global::AppState.CurrentScreen == 30)
			{
				return;
			}

			// The words below are compared after StringUtil.aj is applied to command. Any of the
			// eight listed words clears mm and calls os(true).
			if (StringCompare.a(StringUtil.aj(command), "cabinet", false) == 0
				|| StringCompare.a(StringUtil.aj(command), "panel", false) == 0
				|| StringCompare.a(StringUtil.aj(command), "title", false) == 0
				|| StringCompare.a(StringUtil.aj(command), "pcb", false) == 0
				|| StringCompare.a(StringUtil.aj(command), "artwork", false) == 0
				|| StringCompare.a(StringUtil.aj(command), "marquee", false) == 0
				|| StringCompare.a(StringUtil.aj(command), "cabinet3d", false) == 0
				|| StringCompare.a(StringUtil.aj(command), "flyer", false) == 0)
			{
				global::AppState.mm = false;
				os(true);
				return;
			}

			if (StringCompare.a(StringUtil.aj(command), "hi", false) == 0)
			{
				global::AppState.mm = false;
				SoundPlayer.a(ref SoundPlayer.l);
				// "hi" passes GameList.q.d and GameList.q.e to qo, not fields of the selected
				// entry, while "fav" only clears mm.
				qo(GameList.q.d, GameList.q.e);
				return;
			}

			if (StringCompare.a(StringUtil.aj(command), "fav", false) == 0)
			{
				global::AppState.mm = false;
				return;
			}

			if (StringCompare.a(StringUtil.aj(command), "commands", false) == 0)
			{
				// "commands" sets SearchFlags.a whenever ami is non-null. When RuntimeFlags2.t is
				// exactly 1.0, it also loops on sk(20) and dp() until ami.IsAlive turns false, and
				// only then does bv run.
				if (ami != null)
				{
					SearchFlags.a = true;
				}

				if (RuntimeFlags2.t == 1.0 && ami != null)
				{
					SearchFlags.a = true;
					if (ami.IsAlive)
					{
						while (ami.IsAlive)
						{
							sk(20);
							dp();
						}
					}
				}

				// mm is set before bv, and any exception from bv is swallowed. If mm is false
				// afterwards, StopWorker runs; the manual and history branches make the same mm
				// check after om.
				global::AppState.mm = true;
				try
				{
					bv(GameList.i[global::AppState.ol]);
				}
				catch (Exception)
				{
				}

				if (!global::AppState.mm)
				{
					StopWorker();
				}

				return;
			}

			if (StringCompare.a(StringUtil.aj(command), "manual", false) == 0)
			{
				global::AppState.mm = true;
				try
				{
					// The manual is tried first as qb\<d>.pdf, then as qb\<o>.pdf. When
					// FileHelper.az returns false for both, om still receives the d-based path.
					// Example: with d "abc" and o "xyz", and only the xyz path passing az, om gets
					// qb\xyz.pdf.
					var manualPath = global::AppState.qb + "\\" + GameList.i[global::AppState.ol].d + ".pdf";
					if (FileHelper.az(ref manualPath))
					{
						om(global::AppState.qb + "\\" + GameList.i[global::AppState.ol].d + ".pdf");
					}
					else
					{
						manualPath = global::AppState.qb + "\\" + GameList.i[global::AppState.ol].o + ".pdf";
						if (FileHelper.az(ref manualPath))
						{
							om(global::AppState.qb + "\\" + GameList.i[global::AppState.ol].o + ".pdf");
						}
						else
						{
							om(global::AppState.qb + "\\" + GameList.i[global::AppState.ol].d + ".pdf");
						}
					}
				}
				catch (Exception)
				{
				}

				if (!global::AppState.mm)
				{
					StopWorker();
				}

				return;
			}

			// history and mameinfo wait on ami the same way as "commands", but they set mm before
			// the wait. They then pass the entry's q to om.
			if (StringCompare.a(StringUtil.aj(command), "history", false) == 0 || StringCompare.a(StringUtil.aj(command), "mameinfo", false) == 0)
			{
				if (ami != null)
				{
					SearchFlags.a = true;
				}

				global::AppState.mm = true;
				if (RuntimeFlags2.t == 1.0 && ami != null)
				{
					SearchFlags.a = true;
					if (ami.IsAlive)
					{
						while (ami.IsAlive)
						{
							sk(20);
							dp();
						}
					}
				}

				om(GameList.i[global::AppState.ol].q);
				if (!global::AppState.mm)
				{
					StopWorker();
				}

				return;
			}
		}

		// This request is reached after the launchMame break, or for an otherItem entry that no
		// branch above returned for, such as an entry on screen 0 whose command matches none of
		// the words. It uses "MAME" and AppOptions2.s instead of an emulator entry, fills the g
		// fields from the entry's o, t and z, and sets bqx to 0.
		var mameRequest = default(AudioPlayer.LaunchRequest);
		mameRequest.b = "MAME";
		mameRequest.c = GameList.i[global::AppState.ol].e;
		mameRequest.d = AppOptions2.s;
		mameRequest.e = GameList.i[global::AppState.ol].d;
		mameRequest.f.e = command;
		mameRequest.g.c = GameList.i[global::AppState.ol].o;
		mameRequest.g.a = GameList.i[global::AppState.ol].t;
		mameRequest.g.b = GameList.i[global::AppState.ol].z;
		mameRequest.f.a = GameList.i[global::AppState.ol].i;
		mameRequest.f.c = GameList.i[global::AppState.ol].h;
		mameRequest.f.d = GameList.i[global::AppState.ol].g;
		mameRequest.f.b = GameList.i[global::AppState.ol].f;
		AudioPlayer.bqx = 0;
		// As in the other launches, AudioPlayer.a gates the launch only when RuntimeFlags2.t is
		// exactly 1.0. A false result clears mm, and LaunchGame("") is not called.
		if (RuntimeFlags2.t == 1.0)
		{
			if (AudioPlayer.a(mameRequest, ""))
			{
				LaunchGame("");
			}
			else
			{
				global::AppState.mm = false;
			}
		}
		else
		{
			LaunchGame("");
		}
	}
}
