/*
 * Builds the menu list that the screen shows, refilling GameList.MenuItems from scratch on every
 * call according to the requested stage and a large set of flags from AppState, RuntimeFlags2,
 * EmulatorConfig, AppOptions2 and the configuration file. Before adding entries it stops video,
 * restarts the worker, records the stage and clears the play-control fields. Each entry takes e
 * from Resources.AppSettings or the configuration as its title, d as a key or image name, p as a
 * marker wrapped in -|-, and u or ac as a slot number. Sections run top to bottom and append in
 * that order, except the three emulator-menu entries that are inserted at the front. The resulting
 * count goes to AppState.ListCount at each exit point.
 */
using System;
using System.Data;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// Fills GameList.MenuItems for the given stage and publishes the total in
    /// AppState.ListCount. Stage 0 is the top menu, 1 the arcade menu, 2 the emulator menu, 4
    /// the system pages and 5 the power options. With AppState.SingleMenu set, most stage tests
    /// pass, so several of these sections go into one list. Entries are 1-based: every add
    /// increments count first and then writes MenuItems[count], so MenuItems must have room for the
    /// highest count any configuration can reach.
    /// </summary>
    private void BuildMenu(int stage = 0) {
        // Every later test uses this local copy, so a change to AppState.MameDisabled made by
        // StopVideo, StopWorker or any other call in this method does not affect the current
        // build.
        bool mameDisabled = AppState.MameDisabled;

        // Main Menu
        if (!videoSuppressed & !mameDisabled) {
            // Any exception from StopVideo is swallowed, so a failure to stop playback never
            // prevents the menu from being rebuilt.
            try {
                StopVideo("", "", "", false, false);
            } catch (Exception) {
            }
        }

        // The worker restart runs only in the full layout: not SimpleMenu, not ArcadeOnly, not
        // NoVideo, not while InGame is set and not while mediaRefreshBlocked is set.
        if (!RuntimeFlags2.SimpleMenu & !RuntimeFlags2.ArcadeOnly & !RuntimeFlags2.NoVideo & !AppState.InGame && !mediaRefreshBlocked) {
            // PlaybackActive is saved, held false while StopWorker and TryStart run, and restored
            // afterwards; both calls sit in empty catches, so the restore runs even when either of
            // them throws.
            bool playbackActive = AppState.PlaybackActive;
            AppState.PlaybackActive = false;
            try {
                StopWorker();
            } catch (Exception) {
            }

            try {
                TryStart(true);
            } catch (Exception) {
            }
            AppState.PlaybackActive = playbackActive;
        }

        // The stage is stored before any entry is added, so AppState.MenuStage holds the requested
        // stage even on the early returns further down.
        AppState.MenuStage = stage;

        // The play-control title, path and arguments are emptied on every rebuild; nothing later
        // in this method sets them again.
        AppState.PlayControlTitle = "";
        AppState.PlayControlPath = "";
        AppState.PlayControlArgs = "";

        // Neither stage nor requestedStage is ever reassigned, so both always hold the argument;
        // most tests below read requestedStage.
        int requestedStage = stage;
        GameList.ClearGameList();
        // count is the index of the last filled slot and becomes the entry total that is copied
        // into AppState.ListCount.
        int count = 0;

        // Top-level MAME entry for the staged layout: only at stage 0, not in SingleMenu and not
        // in EmulatorSelectionMode. In that mode the same entry is listed first on the stage-2
        // page instead. In SingleMenu a MAME entry can come from the arcade section when more than
        // two arcade systems are counted.
        if (!AppState.SingleMenu & stage == 0 & !mameDisabled & !AppState.EmulatorSelectionMode) {
            count += 1;
            GameList.MenuItems[count].e = Resources.AppSettings.MenuMame;
            GameList.MenuItems[count].d = "MAME";
            GameList.MenuItems[count].p = "-|-STARTMAME-|-";
            GameList.MenuItems[count].s = "90345";
            GameList.MenuItems[count].z = "ISLIST";
        }

        // arcadeCount is only computed inside the arcade branch. It stays 0 when that branch is
        // skipped or when BuildCategoryMenu is used, and then none of the later arcadeCount > 2
        // tests hold.
        int arcadeCount = 0;

        // Arcade section: runs for stage 1, or for every stage when SingleMenu merges the sections
        // into one list.
        if ((AppState.SingleMenu || stage == 1)) {
            // At stage 1 in CategoryMode combined with SimpleMenu or ArcadeOnly, BuildCategoryMenu
            // is called and none of the entries in the else branch are added here. The update
            // entry after this if/else can still be appended, because arcadeCount is still 0.
            if (stage == 1 & RuntimeFlags2.CategoryMode & (RuntimeFlags2.SimpleMenu || RuntimeFlags2.ArcadeOnly)) {
                BuildCategoryMenu();
            } else {
                // Show genres
                if ((!RuntimeFlags2.ArcadeOnly && requestedStage != 1)) {
                    if (AppState.ShowGenres) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuGenres;
                        GameList.MenuItems[count].d = "GENRES";
                        GameList.MenuItems[count].p = "-|-GENRES-|-";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    // Show All Emulators
                    if (AppState.EmulatorCount > 1 || AppState.EmulatorCount == 1 & !mameDisabled) {
                        if (showAllEmulators) {
                            count += 1;
                            GameList.MenuItems[count].Info = "";
                            GameList.MenuItems[count].u = 0;
                            GameList.MenuItems[count].e = Resources.AppSettings.MenuAllEmulators;
                            GameList.MenuItems[count].d = "ALLEMU";
                            GameList.MenuItems[count].p = "-|-AllEmu-|-";
                            GameList.MenuItems[count].IconId = 0;
                            // Info takes the per-profile value <profile>_G_ALL from the current
                            // user's Emulators registry key. A non-empty value gets a space and
                            // GamesSuffix appended; an empty value stays empty, so no suffix is
                            // shown.
                            GameList.MenuItems[count].Info = AppState.RegistryUtil.ReadValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix\\Emulators", AppState.ConfigStore.GetProfileName() + "_G_ALL", "").ToString();
                            if (StringCompare.Compare(GameList.MenuItems[count].Info, "", false) != 0) {
                                GameList.MenuItems[count].Info += " " + Resources.AppSettings.GamesSuffix;
                            }
                            GameList.MenuItems[count].z = "ISLIST";
                        }
                    }

                    // Search option
                    if (AppState.ShowSearch) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.SearchTitle;
                        GameList.MenuItems[count].d = "Search";
                        GameList.MenuItems[count].p = "-|-STARTSEARCH-|-";
                    }
                }

                // Set when the arcade systems collapse into one MAME entry. It then suppresses the
                // MAME sub-lists that follow.
                bool mameEntryOnly = false;

                // Count arcade systems
                if ((!RuntimeFlags2.ArcadeOnly)) {
                    if (EmulatorConfig.ZincEnabled && !InputState.ArcadeHidden && !(AppState.RestrictedMode | AppState.GuestMode) && StringCompare.Compare(EmulatorConfig.ZincPath, "", false) != 0 && StringCompare.Compare(EmulatorConfig.ZincExe, "", false) != 0 && !EmulatorConfig.ZincDisabled) {
                        arcadeCount += 1;
                    }

                    if (AppState.ArcadeMode != 2 && !InputState.ArcadeHidden && AppState.ArcadeMode != 3 && EmulatorConfig.Model2Enabled && EmulatorConfig.Model2Found && !(AppState.RestrictedMode | AppState.GuestMode) && StringCompare.Compare(EmulatorConfig.Model2Path, "", false) != 0) {
                        arcadeCount += 1;
                    }

                    if (AppState.ArcadeMode != 2 && !InputState.ArcadeHidden && AppState.ArcadeMode != 3 && EmulatorConfig.Model3Enabled && EmulatorConfig.Model3Found && !(AppState.RestrictedMode | AppState.GuestMode) && StringCompare.Compare(EmulatorConfig.Model3Path, "", false) != 0) {
                        arcadeCount += 1;
                    }

                    // Slots 1 to 1006 count when Enabled or carrying Error text, and also ready or
                    // carrying Error text. Slot 1000 is left out because the Daphne test below
                    // covers IsEmulatorReady(1000). EmulatorConfig.Emulators must have indices up
                    // to 1006.
                    for (int foo = 1; foo <= 1006; ++foo) {
                        if ((EmulatorConfig.Emulators[foo].Enabled || StringCompare.Compare(EmulatorConfig.Emulators[foo].Error, "", false) != 0) & (IsEmulatorReady(foo) | StringCompare.Compare(EmulatorConfig.Emulators[foo].Error, "", false) != 0) && foo != 1000) {
                            arcadeCount += 1;
                        }
                    }

                    // Every non-null add-in whose kind is AddinKind.Emulator adds one; Addins and
                    // Kinds are read with the same index, starting at 0.
                    int lastAddin = StringUtil.UBound(AddinRegistry.Addins);
                    for (int addin = 0; addin <= lastAddin; ++addin) {
                        if (AddinRegistry.Addins[addin] != null && AddinRegistry.Kinds[addin] == (int)AddinKind.Emulator) {
                            arcadeCount += 1;
                        }
                    }

                    if (IsEmulatorReady(1000) & EmulatorConfig.DaphneEnabled && !EmulatorConfig.DaphneDisabled && StringCompare.Compare(EmulatorConfig.DaphnePath, "", false) != 0 && StringCompare.Compare(EmulatorConfig.DaphneExe, "", false) != 0) {
                        arcadeCount += 1;
                    }

                    // For any stage other than 0 or 1 the tally is dropped, so the collapse below
                    // only acts at stages 0 and 1. Example: SingleMenu at stage 4 with five arcade
                    // systems gives arcadeCount 0, and every arcade entry is listed separately.
                    if (!(requestedStage == 1) & requestedStage != 0) {
                        arcadeCount = 0;
                    }

                    // With more than two arcade systems outside stage 1, one MAME entry stands in
                    // for the arcade block. It suppresses the MAME sub-lists, the golden and
                    // custom lists, Zinc, Model2, Model3 and the update entry. Example: Zinc,
                    // Model2 and Daphne ready give 3, so stage 0 gets the single entry.
                    // mameEntryOnly is set even when MAME is disabled and no entry is added.
                    if (requestedStage != 1 && arcadeCount > 2) {
                        if (!mameDisabled) {
                            count += 1;
                            GameList.MenuItems[count].e = Resources.AppSettings.MenuMame;
                            GameList.MenuItems[count].d = "MAME";
                            GameList.MenuItems[count].p = "-|-STARTMAME-|-";
                            GameList.MenuItems[count].s = "90345";
                            GameList.MenuItems[count].z = "ISLIST";
                        }
                        mameEntryOnly = true;
                    }
                }

                // MAME sub-lists: each adds one entry whose p marker names the list. Most of them
                // also carry s "90345" and z "ISLIST".
                if (!mameEntryOnly && !mameDisabled) {
                    // Keys read through ProcessLauncher.ParseBool use the text shown as the
                    // default when the key is missing. ShowAllMAME defaults to "True", so this
                    // entry appears unless the key is set otherwise.
                    if (ProcessLauncher.ParseBool(ConfigReader.ReadValue("ShowAllMAME", "True"))) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuMameAll;
                        GameList.MenuItems[count].d = "MAMEAll";
                        GameList.MenuItems[count].p = "-|-MAMEALL-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppOptions2.ShowOriginal) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuOriginal;
                        GameList.MenuItems[count].d = "Original";
                        GameList.MenuItems[count].p = "-|-ORIGINAL-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    // The adult entry is left out whenever AppOptions2.ClonesOnly is set, even
                    // with ShowAdult on.
                    if (AppOptions2.ShowAdult && !AppOptions2.ClonesOnly) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuAdult;
                        GameList.MenuItems[count].d = "Adult";
                        GameList.MenuItems[count].p = "-|-ADULT-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    // Requires ShowMulti (default "True"), the arcade list not hidden, an upper
                    // bound of GameList.Games above 3, and a non-empty Tag on at least one of game
                    // slots 1 to 15.
                    if (ProcessLauncher.ParseBool(ConfigReader.ReadValue("ShowMulti", "True")) && !InputState.ArcadeHidden && StringUtil.UBound(GameList.Games) > 3) {
                        if (HasMultiplayerGames()) {
                            count += 1;
                            GameList.MenuItems[count].e = Resources.AppSettings.MenuMultiplayer;
                            GameList.MenuItems[count].d = "MameMulti";
                            GameList.MenuItems[count].p = "-|-MAMEMulti-|-";
                            GameList.MenuItems[count].s = "90345";
                            GameList.MenuItems[count].z = "ISLIST";
                        }
                    }

                    // The two-player and four-player entries share one HasMultiplayerGames test.
                    // Here an upper bound above 0 is enough, and only the four-player entry also
                    // requires the arcade list not to be hidden.
                    if (StringUtil.UBound(GameList.Games) > 0) {
                        if (HasMultiplayerGames()) {
                            if (AppState.ShowTwoPlayer) {
                                count += 1;
                                GameList.MenuItems[count].e = Resources.AppSettings.MenuTwoPlayer;
                                GameList.MenuItems[count].d = "2player";
                                GameList.MenuItems[count].p = "-|-2player-|-";
                                GameList.MenuItems[count].s = "90345";
                                GameList.MenuItems[count].z = "ISLIST";
                            }

                            if (AppState.ShowFourPlayer && !InputState.ArcadeHidden) {
                                count += 1;
                                GameList.MenuItems[count].e = Resources.AppSettings.MenuFourPlayer;
                                // d repeats the multiplayer entry's "MameMulti"; only p,
                                // -|-4player-|-, tells the four-player list apart.
                                GameList.MenuItems[count].d = "MameMulti";
                                GameList.MenuItems[count].p = "-|-4player-|-";
                                GameList.MenuItems[count].s = "90345";
                                GameList.MenuItems[count].z = "ISLIST";
                            }
                        }
                    }

                    // The last-game entry needs ShowLastGame and a non-empty LastGameName, plus
                    // lastGameEnabled or ShowHiddenItems. It is added only when that name is found
                    // in GameList.Games.
                    if (AppState.ShowLastGame && StringCompare.Compare(AppState.LastGameName, "", false) != 0) {
                        if (lastGameEnabled || AppState.ShowHiddenItems) {
                            bool found = false;
                            int lastGame = StringUtil.UBound(GameList.Games);
                            int game;
                            // Scans from slot 1 and stops at the first empty Name, which marks the
                            // end of the filled part, or at the first lowercased name equal to
                            // LastGameName. Example: names "Pacman", "" with LastGameName "pacman"
                            // match at slot 1; with "galaga" the scan stops at slot 2 and nothing
                            // is added.
                            for (game = 1; game <= lastGame; ++game) {
                                if (StringCompare.Compare(GameList.Games[game].Name, "", false) == 0) {
                                    break;
                                }

                                if (StringCompare.Compare(StringUtil.LCase(GameList.Games[game].Name), AppState.LastGameName, false) == 0) {
                                    found = true;
                                    break;
                                }
                            }

                            if (found) {
                                count += 1;
                                GameList.MenuItems[count].e = Resources.AppSettings.MenuLastGame;
                                GameList.MenuItems[count].d = AppState.LastGameName;
                                // After the break, game still holds the matched index, so
                                // CategoryId and RomPath come from that game, while d keeps
                                // LastGameName as stored.
                                GameList.MenuItems[count].CategoryId = GameList.Games[game].CategoryId;
                                GameList.MenuItems[count].RomPath = GameList.Games[game].RomPath;
                                GameList.MenuItems[count].p = "-|-LASTGAME-|-";
                            }
                        }
                    }

                    // The remaining category entries follow one pattern: an AppState.ShowX flag,
                    // usually together with InputState.ArcadeHidden off, then one entry with its
                    // own p marker.
                    if (AppState.ShowVector && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuVector;
                        GameList.MenuItems[count].d = "Vector";
                        GameList.MenuItems[count].p = "-|-Vector-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    // Unlike most of its neighbours, the not-played entry ignores
                    // InputState.ArcadeHidden.
                    if (AppState.ShowNotPlayed) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuNotPlayed;
                        GameList.MenuItems[count].d = "NOTPLAYED";
                        GameList.MenuItems[count].p = "-|-NOTPLAYED-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    // ShowCHD is a configuration key with default "True", not an AppState flag.
                    if (ProcessLauncher.ParseBool(ConfigReader.ReadValue("ShowCHD", "True")) && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuChd;
                        GameList.MenuItems[count].d = "CHD";
                        GameList.MenuItems[count].p = "-|-CHD-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ShowHorizontal && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuHorizontal;
                        GameList.MenuItems[count].d = "HORIZONTAL";
                        GameList.MenuItems[count].p = "-|-HORIZONTAL-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ShowVertical && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuVertical;
                        GameList.MenuItems[count].d = "VERTICAL";
                        GameList.MenuItems[count].p = "-|-VERTICAL-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    // d and p are independent strings. The live entry has d "LIVE" and p
                    // -|-MAWS-|-, while the played entry below has d "Live" and p
                    // -|-GAMEEXPLAYED-|-.
                    if (AppState.ShowLive && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuLive;
                        GameList.MenuItems[count].d = "LIVE";
                        GameList.MenuItems[count].p = "-|-MAWS-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ShowPlayed && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuPlayed;
                        GameList.MenuItems[count].d = "Live";
                        GameList.MenuItems[count].p = "-|-GAMEEXPLAYED-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ShowNeoGeo && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuNeoGeo;
                        GameList.MenuItems[count].d = "NeoGeo";
                        GameList.MenuItems[count].p = "-|-NeoGeo-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ShowCps && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuCps;
                        GameList.MenuItems[count].d = "CPS";
                        GameList.MenuItems[count].p = "-|-CPS-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ShowAtari && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuAtari;
                        GameList.MenuItems[count].d = "ATARI";
                        GameList.MenuItems[count].p = "-|-ATARI-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ShowLightGun && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuLightGun;
                        GameList.MenuItems[count].d = "LIGHTGUN";
                        GameList.MenuItems[count].p = "-|-GUN-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ShowTrackball && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuTrackball;
                        GameList.MenuItems[count].d = "TRACKBALL";
                        GameList.MenuItems[count].p = "-|-TRACKBALL-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ShowSpinner && !InputState.ArcadeHidden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuSpinner;
                        GameList.MenuItems[count].d = "SPINNER";
                        GameList.MenuItems[count].p = "-|-SPINNER-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }
                }

                // The Daphne entry is left out in ArcadeOnly and on the stage-1 page when more
                // than two arcade systems were counted; at stage 0 in SingleMenu it still appears.
                // Otherwise it needs slot 1000 ready, Daphne enabled and not disabled, and both
                // path and exe set.
                if (!RuntimeFlags2.ArcadeOnly && !(arcadeCount > 2 & requestedStage == 1) && IsEmulatorReady(1000) & EmulatorConfig.DaphneEnabled && !EmulatorConfig.DaphneDisabled && StringCompare.Compare(EmulatorConfig.DaphnePath, "", false) != 0 && StringCompare.Compare(EmulatorConfig.DaphneExe, "", false) != 0) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuDaphne;
                    GameList.MenuItems[count].d = "Daphne";
                    GameList.MenuItems[count].p = "-|-Daphne-|-";
                    GameList.MenuItems[count].z = "ISLIST";
                }

                // The golden and custom lists appear unless the block collapsed (arcadeCount > 2
                // outside stage 1), and never while MAME is disabled.
                if (!(arcadeCount > 2 & !(requestedStage == 1)) && !mameDisabled) {
                    if (AppState.ShowGolden) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuGolden;
                        GameList.MenuItems[count].d = "GOLDEN";
                        GameList.MenuItems[count].p = "-|-GOLDEN-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    // Custom lists are indexed from 0. An item is skipped when its RomName or box
                    // is blank after spaces are removed. Example: box "[Shooters]" with RomName
                    // "x" gives the title "Shooters" and d "[Shooters]=x".
                    if (AppOptions2.CustomLists != null && StringUtil.UBound(AppOptions2.CustomLists) > -1) {
                        int lastList = StringUtil.UBound(AppOptions2.CustomLists);
                        for (int list = 0; list <= lastList; ++list) {
                            if (StringCompare.Compare(StringUtil.Replace(AppOptions2.CustomLists[list].RomName, " ", ""), "", false) != 0 && StringCompare.Compare(StringUtil.Replace(AppOptions2.CustomLists[list].box, " ", ""), "", false) != 0) {
                                count += 1;
                                GameList.MenuItems[count].e = StringUtil.Replace(StringUtil.Replace(AppOptions2.CustomLists[list].box, "[", ""), "]", "");
                                GameList.MenuItems[count].d = AppOptions2.CustomLists[list].box + "=" + AppOptions2.CustomLists[list].RomName;
                                GameList.MenuItems[count].p = "-|-CUSTOMMAMELIST-|-";
                                GameList.MenuItems[count].s = "90345";
                                GameList.MenuItems[count].z = "ISLIST";
                            }
                        }
                    }
                }

                // Load Arcade Emulators
                if (!mameDisabled && !(arcadeCount > 2 & !(requestedStage == 1))) {
                    if (EmulatorConfig.ZincEnabled && !InputState.ArcadeHidden && !(AppState.RestrictedMode | AppState.GuestMode) && StringCompare.Compare(EmulatorConfig.ZincPath, "", false) != 0 && StringCompare.Compare(EmulatorConfig.ZincExe, "", false) != 0 && !EmulatorConfig.ZincDisabled) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuZinc;
                        GameList.MenuItems[count].d = "Zinc";
                        GameList.MenuItems[count].p = "-|-Zinc-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    // ArcadeMode values 2 and 3 exclude both Model2 and Model3, as in the tally.
                    if (AppState.ArcadeMode != 2 && !InputState.ArcadeHidden && AppState.ArcadeMode != 3 && EmulatorConfig.Model2Enabled && EmulatorConfig.Model2Found && !(AppState.RestrictedMode | AppState.GuestMode) && StringCompare.Compare(EmulatorConfig.Model2Path, "", false) != 0) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuModel2;
                        GameList.MenuItems[count].d = "SEGAMODEL2";
                        GameList.MenuItems[count].p = "-|-MODEL2-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }

                    if (AppState.ArcadeMode != 2 && !InputState.ArcadeHidden && AppState.ArcadeMode != 3 && EmulatorConfig.Model3Enabled && EmulatorConfig.Model3Found && !(AppState.RestrictedMode | AppState.GuestMode) && StringCompare.Compare(EmulatorConfig.Model3Path, "", false) != 0) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuModel3;
                        GameList.MenuItems[count].d = "SEGAMODEL3";
                        GameList.MenuItems[count].p = "-|-MODEL3-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                    }
                }

                // Emulator groups, emulators and emulator add-ins in the arcade section are shown
                // except in ArcadeOnly and on the stage-1 page when more than two arcade systems
                // were counted.
                if (!RuntimeFlags2.ArcadeOnly && !(arcadeCount > 2 & requestedStage == 1)) {
                    // load emulator groups
                    for (int foo = 1; foo <= 30; ++foo) {
                        if (EmulatorConfig.Groups[foo].Enabled) {
                            count += 1;
                            GameList.MenuItems[count].d = EmulatorConfig.Groups[foo].Image;
                            if (StringCompare.Compare(GameList.MenuItems[count].d, "", false) == 0) {
                                GameList.MenuItems[count].d = "gameextext";
                            }

                            GameList.MenuItems[count].e = EmulatorConfig.Groups[foo].Title;
                            GameList.MenuItems[count].p = "-|-Emu-|-";
                            GameList.MenuItems[count].u = EmulatorConfig.Groups[foo].EmulatorNumbers[0];
                            GameList.MenuItems[count].ac = EmulatorConfig.Groups[foo].EmulatorNumbers[0];
                            // Info is read from <profile>_G_<n>. For example, profile "p" and
                            // group 3 read "p_G_3"; a non-empty value gets the games suffix.
                            GameList.MenuItems[count].Info = AppState.RegistryUtil.ReadValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix\\Emulators", AppState.ConfigStore.GetProfileName() + "_G_" + foo, "").ToString();
                            if (StringCompare.Compare(GameList.MenuItems[count].Info, "", false) != 0) {
                                GameList.MenuItems[count].Info += " " + Resources.AppSettings.GamesSuffix;
                            }

                            GameList.MenuItems[count].z = "ISLIST";
                        }
                    }

                    // load all emulators
                    for (int foo = 1; foo <= 1006; ++foo) {
                        // Same inclusion test as the tally above, applied to every slot from 1 to
                        // 1006, this time including 1000.
                        if ((EmulatorConfig.Emulators[foo].Enabled || StringCompare.Compare(EmulatorConfig.Emulators[foo].Error, "", false) != 0) & (IsEmulatorReady(foo) | StringCompare.Compare(EmulatorConfig.Emulators[foo].Error, "", false) != 0)) {
                            count += 1;
                            GameList.MenuItems[count].d = EmulatorConfig.Emulators[foo].Image;
                            if (StringCompare.Compare(GameList.MenuItems[count].d, "", false) == 0) {
                                GameList.MenuItems[count].d = "gameextext";
                            }

                            GameList.MenuItems[count].e = EmulatorConfig.Emulators[foo].Title;
                            GameList.MenuItems[count].p = "-|-Emu-|-";
                            // An emulator with Error text keeps its entry, but p becomes
                            // -|-EmuErr-|-. An emulator without Error that is not yet Scanned
                            // keeps -|-Emu-|- and gets IconId 90004.
                            if (StringCompare.Compare(EmulatorConfig.Emulators[foo].Error, "", false) != 0) {
                                GameList.MenuItems[count].p = "-|-EmuErr-|-";
                            } else if (!EmulatorConfig.Emulators[foo].Scanned) {
                                GameList.MenuItems[count].IconId = 90004;
                            }

                            GameList.MenuItems[count].u = foo;
                            // Info comes from <profile>_E_<n>, e.g. _E_7 for slot 7. In this loop
                            // only u gets the slot number; the stage-2 loop sets ac as well.
                            GameList.MenuItems[count].Info = AppState.RegistryUtil.ReadValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix\\Emulators", AppState.ConfigStore.GetProfileName() + "_E_" + foo, "").ToString();
                            if (StringCompare.Compare(GameList.MenuItems[count].Info, "", false) != 0) {
                                GameList.MenuItems[count].Info += " " + Resources.AppSettings.GamesSuffix;
                            }
                            GameList.MenuItems[count].z = "ISLIST";
                        }
                    }

                    // load addins
                    int lastAddin = StringUtil.UBound(AddinRegistry.Addins);
                    // Emulator add-ins get p -|-Addin-|-, d from ImagePaths and no z marker. Tag
                    // holds the add-in index as text, e.g. "2" for Addins[2].
                    for (int addin = 0; addin <= lastAddin; ++addin) {
                        if (AddinRegistry.Addins[addin] != null && AddinRegistry.Kinds[addin] == (int)AddinKind.Emulator) {
                            count += 1;
                            GameList.MenuItems[count].e = AddinRegistry.GetName(addin);
                            GameList.MenuItems[count].p = "-|-Addin-|-";
                            GameList.MenuItems[count].d = AddinRegistry.ImagePaths[addin];
                            GameList.MenuItems[count].Tag = addin.ToString();
                        }
                    }
                }
            }

            // The update entry needs MAME enabled, ShowUpdate or ShowHiddenItems, an existing
            // update file, and no collapse of the arcade block.
            if (!(arcadeCount > 2 & !(requestedStage == 1))) {
                if ((AppState.ShowUpdate || AppState.ShowHiddenItems)) {
                    if (!mameDisabled) {
                        // The path is AppOptions2.UpdateFolder, a backslash and UpdateFile; for
                        // example, folder "upd" and file "a.dat" give "upd\a.dat". FileExists
                        // takes it by ref.
                        string updatePath = AppOptions2.UpdateFolder + "\\" + AppOptions2.UpdateFile;
                        if (FileHelper.FileExists(ref updatePath)) {
                            count += 1;
                            GameList.MenuItems[count].e = Resources.AppSettings.MenuUpdate;
                            GameList.MenuItems[count].d = "Update";
                            GameList.MenuItems[count].p = "-|-Update-|-";
                        }
                    }
                }
            }
        }

        // Configuration application
        if (!RuntimeFlags2.ArcadeOnly && ProcessLauncher.IsHostedMode()) {
            // In hosted mode, slot 99 of the ExternalApplications section becomes an entry at
            // every stage, without checking its Enabled key; only foo == 99 does anything in this
            // loop. Keys are the field name plus the slot number: Snap_99, Name_99, cmd_99,
            // Path_99, ShowDesktop_99, MapKeys_99.
            for (int foo = 1; foo <= 250; ++foo) {
                if (foo == 99) {
                    count += 1;
                    GameList.MenuItems[count].d = ConfigReader.ReadValue("ExternalApplications", "Snap_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                    if (StringCompare.Compare(GameList.MenuItems[count].d, "", false) == 0) {
                        GameList.MenuItems[count].d = "gameextext";
                    }

                    if (foo == 99) {
                        // d ends as "Configuration" whatever Snap_99 held, and e is replaced by
                        // "Settings" after the Name_99 value is read.
                        GameList.MenuItems[count].d = "Configuration";
                    }

                    GameList.MenuItems[count].e = ConfigReader.ReadValue("ExternalApplications", "Name_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                    GameList.MenuItems[count].Info = ConfigReader.ReadValue("ExternalApplications", "cmd_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                    // The path is lowercased before [apppath] is replaced, so a token written
                    // [AppPath] in the file still matches. AppState.AppPath is inserted with its
                    // own case.
                    GameList.MenuItems[count].Path = StringUtil.LCase(ConfigReader.ReadValue("ExternalApplications", "Path_" + ObjectConverter.ToText(foo).Replace(" ", ""), "")).Replace("[apppath]", AppState.AppPath);
                    GameList.MenuItems[count].s = ConfigReader.ReadValue("ExternalApplications", "ShowDesktop_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                    GameList.MenuItems[count].p = "-|-App-|-";
                    GameList.MenuItems[count].MapKeys = ConfigReader.ReadValue("ExternalApplications", "MapKeys_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                    GameList.MenuItems[count].u = foo;
                    GameList.MenuItems[count].e = "Settings";
                }
            }
        }

        // Compact layout: adds favourites, most played, last played, random, exit and shutdown in
        // that order, in place of the staged sections in the else branch. It is skipped in
        // ArcadeOnly and on the stage-1 page with more than two arcade systems; that case falls to
        // the else branch and returns there.
        if (RuntimeFlags2.CompactMenu & !RuntimeFlags2.ArcadeOnly & !(requestedStage == 1 & arcadeCount > 2)) {
            if (AppState.ShowFavorites && !mameDisabled) {
                count += 1;
                GameList.MenuItems[count].e = Resources.AppSettings.MenuFavorites;
                GameList.MenuItems[count].d = "MameFavor";
                GameList.MenuItems[count].p = "-|-MAMEF-|-";
                GameList.MenuItems[count].s = "90345";
                GameList.MenuItems[count].z = "ISLIST";
            }

            // ShowMostPlayed defaults to "False", so this entry needs the key set. It also needs
            // MAME enabled or at least one emulator.
            if (ProcessLauncher.ParseBool(ConfigReader.ReadValue("ShowMostPlayed", "False"))) {
                if (!mameDisabled || AppState.EmulatorCount != 0) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuMostPlayed;
                    GameList.MenuItems[count].d = "Most";
                    GameList.MenuItems[count].p = "-|-Most-|-";
                    GameList.MenuItems[count].s = "90345";
                    GameList.MenuItems[count].z = "ISLIST";
                }
            }

            if ((ProcessLauncher.ParseBool(ConfigReader.ReadValue("ShowLastPlayed", "True")))) {
                if (!mameDisabled || AppState.EmulatorCount != 0) {
                    // Only row 0 of the last-played table is used. Column 0 is compared as text
                    // against "0" and "1000", and column 1 is read as a name, so the table needs
                    // at least two columns.
                    DataTable dataTable = FavoriteStore.GetLastPlayed();
                    if (dataTable.Rows.Count > 0) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuLastPlayed;
                        GameList.MenuItems[count].d = "Last";
                        GameList.MenuItems[count].p = "-|-Last-|-";
                        GameList.MenuItems[count].r = "-|-Last-|-";
                        GameList.MenuItems[count].z = "ISLIST";
                        // "0" selects a game from GameList.Games. d, CategoryId and RomPath are
                        // filled only when a lowercased game name equals column 1; otherwise d
                        // stays "Last".
                        if (StringCompare.Compare(dataTable.Rows[0][0].ToString(), "0", false) == 0) {
                            bool found = false;
                            int lastGame = StringUtil.UBound(GameList.Games);
                            int foo;
                            for (foo = 1; foo <= lastGame; ++foo) {
                                if (StringCompare.Compare(GameList.Games[foo].Name, "", false) == 0) {
                                    break;
                                }

                                if (StringCompare.Compare(StringUtil.LCase(GameList.Games[foo].Name), dataTable.Rows[0][1].ToString(), false) == 0) {
                                    found = true;
                                    break;
                                }
                            }

                            if (found) {
                                GameList.MenuItems[count].d = dataTable.Rows[0][1].ToString();
                                GameList.MenuItems[count].CategoryId = GameList.Games[foo].CategoryId;
                                GameList.MenuItems[count].RomPath = GameList.Games[foo].RomPath;
                            }
                        } else if (StringCompare.Compare(dataTable.Rows[0][0].ToString(), "1000", false) == 0) {
                            if (EmulatorConfig.DaphneEnabled && !EmulatorConfig.DaphneDisabled) {
                                GameList.MenuItems[count].s = "[DAPHNE]";
                                GameList.MenuItems[count].d = ConfigReader.ReadValue("daphne", "RomName_" + dataTable.Rows[0][1].ToString(), "");
                                GameList.MenuItems[count].Info = ConfigReader.ReadValue("daphne", "GameOptions_" + dataTable.Rows[0][1].ToString(), "");
                                GameList.MenuItems[count].p = dataTable.Rows[0][1].ToString();
                                GameList.MenuItems[count].u = 1000;
                                GameList.MenuItems[count].ac = 1000;
                            }
                        } else {
                            // For any other number, d is the column-1 name cut before its last
                            // dot, or the whole name when it has no dot. Example: "game.v1.zip"
                            // gives "game.v1". p keeps the full name.
                            if (StringUtil.InStr(dataTable.Rows[0][1].ToString(), ".") > 0) {
                                GameList.MenuItems[count].d = StringUtil.Mid(dataTable.Rows[0][1].ToString(), 1, StringUtil.InStrRev(dataTable.Rows[0][1].ToString(), ".") - 1);
                            } else {
                                GameList.MenuItems[count].d = dataTable.Rows[0][1].ToString();
                            }

                            GameList.MenuItems[count].s = "[EMU]";
                            // int.Parse throws a FormatException when column 0 is not an integer,
                            // and nothing in this method catches it.
                            GameList.MenuItems[count].u = int.Parse(dataTable.Rows[0][0].ToString());
                            GameList.MenuItems[count].ac = int.Parse(dataTable.Rows[0][0].ToString());
                            GameList.MenuItems[count].p = dataTable.Rows[0][1].ToString();
                        }
                    }
                }
            }

            // ShowRandomGame defaults to "False". The random entry carries no s or z marker.
            if (!(requestedStage == 1 & arcadeCount > 2) && ProcessLauncher.ParseBool(ConfigReader.ReadValue("ShowRandomGame", "False"))) {
                if (!mameDisabled || AppState.EmulatorCount != 0) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuRandom;
                    GameList.MenuItems[count].d = "Random";
                    GameList.MenuItems[count].p = "-|-Random-|-";
                }
            }

            // Exit and shutdown are appended only when an entry was added before them, and
            // ListCount is written only in that case; with count 0, ListCount and PendingAction
            // keep their values. If MenuLoaded is false, PendingAction becomes 2 and the method
            // returns. Otherwise execution passes the else branch and the method ends.
            if (count > 0 && !(requestedStage == 1 & arcadeCount > 2)) {
                if (!AppState.HideExit || AppState.ShowHiddenItems) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuExit;
                    GameList.MenuItems[count].d = "Exit";
                    GameList.MenuItems[count].p = "-|-Exit-|-";
                }

                if (!AppState.HideShutdown || AppState.ShowHiddenItems) {
                    // Shutdown is never offered in hosted mode.
                    if (!ProcessLauncher.IsHostedMode()) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuShutdown;
                        GameList.MenuItems[count].d = "ShutDown";
                        GameList.MenuItems[count].p = "-|-Shutdown-|-";
                    }
                }

                AppState.ListCount = count;
                if (!AppState.MenuLoaded) {
                    AppState.PendingAction = 2;
                    return;
                }
            }
        } else {
            // On the stage-1 page with more than two arcade systems, the list holds only what the
            // arcade section added. The method returns without touching PendingAction.
            if (requestedStage == 1 & arcadeCount > 2) {
                AppState.ListCount = count;
                return;
            }

            // Most played, last played and random repeat the compact branch but only at stage 0,
            // so SingleMenu at other stages does not get them. In this copy the "1000" case sets u
            // to 1000 but leaves ac unset.
            if ((requestedStage == 0) && ProcessLauncher.ParseBool(ConfigReader.ReadValue("ShowMostPlayed", "False"))) {
                if (!mameDisabled || AppState.EmulatorCount != 0) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuMostPlayed;
                    GameList.MenuItems[count].d = "Most";
                    GameList.MenuItems[count].p = "-|-Most-|-";
                    GameList.MenuItems[count].s = "90345";
                    GameList.MenuItems[count].z = "ISLIST";
                }
            }

            if ((requestedStage == 0) && ProcessLauncher.ParseBool(ConfigReader.ReadValue("ShowLastPlayed", "True"))) {
                if (!mameDisabled || AppState.EmulatorCount != 0) {
                    DataTable dataTable2 = FavoriteStore.GetLastPlayed();
                    if (dataTable2.Rows.Count > 0) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuLastPlayed;
                        GameList.MenuItems[count].d = "Last";
                        GameList.MenuItems[count].p = "-|-Last-|-";
                        GameList.MenuItems[count].r = "-|-Last-|-";
                        GameList.MenuItems[count].z = "ISLIST";
                        if (StringCompare.Compare(dataTable2.Rows[0][0].ToString(), "0", false) == 0) {
                            bool found = false;
                            int lastGame = StringUtil.UBound(GameList.Games);
                            int foo;
                            for (foo = 1; foo <= lastGame; ++foo) {
                                if (StringCompare.Compare(GameList.Games[foo].Name, "", false) == 0) {
                                    break;
                                }

                                if (StringCompare.Compare(StringUtil.LCase(GameList.Games[foo].Name), dataTable2.Rows[0][1].ToString(), false) == 0) {
                                    found = true;
                                    break;
                                }
                            }

                            if (found) {
                                GameList.MenuItems[count].d = dataTable2.Rows[0][1].ToString();
                                GameList.MenuItems[count].CategoryId = GameList.Games[foo].CategoryId;
                                GameList.MenuItems[count].RomPath = GameList.Games[foo].RomPath;
                            }
                        } else if (StringCompare.Compare(dataTable2.Rows[0][0].ToString(), "1000", false) == 0) {
                            if (EmulatorConfig.DaphneEnabled && !EmulatorConfig.DaphneDisabled) {
                                GameList.MenuItems[count].s = "[DAPHNE]";
                                GameList.MenuItems[count].d = ConfigReader.ReadValue("daphne", "RomName_" + dataTable2.Rows[0][1].ToString(), "");
                                GameList.MenuItems[count].Info = ConfigReader.ReadValue("daphne", "GameOptions_" + dataTable2.Rows[0][1].ToString(), "");
                                GameList.MenuItems[count].p = dataTable2.Rows[0][1].ToString();
                                GameList.MenuItems[count].u = 1000;
                            }
                        } else {
                            if (StringUtil.InStr(dataTable2.Rows[0][1].ToString(), ".") > 0) {
                                GameList.MenuItems[count].d = StringUtil.Mid(dataTable2.Rows[0][1].ToString(), 1, StringUtil.InStrRev(dataTable2.Rows[0][1].ToString(), ".") - 1);
                            } else {
                                GameList.MenuItems[count].d = dataTable2.Rows[0][1].ToString();
                            }

                            GameList.MenuItems[count].s = "[EMU]";
                            GameList.MenuItems[count].u = int.Parse(dataTable2.Rows[0][0].ToString());
                            GameList.MenuItems[count].ac = int.Parse(dataTable2.Rows[0][0].ToString());
                            GameList.MenuItems[count].p = dataTable2.Rows[0][1].ToString();
                        }
                    }
                }
            }

            if ((requestedStage == 0) && ProcessLauncher.ParseBool(ConfigReader.ReadValue("ShowRandomGame", "False"))) {
                if (!mameDisabled || AppState.EmulatorCount != 0) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuRandom;
                    GameList.MenuItems[count].d = "Random";
                    GameList.MenuItems[count].p = "-|-Random-|-";
                }
            }

            // showEmulatorsEntry gathers reasons to offer the top-level emulators entry, and any
            // single one is enough. The flag is read only at stage 0 outside SingleMenu.
            bool showEmulatorsEntry = false;
            // For slots 1001 and 1005, Enabled alone counts, without the IsEmulatorReady test used
            // elsewhere.
            if (EmulatorConfig.Emulators[1001].Enabled) {
                showEmulatorsEntry = true;
            }

            if (EmulatorConfig.Emulators[1005].Enabled) {
                showEmulatorsEntry = true;
            }

            if (EmulatorConfig.DaphneEnabled && !EmulatorConfig.DaphneDisabled && StringCompare.Compare(EmulatorConfig.DaphnePath, "", false) != 0 && StringCompare.Compare(EmulatorConfig.DaphneExe, "", false) != 0 && IsEmulatorReady(1000)) {
                showEmulatorsEntry = true;
            }

            // & evaluates HasEmulatorSelection() even when EmulatorCount is 0.
            if (AppState.EmulatorCount > 0 & HasEmulatorSelection()) {
                showEmulatorsEntry = true;
            }

            if (!mameDisabled & AppState.EmulatorSelectionMode) {
                showEmulatorsEntry = true;
            }

            if (AppState.ForceEmulatorMenu) {
                showEmulatorsEntry = true;
            }

            if (EmulatorConfig.ForceEmulatorsEntry) {
                showEmulatorsEntry = true;
            }

            // Top-level groups: at stage 0 or in SingleMenu, and only when GroupsEnabled. A group
            // marked InEmulatorMenu is left for stage 2, except in SingleMenu, where it is listed
            // here. The stage-2 loop takes marked groups only outside SingleMenu, so no group
            // appears twice in one build.
            if ((requestedStage == 0 | AppState.SingleMenu) & EmulatorConfig.GroupsEnabled) {
                for (int foo = 1; foo <= 30; ++foo) {
                    if (EmulatorConfig.Groups[foo].Enabled) {
                        if (!EmulatorConfig.Groups[foo].InEmulatorMenu || AppState.SingleMenu) {
                            count += 1;
                            GameList.MenuItems[count].d = EmulatorConfig.Groups[foo].Image;
                            if (StringCompare.Compare(GameList.MenuItems[count].d, "", false) == 0) {
                                GameList.MenuItems[count].d = "gameextext";
                            }

                            GameList.MenuItems[count].e = EmulatorConfig.Groups[foo].Title;
                            GameList.MenuItems[count].p = "-|-Emu-|-";
                            GameList.MenuItems[count].u = EmulatorConfig.Groups[foo].EmulatorNumbers[0];
                            GameList.MenuItems[count].ac = EmulatorConfig.Groups[foo].EmulatorNumbers[0];
                            GameList.MenuItems[count].Info = AppState.RegistryUtil.ReadValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix\\Emulators", AppState.ConfigStore.GetProfileName() + "_G_" + foo, "").ToString();
                            if (StringCompare.Compare(GameList.MenuItems[count].Info, "", false) != 0) {
                                GameList.MenuItems[count].Info += " " + Resources.AppSettings.GamesSuffix;
                            }

                            GameList.MenuItems[count].z = "ISLIST";
                        }
                    }
                }
            }

            if (!AppState.SingleMenu && requestedStage == 0) {
                // Outside SingleMenu this single entry leads to the emulator page; in SingleMenu
                // the emulator entries are listed directly.
                if (showEmulatorsEntry) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuEmulators;
                    GameList.MenuItems[count].d = "EMUS";
                    GameList.MenuItems[count].p = "-|-STARTEMU-|-";
                    GameList.MenuItems[count].z = "ISLIST";
                }
            }

            // Emulator menu: stage 2, or every stage in SingleMenu.
            if ((AppState.SingleMenu || requestedStage == 2)) {
                // In EmulatorSelectionMode, the MAME entry that stage 0 leaves out is listed here,
                // first on the stage-2 page.
                if (requestedStage == 2 && !mameDisabled && AppState.EmulatorSelectionMode) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuMame;
                    GameList.MenuItems[count].d = "MAME";
                    GameList.MenuItems[count].p = "-|-STARTMAME-|-";
                    GameList.MenuItems[count].s = "90345";
                    GameList.MenuItems[count].z = "ISLIST";
                }

                if (IsEmulatorReady(1000) & EmulatorConfig.DaphneEnabled && !EmulatorConfig.DaphneDisabled && StringCompare.Compare(EmulatorConfig.DaphnePath, "", false) != 0 && StringCompare.Compare(EmulatorConfig.DaphneExe, "", false) != 0) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuDaphne;
                    GameList.MenuItems[count].d = "Daphne";
                    GameList.MenuItems[count].p = "-|-Daphne-|-";
                    GameList.MenuItems[count].z = "ISLIST";
                }

                // Takes only enabled groups marked InEmulatorMenu and only outside SingleMenu;
                // unlike the top-level loop, it does not test GroupsEnabled.
                for (int foo = 1; foo <= 30; ++foo) {
                    if ((EmulatorConfig.Groups[foo].Enabled && EmulatorConfig.Groups[foo].InEmulatorMenu && !AppState.SingleMenu)) {
                        count += 1;
                        GameList.MenuItems[count].d = EmulatorConfig.Groups[foo].Image;
                        if (StringCompare.Compare(GameList.MenuItems[count].d, "", false) == 0) {
                            GameList.MenuItems[count].d = "gameextext";
                        }

                        GameList.MenuItems[count].e = EmulatorConfig.Groups[foo].Title;
                        GameList.MenuItems[count].p = "-|-Emu-|-";
                        GameList.MenuItems[count].u = EmulatorConfig.Groups[foo].EmulatorNumbers[0];
                        GameList.MenuItems[count].ac = EmulatorConfig.Groups[foo].EmulatorNumbers[0];
                        GameList.MenuItems[count].Info = AppState.RegistryUtil.ReadValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix\\Emulators", AppState.ConfigStore.GetProfileName() + "_G_" + foo, "").ToString();
                        if (StringCompare.Compare(GameList.MenuItems[count].Info, "", false) != 0) {
                            GameList.MenuItems[count].Info += " " + Resources.AppSettings.GamesSuffix;
                        }

                        GameList.MenuItems[count].z = "ISLIST";
                    }
                }

                // Same inclusion test as the arcade section's emulator loop, but e comes from
                // DisplayName, r is cleared, and both u and ac get the slot number. In SingleMenu
                // the arcade section's loop also runs, so a slot can appear in both places.
                for (int foo = 1; foo <= 1006; ++foo) {
                    if ((EmulatorConfig.Emulators[foo].Enabled || StringCompare.Compare(EmulatorConfig.Emulators[foo].Error, "", false) != 0) & (IsEmulatorReady(foo) | StringCompare.Compare(EmulatorConfig.Emulators[foo].Error, "", false) != 0)) {
                        count += 1;
                        GameList.MenuItems[count].d = EmulatorConfig.Emulators[foo].Image;
                        if (StringCompare.Compare(GameList.MenuItems[count].d, "", false) == 0) {
                            GameList.MenuItems[count].d = "gameextext";
                        }

                        GameList.MenuItems[count].e = EmulatorConfig.Emulators[foo].DisplayName;
                        GameList.MenuItems[count].p = "-|-Emu-|-";
                        GameList.MenuItems[count].r = "";
                        if (StringCompare.Compare(EmulatorConfig.Emulators[foo].Error, "", false) != 0) {
                            GameList.MenuItems[count].p = "-|-EmuErr-|-";
                        } else if (!EmulatorConfig.Emulators[foo].Scanned) {
                            GameList.MenuItems[count].IconId = 90004;
                        }

                        GameList.MenuItems[count].u = foo;
                        GameList.MenuItems[count].ac = foo;
                        GameList.MenuItems[count].Info = AppState.RegistryUtil.ReadValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix\\Emulators", AppState.ConfigStore.GetProfileName() + "_E_" + foo, "").ToString();
                        if (StringCompare.Compare(GameList.MenuItems[count].Info, "", false) != 0) {
                            GameList.MenuItems[count].Info += " " + Resources.AppSettings.GamesSuffix;
                        }

                        GameList.MenuItems[count].z = "ISLIST";
                    }
                }

                // Sorting runs before the three front insertions below, so those entries end at
                // the top whatever order SortEmulatorMenu leaves. It is skipped in SingleMenu and
                // when SortEmulators reads false (default "True").
                if (AppState.SingleMenu == false && ProcessLauncher.ParseBool(AppState.ConfigStore.ReadSetting("SortEmulators", "True"))) {
                    SortEmulatorMenu();
                }

                int emulatorNumber;

                // The highest-rated entry goes in front. Entries 1 to count move up one slot,
                // working from the top down so no entry is overwritten. Example: count 3 copies
                // 3→4, 2→3 and 1→2, then slot 1 is reset and count becomes 4. MenuItems needs room
                // for count + 1.
                if (((AppState.EmulatorCount > 1 || AppState.EmulatorCount == 1 & !mameDisabled) && RuntimeFlags2.SimpleMenu == false) & (RuntimeFlags2.ArcadeOnly == false) && ProcessLauncher.ParseBool(ConfigReader.ReadValue("EnableHighestRated", "True"))) {
                    for (int foo = count; foo >= 1; foo += -1) {
                        GameList.MenuItems[foo + 1] = GameList.MenuItems[foo];
                    }

                    // After the shift, slot 1 still holds a copy of the old first entry. Assigning
                    // default blanks it, so fields not set below, such as s, ac or Tag, are not
                    // carried over.
                    GameList.MenuItems[1] = default(GameList.GameEntry);
                    count++;
                    // 1203, 1202 and 1201 go into u and into the _E_<n> key for Info. Each
                    // insertion goes to slot 1, so when all three are added the order is online
                    // most played (1201), online favourites (1202), highest rated (1203), then the
                    // rest.
                    emulatorNumber = 1203;
                    GameList.MenuItems[1].d = "HighestRated";
                    GameList.MenuItems[1].e = Resources.AppSettings.MenuHighestRated;
                    GameList.MenuItems[1].p = "-|-Emu-|-";
                    GameList.MenuItems[1].r = "";
                    GameList.MenuItems[1].IconId = 91002;
                    GameList.MenuItems[1].u = emulatorNumber;
                    GameList.MenuItems[1].Info = AppState.RegistryUtil.ReadValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix\\Emulators", AppState.ConfigStore.GetProfileName() + "_E_" + emulatorNumber, "").ToString();
                    if (StringCompare.Compare(GameList.MenuItems[1].Info, "", false) != 0) {
                        GameList.MenuItems[1].Info += " " + Resources.AppSettings.GamesSuffix;
                    }

                    GameList.MenuItems[1].z = "ISLIST";
                }

                // Online favourites need OnlineEnabled, the same emulator-count test as above,
                // neither ArcadeOnly nor SimpleMenu, OnlineMode 3, and Logger.Exists true for the
                // favourites data file under AppPath\DATA.
                if ((AppState.OnlineEnabled && (AppState.EmulatorCount > 1 || (AppState.EmulatorCount == 1 && !mameDisabled))) && RuntimeFlags2.ArcadeOnly == false && RuntimeFlags2.SimpleMenu == false && Logger.Exists(AppState.AppPath + "\\DATA\\RalveRix_Online_Favorites.data") && EmulatorConfig.OnlineMode == 3) {
                    for (int foo = count; foo >= 1; foo += -1) {
                        GameList.MenuItems[foo + 1] = GameList.MenuItems[foo];
                    }

                    GameList.MenuItems[1] = default(GameList.GameEntry);
                    count++;
                    emulatorNumber = 1202;
                    GameList.MenuItems[1].d = "MameFavor";
                    GameList.MenuItems[1].e = Resources.AppSettings.MenuOnlineFavorites;
                    GameList.MenuItems[1].p = "-|-Emu-|-";
                    GameList.MenuItems[1].IconId = 91002;
                    GameList.MenuItems[1].u = emulatorNumber;
                    GameList.MenuItems[1].Info = AppState.RegistryUtil.ReadValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix\\Emulators", AppState.ConfigStore.GetProfileName() + "_E_" + emulatorNumber, "").ToString();
                    if (StringCompare.Compare(GameList.MenuItems[1].Info, "", false) != 0) {
                        GameList.MenuItems[1].Info += " " + Resources.AppSettings.GamesSuffix;
                    }

                    GameList.MenuItems[1].z = "ISLIST";
                }

                if ((AppState.OnlineEnabled && (AppState.EmulatorCount > 1 || (AppState.EmulatorCount == 1 && !mameDisabled))) && RuntimeFlags2.ArcadeOnly == false && RuntimeFlags2.SimpleMenu == false && Logger.Exists(AppState.AppPath + "\\DATA\\RalveRix_Online_MostPlayed.data") && EmulatorConfig.OnlineMode == 3) {
                    for (int foo = count; foo >= 1; foo += -1) {
                        GameList.MenuItems[foo + 1] = GameList.MenuItems[foo];
                    }

                    // Here count is incremented before slot 1 is reset; the order does not matter
                    // because neither step reads what the other writes.
                    count++;
                    emulatorNumber = 1201;
                    GameList.MenuItems[1] = default(GameList.GameEntry);
                    GameList.MenuItems[1].d = "Most";
                    GameList.MenuItems[1].e = Resources.AppSettings.MenuOnlineMostPlayed;
                    GameList.MenuItems[1].p = "-|-Emu-|-";
                    GameList.MenuItems[1].IconId = 91001;
                    GameList.MenuItems[1].u = emulatorNumber;
                    GameList.MenuItems[1].Info = AppState.RegistryUtil.ReadValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix\\Emulators", AppState.ConfigStore.GetProfileName() + "_E_" + emulatorNumber, "").ToString();
                    if (StringCompare.Compare(GameList.MenuItems[1].Info, "", false) != 0) {
                        GameList.MenuItems[1].Info += " " + Resources.AppSettings.GamesSuffix;
                    }

                    GameList.MenuItems[1].z = "ISLIST";
                }
            }

            // Favourites appear at stage 0 or in SingleMenu and need MAME enabled or at least one
            // emulator. With ShowHiddenItems, a -|-DELETEFAV-|- entry with the same d "MameFavor"
            // follows.
            if (AppState.SingleMenu || requestedStage == 0) {
                if (AppState.EmulatorCount > 0 || !mameDisabled) {
                    if ((AppState.ShowFavorites)) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuFavorites;
                        GameList.MenuItems[count].d = "MameFavor";
                        GameList.MenuItems[count].p = "-|-MAMEF-|-";
                        GameList.MenuItems[count].s = "90345";
                        GameList.MenuItems[count].z = "ISLIST";
                        if ((AppState.ShowHiddenItems)) {
                            count += 1;
                            GameList.MenuItems[count].e = Resources.AppSettings.MenuDeleteFavorite;
                            GameList.MenuItems[count].d = "MameFavor";
                            GameList.MenuItems[count].p = "-|-DELETEFAV-|-";
                        }
                    }
                }
            }

            // This search entry takes MenuSearch as its title, while the arcade part adds one with
            // SearchTitle. In SingleMenu at a stage other than 1 with ShowSearch on, both are
            // added.
            if (AppState.SingleMenu || requestedStage == 0) {
                if (AppState.ShowSearch) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuSearch;
                    GameList.MenuItems[count].d = "Search";
                    GameList.MenuItems[count].p = "-|-STARTSEARCH-|-";
                }
            }

            // System pages: stage 4, or SingleMenu. General add-ins (AddinKind.General) are listed
            // only outside SingleMenu.
            if (AppState.SingleMenu || stage == 4) {
                if (!AppState.SingleMenu) {
                    int lastAddin = StringUtil.UBound(AddinRegistry.Addins);
                    for (int addin = 0; addin <= lastAddin; ++addin) {
                        if (AddinRegistry.Addins[addin] != null && AddinRegistry.Kinds[addin] == (int)AddinKind.General) {
                            count += 1;
                            GameList.MenuItems[count].e = AddinRegistry.GetName(addin);
                            GameList.MenuItems[count].p = "-|-Addin-|-";
                            GameList.MenuItems[count].d = AddinRegistry.ImagePaths[addin];
                            GameList.MenuItems[count].Tag = addin.ToString();
                        }
                    }
                }

                // External applications come from slots 1 to 250 of ExternalApplications. Slot 99
                // is added when EnabledConfigurationApp (default "True") is on and its Name, Path
                // and CMD keys are non-empty. Every other slot needs Enabled_<n> true plus the
                // same three keys.
                for (int foo = 1; foo <= 250; ++foo) {
                    if (foo == 99 && ProcessLauncher.ParseBool(ConfigReader.ReadValue("General", "EnabledConfigurationApp", "True")) && StringCompare.Compare(ConfigReader.ReadValue("ExternalApplications", "Name_" + ObjectConverter.ToText(foo).Replace(" ", ""), ""), "", false) != 0 && StringCompare.Compare(ConfigReader.ReadValue("ExternalApplications", "Path_" + ObjectConverter.ToText(foo).Replace(" ", ""), ""), "", false) != 0 && StringCompare.Compare(ConfigReader.ReadValue("ExternalApplications", "CMD_" + ObjectConverter.ToText(foo).Replace(" ", ""), ""), "", false) != 0) {
                        count += 1;
                        GameList.MenuItems[count].d = ConfigReader.ReadValue("ExternalApplications", "Snap_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                        if (StringCompare.Compare(GameList.MenuItems[count].d, "", false) == 0) {
                            GameList.MenuItems[count].d = "gameextext";
                        }
                        if (foo == 99) {
                            GameList.MenuItems[count].d = "Configuration";
                        }
                        GameList.MenuItems[count].e = ConfigReader.ReadValue("ExternalApplications", "Name_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                        GameList.MenuItems[count].Info = ConfigReader.ReadValue("ExternalApplications", "cmd_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                        GameList.MenuItems[count].Path = StringUtil.LCase(ConfigReader.ReadValue("ExternalApplications", "Path_" + ObjectConverter.ToText(foo).Replace(" ", ""), "")).Replace("[apppath]", AppState.AppPath);
                        GameList.MenuItems[count].s = ConfigReader.ReadValue("ExternalApplications", "ShowDesktop_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                        GameList.MenuItems[count].p = "-|-App-|-";
                        GameList.MenuItems[count].MapKeys = ConfigReader.ReadValue("ExternalApplications", "MapKeys_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                        GameList.MenuItems[count].u = foo;
                    }

                    // The else branch runs for a disabled slot or for slot 99; past slot 101, the
                    // first such slot ends the loop. Example: 102 and 103 enabled, 104 disabled:
                    // 102 and 103 are added and the loop stops at 104 without reading 105 to 250.
                    // Slots 1 to 101 are always all read.
                    if (ProcessLauncher.ParseBool(ConfigReader.ReadValue("ExternalApplications", "Enabled_" + ObjectConverter.ToText(foo).Replace(" ", ""), "False")) & foo != 99) {
                        if (StringCompare.Compare(ConfigReader.ReadValue("ExternalApplications", "Name_" + ObjectConverter.ToText(foo).Replace(" ", ""), ""), "", false) != 0 && StringCompare.Compare(ConfigReader.ReadValue("ExternalApplications", "Path_" + ObjectConverter.ToText(foo).Replace(" ", ""), ""), "", false) != 0 && StringCompare.Compare(ConfigReader.ReadValue("ExternalApplications", "CMD_" + ObjectConverter.ToText(foo).Replace(" ", ""), ""), "", false) != 0) {
                            count += 1;
                            GameList.MenuItems[count].d = ConfigReader.ReadValue("ExternalApplications", "Snap_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                            if (StringCompare.Compare(GameList.MenuItems[count].d, "", false) == 0) {
                                GameList.MenuItems[count].d = "gameextext";
                            }

                            GameList.MenuItems[count].e = ConfigReader.ReadValue("ExternalApplications", "Name_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                            GameList.MenuItems[count].Info = ConfigReader.ReadValue("ExternalApplications", "cmd_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                            GameList.MenuItems[count].Path = StringUtil.LCase(ConfigReader.ReadValue("ExternalApplications", "Path_" + ObjectConverter.ToText(foo).Replace(" ", ""), "")).Replace("[apppath]", AppState.AppPath);
                            GameList.MenuItems[count].s = ConfigReader.ReadValue("ExternalApplications", "ShowDesktop_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                            GameList.MenuItems[count].p = "-|-App-|-";
                            GameList.MenuItems[count].MapKeys = ConfigReader.ReadValue("ExternalApplications", "MapKeys_" + ObjectConverter.ToText(foo).Replace(" ", ""), "");
                            GameList.MenuItems[count].u = foo;
                        }
                    } else if (foo > 101) {
                        break;
                    }
                }

                // The theme picker, statistics, weather and screen-saver entries follow the
                // applications. Statistics also needs HideSystemPages false.
                if (AppState.ShowThemePicker) {
                    count += 1;
                    GameList.MenuItems[count].d = "themes";
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuThemes;
                    GameList.MenuItems[count].p = "-|-THEMEPICKER-|-";
                    GameList.MenuItems[count].z = "ISLIST";
                }

                if (AppState.ShowStatistics && (AppState.HideSystemPages == false)) {
                    count += 1;
                    GameList.MenuItems[count].d = "stats";
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuStatistics;
                    GameList.MenuItems[count].p = "-|-STATISTICS-|-";
                }

                // The weather page needs a non-empty Weather Code, an existing
                // AppHost.WeatherForm, and EnablePage (default "true").
                if (((StringCompare.Compare(AppState.ConfigStore.ReadValue("Weather", "Code", "London"), "", false) != 0) & (AppHost.WeatherForm != null)) && ProcessLauncher.ParseBool(AppState.ConfigStore.ReadValue("Weather", "EnablePage", "true"))) {
                    count += 1;
                    GameList.MenuItems[count].d = "weather";
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuWeather;
                    GameList.MenuItems[count].p = "-|-WEATHER-|-";
                }

                if (AppState.ShowScreenSaver) {
                    count += 1;
                    GameList.MenuItems[count].d = "ScreenSaver";
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuScreenSaver;
                    GameList.MenuItems[count].p = "-|-SCREENIE-|-";
                }
            }

            // At stage 0 the control entry appears when any of exit, suspend, hibernate, restart,
            // shutdown or log off is not hidden, or ShowHiddenItems is set. These are the same
            // flags that gate the stage-5 entries.
            if (!AppState.SingleMenu && requestedStage == 0) {
                if ((!AppState.HideExit || !AppState.HideSuspend || !AppState.HideHibernate || !AppState.HideRestart || !AppState.HideShutdown || !AppState.HideLogOff || AppState.ShowHiddenItems)) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuControl;
                    GameList.MenuItems[count].d = "CONTROL";
                    GameList.MenuItems[count].p = "-|-STARTCONTROL-|-";
                    GameList.MenuItems[count].z = "ISLIST";
                }
            }

            // SingleMenu gets no control entry. Instead, an entry with title " ", d "||TEXT||" and
            // no p marker is placed before the power options that follow.
            if ((AppState.SingleMenu)) {
                if ((!AppState.HideExit || !AppState.HideRestart || !AppState.HideSuspend || !AppState.HideHibernate || !AppState.HideShutdown || !AppState.HideLogOff || AppState.ShowHiddenItems)) {
                    count += 1;
                    GameList.MenuItems[count].e = " ";
                    GameList.MenuItems[count].d = "||TEXT||";
                }
            }

            // Power options: stage 5, or SingleMenu. Here the update entry is added only in
            // SimpleMenu or ArcadeOnly.
            if ((AppState.SingleMenu || requestedStage == 5)) {
                if (!mameDisabled) {
                    if ((RuntimeFlags2.SimpleMenu || RuntimeFlags2.ArcadeOnly)) {
                        if (AppState.ShowUpdate) {
                            count += 1;
                            GameList.MenuItems[count].e = Resources.AppSettings.MenuUpdate;
                            GameList.MenuItems[count].d = "Update";
                            GameList.MenuItems[count].p = "-|-Update-|-";
                        }
                    }
                }

                if ((!AppState.HideExit || AppState.ShowHiddenItems)) {
                    count += 1;
                    GameList.MenuItems[count].e = Resources.AppSettings.MenuExit;
                    GameList.MenuItems[count].d = "Exit";
                    GameList.MenuItems[count].p = "-|-Exit-|-";
                }

                // In hosted mode, log off, suspend, hibernate, shutdown and restart are never
                // offered, while exit still is. With a UserName, the log-off title gets the name
                // appended and p becomes -|-LogOffUser-|-; otherwise p is -|-LogOff-|-.
                if ((!AppState.HideLogOff || AppState.ShowHiddenItems)) {
                    if (!ProcessLauncher.IsHostedMode()) {
                        count += 1;
                        if (StringCompare.Compare(AppState.UserName, "", false) != 0) {
                            GameList.MenuItems[count].e = Resources.AppSettings.MenuLogOffUser + " " + AppState.UserName;
                            GameList.MenuItems[count].d = "LogOff";
                            GameList.MenuItems[count].p = "-|-LogOffUser-|-";
                        } else {
                            GameList.MenuItems[count].e = Resources.AppSettings.MenuLogOff;
                            GameList.MenuItems[count].d = "LogOff";
                            GameList.MenuItems[count].p = "-|-LogOff-|-";
                        }
                    }
                }

                if ((!AppState.HideSuspend || AppState.ShowHiddenItems)) {
                    if (!ProcessLauncher.IsHostedMode()) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuSuspend;
                        GameList.MenuItems[count].d = "Suspend";
                        GameList.MenuItems[count].p = "-|-Suspend-|-";
                    }
                }

                if ((!AppState.HideHibernate || AppState.ShowHiddenItems)) {
                    if (!ProcessLauncher.IsHostedMode()) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuHibernate;
                        // Hibernate reuses d "Suspend" and restart uses d "Shutdown", so only p
                        // tells these entries apart.
                        GameList.MenuItems[count].d = "Suspend";
                        GameList.MenuItems[count].p = "-|-Hibernate-|-";
                    }
                }

                if ((!AppState.HideShutdown || AppState.ShowHiddenItems)) {
                    if (!ProcessLauncher.IsHostedMode()) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuShutdown;
                        GameList.MenuItems[count].d = "ShutDown";
                        GameList.MenuItems[count].p = "-|-Shutdown-|-";
                    }
                }

                if ((!AppState.HideRestart || AppState.ShowHiddenItems)) {
                    if (!ProcessLauncher.IsHostedMode()) {
                        count += 1;
                        GameList.MenuItems[count].e = Resources.AppSettings.MenuRestart;
                        GameList.MenuItems[count].d = "Shutdown";
                        GameList.MenuItems[count].p = "-|-Restart-|-";
                    }
                }
            }

            // Normal exit point: count is published, and while MenuLoaded is false PendingAction
            // is set to 2. The compact branch never reaches this block.
            AppState.ListCount = count;
            if (!AppState.MenuLoaded) {
                AppState.PendingAction = 2;
            }
        }

        // Reads game slots 1 to 15 of GameList.Games and returns true at the first non-empty Tag.
        // When all 15 Tags are empty it returns false.
        bool HasMultiplayerGames() {
            for (int game = 1; game <= 15; ++game) {
                if (StringCompare.Compare(GameList.Games[game].Tag, "", false) != 0) {
                    return true;
                }
            }
            return false;
        }
    }
}
