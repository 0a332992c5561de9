/*
 * Chooses and draws a media preview for the selected game-list entry. GetVideoPath turns the
 * entry's p value into a list key. It then builds or reuses a shuffled list of up to 18 video or
 * image names for that key, stored in ConfigStore section "VideoLists" and in the parallel
 * MediaPaths.@as and MediaPaths.at caches. A per-key registry counter picks the next name.
 * Building runs nz and ob, so many AppState, MediaPaths and SoundPlayer fields are snapshotted
 * first and written back after both success and failure. DrawVideoPreview either tears down
 * BackgroundSlots.o and DisplayInfo.el or sizes the alu rectangle to the media, advances playback,
 * fades in through AppState.at and draws.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public partial class MainForm : Form
{
	private void UpdateBiaState(bool value)
	{
		if (!(MediaPaths.bia))
		{
			if ((AppState.dy))
			{
				return;
			}
		}
	}

	/// <summary>
	/// Returns a path, an unchanged stored entry, or "" when anything is missing or fails; the
	/// outer catch swallows every exception and falls through to the final "".
	/// </summary>
	private string GetVideoPath()
	{
		bool hasParentMarker = false;
		bool refreshMostPlayed = false, refreshFavourites = false;

		string mp4Ext = ".mp4";
		string flvExt = ".flv";
		string avsExt = ".avs";

		try
		{
			if (AppState.ListCount == 0)
			{
				return "";
			}

			string listKey = GameList.i[AppState.ol].p;

			// Whether StringUtil.af finds '=' in the raw key is recorded before the key is
			// rewritten, and such keys get a "---" suffix afterwards.
			if (StringUtil.af(listKey, "=") > 0)
				hasParentMarker = true;

			// The key passes through StringUtil.ar with the pairs "-"/"", "|"/"", "_"/"",
			// "2"/"two", "4"/"four", "["/"", "]"/"", then FileHelper.g and ProcessLauncher.c. The
			// result names the ConfigStore values, registry values and cache slot, so changing
			// this chain stops earlier stored lists and counters from being found.
			listKey = ProcessLauncher.c(FileHelper.g(StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ar(StringUtil.ar(listKey, "-", ""), "|", ""), "_", ""), "2", "two"), "4", "four"), "[", ""), "]", "")));

			if ((hasParentMarker))
			{
				// The "---" suffix makes the key eligible for the snap refresh counter below.
				listKey = listKey + "---";
			}

			if (StringCompare.a(listKey, "", false) == 0)
			{
				return "";
			}

			string videoFolder = MediaPaths.bx;

			// MediaPaths.cv is used only when bx is empty.
			if (StringCompare.a(MediaPaths.bx, "", false) == 0) videoFolder = MediaPaths.cv;

			// With no folder at all, only keys that still contain '=' go on; the others have
			// nowhere to probe.
			if (StringCompare.a(videoFolder, "", false) == 0 && StringUtil.af(listKey, "=") <= 0)
			{
				return "";
			}

			bool cached = false;
			string[] entries = new string[] { "" };

			// MediaPaths.@as holds keys and MediaPaths.at holds split lists at the same index,
			// because both are appended together after a build. The loop has no break, so if a key
			// appears twice the later slot wins.
			for (int lastCached = MediaPaths.@as.Count - 1, cacheIndex = 0; cacheIndex <= lastCached; cacheIndex++)
			{
				if ((StringCompare.a(listKey, MediaPaths.@as[cacheIndex].ToString(), false) == 0))
				{
					entries = (string[])(MediaPaths.at[cacheIndex]);
					cached = true;
				}
			}

			// A miss is handled under AppState.l, so callers that lock it do not build or append
			// to the shared caches at the same time.
			if (cached == false)
			{
				lock (AppState.l)
				{
					// Keys without "--" need gamelist.txt to pass FileHelper.al; keys with it may
					// continue without.
					if (StringUtil.af(listKey, "--") <= 0)
					{
						if (FileHelper.al(AppState.AppPath + @"\DATA\gamelist.txt") == false)
						{
							return "";
						}
					}

					// The saved timestamp string is compared with lastModified below, and any
					// difference forces a rebuild.
					string savedModified = AppState.ConfigStore.a("VideoLists", "MAMEVideoLists_LastModifiedList_" + listKey, "");

					GameListReader reader;
					// When gamelist.txt is absent a fixed default date is used, so after the first
					// build its string stays constant and only the other triggers can force a
					// rebuild.
					DateTime lastModified = new DateTime(2000, 1, 1);

					if (FileHelper.al(AppState.AppPath + @"\DATA\gamelist.txt") == true)
					{
						reader = new GameListReader(StringUtil.ar(AppState.AppPath + @"\DATA\gamelist.txt", @"\", Logger.bqg));
						lastModified = TruncateToMinute(reader.cgi());
					}

					// The Reset221 flag is read with a default of true and cleared at the start of
					// each rebuild, so a key with no stored flag is rebuilt once.
					bool resetNeeded = AppState.ConfigStore.a("VideoLists", "MAMEVideoLists_Reset221_" + listKey, true);
					bool refreshSnaps = false;
					// Snap counter for "---" keys. A read of -1 (nothing stored) or a value above
					// 7 triggers a refresh and stores 1; otherwise the value is incremented.
					// Stored 1 through 7 give 2 through 8 with no refresh, and stored 8 refreshes,
					// so every eighth uncached lookup refreshes.
					if (StringUtil.af(listKey, "---") > 0)
					{
						int snapCounter = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "RefreshDatabaseSnaps_" + listKey, -1);
						if (snapCounter > 7 || snapCounter == -1)
						{
							refreshSnaps = true;
							snapCounter = 0;
						}
						snapCounter = snapCounter + 1;
						AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "RefreshDatabaseSnaps_" + listKey, snapCounter, false);
					}

					if (StringCompare.a(StringUtil.aj(listKey), "most", false) == 0)
					{
						// Same scheme with a limit of 11: every twelfth uncached lookup of a key
						// whose aj form equals "most" refreshes.
						int mostPlayedCounter = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "RefreshMostPlayed_" + listKey, -1);
						if (mostPlayedCounter > 11 || mostPlayedCounter == -1)
						{
							refreshMostPlayed = true;
							mostPlayedCounter = 0;
						}
						mostPlayedCounter = mostPlayedCounter + 1;
						AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "RefreshMostPlayed_" + listKey, mostPlayedCounter, false);
					}

					if (StringCompare.a(StringUtil.aj(listKey), "mamef", false) == 0)
					{
						// Same twelve-step scheme for keys whose aj form equals "mamef".
						int favouritesCounter = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "RefreshFavs_" + listKey, -1);
						if (favouritesCounter > 11 || favouritesCounter == -1)
						{
							refreshFavourites = true;
							favouritesCounter = 0;
						}
						favouritesCounter = favouritesCounter + 1;
						AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "RefreshFavs_" + listKey, favouritesCounter, false);
					}

					// The operands are joined with | so all of them are evaluated; a rebuild runs
					// when any counter fired, the list file time changed, or the reset flag is
					// still set.
					if (((refreshSnaps | refreshMostPlayed | refreshFavourites) | StringCompare.a(lastModified.ToString(), savedModified, false) != 0 | resetNeeded))
					{

						// Both markers are written before the build, so a build that fails in nz
						// or ob is not retried until a counter fires or the gamelist.txt time
						// changes.
						AppState.ConfigStore.b("VideoLists", "MAMEVideoLists_Reset221_" + listKey, false);
						AppState.ConfigStore.b("VideoLists", "MAMEVideoLists_LastModifiedList_" + listKey, lastModified.ToString());

						// Snapshot of the state written back by both catch blocks and the final
						// restore; a field added to one of these three restore sequences must also
						// be added to the other two and captured here.
						bool savedLt = AppState.lt, savedLv = AppState.lv, savedQd = AppState.qd;
						string savedVideo = MediaPaths.ch;
						int savedHs = AppState.hs, savedNk = AppState.nk, savedCount = AppState.ListCount, savedIndex = AppState.ol, savedSystem = AppState.CurrentScreen;
						bool savedSound = SoundPlayer.c;
						string savedOw = AppState.MediaType;
						int savedPs = AppState.ps;
						AppState.ps = 2;
						BackupEnums.BakSelected savedJd = AppState.BackgroundSource, savedJh = AppState.jh;

						SoundPlayer.c = false;

						AppState.it = true;
						// Indices 0 through savedCount are copied into an array five slots longer;
						// every restore allocates StringUtil.bj(savedList)+1 slots and copies the
						// same savedCount+1 entries back.
						GameList.GameEntry[] savedList = new GameList.GameEntry[savedCount + 5 + 1];
						Array.Copy(GameList.i, savedList, savedCount + 1);
						AppState.mm = true;

						// For MAMENET, MAME or MAMEAll entries, the current slot is rewritten as
						// the MAMEAll list entry and CurrentScreen set to 8 before nz and ob run;
						// restoring from savedList replaces GameList.i afterwards.
						if ((StringCompare.a(GameList.i[AppState.ol].d, "MAMENET", false) == 0 | StringCompare.a(GameList.i[AppState.ol].d, "MAME", false) == 0 | StringCompare.a(GameList.i[AppState.ol].d, "MAMEAll", false) == 0))
						{
							GameList.i[AppState.ol].d = "MAMEAll";
							GameList.i[AppState.ol].p = "-|-MAMEALL-|-";
							GameList.i[AppState.ol].s = "90345";
							GameList.i[AppState.ol].z = "ISLIST";
							AppState.CurrentScreen = 8;
						}

						try
						{
							// If nz throws, the whole snapshot is restored, StopWorker runs and ""
							// is returned; a failing ob gets the same sequence.
							nz(true);
						}
						catch
						{
							AppState.te = true;
							AppState.th = true;
							AppState.tg = true;
							AppState.mm = false;
							MediaPaths.ap = false;
							GameList.ClearGameList();

							GameList.i = new GameList.GameEntry[StringUtil.bj(savedList) + 1];
							Array.Copy(savedList, GameList.i, savedCount + 1);
							AppState.ps = savedPs;
							AppState.ListCount = savedCount;
							AppState.ol = savedIndex;
							AppState.nk = savedNk;
							AppState.CurrentScreen = savedSystem;
							SoundPlayer.c = savedSound;
							AppState.MediaType = savedOw;
							AppState.BackgroundSource = savedJd; AppState.jh = savedJh;
							AppState.qd = savedQd;
							MediaPaths.ch = savedVideo;
							AppState.lt = savedLt;
							AppState.lv = savedLv;
							AppState.hs = savedHs;

							AppState.mm = false;

							StopWorker();
							return "";
						}

						AppState.th = true;

						try
						{
							ob(true, true, true);
						}
						catch
						{
							AppState.te = true;
							AppState.th = true;
							AppState.tg = true;
							AppState.mm = false;
							MediaPaths.ap = false;
							GameList.ClearGameList();

							GameList.i = new GameList.GameEntry[StringUtil.bj(savedList) + 1];
							Array.Copy(savedList, GameList.i, savedCount + 1);
							AppState.ps = savedPs;
							AppState.ListCount = savedCount;
							AppState.ol = savedIndex;
							AppState.nk = savedNk;
							AppState.CurrentScreen = savedSystem;
							SoundPlayer.c = savedSound;
							AppState.MediaType = savedOw;
							AppState.BackgroundSource = savedJd;
							AppState.jh = savedJh;
							AppState.qd = savedQd;
							AppState.hs = savedHs;
							MediaPaths.ch = savedVideo;
							AppState.lt = savedLt;
							AppState.lv = savedLv;

							StopWorker();
							return "";
						}

						string joined = "";

						ArrayList found = new ArrayList();

						// Scanning needs a non-empty d on entry 1 after the build, and is bounded
						// by the smaller of ListCount and StringUtil.bj(GameList.i).
						if (AppState.ListCount > 0 & StringCompare.a(GameList.i[1].d, "", false) != 0)
						{
							int entryCount = AppState.ListCount;
							if (entryCount > StringUtil.bj(GameList.i))
							{
								entryCount = StringUtil.bj(GameList.i);
							}

							for (int lastEntry = entryCount, position = 1; position <= lastEntry; position++)
							{

								// Collection stops at 18 items or past position 200, whichever
								// comes first.
								if (found.Count > 17 || position > 200)
								{
									break;
								}

								// mamef, most and snap-refresh keys ask FileHelper.d for each
								// entry's media instead of probing videoFolder. An emulator index
								// outside Emulators ends the whole scan, and entries whose
								// emulator has k set are skipped.
								if (StringCompare.a(StringUtil.aj(listKey), "mamef", false) == 0 || StringCompare.a(StringUtil.aj(listKey), "most", false) == 0 || refreshSnaps)
								{
									if (position > StringUtil.bj(GameList.i))
									{
										break;
									}

									try
									{
										if (GameList.i[position].u < 0 || GameList.i[position].u > StringUtil.bj(EmulatorConfig.Emulators)) break;

										if (EmulatorConfig.Emulators[GameList.i[position].u].k == false)
										{
											// MediaPaths.ch and bk are saved, ch is cleared for
											// the lookup, and both are put back after each lookup.
											string previousVideo = MediaPaths.ch;
											bool previousBk = MediaPaths.bk;
											MediaPaths.ch = "";

											string media = "";
											try
											{
												bool flagA = false, flagB = false, flagC = false, flagD = false, flagE = false;
												media = FileHelper.d(GameList.i[position], ref flagA, ref flagB, ref flagC, ref flagD, ref flagE, false, false, AppState.CurrentScreen, false, false, false, true, false, false, false, 0, true);
											}
											catch
											{
											}

											// Only non-empty results accepted by FileHelper.aw are
											// kept, stored exactly as FileHelper.d returned them.
											if (StringCompare.a(media, "", false) != 0 && FileHelper.aw(media) == true)
											{
												found.Add(media);
											}
											MediaPaths.ch = previousVideo;
											MediaPaths.bk = previousBk;
										}
									}
									catch
									{
									}

								}
								else
								{
									try
									{
										// Other keys probe videoFolder for the entry's d name with
										// .avi, .flv, .mp4 and .avs in that order, then the o name
										// the same way. Only the first hit per entry is kept, as a
										// bare file name.
										if (FileHelper.al(videoFolder + @"\" + GameList.i[position].d + ".avi") == true)
										{
											found.Add(GameList.i[position].d + ".avi");
										}
										else if (FileHelper.al(videoFolder + @"\" + GameList.i[position].d + flvExt) == true)
										{
											found.Add(GameList.i[position].d + flvExt);
										}
										else if (FileHelper.al(videoFolder + @"\" + GameList.i[position].d + mp4Ext) == true)
										{
											found.Add(GameList.i[position].d + mp4Ext);
										}
										else if (FileHelper.al(videoFolder + @"\" + GameList.i[position].d + avsExt) == true)
										{
											found.Add(GameList.i[position].d + avsExt);
										}
										else if (StringCompare.a(GameList.i[position].o, "", false) != 0)
										{
											if (FileHelper.al(videoFolder + @"\" + GameList.i[position].o + ".avi") == true)
											{
												found.Add(GameList.i[position].o + ".avi");
											}
											else if (FileHelper.al(videoFolder + @"\" + GameList.i[position].o + flvExt) == true)
											{
												found.Add(GameList.i[position].o + flvExt);
											}
											else if (FileHelper.al(videoFolder + @"\" + GameList.i[position].o + mp4Ext) == true)
											{
												found.Add(GameList.i[position].o + mp4Ext);
											}
											else if (FileHelper.al(videoFolder + @"\" + GameList.i[position].o + avsExt) == true)
											{
												found.Add(GameList.i[position].o + avsExt);
											}
										}
									}
									catch
									{
									}
								}
							}

							// With no videos found, a second pass of the same shape collects .png
							// or .jpg images under the same 18-item and 200-position caps. Here an
							// out-of-range emulator index skips the entry rather than ending the
							// scan.
							if (found.Count == 0)
							{
								for (int lastImage = entryCount, imagePosition = 1; imagePosition <= lastImage; imagePosition++)
								{
									if (found.Count > 17 || imagePosition > 200)
									{
										break;
									}

									if (StringCompare.a(StringUtil.aj(listKey), "mamef", false) == 0 || StringCompare.a(StringUtil.aj(listKey), "most", false) == 0 || refreshSnaps)
									{
										try
										{
											if (GameList.i[imagePosition].u >= 0 && GameList.i[imagePosition].u <= StringUtil.bj(EmulatorConfig.Emulators))
											{
												if (EmulatorConfig.Emulators[GameList.i[imagePosition].u].k == false)
												{
													string previousVideo = MediaPaths.ch;
													bool previousBk = MediaPaths.bk;
													MediaPaths.ch = "";

													string image = "";
													try
													{
														bool flagA = false, flagB = false, flagC = false, flagD = false, flagE = false;
														// The arguments differ from the video pass (seventh
														// true, thirteenth false), and results are kept by
														// extension alone, without the FileHelper.aw check.
														image = FileHelper.d(GameList.i[imagePosition], ref flagA, ref flagB, ref flagC, ref flagD, ref flagE, true, false, AppState.CurrentScreen, false, false, false, false, false, false, false, 0, true);
													}
													catch
													{
													}

													if (StringCompare.a(image, "", false) != 0)
													{
														if (StringCompare.a(StringUtil.aj(Path.GetExtension(image)), ".png", false) == 0 || StringCompare.a(StringUtil.aj(Path.GetExtension(image)), ".jpg", false) == 0)
														{
															found.Add(image);
														}
													}
													MediaPaths.ch = previousVideo;
													MediaPaths.bk = previousBk;
												}
											}
										}
										catch
										{
										}
									}
									else
									{
										try
										{
											// Folder probe for images: the d name with .png then
											// .jpg, then the o name in the same order.
											if (FileHelper.al(videoFolder + @"\" + GameList.i[imagePosition].d + ".png") == true)
											{
												found.Add(GameList.i[imagePosition].d + ".png");
											}
											else
											{
												if (FileHelper.al(videoFolder + @"\" + GameList.i[imagePosition].d + ".jpg") == true)
												{
													found.Add(GameList.i[imagePosition].d + ".jpg");
												}
												else
												{
													if (StringCompare.a(GameList.i[imagePosition].o, "", false) != 0)
													{
														if (FileHelper.al(videoFolder + @"\" + GameList.i[imagePosition].o + ".png") == true)
														{
															found.Add(GameList.i[imagePosition].o + ".png");
														}
														else
														{
															if (FileHelper.al(videoFolder + @"\" + GameList.i[imagePosition].o + ".jpg") == true)
																found.Add(GameList.i[imagePosition].o + ".jpg");
														}
													}
												}
											}
										}
										catch
										{
										}
									}
								}
							}
						}

						try
						{
							// Each position is swapped with index Convert.ToInt32(StringUtil.bb()
							// * (Count - 1)), but only when that index lies strictly between 0 and
							// Count-1. With two items no index qualifies, so the order stays; with
							// five, only 1, 2 and 3 can be targets.
							if (found.Count > 1)
							{
								for (int lastShuffle = found.Count - 1, shuffleIndex = 0; shuffleIndex <= lastShuffle; shuffleIndex++)
								{

									string current = found[shuffleIndex].ToString();
									int swapIndex = System.Convert.ToInt32(StringUtil.bb() * (found.Count - 1));
									if (swapIndex < found.Count - 1 & swapIndex > 0)
									{
										found[shuffleIndex] = found[swapIndex];
										found[swapIndex] = current;
									}
								}
							}

							// Items are joined with "|", the same character used to split the
							// stored value on reading, so an item containing it would be split in
							// two.
							for (int lastJoin = found.Count - 1, joinIndex = 0; joinIndex <= lastJoin; joinIndex++)
							{

								if (StringCompare.a(joined, "", false) != 0)
								{
									joined = joined + "|";
								}
								joined = joined + found[joinIndex].ToString();
							}
						}
						catch
						{
						}

						// The joined list is stored even when empty, so an empty result is kept
						// until a later trigger rebuilds it.
						AppState.ConfigStore.b("VideoLists", "MAMEVideoLists_List_" + listKey, joined);

						// Final restore, identical to the catch blocks: te, th and tg set, mm and
						// MediaPaths.ap cleared, the list cleared and rebuilt from savedList, then
						// the snapshot written back.
						AppState.te = true;
						AppState.th = true;
						AppState.tg = true;
						AppState.mm = false;
						MediaPaths.ap = false;
						GameList.ClearGameList();

						GameList.i = new GameList.GameEntry[StringUtil.bj(savedList) + 1];

						Array.Copy(savedList, GameList.i, savedCount + 1);

						AppState.ps = savedPs;
						AppState.ListCount = savedCount;
						AppState.ol = savedIndex;
						AppState.nk = savedNk;
						AppState.CurrentScreen = savedSystem;
						SoundPlayer.c = savedSound;
						AppState.MediaType = savedOw;
						AppState.BackgroundSource = savedJd;
						AppState.jh = savedJh;
						AppState.qd = savedQd;
						AppState.hs = savedHs;
						MediaPaths.ch = savedVideo;
						AppState.lt = savedLt;
						AppState.lv = savedLv;
					}

					// Runs on every cache miss, with or without a build: the stored string is
					// split on "|" and appended to both caches together, keeping their indices
					// aligned.
					entries = StringUtil.av(AppState.ConfigStore.a("VideoLists", "MAMEVideoLists_List_" + listKey, @""), "|");
					MediaPaths.at.Add(entries);
					MediaPaths.@as.Add(listKey);
					StopWorker();
				}
			}

			// Entries exist when StringUtil.bj reports more than zero or the first entry is
			// non-empty; a single empty string means nothing to show.
			if (StringUtil.bj(entries) > 0 | StringCompare.a(entries[0], "", false) != 0)
			{
				// CurrentVideo_ in the registry keeps the position across calls and runs. It is
				// read (default -1), incremented, wrapped to 0 once past StringUtil.bj(entries),
				// and written back before use; a stored 2 with bj of 2 gives index 0 next.
				int currentVideo = AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "CurrentVideo_" + listKey, -1);

				currentVideo = currentVideo + 1;
				if (currentVideo > StringUtil.bj(entries))
				{
					currentVideo = 0;
				}
				AppState.RegistryUtil.a(RegistryRoots.RegistryHive.a, @"Software\RalveRix", "CurrentVideo_" + listKey, currentVideo, false);

				// An empty entry returns "", but the counter has already advanced, so the next
				// call moves on.
				if (StringCompare.a(entries[currentVideo], "", false) == 0)
				{
					return "";
				}

				// For most and mamef keys, and keys whose af result for "--" is above 1, entries
				// containing Logger.bqg are returned unchanged and others get videoFolder plus
				// Logger.bqg in front. Entries whose ai length is 4 or less give "".
				if ((StringCompare.a(StringUtil.aj(listKey), "most", false) == 0 | StringCompare.a(StringUtil.aj(listKey), "mamef", false) == 0) || StringUtil.af(listKey, "--") > 1)
				{

					if (StringUtil.ai(entries[currentVideo]) > 4 & StringUtil.af(entries[currentVideo], Logger.bqg) > 0)
					{
						// An entry whose StringUtil.@as(…, 4) tail matches .jpg or .png sets
						// MediaPaths.cm to 1 and cp to 0, so the cm == 2 teardown in
						// DrawVideoPreview does not apply to it.
						if (StringCompare.a(StringUtil.@as(StringUtil.aj(entries[currentVideo]), 4), ".jpg", false) == 0 | StringCompare.a(StringUtil.@as(StringUtil.aj(entries[currentVideo]), 4), ".png", false) == 0)
						{
							MediaPaths.cm = 1; MediaPaths.cp = 0;
						}

						return entries[currentVideo];
					}
					else
					{
						if (StringUtil.ai(entries[currentVideo]) <= 4)
						{
							return "";
						}
						if (StringCompare.a(StringUtil.@as(StringUtil.aj(entries[currentVideo]), 4), ".jpg", false) == 0 | StringCompare.a(StringUtil.@as(StringUtil.aj(entries[currentVideo]), 4), ".png", false) == 0)
						{
							MediaPaths.cm = 1; MediaPaths.cp = 0;
						}
						return videoFolder + Logger.bqg + entries[currentVideo];
					}
				}
				else
				{
					// For all other keys, entries longer than four characters always get
					// videoFolder and Logger.bqg in front; shorter ones fall through to the final
					// "".
					if (StringUtil.ai(entries[currentVideo]) > 4)
					{
						if (StringCompare.a(StringUtil.@as(StringUtil.aj(entries[currentVideo]), 4), ".jpg", false) == 0 | StringCompare.a(StringUtil.@as(StringUtil.aj(entries[currentVideo]), 4), ".png", false) == 0)
						{
							MediaPaths.cm = 1; MediaPaths.cp = 0;
						}
						return videoFolder + Logger.bqg + entries[currentVideo];
					}
				}
			}
		}
		catch
		{

		}

		return "";
	}

	/// <summary>
	/// Sizes, advances and draws the preview held in BackgroundSlots.o and DisplayInfo.el into alu,
	/// or releases them when no preview applies. areaWidth is the width the box is centred within
	/// when AppState.lt is off.
	/// </summary>
	private void DrawVideoPreview(int areaWidth)
	{
		int lineHeight = 25;

		// With AppState.dz set, the line height follows the "W" entry of RuntimeFlags2.r instead
		// of the fixed 25.
		if (AppState.dz == true) lineHeight = RuntimeFlags2.r[StringUtil.s(@"W")].Height;

		// When MediaPaths.c was started (b non-zero) less than 10 ticks ago and is no longer
		// alive, this call only runs sk(9) and draws nothing.
		if (MediaPaths.c != null && MediaPaths.b != 0 && ReadTickCount() - MediaPaths.b < 10 && !MediaPaths.c.IsAlive)
		{
			sk(9);
			return;
		}

		// The rest runs only when MediaPaths.c is absent or finished, so this method leaves the
		// preview objects alone while it is alive.
		if (MediaPaths.c == null || MediaPaths.c.IsAlive == false)
		{

			// With no media path in ck, or on screen 30, the player and display objects are
			// released and ck cleared; the checks below still run afterwards.
			if (StringCompare.a(MediaPaths.ck, "", false) == 0 || AppState.CurrentScreen == 30)
			{
				if (BackgroundSlots.o != null)
				{
					try
					{
						BackgroundSlots.o.Dispose();
					}
					catch
					{
					}
				}

				BackgroundSlots.o = null;

				if (DisplayInfo.el != null)
				{
					DisplayInfo.a(ref DisplayInfo.el);
				}

				MediaPaths.ck = "";
			}

			// If your playing a stand alone handled tag for these systems
			if (AppState.CurrentScreen == 9 || AppState.CurrentScreen == 1002 || StringCompare.a(GameList.i[AppState.ol].s, "[DAPHNE]", false) == 0)
			{
				// When the directory of ch, compared lower-cased via Path.GetDirectoryName, equals
				// bz, the preview is released and nothing drawn. Other screens do the same for the
				// current emulator's ak folder, then for by.
				if ((StringCompare.a(MediaPaths.bz, "", false) != 0 && StringCompare.a(MediaPaths.ch, "", false) != 0) && StringCompare.a(MediaPaths.bz.ToLower(), Path.GetDirectoryName(MediaPaths.ch).ToLower(), false) == 0)
				{
					if (BackgroundSlots.o != null)
					{
						try
						{
							BackgroundSlots.o.Dispose();
						}
						catch
						{
						}
					}

					BackgroundSlots.o = null;

					if (DisplayInfo.el != null)
					{
						DisplayInfo.a(ref DisplayInfo.el);
					}
					MediaPaths.ck = "";
					return;
				}
			}
			else
			{
				// The emulator index is range-checked first: & evaluates both bounds, and && then
				// guards the array access.
				if (EmulatorConfig.CurrentIndex >= 0 & EmulatorConfig.CurrentIndex <= StringUtil.bj(EmulatorConfig.Emulators) && StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ak, "", false) != 0 && StringCompare.a(MediaPaths.ch, "", false) != 0 && StringCompare.a(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].ak.ToLower(), Path.GetDirectoryName(MediaPaths.ch).ToLower(), false) == 0)
				{
					if (BackgroundSlots.o != null)
					{
						try
						{
							BackgroundSlots.o.Dispose();
						}
						catch
						{
						}
						BackgroundSlots.o = null;
					}

					if (DisplayInfo.el != null)
					{
						DisplayInfo.a(ref DisplayInfo.el);
					}

					MediaPaths.ck = "";
					return;
				}
				else
				{
					if ((StringCompare.a(MediaPaths.by, "", false) != 0 & StringCompare.a(MediaPaths.ch, "", false) != 0) && StringCompare.a(MediaPaths.by.ToLower(), Path.GetDirectoryName(MediaPaths.ch).ToLower(), false) == 0)
					{
						if (BackgroundSlots.o != null)
						{
							try
							{
								BackgroundSlots.o.Dispose();
							}
							catch
							{
							}
							BackgroundSlots.o = null;
						}

						if (DisplayInfo.el != null)
						{
							DisplayInfo.a(ref DisplayInfo.el);
						}
						MediaPaths.ck = "";
						return;
					}
				}
			}

			// Text mode for screens 670 and 672: the entry's r field is drawn line by line instead
			// of media.
			if (AppState.dy && (AppState.CurrentScreen == 670 || AppState.CurrentScreen == 672) && StringCompare.a(GameList.i[AppState.ol].p, "", false) != 0)
			{

				// Nothing is drawn while AppState.bs is alive or finished less than 25 ticks ago,
				// nor unless bc is set and RuntimeFlags2.x and t are both 1.
				if ((AppState.bs != null && (AppState.bs.IsAlive || ReadTickCount() - AppState.bz < 25)) || (AppState.bc == false || RuntimeFlags2.x != 1 || RuntimeFlags2.t != 1))
				{
					return;
				}

				// With dy on and lt off, the box moves below its previous area plus one line
				// height; BackupEnums.h replaces it with the ac box, or ab when lt is set.
				if (AppState.dy && AppState.lt == false) alu.Y = alu.Y + lineHeight + alu.Height;

				if ((BackupEnums.h == true))
				{
					alu.Y = BackupEnums.bph.ac.Y;
					alu.X = BackupEnums.bph.ac.X;
					alu.Height = BackupEnums.bph.ac.Height;
					alu.Width = BackupEnums.bph.ac.Width;

					if ((AppState.lt == true))
					{
						alu.Y = BackupEnums.bph.ab.Y;
						alu.X = BackupEnums.bph.ab.X;
						alu.Height = BackupEnums.bph.ab.Height;
						alu.Width = BackupEnums.bph.ab.Width;
					}
				}

				string[] lines = StringUtil.av(GameList.i[AppState.ol].r, StringUtil.bsz);

				int lineY = alu.Y;
				int lineIndex = 0;

				foreach (string text in lines)
				{
					var line = text;

					if (StringCompare.a(line, "", false) != 0)
					{
						// Each pass replaces the line with StringUtil.ap(line, 1, ai - 1) until fo
						// reports a width within alu.Width; once ai reaches 1 the whole text
						// drawing stops.
						while (fo(line) > alu.Width)
						{
							if (StringUtil.ai(line) == 1 | StringCompare.a(line, "", false) == 0)
							{
								return;
							}
							line = StringUtil.ap(line, 1, StringUtil.ai(line) - 1);
						}

						if (lineY + RuntimeFlags2.r[StringUtil.s(@"W")].Height > lineY + alu.Height || (lineIndex == 0 & lineY + RuntimeFlags2.r[StringUtil.s(@"W")].Height + RuntimeFlags2.r[StringUtil.s(@"W")].Height > lineY + alu.Height) || (lineIndex == 3 & lineY + RuntimeFlags2.r[StringUtil.s(@"W")].Height + RuntimeFlags2.r[StringUtil.s(@"W")].Height > lineY + alu.Height) || (lineIndex == 0 & lineY + RuntimeFlags2.r[StringUtil.s(@"W")].Height + RuntimeFlags2.r[StringUtil.s(@"W")].Height > AppState.ScreenHeight) || (lineIndex == 3 & lineY + RuntimeFlags2.r[StringUtil.s(@"W")].Height + RuntimeFlags2.r[StringUtil.s(@"W")].Height > AppState.ScreenHeight))
						{
							return;
						}

						if (StringCompare.a(line, "", false) != 0)
						{
							ry(alu.X, lineY, line, false, 0, -1, (byte)(255), false);
						}
					}
					// Empty lines are not drawn but still advance lineY and lineIndex, so they
					// keep their spacing and count toward the index tests.
					lineY = lineY + RuntimeFlags2.r[StringUtil.s(@"W")].Height;
					lineIndex++;
				}
				return;
			}
			else
			{
				// Media mode needs el and either dy, RuntimeFlags2.d, or AppState.me equal to 0;
				// screen 229 is excluded inside.
				if (((AppState.dy || RuntimeFlags2.d) && !ReferenceEquals(DisplayInfo.el, null)) || (AppState.me == 0 && !ReferenceEquals(DisplayInfo.el, null)))
				{

					if (AppState.CurrentScreen != 229)
					{
						// dimen starts from the el.cbn size and switches to o.al() once o reports
						// ba() and buw for a ck accepted by FileHelper.aw.
						AspectRatio dimen = new AspectRatio();
						dimen.a(DisplayInfo.el.cbn.a());
						dimen.b(DisplayInfo.el.cbn.b());
						if ((FileHelper.aw(MediaPaths.ck) && BackgroundSlots.o != null && BackgroundSlots.o.ba() & BackgroundSlots.o.buw))
						{
							dimen.a(BackgroundSlots.o.al().Width);
							dimen.b(BackgroundSlots.o.al().Height);

							// Any ratio is forced to 4:3 through the 1.333333 factor. 640x480
							// keeps 480, and 240x320 keeps 320. 184x240 becomes 184x245, and when
							// ck is not in bx the next check makes it 184x138.
							if (dimen.b() < dimen.a()) dimen.b(System.Convert.ToInt32((dimen.a() / 1.333333)));
							if (dimen.b() > dimen.a()) dimen.b(System.Convert.ToInt32((dimen.a() * 1.333333)));

							// fix for 184x240 not being widescreen, leads into next fix
							if (BackgroundSlots.o.al().Width < 190 && dimen.b() > (dimen.a() * 1.1) && StringCompare.a(StringUtil.aj(Path.GetDirectoryName(MediaPaths.ck)), StringUtil.aj(MediaPaths.bx), false) != 0)
							{
								dimen.b(System.Convert.ToInt32((dimen.a() / 1.333333)));
							}

							if ((BackgroundSlots.o.al().Width == 184 && dimen.b() == 240))
							{
								dimen.b(System.Convert.ToInt32((dimen.a() / 1.333333)));
							}

						}


						// max_cx is the width keeping dimen's ratio at the height left below the
						// box (ScreenHeight minus lineHeight minus the alu bottom), less 9. With
						// 640x480, ScreenHeight 768, lineHeight 25 and bottom 300, 443 remains;
						// 640 / (480 / 443.0) ≈ 590.7 rounds to 591, giving 582.
						int max_cx = System.Convert.ToInt32((dimen.a() / ((double)(dimen.b()) / (double)(AppState.ScreenHeight - lineHeight - (alu.Y + alu.Height))))) - 9;
						// Without dy, or with lt, the height is measured from alu.Y instead and no
						// 9 is taken off.
						if ((AppState.dy == false || AppState.lt == true))
						{
							max_cx = System.Convert.ToInt32((dimen.a() / ((double)(dimen.b()) / (double)(AppState.ScreenHeight - lineHeight - alu.Y))));
						}

						// The box's position before moving is kept so the fallback height below is
						// measured from its old bottom.
						int previousY = alu.Y;
						int previousHeight = alu.Height;
						if (AppState.dy && AppState.lt == false) alu.Y = alu.Y + lineHeight + alu.Height;

						// A width above AppState.mf is clamped to mf with a matching height;
						// otherwise the width is max_cx and the height fills the rest of the
						// screen less 9.
						if (max_cx > AppState.mf)
						{
							alu.Height = System.Convert.ToInt32((dimen.b() / (dimen.a() / (double)AppState.mf)));
							alu.Width = System.Convert.ToInt32(AppState.mf);
						}
						else
						{
							alu.Width = max_cx;
							alu.Height = AppState.ScreenHeight - (previousY + previousHeight + lineHeight) - 9;
						}

						// RuntimeFlags2.d overrides both with a width of ScreenWidth/4.9 and a
						// matching height; 1920 gives 391.8, rounded to 392.
						if ((RuntimeFlags2.d == true))
						{
							alu.Height = System.Convert.ToInt32((dimen.b() / (dimen.a() / (AppState.ScreenWidth / 4.9))));
							alu.Width = System.Convert.ToInt32((AppState.ScreenWidth / 4.9));


						}

						else if ((AppState.dy == false || AppState.lt == true || (AppState.dy == true && BackupEnums.h == true)))
						{
							// Without BackupEnums.h the size is recomputed, with the height
							// measured from the moved alu.Y. With h it is fitted into ab (lt) or
							// ac: full box height if that width fits, else full box width and a
							// scaled height.
							if ((BackupEnums.h == false))
							{
								if (max_cx > AppState.mf)
								{
									alu.Height = System.Convert.ToInt32((dimen.b() / (dimen.a() / (double)AppState.mf)));
									alu.Width = System.Convert.ToInt32(AppState.mf);
								}
								else
								{
									alu.Width = max_cx;
									alu.Height = AppState.ScreenHeight - (alu.Y + lineHeight);
								}
							} else if ((AppState.lt == true))
							{
								max_cx = System.Convert.ToInt32(dimen.a() / ((double)(dimen.b()) / (double)BackupEnums.bph.ab.Height));
								if ((max_cx > BackupEnums.bph.ab.Width))
								{
									alu.Height = System.Convert.ToInt32((dimen.b() / ((double)(dimen.a()) / (double)BackupEnums.bph.ab.Width)));
									alu.Width = BackupEnums.bph.ab.Width;
								}
								else
								{
									alu.Width = max_cx;
									alu.Height = BackupEnums.bph.ab.Height;
								}
							}
							else
							{
								max_cx = System.Convert.ToInt32((dimen.a() / ((double)(dimen.b()) / (double)BackupEnums.bph.ac.Height)));
								if ((max_cx > BackupEnums.bph.ac.Width))
								{
									alu.Height = System.Convert.ToInt32((dimen.b() / ((double)(dimen.a()) / (double)BackupEnums.bph.ac.Width)));
									alu.Width = BackupEnums.bph.ac.Width;
								}
								else
								{
									alu.Width = max_cx;
									alu.Height = BackupEnums.bph.ac.Height;
								}
							}
						}

						// With lt, X becomes (rs.X - width) / 2 and Y becomes rs.Y; otherwise the
						// box is centred within areaWidth from its current X. RuntimeFlags2.d and
						// BackupEnums.h then apply their own offsets or centring.
						if ((AppState.lt == true))
						{
							alu.X = System.Convert.ToInt32((AppState.rs.X - alu.Width) / 2.0);
							alu.Y = AppState.rs.Y;

						}
						else
						{

							alu.X = alu.X + System.Convert.ToInt32((areaWidth - alu.Width) / 2.0);
						}

						if ((RuntimeFlags2.d == true))
						{
							alu.X = System.Convert.ToInt32(AppState.rs.X + (AppState.rs.Width / 44.0));
							alu.Y = alu.Y + System.Convert.ToInt32(AppState.rs.Height / 86.0);


						}

						if ((BackupEnums.h == true))
						{
							if ((AppState.lt == false))
							{
								alu.Y = BackupEnums.bph.ac.Y + System.Convert.ToInt32((BackupEnums.bph.ac.Height - alu.Height) / 2.0);
								alu.X = BackupEnums.bph.ac.X + System.Convert.ToInt32((BackupEnums.bph.ac.Width - alu.Width) / 2.0);

							}
							else
							{
								alu.Y = BackupEnums.bph.ab.Y;
								alu.X = BackupEnums.bph.ab.X + System.Convert.ToInt32((BackupEnums.bph.ab.Width - alu.Width) / 2.0);
							}
						}

						// A negative X skips playback and drawing entirely.
						if (alu.X >= 0)
						{
							if (FileHelper.aw(MediaPaths.ck))
							{
								if (BackgroundSlots.o != null && (BackgroundSlots.o.ao() & BackgroundSlots.o.ba() & BackgroundSlots.o.buw))
								{
									// Once o.ac() reaches a fifth of o.y() (200 of 1000), the
									// preview ends. On screen 8 or screens 3200 to 3500 it is
									// released and ah(false) called at once. Otherwise the method
									// waits for MediaPaths.c, then releases el, clears ck, stops
									// the worker and disposes o.
									if (BackgroundSlots.o.ac() >= System.Convert.ToInt64(BackgroundSlots.o.y() / 5.0))
									{


										if ((AppState.CurrentScreen == 8 || (AppState.CurrentScreen >= 3200 && AppState.CurrentScreen <= 3500)))
										{
											DisplayInfo.a(ref DisplayInfo.el);
											MediaPaths.ck = "";
											StopWorker();
											try
											{
												ah(false);
											}
											catch
											{
											}
											return;
										}

										if (MediaPaths.c != null)
										{
											if (MediaPaths.b != 0 && ReadTickCount() - MediaPaths.b < 10 && !MediaPaths.c.IsAlive)
											{
												sk(9);
											}

											// The wait calls sk(1) while MediaPaths.c is alive and
											// gives up after 10000 passes, so a c that stays alive
											// cannot hold this call indefinitely.
											int tries = 1;
											while (MediaPaths.c.IsAlive)
											{
												sk(1);
												tries = tries + 1;
												if (tries > 10000)
												{
													break;
												}
											}
										}
										DisplayInfo.a(ref DisplayInfo.el);
										MediaPaths.ck = "";
										StopWorker();
										if (BackgroundSlots.o != null)
										{
											try
											{
												BackgroundSlots.o.Dispose();
											}
											catch
											{

											}

											try
											{
												BackgroundSlots.o = null;
											}
											catch
											{
											}
										}
									}
									else
									{
										// Video Playback
										try
										{
											// Otherwise o.f advances playback into el; any
											// exception disposes and drops o, which the checks
											// below then treat as not ready.
											if ((BackgroundSlots.o != null) && (BackgroundSlots.o.ao() & BackgroundSlots.o.ba()))
											{
												BackgroundSlots.o.f(ref DisplayInfo.el, true);
											}
										}
										catch
										{
											if (!ReferenceEquals(BackgroundSlots.o, null))
											{
												try
												{
													BackgroundSlots.o.Dispose();
												}
												catch
												{

												}
											}
											try
											{
												BackgroundSlots.o = null;
											}
											catch
											{
											}
										}
									}
								}
							}
							else
							{
								// A ck not accepted by FileHelper.aw with cm equal to 2 is
								// released, ah(false) runs, the fade level at resets to 0 and the
								// call returns.
								if (MediaPaths.cm == 2)
								{
									DisplayInfo.a(ref DisplayInfo.el);
									MediaPaths.ck = "";
									try
									{
										ah(false);
									}
									catch
									{
									}
									StopWorker();
									AppState.at = 0;
									return;
								}

							}

							// A ck whose StringUtil.@as(…, 2) tail matches ".x" gets a plain white
							// rectangle over alu via Painter.s instead of media.
							if (StringCompare.a(StringUtil.@as(StringUtil.aj(MediaPaths.ck), 2), ".x", false) == 0)
							{
								Painter.s(Rectangle.Empty, new SizeF(alu.Width, alu.Height), new PointF(alu.X, alu.Y), Color.FromArgb(255, 255, 255, 255));
								return;
							}

							// Fade code
							if (AppState.at < 255)
							{
								// The fade level rises by 16 per call, capped at 255: from 0 it
								// reaches 240 after fifteen calls and 255 on the sixteenth.
								if (AppState.at + 16 > 255)
								{
									AppState.at = 255;
								}
								else
								{
									AppState.at = (byte)(AppState.at + 16);
								}
							}

							// Draw Stuff
							if ((FileHelper.aw(MediaPaths.ck)))
							{
								// For a file path, el is drawn only when o reports ao, ba and buw
								// together; otherwise this call draws nothing.
								if (BackgroundSlots.o == null || !(BackgroundSlots.o.ao() & BackgroundSlots.o.ba() & BackgroundSlots.o.buw))
								{
									return;
								}

								DisplayInfo.el.m(alu, new Rectangle(0, 0, DisplayInfo.el.cbn.a(), DisplayInfo.el.cbn.b()), AppState.at);

								return;
							}
							else
							{
								// Other ck values draw el without checking o, scaled from its full
								// cbn size into alu at the fade alpha.
								DisplayInfo.el.m(alu, new Rectangle(0, 0, DisplayInfo.el.cbn.a(), DisplayInfo.el.cbn.b()), AppState.at);
							}
						}
					}
				}
			}
		}
	}
}
