/*
 * Decides what happens to the selected list entry from the current screen number and the entry's
 * category, item type, name and data. RunLaunchCommand handles moving between screens, toggling
 * favorites, starting CPWizard after a fade, choosing the playback screen for video and disc
 * entries, and editing radio stations. RunSecondaryCommand handles the screens that list games: it
 * opens artwork or manuals, or builds a launch request and starts the game. Both methods read and
 * write the shared AppState, GameList and EmulatorConfig. Each returns true when one of its
 * branches handled the entry and false when none matched. Game and CPWizard starts prepare only
 * while RuntimeFlags2.FadeLevel is exactly 1, so a repeated call during a fade skips preparation.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;

public partial class MainForm : Form
    {
        /// <summary>
        /// Returns true when a branch handled the selected entry and false when nothing matched,
        /// which includes switch cases that break out. The switch runs only in extended mode or
        /// when AppState.ForceLaunch is set; otherwise control goes straight to the screen checks
        /// after it.
        /// </summary>
        private bool RunLaunchCommand()
        {
            // Display name of the selected entry; the part StringUtil.FileName returns from it is
            // compared with the special words below, so an entry named 'cp' opens the CPWizard
            // branch and one named 'fav' the favorites toggle.
            string romName = GameList.Items[AppState.SelectedIndex].Name;

            // Without extended mode or a forced launch, no case of this switch runs, so screens
            // such as 7 and 60 skip to the chain below and end with false.
            if (extendedMode || AppState.ForceLaunch)
            {
                switch (AppState.CurrentScreen)
                {
                    case 0:
                    case 2:
                    case 4:
                    case 6:
                    case 800:
                    case 801:
                    case 2011:
                        {
                            // Search text is cleared on these three screens before the category
                            // tests, so it is empty whichever branch follows.
                            if (AppState.CurrentScreen == 800 || AppState.CurrentScreen == 2011 || AppState.CurrentScreen == 801)
                                AppState.SearchText = "";

                            // StringCompare.Compare returning 0 is treated as a match throughout.
                            // An [EMU] entry opens screen 1001 only when its emulator has
                            // SkipGameList unset; with it set, the entry falls to the later tests
                            // and ends on screen 7.
                            if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Category, "[EMU]", false) == 0 && !EmulatorConfig.Emulators[GameList.Items[AppState.SelectedIndex].Index].SkipGameList)
                            {
                                ChangeScreen(1001, true, false, true);
                                AppState.SearchText = "";
                                // This check reads CurrentScreen after ChangeScreen(1001) has run,
                                // so it depends on the screen that call leaves set.
                                if (AppState.CurrentScreen == 29)
                                {
                                    AppState.MediaType = "EMU";
                                    AppState.LastMediaType = AppState.MediaType;
                                }
                                // The entry's Index selects the emulator; a value past the last
                                // slot of Emulators is reset to 0. For example, Index 12 with an
                                // upper bound of 9 becomes 0.
                                EmulatorConfig.CurrentIndex = GameList.Items[AppState.SelectedIndex].Index;
                                if (EmulatorConfig.CurrentIndex > StringUtil.UpperBound(EmulatorConfig.Emulators))
                                    EmulatorConfig.CurrentIndex = 0;
                                return true;
                            }

                            if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Category, "[DAPHNE]", false) == 0)
                            {
                                if (AppState.CurrentScreen == 29)
                                {
                                    AppState.MediaType = "DAPHNE";
                                    AppState.LastMediaType = AppState.MediaType;
                                }
                                // 1000 is the emulator index set for Daphne entries here and in
                                // RunSecondaryCommand, where AudioPlayer.EmulatorIndex also
                                // receives 1000 for Daphne launches.
                                EmulatorConfig.CurrentIndex = 1000;
                                ChangeScreen(1002, true, false, true);
                                AppState.SearchText = "";
                                return true;
                            }

                            // Only the search screen records a media type before the switch to
                            // screen 7; entries arriving from screens 0, 2, 4, 6, 800 and 801 keep
                            // their previous MediaType.
                            if (AppState.CurrentScreen == 2011)
                            {
                                AppState.MediaType = "SEARCH";
                                AppState.LastMediaType = AppState.MediaType;
                            }
                            ChangeScreen(7, true, false, true);
                            return true;
                        }

                    // These screens act here only for [MAME] entries. Other categories break out,
                    // and none of the checks after the switch match these screen numbers, so the
                    // result is false; RunSecondaryCommand handles the non-MAME entries on the
                    // same screens.
                    case 220:
                    case 2220:
                    case 222:
                    case 2222:
                    case 224:
                    case 2224:
                    case 226:
                    case 2226:
                    case 20:
                    case 2228:
                    case 228:
                        {
                            if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Category, "[MAME]", false) != 0)
                                break;
                            ChangeScreen(7, true, false, true);
                            return true;
                        }

                    // On screen 7 an entry is not launched when it is in the favorites folder,
                    // when its Data is '---TEXT---' or contains '||*', or when its file name is
                    // one of the listed words. Of those words, only 'cp' and 'fav' have their own
                    // branches; the rest break out and the method returns false.
                    case 7:
                        {
                            // The single & operators evaluate every comparison instead of stopping
                            // at the first false one; the whole test is true only when all of them
                            // hold.
                            if ( // not favorites
                                StringCompare.Compare(StringUtil.FileName(GameList.Items[AppState.SelectedIndex].Tag), StringUtil.FileName(Resources.AppSettings.FavoritesFolder), false) != 0
                            & StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Data, "---TEXT---", false) != 0
                            & !StringUtil.Contains(GameList.Items[AppState.SelectedIndex].Data, "||*")
                            & StringCompare.Compare(StringUtil.FileName(romName), "cabinet", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "manual", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "mameinfo", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "history", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "commands", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "panel", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "title", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "pcb", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "artwork", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "marquee", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "cabinet3d", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "flyer", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "fav", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "-addnetplay-", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "-removenetplay-", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "cp", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "hi", false) != 0)
                            {
                                // An OTHERSYS entry switches to another emulator's list. Readiness
                                // is checked for the emulator at CurrentIndex before CurrentIndex
                                // moves to the entry's Index. If the check fails nothing changes,
                                // but true is still returned.
                                if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].ItemType, "OTHERSYS", false) == 0)
                                {
                                    if (AudioPlayer.IsEmulatorReady(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].Name))
                                    {
                                        EmulatorConfig.CurrentIndex = GameList.Items[AppState.SelectedIndex].Index;
                                        if (EmulatorConfig.CurrentIndex > StringUtil.UpperBound(EmulatorConfig.Emulators))
                                            EmulatorConfig.CurrentIndex = 0;
                                        ChangeScreen(1001, true, false, true);
                                    }
                                }
                                else
                                    ChangeScreen(7, true, false, true);
                                return true;
                            }

                            else if (StringCompare.Compare(StringUtil.FileName(romName), "cp", false) == 0)                  // Cpw
                            {
                                // With CPWizard disabled, screen 50 is shown and no fade or launch
                                // takes place.
                                if (!AppState.CpWizardEnabled)
                                { ChangeScreen(50, true, false, true); }
                                else
                                {
                                    // The launch is spread over repeated calls. The first call
                                    // sees FadeLevel exactly 1, plays the launch sound and sets
                                    // the level to 0.89. Each call then subtracts FadeStep and
                                    // returns true with IsBusy set until the level is -0.5 or
                                    // lower. With a FadeStep of 0.1 the first call leaves 0.79 and
                                    // the fourteenth leaves -0.51, so the fifteenth call launches.
                                    if (RuntimeFlags2.FadeLevel == 1d)
                                    {
                                        SoundPlayer.Play(ref SoundPlayer.LaunchSound);
                                        RuntimeFlags2.FadeLevel = 0.89d;
                                    }

                                    if (RuntimeFlags2.FadeLevel > -0.5d)
                                    {
                                        RuntimeFlags2.FadeLevel = RuntimeFlags2.FadeLevel - RuntimeFlags2.FadeStep;
                                        AppState.IsBusy = true;
                                        return true;
                                    }
                                    // After the fade, the main timer is stopped and the display
                                    // shut down before the external program runs; ResumeFromPause
                                    // is called after ProcessLauncher.Run.
                                    AppState.IsBusy = false;

                                    mainTimer.Enabled = false;
                                    ShutdownDisplay(false);

                                    // The program path is wrapped in double quotes so that a path
                                    // with spaces stays one argument. The game passed is the
                                    // current entry's Data; a Data of 'pacman' gives "<path>" -emu
                                    // mame -game pacman -show.
                                    string argu1 = "\"" + AppState.CpWizardPath + "\" -emu mame -game " + GameList.Current.Data + " -show";
                                    Logger.Write("Launching CPWizard: " + argu1);
                                    ProcessLauncher.Run(argu1, 1, true);
                                    ResumeFromPause();
                                }
                                return true;
                            }
                            else if (StringCompare.Compare(StringUtil.FileName(romName), "fav", false) == 0)           // favorites
                            {
                                // The favorite flag lives on the GameList.Entries record at
                                // AppState.EntryIndex, not on the list item. It is flipped,
                                // FavoriteStore is updated under slot 0 with the entry's Data, and
                                // the message reports the new state.
                                if (GameList.Entries[AppState.EntryIndex].IsFavorite)
                                {
                                    ShowMessage(Resources.AppSettings.FavoriteRemovedText);
                                    GameList.Entries[AppState.EntryIndex].IsFavorite = false;
                                    FavoriteStore.Set(0, GameList.Entries[AppState.EntryIndex].Data, false);
                                }
                                else
                                {
                                    ShowMessage(Resources.AppSettings.FavoriteAddedText);
                                    GameList.Entries[AppState.EntryIndex].IsFavorite = true;
                                    FavoriteStore.Set(0, GameList.Entries[AppState.EntryIndex].Data, true);
                                }
                                SoundPlayer.Play(ref SoundPlayer.SelectSound);

                                // After the toggle, the game view is reloaded for
                                // GameList.Current.Data, passing false for every option and an
                                // empty string by reference.
                                AppState.IsBusy = false;
                                string sni = GameList.Current.Data;
                                bool aptf = false;
                                bool gf = false;
                                bool qp = false;
                                string ps = "";
                                LoadGameView(sni, aptf, gf, qp, ref ps, false, false);
                                return true;
                            }

                            // Other special entries, such as 'manual' or 'hi', break out of the
                            // switch; no check after it matches screen 7, so the method returns
                            // false.
                            break;
                        }

                    // Handled like screen 7 with two differences: the '||*' test uses
                    // StringUtil.ContainsPattern instead of StringUtil.Contains, and the favorites
                    // branch reloads the view for AppState.CurrentGameName.
                    case 60:
                        {      // game history
                            if ( // not favorites
                                StringCompare.Compare(StringUtil.FileName(GameList.Items[AppState.SelectedIndex].Tag), StringUtil.FileName(Resources.AppSettings.FavoritesFolder), false) != 0
                            & StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Data, "---TEXT---", false) != 0
                            & !StringUtil.ContainsPattern(GameList.Items[AppState.SelectedIndex].Data, "||*")
                            & StringCompare.Compare(StringUtil.FileName(romName), "cabinet", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "manual", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "mameinfo", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "history", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "commands", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "panel", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "title", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "pcb", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "artwork", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "marquee", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "cabinet3d", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "flyer", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "-addnetplay-", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "-removenetplay-", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "fav", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "cp", false) != 0
                            & StringCompare.Compare(StringUtil.FileName(romName), "hi", false) != 0)
                            {
                                if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].ItemType, "OTHERSYS", false) == 0)

                                {
                                    if (AudioPlayer.IsEmulatorReady(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].Name))
                                    {
                                        EmulatorConfig.CurrentIndex = GameList.Items[AppState.SelectedIndex].Index;
                                        if (EmulatorConfig.CurrentIndex > StringUtil.UpperBound(EmulatorConfig.Emulators))
                                            EmulatorConfig.CurrentIndex = 0;
                                        ChangeScreen(1001, true, false, true);
                                    }
                                }
                                else
                                     ChangeScreen(7, true, false, true);
                                return true;
                            }

                            else if (StringCompare.Compare(StringUtil.FileName(romName), "cp", false) == 0)                // Cpw
                            {
                                // As on screen 7, CPWizard starts only after a fade spread over
                                // repeated calls; each call returns true while FadeLevel stays
                                // above -0.5.
                                if (!AppState.CpWizardEnabled)
                                { ChangeScreen(50, true, false, true); }
                                else
                                {
                                    if (RuntimeFlags2.FadeLevel == 1d)
                                    {
                                        SoundPlayer.Play(ref SoundPlayer.LaunchSound);
                                        RuntimeFlags2.FadeLevel = 0.89d;
                                    }

                                    if (RuntimeFlags2.FadeLevel > -0.5d)
                                    {
                                        RuntimeFlags2.FadeLevel = RuntimeFlags2.FadeLevel - RuntimeFlags2.FadeStep;
                                        AppState.IsBusy = true;
                                        return true;
                                    }
                                    AppState.IsBusy = false;

                                    mainTimer.Enabled = false;
                                    ShutdownDisplay(false);

                                    string argu1 = "\"" + AppState.CpWizardPath + "\" -emu mame -game " + GameList.Current.Data + " -show";
                                    Logger.Write("Launching CPWizard: " + argu1);
                                    ProcessLauncher.Run(argu1, 1, true);
                                    ResumeFromPause();
                                }
                                return true;
                            }
                            else if (StringCompare.Compare(StringUtil.FileName(romName), "fav", false) == 0)// favorites
                            {
                                // Toggles the IsFavorite flag on the entry at AppState.EntryIndex
                                // and stores it under slot 0, as screen 7 does.
                                if (GameList.Entries[AppState.EntryIndex].IsFavorite)
                                {
                                    ShowMessage(Resources.AppSettings.FavoriteRemovedText);
                                    GameList.Entries[AppState.EntryIndex].IsFavorite = false;
                                    FavoriteStore.Set(0, GameList.Entries[AppState.EntryIndex].Data, false);
                                }
                                else
                                {
                                    ShowMessage(Resources.AppSettings.FavoriteAddedText);
                                    GameList.Entries[AppState.EntryIndex].IsFavorite = true;
                                    FavoriteStore.Set(0, GameList.Entries[AppState.EntryIndex].Data, true);
                                }
                                SoundPlayer.Play(ref SoundPlayer.SelectSound);

                                AppState.IsBusy = false;
                                string sni = AppState.CurrentGameName;
                                bool aptf = false;
                                bool gf = false;
                                bool qp = false;
                                string ps = "";
                                LoadGameView(sni, aptf, gf, qp, ref ps, false, false);
                                return true;
                            }

                            // Other entries break out; no check below matches screen 60, so the
                            // result is false.
                            break;
                        }
                }
            }
            // These four screens choose a playback screen for the entry, and the branch returns
            // true whichever inner path runs.
            if (AppState.CurrentScreen == 40 | AppState.CurrentScreen == 399 | AppState.CurrentScreen == 1005 | AppState.CurrentScreen == 410 | AppState.CurrentScreen == 410 | AppState.CurrentScreen == 1005)
            {
                // An entry whose StringUtil.Extension is '-RIPDVD-' goes to screen 1007 only from
                // screen 1005; from the other three screens it continues to the tests below.
                if (StringCompare.Compare(StringUtil.Extension(romName), "-RIPDVD-", false) == 0 && AppState.CurrentScreen == 1005)
                {
                    ChangeScreen(1007, true, false, true);
                }
                else if (StringCompare.Compare(romName, "BOX", false) == 0)
                {
                    AppState.IsBusy = false;
                    ShowImageViewer(true);
                }

                else if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Category, "1000", false) == 0)
                {
                    AppState.MediaType = "VIDEO";
                    AppState.LastMediaType = AppState.MediaType;
                    ChangeScreen(40, true, false, true);
                }

                else
                {
                    // VIDEO is chosen only when all three hold: the screen is neither 410 nor
                    // 1005, MediaSize is 0 or less, and StringUtil.IndexOf places '.dummyvob' at
                    // position 1 or lower in Data. Otherwise the type is DVDDISK; a MediaSize of
                    // 4000, for example, always gives DVDDISK.
                    if ( // VIDEO MODE
                        (AppState.CurrentScreen != 410 && AppState.CurrentScreen != 1005 && !(GameList.Items[AppState.SelectedIndex].MediaSize > 0)) & StringUtil.IndexOf(GameList.Items[AppState.SelectedIndex].Data, ".dummyvob") <= 1
                        )
                        AppState.MediaType = "VIDEO";
                    else
                        AppState.MediaType = "DVDDISK";
                    AppState.LastMediaType = AppState.MediaType;

                    // Artwork slot 16 and a disabled overlay are set for every playback target
                    // below, the same values the branch for screens 130 to 134 uses.
                    AppState.ArtworkSlot = 16;

                    AppState.OverlayEnabled = false;
                    // An ':m3u' in Data always leads to 400. Outside extended mode, on screens
                    // 399, 410 or 1005, or for a '.dummyvob' entry, the size, bookmark and
                    // database tests choose between 1005 and 400. Any remaining entry goes to 399.
                    if (StringUtil.IndexOf(GameList.Items[AppState.SelectedIndex].Data, ":m3u") > 0)
                        AppState.CurrentScreen = 400;
                    else if (!extendedMode || AppState.CurrentScreen == 399 || AppState.CurrentScreen == 410 || StringUtil.IndexOf(GameList.Items[AppState.SelectedIndex].Data, ".dummyvob") > 1 || AppState.CurrentScreen == 1005)
                    {
                        // A MediaSize above 1006 goes straight to 1005; 1007 does, 1006 does not.
                        if (GameList.Items[AppState.SelectedIndex].MediaSize > 1006)
                            AppState.CurrentScreen = 1005;
                        else if (extendedMode && (AppState.CurrentScreen == 410 || StringUtil.IndexOf(GameList.Items[AppState.SelectedIndex].Data, ".dummyvob") > 1))
                        {
                            // The path joins BaseDirectory, DATA\DVDBOOKMARKS and the entry's Tag
                            // plus '.bmk'; a Tag of 'film' gives ...\DATA\DVDBOOKMARKS\film.bmk.
                            // If that bookmark file exists, the entry goes to 1005 without a
                            // database lookup.
                            string argHandle = AppState.BaseDirectory + "\\DATA\\DVDBOOKMARKS\\" + GameList.Items[AppState.SelectedIndex].Tag + ".bmk";
                            if (FileHelper.Exists(ref argHandle))
                                AppState.CurrentScreen = 1005;
                            else
                            {
                                // Screen 1005 is chosen only when GetMovieDetails returns text
                                // that is still non-empty after 'No Data Available' is removed. An
                                // empty result, that placeholder alone, or any exception while
                                // opening or querying leads to 400.
                                var connDB = new SQLiteConnection(ConnectionStrings.Database);
                                try
                                {
                                    connDB.Open();

                                    string strRom = GameList.Current.Data;
                                    string argstrdb = GameList.Current.Tag;
                                    // argHandle is cleared and reused as a ref argument. None of
                                    // the ref outputs filled by GetMovieDetails are read
                                    // afterwards; only its returned text decides the screen.
                                    bool CheckCreateTab = false;
                                    bool the_scraping = false;
                                    argHandle = "";
                                    string xmArt = "video";
                                    string xmArtPath = "";
                                    string ret25 = "";
                                    string wheel = "";
                                    string fanart = "";
                                    string rimgs = "";
                                    string cps6 = "";
                                    string bezel = "";

                                    if (StringCompare.Compare(StringUtil.Replace(GetMovieDetails(strRom, argstrdb, ref connDB, CheckCreateTab, the_scraping, ref argHandle, xmArt, xmArtPath, ref ret25, ref wheel, ref fanart, ref rimgs, ref cps6, ref bezel), "No Data Available", ""), "", false) != 0)
                                    {
                                        AppState.CurrentScreen = 1005;
                                    }
                                    else
                                    {
                                        AppState.CurrentScreen = 400;
                                    }

                                    connDB.Close();
                                }
                                catch (Exception)
                                {
                                    AppState.CurrentScreen = 400;
                                }
                            }
                        }
                        else
                            AppState.CurrentScreen = 400;
                    }
                    else
                    {
                        // In extended mode, an entry on screen 40 whose Data has neither ':m3u'
                        // nor '.dummyvob' past position 1 goes to 399.
                        AppState.CurrentScreen = 399;
                    }

                    // For every playback target, info and panel are hidden and the background is
                    // set to VIDEO. LastMediaType is copied again after the screen choice.
                    AppState.InfoVisible = false;
                    AppState.PanelVisible = false;

                    AppState.IsBusy = false;
                    BackgroundSlots.Current = "VIDEO";
                    SoundPlayer.Play(ref SoundPlayer.SelectSound);
                    AppState.LastMediaType = AppState.MediaType;
                }
                return true;
            }

            else if (AppState.CurrentScreen == 130 | AppState.CurrentScreen == 133 | AppState.CurrentScreen == 134)
            {
                // The target is 135 when the front end is disabled and 131 otherwise; the screen
                // is assigned directly rather than through ChangeScreen.
                AppState.OverlayEnabled = false;
                if (AppState.FrontEndDisabled)
                    AppState.CurrentScreen = 135;
                else
                    AppState.CurrentScreen = 131;

                AppState.ArtworkSlot = 16;

                AppState.InfoVisible = false;
                AppState.PanelVisible = false;
                AppState.IsBusy = false;
                SoundPlayer.Play(ref SoundPlayer.SelectSound);
                return true;
            }
            else if (AppState.CurrentScreen == 132)
            {
                // Screen 132 forwards to 133 through ChangeScreen and reports the entry handled.
                ChangeScreen(133, true, false, true);
                return true;
            }
            else
            {
                // On screen 131 only list positions 1 and 2 act. Any other position falls through
                // and, since the screen is not 120, the method returns false.
                if (AppState.CurrentScreen == 131)
                {
                    if (AppState.SelectedIndex == 1)
                    {
                        ChangeScreen(135, true, false, true);
                        return true;
                    }
                    else if (AppState.SelectedIndex == 2)   // Radio
                    {
                        // Position 2 toggles a radio station in the 'Radio' config section. A
                        // checked entry with Index 1 to 40 is disabled with 'False', and a checked
                        // entry with a larger Index has its Enabled, URL and NAME keys cleared. An
                        // unchecked entry with Index 1 to 40 is enabled with 'True', and any other
                        // unchecked entry is added in the first free slot from 80 to 200.
                        if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Tag, Resources.AppSettings.CheckedText, false) == 0)
                        {
                            if (GameList.Items[AppState.SelectedIndex].Index <= 40 & GameList.Items[AppState.SelectedIndex].Index > 0)
                                AppState.ConfigStore.Write("Radio", "Enabled_" + GameList.Items[AppState.SelectedIndex].Index.ToString(), "False");
                            else if (GameList.Items[AppState.SelectedIndex].Index > 0)
                            {
                                AppState.ConfigStore.Write("Radio", "Enabled_" + GameList.Items[AppState.SelectedIndex].Index.ToString(), "");
                                AppState.ConfigStore.Write("Radio", "URL_" + GameList.Items[AppState.SelectedIndex].Index.ToString(), "");
                                AppState.ConfigStore.Write("Radio", "NAME_" + GameList.Items[AppState.SelectedIndex].Index.ToString(), "");
                            }
                        }
                        else if (GameList.Items[AppState.SelectedIndex].Index <= 40 & GameList.Items[AppState.SelectedIndex].Index > 0)
                            AppState.ConfigStore.Write("Radio", "Enabled_" + GameList.Items[AppState.SelectedIndex].Index.ToString(), "True");
                        else
                        {
                            // A slot is free when its Enabled_, Name_ and URL_ values all read as
                            // empty. The first free slot gets Enabled True plus the name and data
                            // of list item 1, and the loop stops. With slots 80 and 81 taken the
                            // station goes to 82; if all 121 slots from 80 to 200 are taken,
                            // nothing is written.
                            var i = 80;
                            do
                            {
                                // Key names for reading are built from ObjectConverter.ToText with
                                // spaces removed, while the writes below use i.ToString().
                                if (StringCompare.Compare(ConfigReader.Read("Radio", "Enabled_" + StringUtil.Replace(ObjectConverter.ToText(i), " ", ""), ""), "", false) == 0
                                & StringCompare.Compare(ConfigReader.Read("Radio", "Name_" + StringUtil.Replace(ObjectConverter.ToText(i), " ", ""), ""), "", false) == 0
                                & StringCompare.Compare(ConfigReader.Read("Radio", "URL_" + StringUtil.Replace(ObjectConverter.ToText(i), " ", ""), ""), "", false) == 0)
                                {
                                    AppState.ConfigStore.Write("Radio", "Enabled_" + i.ToString(), "True");
                                    AppState.ConfigStore.Write("Radio", "Name_" + i.ToString(), GameList.Items[1].Name);
                                    AppState.ConfigStore.Write("Radio", "Url_" + i.ToString(), GameList.Items[1].Data);

                                    break;
                                }
                                i += 1;
                            }
                            while (!(i > 200));
                        }
                        // Whichever radio branch ran, the name and data of list item 1 are passed
                        // to SetFavoriteEntry and true is returned.
                        SoundPlayer.Play(ref SoundPlayer.SelectSound);
                        SetFavoriteEntry(GameList.Items[1].Name, GameList.Items[1].Data);
                        AppState.IsBusy = false;
                        return true;
                    }
                }

                // On screen 120, a category '1000' entry reopens screen 120 through ChangeScreen.
                // Any other entry plays the select sound, clears IsBusy and is opened with
                // OpenSelectedMedia.
                if (AppState.CurrentScreen == 120)
                {
                    if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Category, "1000", false) == 0)
                    {
                        ChangeScreen(120, true, false, true);
                    }
                    else
                    {
                        SoundPlayer.Play(ref SoundPlayer.SelectSound);
                        AppState.IsBusy = false;
                        OpenSelectedMedia();
                    }
                    return true;
                }
            }
            // Reached when no branch above returned, including every break out of the switch.
            return false;
        }

        /// <summary>
        /// Handles the game-list screens: 1002 for Daphne, 1001, 1003 and 1004 for an emulator's
        /// list, and the 220-family screens for non-MAME entries. It returns true once one of these
        /// screen groups matches, even when the chosen action does nothing. Otherwise it returns
        /// false, which covers every [MAME] entry outside screens 1001 to 1004.
        /// </summary>
        private bool RunSecondaryCommand()
        {
            string romName = GameList.Items[AppState.SelectedIndex].Name;

            if (AppState.CurrentScreen == 1002)
            {
                // A favorites row is recognized only when the file names of both its Data and its
                // Name are 'fav'. Here the checked state is kept in the item's Tag text and
                // compared with UncheckedText. It is stored through FavoriteStore under emulator
                // index 1000 with GameList.Current.Name, whereas RunLaunchCommand uses an
                // IsFavorite flag and slot 0.
                if (StringCompare.Compare(StringUtil.FileName(GameList.Items[AppState.SelectedIndex].Data), "fav", false) == 0 & StringCompare.Compare(StringUtil.FileName(romName), "fav", false) == 0)      // Favorites 
                {
                    SoundPlayer.Play(ref SoundPlayer.SelectSound);

                    EmulatorConfig.CurrentIndex = 1000;
                    var sn = ProcessLauncher.GetTitle(GameList.Current.Data);
                    if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Tag, Resources.AppSettings.UncheckedText, false) == 0)
                    {
                        ShowMessage(Resources.AppSettings.FavoriteAddedText);
                        GameList.Items[AppState.SelectedIndex].Tag = Resources.AppSettings.CheckedText;
                        FavoriteStore.Set(EmulatorConfig.CurrentIndex, GameList.Current.Name, true);
                    }
                    else
                    {
                        ShowMessage(Resources.AppSettings.FavoriteRemovedText);
                        GameList.Items[AppState.SelectedIndex].Tag = Resources.AppSettings.UncheckedText;
                        FavoriteStore.Set(EmulatorConfig.CurrentIndex, GameList.Current.Name, false);
                    }
                    AppState.IsBusy = false;


                    return true;
                }

                // A null ItemType is treated as empty, so it takes the default case and the entry
                // is launched with Daphne.
                switch (GameList.Items[AppState.SelectedIndex].ItemType ?? "")
                {
                    case "TITLE": // Title
                    case "FLYER": // Flyer
                    case "CABINET": // Cabinet
                    case "PANEL": // Panel
                    case "MARQUEE": // Marquee
                        {
                            AppState.IsBusy = false;
                            ShowImageViewer(true);
                            break;
                        }

                    // IsBusy is set before OpenManual, and any exception from it is swallowed. If
                    // IsBusy has been cleared by the time OpenManual returns, StopWorker is
                    // called.
                    case "GAMEMANUAL":
                        {
                            AppState.IsBusy = true;
                            try
                            {
                                OpenManual(romName);
                            }
                            catch (Exception)
                            {
                            }
                            if (!AppState.IsBusy)
                                StopWorker();
                            break;
                        }

                    default:
                        {
                            // The request carries the Daphne path and an empty game key, the
                            // entry's Data as the ROM path, and the entry's descriptive fields
                            // copied into Details.
                            var ds1 = default(AudioPlayer.LaunchRequest);
                            ds1.EmulatorName = "DAPHNE";
                            ds1.GameKey = "";
                            ds1.EmulatorPath = EmulatorConfig.DaphnePath;
                            ds1.RomPath = GameList.Items[AppState.SelectedIndex].Data;
                            ds1.Details.Description = GameList.Items[AppState.SelectedIndex].Description;
                            ds1.Details.Year = GameList.Items[AppState.SelectedIndex].Year;
                            ds1.Details.Genre = GameList.Items[AppState.SelectedIndex].Genre;
                            ds1.Details.Publisher = GameList.Items[AppState.SelectedIndex].Publisher;
                            ds1.Details.RomName = GameList.Items[AppState.SelectedIndex].Name;
                            AudioPlayer.EmulatorIndex = 1000;

                            // Prepare runs only while FadeLevel is exactly 1; once the level has
                            // moved, RunGame is called directly without preparing again. A failed
                            // Prepare just clears IsBusy.
                            if (RuntimeFlags2.FadeLevel == 1d)
                            {
                                if (AudioPlayer.Prepare(ds1, ""))
                                    RunGame();
                                else
                                    AppState.IsBusy = false;
                            }
                            else
                            {
                                RunGame();
                            }
                            break;
                        }
                }
                return true;
            }

            else if (AppState.CurrentScreen == 1001 || AppState.CurrentScreen == 1003 || AppState.CurrentScreen == 1004)
            {
                // Same favorites toggle as on screen 1002, but stored under the current
                // EmulatorConfig.CurrentIndex instead of 1000.
                if (StringCompare.Compare(StringUtil.FileName(GameList.Items[AppState.SelectedIndex].Data), "fav", false) == 0 & StringCompare.Compare(StringUtil.FileName(romName), "fav", false) == 0)      // Favorites 
                {
                    SoundPlayer.Play(ref SoundPlayer.SelectSound);
                    var sn = ProcessLauncher.GetTitle(GameList.Current.Data);
                    if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Tag, Resources.AppSettings.UncheckedText, false) == 0)
                    {
                        ShowMessage(Resources.AppSettings.FavoriteAddedText);
                        GameList.Items[AppState.SelectedIndex].Tag = Resources.AppSettings.CheckedText;
                        FavoriteStore.Set(EmulatorConfig.CurrentIndex, GameList.Current.Name, true);
                    }
                    else
                    {
                        ShowMessage(Resources.AppSettings.FavoriteRemovedText);
                        GameList.Items[AppState.SelectedIndex].Tag = Resources.AppSettings.UncheckedText;
                        FavoriteStore.Set(EmulatorConfig.CurrentIndex, GameList.Current.Name, false);
                    }
                    AppState.IsBusy = false;


                    return true;
                }
                // Artwork item types open the image viewer and manual types open the manual.
                // String switch labels are case-sensitive, so 'gamebase' matches only that
                // lowercase spelling.
                switch (GameList.Items[AppState.SelectedIndex].ItemType ?? "")
                {
                    case "TITLE": // Title
                    case "CART": // cart
                    case "BOX":
                    case "MARQUEE": // Marquee
                    case "CONTROLS":
                    case "INSTRUCTIONS":
                    case "CUSTOMART1": // custom 
                    case "CUSTOMART2": // custom 
                    case "CUSTOMART3": // custom 
                    case "CUSTOMART4": // custom 
                    case "CUSTOMART5": // custom 
                    case "gamebase": // gamebase
                        {
                            AppState.IsBusy = false;
                            ShowImageViewer(true);
                            break;
                        }

                    case "GAMEMANUAL":
                    case "CUSTOMMANUAL1": // custom 
                    case "CUSTOMMANUAL2": // custom 
                    case "CUSTOMMANUAL3": // custom 
                    case "CUSTOMMANUAL4": // custom 
                    case "CUSTOMMANUAL5": // custom 
                        {
                            AppState.IsBusy = true;
                            try
                            {
                                OpenManual(romName);
                            }
                            catch (Exception)
                            {
                            }
                            if (!AppState.IsBusy)
                                StopWorker();
                            break;
                        }

                    // An OTHERSYS entry in category [EMU] switches to that emulator's list on
                    // screen 1001 when the current emulator is ready; an Index out of range is
                    // reset to 0. Other OTHERSYS entries clear MediaType and the item's
                    // Parameters, then go to screen 7.
                    case "OTHERSYS": // OTHER SYSTEM
                        {
                            if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Category, "[EMU]", false) == 0)
                            {
                                if (AudioPlayer.IsEmulatorReady(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].Name))
                                {
                                    EmulatorConfig.CurrentIndex = GameList.Items[AppState.SelectedIndex].Index;
                                    if (EmulatorConfig.CurrentIndex > StringUtil.UpperBound(EmulatorConfig.Emulators))
                                        EmulatorConfig.CurrentIndex = 0;
                                    ChangeScreen(1001, true, false, true);
                                }

                            }
                            else
                            {
                                AppState.MediaType = "";
                                AppState.LastMediaType = AppState.MediaType;
                                GameList.Items[AppState.SelectedIndex].Parameters = "";
                                ChangeScreen(7, true, false, true);
                            }

                            break;
                        }

                    default:
                        {
                            // A positive EmulatorOverride replaces CurrentIndex before the request
                            // is built, so the emulator name, path and AudioPlayer.EmulatorIndex
                            // all come from the override. A value of 0 or less keeps the current
                            // emulator.
                            if (GameList.Items[AppState.SelectedIndex].EmulatorOverride > 0)
                            {
                                EmulatorConfig.CurrentIndex = GameList.Items[AppState.SelectedIndex].EmulatorOverride;
                            }

                            AppState.IsBusy = true;
                            var ds1 = default(AudioPlayer.LaunchRequest);
                            ds1.EmulatorName = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].Name;
                            // The game key comes from GameList.Current.Tag, while the other fields
                            // read the item at SelectedIndex.
                            ds1.GameKey = GameList.Current.Tag;
                            ds1.EmulatorPath = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].Path;
                            ds1.RomPath = GameList.Items[AppState.SelectedIndex].Data;
                            ds1.Details.Description = GameList.Items[AppState.SelectedIndex].Description;
                            ds1.Details.Year = GameList.Items[AppState.SelectedIndex].Year;
                            ds1.Details.Genre = GameList.Items[AppState.SelectedIndex].Genre;
                            ds1.Details.Publisher = GameList.Items[AppState.SelectedIndex].Publisher;
                            ds1.Details.RomName = romName;
                            AudioPlayer.EmulatorIndex = EmulatorConfig.CurrentIndex;

                            // As with Daphne, Prepare runs only at FadeLevel 1. Later calls during
                            // the fade reapply the override and go straight to LaunchGame(false).
                            if (RuntimeFlags2.FadeLevel == 1d)
                            {
                                if (AudioPlayer.Prepare(ds1, ""))
                                    LaunchGame(false);
                                else
                                    AppState.IsBusy = false;
                            }
                            else
                            {
                                if (GameList.Items[AppState.SelectedIndex].EmulatorOverride > 0)
                                {
                                    EmulatorConfig.CurrentIndex = GameList.Items[AppState.SelectedIndex].EmulatorOverride;
                                }
                                LaunchGame(false);
                            }
                            break;
                        }
                }
                return true;
            }
            else if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Category, "[MAME]", false) != 0)
            {
                // The 220-family screens RunLaunchCommand checks, plus 227 and 2227.
                if (AppState.CurrentScreen == 220 || AppState.CurrentScreen == 2220 || AppState.CurrentScreen == 222 || AppState.CurrentScreen == 2222 || AppState.CurrentScreen == 227 || AppState.CurrentScreen == 224 || AppState.CurrentScreen == 2224 || AppState.CurrentScreen == 228 || AppState.CurrentScreen == 2228 || AppState.CurrentScreen == 226 || AppState.CurrentScreen == 2226 || AppState.CurrentScreen == 227 || AppState.CurrentScreen == 2227)
                {
                    // && binds tighter than ||, so the test reads (extended mode and the emulator
                    // does not skip its game list) or a forced launch. That case opens a game
                    // list; otherwise the entry is launched directly.
                    if (extendedMode && !EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].SkipGameList || AppState.ForceLaunch)
                    {
                        // If the current emulator is not ready nothing happens, yet the method
                        // still returns true.
                        if (AudioPlayer.IsEmulatorReady(EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].Name))
                        {
                            if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Category, "[DAPHNE]", false) == 0)
                            {
                                EmulatorConfig.CurrentIndex = 1000;
                                if (AppState.CurrentScreen == 29)
                                {
                                    AppState.MediaType = "DAPHNE";
                                    AppState.LastMediaType = AppState.MediaType;
                                }
                                ChangeScreen(1002, true, false, true);
                                AppState.SearchText = "";
                                return true;
                            }

                            // Screens above 2000 open list screen 1004 and the others 1003; for
                            // example, 2224 goes to 1004 and 224 to 1003.
                            if (AppState.CurrentScreen > 2000)
                            {
                                ChangeScreen(1004, true, false, true);
                            }

                            else
                            {
                                ChangeScreen(1003, true, false, true);
                            }
                        }
                    }

                    else
                    {
                        // The request is first filled from the current emulator. A [DAPHNE] entry
                        // then overwrites the emulator name, key, path and index and starts
                        // through RunGame; any other entry goes through LaunchMameGame.
                        AppState.IsBusy = true;
                        var ds1 = default(AudioPlayer.LaunchRequest);
                        ds1.EmulatorName = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].Name;
                        ds1.GameKey = GameList.Items[AppState.SelectedIndex].Tag;
                        ds1.EmulatorPath = EmulatorConfig.Emulators[EmulatorConfig.CurrentIndex].Path;
                        ds1.RomPath = GameList.Items[AppState.SelectedIndex].Data;
                        ds1.Details.Description = GameList.Items[AppState.SelectedIndex].Description;
                        ds1.Details.Year = GameList.Items[AppState.SelectedIndex].Year;
                        ds1.Details.Genre = GameList.Items[AppState.SelectedIndex].Genre;
                        ds1.Details.Publisher = GameList.Items[AppState.SelectedIndex].Publisher;
                        ds1.Details.RomName = romName;
                        AudioPlayer.EmulatorIndex = EmulatorConfig.CurrentIndex;

                        if (StringCompare.Compare(GameList.Items[AppState.SelectedIndex].Category, "[DAPHNE]", false) == 0)
                        {
                            ds1.EmulatorName = "DAPHNE";
                            ds1.GameKey = "";
                            ds1.EmulatorPath = EmulatorConfig.DaphnePath;
                            ds1.RomPath = GameList.Items[AppState.SelectedIndex].Data;
                            AudioPlayer.EmulatorIndex = 1000;
                            if (AppState.CurrentScreen == 29)
                            {
                                AppState.MediaType = "DAPHNE";
                                AppState.LastMediaType = AppState.MediaType;
                            }

                            // Same fade rule as the other launches: Prepare runs only when
                            // FadeLevel is exactly 1.
                            if (RuntimeFlags2.FadeLevel == 1d)
                            {
                                if (AudioPlayer.Prepare(ds1, ""))
                                    RunGame();
                                else
                                    AppState.IsBusy = false;
                            }
                            else
                            {
                                RunGame();
                            }
                            return true;
                        }

                        if (RuntimeFlags2.FadeLevel == 1d)
                        {
                            if (AudioPlayer.Prepare(ds1, ""))
                                LaunchMameGame();
                            else
                                AppState.IsBusy = false;
                        }
                        else
                        {
                            LaunchMameGame();
                        }
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shorthand for RefreshView with its flag false.
        /// </summary>
        private void RefreshViewDefault()
        {
            RefreshView(false);
        }

        /// <summary>
        /// Passes its flag unchanged as the first argument of ActivateSelectedItem, with false as
        /// the second.
        /// </summary>
        private void RefreshView(bool a)
        {
            ActivateSelectedItem(a, false);
        }
    }
