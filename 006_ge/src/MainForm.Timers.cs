/*
 * Four event handlers each run one worker method inside a catch-all, so no exception leaves a
 * handler. AdvancePlayback moves Playlist.n through Playlist.k and opens the chosen path through a
 * DialogHelper call picked by its prefix or suffix, using helper processes for some files, then
 * picks cover art and stores the position. UpdateCursorState runs per-call counters, gates repeats
 * of InputState commands and shows or hides the cursor after idle time. FadeVolume and
 * AdvancePlayback share AppState.oe: 0 steps SoundPlayer.g down and ends in 6, 1 or 4 step it up
 * and end in 3, and AdvancePlayback sets 0 when the jukebox wraps and moves 6 back to 1 once the
 * playlist differs from its snapshot.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

public partial class MainForm : Form
{
	/// <summary>
	/// Any call may return early. While the helper process in aut runs, a later call returns at the
	/// HasExited check until it ends. The next entry is opened only when DialogHelper.hf reports
	/// state a for AppState.dp, or when that process has just finished.
	/// </summary>
	public void AdvancePlayback()
	{
		// Nothing advances while AppState.CurrentScreen is 400 or AppState.rq is false.
		if (AppState.CurrentScreen != 400 && AppState.rq)
		{
			if (AppState.oe == 6)
			{
				// With oe at 6, return unless Playlist.o is set and the snapshot taken at the
				// jukebox wrap (qp, qo, p, q) no longer matches, or kq or kr is set.
				if (!Playlist.o || !(StringCompare.a(Playlist.k[StringUtil.bj(Playlist.k)], AppState.qo, false) != 0 || Playlist.n != Playlist.q || StringUtil.bj(Playlist.k) != AppState.qp || StringCompare.a(Playlist.k[1], Playlist.p, false) != 0 || AppState.kq || AppState.kr))
				{
					return;
				}
				// When entries were appended after the snapshot and its old last and first entries
				// still match, n goes to the old last index. The advance step then starts from
				// there: with a snapshot of 5 entries grown to 8, n becomes 5 and a later step
				// gives 6.
				if (StringUtil.bj(Playlist.k) > AppState.qp && StringCompare.a(AppState.qo, Playlist.k[AppState.qp], false) == 0 && StringCompare.a(Playlist.p, Playlist.k[1], false) == 0)
				{
					Playlist.n = AppState.qp;
				}
				Playlist.o = false;
				AppState.kr = true;
				// Setting oe to 1 makes FadeVolume start stepping the level back up.
				AppState.oe = 1;
			}
			if (StringUtil.bj(Playlist.k) <= 0)
			{
				return;
			}
			// decoderBusy is true only while ani exists and IsAlive; no new entry is opened then.
			bool decoderBusy = false;
			if (ani == null)
			{
				decoderBusy = false;
			}
			else if (ani.IsAlive)
			{
				decoderBusy = true;
			}
			if (StringCompare.a(ContextSelection.e, "", false) == 0 && !decoderBusy && StringCompare.a(Playlist.i, "", false) != 0)
			{
				qa();
				bool sidFinished = false;
				try
				{
					// aut is the SID render process. Once it has exited, sidFinished makes this
					// call open its WAV output instead of stepping n.
					if (aut != null)
					{
						try
						{
							if (aut.HasExited)
							{
								try
								{
									aut.Dispose();
								}
								catch (Exception)
								{
								}
								aut = null;
								sidFinished = true;
							}
							else
							{
								// The process is still running; nothing else happens until it
								// exits.
								return;
							}
						}
						catch (Exception)
						{
							// If HasExited throws, the process is dropped without setting
							// sidFinished, so the playlist moves on as usual.
							try
							{
								aut.Dispose();
							}
							catch (Exception)
							{
							}
							aut = null;
						}
					}
					if (!sidFinished)
					{
						if (Playlist.o)
						{
							// Same snapshot test as above, for a call where oe was not 6 when
							// checked.
							if (StringCompare.a(Playlist.k[StringUtil.bj(Playlist.k)], AppState.qo, false) != 0 || Playlist.n != Playlist.q || StringUtil.bj(Playlist.k) != AppState.qp || StringCompare.a(Playlist.k[1], Playlist.p, false) != 0 || AppState.kq || AppState.kr)
							{
								if (StringUtil.bj(Playlist.k) > AppState.qp && StringCompare.a(AppState.qo, Playlist.k[AppState.qp], false) == 0 && StringCompare.a(Playlist.p, Playlist.k[1], false) == 0)
								{
									Playlist.n = AppState.qp;
								}
								Playlist.o = false;
								AppState.kr = true;
								AppState.oe = 1;
							}
							else
							{
								return;
							}
						}
						// Wraps an index that is past the end, for example n = 6 against a count
						// of 5, back to 1.
						if (Playlist.n > StringUtil.bj(Playlist.k))
						{
							Playlist.n = 1;
						}
						// Playlist.e holds the path last opened, so this runs only when the entry
						// at n is not that path.
						if (StringCompare.a(Playlist.k[Playlist.n], Playlist.e, false) != 0)
						{
							DialogHelper.bb(ref AppState.dp);
						}
					}
					// The non-short-circuit | makes DialogHelper.hf run on every call, even when
					// sidFinished is already true.
					if ((DialogHelper.hf(AppState.dp) == DialogHelper.MediaHandleState.a) | sidFinished)
					{
						AppState.CurrentGameInfo.c = "";
						AppState.CurrentGameInfo.f = "";
						AppState.CurrentGameInfo.g = "";
						// A finished SID leaves n unchanged so the same entry is reopened and its
						// WAV is used. kq steps back. A positive db keeps n, and db is then passed
						// to DialogHelper.hu below and cleared.
						if (!sidFinished)
						{
							if (AppState.kq)
							{
								Playlist.n = Playlist.n - 1;
							}
							else if (AppState.db <= 0)
							{
								Playlist.n = Playlist.n + 1;
							}
						}
						// Past the end: wrap to 1. The jukebox rules below apply only when
						// JukeboxState.c is set and neither kq nor kr is set.
						if (StringUtil.bj(Playlist.k) < Playlist.n)
						{
							Playlist.n = 1;
							if (JukeboxState.c && !AppState.kq && !AppState.kr)
							{
								// Rebuild only with more than 4 source entries in Playlist.f and
								// ba at 0. It is skipped for a single entry whose path fails
								// Logger.cgn.
								if (StringUtil.bj(Playlist.f) > 4 && AppState.ba == 0 && !(StringUtil.bj(Playlist.k) == 1 && !Logger.cgn(Playlist.k[StringUtil.bj(Playlist.k)])))
								{
									JukeboxState.b = 0;
									// b and k are rebuilt 1-based from Playlist.f; slot 0 is left
									// unset.
									Playlist.b = new Playlist.PlaylistEntry[StringUtil.bj(Playlist.f) + 1];
									Playlist.k = new string[StringUtil.bj(Playlist.f) + 1];
									int sourceCount = StringUtil.bj(Playlist.f);
									for (int i = 1; i <= sourceCount; i++)
									{
										Playlist.b[i] = Playlist.f[i];
										Playlist.k[i] = Playlist.f[i].f;
									}
									Playlist.PlaylistEntry[] swap = new Playlist.PlaylistEntry[1];
									int trackCount = StringUtil.bj(Playlist.k);
									for (int current = 1; current <= trackCount; current++)
									{
										// other is computed from StringUtil.bb(). If bb() gave 0.5
										// with 10 entries, Convert.ToInt32(4.5) rounds to even, so
										// other = 1 + 4 = 5.
										int other = 1 + Convert.ToInt32(StringUtil.bb() * (StringUtil.bj(Playlist.k) - 1));
										// The range check guards the index. Swaps involving an
										// empty path are skipped, and b and k are swapped together
										// so they stay aligned.
										if (other > 0 && other <= StringUtil.bj(Playlist.k) && StringCompare.a(Playlist.k[other], "", false) != 0 && StringCompare.a(Playlist.k[current], "", false) != 0)
										{
											string path = Playlist.k[current];
											swap[0] = Playlist.b[current];
											Playlist.b[current] = Playlist.b[other];
											Playlist.b[other] = swap[0];
											Playlist.k[current] = Playlist.k[other];
											Playlist.k[other] = path;
										}
									}
								}
								else if (AppState.ba == 1)
								{
									// With ba at 1, nothing is reordered. The current list shape
									// is saved, oe goes to 0 so FadeVolume steps the level down,
									// and Playlist.o arms the snapshot test that later restarts
									// playback.
									AppState.qp = StringUtil.bj(Playlist.k);
									Playlist.p = Playlist.k[1];
									AppState.qo = Playlist.k[StringUtil.bj(Playlist.k)];
									Playlist.q = Playlist.n;
									AppState.oe = 0;
									Playlist.o = true;
									return;
								}
							}
						}
						// Stepping back from 1 reaches 0, which wraps to the last index.
						if (Playlist.n <= 0)
						{
							Playlist.n = StringUtil.bj(Playlist.k);
						}
						// aus holds the last path whose open gave 0. The same entry is not retried
						// on every call while it stays selected.
						if (StringCompare.a(aus, "", false) != 0 && StringCompare.a(aus, Playlist.k[Playlist.n], false) == 0)
						{
							return;
						}
						try
						{
							DialogHelper.bb(ref AppState.dp);
							MediaPaths.f = StringUtil.aj(Playlist.k[Playlist.n]);
							// Paths for which StringUtil.af returns 1 with "http:/" or "https:/"
							// go to DialogHelper.gj.
							if (StringUtil.af(StringUtil.aj(Playlist.k[Playlist.n]), "http:/") == 1 || StringUtil.af(StringUtil.aj(Playlist.k[Playlist.n]), "https:/") == 1)
							{
								try
								{
									AppState.dp = DialogHelper.gj(ref Playlist.k[Playlist.n], 0, 0, null, 262144);
								}
								catch (Exception)
								{
								}
							}
							else if (StringCompare.a(StringUtil.@as(StringUtil.ar(StringUtil.ay(StringUtil.aj(Playlist.k[Playlist.n])), " ", ""), 3), "wma", false) == 0)
							{
								AppState.dp = DialogHelper.ce(DialogHelper.MediaSource.a, ref Playlist.k[Playlist.n], 0L, 0L, DialogHelper.MediaOpenFlags.g);
								Playlist.e = Playlist.k[Playlist.n];
							}
							else if (StringCompare.a(StringUtil.@as(StringUtil.ar(StringUtil.ay(StringUtil.aj(Playlist.k[Playlist.n])), " ", ""), 3), "m4a", false) == 0 && Logger.cgn(AppState.AppPath + "\\bass_aac.dll"))
							{
								AppState.dp = DialogHelper.bz(DialogHelper.MediaSource.a, ref Playlist.k[Playlist.n], 0L, 0L, 0);
							}
							else if (StringCompare.a(StringUtil.@as(StringUtil.ar(StringUtil.ay(StringUtil.aj(Playlist.k[Playlist.n])), " ", ""), 4), "flac", false) == 0)
							{
								AppState.dp = DialogHelper.ca(DialogHelper.MediaSource.a, ref Playlist.k[Playlist.n], 0L, 0L, 0);
							}
							else if (StringCompare.a(StringUtil.@as(StringUtil.ar(StringUtil.ay(StringUtil.aj(Playlist.k[Playlist.n])), " ", ""), 4), ".sid", false) == 0)
							{
								// In a 64-bit process, SID files are rendered by an external
								// executable rather than opened directly.
								if (IntPtr.Size == 8)
								{
									if (!sidFinished)
									{
										aut = new Process();
										try
										{
											// The work folder is emptied and the executable and
											// tune are copied in. Each delete failure is ignored
											// so one locked file does not stop the start.
											StringUtil.h(FileHelper.ab() + "RalveRixSid");
										}
										catch (Exception)
										{
										}
										string[] oldFiles = Directory.GetFiles(FileHelper.ab() + "RalveRixSid");
										for (int i = 0; i < oldFiles.Length; i++)
										{
											string path = oldFiles[i];
											try
											{
												File.Delete(path);
											}
											catch (Exception)
											{
											}
										}
										File.Copy(AppState.AppPath + "\\sidplayfp.exe", FileHelper.ab() + "RalveRixSid\\sidplayfp.exe", true);
										aut.StartInfo.WorkingDirectory = FileHelper.ab() + "RalveRixSid";
										aut.StartInfo.FileName = "sidplayfp.exe";
										aut.StartInfo.CreateNoWindow = true;
										File.Copy(Playlist.k[Playlist.n], FileHelper.ab() + "tmpsid.sid", true);
										aut.StartInfo.Arguments = "-t4:00 -os -w " + StringUtil.v(34) + FileHelper.ab() + "tmpsid.sid" + StringUtil.v(34);
										aut.StartInfo.UseShellExecute = false;
										aut.Start();
										// Return right after starting; the HasExited check on
										// later calls waits for the process to end.
										return;
									}
									string[] files = Directory.GetFiles(FileHelper.ab() + "RalveRixSid", "*.wav");
									if (StringUtil.bj(files) >= 0)
									{
										// After Array.Sort, the first WAV name in sort order is
										// the one opened.
										Array.Sort(files);
										AppState.dp = DialogHelper.gh(DialogHelper.MediaSource.a, ref files[0], 0L, 0L, DialogHelper.MediaOpenMode.h);
									}
								}
								else if (DialogHelper.aa())
								{
									try
									{
										AppState.dp = DialogHelper.an(ref Playlist.k[Playlist.n], 262144);
										sk(250);
									}
									catch (Exception)
									{
									}
								}
							}
							else if (StringCompare.a(StringUtil.@as(StringUtil.ar(StringUtil.ay(StringUtil.aj(Playlist.k[Playlist.n])), " ", ""), 3), ".cd", false) == 0)
							{
								// The track number is parsed from the text before the first ".";
								// non-numeric text throws into the outer catch and nothing opens.
								AppState.dp = DialogHelper.bp(MediaOptions.n, int.Parse(StringUtil.av(Playlist.k[Playlist.n], ".")[0]), 0);
								if (AppState.dp == 0)
								{
									// A failed CD open replaces the whole playlist with one
									// placeholder entry and sets n to 0.
									Playlist.k = new string[2];
									Playlist.b = new Playlist.PlaylistEntry[2];
									Playlist.k[1] = "C:\\nothingness.mp3";
									Playlist.n = 0;
								}
							}
							else
							{
								AppState.dp = DialogHelper.gh(DialogHelper.MediaSource.a, ref Playlist.k[Playlist.n], 0L, 0L, DialogHelper.MediaOpenMode.h);
								// The fallback runs only when the general open gave 0 and the path
								// passes Logger.cgn.
								if (Logger.cgn(Playlist.k[Playlist.n]) && AppState.dp == 0)
								{
									if (IntPtr.Size == 8)
									{
										Process process = new Process();
										try
										{
											File.Delete(FileHelper.ab() + "tmpwav.wav");
										}
										catch (Exception)
										{
										}
										process.StartInfo.WorkingDirectory = AppState.AppPath;
										process.StartInfo.FileName = "ffmpeg.exe";
										process.StartInfo.CreateNoWindow = true;
										// The first five minutes are converted to a temporary WAV,
										// and WaitForExit blocks this call until the conversion
										// ends.
										process.StartInfo.Arguments = "-i " + StringUtil.v(34) + Playlist.k[Playlist.n] + StringUtil.v(34) + " -t 00:05:00  -y " + StringUtil.v(34) + FileHelper.ab() + "tmpwav.wav" + StringUtil.v(34);
										process.StartInfo.UseShellExecute = false;
										process.Start();
										process.WaitForExit();
										string tempWav = FileHelper.ab() + "tmpwav.wav";
										AppState.dp = DialogHelper.gh(default(DialogHelper.MediaSource), ref tempWav, 0L, 0L, DialogHelper.MediaOpenMode.h);
									}
									else if (DialogHelper.aa())
									{
										try
										{
											AppState.dp = DialogHelper.an(ref Playlist.k[Playlist.n], 262144);
										}
										catch (Exception)
										{
										}
									}
								}
							}
							// Playlist.e is recorded whether or not the open worked, so the
							// mismatch check above sees this path as already opened.
							Playlist.e = Playlist.k[Playlist.n];
							if (AppState.dp == 0)
							{
								aus = Playlist.k[Playlist.n];
								return;
							}
							if (StringCompare.a(StringUtil.@as(StringUtil.ar(StringUtil.ay(StringUtil.aj(Playlist.k[Playlist.n])), " ", ""), 3), ".cd", false) != 0 && StringUtil.bj(Playlist.f) == StringUtil.bj(Playlist.k) && StringUtil.bj(Playlist.b) == StringUtil.bj(Playlist.k) && StringCompare.a(Playlist.f[Playlist.n].bpd, "", false) == 0 && StringCompare.a(Playlist.b[Playlist.n].bpd, "", false) == 0)
							{
								// CleanPlaylistEntry runs only when f, b and k agree in size and
								// both copies of the entry have an empty bpd.
								CleanPlaylistEntry(Playlist.n, Playlist.k[Playlist.n]);
							}
							if (SoundPlayer.i != 0 && DialogHelper.hf(SoundPlayer.i) == DialogHelper.MediaHandleState.b)
							{
								DialogHelper.hk(SoundPlayer.i);
							}
							// Convert.ToInt32(true) passes 1.
							DialogHelper.hl(AppState.dp, Convert.ToInt32(true));
							if (amd > 0 || amd == -1)
							{
								try
								{
									DialogHelper.au(amd, AppState.dp);
								}
								catch (Exception)
								{
								}
							}
							// Each pending value is cleared even when its call throws, so it is
							// used once; qs is passed before dq.
							if (AppState.qs > 0)
							{
								try
								{
									DialogHelper.hu(AppState.dp, AppState.qs, 0);
								}
								catch (Exception)
								{
								}
								AppState.qs = 0L;
							}
							if (AppState.dq > 0)
							{
								try
								{
									DialogHelper.hu(AppState.dp, AppState.dq, 0);
								}
								catch (Exception)
								{
								}
								AppState.dq = 0L;
							}
							// folder is cut from the path by StringUtil.ap and StringUtil.ac at
							// Logger.bqg, and art file names are appended straight onto it.
							string folder = StringUtil.ap(Playlist.k[Playlist.n], 1, StringUtil.ac(Playlist.k[Playlist.n], Logger.bqg));
							alo = 50000.0;
							// CD entries look only in MEDIA\ALBUMS under AppPath, trying the b_c
							// name with .jpg before .png.
							if (StringCompare.a(StringUtil.@as(StringUtil.ar(StringUtil.ay(StringUtil.aj(Playlist.k[Playlist.n])), " ", ""), 3), ".cd", false) == 0)
							{
								if (StringCompare.a(Playlist.b[Playlist.n].b, "", false) != 0 && StringCompare.a(Playlist.b[Playlist.n].c, "", false) != 0)
								{
									if (Logger.cgn(AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b + "_" + Playlist.b[Playlist.n].c) + ".jpg"))
									{
										ann = AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b + "_" + Playlist.b[Playlist.n].c) + ".jpg";
									}
									else if (Logger.cgn(AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b + "_" + Playlist.b[Playlist.n].c) + ".png"))
									{
										ann = AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b + "_" + Playlist.b[Playlist.n].c) + ".png";
									}
									else
									{
										ann = "";
									}
								}
								else
								{
									ann = "";
								}
							}
							else if (Logger.cgn(folder + "folder.png"))
							{
								ann = folder + "folder.png";
							}
							else if (Logger.cgn(folder + "folder.jpg"))
							{
								ann = folder + "folder.jpg";
							}
							else if (Logger.cgn(folder + "folder.jpeg"))
							{
								ann = folder + "folder.jpeg";
							}
							else if (Logger.cgn(folder + "album.png"))
							{
								ann = folder + "album.png";
							}
							else if (Logger.cgn(folder + "album.jpg"))
							{
								ann = folder + "album.jpg";
							}
							else if (Logger.cgn(folder + "album.jpeg"))
							{
								ann = folder + "album.jpeg";
							}
							else if (StringCompare.a(Playlist.b[Playlist.n].b, "", false) != 0 && StringCompare.a(Playlist.b[Playlist.n].c, "", false) != 0)
							{
								if (Logger.cgn(AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b + "_" + Playlist.b[Playlist.n].c) + ".jpg"))
								{
									ann = AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b + "_" + Playlist.b[Playlist.n].c) + ".jpg";
								}
								else if (Logger.cgn(AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b + "_" + Playlist.b[Playlist.n].c) + ".png"))
								{
									ann = AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b + "_" + Playlist.b[Playlist.n].c) + ".png";
								}
								else
								{
									ann = "";
								}
							}
							else if (StringCompare.a(Playlist.b[Playlist.n].b, "", false) != 0)
							{
								if (Logger.cgn(AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b) + ".jpg"))
								{
									ann = AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b) + ".jpg";
								}
								else if (Logger.cgn(AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b) + ".png"))
								{
									ann = AppState.AppPath + "\\MEDIA\\ALBUMS\\" + ProcessLauncher.cga(Playlist.b[Playlist.n].b) + ".png";
								}
								else
								{
									ann = "";
								}
							}
							else
							{
								ann = "";
							}
							AppState.dd = 0.0;
							alp = 0.0;
							AppState.de = 0;
							if (AppState.db > 0)
							{
								DialogHelper.hu(AppState.dp, AppState.db, 0);
								AppState.db = 0L;
							}
							// The chosen index is written as PlayListPosition under the
							// application's Software key.
							AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix", "PlayListPosition", (object)Playlist.n, false);
						}
						catch (Exception)
						{
						}
					}
					else
					{
						// Entry details are copied into CurrentGameInfo only in jukebox mode and
						// while oe is not 6 or 0. kq and kr are cleared only here, so a step-back
						// request stays active until this state is seen.
						if (JukeboxState.f && AppState.oe != 6 && AppState.oe != 0)
						{
							AppState.CurrentGameInfo.c = Playlist.b[Playlist.n].bpd;
							AppState.CurrentGameInfo.f = Playlist.b[Playlist.n].b;
							AppState.CurrentGameInfo.g = Playlist.b[Playlist.n].c;
						}
						else
						{
							AppState.CurrentGameInfo.c = "";
							AppState.CurrentGameInfo.f = "";
							AppState.CurrentGameInfo.g = "";
						}
						AppState.kq = false;
						AppState.kr = false;
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}

	/// <summary>
	/// Event handler that runs AdvancePlayback and discards any exception.
	/// </summary>
	private void OnPlaybackTick(object sender, EventArgs e)
	{
		try
		{
			AdvancePlayback();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Returns at once when RuntimeFlags.e is set. Each call moves several frame counters one step.
	/// </summary>
	private void UpdateCursorState()
	{
		if (RuntimeFlags.e)
		{
			return;
		}
		int y = Cursor.Position.Y;
		int x = Cursor.Position.X;
		// AppState.u overrides BackupEnums.h, so the overlay is treated as inactive.
		bool overlayActive = BackupEnums.h;
		if (AppState.u)
		{
			overlayActive = false;
		}
		if (InputState.am && InputState.aw > 0)
		{
			InputState.aw = InputState.aw - 1;
		}
		if (InputState.bt > 0)
		{
			InputState.bt = InputState.bt - 1;
		}
		MediaPaths.co = MediaPaths.co + 1;
		// me flips between 0 and 1 each time co passes 300, so every 301 calls. After the first
		// block resets co, the second test fails on the same call.
		if (MediaPaths.co > 300 && AppState.me == 1)
		{
			MediaPaths.co = 0;
			AppState.me = 0;
		}
		if (MediaPaths.co > 300 && AppState.me == 0)
		{
			AppState.me = 1;
			MediaPaths.co = 0;
		}
		MediaPaths.cq = MediaPaths.cq + 1;
		int refreshLimit = 190;
		if (AppState.CurrentScreen != 400)
		{
			// refreshLimit drops from 190 to 110 for GameList entries with s "90348" or "90349"
			// and t "SET", when MediaPaths.ch is neither "" nor "NONE" and passes FileHelper.av.
			if ((StringCompare.a(GameList.i[AppState.ol].s, "90348", false) == 0 | StringCompare.a(GameList.i[AppState.ol].s, "90349", false) == 0) && StringCompare.a(GameList.i[AppState.ol].t, "SET", false) == 0 && StringCompare.a(MediaPaths.ch, "", false) != 0 & StringCompare.a(MediaPaths.ch, "NONE", false) != 0 && FileHelper.av(MediaPaths.ch))
			{
				refreshLimit = 110;
			}
			if (MediaPaths.cq > refreshLimit)
			{
				// On reaching the limit, those entries get mj = -1 and an empty aa. This test does
				// not include the FileHelper.av check.
				if ((StringCompare.a(GameList.i[AppState.ol].s, "90348", false) == 0 | StringCompare.a(GameList.i[AppState.ol].s, "90349", false) == 0) && StringCompare.a(GameList.i[AppState.ol].t, "SET", false) == 0 && StringCompare.a(MediaPaths.ch, "", false) != 0 & StringCompare.a(MediaPaths.ch, "NONE", false) != 0)
				{
					AppState.mj = -1;
					GameList.i[AppState.ol].aa = "";
				}
				MediaPaths.cq = 0;
			}
			MediaPaths.cp = MediaPaths.cp + 1;
			// Every 101 calls, cm moves from 1 to 2; other cm values are left alone.
			if (MediaPaths.cp > 100)
			{
				MediaPaths.cp = 0;
				if (MediaPaths.cm == 1)
				{
					MediaPaths.cm = 2;
				}
			}
			MediaPaths.cr = MediaPaths.cr + 1;
			// amu stays true for about 66 calls and false for about 501, alternating.
			if (MediaPaths.cr > 65 && amu)
			{
				amu = false;
				MediaPaths.cr = 0;
			}
			if (MediaPaths.cr > 500 && !amu)
			{
				amu = true;
				MediaPaths.cr = 0;
			}
		}
		InputState.cb = true;
		// auu cycles 0, 1, 2, 3, 4, 0, so the pointer block below runs on 2 of every 5 calls.
		if (auu > 3)
		{
			auu = 0;
			InputState.cb = true;
		}
		else
		{
			auu = auu + 1;
		}
		if (!InputState.MouseHeld)
		{
			InputState.cb = true;
		}
		// A negative tj delays command handling. From -3, the calls give -2, -1 and 0, clearing
		// Command each time, and processing starts on the fourth call.
		if (AppState.tj > -1)
		{
			AppState.tj = 0;
			// After a read with cd at 0, cd climbs by 2 (2, 4, ..., 16). The pending command is
			// read again only at 16, eight calls later.
			if (InputState.cd == 0 || InputState.cd >= 15)
			{
				InputState.Command = InputState.PendingCommand;
				if (StringCompare.a(InputState.Command, "", false) != 0)
				{
					InputState.cg = true;
					// A repeat of the previous command sets cj at once, unless bw, ci or bv is
					// set. In that case it waits until cd reaches 15 or more. A different command
					// clears ck.
					if (StringCompare.a(InputState.bd, InputState.Command, false) == 0)
					{
						if (InputState.bw || InputState.ci || InputState.bv)
						{
							if (InputState.cd >= 15)
							{
								InputState.cj = true;
							}
						}
						else
						{
							InputState.cj = true;
						}
					}
					else
					{
						InputState.ck = false;
					}
				}
				else
				{
					InputState.ck = false;
				}
			}
			InputState.bd = InputState.PendingCommand;
			if (InputState.cd == 0 || InputState.cd < 15)
			{
				InputState.cd += 2;
			}
			// ce climbs by 2 up to 16; from then on every call clears ck.
			if (InputState.ce < 15)
			{
				InputState.ce += 2;
			}
			else
			{
				InputState.ck = false;
			}
		}
		else
		{
			InputState.Command = "";
			AppState.tj = AppState.tj + 1;
		}
		// A command that was read and marked ready is consumed here so it is not read again.
		if (InputState.CommandReady && InputState.cg)
		{
			InputState.PendingCommand = "";
			InputState.CommandReady = false;
			InputState.cg = false;
		}
		if (!InputState.ax && !AppState.mk && !InputState.bop && (auu == 0 || auu == 2) && AppState.eg)
		{
			InputState.bm = x;
			InputState.bn = y;
			// Movement is measured against the position saved at the end of the previous pass.
			// Each pending bo count swallows one movement without showing the cursor.
			if (InputState.bm != InputState.bk || InputState.bn != InputState.bl)
			{
				if (InputState.bo > 0)
				{
					InputState.bo = InputState.bo - 1;
					InputState.bk = InputState.bm;
					InputState.bl = InputState.bn;
					return;
				}
				AppState.nv = 0;
				CursorIdleState.e = 0;
				if (InputState.InputMode == 0)
				{
					if (!ProcessLauncher.g())
					{
						Cursor.Show();
					}
					InputState.InputMode = 1;
					// rt is 255 on screen 30, or on 400 when BackgroundSlots.j is not "VIDEO", and
					// 0 otherwise.
					AppState.PointerFade = amc - 1;
					if (AppState.CurrentScreen == 30 || (AppState.CurrentScreen == 400 && StringCompare.a(BackgroundSlots.j, "VIDEO", false) != 0))
					{
						AppState.rt = 255;
					}
					else
					{
						AppState.rt = 0;
					}
				}
			}
			else
			{
				// offset is measured from y, or from x when ft is set, and shifted by half of rz
				// when sa is set. In windowed mode it is y minus Top and @is instead.
				int offset = y;
				if (AppState.ft)
				{
					offset = (AppState.fx ? x : (AppState.ScreenHeight - x));
				}
				if (AppState.sa)
				{
					offset -= Convert.ToInt32(AppState.rz / 2.0);
				}
				if (AppState.Windowed)
				{
					offset = y;
					offset = offset - Top - AppState.@is;
				}
				// A still pointer inside the top band keeps the cursor shown. With il 40 and hw
				// 1.0, the band is offsets 0 to 57.
				if (AppState.il > 0 && !overlayActive && AppState.jk == 3 && (double)offset < (double)AppState.il + 18.0 * AppState.hw && offset >= 0 && !InputState.am)
				{
					CursorIdleState.e = 0;
					if (InputState.InputMode == 0)
					{
						if (!ProcessLauncher.g())
						{
							Cursor.Show();
						}
						InputState.InputMode = 1;
						AppState.PointerFade = amc - 1;
					}
				}
				else
				{
					CursorIdleState.e = CursorIdleState.e + 1;
					if (InputState.InputMode == 1)
					{
						// The cursor hides only when the idle count equals exactly 40, or 80 when
						// am is set. Counting runs on 2 of 5 calls, so 40 idle checks span about
						// 100 calls.
						if (((CursorIdleState.e == 40 && !InputState.am) || (CursorIdleState.e == 80 && InputState.am)) && (AppState.CurrentScreen != 30 || EmulatorConfig.CurrentIndex != 600) && (!InputState.am || (AppState.CurrentScreen == 400 && StringCompare.a(BackgroundSlots.j, "VIDEO", false) != 0) || AppState.ao))
						{
							if (!ProcessLauncher.g())
							{
								Cursor.Hide();
							}
							InputState.InputMode = 0;
						}
					}
					if (!InputState.am)
					{
						// Clamping to 61 or 101 moves past the exact thresholds, so hiding happens
						// once per idle period until movement resets the count.
						if (CursorIdleState.e > 40)
						{
							CursorIdleState.e = 61;
						}
					}
					else if (CursorIdleState.e > 80)
					{
						CursorIdleState.e = 101;
					}
				}
			}
			InputState.bk = x;
			InputState.bl = y;
		}
	}

	/// <summary>
	/// Event handler that runs UpdateCursorState and discards any exception.
	/// </summary>
	private void OnCursorTick(object sender, EventArgs e)
	{
		try
		{
			UpdateCursorState();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Does nothing on screen 400 or while ans IsAlive.
	/// </summary>
	private void UpdateDisplayState()
	{
		if (AppState.CurrentScreen != 400 && (ans == null || !ans.IsAlive))
		{
			if (!AppState.tp && StringCompare.a(LcdState.blq.d, AppState.CurrentGameInfo.d, false) != 0 && AppState.CurrentScreen != 30 && AppState.CurrentScreen != 400)
			{
				// auv counts changes of CurrentGameInfo.d. Only every fifth change is written to
				// the LCD registry key, while LcdState.blq.d follows every change.
				auv++;
				if (auv == 5)
				{
					AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, "Software\\RalveRix\\LCD", "fps", (object)AppState.CurrentGameInfo.d, false);
					auv = 0;
				}
				LcdState.blq.d = AppState.CurrentGameInfo.d;
			}
			if (AppState.CurrentScreen != 700 && AppState.CurrentScreen != 2000)
			{
				// On screen 30, al(false) is skipped when the GameList entry's d matches either of
				// two address fragments through StringUtil.af, or when CurrentIndex is 501, 503 or
				// 505. It is also skipped when CurrentIndex is outside AppState.ll or that entry's
				// c is set. The range test comes before AppState.ll is indexed.
				if (AppState.CurrentScreen != 30 || (StringUtil.af(StringUtil.aj(GameList.i[AppState.ol].d), "https://online.ralverix.com/youtubefullscreen_4.aspx") <= 0 && StringUtil.af(StringUtil.aj(GameList.i[AppState.ol].d), "hulu.com") <= 0 && !((EmulatorConfig.CurrentIndex == 501) | (EmulatorConfig.CurrentIndex == 503) | (EmulatorConfig.CurrentIndex == 505)) && !(EmulatorConfig.CurrentIndex < 0 | EmulatorConfig.CurrentIndex > StringUtil.bj(AppState.ll)) && !AppState.ll[EmulatorConfig.CurrentIndex].c))
				{
					if (!azj)
					{
						al(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Event handler that runs UpdateDisplayState and discards any exception.
	/// </summary>
	private void OnDisplayTick(object sender, EventArgs e)
	{
		try
		{
			UpdateDisplayState();
		}
		catch (Exception)
		{
		}
	}

	private void FadeVolume()
	{
		// Overflow in the checked block throws, and OnVolumeFadeTick catches it.
		checked
		{
			// ro flips on every call.
			if (AppState.ro)
			{
				AppState.ro = false;
			}
			else
			{
				AppState.ro = true;
			}
			// oe at 6 means the fade-down has ended, so the level is left unchanged.
			if (AppState.oe != 6)
			{
				qa();
				// step is d divided by 9 and rounded, with a minimum of 1. For d = 100 it is 11,
				// and for d = 4 it is 0.44, which is raised to 1.
				int step = Convert.ToInt32(SoundPlayer.d / 9.0);
				if (step < 1)
				{
					step = 1;
				}
				if (AppState.oe == 0)
				{
					// From 100 in steps of 11, g reaches 1 and then -10 on the tenth call. oe then
					// becomes 6 and both AppState.dp and SoundPlayer.i go to DialogHelper.hk.
					if (SoundPlayer.g > 0)
					{
						SoundPlayer.g -= step;
						try
						{
							DialogHelper.df(DialogHelper.MediaVolumeTarget.e, SoundPlayer.g);
						}
						catch (Exception)
						{
						}
					}
					if (SoundPlayer.g <= 0 && AppState.oe != 6)
					{
						AppState.oe = 6;
						try
						{
							if (AppState.dp != 0)
							{
								DialogHelper.hk(AppState.dp);
							}
							if (SoundPlayer.i != 0)
							{
								DialogHelper.hk(SoundPlayer.i);
							}
						}
						catch (Exception)
						{
						}
					}
				}
				if (AppState.oe == 1 || AppState.oe == 4)
				{
					if (AppState.oe == 1)
					{
						Playlist.o = false;
					}
					// Runs once per fade-up, on the call that moves oe from 1 to 4.
					if (SoundPlayer.g >= 0 && AppState.oe != 4)
					{
						AppState.oe = 4;
						if ((StringCompare.a(ContextSelection.e, "", false) != 0 & StringCompare.a(ContextSelection.f, "", false) != 0) && AppState.dp != 0 && DialogHelper.hf(AppState.dp) != DialogHelper.MediaHandleState.b)
						{
							// LoadMedia sits between TryStartWorker and StopWorker. oe is set to 4
							// again afterwards so the fade-up continues on later calls.
							TryStartWorker();
							LoadMedia(ContextSelection.f, true, true);
							StopWorker();
							AppState.oe = 4;
						}
						if (AppState.dp != 0 && DialogHelper.hf(AppState.dp) != DialogHelper.MediaHandleState.b && AppState.rq)
						{
							DialogHelper.hl(AppState.dp, Convert.ToInt32(false));
						}
						if (SoundPlayer.i != 0 && DialogHelper.hf(AppState.dp) != DialogHelper.MediaHandleState.b)
						{
							DialogHelper.hl(SoundPlayer.i, Convert.ToInt32(false));
						}
					}
					// Rising from 0 by 11 reaches 110, which can overshoot d.
					if (SoundPlayer.g < SoundPlayer.d)
					{
						SoundPlayer.g += step;
						try
						{
							DialogHelper.df(DialogHelper.MediaVolumeTarget.e, SoundPlayer.g);
						}
						catch (Exception)
						{
						}
					}
					// Once g reaches d, oe becomes 3 and d itself is passed to DialogHelper.df, so
					// any overshoot in g is not applied.
					if (SoundPlayer.g >= SoundPlayer.d && AppState.oe != 3)
					{
						AppState.oe = 3;
						try
						{
							DialogHelper.df(DialogHelper.MediaVolumeTarget.e, SoundPlayer.d);
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Event handler that runs FadeVolume and discards any exception, including overflow from its
	/// checked block.
	/// </summary>
	private void OnVolumeFadeTick(object sender, EventArgs e)
	{
		try
		{
			FadeVolume();
		}
		catch (Exception)
		{
		}
	}
}
