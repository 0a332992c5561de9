/*
 * Advances the front end by one pass. It starts with an optional wait loop that zooms in a
 * scrolling backdrop layer and returns after any drawn frame. It then handles window focus, the
 * shutdown path that waits for downloads, worker start-up, the gw exit steps, queued commands,
 * device-loss recovery, menu and list drawing, the splash, the confirm box text and finally a
 * frame-rate sleep. Nearly all state sits in static holders such as AppState, RuntimeFlags2,
 * EmulatorConfig, GameList and InputState, so each pass reads what earlier passes or other threads
 * left and leaves values for the next. Many blocks end the pass early with return, so their order
 * decides which later work is skipped. The selected row ol and the top row nk are checked against
 * GameList.i under the lock on AppState.l before and after the list draw, and exceptions from the
 * main body are counted in mn by the outer catch.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Win32;
using SharpDX.Direct3D9;
using System.Drawing;
using System.Threading;

public partial class MainForm : Form
{
	/// <summary>
	/// Runs one pass of the front end's main loop: an optional inner wait-and-draw loop, then
	/// window, input, list, fade and overlay handling. Exceptions from the main body go to a
	/// handler that counts consecutive failures and escalates.
	/// </summary>
	private void RunMainLoop()
	{
		// te() runs once every 721 passes, and only while ix is false. The counter is then reset
		// to 0.
		if (!global::AppState.Windowed)
		{
			// ate is a field, so the count carries over between passes. This block sits before the
			// method's try, so an exception from te() leaves the method uncaught and ate stays
			// above 720, which makes te() run again on the very next pass.
			ate++;
			if (ate > 720)
			{
				te();
				ate = 0;
			}
		}
		// Inner loop that runs while azj is set. It draws the backdrop or sj() frame at most once
		// per second and leaves the method after any pass that drew, so it never blocks for more
		// than one frame.
		while (true)
		{
			// wasActive copies azi before any drawing, so the restore below uses the value from
			// the start of this turn rather than one changed by the drawing calls.
			bool wasActive = azi;
			if (!azj)
			{
				// This break is the only exit from the loop that goes on with the rest of the
				// pass. Every other exit from the loop is a return that ends the whole call.
				break;
			}
			ResetInputState();
			bool drewFrame = false;
			// azj is cleared while RenderBackdrop or sj runs, so a re-entrant call made from
			// inside them skips this inner loop. It is then restored to the activity value read at
			// the top of the pass.
			if (azl)
			{
				azj = false;
				azl = false;
				try
				{
					// Exceptions from the backdrop draw are discarded, so the restore of azj right
					// after still runs and one failing draw cannot leave the wait loop switched
					// off.
					RenderBackdrop();
				}
				catch (Exception)
				{
				}
				azj = wasActive;
			}
			if (azm)
			{
				azj = false;
				azm = false;
				try
				{
					// As with the backdrop, a failure in sj is swallowed, so azj is always put
					// back to wasActive. azm stays cleared, so sj is not called again until
					// something sets azm.
					sj();
				}
				catch (Exception)
				{
				}
				azj = wasActive;
			}
			try
			{
				// rf is cleared at the start of each turn. Elsewhere in this method a set rf skips
				// rendering, the layout call and the frame limiter.
				global::AppState.rf = false;
				// Drawing happens only while azi is set and more than 1000 ms have passed since
				// azf.
				if (azi & this.ReadTickCount() - azf > 1000 && AppHost.c != null)
				{
					if (DisplayInfo.j == null)
					{
						// DisplayInfo.j is filled from AppHost.c.bp() only while it is still null,
						// so later frames reuse the first value.
						DisplayInfo.j = AppHost.c.bp();
					}
					// asv and asw take the two dimensions of the ag texture on every drawn frame,
					// so a texture replaced between frames is picked up.
					asv = DisplayInfo.ag.cbn.a();
					asw = DisplayInfo.ag.cbn.b();
					double scale = 1.0;
					// On displays wider or taller than 2400 pixels, rectangles are scaled 2x
					// through sq, and the target is pushed 15 pixels lower.
					if (global::AppState.ScreenWidth > 2400 || global::AppState.ScreenHeight > 2400)
					{
						scale = 2.0;
					}
					// When af() reports false, a full RenderFrame(true) runs first. The same af()
					// result decides below whether ay() or ApplyLayout runs after drawing.
					if (!AppHost.c.af())
					{
						RenderFrame(true);
					}
					AppHost.c.aj(1.0);
					// ne scrolls the source window 2 pixels per drawn frame once the zoom-in has
					// finished (ass == 1.0), and wraps to 0 past 448.
					if (ass == 1.0)
					{
						global::AppState.ne += Convert.ToSingle(2);
					}
					if (global::AppState.ne > 448f)
					{
						global::AppState.ne = 0f;
					}
					// The source window starts at the scroll offset ne and is 63 pixels narrower
					// than ag, and its height comes from ah. Example: with ag 640 wide and ne at
					// 100, x 100 to 677 of the scrolling texture is read.
					atc.X = global::AppState.ne;
					atc.Y = 0f;
					atc.Width = DisplayInfo.ag.cbn.a() - 63;
					atc.Height = DisplayInfo.ah.cbn.b();
					// The destination is centred on the screen, shifted 30 pixels right and 80
					// down. Example: on 1920×1080 with ag at 640×480, X = 960 − 320 + 30 = 670 and
					// Y = 540 − 240 + 80 = 380.
					atd.X = Convert.ToSingle((double)global::AppState.ScreenWidth / 2.0 - (double)DisplayInfo.ag.cbn.a() / 2.0 + 30.0);
					atd.Y = Convert.ToSingle((double)global::AppState.ScreenHeight / 2.0 - (double)DisplayInfo.ag.cbn.b() / 2.0 + 80.0);
					if (scale == 2.0)
					{
						atd.Y += 15f;
					}
					// When hi is set the scroll runs vertically instead, and the destination
					// centre uses fa and fb swapped, as for a rotated screen.
					if (global::AppState.hi)
					{
						// In this layout the scroll moves to Y, the width comes from ah and the
						// height from ag minus 63. This is the reverse of the unrotated case.
						atc.X = 0f;
						atc.Y = global::AppState.ne;
						atc.Width = DisplayInfo.ah.cbn.a();
						atc.Height = DisplayInfo.ag.cbn.b() - 63;
						if (!global::AppState.fx)
						{
							// fx picks between two sets of offsets for the rotated centre: 51 and
							// 30 without it, 79 and 33 with it. The screen height feeds X and the
							// width feeds Y.
							atd.X = Convert.ToSingle((double)global::AppState.ScreenHeight / 2.0 - (double)DisplayInfo.ag.cbn.a() / 2.0 + 51.0);
							atd.Y = Convert.ToSingle((double)global::AppState.ScreenWidth / 2.0 - (double)DisplayInfo.ag.cbn.b() / 2.0 + 30.0);
						}
						else
						{
							atd.X = Convert.ToSingle((double)global::AppState.ScreenHeight / 2.0 - (double)DisplayInfo.ag.cbn.a() / 2.0 + 79.0);
							atd.Y = Convert.ToSingle((double)global::AppState.ScreenWidth / 2.0 - (double)DisplayInfo.ag.cbn.b() / 2.0 + 33.0);
						}
					}
					// The destination starts at the same size as the source, so at ass 1.0 the
					// texture is drawn one to one. The lines below only shrink it.
					atd.Width = atc.Width;
					atd.Height = atc.Height;
					// These lines shrink the destination about its own centre by ass. For example,
					// a 400-wide rectangle at ass 0.5 moves right by 100 and ends up 200 wide.
					atd.X = Convert.ToSingle(atd.X + ((double)atd.Width - (double)atd.Width * ass) / 2.0);
					atd.Y = Convert.ToSingle(atd.Y + ((double)atd.Height - (double)atd.Height * ass) / 2.0);
					atd.Width = Convert.ToSingle((double)atd.Width * ass);
					atd.Height = Convert.ToSingle((double)atd.Height * ass);
					global::AppState.rf = false;
					this.je(true, false, false);
					this.DrawBackground();
					// ag is drawn centred at its own size with alpha 255, passed through sq so the
					// 2x factor applies on large displays. Example: on 1920×1080 a 640×480 ag maps
					// to (640, 300, 640, 480) before sq scales it.
					DisplayInfo.ag.m(this.sq(new RectangleF(Convert.ToSingle((double)global::AppState.ScreenWidth / 2.0 - (double)DisplayInfo.ag.cbn.a() / 2.0), Convert.ToSingle((double)global::AppState.ScreenHeight / 2.0 - (double)DisplayInfo.ag.cbn.b() / 2.0), (float)DisplayInfo.ag.cbn.a(), (float)DisplayInfo.ag.cbn.b()), scale), new Rectangle(0, 0, DisplayInfo.ag.cbn.a(), DisplayInfo.ag.cbn.b()), 255);
					// The scrolling layer and the overlay are skipped while ass is still 0, or
					// while the source width or height is not positive. For example, an ag 63
					// pixels wide or less gives a source width of 0 or below.
					if (atd.Width > 0f & atd.Height > 0f)
					{
						DisplayInfo.ah.l(this.sq(atd, scale), atc, 255);
						// The overlay needs na other than 15, a non-empty ql and the zoom finished
						// at exactly 1.0. Because & binds tighter than &&, the ql and ass tests
						// form one group that is only evaluated when na is not 15.
						if (global::AppState.na != 15 && StringCompare.a(global::AppState.ql, "", false) != 0 & ass == 1.0)
						{
							try
							{
								// The overlay alpha axx rises by 10 per frame and stops at 190.
								axx += 10;
								// From 0, axx takes 19 frames to reach 190 (19 × 10). It then
								// stays at 190 while the overlay keeps drawing.
								if (axx > 190)
								{
									axx = 190;
								}
								// ql is passed as both the first and the second text, followed by
								// qm and qn, with axx as the alpha.
								this.DrawOverlay(global::AppState.ql, global::AppState.ql, global::AppState.qm, global::AppState.qn, 0, axx);
							}
							catch (Exception)
							{
							}
						}
					}
					// On screen 400 a set af() leads to ay(). On every other screen it leads to
					// ApplyLayout instead, and with af() false neither runs.
					if (global::AppState.CurrentScreen == 400)
					{
						if (AppHost.c.af())
						{
							AppHost.c.ay();
						}
					}
					else if (AppHost.c.af())
					{
						this.ApplyLayout(true, false, false);
					}
					// ass grows by 0.05 per drawn frame and is capped at 1.0, giving a zoom-in
					// that lasts about 20 frames.
					if (ass < 1.0)
					{
						// The zoom is tested with exact equality (ass == 1.0) for the scroll and
						// the overlay. Repeated additions of 0.05 may land slightly above 1.0 in
						// floating point, and the clamp below brings that back to exactly 1.0.
						ass += 0.05;
					}
					if (ass > 1.0)
					{
						ass = 1.0;
					}
					// The 10 ms idle after a drawn frame paces the zoom and the scroll. drewFrame
					// then makes the turn return, so one call draws at most one frame here.
					this.sk(10);
					drewFrame = true;
				}
			}
			catch (Exception)
			{
			}
			// These lines handle the end of the wait loop once azi has cleared. Depending on azh,
			// the front end either shuts the display and hides the form, or restores the saved
			// list position.
			if (!azi)
			{
				// With azj cleared, the loop stops at its top check on the next turn, unless one
				// of the returns below ends the call first.
				azj = false;
				if (azo)
				{
					// azo records that f was disabled during the wait. f is enabled again once,
					// when the wait ends.
					azo = false;
					f.Enabled = true;
				}
				// With azh set, the settings are flushed and the worker and display are stopped
				// before c() runs. If c() returns false, hh is set, and a later pass turns that
				// into a crash report.
				if (azh)
				{
					azh = false;
					// ml is the one-pass test flag that the end of the pass and the outer catch
					// both read. It is set before the settings are saved and c() runs.
					global::AppState.ml = true;
					global::AppState.bg.cff();
					this.StopWorker();
					this.ShutdownDisplay(true);
					// c() gets BackupEnums.bpi as its second argument here, while the 40-failure
					// path in the catch passes an empty string.
					if (!this.c(true, BackupEnums.bpi, false))
					{
						global::AppState.hh = true;
					}
					// The form l is hidden and the call returns at once, so nothing else in this
					// pass runs after the restart.
					this.l.Visible = false;
					return;
				}
				if (azg)
				{
					// ol is an index into GameList.i, and 0 is never a valid selection there, so 0
					// is mapped to 1.
					if (global::AppState.ol == 0)
					{
						global::AppState.ol = 1;
					}
				}
				else
				{
					if (global::AppState.ol == 0)
					{
						global::AppState.ol = 1;
					}
					// When ap is set, the saved list position fields (azt and the rest) are
					// written back into the current history slot aq[ar] before ap is re-evaluated
					// from rd.
					if (MediaPaths.ap)
					{
						// bau is set whenever the saved position fields are written into the
						// history entry.
						bau = true;
						// Twenty-five fields are copied one to one from the form's saved values
						// into the history entry aq[ar].
						MediaPaths.aq[MediaPaths.ar].e = azt;
						MediaPaths.aq[MediaPaths.ar].f = azu;
						MediaPaths.aq[MediaPaths.ar].p = azv;
						MediaPaths.aq[MediaPaths.ar].m = azw;
						MediaPaths.aq[MediaPaths.ar].o = azx;
						MediaPaths.aq[MediaPaths.ar].g = azy;
						MediaPaths.aq[MediaPaths.ar].h = azz;
						MediaPaths.aq[MediaPaths.ar].i = baa;
						MediaPaths.aq[MediaPaths.ar].j = bab;
						MediaPaths.aq[MediaPaths.ar].k = bac;
						MediaPaths.aq[MediaPaths.ar].l = bad;
						MediaPaths.aq[MediaPaths.ar].c = bae;
						MediaPaths.aq[MediaPaths.ar].d = baf;
						MediaPaths.aq[MediaPaths.ar].q = bag;
						MediaPaths.aq[MediaPaths.ar].t = bah;
						MediaPaths.aq[MediaPaths.ar].y = bal;
						MediaPaths.aq[MediaPaths.ar].r = bai;
						MediaPaths.aq[MediaPaths.ar].s = baj;
						MediaPaths.aq[MediaPaths.ar].bic = bam;
						MediaPaths.aq[MediaPaths.ar].u = ban;
						MediaPaths.aq[MediaPaths.ar].v = bao;
						MediaPaths.aq[MediaPaths.ar].w = bap;
						MediaPaths.aq[MediaPaths.ar].b = bat;
						MediaPaths.aq[MediaPaths.ar].z = bas;
						MediaPaths.aq[MediaPaths.ar].x = bar;
					}
					// ap is then taken from rd alone, so whatever ap held before, a history
					// restore comes next only when rd asks for it.
					MediaPaths.ap = false;
					if (global::AppState.rd)
					{
						MediaPaths.ap = true;
					}
					global::AppState.mj = -20;
					// mj = -20 together with an empty aa on the selected entry is the same reset
					// applied wherever the list is reloaded.
					GameList.i[global::AppState.ol].aa = "";
					// SearchText is kept only while bk is set. The next check clears it in any
					// case on screens 800, 801 and 2011, or whenever sb is set.
					if (!MediaPaths.bk)
					{
						global::AppState.SearchText = "";
					}
					if (global::AppState.CurrentScreen == 800 || global::AppState.CurrentScreen == 2011 || global::AppState.CurrentScreen == 801 || global::AppState.sb)
					{
						global::AppState.SearchText = "";
					}
					// nn is true only for the duration of the hq call, marking it as the list draw
					// done from the main loop.
					global::AppState.nn = true;
					// The list is drawn here only when fh is set and neither sg nor sh is. rf is
					// cleared before that draw.
					if (global::AppState.fh)
					{
						global::AppState.rf = false;
						if (!global::AppState.sg && !global::AppState.sh)
						{
							this.hq(global::AppState.nk, global::AppState.ol, false, false);
						}
					}
					global::AppState.nn = false;
				}
			}
			// Leaving windowed mode while maximized: the window is restored, and the cached image
			// and font resolution keys are zeroed so the caches are rebuilt at the new size. The
			// same block appears again further down.
			if (global::AppState.Windowed & base.WindowState == FormWindowState.Maximized)
			{
				base.WindowState = FormWindowState.Normal;
				this.py();
				amg = false;
				amh = false;
				global::AppState.bg.b("CachedImagesMenuFont", "Res", "0");
				global::AppState.bg.b("CachedImages", "Res", "0");
				global::AppState.bg.b("CachedImages", "bakRes", "0");
				global::AppState.bg.b("CachedImagesMenuFont3d", "Res", "0");
				global::AppState.bg.b("CachedImages3d", "Res", "0");
				global::AppState.bg.b("CachedImages3d", "bakRes", "0");
				// Windowed is cleared and li is set before jh(false, false). The call then
				// returns, so nothing else in this pass uses the cleared cache keys.
				global::AppState.Windowed = false;
				global::AppState.li = true;
				this.jh(false, false);
				return;
			}
			// When the thread azn has ended, 100 ms after azf, the wait loop is cleared and the
			// pass returns.
			if (azi & this.ReadTickCount() - azf > 100 && azn != null && !azn.IsAlive)
			{
				azi = false;
				return;
			}
			if (drewFrame)
			{
				return;
			}
			// Reached only when no frame was drawn, so the loop idles 10 ms instead of spinning.
			this.sk(10);
		}
		// With ix clear and asq clear, iy or iz set, and not in test mode, the emulator is
		// stopped. If nothing has been launched and the form has lost focus, the front end
		// minimises itself and shows a normal sizable, minimisable window.
		if ((!global::AppState.Windowed & !asq & (global::AppState.iy | global::AppState.iz)) && !global::AppState.ml)
		{
			// StopEmulator runs as soon as this condition holds, even while focus is still on the
			// form. In that case the pass goes on after it.
			this.StopEmulator();
			if (!ProcessLauncher.bpn && !this.IsFormFocused())
			{
				this.StopEmulator();
				// asq is set before the display is shut down and the window changed. The asq
				// branch below then takes over every following pass until focus returns.
				asq = true;
				this.ShutdownDisplay(true);
				// Before the form is minimised it is sent back, its taskbar button is shown and
				// the border, control box and minimise box are turned on. This lets it be restored
				// like an ordinary window.
				base.SendToBack();
				this.SetTaskbarButtonVisible(true);
				base.FormBorderStyle = FormBorderStyle.Sizable;
				base.ControlBox = true;
				base.MinimizeBox = true;
				base.WindowState = FormWindowState.Minimized;
				return;
			}
		}
		// asq marks the self-minimised state. When focus comes back, the OS is hidden again and
		// the layout is redone. Until then the method only pumps messages every 5 ms.
		if (asq)
		{
			if (this.IsFormFocused())
			{
				// On regaining focus the steps are undone in turn: the OS is hidden, the taskbar
				// button hidden, the form brought forward and asq cleared. The layout is then
				// rebuilt with jh before the call returns.
				LaunchHideOs(true, "");
				this.SetTaskbarButtonVisible(false);
				base.BringToFront();
				asq = false;
				jh(false, false);
				return;
			}
			this.dp();
			this.sk(5);
			return;
		}
		// A finished FileHelper thread reference is dropped so that a later check for null can
		// start a new one.
		if (FileHelper.blw != null && !FileHelper.blw.IsAlive)
		{
			FileHelper.blw = null;
		}
		// Nothing in this method clears bax. While it stays set, each pass calls ViewEbook on the
		// DATA folder under AppPath and returns before any other work.
		if (bax)
		{
			this.ViewEbook(global::AppState.AppPath + "\\DATA");
			return;
		}
		// In test mode with RuntimeFlags2.d set, ch is emptied and mj set to −1 before the rest of
		// the pass.
		if (global::AppState.ml & RuntimeFlags2.d)
		{
			MediaPaths.ch = "";
			global::AppState.mj = -1;
		}
		try
		{
			// In test mode with a device present, n(3, true) is called on it. qi() runs only while
			// both SoundPlayer.c and akz are set.
			if (AppHost.c != null && global::AppState.ml)
			{
				AppHost.c.n(3, true);
				try
				{
					if (SoundPlayer.c & akz)
					{
						this.qi();
					}
				}
				catch (Exception)
				{
					// If qi or the flag check throws, SoundPlayer.c is turned off. Later passes
					// then skip qi until something sets the flag again.
					SoundPlayer.c = false;
				}
			}
			// These loops block while EmulatorConfig.y is set, pumping messages so that whatever
			// clears the flag can run. The same wait appears several times below, before list
			// drawing.
			if (EmulatorConfig.y)
			{
				while (EmulatorConfig.y)
				{
					this.sk(13);
					this.dp();
				}
			}
			// k is the shutdown-with-downloads path. The display is set up if needed, the worker
			// is restarted and stopped, and the code waits up to 400 × 10 ms for ans to finish
			// before showing the transition.
			if (RuntimeFlags2.k & !global::AppState.ml)
			{
				// If the form is not already windowed, it is switched to windowed and iw is tried.
				// A failure in iw is ignored, and messages are pumped after the attempt.
				if (!global::AppState.Windowed)
				{
					global::AppState.Windowed = true;
					try
					{
						this.iw(false, false, false);
					}
					catch (Exception)
					{
					}
					this.dp();
				}
				// The status texts ql, qm and qn are cleared, gl takes the form handle and qj is
				// reset from jb.
				global::AppState.q = false;
				global::AppState.gl = base.Handle;
				global::AppState.ql = "";
				global::AppState.qm = "";
				global::AppState.qn = "";
				global::AppState.qj = global::AppState.jb;
				// Without aop the worker is stopped and restarted with TryStart(true). Either way
				// it is stopped again after 100 ms, followed by a 90 ms pause.
				if (!aop)
				{
					this.StopWorker();
					this.TryStart(true);
				}
				this.sk(100);
				this.StopWorker();
				this.sk(90);
				if (ans != null)
				{
					int waitCount = 0;
					while (ans.IsAlive)
					{
						this.sk(10);
						waitCount++;
						// This wait is capped at about 4 s.
						if (waitCount > 400)
						{
							break;
						}
					}
				}
				global::AppState.q = false;
				// When a() reports false at this point, the pass ends with k still set. The same
				// shutdown path then runs again from the top on the next pass.
				if (!global::AppState.a())
				{
					return;
				}
				// gl and the status texts are set again after the waits. Then the download thread
				// starts and the first transition frame is drawn.
				global::AppState.gl = base.Handle;
				this.jh(false, false);
				global::AppState.ql = "";
				global::AppState.qm = "";
				global::AppState.qn = "";
				global::AppState.qj = global::AppState.jb;
				this.StartDownloadThread();
				this.AnimateTransition(true);
				// This loop keeps animating until k is cleared, either by lq or o, or because a()
				// returns false. Drawing is skipped while the window is minimised.
				while (RuntimeFlags2.k)
				{
					this.sk(13);
					// Each 13 ms turn checks ExitRequested, o and a(). Any of them clears k, and
					// the loop ends after the current frame.
					if (global::AppState.ExitRequested || global::AppState.o)
					{
						RuntimeFlags2.k = false;
					}
					if (!global::AppState.a())
					{
						RuntimeFlags2.k = false;
					}
					// While the window is minimised, neither the transition nor ManageWindowState
					// runs, but dp() still pumps messages on each turn.
					if (base.WindowState != FormWindowState.Minimized)
					{
						try
						{
							this.AnimateTransition(true);
						}
						catch (Exception)
						{
						}
						try
						{
							this.ManageWindowState();
						}
						catch (Exception)
						{
						}
					}
					this.dp();
				}
				// The loop then waits for both download threads atl and atm to finish, showing the
				// remaining count ath + ati. lq, o, or a() returning false ends the wait early. It
				// sets k back to true on each pass, and k is cleared once the wait ends.
				while (true)
				{
					RuntimeFlags2.k = true;
					// downloadsDone starts true and is cleared by any live download thread. A null
					// thread counts as finished, so atl alive with atm null keeps the wait going.
					bool downloadsDone = true;
					if (atl != null && atl.IsAlive)
					{
						downloadsDone = false;
					}
					if (atm != null && atm.IsAlive)
					{
						downloadsDone = false;
					}
					// The exit flags and a() override live threads, so a requested exit stops the
					// wait even while downloads are still running.
					if (global::AppState.ExitRequested || global::AppState.o)
					{
						downloadsDone = true;
					}
					if (!global::AppState.a())
					{
						downloadsDone = true;
					}
					if (downloadsDone)
					{
						break;
					}
					if (base.WindowState != FormWindowState.Minimized)
					{
						try
						{
							this.AnimateTransition(true);
						}
						catch (Exception)
						{
						}
						try
						{
							this.ManageWindowState();
						}
						catch (Exception)
						{
						}
					}
					global::AppState.ql = "Waiting for downloads";
					// Example: ath 3 and ati 2 give the status line "5 remaining."
					int remaining = ath + ati;
					global::AppState.qm = remaining.ToString() + " remaining.";
					this.dp();
				}
				// Once the wait ends, k is cleared and the worker is stopped, and ExitRequested is
				// set after a 2 s pause. The call returns, so nothing else happens in this final
				// pass.
				RuntimeFlags2.k = false;
				this.StopWorker();
				this.sk(2000);
				global::AppState.ExitRequested = true;
				return;
			}
			// This block starts the worker once, guarded by asl, when the fade t passes 0.09, when
			// it passes 0.005 in the d or e modes, or when the window is minimised.
			if (!asl & (RuntimeFlags2.t > 0.09 || ((RuntimeFlags2.d || RuntimeFlags2.e) && RuntimeFlags2.t > 0.005) || base.WindowState == FormWindowState.Minimized))
			{
				// asl is set first, so this block cannot fire twice. asl is also set
				// unconditionally later in every pass that gets that far, so this block can only
				// fire on passes before the first one that reaches that point.
				asl = true;
				// The worker start and the list restore run only while atk is null and aop is
				// clear. The single & evaluates both tests. The StopWorker at the end of this
				// block still runs when this part is skipped.
				if (atk == null & !aop)
				{
					this.StopWorker();
					this.TryStartWorker();
					try
					{
						this.TryStart(false);
					}
					catch (Exception)
					{
					}
					// In d or e modes the selected launch list entry n is restored. A negative n
					// is moved to the last index, and an n past the end wraps to 0. The value is
					// saved to the INTERNAL section before it is used.
					if (RuntimeFlags2.d || RuntimeFlags2.e)
					{
						if (RuntimeFlags2.n < 0)
						{
							// Example: with bj(boz) at 4, an n of −1 becomes 4 and an n of 5
							// becomes 0. The index bj returns counts as valid, so an n of 4 is
							// kept.
							RuntimeFlags2.n = StringUtil.bj(RuntimeFlags2.boz);
						}
						if (RuntimeFlags2.n > StringUtil.bj(RuntimeFlags2.boz))
						{
							RuntimeFlags2.n = 0;
						}
						global::AppState.bg.cfj("INTERNAL", "GLaunchListArraySelected_" + 1.ToString(), RuntimeFlags2.n);
						// The type of the selected launch entry decides the list opened: a
						// non-empty i opens a category list (screen 1), a non-empty bpb opens a named
						// or OTHERLIST list, a = 10000 or a = 1000 opens those fixed lists, entry
						// 0 opens the full list unless jm is set, and any other positive a opens
						// that emulator's list.
						if (StringCompare.a(RuntimeFlags2.boz[RuntimeFlags2.n].i, "", false) != 0)
						{
							// A category entry builds the list descriptor in p as "0||||=" plus
							// the category. Example: a category Shooter gives p "0||||=Shooter",
							// with d "||catlist||" and s "90349".
							global::AppState.CurrentScreen = 1;
							GameList.i[global::AppState.ol].e = RuntimeFlags2.boz[RuntimeFlags2.n].i;
							GameList.i[global::AppState.ol].d = "||catlist||";
							GameList.i[global::AppState.ol].p = 0.ToString() + "||||=" + RuntimeFlags2.boz[RuntimeFlags2.n].i;
							GameList.i[global::AppState.ol].s = "90349";
							global::AppState.mm = true;
							global::AppState.MediaType = "";
						}
						else if (StringCompare.a(RuntimeFlags2.boz[RuntimeFlags2.n].bpb, "", false) != 0)
						{
							global::AppState.CurrentScreen = 8;
							// For OTHERLIST the entry's e becomes p, and any other name in bpb is
							// used directly as p. In both cases d is taken from the entry's c.
							if (StringCompare.a(RuntimeFlags2.boz[RuntimeFlags2.n].bpb, "OTHERLIST", false) == 0)
							{
								GameList.i[global::AppState.ol].p = RuntimeFlags2.boz[RuntimeFlags2.n].e;
								GameList.i[global::AppState.ol].d = RuntimeFlags2.boz[RuntimeFlags2.n].c;
							}
							else
							{
								GameList.i[global::AppState.ol].p = RuntimeFlags2.boz[RuntimeFlags2.n].bpb;
								GameList.i[global::AppState.ol].d = RuntimeFlags2.boz[RuntimeFlags2.n].c;
							}
							global::AppState.mm = true;
							global::AppState.te = false;
						}
						else if (RuntimeFlags2.boz[RuntimeFlags2.n].a == 10000)
						{
							global::AppState.CurrentScreen = 8;
							// The fixed lists are chosen by marker strings in p that are copied
							// into d. The a = 10000 case and the case of a zero or negative a both
							// use the -|-STARTCONTROL-|- marker.
							GameList.i[global::AppState.ol].p = "-|-STARTCONTROL-|-";
							GameList.i[global::AppState.ol].d = GameList.i[global::AppState.ol].p;
							global::AppState.mm = true;
							global::AppState.te = false;
						}
						else if (RuntimeFlags2.boz[RuntimeFlags2.n].a == 1000)
						{
							global::AppState.CurrentScreen = 8;
							GameList.i[global::AppState.ol].p = "-|-Daphne-|-";
							GameList.i[global::AppState.ol].d = GameList.i[global::AppState.ol].p;
							global::AppState.mm = true;
							global::AppState.te = false;
						}
						else if (RuntimeFlags2.n == 0 & !global::AppState.jm)
						{
							// Entry 0 opens the full list only while jm is clear. With jm set,
							// entry 0 falls through to the last branch and is handled by its a
							// value.
							global::AppState.CurrentScreen = 8;
							GameList.i[global::AppState.ol].p = "-|-MAMEALL-|-";
							GameList.i[global::AppState.ol].d = GameList.i[global::AppState.ol].p;
							global::AppState.mm = true;
							global::AppState.te = false;
						}
						else
						{
							global::AppState.CurrentScreen = 8;
							if (RuntimeFlags2.boz[RuntimeFlags2.n].a > 0)
							{
								GameList.i[global::AppState.ol].p = "-|-Emu-|-";
								GameList.i[global::AppState.ol].d = GameList.i[global::AppState.ol].p;
								global::AppState.mm = true;
								global::AppState.te = false;
								// For an emulator entry, both u and ac on the selected row receive
								// the emulator index a.
								GameList.i[global::AppState.ol].u = RuntimeFlags2.boz[RuntimeFlags2.n].a;
								GameList.i[global::AppState.ol].ac = RuntimeFlags2.boz[RuntimeFlags2.n].a;
							}
							else
							{
								GameList.i[global::AppState.ol].p = "-|-STARTCONTROL-|-";
								GameList.i[global::AppState.ol].d = GameList.i[global::AppState.ol].p;
								global::AppState.mm = true;
								global::AppState.te = false;
							}
						}
						// Once the list is chosen, oa is zeroed, ps set to 2 and nz(true) called.
						// Then ob(true, true, true) runs with th set, and mm and ap are cleared at
						// the end.
						global::AppState.oa = 0.0;
						global::AppState.ps = 2;
						this.nz(true);
						global::AppState.th = true;
						this.ob(true, true, true);
						// t is forced to 1.0 after the list is built, so the fade is treated as
						// already complete.
						RuntimeFlags2.t = 1.0;
						global::AppState.th = true;
						global::AppState.tg = true;
						global::AppState.te = true;
						global::AppState.mm = false;
						MediaPaths.ap = false;
					}
					// y is cleared so the message-pumping waits on EmulatorConfig.y elsewhere in
					// the pass do not block. aoq is set and AudioPlayer.c() is called.
					EmulatorConfig.y = false;
					aoq = true;
					AudioPlayer.c();
				}
				// StopWorker runs every time this block fires, including when atk was set or aop
				// was on and nothing was started.
				this.StopWorker();
			}
			if (!aop)
			{
				// The worker is restarted once the fade (t) and the list reveal (x) have both
				// reached 1.0, or while the window is minimised.
				bool fadedIn = asl & (RuntimeFlags2.t >= 1.0 || base.WindowState == FormWindowState.Minimized);
				bool listShown = RuntimeFlags2.x >= 1.0 || base.WindowState == FormWindowState.Minimized;
				if (fadedIn & listShown & !EmulatorConfig.y)
				{
					this.StopWorker();
					this.TryStart(true);
					EmulatorConfig.y = false;
				}
			}
			// ao and RuntimeFlags.d are cleared on every pass that gets this far.
			global::AppState.ao = false;
			RuntimeFlags.d = false;
			// gw drives exit. 1 and 11 move to 2 and 12 on the next pass, after one message pump.
			// 2 and 12 then call qc, wait 3 s and run ExitHandler with dy.e or dy.f. 5 means an
			// exit is already in progress, so the pass ends unless something has been launched.
			if (global::AppState.gw == 5 & !ProcessLauncher.bpn)
			{
				// With gw at 5 the rest of the pass is skipped unless bpn is set. None of the
				// drawing below runs.
				return;
			}
			// This method does not clear hh, so the check runs again on each pass that reaches it
			// while hh stays set.
			if (global::AppState.hh)
			{
				Logger.h("ERROR");
				this.ReportCrash(null);
				return;
			}
			if (global::AppState.gw == 2)
			{
				// gw moves to 5 before the 3 s wait, so any later pass stops at the gw 5 check
				// above instead of starting the exit again.
				global::AppState.gw = 5;
				this.qc();
				this.sk(3000);
				this.dp();
				new ExitHandler();
				// The 2 and 12 paths differ only in the value passed to ExitHandler.a: dy.e for 2
				// and dy.f for 12.
				ExitHandler.a(global::dy.e, false);
				return;
			}
			if (global::AppState.gw == 12)
			{
				global::AppState.gw = 5;
				this.qc();
				this.sk(3000);
				this.dp();
				new ExitHandler();
				ExitHandler.a(global::dy.f, false);
				return;
			}
			if (global::AppState.gw == 1)
			{
				this.dp();
				global::AppState.gw = 2;
			}
			if (global::AppState.gw == 11)
			{
				this.dp();
				global::AppState.gw = 12;
			}
			// Either q or p sets ExitRequested and closes the form. A failure in Close is ignored
			// and the pass ends.
			if (EmulatorConfig.q || EmulatorConfig.p)
			{
				global::AppState.ExitRequested = true;
				try
				{
					base.Close();
				}
				catch (Exception)
				{
				}
				return;
			}
			// s is kept only while dv is set.
			if (EmulatorConfig.s & !global::AppState.dv)
			{
				EmulatorConfig.s = false;
			}
			// Commands from m.b are matched case-insensitively after aj normalisation. exitgame
			// and playgame are ignored while dv is set.
			if (StringCompare.a(StringUtil.aj(EmulatorConfig.m.b), "exitgame", false) == 0 & !global::AppState.dv)
			{
				// The command is replaced by "ignore" before EmulatorConfig.a() runs, so the same
				// exitgame text does not match again on the next pass.
				EmulatorConfig.m.b = "ignore";
				EmulatorConfig.a();
			}
			if (StringCompare.a(StringUtil.aj(EmulatorConfig.m.b), "playgame", false) == 0 & !global::AppState.dv)
			{
				try
				{
					// When playgame arrives while minimised, the window is restored first and asm
					// is set. The launch happens on a later pass, after which the window is
					// minimised again.
					if (base.WindowState == FormWindowState.Minimized)
					{
						base.WindowState = FormWindowState.Normal;
						asm = true;
						return;
					}
				}
				catch (Exception)
				{
				}
				try
				{
					// Activate is tried on every playgame, and its failures are ignored.
					base.Activate();
				}
				catch (Exception)
				{
				}
				// If something is already launched, a small 120×120 display device is created and
				// the plug-ins are loaded once, guarded by asn.
				if (ProcessLauncher.bpn)
				{
					try
					{
						// If creating the 120×120 device throws, the failure is ignored and the
						// previous AppHost.c stays in place. t is then set to −1.0, and asn limits
						// LoadPlugIns to the first time this path runs.
						AppHost.c = new DisplayDevice(this, 120, 120, true, false, false, false);
					}
					catch (Exception)
					{
					}
					RuntimeFlags2.t = -1.0;
					if (!asn)
					{
						asn = true;
						this.LoadPlugIns();
					}
				}
				this.ni();
				if (asm)
				{
					asm = false;
					try
					{
						base.WindowState = FormWindowState.Minimized;
					}
					catch (Exception)
					{
					}
					return;
				}
			}
			if (StringCompare.a(StringUtil.aj(EmulatorConfig.m.b), "restoregame", false) == 0)
			{
				// restoregame and removegame both call ng, with false and true. This method does
				// not reset these command texts.
				this.ng(false);
			}
			if (StringCompare.a(StringUtil.aj(EmulatorConfig.m.b), "removegame", false) == 0)
			{
				this.ng(true);
			}
			if (StringUtil.af(StringUtil.aj(EmulatorConfig.m.b), "rate---") == 1)
			{
				this.nf();
			}
			// While bpn is set the pass ends here, so input handling, layout and drawing below are
			// skipped.
			if (ProcessLauncher.bpn)
			{
				return;
			}
			// asm is cleared on every pass that gets this far.
			asm = false;
			if (ProcessLauncher.bpn)
			{
				return;
			}
			// The same 0 to 1 mapping as in the wait loop is applied before ol is used to index
			// GameList.i below.
			if (global::AppState.ol == 0)
			{
				global::AppState.ol = 1;
			}
			// Under these flags, the selection is replaced by entry b of AppState.n, but only when
			// b is in range for n, for m and for GameList.i, and m[b] is true.
			if (global::AppState.so && global::AppState.sg && global::AppState.tg && global::AppState.th && global::AppState.te && RuntimeFlags2.AppState.n != null & RuntimeFlags2.AppState.m != null && RuntimeFlags2.AppState.b <= StringUtil.bj(RuntimeFlags2.AppState.n) && RuntimeFlags2.AppState.b <= StringUtil.bj(RuntimeFlags2.AppState.m) && RuntimeFlags2.AppState.b <= StringUtil.bj(GameList.i) && RuntimeFlags2.AppState.b > 0 && global::AppState.th && RuntimeFlags2.AppState.m[RuntimeFlags2.AppState.b])
			{
				// The entry n[b] is copied into GameList.i at index b, which becomes the
				// selection.
				global::AppState.ol = RuntimeFlags2.AppState.b;
				GameList.i[global::AppState.ol] = RuntimeFlags2.AppState.n[RuntimeFlags2.AppState.b];
			}
			// fr remembers the ps value that was already handled. aw = 2 is set once per change of
			// ps, and only while am is set and aq is clear.
			if (InputState.am && global::AppState.fr != global::AppState.ps && !InputState.aq)
			{
				InputState.aw = 2;
				global::AppState.fr = global::AppState.ps;
			}
			// A queued PendingInput.s becomes the current command only on passes where rf is
			// clear. It is emptied so it is used once.
			if (StringCompare.a(PendingInput.s, "", false) != 0 && !global::AppState.rf)
			{
				InputState.Command = PendingInput.s;
				PendingInput.s = "";
			}
			global::AppState.bl = false;
			// ct is cleared only once the list reveal x has reached exactly 1.0.
			if (RuntimeFlags2.x == 1.0)
			{
				MediaPaths.ct = false;
			}
			if (global::AppState.Windowed & base.WindowState == FormWindowState.Maximized)
			{
				base.WindowState = FormWindowState.Normal;
				this.py();
				amg = false;
				amh = false;
				global::AppState.bg.b("CachedImagesMenuFont", "Res", "0");
				global::AppState.bg.b("CachedImages", "Res", "0");
				global::AppState.bg.b("CachedImages", "bakRes", "0");
				global::AppState.bg.b("CachedImagesMenuFont3d", "Res", "0");
				global::AppState.bg.b("CachedImages3d", "Res", "0");
				global::AppState.bg.b("CachedImages3d", "bakRes", "0");
				global::AppState.Windowed = false;
				global::AppState.li = true;
				this.jh(false, false);
				return;
			}
			// alo advances by 0.5 per pass and drops back to 49000 once past 50000, not to 0.
			// After the first 100000 passes it stays between 49000 and 50000.
			alo += 0.5;
			if (alo > 50000.0)
			{
				alo = 49000.0;
			}
			asl = true;
			// When the current emulator (cn) has af set, or cn is 1000, or cn is 0 without jm, the
			// matching list is opened with ps 2. The long list of excluded screens keeps this
			// from firing while such a list is already showing.
			if (global::AppState.cn >= 0 && (EmulatorConfig.Emulators[global::AppState.cn].af || global::AppState.cn == 1000 || (global::AppState.cn == 0 && !global::AppState.jm)) && !RuntimeFlags2.d && !RuntimeFlags2.e && asl && aop)
			{
				global::AppState.ps = 2;
				if (global::AppState.CurrentScreen != 20 && global::AppState.CurrentScreen != 220 && global::AppState.CurrentScreen != 1003 && global::AppState.CurrentScreen != 1004 && global::AppState.CurrentScreen != 225 && global::AppState.CurrentScreen != 223 && global::AppState.CurrentScreen != 222 && global::AppState.CurrentScreen != 221 && global::AppState.CurrentScreen != 228 && global::AppState.CurrentScreen != 227 && global::AppState.CurrentScreen != 224 && global::AppState.CurrentScreen != 226 && global::AppState.CurrentScreen != 1001 && global::AppState.CurrentScreen != 1002 && global::AppState.CurrentScreen != 9 && global::AppState.CurrentScreen != 0 && global::AppState.CurrentScreen != 7 && global::AppState.CurrentScreen != 50 && global::AppState.CurrentScreen != 29 && (global::AppState.na == 5 || global::AppState.na == 16))
				{
					// cn 0 opens screen 0 through gq, cn 1000 opens screen 9 through gv, and any
					// other matching cn opens screen 20 through cm. Each path sets CurrentIndex to
					// cn and ce to true.
					if (global::AppState.cn == 0)
					{
						this.ChangeScreen(0, true, false, false);
						EmulatorConfig.CurrentIndex = global::AppState.cn;
						this.gq("", "", "", false, false);
						MediaPaths.ce = true;
					}
					else if (global::AppState.cn == 1000)
					{
						this.ChangeScreen(9, true, false, false);
						EmulatorConfig.CurrentIndex = global::AppState.cn;
						this.gv();
						MediaPaths.ce = true;
					}
					else
					{
						this.ChangeScreen(20, true, false, false);
						EmulatorConfig.CurrentIndex = global::AppState.cn;
						this.cm(true, EmulatorConfig.CurrentIndex);
						MediaPaths.ce = true;
					}
				}
			}
			// A bg entry with its a flag set opens the list of its first emulator, i[0], through
			// cm. It uses the same screen exclusions as above but without the na test.
			if (EmulatorConfig.bi > 0 && EmulatorConfig.bg[EmulatorConfig.bi].a && asl && aop)
			{
				global::AppState.ps = 2;
				if (global::AppState.CurrentScreen != 20 && global::AppState.CurrentScreen != 220 && global::AppState.CurrentScreen != 1003 && global::AppState.CurrentScreen != 1004 && global::AppState.CurrentScreen != 225 && global::AppState.CurrentScreen != 223 && global::AppState.CurrentScreen != 222 && global::AppState.CurrentScreen != 221 && global::AppState.CurrentScreen != 228 && global::AppState.CurrentScreen != 227 && global::AppState.CurrentScreen != 224 && global::AppState.CurrentScreen != 226 && global::AppState.CurrentScreen != 1001 && global::AppState.CurrentScreen != 1002 && global::AppState.CurrentScreen != 9 && global::AppState.CurrentScreen != 0 && global::AppState.CurrentScreen != 7 && global::AppState.CurrentScreen != 50 && global::AppState.CurrentScreen != 29)
				{
					this.cm(true, EmulatorConfig.bg[EmulatorConfig.bi].i[0]);
				}
			}
			// cn 2100 returns to screen 0 with CurrentIndex 0. This happens only from screens
			// other than 0 to 7 and 29, and only while na is 5 or 16.
			if (global::AppState.cn == 2100 && !RuntimeFlags2.d && !RuntimeFlags2.e && !global::AppState.jm && asl && aop)
			{
				global::AppState.ps = 2;
				if (global::AppState.CurrentScreen != 0 && global::AppState.CurrentScreen != 1 && global::AppState.CurrentScreen != 2 && global::AppState.CurrentScreen != 3 && global::AppState.CurrentScreen != 4 && global::AppState.CurrentScreen != 5 && global::AppState.CurrentScreen != 6 && global::AppState.CurrentScreen != 7 && global::AppState.CurrentScreen != 29 && (global::AppState.na == 5 || global::AppState.na == 16))
				{
					this.ChangeScreen(0, true, false, false);
					EmulatorConfig.CurrentIndex = 0;
					MediaPaths.ce = true;
				}
			}
			// When bj is non-empty outside the listed states, the playlist is reset to a two-slot
			// array holding a placeholder path, and the list state is backed up.
			if (StringCompare.a(EmulatorConfig.bj, "", false) != 0 && global::AppState.CurrentScreen != 20 && global::AppState.CurrentScreen != 220 && global::AppState.CurrentScreen != 1003 && global::AppState.CurrentScreen != 1004 && global::AppState.CurrentScreen != 225 && global::AppState.CurrentScreen != 223 && global::AppState.CurrentScreen != 227 && global::AppState.CurrentScreen != 222 && global::AppState.CurrentScreen != 221 && global::AppState.CurrentScreen != 228 && global::AppState.CurrentScreen != 224 && global::AppState.CurrentScreen != 226 && global::AppState.CurrentScreen != 1001)
			{
				// bj is emptied first, so the reset runs once for each new value. Index 0 of the
				// new Playlist.k stays null, and Playlist.b gets two fresh slots before
				// BackupListState runs.
				EmulatorConfig.bj = "";
				Playlist.k = new string[2];
				Playlist.b = new Playlist.PlaylistEntry[2];
				Playlist.k[1] = "C:\\nothingness.mp3";
				this.BackupListState();
			}
			// cp and cq count down by one per pass and stop at 0.
			if (global::AppState.cp > 0)
			{
				global::AppState.cp--;
			}
			if (global::AppState.cq > 0)
			{
				global::AppState.cq--;
			}
			// This check compares bi with bj(bg) before reading the entry. When it passes, screen
			// 20 is selected with CurrentIndex taken from i[0], ps and jk are set to 2, and awd,
			// awe and fn are cleared.
			if (EmulatorConfig.bi > 0 && StringUtil.bj(EmulatorConfig.bg) >= EmulatorConfig.bi && EmulatorConfig.bg[EmulatorConfig.bi].a)
			{
				EmulatorConfig.CurrentIndex = EmulatorConfig.bg[EmulatorConfig.bi].i[0];
				global::AppState.CurrentScreen = 20;
				awd = false;
				awe = false;
				global::AppState.ps = 2;
				global::AppState.jk = 2;
				global::AppState.fn = false;
			}
			// In d mode these values are set again on every pass, and nw is pinned to −117 until
			// later code in the pass moves it.
			if (RuntimeFlags2.d)
			{
				global::AppState.ps = 2;
				global::AppState.jk = 2;
				global::AppState.fn = false;
				global::AppState.fo = false;
				global::AppState.lt = true;
				global::AppState.qd = false;
				global::AppState.mk = false;
				global::AppState.hj = false;
				global::AppState.mw = false;
				global::AppState.nw = -117.0;
			}
			// dd and alp advance by 0.5 per pass once de reaches 100.
			if (global::AppState.de >= 100)
			{
				global::AppState.dd += 0.5;
				alp += 0.5;
			}
			// gn is false for most of the pass and becomes true only near the end, after the frame
			// limiter, so a pass that returns early leaves it false.
			global::AppState.gn = false;
			if (InputState.InputMode == 1)
			{
				// Example: in mode 1 a PointerFade of 7 becomes 4, then 1, then −2, which is
				// clamped to 0. In other modes it rises by 3 while below amc − 1, so with amc 256
				// it goes 0, 3, …, 255 and stops there.
				if (global::AppState.PointerFade > 0)
				{
					global::AppState.PointerFade -= 3;
				}
				if (global::AppState.PointerFade < 0)
				{
					global::AppState.PointerFade = 0;
				}
			}
			else if (DisplayInfo.ao != null && global::AppState.PointerFade < amc - 1)
			{
				global::AppState.PointerFade += 3;
			}
			if (!global::AppState.mm)
			{
				AudioPlayer.bqz = true;
			}
			// With no context selection (e and f both empty), a live amy thread is interrupted on
			// every pass, and once it has ended the reference is dropped.
			if (StringCompare.a(ContextSelection.e, "", false) == 0 & StringCompare.a(ContextSelection.f, "", false) == 0 && amy != null)
			{
				if (amy.IsAlive)
				{
					try
					{
						amy.Interrupt();
					}
					catch (Exception)
					{
					}
				}
				else
				{
					amy = null;
				}
			}
			// em is mirrored when ps leaves state 2: 14 − em in d mode, 7 − em otherwise. Those
			// are the same caps applied to em further down.
			if (global::AppState.pu == 2 & global::AppState.ps != 2)
			{
				if (RuntimeFlags2.d)
				{
					global::AppState.em = 14.0 - global::AppState.em;
				}
				else
				{
					global::AppState.em = 7.0 - global::AppState.em;
				}
				// om takes the selection at the moment ps leaves state 2.
				global::AppState.om = global::AppState.ol;
			}
			// pu holds ps from the previous pass, so this fires on the first pass in state 2 and
			// zeroes em.
			if (global::AppState.pu != 2 & global::AppState.ps == 2)
			{
				global::AppState.em = 0.0;
			}
			// t is set when either command text is non-empty, or on the first pass where x is 1.0
			// while the previous x kept in u was not. Example: u 0.96 with x 1.0 sets t once, and
			// the next pass sees u 1.0 and does not.
			if (StringCompare.a(InputState.Command, "", false) != 0 | StringCompare.a(InputState.PendingCommand, "", false) != 0)
			{
				PendingInput.t = true;
			}
			if (RuntimeFlags2.x == 1.0 & PendingInput.u != 1.0)
			{
				PendingInput.t = true;
			}
			PendingInput.u = RuntimeFlags2.x;
			global::AppState.pu = global::AppState.ps;
			// Rotation command. FLIP steps RotatePlus90 through False → True → 1 → 2 → 3 → false.
			// An explicit 90, 270 or 0 maps to True, 1 or False, and is dropped when the stored
			// value already matches.
			if (StringCompare.a(InputState.Command, "FLIP", false) == 0 || StringCompare.a(InputState.bc, "90", false) == 0 || StringCompare.a(InputState.bc, "270", false) == 0 || StringCompare.a(InputState.bc, "0", false) == 0)
			{
				// alreadyRotated can only be set for the explicit angles, so a FLIP always goes on
				// to the rotation step.
				bool alreadyRotated = false;
				if (StringCompare.a(InputState.bc, "90", false) == 0 || StringCompare.a(InputState.bc, "270", false) == 0 || StringCompare.a(InputState.bc, "0", false) == 0)
				{
					string requestedRotation = InputState.bc;
					if (!(StringCompare.a(requestedRotation, "90", false) == 0))
					{
						if (!(StringCompare.a(requestedRotation, "270", false) == 0))
						{
							// The stored RotatePlus90 value is read with an empty default and
							// compared after aj: "true" matches for 90, "1" for 270 and "false"
							// for 0.
							if (StringCompare.a(requestedRotation, "0", false) == 0 && StringCompare.a(StringUtil.aj(global::AppState.bg.cfl("RotatePlus90", "")), "false", false) == 0)
							{
								alreadyRotated = true;
							}
						}
						else
						{
							if (StringCompare.a(StringUtil.aj(global::AppState.bg.cfl("RotatePlus90", "")), "1", false) == 0)
							{
								alreadyRotated = true;
							}
						}
					}
					else
					{
						if (StringCompare.a(StringUtil.aj(global::AppState.bg.cfl("RotatePlus90", "")), "true", false) == 0)
						{
							alreadyRotated = true;
						}
					}
				}
				if (alreadyRotated)
				{
					// bc is emptied so the same angle is not handled again, and Command is left as
					// it was.
					InputState.bc = "";
				}
				else
				{
					if (StringCompare.a(InputState.bc, "90", false) == 0 || StringCompare.a(InputState.bc, "270", false) == 0 || StringCompare.a(InputState.bc, "0", false) == 0)
					{
						// Copying bc into Command lets an explicit angle go through the same
						// branch as a typed command.
						InputState.Command = InputState.bc;
					}
					string command = InputState.Command;
					if (StringCompare.a(command, "FLIP", false) == 0)
					{
						// The default "False" and the values "no" and "" all count as off. A
						// stored value outside the listed ones, such as "4", is left unchanged,
						// but the reload below still runs. Example: "2" becomes "3".
						string rotation = StringUtil.aj(global::AppState.bg.cfl("RotatePlus90", "False"));
						if (StringCompare.a(rotation, "false", false) == 0 || StringCompare.a(rotation, "no", false) == 0 || StringCompare.a(rotation, "", false) == 0)
						{
							global::AppState.bg.b("GENERAL", "RotatePlus90", "True");
						}
						else if (StringCompare.a(rotation, "true", false) == 0 || StringCompare.a(rotation, "yes", false) == 0)
						{
							global::AppState.bg.b("GENERAL", "RotatePlus90", "1");
						}
						else if (StringCompare.a(rotation, "1", false) == 0)
						{
							global::AppState.bg.b("GENERAL", "RotatePlus90", "2");
						}
						else if (StringCompare.a(rotation, "2", false) == 0)
						{
							global::AppState.bg.b("GENERAL", "RotatePlus90", "3");
						}
						else if (StringCompare.a(rotation, "3", false) == 0)
						{
							global::AppState.bg.b("GENERAL", "RotatePlus90", "false");
						}
					}
					else
					{
						if (StringCompare.a(command, "90", false) == 0)
						{
							global::AppState.bg.b("GENERAL", "RotatePlus90", "True");
						}
						else if (StringCompare.a(command, "270", false) == 0)
						{
							global::AppState.bg.b("GENERAL", "RotatePlus90", "1");
						}
						else
						{
							global::AppState.bg.b("GENERAL", "RotatePlus90", "False");
						}
					}
					// After a rotation the resolution is re-read, the font caches are marked for
					// rebuild, and the view is reloaded. t is set to 0.91 so the fade resumes from
					// there, and the pass returns.
					amg = false;
					amh = false;
					// The two font caches get Res 1, while the maximised-window path writes "0"
					// for the image caches. amg and amh are cleared first.
					global::AppState.bg.cfj("CachedImagesGameFont", "Res", 1);
					global::AppState.bg.cfj("CachedImagesGameFontFaded", "Res", 1);
					// The dead zones are read again and doubled. Example: a Deadzonex of 15 gives
					// rx 30.
					global::AppState.rx = ConfigReader.a("Deadzonex", 0) * 2;
					global::AppState.rz = ConfigReader.a("Deadzoney", 0) * 2;
					// The resolution is read from XRESOLUTION and YRESOLUTION, with 0 when
					// missing. When he is set, ly and lz replace both.
					global::AppState.ScreenWidth = ConfigReader.a("XRESOLUTION", 0);
					global::AppState.ScreenHeight = ConfigReader.a("YRESOLUTION", 0);
					if (global::AppState.he)
					{
						global::AppState.ScreenWidth = global::AppState.ly;
						global::AppState.ScreenHeight = global::AppState.lz;
					}
					// cff() runs after all the writes above, and then input, layout and the view
					// are reset.
					global::AppState.bg.cff();
					global::AppState.sa = false;
					this.ResetInputState();
					this.jh(false, false);
					global::AppState.tg = false;
					global::AppState.na = 16;
					global::AppState.th = true;
					// ob(false, false, true) runs with t at 0.001 and te false. Afterwards tg is
					// raised and t is set to 0.91.
					RuntimeFlags2.t = 0.001;
					global::AppState.te = false;
					global::AppState.tm = true;
					this.ob(false, false, true);
					global::AppState.tg = true;
					RuntimeFlags2.t = 0.91;
					return;
				}
			}
			// anh stays true from here until it is cleared after the main render calls, marking
			// the part of the pass in between.
			anh = true;
			// u eases toward t by a third of each change in t, stays at or above 0.081, and snaps
			// to 1.0 when t is 1.0.
			if (RuntimeFlags2.v < RuntimeFlags2.t)
			{
				// Example: with v 0.5 and t 0.8, u rises by 0.1, and if t then drops from 0.8 to
				// 0.2, u falls by 0.2. v holds t from the previous pass, so u moves only when t
				// changed.
				RuntimeFlags2.u += (RuntimeFlags2.t - RuntimeFlags2.v) / 3.0;
			}
			if (RuntimeFlags2.v > RuntimeFlags2.t)
			{
				RuntimeFlags2.u -= (RuntimeFlags2.v - RuntimeFlags2.t) / 3.0;
			}
			if (RuntimeFlags2.u > 1.0)
			{
				RuntimeFlags2.u = 1.0;
			}
			if (RuntimeFlags2.t == 1.0)
			{
				RuntimeFlags2.u = 1.0;
			}
			if (RuntimeFlags2.u < 0.081)
			{
				// Because of the 0.081 floor, u never reaches 0 even when t does.
				RuntimeFlags2.u = 0.081;
			}
			RuntimeFlags2.v = RuntimeFlags2.t;
			// aok cycles 1 to 9, and tasks are spread across the passes: slots 30 to 60 of
			// PendingInput.i on 1, slots 0 to 29 and the DVD check on 2, keys on 3, the update
			// check on 4, game info on 5, and the media center check on 6.
			aok++;
			// aok values 7, 8 and 9 have no task in this method, so each task runs once in nine
			// passes.
			if (aok > 9)
			{
				aok = 1;
			}
			if (aok == 1 && global::AppState.ra)
			{
				// gx is an AppState field used as the loop index, so it is left at 61 after this
				// loop. Slots 30 to 60 inclusive make 31 entries, and each gets the current
				// screen, the emulator index, eh and an n of false.
				global::AppState.gx = 30;
				do
				{
					PendingInput.i[global::AppState.gx].a = global::AppState.CurrentScreen;
					PendingInput.i[global::AppState.gx].bof = EmulatorConfig.CurrentIndex;
					PendingInput.i[global::AppState.gx].n = false;
					PendingInput.i[global::AppState.gx].p = global::AppState.eh;
					global::AppState.gx++;
				}
				while (global::AppState.gx <= 60);
			}
			if (aok == 2)
			{
				if (global::AppState.ra)
				{
					// Slots 0 to 29, thirty entries, are filled on the next pass of the cycle, so
					// the two halves never run in the same pass. gx ends at 30.
					global::AppState.gx = 0;
					do
					{
						PendingInput.i[global::AppState.gx].a = global::AppState.CurrentScreen;
						PendingInput.i[global::AppState.gx].bof = EmulatorConfig.CurrentIndex;
						PendingInput.i[global::AppState.gx].n = false;
						PendingInput.i[global::AppState.gx].p = global::AppState.eh;
						global::AppState.gx++;
					}
					while (global::AppState.gx <= 29);
				}
				// Outside test mode, a set MediaOptions.s switches to screen 400. The screen check
				// keeps later passes from repeating the switch while on 400.
				if (!global::AppState.ml && MediaOptions.s && global::AppState.CurrentScreen != 400)
				{
					global::AppState.na = 16;
					RuntimeFlags2.t = 0.5;
					global::AppState.te = false;
					global::AppState.CurrentScreen = 400;
					global::AppState.tg = false;
					global::AppState.th = false;
					global::AppState.mm = false;
					// CurrentIndex takes the selected row's emulator u, and the list is cleared
					// before the media type becomes DVD.
					EmulatorConfig.CurrentIndex = GameList.i[global::AppState.ol].u;
					ClearList();
					BackgroundSlots.j = "DVD";
					global::AppState.MediaType = "DVD";
					global::AppState.LastMediaType = global::AppState.MediaType;
					// Three rounds of a 50 ms sleep, each followed by a message pump.
					this.sk(50);
					this.dp();
					this.sk(50);
					this.dp();
					this.sk(50);
					this.dp();
				}
			}
			// eh is cleared here on every pass and set again further down when the window is
			// minimised, too small or unfocused, so it reflects only the current pass.
			global::AppState.eh = false;
			// The auto-update prompt is shown only when Config.ini asks for an update and its
			// VERSION is exactly 19.98. When Update is off, the config is reset.
			if (aok == 4 && ActionState.a && !global::AppState.hb && global::AppState.te && !global::AppState.tp && amj != null && !amj.IsAlive)
			{
				// hb is set before the check. This method never clears hb, so the update check
				// runs at most once whatever its outcome.
				global::AppState.hb = true;
				try
				{
					// ey on the AutoUpdate folder is tried first, and its failure is ignored.
					this.ey(global::AppState.AppPath + "\\DATA\\AutoUpdate");
				}
				catch (Exception)
				{
				}
				string path = global::AppState.AppPath + "\\DATA\\AutoUpdate";
				if (FileHelper.t(ref path))
				{
					IniFile updateConfig = new IniFile(global::AppState.AppPath + "\\DATA\\AutoUpdate\\Config.ini");
					// cgb decides from the Update value, with "FALSE" when missing. Only when it
					// passes and VERSION matches is the prompt armed as type 6, with c and d as
					// its two lines.
					if (ProcessLauncher.cgb(updateConfig.a("SETTINGS", "Update", "FALSE")))
					{
						if (StringCompare.a(updateConfig.a("SETTINGS", "VERSION", ""), "19.98", false) == 0)
						{
							global::AppState.gq.a = true;
							global::AppState.gq.e = 0.05;
							global::AppState.gq.b = 6;
							global::AppState.gq.c = Resources.AppSettings.fn;
							global::AppState.gq.d = Resources.AppSettings.fo;
							ActionState.c = true;
							global::AppState.mm = false;
						}
					}
					else
					{
						// Otherwise the Update and Version keys are written back as "False" and ""
						// and saved with cff().
						updateConfig.b("SETTINGS", "Update", "False");
						updateConfig.b("SETTINGS", "Version", "");
						updateConfig.cff();
					}
				}
			}
			// gq is the confirm box. e fades it in by 0.082 per pass up to 1.0. BACK cancels, and
			// ENTER acts on the type in b: 6 installs the update, 4 opens the MAME list refresh, 1
			// excludes the ROM, 3 removes a favourite, and 2 excludes an emulator file.
			if (global::AppState.gq.a)
			{
				if (global::AppState.gq.e < 1.0)
				{
					// Example: starting from 0.05, twelve passes of 0.082 give 1.034, which is
					// clamped to 1.0. The box text is drawn only once e is exactly 1.0.
					global::AppState.gq.e += 0.082;
					if (global::AppState.gq.e > 1.0)
					{
						global::AppState.gq.e = 1.0;
					}
				}
				else
				{
					global::AppState.gq.e = 1.0;
				}
				// While the box is open, any pending command other than BACK and ENTER is thrown
				// away on each pass. In d or e mode a GLAUNCHBACK command is exempt, so it can
				// cancel the box below.
				if (StringCompare.a(InputState.PendingCommand, "", false) != 0 & !(StringCompare.a(InputState.PendingCommand, "BACK", false) == 0 | StringCompare.a(InputState.PendingCommand, "ENTER", false) == 0) & (!(RuntimeFlags2.d || RuntimeFlags2.e) || StringCompare.a(InputState.Command, "GLAUNCHBACK", false) != 0))
				{
					this.ResetInputState();
				}
				if (StringCompare.a(InputState.Command, "BACK", false) == 0 || ((RuntimeFlags2.d || RuntimeFlags2.e) && StringCompare.a(InputState.Command, "GLAUNCHBACK", false) == 0))
				{
					global::AppState.gq.a = false;
					// Cancelling a type 30 box also moves to screen 550.
					if (global::AppState.gq.b == 30)
					{
						global::AppState.CurrentScreen = 550;
					}
					this.ResetInputState();
				}
				// A mouse click counts as ENTER when bu is set while the button is no longer held.
				// bu and MouseHeld are cleared together with the input.
				if (StringCompare.a(InputState.Command, "ENTER", false) == 0 || (!InputState.MouseHeld && InputState.bu))
				{
					InputState.bu = false;
					this.ResetInputState();
					InputState.MouseHeld = false;
					global::AppState.gq.a = false;
					if (global::AppState.gq.b == 6)
					{
						this.DownloadAndInstallUpdate(false);
						return;
					}
					// Type 4 acts only on screens 8 and 0. Setting na to 15 starts the list update
					// that runs later in the pass whenever na is 15.
					if (global::AppState.gq.b == 4 & (global::AppState.CurrentScreen == 8 | global::AppState.CurrentScreen == 0))
					{
						global::AppState.na = 15;
						global::AppState.mm = false;
						global::AppState.ou = 0;
					}
					if (global::AppState.gq.b == 1 && (global::AppState.CurrentScreen == 0 || global::AppState.CurrentScreen == 2 || global::AppState.CurrentScreen == 4 || global::AppState.CurrentScreen == 6))
					{
						// The row's d is appended between semicolons, normalised with aj and
						// saved. Example: ";a;" with d "b" becomes ";a;;b;" before aj.
						AppOptions2.ad = AppOptions2.ad + ";" + GameList.i[global::AppState.ol].d + ";";
						AppOptions2.ad = StringUtil.aj(AppOptions2.ad);
						global::AppState.bg.b("General", "ExcludedMAMERoms", AppOptions2.ad);
						global::AppState.bg.cff();
						EmulatorConfig.a("Removing Game", GameList.i[global::AppState.ol].d, GameList.i[global::AppState.ol].p, 0, false);
						// Removing the last entry (ol == oj) moves the selection back by one, so
						// it stays inside the shortened list.
						if (global::AppState.ol == global::AppState.ListCount)
						{
							global::AppState.ol--;
						}
						// screen 69 is a one-pass refresh state, and h holds the state to return to
						// afterwards. See the handling of 69 below.
						GameList.h = global::AppState.CurrentScreen;
						global::AppState.CurrentScreen = 69;
						global::AppState.th = true;
						global::AppState.tg = false;
						EmulatorConfig.a("Ready");
						global::AppState.te = false;
						global::AppState.na = 16;
						this.ShowMessage(Resources.AppSettings.at);
					}
					if (global::AppState.gq.b == 3 && (global::AppState.CurrentScreen == 0 || global::AppState.CurrentScreen == 2 || global::AppState.CurrentScreen == 4 || global::AppState.CurrentScreen == 6) && StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) == 0 && StringCompare.a(GameList.i[global::AppState.ol].d, "", false) != 0)
					{
						this.ShowMessage(Resources.AppSettings.ar);
						ProcessLauncher.c(GameList.i[global::AppState.ol].d);
						// The tag in s decides where the favourite is removed. [EMU] rows go by
						// emulator index u and p, the second tag by index 1000 and d, and all
						// other rows by a search of GameList.k.
						string entryKind = GameList.i[global::AppState.ol].s;
						if (StringCompare.a(entryKind, "[EMU]", false) == 0)
						{
							FavoriteStore.a(GameList.i[global::AppState.ol].u, GameList.i[global::AppState.ol].p, false);
						}
						else
						{
							if (StringCompare.a(entryKind, "[DAPHNE]", false) == 0)
							{
								FavoriteStore.a(1000, GameList.i[global::AppState.ol].d, false);
							}
							else
							{
								int lastIndex = StringUtil.bj(GameList.k);
								int index = 1;
								// The search starts at index 1 and compares d after aj on both
								// sides. Only the first match is cleared and removed.
								while (index <= lastIndex)
								{
									if (StringCompare.a(StringUtil.aj(GameList.k[index].d), StringUtil.aj(GameList.i[global::AppState.ol].d), false) == 0)
									{
										GameList.k[index].v = false;
										RemoveMameFavorite(GameList.k[index].d);
										break;
									}
									index++;
								}
							}
						}
						// Besides stepping back, this path also sets om to ol before the step.
						if (global::AppState.ol == global::AppState.ListCount)
						{
							global::AppState.om = global::AppState.ol;
							global::AppState.ol--;
						}
						GameList.h = global::AppState.CurrentScreen;
						global::AppState.CurrentScreen = 69;
						global::AppState.th = true;
						global::AppState.tg = false;
						global::AppState.te = false;
						global::AppState.na = 16;
					}
					if (global::AppState.gq.b == 2 && (global::AppState.CurrentScreen == 20 || global::AppState.CurrentScreen == 21 || global::AppState.CurrentScreen == 220 || global::AppState.CurrentScreen == 2220 || global::AppState.CurrentScreen == 2222 || global::AppState.CurrentScreen == 2224 || global::AppState.CurrentScreen == 2226 || global::AppState.CurrentScreen == 228 || global::AppState.CurrentScreen == 2228 || global::AppState.CurrentScreen == 222 || global::AppState.CurrentScreen == 224 || global::AppState.CurrentScreen == 226))
					{
						this.ShowMessage(Resources.AppSettings.at);
						// The exclusion is appended in the form ;name; to cs and ;name|-|e; to ct,
						// and ct is saved as ExcludedFilesWithNames for that emulator.
						EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cs = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].cs + ";" + GameList.i[global::AppState.ol].p + ";";
						EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ct = string.Concat(new string[]
						{
							EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ct,
							";",
							GameList.i[global::AppState.ol].p,
							"|-|",
							GameList.i[global::AppState.ol].e,
							";"
						});
						EmulatorConfig.a("Removing Game", GameList.i[global::AppState.ol].d, GameList.i[global::AppState.ol].p, EmulatorConfig.CurrentIndex, false);
						EmulatorConfig.a("Ready");
						global::AppState.bg.b("EMULATOR_" + EmulatorConfig.CurrentIndex.ToString(), "ExcludedFilesWithNames", EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ct);
						global::AppState.bg.cff();
						// The same step back as on the other removal paths when the last row was
						// the one removed.
						if (global::AppState.ol == global::AppState.ListCount)
						{
							global::AppState.om = global::AppState.ol;
							global::AppState.ol--;
						}
						GameList.h = global::AppState.CurrentScreen;
						global::AppState.CurrentScreen = 69;
						global::AppState.th = true;
						global::AppState.tg = false;
						global::AppState.te = false;
						global::AppState.na = 16;
					}
				}
			}
			if (StringCompare.a(InputState.Command, "", false) != 0)
			{
				// DELETE only arms the confirm box, with type 1 or 3 in the MAME views and type 2
				// in the emulator views. The removal itself happens on ENTER.
				if (StringCompare.a(InputState.Command, "DELETE", false) == 0 && global::AppState.ps == 2 && StringCompare.a(GameList.i[global::AppState.ol].d, "", false) != 0)
				{
					if (global::AppState.CurrentScreen == 0 || global::AppState.CurrentScreen == 2 || global::AppState.CurrentScreen == 4 || global::AppState.CurrentScreen == 6)
					{
						global::AppState.gq.a = true;
						global::AppState.gq.e = 0.05;
						// The favourites list (MediaType fav after aj) gets type 3, so ENTER
						// removes the favourite. Every other list gets type 1, which adds the row
						// to the excluded list on ENTER.
						if (StringCompare.a(StringUtil.aj(global::AppState.MediaType), "fav", false) != 0)
						{
							global::AppState.gq.b = 1;
						}
						else
						{
							global::AppState.gq.b = 3;
						}
						global::AppState.gq.c = Resources.AppSettings.ld;
					}
					if (global::AppState.CurrentScreen == 20 || global::AppState.CurrentScreen == 21 || global::AppState.CurrentScreen == 220 || global::AppState.CurrentScreen == 2220 || global::AppState.CurrentScreen == 2222 || global::AppState.CurrentScreen == 228 || global::AppState.CurrentScreen == 2228 || global::AppState.CurrentScreen == 2224 || global::AppState.CurrentScreen == 2226 || global::AppState.CurrentScreen == 222 || global::AppState.CurrentScreen == 224 || global::AppState.CurrentScreen == 226)
					{
						global::AppState.gq.a = true;
						global::AppState.gq.e = 0.05;
						global::AppState.gq.b = 2;
						global::AppState.gq.c = Resources.AppSettings.ld;
					}
					// Input is reset only when DELETE was accepted. Otherwise the command stays
					// for the rest of the pass.
					this.ResetInputState();
				}
				if (StringCompare.a(InputState.Command, "FORWARD", false) == 0)
				{
					// Seeking needs a non-zero hf(dp), an oe other than 0 or 6, and no context
					// selection. The command is reset either way.
					if (DialogHelper.hf(global::AppState.dp) != 0 && global::AppState.oe != 0 && global::AppState.oe != 6 && StringCompare.a(ContextSelection.e, "", false) == 0)
					{
						// The seek step is 500000 units from the current position. Rewind is
						// clamped at 0.
						DialogHelper.hu(global::AppState.dp, DialogHelper.hv(global::AppState.dp, 0) + 500000L, 0);
					}
					this.ResetInputState();
				}
				if (StringCompare.a(InputState.Command, "REWIND", false) == 0)
				{
					if (DialogHelper.hf(global::AppState.dp) != 0 && global::AppState.oe != 0 && global::AppState.oe != 6 && StringCompare.a(ContextSelection.e, "", false) == 0)
					{
						// Example: at position 300000 a rewind asks for max(0, −200000), which is
						// 0.
						DialogHelper.hu(global::AppState.dp, Math.Max(0L, DialogHelper.hv(global::AppState.dp, 0) - 500000L), 0);
					}
					this.ResetInputState();
				}
				if (StringCompare.a(InputState.Command, "PAUSE", false) == 0)
				{
					// PAUSE toggles. With hf(dp) non-zero and oe not 0 or 6, oe becomes 0 and bpe
					// false with message aw. Otherwise oe becomes 1 and bpe true with message ax.
					if (DialogHelper.hf(global::AppState.dp) != 0 && global::AppState.oe != 0 && global::AppState.oe != 6)
					{
						if (global::AppState.oe != 0)
						{
							global::AppState.oe = 0;
						}
						SoundPlayer.bpe = false;
						this.ShowMessage(Resources.AppSettings.aw);
					}
					else
					{
						SoundPlayer.bpe = true;
						if (global::AppState.oe != 1)
						{
							global::AppState.oe = 1;
						}
						this.ShowMessage(Resources.AppSettings.ax);
					}
					this.ResetInputState();
				}
				if (StringCompare.a(InputState.Command, "PLAY", false) == 0)
				{
					// PLAY acts only in the state where PAUSE would resume, so it never stops
					// playback.
					if (DialogHelper.hf(global::AppState.dp) == 0 || global::AppState.oe == 0 || global::AppState.oe == 6)
					{
						SoundPlayer.bpe = true;
						if (global::AppState.oe != 1)
						{
							global::AppState.oe = 1;
						}
						this.ShowMessage(Resources.AppSettings.ax);
					}
					this.ResetInputState();
				}
				if (StringCompare.a(InputState.Command, "STOP", false) == 0)
				{
					// STOP acts only in the state where PAUSE would stop. Otherwise the command is
					// just cleared.
					if (DialogHelper.hf(global::AppState.dp) != 0 && global::AppState.oe != 0 && global::AppState.oe != 6)
					{
						if (global::AppState.oe != 0)
						{
							global::AppState.oe = 0;
						}
						SoundPlayer.bpe = false;
						this.ShowMessage(Resources.AppSettings.aw);
					}
					this.ResetInputState();
				}
			}
			// When windowed and too small (under 300×200) or minimised, the pass ends after a 200
			// ms sleep.
			if (global::AppState.Windowed && !global::AppState.ExitRequested)
			{
				if (base.Width < 300 || base.Height < 200 || base.WindowState == FormWindowState.Minimized)
				{
					global::AppState.eh = true;
					this.sk(200);
					return;
				}
				// An unfocused window sets eh, but the pass goes on.
				if (!this.IsFormFocused())
				{
					global::AppState.eh = true;
				}
			}
			if (StringCompare.a(InputState.PendingCommand, "BACK", false) == 0)
			{
				// A pending BACK wipes the key history, so a key combination cannot span a BACK.
				global::AppState.hq = new string[6];
				global::AppState.hr = 1;
			}
			// hq records the last five distinct keys, using slots 1 to 5. Repeating a key resets
			// it. PAGEUP, PAGEDOWN, LEFT, UP, VOLUP entered in menu state 8 toggles hp.
			if (StringCompare.a(InputState.Command, "", false) != 0 && StringCompare.a(InputState.Command, "1", false) != 0)
			{
				// The command "1" is not recorded. hq[0] is never written, so the first key always
				// lands in slot 1. Example: PAGEUP, PAGEDOWN, LEFT, UP, VOLUP move hr from 1 to 6
				// and the check below runs, while pressing LEFT twice in a row clears the history
				// instead.
				if (global::AppState.hr < 1)
				{
					global::AppState.hr = 1;
				}
				if (StringCompare.a(global::AppState.hq[global::AppState.hr - 1], InputState.Command, false) != 0)
				{
					global::AppState.hq[global::AppState.hr] = InputState.Command;
					global::AppState.hr++;
				}
				else
				{
					global::AppState.hq = new string[6];
					global::AppState.hr = 1;
				}
				if (global::AppState.hr == 6)
				{
					// At hr 6 the history is cleared whether or not it matched. The combination
					// counts only on screen 8, and VOLUPAUT is also accepted as the last key.
					bool comboEntered = false;
					if (global::AppState.CurrentScreen == 8 && StringCompare.a(global::AppState.hq[1], "PAGEUP", false) == 0 && StringCompare.a(global::AppState.hq[2], "PAGEDOWN", false) == 0 && StringCompare.a(global::AppState.hq[3], "LEFT", false) == 0 && StringCompare.a(global::AppState.hq[4], "UP", false) == 0 && (StringCompare.a(global::AppState.hq[5], "VOLUP", false) == 0 || StringCompare.a(global::AppState.hq[5], "VOLUPAUT", false) == 0))
					{
						comboEntered = true;
					}
					if (comboEntered)
					{
						if (global::AppState.ForceLaunch)
						{
							global::AppState.ForceLaunch = false;
						}
						else
						{
							global::AppState.ForceLaunch = true;
						}
						// gp(0) runs after each toggle of ForceLaunch.
						this.gp(0);
					}
					global::AppState.hr = 1;
					global::AppState.hq = new string[6];
				}
			}
			// aoi follows ani: false with no thread and true while the thread is alive. On the
			// pass where the thread is found finished, only the reference is dropped, and aoi
			// keeps its old value until the next pass sets it false.
			if (ani == null)
			{
				aoi = false;
			}
			else if (ani.IsAlive)
			{
				aoi = true;
			}
			else
			{
				ani = null;
			}
			if (RuntimeFlags2.t > 1.0)
			{
				RuntimeFlags2.t = 1.0;
			}
			// The key polling runs only every ninth pass, on screen 30, with no pending command,
			// te set and cm clear. An emulator index of 600 enables it even when w is set.
			if (aok == 3 && (!InputState.w | EmulatorConfig.CurrentIndex == 600) && global::AppState.CurrentScreen == 30 && StringCompare.a(InputState.PendingCommand, "", false) == 0 && global::AppState.te && !InputState.cm)
			{
				// ax is polled with fixed key codes. A non-zero result sets cm, which the BACK
				// handling further down treats like a BACK command.
				if (KeyboardInput.ax(166) != 0)
				{
					InputState.cm = true;
				}
				if (KeyboardInput.ax(8) != 0)
				{
					InputState.cm = true;
				}
				if (InputState.ag & KeyboardInput.ax(27) != 0)
				{
					InputState.cm = true;
				}
				if (!InputState.w)
				{
					if (InputState.ch && KeyboardInput.ax(57) != 0)
					{
						InputState.cm = true;
					}
					if (KeyboardInput.ax(49) != 0)
					{
						// SendKeys.SendWait sends an Enter keystroke to the active window and
						// waits for it to be processed.
						SendKeys.SendWait("{ENTER}");
					}
					if (StringCompare.a(InputState.PendingCommand, "BACK", false) == 0)
					{
						// aoe is reset to the full screen, and ant to the size of ab, or of es
						// when ab is null.
						aoe.X = 0;
						aoe.Y = 0;
						aoe.Width = global::AppState.ScreenWidth;
						aoe.Height = global::AppState.ScreenHeight;
						ant.X = 0;
						ant.Y = 0;
						if (DisplayInfo.ab != null)
						{
							ant.Width = DisplayInfo.ab.cbn.a();
							ant.Height = DisplayInfo.ab.cbn.b();
						}
						else
						{
							ant.Width = DisplayInfo.es.cbn.a();
							ant.Height = DisplayInfo.es.cbn.b();
						}
					}
				}
			}
			if (aok == 5)
			{
				// On screen 9 the two info texts are cleared. Elsewhere they come from the
				// selected row's g and i.
				if (global::AppState.CurrentScreen == 9)
				{
					global::AppState.CurrentGameInfo.i = "";
					global::AppState.CurrentGameInfo.k = "";
				}
				else
				{
					global::AppState.CurrentGameInfo.k = GameList.i[global::AppState.ol].g;
					global::AppState.CurrentGameInfo.i = GameList.i[global::AppState.ol].i;
				}
				if (global::AppState.CurrentScreen != 7 && global::AppState.CurrentScreen != 60)
				{
					global::AppState.CurrentGameInfo.h = "";
				}
				// The label l depends on the screen: dt for 0 to 7, the emulator's aj on the
				// emulator list screens, fu for 9 and 1002, and empty otherwise.
				if (global::AppState.CurrentScreen >= 0 & global::AppState.CurrentScreen <= 7)
				{
					global::AppState.CurrentGameInfo.l = Resources.AppSettings.dt;
				}
				else if (global::AppState.CurrentScreen == 1001 || global::AppState.CurrentScreen == 1003 || global::AppState.CurrentScreen == 1004 || global::AppState.CurrentScreen == 22 || global::AppState.CurrentScreen == 220 || global::AppState.CurrentScreen == 2220 || global::AppState.CurrentScreen == 21 || global::AppState.CurrentScreen == 227)
				{
					global::AppState.CurrentGameInfo.l = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj;
				}
				else if (global::AppState.CurrentScreen == 9 || global::AppState.CurrentScreen == 1002)
				{
					global::AppState.CurrentGameInfo.l = Resources.AppSettings.fu;
				}
				else
				{
					global::AppState.CurrentGameInfo.l = "";
				}
				global::AppState.CurrentGameInfo.n = "";
				global::AppState.CurrentGameInfo.m = "";
				// ka 2 and ka 1 are both handled here, and each resets ka to 0, so at most one
				// runs per pass. DialogHelper.bb(ref dp) is called only when there is no context
				// selection.
				if (global::AppState.ka == 2)
				{
					global::AppState.kq = true;
					if (StringCompare.a(ContextSelection.e, "", false) == 0)
					{
						DialogHelper.bb(ref global::AppState.dp);
					}
					global::AppState.ka = 0;
					this.ShowMessage(Resources.AppSettings.av);
				}
				if (global::AppState.ka == 1)
				{
					global::AppState.kr = true;
					this.ShowMessage(Resources.AppSettings.au);
					if (StringCompare.a(ContextSelection.e, "", false) == 0)
					{
						DialogHelper.bb(ref global::AppState.dp);
					}
					global::AppState.ka = 0;
				}
			}
			// Only when hl is set, every ninth pass: when Windows Media Center (ehshell) is
			// running, it is killed and the front end closes. lq is set only if amv is not
			// running.
			if (global::AppState.hl && aok == 6 && StringUtil.bj(Process.GetProcessesByName("ehshell")) >= 0)
			{
				Logger.h("Detected Media Center launched");
				bool exitAfterKill = true;
				// ExitRequested is set only when amv is not running. The form is closed below
				// either way.
				if (amv != null && amv.IsAlive)
				{
					exitAfterKill = false;
				}
				if (exitAfterKill)
				{
					global::AppState.ExitRequested = true;
				}
				foreach (Process process in Process.GetProcessesByName("ehshell"))
				{
					Logger.h("Killing Media Center");
					// Each matching process is killed, followed by a 3 s sleep, a message pump and
					// a further 0.4 s, so several processes add to the delay. ShutdownState.a is
					// set to 2 before Close.
					process.Kill();
					ShutdownState.b = true;
					this.sk(3000);
					this.dp();
					this.sk(400);
				}
				ShutdownState.a = 2;
				base.Close();
				return;
			}
			ayz.h();
			if (InputState.ci)
			{
				aza.c();
			}
			else if (global::AppState.CurrentScreen == 30 && global::AppState.ll[EmulatorConfig.CurrentIndex].b && global::AppState.te)
			{
				aza.c();
			}
			// In fullscreen with nothing launched and RuntimeFlags.e clear, focus decides. When
			// focused, the taskbar button is hidden if ayj is clear and CursorIdleState.c set, and
			// the OS is hidden unless iz is set. When unfocused, the button is shown if ayj is
			// set, and the emulator is stopped.
			if (!global::AppState.Windowed & !RuntimeFlags.e & !ProcessLauncher.bpn)
			{
				if (this.IsFormFocused())
				{
					if (!ayj & CursorIdleState.c)
					{
						this.SetTaskbarButtonVisible(false);
					}
					if (!global::AppState.iz)
					{
						this.LaunchHideOs(true, "");
					}
				}
				else
				{
					if (ayj & CursorIdleState.c)
					{
						this.SetTaskbarButtonVisible(true);
					}
					this.StopEmulator();
				}
			}
			// bl() reports that the device is lost. When bj() says it can be reset, bd() resets it
			// and the view is rebuilt. Otherwise the desktop is restored and the loop waits 1 s,
			// unless rh is "1".
			if (AppHost.c.bl())
			{
				if (AppHost.c.bj())
				{
					// After bd() resets the device, the fullscreen path hides the OS again. On the
					// gw 5 path it instead brings the form forward and cycles it through minimised
					// and maximised, with a message pump after each step.
					AppHost.c.bd();
					if (!global::AppState.Windowed)
					{
						if (global::AppState.gw != 5)
						{
							if (!global::AppState.iz)
							{
								this.LaunchHideOs(true, "");
							}
						}
						else
						{
							base.BringToFront();
							base.Activate();
							base.Focus();
							try
							{
								StringUtil.i(Process.GetCurrentProcess().MainWindowHandle);
							}
							catch (Exception)
							{
							}
							base.WindowState = FormWindowState.Minimized;
							this.dp();
							base.WindowState = FormWindowState.Maximized;
							this.dp();
						}
						// The same mj and aa reset used on list reloads comes before jh in
						// fullscreen, or before jb in windowed mode.
						global::AppState.mj = -20;
						GameList.i[global::AppState.ol].aa = "";
						this.jh(false, false);
					}
					else
					{
						global::AppState.mj = -20;
						GameList.i[global::AppState.ol].aa = "";
						this.jb(false, true, false, true, 0, 0, 0, true, true, false);
					}
				}
				else if (StringCompare.a(global::AppState.rh, "1", false) != 0)
				{
					if (!global::AppState.Windowed && global::AppState.gw != 5)
					{
						this.StopEmulator();
						try
						{
							if (CursorIdleState.d)
							{
								this.ShowDesktop();
								this.RestoreWallpaperSettings();
							}
						}
						catch (Exception)
						{
						}
						try
						{
							this.SetTaskbarButtonVisible(true);
						}
						catch (Exception)
						{
						}
					}
					this.sk(1000);
					return;
				}
				// When rh is "1", a lost device that cannot be reset only costs a 5 ms sleep, and
				// the pass returns without drawing.
				Thread.Sleep(5);
				return;
			}
			this.RecenterMouseLook();
			// ai() is read as the rotation angle further down. A −1 result leads to al(0) unless
			// fw is set.
			if (AppHost.c.ai() == -1 & !global::AppState.fw)
			{
				AppHost.c.al(0);
			}
			// Drawing is skipped while unfocused in windowed mode, except in screen 30, and whenever
			// af() is set. In screen 30 drawing happens only while t is 0.2 or less.
			bool canRender = true;
			if (global::AppState.CurrentScreen != 30 && global::AppState.Windowed & !this.IsFormFocused())
			{
				canRender = false;
			}
			if (AppHost.c.af())
			{
				canRender = false;
			}
			// A set PendingInput.n clears rf, so the frame is not skipped by the rf tests that
			// follow.
			if (PendingInput.n)
			{
				global::AppState.rf = false;
			}
			// On screen 30 the focus and af() results are overridden. Drawing happens only while
			// gm and rf are clear and t is at most 0.2.
			if (global::AppState.CurrentScreen == 30 && !global::AppState.gm & !global::AppState.rf)
			{
				canRender = true;
				if (RuntimeFlags2.t > 0.2)
				{
					canRender = false;
				}
			}
			if (!global::AppState.gm)
			{
				if (!global::AppState.rf & canRender)
				{
					if (global::AppState.CurrentScreen == 30)
					{
						// Screen 30 draws through ar(true). Other screens call TryRenderFrame
						// first when the fade is complete, then RenderFrame(true).
						AppHost.c.ar(true);
					}
					else
					{
						if (RuntimeFlags2.t == 1.0)
						{
							this.TryRenderFrame();
						}
						this.RenderFrame(true);
					}
				}
			}
			// oa is zeroed when nb passes 60, or when it holds −1.
			if (global::AppState.nb > 60.0)
			{
				global::AppState.oa = 0.0;
			}
			if (global::AppState.oa == -1.0)
			{
				global::AppState.oa = 0.0;
			}
			// oi records whether this pass ran with rf clear.
			global::AppState.oi = false;
			if (!global::AppState.rf)
			{
				global::AppState.oi = true;
			}
			this.je(false, false, false);
			global::AppState.td = false;
			if (base.WindowState == FormWindowState.Minimized)
			{
				global::AppState.eh = true;
			}
			anh = false;
			// ip keeps io from the previous pass, and io takes the current x, so the pair shows
			// whether the list reveal moved.
			global::AppState.ip = global::AppState.io;
			global::AppState.io = RuntimeFlags2.x;
			// While ra is set and the screen is not 30, af(false, true, false, false) runs once
			// per change of selection. kx remembers the last selection handled.
			if (global::AppState.ra & global::AppState.CurrentScreen != 30 && global::AppState.kx != global::AppState.ol)
			{
				this.af(false, true, false, false);
				global::AppState.kx = global::AppState.ol;
			}
			if (EmulatorConfig.y)
			{
				while (EmulatorConfig.y)
				{
					this.sk(10);
					this.dp();
				}
			}
			if (global::AppState.CurrentScreen != 30)
			{
				this.af(false, false, false, false);
				// ae() is skipped on the menu screen 8, on 81 to 85 and on 3200 to 3500 unless lt
				// is set. It is also skipped whenever g() is true.
				if (global::AppState.CurrentScreen != 8 && !(global::AppState.CurrentScreen >= 81 & global::AppState.CurrentScreen <= 85) && !(global::AppState.CurrentScreen >= 3200 & global::AppState.CurrentScreen <= 3500) || global::AppState.lt)
				{
					if (!ProcessLauncher.g())
					{
						this.ae();
					}
				}
				// This parses as !((bd & pw == 1) | (bc & pw != 1)). The flag for the current pw
				// mode (bd when pw is 1, bc otherwise) must be clear, and the preview also needs t
				// at 1.0 and py of 0 or more.
				if (!(MediaPaths.bd & global::AppState.pw == 1 | MediaPaths.bc & global::AppState.pw != 1) && RuntimeFlags2.t == 1.0 & global::AppState.py >= 0)
				{
					this.DrawVideoPreview(MediaPaths.g);
				}
			}
			if (EmulatorConfig.y)
			{
				while (EmulatorConfig.y)
				{
					this.sk(10);
					this.dp();
				}
			}
			// With @as set, the background is drawn further down instead, except on screen 30
			// while th is set.
			if (!global::AppState.@as)
			{
				this.DrawBackground();
			}
			// When bx and cg are both set, the pending command and its ready flag are dropped
			// together with both flags.
			if (InputState.bx && InputState.cg)
			{
				InputState.PendingCommand = "";
				InputState.CommandReady = false;
				InputState.cg = false;
				InputState.bx = false;
			}
			// The refresh state (69: a row deleted or excluded) builds its list (screen h) again.
			if (global::AppState.CurrentScreen == 69)
			{
				this.RefreshList();
			}
			// During the layout and title steps below, CurrentScreen holds the target list h
			// instead of 69, with g marking the swap. The screen is set back to 69 once each step
			// is done.
			if (global::AppState.CurrentScreen == 69)
			{
				GameList.g = true;
				global::AppState.CurrentScreen = GameList.h;
			}
			else
			{
				GameList.g = false;
			}
			if (global::AppState.na == 5)
			{
				if (RuntimeFlags2.t < 1.0)
				{
					// Example: with w at 0.05, t climbs from 0 to 1.0 in 20 passes, and it holds
					// still while mm is set. In d and e modes of advances by 0.35 instead of
					// running the menu layout.
					if (!global::AppState.mm)
					{
						RuntimeFlags2.t += RuntimeFlags2.w;
						if (RuntimeFlags2.t >= 1.0)
						{
							RuntimeFlags2.t = 1.0;
						}
					}
				}
				else
				{
					RuntimeFlags2.t = 1.0;
				}
				if (RuntimeFlags2.t > 0.0)
				{
					if (!RuntimeFlags2.d && !RuntimeFlags2.e)
					{
						this.LayoutMenuItems(true);
					}
					else
					{
						global::AppState.of += 0.35;
					}
				}
			}
			if (global::AppState.na == 10 || global::AppState.na == 15 || global::AppState.na == 16)
			{
				// na 16 lays out the menu even while t is still 0.
				if (RuntimeFlags2.t > 0.0 || global::AppState.na == 16)
				{
					if (!RuntimeFlags2.d && !RuntimeFlags2.e)
					{
						this.LayoutMenuItems(false);
					}
					else
					{
						global::AppState.of += 0.35;
					}
				}
			}
			if (BackupEnums.h)
			{
				// ga follows the Y of BackupEnums.bph.ab while h is set.
				global::AppState.ga = BackupEnums.bph.ab.Y;
			}
			if (GameList.g)
			{
				global::AppState.CurrentScreen = 69;
				GameList.g = false;
			}
			// of wraps to 1 once above 29. Example: from 1 at 0.35 per pass it passes 29 after
			// about 80 passes.
			if (global::AppState.of > 29.0)
			{
				global::AppState.of = 1.0;
			}
			anw = 0;
			if (global::AppState.na == 2)
			{
				// In na 2, nc, nb, nd and nw advance on each pass, with nw moving more slowly
				// (0.88) in d mode. na moves to 3 once nb passes 170; from 0 at 1.5 per pass that
				// takes 114 passes.
				global::AppState.nc += 0.1;
				global::AppState.nb += 1.5;
				global::AppState.nd += 1.0;
				if (!RuntimeFlags2.d)
				{
					global::AppState.nw += 1.0;
				}
				else
				{
					global::AppState.nw += 0.88;
				}
				if (global::AppState.nb > 170.0)
				{
					global::AppState.na = 3;
				}
			}
			if (global::AppState.mk && global::AppState.mw)
			{
				// anw 17 is subtracted from the title Y below when both mk and mw are set.
				anw = 17;
			}
			else
			{
				anw = 0;
			}
			// && binds tighter than ||, so d mode alone enables the title whatever nb, na and the
			// screen are.
			if (global::AppState.nb > 1.0 && global::AppState.na != 10 && global::AppState.CurrentScreen != 1170 || RuntimeFlags2.d)
			{
				// With dz the title position is computed. nw is set to 20 (with mk) or bm.x() − 1,
				// then lowered by 69 and by 17% or 20% of the height of the "A" glyph. The title
				// is drawn at nw + nx + 69 − anw, so the −69 cancels the +69. Example: with mk,
				// bm.x() of 4 or more and a 40-pixel glyph, nw = 20 − 69 − 8 = −57 and the title Y
				// is 12.
				if (global::AppState.dz)
				{
					if (global::AppState.mk)
					{
						global::AppState.nw = 20.0;
					}
					else
					{
						global::AppState.nw = DisplayInfo.bm.x() - 1;
					}
					anw = 0;
					global::AppState.nx = 0;
					global::AppState.nw -= 69.0;
					if (DisplayInfo.bm.x() < 4)
					{
						global::AppState.nw -= Convert.ToInt32((double)any[StringUtil.s("A")].Height * 0.17);
					}
					else
					{
						global::AppState.nw -= Convert.ToInt32((double)any[StringUtil.s("A")].Height * 0.2);
					}
				}
				if ((!global::AppState.mk || (global::AppState.mk && global::AppState.mw)) && global::AppState.CurrentScreen != 30 || RuntimeFlags2.d)
				{
					// The title is drawn only while its X (nd + 54) and its Y reference (nw + 69,
					// or nw + 200 when mx is set) are above 1, unless d mode is on.
					if (global::AppState.nd + 59.0 - 5.0 > 1.0 && (global::AppState.nw + 69.0 > 1.0 || (global::AppState.mx && global::AppState.nw + 200.0 > 1.0)) || RuntimeFlags2.d)
					{
						if (global::AppState.CurrentScreen == 69)
						{
							GameList.g = true;
							global::AppState.CurrentScreen = GameList.h;
						}
						else
						{
							GameList.g = false;
						}
						if (global::AppState.CurrentScreen == 4000 || global::AppState.CurrentScreen == 4001 || global::AppState.CurrentScreen == 4002)
						{
							// Screens 4000 to 4002 show the add-in name at index m, but only when
							// m is 0 or more and within zn.
							if (StringUtil.bj(AddinRegistry.zn) >= AddinRegistry.m & AddinRegistry.m >= 0)
							{
								this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, AddinRegistry.b(AddinRegistry.m));
								global::AppState.CurrentGameInfo.blr = AddinRegistry.b(AddinRegistry.m);
							}
						}
						else if (global::AppState.CurrentScreen == 29)
						{
							this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.e);
							global::AppState.CurrentGameInfo.blr = Resources.AppSettings.e;
						}
						else if (global::AppState.dv)
						{
							this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.du);
							global::AppState.CurrentGameInfo.blr = Resources.AppSettings.du;
						}
						else if (global::AppState.CurrentScreen >= 3200 & global::AppState.CurrentScreen <= 3500)
						{
							// Example: screen 3205 shows CustomMenuState.c[5].
							this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, CustomMenuState.c[global::AppState.CurrentScreen - 3200]);
							global::AppState.CurrentGameInfo.blr = CustomMenuState.c[global::AppState.CurrentScreen - 3200];
						}
						else if (global::AppState.CurrentScreen != 8)
						{
							// The MediaType titles apply to every screen outside this exclusion
							// list. Screen 1001 counts only while MediaType is FAV, and screens
							// whose GameList.t entry has a set are excluded.
							if (global::AppState.CurrentScreen != 20 && global::AppState.CurrentScreen != 21 && global::AppState.CurrentScreen != 121 && !GameList.t[global::AppState.CurrentScreen].a && global::AppState.CurrentScreen != 1003 && global::AppState.CurrentScreen != 1004 && (global::AppState.CurrentScreen != 1001 || (global::AppState.CurrentScreen == 1001 && StringCompare.a(global::AppState.MediaType, "FAV", false) == 0)) && global::AppState.CurrentScreen != 25 && global::AppState.CurrentScreen != 257 && global::AppState.CurrentScreen != 258)
							{
								// The list name is normalised with aj and matched exactly against
								// the names below. An empty name shows dt.
								string listName = StringUtil.aj(global::AppState.MediaType);
								if (StringCompare.a(listName, "", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.dt);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.dt;
								}
								else if (StringCompare.a(listName, "multi", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.ew);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.ew;
								}
								else if (StringCompare.a(listName, "emuerr", false) == 0)
								{
									// The drawn title is "Error", while CurrentGameInfo.blr stores
									// "Emulator Error".
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, "Error");
									global::AppState.CurrentGameInfo.blr = "Emulator Error";
								}
								else if (StringCompare.a(listName, "search", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.bv);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.bv;
								}
								else if (StringCompare.a(listName, "2player", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.eb);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.eb;
								}
								else if (StringCompare.a(listName, "4player", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.ed);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.ed;
								}
								else if (StringCompare.a(listName, "zinc", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fj);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fj;
								}
								else if (StringCompare.a(listName, "fav", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.dw);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.dw;
								}
								else if (StringCompare.a(listName, "daphne", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fu);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fu;
								}
								else if (StringCompare.a(listName, "themes", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.di);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.di;
								}
								else if (StringCompare.a(listName, "jukebox", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fq);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fq;
								}
								else if (StringCompare.a(listName, "ebook", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.cf);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.cf;
								}
								else if (StringCompare.a(listName, "mediaplayer", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.cd);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.cd;
								}
								else if (StringCompare.a(listName, "karaoke", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fs);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fs;
								}
								else if (StringCompare.a(listName, "dvddisk", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.cw);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.cw;
								}
								else if (StringCompare.a(listName, "vector", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.dy);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.dy;
								}
								else if (StringCompare.a(listName, "original", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.@is);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.@is;
								}
								else if (StringCompare.a(listName, "adult", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.iu);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.iu;
								}
								else if (StringCompare.a(listName, "neogeo", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.eu);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.eu;
								}
								else if (StringCompare.a(listName, "cps", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.ea);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.ea;
								}
								else if (StringCompare.a(listName, "golden", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.es);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.es;
								}
								else if (StringCompare.a(listName, "atari", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.eg);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.eg;
								}
								else if (StringCompare.a(listName, "gun", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.ei);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.ei;
								}
								else if (StringCompare.a(listName, "trackball", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.ek);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.ek;
								}
								else if (StringCompare.a(listName, "spinner", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.em);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.em;
								}
								else if (StringCompare.a(listName, "model2", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.eo);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.eo;
								}
								else if (StringCompare.a(listName, "horizontal", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fc);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fc;
								}
								else if (StringCompare.a(listName, "chd", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fe);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fe;
								}
								else if (StringCompare.a(listName, "notplayed", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fg);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fg;
								}
								else if (StringCompare.a(listName, "vertical", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fi);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fi;
								}
								else if (StringCompare.a(listName, "video", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fm);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fm;
								}
								else if (StringCompare.a(listName, "pictures", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.ig);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.ig;
								}
								else if (StringCompare.a(listName, "radio", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.ih);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.ih;
								}
								else if (StringCompare.a(listName, "most", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.kz);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.kz;
								}
								else if (StringCompare.a(listName, "last", false) == 0)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.kx);
									global::AppState.CurrentGameInfo.blr = Resources.AppSettings.kx;
								}
								else
								{
									// For names not matched above, screen 1002 first draws fu. The
									// custom list branch below can then draw a second title in the
									// same frame.
									if (global::AppState.CurrentScreen == 1002)
									{
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fu);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fu;
									}
									if (StringUtil.af(global::AppState.MediaType.ToLower(), "custommamelist") > 0)
									{
										// Example: a MediaType whose text after the "=" is
										// "[Racing]" gives the title "Racing" once both brackets
										// are removed.
										string[] parts = StringUtil.av(global::AppState.MediaType, "=");
										parts[1] = StringUtil.ar(StringUtil.ar(parts[1], "]", ""), "[", "");
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, parts[1]);
										global::AppState.CurrentGameInfo.blr = parts[1];
									}
									else if (global::AppState.CurrentScreen == 503 || global::AppState.CurrentScreen == 504)
									{
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.kl);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.kl;
									}
									else if (global::AppState.CurrentScreen == 501 || global::AppState.CurrentScreen == 500)
									{
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.kj);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.kj;
									}
									else
									{
										int viewState = global::AppState.CurrentScreen;
										// The numeric fallbacks: screens 0 to 7 show dt, 10 to 18
										// and 601 show fq, 110 to 117 show fs, and 2010 to 2015
										// show bv. Any other screen draws no title here.
										if (viewState >= 0 && viewState <= 7)
										{
											this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.dt);
											global::AppState.CurrentGameInfo.blr = Resources.AppSettings.dt;
										}
										else if ((viewState >= 10 && viewState <= 18) || viewState == 601)
										{
											this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fq);
											global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fq;
										}
										else if (viewState >= 110 && viewState <= 117)
										{
											this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.fs);
											global::AppState.CurrentGameInfo.blr = Resources.AppSettings.fs;
										}
										else if (viewState >= 2010 && viewState <= 2015)
										{
											this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.bv);
											global::AppState.CurrentGameInfo.blr = Resources.AppSettings.bv;
										}
									}
								}
							}
							else if (global::AppState.CurrentScreen == 257 || global::AppState.CurrentScreen == 258)
							{
								this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.bi);
								global::AppState.CurrentGameInfo.blr = Resources.AppSettings.bi;
							}
							else if (global::AppState.CurrentScreen == 121)
							{
								this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.cd);
								global::AppState.CurrentGameInfo.blr = Resources.AppSettings.cd;
							}
							else if (global::AppState.CurrentScreen >= 2220 & global::AppState.CurrentScreen <= 2229)
							{
								this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.bl);
								global::AppState.CurrentGameInfo.blr = Resources.AppSettings.bl;
							}
							else if (StringCompare.a(global::AppState.MediaType, "ONLINEMOSTPLAYED", false) == 0)
							{
								this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.kz);
								global::AppState.CurrentGameInfo.blr = Resources.AppSettings.kz;
							}
							else if (StringCompare.a(global::AppState.MediaType, "ONLINEFAVORITES", false) == 0)
							{
								this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.dw);
								global::AppState.CurrentGameInfo.blr = Resources.AppSettings.dw;
							}
							else if (StringCompare.a(global::AppState.MediaType, "HIGHESTRATED", false) == 0)
							{
								this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.bpg);
								global::AppState.CurrentGameInfo.blr = Resources.AppSettings.bpg;
							}
							else if (!EmulatorConfig.v)
							{
								int viewState = global::AppState.CurrentScreen;
								// On screens 1001, 1003 and 1004 the emulator comes from the first
								// row's u rather than CurrentIndex, so the title names the
								// emulator of the listed rows.
								if (viewState == 1001 || viewState == 1003 || viewState == 1004)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, EmulatorConfig.Emulators[GameList.i[1].u].aj);
									global::AppState.CurrentGameInfo.blr = EmulatorConfig.Emulators[GameList.i[1].u].aj;
								}
								else
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj);
									global::AppState.CurrentGameInfo.blr = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj;
								}
							}
							else if (this.cr(EmulatorConfig.CurrentIndex))
							{
								int viewState = global::AppState.CurrentScreen;
								if (viewState == 1001 || viewState == 1003 || viewState == 1004)
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, EmulatorConfig.Emulators[GameList.i[1].u].aj);
									global::AppState.CurrentGameInfo.blr = EmulatorConfig.Emulators[GameList.i[1].u].aj;
								}
								else
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj);
									global::AppState.CurrentGameInfo.blr = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].aj;
								}
							}
							else
							{
								int viewState = global::AppState.CurrentScreen;
								if (viewState == 1001 || viewState == 1003 || viewState == 1004)
								{
									if (this.cr(GameList.i[1].u))
									{
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, EmulatorConfig.Emulators[GameList.i[1].u].aj);
										global::AppState.CurrentGameInfo.blr = EmulatorConfig.Emulators[GameList.i[1].u].aj;
									}
									else
									{
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, EmulatorConfig.bg[this.cs(GameList.i[1].u)].f);
										global::AppState.CurrentGameInfo.blr = EmulatorConfig.bg[this.cs(GameList.i[1].u)].f;
									}
								}
								else
								{
									this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, EmulatorConfig.bg[this.cs(EmulatorConfig.CurrentIndex)].f);
									global::AppState.CurrentGameInfo.blr = EmulatorConfig.bg[this.cs(EmulatorConfig.CurrentIndex)].f;
								}
							}
						}
						else if (global::AppState.na != 2 && global::AppState.na != 3)
						{
							// The menu title shows the custom menu's first name unless hs is 1.
							// Otherwise hs 0 to 5 pick fixed titles, and any other value shows ks.
							if (this.IsCustomMenuEnabled() && global::AppState.hs != 1)
							{
								this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, CustomMenuState.c[0]);
								global::AppState.CurrentGameInfo.blr = CustomMenuState.c[0];
							}
							else
							{
								switch (global::AppState.hs)
								{
									case 0:
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.dr);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.dr;
										break;
									case 1:
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.jb);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.jb;
										break;
									case 2:
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.jc);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.jc;
										break;
									case 3:
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.jr);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.jr;
										break;
									case 4:
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.je);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.je;
										break;
									case 5:
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.jd);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.jd;
										break;
									default:
										this.se(Convert.ToInt32(global::AppState.nd) + 59 - 5, Convert.ToInt32(global::AppState.nw) + global::AppState.nx + 69 - anw, Resources.AppSettings.ks);
										global::AppState.CurrentGameInfo.blr = Resources.AppSettings.ks;
										break;
								}
							}
						}
						if (GameList.g)
						{
							global::AppState.CurrentScreen = 69;
							GameList.g = false;
						}
					}
				}
			}
			// anp is the list top offset, and it grows with the screen height fa + gk. For
			// example, at a height of 1080 without dy or h: 135 + 30 + 40 + 14 = 219.
			if (!global::AppState.mk & !RuntimeFlags2.d)
			{
				// Example at 1280×720 with gk 0: 720 falls in the 720 to 800 band and the width is
				// over 1199, so anp is 155. d mode keeps 135 and mk gives 56.
				anp = 135;
				if (global::AppState.ScreenHeight + global::AppState.gk > 719 & global::AppState.ScreenHeight + global::AppState.gk < 801 & global::AppState.ScreenWidth > 1199)
				{
					anp += 20;
				}
				if (global::AppState.ScreenHeight + global::AppState.gk > 800)
				{
					anp += 30;
				}
				if (global::AppState.ScreenHeight + global::AppState.gk > 1000)
				{
					anp += 40;
					if (!global::AppState.dy & !BackupEnums.h)
					{
						anp += 14;
					}
				}
			}
			else if (RuntimeFlags2.d)
			{
				anp = 135;
			}
			else
			{
				anp = 56;
			}
			if (global::AppState.hw > 3.0 & !global::AppState.dy)
			{
				// An hw above 3 adds another 97 unless dy is set, in every branch above, including
				// d mode and mk.
				anp += 97;
			}
			if (global::AppState.na == 5 || global::AppState.na == 10 || global::AppState.na == 15 || global::AppState.na == 16)
			{
				// While the fade has not finished, the list reveal is forced to complete and em is
				// zeroed.
				if (RuntimeFlags2.t != 1.0)
				{
					RuntimeFlags2.x = 1.0;
					global::AppState.em = 0.0;
				}
				if (global::AppState.CurrentScreen == 50 && global::AppState.te)
				{
					bool preview = false;
					Bitmap bitmap = null;
					// On screen 50 with te set, bb runs without a preview and with no bitmap, and
					// dk is set.
					this.bb(preview, ref bitmap, 0);
					global::AppState.dk = true;
				}
				if (global::AppState.ln == 0)
				{
					// The panel geometry is computed only while ln is 0. Example: width 1920 and
					// pg 0 give ln 250 and lp 1920 − 25 − 250 = 1645. lo is nw + anp + 14 with mk,
					// or + 33 without it.
					global::AppState.ln = 250 + global::AppState.pg;
					global::AppState.lp = global::AppState.ScreenWidth - 25 - global::AppState.ln;
					if (global::AppState.mk)
					{
						global::AppState.lo = Convert.ToInt32(global::AppState.nw) + anp + 14;
					}
					else
					{
						global::AppState.lo = Convert.ToInt32(global::AppState.nw) + anp + 33;
					}
				}
				anw = 0;
				// anu is 6 with ScrollState.v and 0 without it. With mw and mk both set, anw and
				// anu each gain 48, and anu also adds ScrollState.l when it is positive.
				if (ScrollState.v)
				{
					anu = 6;
				}
				else
				{
					anu = 0;
				}
				if (global::AppState.mw && global::AppState.mk)
				{
					anw += 48;
					anu += 48;
					if (ScrollState.l > 0)
					{
						anu += ScrollState.l;
					}
				}
				// ji() is skipped for na 10 and on screens 30, 1170 and 50.
				if (global::AppState.na != 10 && global::AppState.CurrentScreen != 30 && global::AppState.CurrentScreen != 1170 && global::AppState.CurrentScreen != 50)
				{
					this.ji();
				}
			}
			RuntimeFlags2.boy = 0.0;
			// x reveals the list at a rate chosen by cf, between 0.02 and 0.065 per pass, and
			// snaps to 1.0 above 0.96.
			if (RuntimeFlags2.x < 1.0)
			{
				// Each reveal rate comes with a cg value, and speeds 4 to 7 share the top rate of
				// 0.065 and differ only in cg. Example: cf 0 adds 0.03 per pass, so from 0 x
				// passes 0.96 and snaps to 1.0 after about 33 passes.
				switch (MediaPaths.cf)
				{
					case -2:
						RuntimeFlags2.x += 0.035;
						MediaPaths.cg = 0.0;
						break;
					case -1:
						RuntimeFlags2.x += 0.02;
						MediaPaths.cg = 0.0;
						break;
					case 0:
						RuntimeFlags2.x += 0.03;
						MediaPaths.cg = 0.05;
						break;
					case 1:
						RuntimeFlags2.x += 0.04;
						MediaPaths.cg = 0.1;
						break;
					case 2:
						RuntimeFlags2.x += 0.049;
						MediaPaths.cg = 0.15;
						break;
					case 3:
						RuntimeFlags2.x += 0.054;
						MediaPaths.cg = 0.2;
						break;
					case 4:
						RuntimeFlags2.x += 0.065;
						MediaPaths.cg = 0.25;
						break;
					case 5:
						RuntimeFlags2.x += 0.065;
						MediaPaths.cg = 0.3;
						break;
					case 6:
						RuntimeFlags2.x += 0.065;
						MediaPaths.cg = 0.35;
						break;
					case 7:
						RuntimeFlags2.x += 0.065;
						MediaPaths.cg = 0.4;
						break;
					default:
						RuntimeFlags2.x += 0.05;
						MediaPaths.cg = 0.15;
						break;
				}
			}
			if (RuntimeFlags2.x > 0.96)
			{
				RuntimeFlags2.x = 1.0;
			}
			// em counts passes once the fade is complete, and it is capped at 7, or 14 in d mode,
			// further down.
			if (RuntimeFlags2.t == 1.0)
			{
				global::AppState.em += 1.0;
			}
			// cl counts commands that arrive while the selection differs from om, and after more
			// than 5, em and om are reset. ki counts those commands whose pending text contains
			// PAGE. Both counters reset when no command is pending.
			if (InputState.cl > 5)
			{
				global::AppState.em = 0.0;
				global::AppState.om = 0;
			}
			if (global::AppState.om != global::AppState.ol & StringCompare.a(InputState.Command, "", false) != 0)
			{
				InputState.cl++;
				if (StringUtil.af(InputState.PendingCommand, "PAGE") > 0)
				{
					global::AppState.ki++;
				}
			}
			if (StringCompare.a(InputState.PendingCommand, "", false) == 0)
			{
				InputState.cl = 0;
				global::AppState.ki = 0;
			}
			if (RuntimeFlags2.d)
			{
				if (global::AppState.em > 14.0)
				{
					global::AppState.em = 14.0;
				}
			}
			else if (global::AppState.em > 7.0)
			{
				global::AppState.em = 7.0;
			}
			// The selection is checked under the shared lock on AppState.l, and the same check
			// runs again after drawing, so that a list swapped by another thread cannot leave ol
			// or nk pointing past the end of GameList.i.
			lock (global::AppState.l)
			{
				// Both indices fall back to entry 1 when either is beyond the array, when ol is
				// before the first visible row nk, when the selected entry has an empty d while ol
				// is above 0, or when entry 1 itself is empty.
				if (global::AppState.nk > StringUtil.bj(GameList.i) || global::AppState.ol > StringUtil.bj(GameList.i) || global::AppState.ol < global::AppState.nk || (StringCompare.a(GameList.i[global::AppState.ol].d, "", false) == 0 & global::AppState.ol > 0) || StringCompare.a(GameList.i[1].d, "", false) == 0)
				{
					global::AppState.ol = 1;
					global::AppState.nk = 1;
				}
			}
			if (EmulatorConfig.y)
			{
				while (EmulatorConfig.y)
				{
					this.sk(10);
					this.dp();
				}
			}
			// The angle is saved before the list draw, because the cached-list draw below calls
			// al(0). al(rotationAngle) puts it back afterwards.
			int rotationAngle = AppHost.c.ai();
			global::AppState.nn = true;
			// hq is called twice in this stretch: here with false as its last argument, and below
			// with true, only while DisplayInfo.d and af() are both set.
			this.hq(global::AppState.nk, global::AppState.ol, false, false);
			global::AppState.nn = false;
			float scrollOffset = Convert.ToSingle(global::AppState.nm);
			float topClip = 0f;
			float bottomClip = 0f;
			// Clips the cached list texture against the top and bottom of DisplayInfo.f while it
			// is scrolled by nm. For 90 and 270 degree rotation the screen's width is used as its
			// height, and sf disables clipping on those sides.
			if (AppHost.a == null)
			{
				// Example: with rs.Y at 50 and an offset of −80, 30 pixels lie above the top, so
				// topClip is 30. With f 1080 high, rs.Y 100, height 900 and an offset of 200, 1200
				// exceeds 1080 and bottomClip is 120.
				if (scrollOffset < 0f)
				{
					if (global::AppState.rs.Y + scrollOffset < 0f)
					{
						topClip = Math.Abs(global::AppState.rs.Y + scrollOffset);
						if (rotationAngle == 270 || (rotationAngle == 90 && global::AppState.sf))
						{
							topClip = 0f;
						}
					}
				}
				else if (scrollOffset > 0f)
				{
					if (global::AppState.rs.Height + scrollOffset + global::AppState.rs.Y > DisplayInfo.f.cbn.b())
					{
						// At 90 or 270 degrees the overflow is measured against the texture's a()
						// instead of b().
						if (rotationAngle == 270 || rotationAngle == 90)
						{
							bottomClip = Math.Abs(DisplayInfo.f.cbn.a() - (global::AppState.rs.Height + scrollOffset + global::AppState.rs.Y));
						}
						else
						{
							bottomClip = Math.Abs(DisplayInfo.f.cbn.b() - (global::AppState.rs.Height + scrollOffset + global::AppState.rs.Y));
						}
					}
					if (rotationAngle == 270 || (rotationAngle == 90 && global::AppState.sf))
					{
						bottomClip = 0f;
					}
				}
				else
				{
					topClip = 0f;
				}
			}
			// sf removes the scroll from the drawing position only after the clip values have been
			// worked out with it.
			if (global::AppState.sf)
			{
				scrollOffset = 0f;
			}
			// DisplayInfo.d is cleared only when hq(..., true) returns true, so a cached draw that
			// did not happen is tried again on the next pass.
			if (DisplayInfo.d & AppHost.c.af())
			{
				global::AppState.nn = true;
				if (this.hq(global::AppState.nk, global::AppState.ol, false, true))
				{
					global::AppState.nn = false;
					if (DisplayInfo.d && DisplayInfo.f != null)
					{
						// The angle is set to 0 here, and the rectangles below handle the rotation
						// themselves.
						AppHost.c.al(0);
						AppHost.c.bq(aws.cch);
						// The list alpha follows the fade: (t − 0.35) × 255, clamped to 0 to 255,
						// and set to 255 once t reaches 1. For example, t = 0.75 gives 102.
						int alpha = Convert.ToInt32((RuntimeFlags2.t - 0.35) * 255.0);
						if (RuntimeFlags2.t >= 1.0)
						{
							alpha = 255;
						}
						if (alpha < 0)
						{
							alpha = 0;
						}
						if (alpha > 255)
						{
							alpha = 255;
						}
						// aso is the factor handed to so() for the destination rectangle. It grows
						// by 0.012 per pass while t is at least 0.5, shrinks while t is between 0
						// and 0.5, and is set to 1.0 once the fade completes.
						if ((RuntimeFlags2.t < 0.7 || RuntimeFlags2.t > 0.3) & RuntimeFlags2.t < 1.0)
						{
							if (RuntimeFlags2.t >= 0.5)
							{
								aso += 0.012;
							}
							else if (RuntimeFlags2.t > 0.0)
							{
								aso -= 0.012;
							}
						}
						else
						{
							aso = 1.0;
						}
						// With fh set in na 16, the list is drawn fully opaque with aso at 1.0
						// from the first frame.
						if (global::AppState.fh & global::AppState.na == 16)
						{
							aso = 1.0;
							alpha = 255;
						}
						// The width is the screen width unless sf is set and the list's right edge
						// fits on the screen. Example: with sf set, rs.X 100 and width 800 give
						// 900 on a 1920-wide screen.
						int listWidth = global::AppState.rs.X + global::AppState.rs.Width;
						if (listWidth > global::AppState.ScreenWidth || !global::AppState.sf)
						{
							listWidth = global::AppState.ScreenWidth;
						}
						int listLeft = 0;
						// At 90 degrees the position is mirrored against the screen height with X
						// and Y swapped, and bottomClip is dropped. The source rectangle, the
						// second argument, carries −scrollOffset at 90 and +scrollOffset at 270.
						if (rotationAngle == 90)
						{
							bottomClip = 0f;
							DisplayInfo.f.l(this.so(new RectangleF(global::AppState.ScreenHeight - global::AppState.rs.Y + topClip - (global::AppState.rs.Height - bottomClip - topClip), listLeft, global::AppState.rs.Height - bottomClip - topClip, listWidth), aso), new RectangleF(global::AppState.ScreenHeight - global::AppState.rs.Y + topClip - (global::AppState.rs.Height - bottomClip - topClip) - scrollOffset, listLeft, global::AppState.rs.Height - bottomClip - topClip, listWidth), (byte)alpha);
						}
						else if (rotationAngle == 270)
						{
							DisplayInfo.f.l(this.so(new RectangleF(global::AppState.rs.Y + topClip, listLeft, global::AppState.rs.Height - bottomClip - topClip, listWidth), aso), new RectangleF(global::AppState.rs.Y + topClip + scrollOffset, listLeft, global::AppState.rs.Height - bottomClip - topClip, listWidth), (byte)alpha);
						}
						else
						{
							int top = global::AppState.rs.Y;
							int height = global::AppState.rs.Height;
							// In normal orientation both rectangles share X and size. The source
							// starts scrollOffset lower, so the texture slides while the
							// destination stays put.
							DisplayInfo.f.l(this.so(new RectangleF(listLeft, top + topClip, listWidth, height - bottomClip - topClip), aso), new RectangleF(listLeft, top + scrollOffset + topClip, listWidth, height - bottomClip - topClip), (byte)alpha);
						}
					}
					DisplayInfo.d = false;
				}
				global::AppState.nn = false;
			}
			// The saved angle is restored whether or not the cached list was drawn.
			AppHost.c.al(rotationAngle);
			// nm decays toward 0 by dividing by 1.21 each pass, or by 1.4 when ci is below 34. It
			// is zeroed once the next value would round to 1 or less or stop changing.
			double decay = 1.21;
			if (global::AppState.ci < 34.0)
			{
				decay = 1.4;
			}
			if (global::AppState.nm != 0.0)
			{
				if (global::AppState.sf)
				{
					// Example with a decay of 1.21: nm 100 becomes about 82.6, then 68.3, and so
					// on. At nm 2, 2 / 1.21 rounds back to 2, the same as the current value, so nm
					// is zeroed. In sf mode no also takes the next value.
					if (Math.Abs(Convert.ToInt32(global::AppState.nm / decay)) > 1 & Math.Abs(Convert.ToInt32(global::AppState.nm / decay)) != Math.Abs(Convert.ToInt32(global::AppState.nm)))
					{
						global::AppState.nm /= decay;
						global::AppState.no = global::AppState.nm / decay;
					}
					else
					{
						global::AppState.nm = 0.0;
					}
				}
				else
				{
					if (Math.Abs(Convert.ToInt32(global::AppState.nm / decay)) > 1 & Math.Abs(Convert.ToInt32(global::AppState.nm / decay)) != Math.Abs(Convert.ToInt32(global::AppState.nm)))
					{
						global::AppState.nm /= decay;
					}
					else
					{
						global::AppState.nm = 0.0;
					}
				}
			}
			AppHost.c.bq(aws.cch);
			// The markers are drawn only while hm has a positive width.
			if (global::AppState.hm.Width > 0)
			{
				this.DrawProgressMarkers();
			}
			// The search screen's on-screen keyboard, under the list.
			if (global::AppState.CurrentScreen == 2010)
			{
				this.DrawVirtualKeyboard();
			}
			lock (global::AppState.l)
			{
				// This second check also tests both indices against ListCount, and tests ol < nk
				// only when ol is above 0.
				if (StringUtil.bj(GameList.i) < global::AppState.ol || StringUtil.bj(GameList.i) < global::AppState.nk || StringCompare.a(GameList.i[1].d, "", false) == 0 || (StringCompare.a(GameList.i[global::AppState.ol].d, "", false) == 0 & global::AppState.ol > 0) || (global::AppState.ol < global::AppState.nk & global::AppState.ol > 0) || global::AppState.ol > global::AppState.ListCount || global::AppState.nk > global::AppState.ListCount)
				{
					global::AppState.ol = 1;
					global::AppState.nk = 1;
				}
			}
			// The selection and top row are saved per view state 0, 1, 3 or 5, so that returning
			// to that list restores the position.
			if (global::AppState.te)
			{
				switch (global::AppState.CurrentScreen)
				{
					case 0:
						global::AppState.nt = global::AppState.ol;
						global::AppState.nu = global::AppState.nk;
						break;
					case 1:
						global::AppState.op = global::AppState.ol;
						global::AppState.np = global::AppState.nk;
						break;
					case 3:
						global::AppState.oo = global::AppState.ol;
						global::AppState.nq = global::AppState.nk;
						break;
					case 5:
						global::AppState.on = global::AppState.ol;
						global::AppState.nr = global::AppState.nk;
						break;
				}
			}
			// A final bound check outside the lock resets both indices to 1 if either one is past
			// the end of GameList.i.
			if (global::AppState.nk > StringUtil.bj(GameList.i) || global::AppState.ol > StringUtil.bj(GameList.i))
			{
				global::AppState.ol = 1;
				global::AppState.nk = 1;
			}
			ank = 0;
			// ank takes pl when mk is set, and 0 otherwise.
			if (global::AppState.mk)
			{
				ank = global::AppState.pl;
			}
			// HOME works from every screen except the menu, or from the menu while hs is above 0.
			// It returns to screen 8 with hs 0, an empty media type and the list reset, and plays
			// sound p.
			if (global::AppState.CurrentScreen != 8 || global::AppState.hs > 0)
			{
				if (StringCompare.a(InputState.Command, "HOME", false) == 0)
				{
					global::AppState.hs = 0;
					global::AppState.MediaType = "";
					global::AppState.te = false;
					global::AppState.CurrentScreen = 8;
					global::AppState.na = 16;
					global::AppState.tg = false;
					global::AppState.th = false;
					global::AppState.mm = false;
					global::AppState.mj = -20;
					GameList.i[global::AppState.ol].aa = "";
					SoundPlayer.a(ref SoundPlayer.p);
				}
			}
			if (StringCompare.a(InputState.Command, "BACK", false) == 0 || InputState.cm)
			{
				if (!global::AppState.gq.a)
				{
					SoundPlayer.a(ref SoundPlayer.p);
					// BACK reopens the previous history entry, aq[ar−1], when one exists and is
					// valid. It is ignored while the confirm box is open.
					if (MediaPaths.ar > 1 && MediaPaths.aq[MediaPaths.ar - 1].b != -1 && MediaPaths.ar - 1 > 0)
					{
						MediaPaths.ap = true;
						global::AppState.na = 16;
						global::AppState.tg = false;
						global::AppState.th = false;
						global::AppState.te = false;
						global::AppState.qv = 0;
					}
				}
			}
			// cm is cleared on every pass, so a key poll counts as BACK only once.
			InputState.cm = false;
			if (!global::AppState.@as)
			{
				// inputIdle is true with no command, no mm and a screen other than 2010. It is
				// also true whenever the confirm box is up, on screen 50, when na is not 5, or in
				// ps 1 with dy set. Screen 2010 refreshes regardless while GameList.t[2010].b is
				// set.
				bool inputIdle = (StringCompare.a(InputState.Command, "", false) == 0 && !global::AppState.mm && global::AppState.CurrentScreen != 2010) || global::AppState.gq.a || global::AppState.CurrentScreen == 50 || global::AppState.na != 5 || (global::AppState.ps == 1 && global::AppState.dy);
				if (!inputIdle || (GameList.t[2010].b & global::AppState.CurrentScreen == 2010))
				{
					if (!EmulatorConfig.y)
					{
						this.RefreshViewDefault();
					}
					// A set baw or bax makes the pass return right after the refresh, which skips
					// the rest of these steps and everything below.
					if (baw || bax)
					{
						return;
					}
				}
				// pt keeps the last ps value below 3.
				if (global::AppState.ps < 3)
				{
					global::AppState.pt = global::AppState.ps;
				}
				if (!global::AppState.mk && global::AppState.CurrentScreen != 30 && global::AppState.CurrentScreen != 1170)
				{
					this.hp();
				}
				// ib forces na to 15 before the list update runs, and rf is cleared first.
				if (global::AppState.na == 15 || global::AppState.ib)
				{
					if (global::AppState.ib)
					{
						global::AppState.na = 15;
					}
					global::AppState.rf = false;
					this.RunMameListUpdate();
				}
				// With an exit requested, oe is zeroed, jf runs twice and tg is raised. The form
				// closes only when th is set; otherwise the pass goes on.
				if (global::AppState.ExitRequested)
				{
					global::AppState.oe = 0;
					this.jf();
					this.jf();
					global::AppState.tg = true;
					if (global::AppState.th)
					{
						base.Close();
						return;
					}
				}
				// ob receives ml as its last argument, so its call differs in test mode.
				this.ob(false, false, global::AppState.ml);
			}
			if (!(global::AppState.CurrentScreen == 30 & global::AppState.th) && global::AppState.@as)
			{
				this.DrawBackground();
			}
			// The @as path repeats the steps above with three differences. The background is drawn
			// first, baw and bax do not end the pass, and aj(1.0) is called on the device before
			// the list update.
			if (global::AppState.@as)
			{
				bool inputIdle = (StringCompare.a(InputState.Command, "", false) == 0 && !global::AppState.mm && global::AppState.CurrentScreen != 2010) || global::AppState.gq.a || global::AppState.CurrentScreen == 50 || global::AppState.na != 5 || (global::AppState.ps == 1 && global::AppState.dy);
				if ((!inputIdle || (GameList.t[2010].b & global::AppState.CurrentScreen == 2010)) && !EmulatorConfig.y)
				{
					this.RefreshViewDefault();
				}
				if (global::AppState.ps < 3)
				{
					global::AppState.pt = global::AppState.ps;
				}
				if (!global::AppState.mk && global::AppState.CurrentScreen != 30 && global::AppState.CurrentScreen != 1170)
				{
					this.hp();
				}
				if (global::AppState.na == 15 || global::AppState.ib)
				{
					AppHost.c.aj(1.0);
					if (global::AppState.ib)
					{
						global::AppState.na = 15;
					}
					global::AppState.rf = false;
					this.RunMameListUpdate();
				}
				if (global::AppState.ExitRequested)
				{
					global::AppState.oe = 0;
					this.jf();
					this.jf();
					global::AppState.tg = true;
					if (global::AppState.th)
					{
						base.Close();
						return;
					}
				}
				this.ob(false, false, global::AppState.ml);
			}
			// Splash: oc counts frames. mu zooms in by 0.03 per pass to 1. oc then counts to 120,
			// the splash fades out by 0.02 per pass, and after 172 oc jumps to 4900 and the menu
			// or start view opens.
			if (global::AppState.oc < 180.0)
			{
				if (global::AppState.mv < 0.99)
				{
					// mv grows by 0.0028 per pass up to 0.99, which takes about 354 passes from 0,
					// and it scales aoo below.
					global::AppState.mv += 0.0028;
				}
				if (DisplayInfo.af != null)
				{
					aon.Height = Convert.ToInt32((double)DisplayInfo.af.cbn.b() * ((double)global::AppState.ScreenWidth / (double)DisplayInfo.af.cbn.a()));
					if (aon.Height < global::AppState.ScreenHeight)
					{
						aon.Height = Convert.ToInt32((double)DisplayInfo.af.cbn.b() * ((double)global::AppState.ScreenHeight / (double)DisplayInfo.af.cbn.b()));
						aon.Width = Convert.ToInt32((double)DisplayInfo.af.cbn.a() * ((double)global::AppState.ScreenHeight / (double)DisplayInfo.af.cbn.b()));
					}
					else
					{
						aon.Width = Convert.ToInt32((double)DisplayInfo.af.cbn.a() * ((double)global::AppState.ScreenWidth / (double)DisplayInfo.af.cbn.a()));
					}
					// aoo is af shrunk about its centre by mv. Example: an af of 1000×800 at mv
					// 0.5 gives 500×400 at (250, 200).
					aoo.Width = Convert.ToInt32((double)DisplayInfo.af.cbn.a() * global::AppState.mv);
					aoo.Height = Convert.ToInt32((double)DisplayInfo.af.cbn.b() * global::AppState.mv);
					aoo.X = Convert.ToInt32(((double)DisplayInfo.af.cbn.a() - (double)DisplayInfo.af.cbn.a() * global::AppState.mv) / 2.0);
					aoo.Y = Convert.ToInt32(((double)DisplayInfo.af.cbn.b() - (double)DisplayInfo.af.cbn.b() * global::AppState.mv) / 2.0);
					aon.X = 0;
					aon.Y = 0;
					aon.Width = global::AppState.ScreenWidth;
					aon.Height = global::AppState.ScreenHeight;
				}
				if (global::AppState.oc == 0.0 && global::AppState.mu < 0.98)
				{
					// Example: from 0, mu needs 33 passes to reach 0.99, the first value of at
					// least 0.98.
					global::AppState.mu += 0.03;
				}
				if (global::AppState.mu >= 0.98 & global::AppState.oc < 122.0)
				{
					global::AppState.oc += 1.0;
					global::AppState.mu = 1.0;
				}
				if (global::AppState.oc > 120.0 && global::AppState.mu >= 0.03)
				{
					global::AppState.mu -= 0.02;
				}
				if (global::AppState.oc > 120.0 && global::AppState.oc < 3000.0)
				{
					global::AppState.oc += 1.0;
				}
				if (global::AppState.oc > 172.0 && global::AppState.oc < 3000.0)
				{
					global::AppState.oa = 0.0;
					// At the end of the splash the positions are set: nd = −148 + 114 = −34, and
					// nw = −150 + 114 = −36, or −150 + 100 = −50 in d mode, with nb at 5. Outside
					// d and e modes the menu (screen 8) opens, or og when oh is set. d and e go
					// straight to na 5.
					global::AppState.oc = 4900.0;
					global::AppState.nd = -148.0;
					global::AppState.nw = -150.0;
					global::AppState.nd += 114.0;
					if (!RuntimeFlags2.d)
					{
						global::AppState.nw += 114.0;
					}
					else
					{
						global::AppState.nw += 100.0;
					}
					global::AppState.nb = 5.0;
					if (!RuntimeFlags2.d && !RuntimeFlags2.e)
					{
						global::AppState.na = 16;
						global::AppState.tg = false;
						global::AppState.th = false;
						if (!global::AppState.oh)
						{
							global::AppState.CurrentScreen = 8;
						}
						else
						{
							global::AppState.CurrentScreen = global::AppState.og;
						}
						global::AppState.te = false;
					}
					else
					{
						global::AppState.na = 5;
					}
				}
				int splashWidth = DisplayInfo.ep.cbn.a();
				int splashHeight = DisplayInfo.ep.cbn.b();
				aom.X = 0;
				aom.Y = 0;
				aom.Width = DisplayInfo.ep.cbn.a();
				aom.Height = DisplayInfo.ep.cbn.b();
				// Example: on 1920×1080 with ep at 800×600 and mu 0.5, aol is 400×300 at (760,
				// 390).
				aol.Y = Convert.ToInt32((double)global::AppState.ScreenHeight / 2.0 - (double)splashHeight / 2.0 * global::AppState.mu);
				aol.X = Convert.ToInt32((double)global::AppState.ScreenWidth / 2.0 - (double)splashWidth / 2.0 * global::AppState.mu);
				aol.Width = Convert.ToInt32(global::AppState.mu * (double)DisplayInfo.ep.cbn.a());
				aol.Height = Convert.ToInt32(global::AppState.mu * (double)DisplayInfo.ep.cbn.b());
				// When the zoomed splash would run off screen, it is fit to the screen width and
				// centred vertically.
				if ((aol.Width + aol.X) > global::AppState.ScreenWidth || (aol.Height + aol.Y) > global::AppState.ScreenHeight)
				{
					// Example: a 2400×1800 splash is scaled to 1920 wide and 1800 × 1920 / 2400 =
					// 1440 high, at Y = 540 − 720 = −180.
					aol.Height = Convert.ToInt32((double)aol.Height * ((double)global::AppState.ScreenWidth / (double)aol.Width));
					aol.Width = global::AppState.ScreenWidth;
					aol.X = 0;
					aol.Y = Convert.ToInt32((double)global::AppState.ScreenHeight / 2.0 - (double)aol.Height / 2.0);
				}
				this.DrawFadeOverlay();
			}
			else
			{
				// After the splash, af is released on each pass. oc then runs from 4900 to 5000
				// over 100 more passes while the fade overlay keeps drawing.
				DisplayInfo.a(ref DisplayInfo.af);
				if (global::AppState.oc < 5000.0)
				{
					global::AppState.oc += 1.0;
					this.DrawFadeOverlay();
				}
			}
			// On screen 1170 with th set and na not 10, AppHost.k draws the text li at full alpha.
			if (global::AppState.CurrentScreen == 1170 & global::AppState.th && global::AppState.na != 10 && AppHost.k != null)
			{
				AppHost.c.aj(1.0);
				AppHost.c.bzt = 255;
				AppHost.k.a(1, 1, 10, Resources.AppSettings.li);
			}
			// na 10 calls jo(). Otherwise ae is released whenever it is present.
			if (global::AppState.na == 10)
			{
				this.jo();
			}
			else if (DisplayInfo.ae != null)
			{
				DisplayInfo.a(ref DisplayInfo.ae);
			}
			if (global::AppState.na == 89 || global::AppState.na == 90)
			{
				this.DrawConnectionScreen();
			}
			// azr triggers the online hardware report. A stored password without the |||EE suffix
			// is encrypted and saved back, so the suffix marks it as already converted.
			if (this.azr)
			{
				azr = false;
				string password = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "pass", "").ToString();
				if (StringCompare.a(password, "", false) != 0 && StringUtil.af(password, "|||EE") <= 0)
				{
					// The stored text is encrypted with the cipher set to wc.b, the suffix is
					// added and the result is written back to the same value. The next time this
					// runs, the suffix is found and the value is left alone.
					Cipher cipher = new Cipher();
					cipher.a(Cipher.wc.b);
					password = cipher.a(password, "CIPHER_KEY_PLACEHOLDER") + "|||EE";
					global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "pass", password, true);
				}
				// The report needs a non-empty U value and a password. password here holds the
				// written-back value when it was just converted.
				if (StringCompare.a(global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRixOnline", "U", "").ToString(), "", false) != 0 & StringCompare.a(password, "", false) != 0)
				{
					// StreamQuality defaults to 3 and Privacy to 0 when they are not set.
					EmulatorConfig.k = global::AppState.bg.a("RalveRixOnline", "StreamQuality", 3);
					EmulatorConfig.l = global::AppState.bg.a("RalveRixOnline", "Privacy", 0);
					// Stream quality outside 0 to 10 falls back to 3.
					if (EmulatorConfig.k < 0 || EmulatorConfig.k > 10)
					{
						EmulatorConfig.k = 3;
					}
					// Adapter descriptions are collected without duplicates into up to 31 slots,
					// and the array is then trimmed to the count found.
					EmulatorConfig.t.d = new string[31];
					int lastAdapter = -1;
					Direct3D direct3D = new Direct3D();
					// Each adapter's description is compared with every slot, including unfilled
					// ones, and a new description goes into the next free slot. Example: two
					// adapters with the same description fill one slot.
					foreach (AdapterInformation adapter in direct3D.Adapters)
					{
						string description = adapter.Details.Description;
						bool known = false;
						int lastIndex = StringUtil.bj(EmulatorConfig.t.d);
						int index = 0;
						while (index <= lastIndex)
						{
							if (StringCompare.a(EmulatorConfig.t.d[index], description, false) == 0)
							{
								known = true;
								break;
							}
							index++;
						}
						if (!known)
						{
							lastAdapter++;
							EmulatorConfig.t.d[lastAdapter] = description;
						}
					}
					direct3D.Dispose();
					// Example: two distinct descriptions leave lastAdapter at 1 and give an array
					// of 2. With none found, the size is 0.
					EmulatorConfig.t.d = (string[])ArrayHelper.a(EmulatorConfig.t.d, new string[lastAdapter + 1]);
					// c is the number of screens, one more than the last index bj returns.
					EmulatorConfig.t.c = StringUtil.bj(Screen.AllScreens) + 1;
					try
					{
						string processorName = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0", "ProcessorNameString", "").ToString();
						if (StringCompare.a(processorName, "", false) != 0)
						{
							// Uses ProcessorNameString, or Identifier when that is empty. The text
							// is stripped of btb and its runs of spaces are collapsed.
							EmulatorConfig.t.b = StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ay(StringUtil.ar(processorName, StringUtil.btb, "")), "   ", " "), "   ", " "), "  ", " "), "  ", " ");
						}
						else
						{
							processorName = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0", "Identifier", "").ToString();
							if (StringCompare.a(processorName, "", false) != 0)
							{
								EmulatorConfig.t.b = StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ay(StringUtil.ar(processorName, StringUtil.btb, "")), "   ", " "), "   ", " "), "  ", " "), "  ", " ");
							}
						}
					}
					catch (Exception)
					{
					}
					// a is p() divided by 1024 twice and rounded. Example: 8589934592 gives 8192.
					EmulatorConfig.t.a = Convert.ToInt32(StringUtil.p() / 1024.0 / 1024.0);
					EmulatorConfig.ble = Platform.a().clp();
					bool canStartLogin = true;
					// Only one login thread runs at a time. A new one starts at lowest priority
					// only when the previous thread has ended.
					if (EmulatorConfig.blf != null && EmulatorConfig.blf.IsAlive)
					{
						canStartLogin = false;
					}
					if (canStartLogin)
					{
						// Status 5 is stored in memory and in the registry before the thread
						// starts.
						this.SaveLoginStatus(5);
						// The thread runs di as a background thread, so it does not keep the
						// process alive. The pass pauses 50 ms after starting it.
						EmulatorConfig.blf = new Thread(new ThreadStart(this.di));
						EmulatorConfig.blf.IsBackground = true;
						EmulatorConfig.blf.Priority = ThreadPriority.Lowest;
						EmulatorConfig.blf.Start();
						this.sk(50);
					}
				}
			}
			if (global::AppState.gq.a)
			{
				this.DrawOverlayBox();
				// The text is drawn only once the box has fully faded in and x is loaded. scale
				// stays 1.0, so the positions use x's own size.
				if (global::AppState.gq.e == 1.0 && DisplayInfo.x != null)
				{
					double scale = 1.0;
					if (global::AppState.ScreenWidth > 2800)
					{
						// The confirm text is placed near the bottom right corner, with extra
						// margins on screens wider than 1800 or 2800. Type 999 shows no button
						// hints.
						this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 10 + 20, global::AppState.ScreenHeight - Convert.ToInt32((double)DisplayInfo.x.cbn.b() * scale) - 20 + 10 + 20, global::AppState.gq.c, false, false, true, false, false);
						this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 10 + 20, global::AppState.ScreenHeight - Convert.ToInt32((double)DisplayInfo.x.cbn.b() * scale) - 20 + 10 + RuntimeFlags2.r[StringUtil.s("W")].Height + 20, global::AppState.gq.d, false, false, true, false, false);
						if (global::AppState.gq.b != 999)
						{
							this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 10 + 20, global::AppState.ScreenHeight - 20 - 20 - RuntimeFlags2.r[StringUtil.s("W")].Height - RuntimeFlags2.r[StringUtil.s("W")].Height - 20, Resources.AppSettings.lb, false, false, true, false, false);
							this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 10 + 20, global::AppState.ScreenHeight - 20 - 20 - RuntimeFlags2.r[StringUtil.s("W")].Height - 20, Resources.AppSettings.lc, false, false, true, false, false);
						}
					}
					else if (global::AppState.ScreenWidth > 1800)
					{
						// Example: on 1920×1080 with x at 600×300, the first line goes at X = 1920
						// − 600 − 20 + 8 + 20 = 1328 and Y = 1080 − 300 − 20 + 10 + 20 = 790. The
						// second line sits one "W" glyph height lower.
						this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 8 + 20, global::AppState.ScreenHeight - Convert.ToInt32((double)DisplayInfo.x.cbn.b() * scale) - 20 + 10 + 20, global::AppState.gq.c, false, false, true, false, false);
						this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 8 + 20, global::AppState.ScreenHeight - Convert.ToInt32((double)DisplayInfo.x.cbn.b() * scale) - 20 + 10 + RuntimeFlags2.r[StringUtil.s("W")].Height + 20, global::AppState.gq.d, false, false, true, false, false);
						if (global::AppState.gq.b != 999)
						{
							this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 0 + 20, global::AppState.ScreenHeight - 20 - 20 - RuntimeFlags2.r[StringUtil.s("W")].Height - RuntimeFlags2.r[StringUtil.s("W")].Height - 20, Resources.AppSettings.lb, false, false, true, false, false);
							this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 0 + 20, global::AppState.ScreenHeight - 20 - 20 - RuntimeFlags2.r[StringUtil.s("W")].Height - 20, Resources.AppSettings.lc, false, false, true, false, false);
						}
					}
					else
					{
						// Example: on 1280×720 with x at 600×300, the first line is at (670, 410).
						// The hint lines lb and lc sit 40 pixels plus two glyph heights, or plus
						// one, above the bottom.
						this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 10, global::AppState.ScreenHeight - Convert.ToInt32((double)DisplayInfo.x.cbn.b() * scale) - 20 + 10, global::AppState.gq.c, false, false, true, false, false);
						this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 10, global::AppState.ScreenHeight - Convert.ToInt32((double)DisplayInfo.x.cbn.b() * scale) - 20 + 10 + RuntimeFlags2.r[StringUtil.s("W")].Height, global::AppState.gq.d, false, false, true, false, false);
						if (global::AppState.gq.b != 999)
						{
							this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 10, global::AppState.ScreenHeight - 20 - 20 - RuntimeFlags2.r[StringUtil.s("W")].Height - RuntimeFlags2.r[StringUtil.s("W")].Height, Resources.AppSettings.lb, false, false, true, false, false);
							this.sa(global::AppState.ScreenWidth - Convert.ToInt32((double)DisplayInfo.x.cbn.a() * scale) - 20 + 10, global::AppState.ScreenHeight - 20 - 20 - RuntimeFlags2.r[StringUtil.s("W")].Height, Resources.AppSettings.lc, false, false, true, false, false);
						}
					}
				}
			}
			this.qg(false, false, false, false);
			// When a() is false, the pass ends before the artwork and the frame limiter.
			if (!global::AppState.a())
			{
				return;
			}
			// After a launch ends (iz in fullscreen), the device is reset if it was lost, or the
			// layout is redone. The pass returns while the device cannot yet be reset.
			if (global::AppState.CurrentScreen != 400 && global::AppState.CurrentScreen != 30)
			{
				// The reset after a launch needs q, bqe, g() and iy all clear. When any of them is
				// set, jh runs instead, but only while AppHost.a is present.
				if (!ProcessLauncher.q & !FeatureFlags.bqe & !ProcessLauncher.g() & !global::AppState.iy)
				{
					if (global::AppState.iz & !global::AppState.Windowed)
					{
						if (AppHost.c.bl())
						{
							if (!AppHost.c.bj())
							{
								// Returning here retries the reset on later passes until bj()
								// allows it, and iz stays set until then.
								return;
							}
							AppHost.c.bd();
							this.jh(false, false);
							global::AppState.iz = false;
						}
						else
						{
							this.jh(false, false);
							global::AppState.iz = false;
						}
					}
				}
				else if (AppHost.a != null)
				{
					this.jh(false, false);
				}
			}
			if (global::AppState.CurrentScreen != 30)
			{
				// The message is cleared on every pass outside screen 30.
				this.ShowMessage("");
				GameList.GameEntry currentEntry = GameList.i[global::AppState.ol];
				// With sg and so set and b within AppState.n, the artwork follows n[b] instead of
				// the selected row.
				if (RuntimeFlags2.AppState.n != null && global::AppState.sg & global::AppState.so & StringUtil.bj(RuntimeFlags2.AppState.n) >= RuntimeFlags2.AppState.b)
				{
					currentEntry = RuntimeFlags2.AppState.n[RuntimeFlags2.AppState.b];
				}
				bool artworkIdle = true;
				// While the aul thread is still running, the artwork is left as it is for this
				// pass.
				if (this.aul != null && this.aul.IsAlive)
				{
					artworkIdle = false;
				}
				if (artworkIdle)
				{
					// The box art shows only when the name awb matches the current entry and is
					// longer than 2 characters. aj fades in by 11 up to 216, then fades out once
					// ak exceeds 17. When the entry changes, the fade is reset and the texture
					// released.
					if (DisplayInfo.ai != null & ((StringCompare.a(this.awb, currentEntry.p, false) == 0 | (StringCompare.a(this.awb, currentEntry.z, false) == 0 & currentEntry.w == 90005) | (StringCompare.a(this.awb, currentEntry.z, false) == 0 & currentEntry.w == 90001) | (StringCompare.a(this.awb, currentEntry.s, false) == 0 & currentEntry.w == 90002)) & StringUtil.ai(this.awb) > 2))
					{
						// ap(awb, 1, 2) is compared with -|, the prefix that the list markers
						// assigned in this method begin with. The entry's w must also be between 1
						// and 99999, fp must be set and the fade must be complete.
						if (StringCompare.a(StringUtil.ap(this.awb, 1, 2), "-|", false) != 0 & global::AppState.fp & currentEntry.w > 0 & currentEntry.w < 100000 & RuntimeFlags2.t == 1.0)
						{
							if (DisplayInfo.aj > 3)
							{
								if (RuntimeFlags2.d)
								{
									// In d mode the art is centred at the bottom with 12 pixels
									// below it. Otherwise it sits at the bottom left with a
									// 12-pixel margin, or with dz a margin of 1.57% of the width
									// (about 30 pixels at 1920). With BackupEnums.h the bph.ai
									// rectangle is used.
									DisplayInfo.ai.q(new Rectangle(Convert.ToInt32((double)global::AppState.ScreenWidth / 2.0 - (double)DisplayInfo.ai.cbn.a() / 2.0), global::AppState.ScreenHeight - 12 - DisplayInfo.ai.cbn.b(), DisplayInfo.ai.cbn.a(), DisplayInfo.ai.cbn.b()), (byte)DisplayInfo.aj);
								}
								else if (!BackupEnums.h)
								{
									if (global::AppState.dz)
									{
										DisplayInfo.ai.q(new Rectangle(Convert.ToInt32((double)global::AppState.ScreenWidth * 0.0157), Convert.ToInt32((double)global::AppState.ScreenHeight - (double)global::AppState.ScreenWidth * 0.0157) - DisplayInfo.ai.cbn.b(), DisplayInfo.ai.cbn.a(), DisplayInfo.ai.cbn.b()), (byte)DisplayInfo.aj);
									}
									else
									{
										DisplayInfo.ai.q(new Rectangle(12, global::AppState.ScreenHeight - 12 - DisplayInfo.ai.cbn.b(), DisplayInfo.ai.cbn.a(), DisplayInfo.ai.cbn.b()), (byte)DisplayInfo.aj);
									}
								}
								else
								{
									DisplayInfo.ai.q(new Rectangle(BackupEnums.bph.ai.X, BackupEnums.bph.ai.Y, BackupEnums.bph.ai.Width, BackupEnums.bph.ai.Height), (byte)DisplayInfo.aj);
								}
							}
							if (DisplayInfo.ak > 17)
							{
								if (DisplayInfo.aj > 3)
								{
									// Example: from 216 the art fades by 11 per pass and reaches 0
									// after 20 passes (216 − 19 × 11 = 7, then −4, clamped to 0).
									// It is drawn only while aj is above 3.
									DisplayInfo.aj -= 11;
								}
								if (DisplayInfo.aj < 0)
								{
									DisplayInfo.aj = 0;
								}
							}
							else if (DisplayInfo.aj < 216)
							{
								DisplayInfo.aj += 11;
							}
						}
						else
						{
							// When the name matches but the other tests fail, the fade and both
							// names are reset but the texture is kept. The branch below also
							// releases the texture.
							DisplayInfo.ak = 11;
							DisplayInfo.aj = 0;
							this.awb = "";
							this.awc = "";
						}
					}
					else
					{
						DisplayInfo.ak = 11;
						DisplayInfo.aj = 0;
						this.awb = "";
						if (DisplayInfo.ai != null)
						{
							DisplayInfo.a(ref DisplayInfo.ai);
							this.awc = "";
						}
					}
				}
			}
			if (base.WindowState != FormWindowState.Minimized)
			{
				// On screen 30 with th and rf both set, a 5 ms pause is added.
				if (global::AppState.CurrentScreen == 30 & global::AppState.th & global::AppState.rf)
				{
					this.sk(5);
				}
				this.RefreshPointer(false);
				// ApplyLayout still runs on skipped frames while PendingInput.w is below 4, unless
				// gm is set.
				if (!global::AppState.rf || PendingInput.w < 4)
				{
					if (!global::AppState.gm)
					{
						this.ApplyLayout(false, false, false);
					}
				}
				global::AppState.ke = true;
				if (global::AppState.ke && !global::AppState.rf)
				{
					// Frame limiter: sleeps for the time left in the frame minus 1 ms when a frame
					// took less than 1000/cg ms. For example, with cg 60 and 10 ms elapsed, it
					// sleeps 6 ms; with none measured, it sleeps a frame less 1 ms.
					int elapsed = this.ReadTickCount() - asp;
					if ((double)elapsed < 1000.0 / (double)global::AppState.cg)
					{
						double divisor = 1.0;
						if (elapsed <= 0)
						{
							elapsed = 0;
						}
						double delay = 1000.0 / (double)global::AppState.cg - (double)elapsed;
						delay -= 1.0;
						if (Convert.ToInt32(delay / divisor) >= 1)
						{
							this.sk(Convert.ToInt32(delay / divisor));
						}
					}
				}
			}
			// gn marks that the pass reached its end. It was cleared near the start, so early
			// returns leave it false.
			global::AppState.gn = true;
			// Test mode covers exactly one pass. Reaching this point without an exception logs
			// success and leaves test mode.
			if (global::AppState.ml)
			{
				Logger.h("Testing Main Loop Once: Main Loop ran successfully");
				global::AppState.ml = false;
			}
			// ks and kt are cleared, and Command is emptied so each command is seen by a single
			// pass.
			global::AppState.ks = false;
			global::AppState.kt = false;
			InputState.Command = "";
			if (!global::AppState.rf)
			{
				global::AppState.mn = 0;
			}
		}
		catch (Exception ex)
		{
			// In the one-pass test mode any exception is fatal: it is logged, showlog.exe is
			// started, the device is released, the taskbar button is restored and the form closes.
			if (global::AppState.ml)
			{
				// The "--**--" separator is written unless cz is set, followed by the error
				// message and the stack trace.
				if (!global::AppState.cz)
				{
					Logger.h("--**--");
				}
				Logger.h("ERRORS DETECTED: EXITING");
				Logger.h(ex.Message);
				Logger.h(ex.StackTrace);
				// When the stack trace mentions either Direct3D wrapper library, ti() is called
				// before the log viewer is shown.
				if (StringUtil.af(StringUtil.aj(ex.StackTrace), StringUtil.aj("SlimDX")) > 0 || StringUtil.af(StringUtil.aj(ex.StackTrace), StringUtil.aj("sharpdx")) > 0)
				{
					this.ti();
				}
				// showlog.exe is started from AppPath, with its path in quotes and 3 as the second
				// argument.
				ProcessLauncher.a("\"" + global::AppState.AppPath + "\\showlog.exe\"", 3, false);
				this.dp();
				try
				{
					// bc() on the device is tried and its failure ignored. Messages are then
					// pumped several times, and the form closes after 100 ms.
					AppHost.c.bc();
				}
				catch (Exception)
				{
				}
				this.dp();
				this.SetTaskbarButtonVisible(true);
				global::AppState.ExitRequested = true;
				this.dp();
				this.dp();
				this.sk(100);
				base.Close();
			}
			else
			{
				// The emulator index and view state are clamped before the counters run, so an
				// out-of-range CurrentIndex or CurrentScreen that caused the exception is not repeated on the next
				// pass.
				if (EmulatorConfig.CurrentIndex < 0 || EmulatorConfig.CurrentIndex > StringUtil.bj(EmulatorConfig.Emulators))
				{
					// Example: with the last index of Emulators at 20, a CurrentIndex of 25
					// becomes 0. A screen outside GameList.t goes back to the menu, screen 8.
					EmulatorConfig.CurrentIndex = 0;
				}
				if (global::AppState.CurrentScreen < 0 | global::AppState.CurrentScreen > StringUtil.bj(GameList.t))
				{
					this.ChangeScreen(8, false, false, false);
				}
				// mn counts consecutive failed passes; it is reset to 0 only at the end of a pass
				// that completes with rf false. The first exception of a run is kept in ej.
				global::AppState.mn++;
				if (global::AppState.mn == 1)
				{
					// ej keeps the first exception of a run of failures, and later failures in the
					// same run do not replace it.
					global::AppState.ej = ex;
				}
				// At 40 consecutive failures the loop switches into the one-pass test mode (ml)
				// and calls c, after pumping messages several times. The log text says 16, but the
				// count tested here is 40.
				if (global::AppState.mn == 40)
				{
					Logger.h("16 Consecutive Exceptions Occured: Trying reinitialisation");
					global::AppState.ml = true;
					this.sk(200);
					this.dp();
					this.sk(100);
					this.dp();
					this.sk(100);
					this.dp();
					this.sk(100);
					this.dp();
					this.sk(100);
					this.dp();
					// The test flag and the pumps come before c(true, "", false). On a later pass,
					// any exception takes the test-mode branch above and closes the form.
					this.c(true, "", false);
				}
				else if (global::AppState.mn == 21)
				{
					// This path runs only when the value from i() differs from q, and the log
					// treats that as a Remote Desktop session starting or ending. The display is
					// rebuilt after a 1 s sleep, and the method returns when that rebuild does not
					// throw.
					if (ProcessLauncher.i() != ProcessLauncher.q)
					{
						Logger.h(ex.Message);
						Logger.h(ex.StackTrace);
						Logger.h("21 Consecutive Exceptions Occured");
						if (ProcessLauncher.i())
						{
							Logger.h("Remote Desktop Session Started");
						}
						else
						{
							Logger.h("Remote Desktop Session Ended");
						}
						Logger.h(ex.Message);
						Logger.h(ex.StackTrace);
						Logger.h("Trying reinitialising the display after sleeping for 1 second");
						Logger.h("Exception count will be dropped to 15");
						// With mn dropped to 15, six more consecutive failures bring it back to 21
						// and repeat this block, and reaching 40 needs 25 more.
						global::AppState.mn = 15;
						bool displayFailed = false;
						this.sk(1000);
						try
						{
							// The display is rebuilt with ix(false, false, false, false). Any
							// exception from it is logged and marks the retry as failed.
							this.ix(false, false, false, false);
						}
						catch (Exception displayError)
						{
							Logger.h("Exception initializing display");
							Logger.h(displayError.Message);
							Logger.h(displayError.StackTrace);
							displayFailed = true;
						}
						if (!displayFailed)
						{
							return;
						}
					}
					// The slower 4 s retry happens only once per run, because cw stays set after
					// it. It is skipped while in test mode.
					if (!global::AppState.cw && !global::AppState.ml)
					{
						global::AppState.cw = true;
						Logger.h("21 Consecutive Exceptions Occured");
						Logger.h(ex.Message);
						Logger.h(ex.StackTrace);
						Logger.h("Trying reinitialising the display after sleeping for 4 seconds");
						Logger.h("Exception count will be dropped to 15");
						global::AppState.mn = 15;
						bool displayFailed = false;
						this.sk(4000);
						try
						{
							this.ix(false, false, false, false);
						}
						catch (Exception displayError)
						{
							Logger.h("Exception initializing display");
							Logger.h(displayError.Message);
							Logger.h(displayError.StackTrace);
							displayFailed = true;
						}
						if (!displayFailed)
						{
							return;
						}
					}
					// Reached when neither retry restored the display. The crash is reported and
					// az is set before FavoriteStore.a is called.
					Logger.h("--**--");
					Logger.h("21 Consecutive Exceptions Occured: Exiting");
					// az is set and FavoriteStore.a() is called before ReportCrash receives the
					// exception.
					global::AppState.az = true;
					FavoriteStore.a();
					this.ReportCrash(ex);
				}
			}
		}
	}
}
