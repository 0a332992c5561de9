/*
 * Runs a full-screen login front end that picks a user, swaps that user's saved files into the
 * shared application folders, and then starts the executable at
 * Settings.Files.RalveRix.RalveRixExe for that user. Keyboard key-ups and joypad releases both
 * arrive at frmMain_KeyUp, which sends them to a set of Process* handlers that work on the current
 * DisplayType screen and on any open dialog. ShowDisplay switches screens by refilling the shared
 * Global.Icons and Global.Menu lists and resetting the selection indexes. It then calls
 * Invalidate, and frmMain_Paint redraws everything into one 640x480 off-screen bitmap that is
 * stretched over the form. Per-user data is copied by file between the live CONFIG and DATA
 * folders and a folder per user under CONFIG\USERS, with a "Default" folder used to seed new
 * users.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics;

namespace Login
{
    /// <summary>
    /// Borderless, topmost form that holds all navigation state in private fields and all shared
    /// lists and settings in the static Global and Settings holders. The screen rendered and the
    /// meaning of each key press depend on m_displayMode together with m_dialogActive.
    /// </summary>
    public class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Index into Global.Icons. It selects the carousel icon on the user and admin menus and
        /// the chosen avatar on the add and edit screens, and ProcessIconInput keeps it between 0
        /// and Count-1.
        /// </summary>
        int m_iconIndex;
        /// <summary>
        /// Index into Global.Menu that selects the focused row on the entry, list and settings
        /// screens. ProcessMenuInput keeps it inside the menu's bounds.
        /// </summary>
        int m_menuIndex;

        /// <summary>
        /// Current screen, which both frmMain_KeyUp and frmMain_Paint switch on. ShowDisplay
        /// overwrites it during Load, so this starting value is never shown.
        /// </summary>
        DisplayType     m_displayMode  = DisplayType.AddUser;
        /// <summary>
        /// Okay/Cancel choice for the in-page buttons on entry screens. It is separate from
        /// m_dialogIndex, so a pop-up dialog does not disturb it.
        /// </summary>
        DialogReplyType m_confirmIndex = DialogReplyType.Cancel;
        
        /// <summary>
        /// Kind of the pop-up dialog last shown. HideDialog leaves it unchanged, so after a dialog
        /// closes it still holds the old kind until ShowDialog or ShowDisplay sets a new one.
        /// </summary>
        DialogType m_dialogMode;
        /// <summary>
        /// Okay/Cancel choice inside the pop-up dialog. ShowDialog resets it to Okay and Left/Right
        /// change it in ProcessDialogInput.
        /// </summary>
        DialogReplyType m_dialogIndex = DialogReplyType.Cancel;
        /// <summary>
        /// Whether the pop-up draws both Okay and Cancel or Okay alone. DrawOkayCancel uses it to
        /// decide which buttons to draw and how bright they are.
        /// </summary>
        DialogDisplayType m_dialogDisplay = DialogDisplayType.OkayCancel;
        /// <summary>
        /// True while a pop-up is open. While it is set, every screen in frmMain_KeyUp sends keys
        /// to ProcessDialogInput instead of the screen's own handlers, and frmMain_Paint draws the
        /// dialog on top.
        /// </summary>
        bool m_dialogActive;
        /// <summary>
        /// Message shown in the pop-up, looked up from Global.DialogText when ShowDialog runs.
        /// </summary>
        string m_dialogText = string.Empty;
        
        /// <summary>
        /// User icon picked in the delete or edit list. It is the same object held in Global.Users,
        /// so EditUser changes made through it alter the list entry directly, and DeleteConfirm
        /// removes it by reference.
        /// </summary>
        Icon m_selectedUser;
        
        /// <summary>
        /// Typed text buffers for the name, password and confirm fields. ProcessKeyAlpha and
        /// ProcessBackKey edit them through ref parameters, and they are cleared or seeded when
        /// screens change.
        /// </summary>
        string m_name = string.Empty;
        string m_password = string.Empty;
        string m_confirmPassword = string.Empty;
        
        /// <summary>
        /// Upper limit on the characters ProcessKeyAlpha lets into any typed field, so a ninth
        /// printable key is ignored.
        /// </summary>
        const int MAX_CHARS   = 8;
        
        /// <summary>
        /// Joypad source. It stays null when construction fails in Load, and then only the keyboard
        /// drives the form.
        /// </summary>
        DirectInput       m_directInput;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The designer setup wires Load, Paint, KeyUp and FormClosing, so all real start-up work
        /// happens in frmMain_Load rather than here.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Start-up sequence. It sets the paint styles, builds every folder and file path from the
        /// start-up folder, and loads the skin bitmaps and fonts. It then starts logging and joypad
        /// input, reads the config, saves the previous user's live files back into that user's
        /// folder, and finally opens the user menu with the last user preselected.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            #region SetStyle
            // Opaque with AllPaintingInWmPaint and UserPaint stops Windows from erasing the
            // background before frmMain_Paint runs. This matters because frmMain_Paint always
            // covers the whole client area with the stretched bitmap, so nothing is left undrawn.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            #endregion

            #region Application File Paths
            // Every path below is built from Application.StartupPath, so the folder layout is
            // fixed relative to the executable: CONFIG, MEDIA, DATA and LOG at the top, with USERS
            // under CONFIG and LOGIN\ICONS and LOGIN\AVATARS under MEDIA.
            Settings.Folders.App      = Application.StartupPath;
            Settings.Folders.Config   = Path.Combine(Settings.Folders.App, "CONFIG");
            Settings.Folders.Media    = Path.Combine(Settings.Folders.App, "MEDIA");
            Settings.Folders.Data     = Path.Combine(Settings.Folders.App, "DATA");
            Settings.Folders.Log      = Path.Combine(Settings.Folders.App, "LOG");
            Settings.Folders.Users    = Path.Combine(Settings.Folders.Config, "USERS");
            Settings.Folders.Login    = Path.Combine(Settings.Folders.Media, "LOGIN");
            Settings.Folders.Icons    = Path.Combine(Settings.Folders.Login, "ICONS");
            Settings.Folders.Avatars  = Path.Combine(Settings.Folders.Login, "AVATARS");

            Settings.Files.Log        = Path.Combine(Settings.Folders.Log, "Login.txt");
            Settings.Files.UsersIni   = Path.Combine(Settings.Folders.Config, "Users.ini");
            
            // These are the live files of the launched program, split between the CONFIG and DATA
            // folders. GetUserFiles turns this same list into the per-user copies that are swapped
            // in and out at login.
            Settings.Files.RalveRix.RalveRixExe       = Path.Combine(Settings.Folders.App, "RalveRix.exe");
            Settings.Files.RalveRix.RalveRixIni       = Path.Combine(Settings.Folders.Config, "RalveRix.ini");
            Settings.Files.RalveRix.CustomMenuIni   = Path.Combine(Settings.Folders.Config, "CustomMenu.ini");
            Settings.Files.RalveRix.MameEmuMapIni   = Path.Combine(Settings.Folders.Config, "mameemumap.ini");
            Settings.Files.RalveRix.GameListTxt     = Path.Combine(Settings.Folders.Data, "gamelist.txt");
            Settings.Files.RalveRix.DataMdb         = Path.Combine(Settings.Folders.Data, "Data.db3");
            Settings.Files.RalveRix.MoviesMdb       = Path.Combine(Settings.Folders.Data, "MoviesV2.db3");
            Settings.Files.RalveRix.JukeboxDataDat  = Path.Combine(Settings.Folders.Data, "JukeboxData.dat");
            Settings.Files.RalveRix.JukeboxFilesDat = Path.Combine(Settings.Folders.Data, "JukeboxFiles.dat");
            Settings.Files.RalveRix.KaraokeDataDat  = Path.Combine(Settings.Folders.Data, "KaraokeData.dat");
            Settings.Files.RalveRix.KaraokeFilesDat = Path.Combine(Settings.Folders.Data, "KaraokeFiles.dat");
            Settings.Files.RalveRix.CatListTxt      = Path.Combine(Settings.Folders.Data, "catlist.txt");
            Settings.Files.RalveRix.YearListTxt     = Path.Combine(Settings.Folders.Data, "yearlist.txt");
            Settings.Files.RalveRix.ManuListTxt     = Path.Combine(Settings.Folders.Data, "manulist.txt");
            #endregion

            #region Load Graphics
            // The skin bitmaps are loaded before the try block below, so a missing image throws
            // out of Load rather than being logged through LogFile.
            Settings.Graphics.Bak          = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Bak.png"));
            Settings.Graphics.DialogBak    = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "DialogBak.png"));
            Settings.Graphics.Previous     = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Previous.png"));
            Settings.Graphics.Next         = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Next.png"));
            Settings.Graphics.Select       = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Select.png"));
            Settings.Graphics.Shutdown     = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Shutdown.png"));
            Settings.Graphics.TextBox      = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "TextBox.png"));
            Settings.Graphics.Cursor       = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Cursor.png"));
            Settings.Graphics.Arrow        = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Arrow.png"));
            Settings.Graphics.Ok           = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Ok.png"));
            Settings.Graphics.Cancel       = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Cancel.png"));
            Settings.Graphics.Warning      = (Bitmap)Image.FromFile(Path.Combine(Settings.Folders.Login, "Warning.png"));
            #endregion

            #region Graphics Globals
            // All drawing coordinates in this form assume this 640x480 canvas. frmMain_Paint
            // scales it to whatever size the maximized form has.
            Global.MainBitmap    = new Bitmap(640, 480);            
            Global.TimeDateFont  = new Font("Trebuchet MS", 21, FontStyle.Regular, GraphicsUnit.Pixel);
            Global.MainFont      = new Font("Trebuchet MS", 20, FontStyle.Regular, GraphicsUnit.Pixel);
            Global.TitleFont     = new Font("Trebuchet MS", 24, FontStyle.Regular, GraphicsUnit.Pixel);
            #endregion

            try
            {
                #region Config
                LogFile.FileName = Settings.Files.Log;
                // The log is cleared on every start, so it only ever holds entries from the
                // current run.
                LogFile.ClearLog();
                LogFile.WriteEntry("RalveRix Login Version [VERSION] - By Sam Taylor".Replace("[VERSION]", Global.Version));
                // Joypad setup sits in its own try so that a missing device or a failed
                // DirectInput start leaves keyboard input working. The exception is deliberately
                // dropped.
                try
                {
                    m_directInput = new DirectInput(this);
                    // Joypad events are turned into key-ups by OnJoyInput, so the rest of the form
                    // handles only KeyEventArgs.
                    m_directInput.OnJoyInput += new DirectInput.DIJoyButtonDownHandler(OnJoyInput);
                }
                catch
                {
                    // No Joypads or failure otherwise
                }
                // The order matters. The config has to be read first because it supplies LastUser
                // and the admin password used below. WriteDefaultData then makes sure the Default
                // folder exists before any user copy is seeded from it.
                ConfigIO.ReadConfig();
                WriteDefaultData();
                // When a user logged in last time, the live files and cached files in DATA may
                // hold that session's changes. Copying them into that user's folder now keeps
                // those changes before the next login overwrites the live files.
                if (!string.IsNullOrEmpty(Settings.General.LastUser))
                {
                    BackupUserData(Settings.General.LastUser);
                    BackupCache(Settings.General.LastUser);
                }
                #endregion

                #region Startup
                this.WindowState = FormWindowState.Maximized;
                // The icon and menu lists are created empty here and refilled by ShowDisplay for
                // each screen.
                Global.Icons     = new List<Icon>();
                Global.Menu      = new List<EntryType>();

                // The system icons have to exist before ShowDisplay runs, because the user menu
                // copies Shutdown and Admin out of Global.IconHash.
                GetIcons();

                GetAvatars();

                // The user menu lists Shutdown at 0 and Admin at 1 and then one icon per user, so
                // user i sits at icon index i+2. For example, if LastUser matches Global.Users[1],
                // the carousel opens at index 3. With no LastUser match it opens at 2, the first
                // user.
                int displayIndex = 2;
                if (!string.IsNullOrEmpty(Settings.General.LastUser))
                {
                    for(int iIndex = 0; iIndex < Global.Users.Count; iIndex++)
                    {
                        if (Global.Users[iIndex].Text == Settings.General.LastUser)
                        {
                            displayIndex = iIndex +2;
                        }
                    }
                }

                // Focus is taken after the first display is set up so key-ups go to this form.
                // KeyPreview, set in the designer code, lets the form see keys before any child
                // control does.
                ShowDisplay(DisplayType.UserMenu, displayIndex);
                this.Focus();
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure from the logging start onward is only logged, and the form stays
                // open in whatever state it reached.
                LogFile.WriteEntry("frmMain_Load", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on every close, including the Close() after a successful login, so
        /// ConfigIO.WriteConfig is called after LastUser, the admin password and the key bindings
        /// have been set in Settings.
        /// </summary>
        private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            ConfigIO.WriteConfig();
        }

        /// <summary>
        /// Translates a joypad release into a synthetic key-up. Only releases are acted on, which
        /// matches the key-up handling on the keyboard side.
        /// </summary>
        private void OnJoyInput(object sender, JoyEventArgs e)
        {
            if (!e.JoyDown)
            {
                Keys key = Keys.None;
                // Up to 8 devices and 32 buttons per device are checked by building the expected
                // control name and comparing it with e.Name. If nothing matches, key stays
                // Keys.None and the event is dropped.
                for (int iWheelIndex = 0; iWheelIndex < 8; iWheelIndex++)
                {
                    for (int iButtonIndex = 0; iButtonIndex < 32; iButtonIndex++)
                    {
                        if (e.Name == string.Format("JOYCODE_{0}_BUTTON{1}",
                            iWheelIndex + 1, iButtonIndex + 1))
                        {
                            // Button numbers map to letter keys in order. For example,
                            // JOYCODE_1_BUTTON1 becomes Keys.A and JOYCODE_2_BUTTON3 becomes
                            // Keys.C. This lets the Settings screen bind joypad buttons the same
                            // way it binds keyboard letters.
                            key = (Keys)((int)'A' + iButtonIndex);
                        }
                    }
                    // Hat switch directions U, R, D and L map to the arrow keys.
                    if (e.Name == string.Format("JOYCODE_{0}_HATSWITCH{1}",
                        iWheelIndex + 1, "U"))
                    {
                        key = Keys.Up;
                    }
                    if (e.Name == string.Format("JOYCODE_{0}_HATSWITCH{1}",
                        iWheelIndex + 1, "R"))
                    {
                        key = Keys.Right;
                    }
                    if (e.Name == string.Format("JOYCODE_{0}_HATSWITCH{1}",
                        iWheelIndex + 1, "D"))
                    {
                        key = Keys.Down;
                    }
                    if (e.Name == string.Format("JOYCODE_{0}_HATSWITCH{1}",
                        iWheelIndex + 1, "L"))
                    {
                        key = Keys.Left;
                    }
                    // Analog stick axis switches map to the same arrow keys as the hat, so either
                    // control moves the selection.
                    if (e.Name == string.Format("JOYCODE_{0}_XAXIS_{1}_SWITCH",
                        iWheelIndex + 1, "LEFT"))
                    {
                        key = Keys.Left;
                    }
                    if (e.Name == string.Format("JOYCODE_{0}_XAXIS_{1}_SWITCH",
                        iWheelIndex + 1, "RIGHT"))
                    {
                        key = Keys.Right;
                    }
                    if (e.Name == string.Format("JOYCODE_{0}_YAXIS_{1}_SWITCH",
                        iWheelIndex + 1, "UP"))
                    {
                        key = Keys.Up;
                    }
                    if (e.Name == string.Format("JOYCODE_{0}_YAXIS_{1}_SWITCH",
                        iWheelIndex + 1, "DOWN"))
                    {
                        key = Keys.Down;
                    }
                }
                if (key != Keys.None)
                {
                    // The joypad is fed through the same handler as the keyboard, so bindings in
                    // Settings.Input apply equally to both.
                    frmMain_KeyUp(this, new KeyEventArgs(key));
                }
            }
        }

        /// <summary>
        /// Main input dispatcher. For each screen, the Exit key is checked first, then an open
        /// dialog takes the key, and otherwise the screen's own handlers run. Any handler that
        /// marks e.Handled causes one repaint at the end.
        /// </summary>
        private void frmMain_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                switch (m_displayMode)
                {
                #region UserMenu
                case DisplayType.UserMenu:
                    // Exit is checked before the dialog test, so the Exit key closes any open
                    // dialog on this screen as well as acting on the screen itself.
                    if (ProcessExitKey(e))
                    {
                        HideDialog();
                        // When exiting is not allowed, Exit only closes an open dialog and
                        // repaints, and no exit prompt appears.
                        if (Settings.General.AllowExit)
                        {
                            ShowDialog(DialogType.Exit, DialogDisplayType.OkayCancel);
                        }
                        Invalidate();
                    }
                    else
                    {
                        if (m_dialogActive)
                        {
                            ProcessDialogInput(e);
                        }
                        else
                        {
                            // These handlers all receive the same key and each one ignores keys it
                            // does not own. ProcessKeyAlpha returns early for Select and Back, so
                            // Enter and Back never become typed characters.
                            ProcessEnterKey(e);
                            ProcessKeyAlpha(e, ref m_password);
                            ProcessBackKey(e, ref m_password);
                            // Moving to another icon clears the typed password, so a password
                            // typed for one user is never checked against another.
                            if (ProcessIconInput(e))
                            {
                                m_password = string.Empty;
                            }
                        }
                        // Only keys that some handler accepted trigger a repaint, which avoids
                        // redrawing on unbound keys.
                        if (e.Handled)
                        {
                            Invalidate();
                        }
                    }
                    break;
                #endregion
                #region AdminMenu
                case DisplayType.AdminMenu:
                    if (ProcessExitKey(e))
                    {
                        HideDialog();
                        // Leaving the admin menu returns to the user menu with the Admin icon
                        // (index 1) selected.
                        ShowDisplay(DisplayType.UserMenu, 1);
                        Invalidate();
                    }
                    else
                    {
                        if (m_dialogActive)
                        {
                            ProcessDialogInput(e);
                        }
                        else
                        {
                            ProcessEnterKey(e);
                            ProcessKeyAlpha(e, ref m_password);
                            ProcessBackKey(e, ref m_password);
                            // Typing here fills m_password, but no admin-menu action reads it.
                            // Left and Right move through the admin icons.
                            ProcessIconInput(e);
                        }
                        if (e.Handled)
                        {
                            Invalidate();
                        }
                    }
                    break;
                #endregion
                #region AddUser
                case DisplayType.AddUser:
                    if (ProcessExitKey(e))
                    {
                        HideDialog();
                        // Index 1 on the admin menu is the Add icon, so leaving the add screen
                        // returns to where it was opened. The same pattern gives Delete index 2,
                        // Edit index 3 and Settings index 4 below.
                        ShowDisplay(DisplayType.AdminMenu, 1);
                        Invalidate();
                    }
                    else
                    {
                        if (m_dialogActive)
                        {
                            ProcessDialogInput(e);
                        }
                        else
                        {
                            ProcessEnterKey(e);
                            // The menu row is updated before the switch below, so a key is applied
                            // to the row that is current after any Up or Down movement.
                            ProcessMenuInput(e);
                            // Only the focused text row takes typed characters and Back. m_name,
                            // m_password and m_confirmPassword are edited separately by passing
                            // the matching field by ref.
                            switch (Global.Menu[m_menuIndex])
                            {
                            case EntryType.Name:
                                ProcessKeyAlpha(e, ref m_name);
                                ProcessBackKey(e, ref m_name);
                                break;
                            case EntryType.Password:
                                ProcessKeyAlpha(e, ref m_password);
                                ProcessBackKey(e, ref m_password);
                                break;
                            case EntryType.ConfirmPassword:
                                ProcessKeyAlpha(e, ref m_confirmPassword);
                                ProcessBackKey(e, ref m_confirmPassword);
                                break;
                            }
                            // Left and Right choose an avatar only while the avatar row is
                            // focused. On the Okay/Cancel row the same keys pick the button
                            // instead.
                            if (Global.Menu[m_menuIndex] == EntryType.Avatar)
                            {
                                ProcessIconInput(e);
                            }
                            if (Global.Menu[m_menuIndex] == EntryType.OkayCancel)
                            {
                                ProcessConfirmInput(e);
                            }
                        }
                        if (e.Handled)
                        {
                            Invalidate();
                        }
                    }
                    break;
                #endregion
                #region DeleteUserList
                // In the delete list, Up and Down move through users and Select opens the confirm
                // dialog. The typed-password calls run as on other screens but nothing in this
                // flow reads m_password.
                case DisplayType.DeleteUserList:
                    if (ProcessExitKey(e))
                    {
                        HideDialog();
                        ShowDisplay(DisplayType.AdminMenu, 2);
                        Invalidate();
                    }
                    else
                    {
                        if (m_dialogActive)
                        {
                            ProcessDialogInput(e);
                        }
                        else
                        {
                            ProcessEnterKey(e);
                            ProcessKeyAlpha(e, ref m_password);
                            ProcessBackKey(e, ref m_password);
                            ProcessMenuInput(e);
                        }
                        if (e.Handled)
                        {
                            Invalidate();
                        }
                    }
                    break;
                #endregion
                #region EditUserList
                // The edit list handles keys the same way as the delete list. Only the Select
                // action in ProcessEnterKey differs.
                case DisplayType.EditUserList:
                    if (ProcessExitKey(e))
                    {
                        HideDialog();
                        ShowDisplay(DisplayType.AdminMenu, 3);
                        Invalidate();
                    }
                    else
                    {
                        if (m_dialogActive)
                        {
                            ProcessDialogInput(e);
                        }
                        else
                        {
                            ProcessEnterKey(e);
                            ProcessKeyAlpha(e, ref m_password);
                            ProcessBackKey(e, ref m_password);
                            ProcessMenuInput(e);
                        }
                        if (e.Handled)
                        {
                            Invalidate();
                        }
                    }
                    break;
                #endregion
                #region EditUser
                // The edit form uses the same rows as the add form, so its key handling matches
                // AddUser. The difference is in ProcessConfirmInput, where it updates
                // m_selectedUser instead of adding a user.
                case DisplayType.EditUser:
                    if (ProcessExitKey(e))
                    {
                        HideDialog();
                        ShowDisplay(DisplayType.AdminMenu, 3);
                        Invalidate();
                    }
                    else
                    {
                        if (m_dialogActive)
                        {
                            ProcessDialogInput(e);
                        }
                        else
                        {
                            ProcessEnterKey(e);
                            ProcessMenuInput(e);
                            switch (Global.Menu[m_menuIndex])
                            {
                            case EntryType.Name:
                                ProcessKeyAlpha(e, ref m_name);
                                ProcessBackKey(e, ref m_name);
                                break;
                            case EntryType.Password:
                                ProcessKeyAlpha(e, ref m_password);
                                ProcessBackKey(e, ref m_password);
                                break;
                            case EntryType.ConfirmPassword:
                                ProcessKeyAlpha(e, ref m_confirmPassword);
                                ProcessBackKey(e, ref m_confirmPassword);
                                break;
                            }
                            if (Global.Menu[m_menuIndex] == EntryType.Avatar)
                            {
                                ProcessIconInput(e);
                            }
                            if (Global.Menu[m_menuIndex] == EntryType.OkayCancel)
                            {
                                ProcessConfirmInput(e);
                            }
                        }
                        if (e.Handled)
                        {
                            Invalidate();
                        }
                    }
                    break;
                #endregion
                #region Settings
                case DisplayType.Settings:
                    if (ProcessExitKey(e))
                    {
                        HideDialog();
                        ShowDisplay(DisplayType.AdminMenu, 4);
                        Invalidate();
                    }
                    else
                    {
                        if (m_dialogActive)
                        {
                            ProcessDialogInput(e);
                        }
                        else
                        {
                            // On the Okay/Cancel row, Select must reach ProcessConfirmInput alone.
                            // Without this guard, ProcessEnterKey would also open the press-a-key
                            // dialog for that row.
                            if (Global.Menu[m_menuIndex] != EntryType.OkayCancel)
                            {
                                ProcessEnterKey(e);
                            }
                            ProcessMenuInput(e);
                            if (Global.Menu[m_menuIndex] == EntryType.OkayCancel)
                            {
                                ProcessConfirmInput(e);
                            }
                        }
                        if (e.Handled)
                        {
                            Invalidate();
                        }
                    }
                    break;
                #endregion
                #region SetAdminPassword
                // Shown when no admin password exists. Exit returns to the user menu at the Admin
                // icon instead of the admin menu, because the admin menu would redirect straight
                // back here.
                case DisplayType.SetAdminPassword:
                    if (ProcessExitKey(e))
                    {
                        HideDialog();
                        ShowDisplay(DisplayType.UserMenu, 1);
                        Invalidate();
                    }
                    else
                    {
                        if (m_dialogActive)
                        {
                            ProcessDialogInput(e);
                        }
                        else
                        {
                            ProcessEnterKey(e);
                            ProcessMenuInput(e);
                            switch (Global.Menu[m_menuIndex])
                            {
                            case EntryType.Password:
                                ProcessKeyAlpha(e, ref m_password);
                                ProcessBackKey(e, ref m_password);
                                break;
                            case EntryType.ConfirmPassword:
                                ProcessKeyAlpha(e, ref m_confirmPassword);
                                ProcessBackKey(e, ref m_confirmPassword);
                                break;
                            }
                            if (Global.Menu[m_menuIndex] == EntryType.OkayCancel)
                            {
                                ProcessConfirmInput(e);
                            }
                        }
                        if (e.Handled)
                        {
                            Invalidate();
                        }
                    }
                    break;
                #endregion
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("frmMain_KeyUp", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true and marks the event handled when the key matches the configured Exit
        /// binding. The caller uses the result to skip every other handler for that key.
        /// </summary>
        private bool ProcessExitKey(KeyEventArgs e)
        {
            bool pressed = false;
            if (e.KeyCode == Settings.Input.Exit)
            {
                pressed = e.Handled = true;
            }
            return pressed;
        }

        /// <summary>
        /// Acts on the Select binding for the current screen. It marks the event handled whenever
        /// Select is pressed, even when a password check fails, so the screen still repaints.
        /// </summary>
        private bool ProcessEnterKey(KeyEventArgs e)
        {
            bool pressed = false;
            try
            {
                if (e.KeyCode == Settings.Input.Select)
                {
                    switch (m_displayMode)
                    {
                    #region UserMenu
                    case DisplayType.UserMenu:
                        // Whether an icon needs a password is decided by its own Password value.
                        // System icons other than Admin carry null, so they open without a check.
                        switch (Global.Icons[m_iconIndex].IconType)
                        {
                        #region IconType.System
                        case IconType.System:
                            // An icon with no stored hash opens freely. Otherwise the MD5 of the
                            // typed text has to equal the stored hash, so a wrong password just
                            // leaves the screen as it is.
                            if (string.IsNullOrEmpty(Global.Icons[m_iconIndex].Password) ||
                                Convert.StrToMD5(m_password) == Global.Icons[m_iconIndex].Password)
                            {
                                // System icons are told apart by their Text. Only Shutdown and
                                // Admin can appear on this screen because ShowDisplay puts just
                                // those two ahead of the users.
                                switch (Global.Icons[m_iconIndex].Text)
                                {
                                case "Shutdown":
                                    ShowDialog(DialogType.ShutdownPC, DialogDisplayType.OkayCancel);
                                    break;
                                case "Admin":
                                    ShowDisplay(DisplayType.AdminMenu, 0);
                                    break;
                                }
                            }
                            break;
                        #endregion
                        #region IconType.User
                        case IconType.User:
                            // Users added through this form always store an MD5, even of an empty
                            // password. A user who set no password therefore logs in by pressing
                            // Select with nothing typed.
                            if (string.IsNullOrEmpty(Global.Icons[m_iconIndex].Password) ||
                                Convert.StrToMD5(m_password) == Global.Icons[m_iconIndex].Password)
                            {
                                // The login order matters. WriteUserData seeds any files the user
                                // is missing from Default, RestoreUserData copies the user's files
                                // over the live ones, and DeleteCache clears cached files from
                                // DATA before RestoreCache brings back this user's set. Only after
                                // that are the launch and Close run.
                                Settings.General.LastUser = Global.Icons[m_iconIndex].Text;
                                WriteUserData(Global.Icons[m_iconIndex].Text);
                                RestoreUserData(Global.Icons[m_iconIndex].Text);
                                DeleteCache();
                                RestoreCache(Global.Icons[m_iconIndex].Text);
                                LogFile.WriteEntry(string.Format("{0} Logged In.", Global.Icons[m_iconIndex].Text));                            
                                LaunchRalveRix(Global.Icons[m_iconIndex].Text);
                                // Closing fires FormClosing, so the LastUser just set is passed to
                                // ConfigIO.WriteConfig.
                                Close();
                            }
                            break;
                        #endregion
                        }
                        break;
                    #endregion
                    #region AdminMenu
                    case DisplayType.AdminMenu:
                        // Admin actions are told apart by the selected icon's Text, which matches
                        // the keys used when ShowDisplay filled the admin icons.
                        switch (Global.Icons[m_iconIndex].Text)
                        {
                        case "Back":
                            ShowDisplay(DisplayType.UserMenu, 1);
                            break;
                        case "Add":
                            // Adding is refused with a dialog once the user list holds
                            // Global.MAX_USERS entries.
                            if (Global.Users.Count < Global.MAX_USERS)
                            {
                                ShowDisplay(DisplayType.AddUser, 0);
                            }
                            else
                            {
                                ShowDialog(DialogType.UserLimitReached, DialogDisplayType.Okay);
                            }
                            break;
                        case "Delete":
                            ShowDisplay(DisplayType.DeleteUserList, 0);
                            break;
                        case "Edit":
                            ShowDisplay(DisplayType.EditUserList, 0);
                            break;
                        case "Settings":
                            ShowDisplay(DisplayType.Settings, 0);
                            break;
                        }
                        break;
                    #endregion
                    #region DeleteUserList
                    case DisplayType.DeleteUserList:
                        // m_menuIndex lines up with Global.Users because ShowDisplay filled the
                        // list screen from that collection in order.
                        m_selectedUser = Global.Users[m_menuIndex];
                        // The user whose Text is "Default" cannot be deleted. Its folder is the
                        // template for seeding new users.
                        if (m_selectedUser.Text == "Default")
                        {
                            ShowDialog(DialogType.CantDeleteDefaultUser, DialogDisplayType.Okay);
                        }
                        else
                        {
                            ShowDialog(DialogType.DeleteConfirm, DialogDisplayType.OkayCancel);
                        }
                        break;
                    #endregion
                    #region EditUserList
                    case DisplayType.EditUserList:
                        // The chosen user is remembered before the edit form opens, because
                        // ShowDisplay reads its name and avatar to fill that form.
                        m_selectedUser = Global.Users[m_menuIndex];
                        ShowDisplay(DisplayType.EditUser, 0);
                        break;
                    #endregion
                    #region Settings
                    case DisplayType.Settings:
                        // On the Settings screen, Select opens a prompt that captures the next key
                        // as the new binding for the focused row. ProcessDialogInput does the
                        // capture.
                        ShowDialog(DialogType.PressAKey, DialogDisplayType.Okay);
                        break;
                    #endregion
                    }
                    pressed = e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("ProcessEnterKey", "frmMain", ex.Message, ex.StackTrace);
            }
            return pressed;
        }

	    /// <summary>
	    /// Removes the last character of the referenced field when the Back binding is pressed. On
	    /// an empty field it does nothing and leaves e.Handled false.
	    /// </summary>
	    private bool ProcessBackKey(KeyEventArgs e, ref string str)
		{
			bool pressed = false;
			try
			{
				if (e.KeyCode == Settings.Input.Back && str.Length > 0)
				{
					str = str.Substring(0, str.Length - 1);
					pressed = e.Handled = true;
				}
			}
			catch (Exception ex)
			{
                LogFile.WriteEntry("ProcessBackKey", "frmMain", ex.Message, ex.StackTrace);
			}
			return pressed;
		}

		/// <summary>
		/// Adds one printable character to the referenced field. Select and Back are rejected
		/// first, so those bindings never turn into text even when they are letter keys.
		/// </summary>
		private bool ProcessKeyAlpha(KeyEventArgs e, ref string str)
		{
			bool pressed = false;
			if (e.KeyCode == Settings.Input.Select) 
				return false;
			if (e.KeyCode == Settings.Input.Back)   
				return false;

			// The low bit of each returned key state is used as its toggle flag and passed on, so
			// Convert.KeyCodeToChar can take caps lock and num lock into account along with Shift.
			bool caps    = (Win32.GetKeyState(0x14) & 1) != 0;
			bool numLock = (Win32.GetKeyState(0x90) & 1) != 0;
			char c       = Convert.KeyCodeToChar(e.KeyCode, e.Shift, caps, numLock);

			try
			{
				// Only characters 32 to 126 are accepted, and only while the field is shorter than
				// MAX_CHARS. For example, a ninth character on an 8-character field is ignored and
				// causes no repaint.
				if (((c >= 32) && (c < 127) && (str.Length < MAX_CHARS)))
				{
					str = str + c.ToString();
					pressed = e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				LogFile.WriteEntry("ProcessKeyPress", "frmMain", ex.Message, ex.StackTrace);
			}
			return pressed;
		}        

        /// <summary>
        /// Moves the icon selection one step left or right with no wraparound. For example, with 5
        /// icons, Right at index 4 is ignored and returns false, which the user menu uses to decide
        /// whether to clear the password.
        /// </summary>
        private bool ProcessIconInput(KeyEventArgs e)        
        {
            bool pressed = false;
            try
            {
                if (e.KeyCode == Settings.Input.Left && m_iconIndex > 0)
                {
                    m_iconIndex--;
                    pressed = e.Handled = true;
                }
                if (e.KeyCode == Settings.Input.Right && m_iconIndex < Global.Icons.Count -1)
                {
                    m_iconIndex++;
                    pressed = e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("ProcessIconInput", "frmMain", ex.Message, ex.StackTrace);
            }
            return pressed;
        }

        /// <summary>
        /// Moves the menu row up or down within Global.Menu, stopping at either end in the same way
        /// as ProcessIconInput.
        /// </summary>
        private bool ProcessMenuInput(KeyEventArgs e)
        {
            bool pressed = false;
            try
            {
                if (e.KeyCode == Settings.Input.Up && m_menuIndex > 0)
                {
                    m_menuIndex--;
                    pressed = e.Handled = true;
                }
                if (e.KeyCode == Settings.Input.Down && m_menuIndex < Global.Menu.Count -1)
                {
                    m_menuIndex++;
                    pressed = e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("ProcessMenuInput", "frmMain", ex.Message, ex.StackTrace);
            }
            return pressed;
        }

        /// <summary>
        /// Handles the in-page Okay/Cancel row on entry screens. Left picks Okay, Right picks
        /// Cancel, and Select acts on the current choice for the current screen.
        /// </summary>
        private bool ProcessConfirmInput(KeyEventArgs e)
        {
            bool pressed = false;
            try
            {
                if (e.KeyCode == Settings.Input.Select)
                {
                    switch (m_displayMode)
                    {
                    #region AddUser
                    case DisplayType.AddUser:
                        // m_confirmIndex is reset to Okay by ShowDisplay, so Select without any
                        // Left or Right press means Okay.
                        switch (m_confirmIndex)
                        {
                        case DialogReplyType.Okay:
                            // The checks run in order: name not empty, name not already used, then
                            // passwords matching. Only when all three pass does a Save dialog
                            // appear, and the user is created later in ProcessDialogInput.
                            if (string.IsNullOrEmpty(m_name))
                            {
                                ShowDialog(DialogType.NameFieldEmpty, DialogDisplayType.Okay);
                            }
                            else
                            {
                                bool bUserAlreadyExists = false;
                                // The name comparison ignores letter case. For example, an
                                // existing user with the same letters in another case blocks the
                                // new name, which also keeps the per-user folder names distinct.
                                for(int iIndex = 0; iIndex < Global.Users.Count; iIndex++)
                                {
                                    if (Global.Users[iIndex].Text.ToLower() == m_name.ToLower())
                                    {
                                        bUserAlreadyExists = true;
                                    }
                                }
                                if (bUserAlreadyExists)
                                {
                                    ShowDialog(DialogType.UserAlreadyExists, DialogDisplayType.Okay);
                                }
                                else if (m_password != m_confirmPassword)
                                {
                                    ShowDialog(DialogType.PasswordsDontMatch, DialogDisplayType.Okay);
                                }
                                else
                                {
 						        	// The user is not added here. The actual Global.Users.Add
 						        	// happens when this dialog is answered with Okay in
 						        	// ProcessDialogInput.
 						        	ShowDialog(DialogType.SaveChanges, DialogDisplayType.OkayCancel); 
                                }
                            }
                            break;
                        case DialogReplyType.Cancel:
                            ShowDisplay(DisplayType.AdminMenu, 1);
                            break;
                        }
                        break;
                    #endregion
                    #region SetAdminPassword
                    case DisplayType.SetAdminPassword:
                        switch (m_confirmIndex)
                        {
                        case DialogReplyType.Okay:
                            // The new hash is written to both Settings.Admin.Password and the
                            // Admin icon. The icon copy is what ProcessEnterKey checks at login,
                            // so the new password takes effect at once without reloading icons.
                            if (m_password != m_confirmPassword)
                            {
                                ShowDialog(DialogType.PasswordsDontMatch, DialogDisplayType.Okay);
                            }
                            else
                            {
                                Settings.Admin.Password = Global.IconHash["Admin"].Password = Convert.StrToMD5(m_password);
                                // Now that Settings.Admin.Password is set, ShowDisplay shows the
                                // admin menu rather than redirecting back to this screen.
                                ShowDisplay(DisplayType.AdminMenu, 0);
                            }
                            break;
                        case DialogReplyType.Cancel:
                            ShowDisplay(DisplayType.UserMenu, 1);
                            break;
                        }
                        break;
                    #endregion
                    #region EditUser
                    case DisplayType.EditUser:
                        switch (m_confirmIndex)
                        {
                        case DialogReplyType.Okay:
                            if (string.IsNullOrEmpty(m_name))
                            {
                                ShowDialog(DialogType.NameFieldEmpty, DialogDisplayType.Okay);
                            }
                            else if (m_password != m_confirmPassword)
                            {
                                ShowDialog(DialogType.PasswordsDontMatch, DialogDisplayType.Okay);
                            }
                            else 
                            {
                                // The user's folder is renamed before Text changes, because
                                // RenameUserDirectory needs the old name to find the folder. The
                                // Default user keeps its name and folder.
                                if (m_selectedUser.Text != m_name && m_selectedUser.Text != "Default")
                                {
                                    RenameUserDirectory(m_selectedUser.Text, m_name);
                                }
                                // The avatar is taken from the current carousel position, which
                                // ShowDisplay set to the user's existing picture when the edit
                                // form opened.
                                m_selectedUser.BitmapFileName = Global.Icons[m_iconIndex].BitmapFileName;
                                if (m_selectedUser.Text != "Default")
                                {
                                    m_selectedUser.Text = m_name;
                                }
                                // A blank password field keeps the existing hash, so editing only
                                // the name or avatar does not reset the password.
                                if (m_password != string.Empty)
                                {
                                    m_selectedUser.Password   = Convert.StrToMD5(m_password);
                                }
                                // LoadIcon is called after BitmapFileName changes so the icon
                                // shows the newly chosen avatar.
                                m_selectedUser.LoadIcon();                                
                                ShowDisplay(DisplayType.AdminMenu, 3);
                            }
                            break;
                        case DialogReplyType.Cancel:
                            ShowDisplay(DisplayType.AdminMenu, 3);
                            break;
                        }
                        break;
                    #endregion
                    #region Settings
                    // Key bindings are already stored as each one is captured, so both Okay and
                    // Cancel simply return to the admin menu.
                    case DisplayType.Settings:
                        ShowDisplay(DisplayType.AdminMenu, 4);
                        break;
                    #endregion
                    }
                    pressed = e.Handled = true;
                }
                // Left and Right are checked after Select, so one key-up can only do one of these
                // things.
                if (e.KeyCode == Settings.Input.Left)
                {
                    m_confirmIndex = DialogReplyType.Okay;
                    pressed = e.Handled = true;
                }
                if (e.KeyCode == Settings.Input.Right)
                {
                    m_confirmIndex = DialogReplyType.Cancel;
                    pressed = e.Handled = true;
                }                                
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("ProcessConfirmInput", "frmMain", ex.Message, ex.StackTrace);
            }
            return pressed;
        }

        /// <summary>
        /// Handles keys while a pop-up is open. Select closes the dialog and acts on m_dialogIndex
        /// for the current dialog kind, Left and Right switch Okay/Cancel, and a PressAKey dialog
        /// stores the key as a binding.
        /// </summary>
        private bool ProcessDialogInput(KeyEventArgs e)
        {
            bool pressed = false;
            try
            {
                if (e.KeyCode == Settings.Input.Select)
                {
                    // The dialog is hidden before its action runs, so a ShowDisplay or ShowDialog
                    // called by that action starts from a closed dialog.
                    HideDialog();
                    switch (m_dialogMode)
                    {
                    #region ShutdownPC
                    case DialogType.ShutdownPC:
                        switch (m_dialogIndex)
                        {
                        case DialogReplyType.Okay:
                            Shutdown.ShutdownPC();
                            break;
                        }
                        break;
                    #endregion
                    #region DeleteConfirm
                    case DialogType.DeleteConfirm:
                        switch (m_dialogIndex)
                        {
                        case DialogReplyType.Okay:
                            // Only the in-memory list entry is removed here. The user's folder
                            // under USERS is not touched by this branch.
                            Global.Users.Remove(m_selectedUser);
                            break;
                        }
                        // Both Okay and Cancel return to the admin menu at the Delete icon, which
                        // refreshes the list.
                        ShowDisplay(DisplayType.AdminMenu, 2);
                        break;
                    #endregion
                    #region SaveChanges
                    case DialogType.SaveChanges:
                        switch (m_dialogIndex)
                        {
                        case DialogReplyType.Okay:
                            // The new user gets the avatar under the carousel and the MD5 of the
                            // typed password, stored even when the password is empty. On Cancel,
                            // the add form stays open with its fields unchanged.
                            Global.Users.Add(new Icon(IconType.User, Global.Icons[m_iconIndex].BitmapFileName, m_name, Convert.StrToMD5(m_password)));
                            ShowDisplay(DisplayType.AdminMenu, 1);
                            break;
                        }
                        break;
                    #endregion
                    #region Exit
                    case DialogType.Exit:
                        switch (m_dialogIndex)
                        {
                        case DialogReplyType.Okay:
                            // Close only queues the form to close. The check that follows still
                            // runs, and when LaunchExplorerOnExit is set and no window of class
                            // ExploreWClass is found, explorer.exe is started.
                            this.Close();
                            if (Settings.General.LaunchExplorerOnExit &&
                                Win32.FindWindow("ExploreWClass", null) == IntPtr.Zero)
                            {
                                Process.Start("explorer.exe");
                            }
                            break;
                        }
                        break;
                    #endregion
                    }
                    pressed = e.Handled = true;    
                }
                // Left and Right set the Okay/Cancel choice. On a PressAKey dialog the block below
                // then captures these same keys as bindings too.
                if (e.KeyCode == Settings.Input.Left)
                {
                    m_dialogIndex = DialogReplyType.Okay;
                    pressed = e.Handled = true;
                }
                if (e.KeyCode == Settings.Input.Right)
                {
                    m_dialogIndex = DialogReplyType.Cancel;
                    pressed = e.Handled = true;
                }                                
                // This test runs for every key while a PressAKey prompt is open, including Select,
                // Left and Right. The key just pressed becomes the binding for the focused
                // Settings row, and the prompt closes.
                if (m_dialogMode == DialogType.PressAKey)
                {
                    switch (Global.Menu[m_menuIndex])
                    {
                    #region InputExit
                    case EntryType.InputExit:
                        // Binding changes live only in Settings.Input until the form closes and
                        // ConfigIO.WriteConfig runs.
                        Settings.Input.Exit = e.KeyCode;
                        pressed = e.Handled = true;
                        HideDialog();
                        break;
                    #endregion
                    #region InputUp
                    case EntryType.InputUp:
                        Settings.Input.Up = e.KeyCode;
                        pressed = e.Handled = true;
                        HideDialog();
                        break;
                    #endregion
                    #region InputDown
                    case EntryType.InputDown:
                        Settings.Input.Down = e.KeyCode;
                        pressed = e.Handled = true;
                        HideDialog();
                        break;
                    #endregion
                    #region InputLeft
                    case EntryType.InputLeft:
                        Settings.Input.Left = e.KeyCode;
                        pressed = e.Handled = true;
                        HideDialog();
                        break;
                    #endregion
                    #region InputRight
                    case EntryType.InputRight:
                        Settings.Input.Right = e.KeyCode;
                        pressed = e.Handled = true;
                        HideDialog();
                        break;
                    #endregion
                    #region InputSelect
                    case EntryType.InputSelect:
                        Settings.Input.Select = e.KeyCode;
                        pressed = e.Handled = true;
                        HideDialog();
                        break;
                    #endregion
                    #region InputBack
                    case EntryType.InputBack:
                        Settings.Input.Back = e.KeyCode;
                        pressed = e.Handled = true;
                        HideDialog();
                        break;
                    #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("ProcessDialogInput", "frmMain", ex.Message, ex.StackTrace);
            }
            return pressed;
        }      

        /// <summary>
        /// Builds the fixed system icons by name. Only Admin carries a password hash, taken from
        /// the config, and the others carry null so ProcessEnterKey opens them without a check.
        /// </summary>
        private void GetIcons()
        {
            try
            {
                // A new dictionary is created on every call, so Add cannot fail on a key that
                // already exists.
                Global.IconHash = new Dictionary<string, Icon>();
                Global.IconHash.Add("Shutdown", new Icon(IconType.System, Path.Combine(Settings.Folders.Icons, "Shutdown.png"), "Shutdown", null));
                Global.IconHash.Add("Admin",    new Icon(IconType.System, Path.Combine(Settings.Folders.Icons, "Admin.png"), "Admin", Settings.Admin.Password));
                Global.IconHash.Add("Back",     new Icon(IconType.System, Path.Combine(Settings.Folders.Icons, "Back.png"), "Back", null));
                Global.IconHash.Add("Add",      new Icon(IconType.System, Path.Combine(Settings.Folders.Icons, "Add.png"), "Add", null));
                Global.IconHash.Add("Delete",   new Icon(IconType.System, Path.Combine(Settings.Folders.Icons, "Delete.png"), "Delete", null));
                Global.IconHash.Add("Edit",     new Icon(IconType.System, Path.Combine(Settings.Folders.Icons, "Edit.png"), "Edit", null));
                Global.IconHash.Add("Settings", new Icon(IconType.System, Path.Combine(Settings.Folders.Icons, "Settings.png"), "Settings", null));
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("GetIcons", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Loads one avatar icon per file in the AVATARS folder. Each icon's Text is the file name,
        /// and the order is whatever Convert.SortStrArray produces, which is also the order of the
        /// add and edit carousels.
        /// </summary>
        private void GetAvatars()
        {
            try
            {
                Global.Avatars = new List<Icon>();
                string[] files = Directory.GetFiles(Settings.Folders.Avatars);
                string[] sorted = Convert.SortStrArray(files);
                foreach (string file in sorted)
                {
                    Global.Avatars.Add(new Icon(IconType.Avatar, file, Path.GetFileName(file), null));
                }               
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("GetAvatars", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Moves a user's data folder to match a new name. If the old folder does not exist nothing
        /// happens, and a move failure, such as a target that already exists, is only logged.
        /// </summary>
        private void RenameUserDirectory(string oldUserName, string newUserName)
        {
            try
            {
                string oldPath = Path.Combine(Settings.Folders.Users, oldUserName);
                string newPath = Path.Combine(Settings.Folders.Users, newUserName);
                if (Directory.Exists(oldPath))
                {
                    Directory.Move(oldPath, newPath);                    
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("RenameUserDirectory", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Pairs one live file with the path of that same file inside a given user folder.
        /// </summary>
        private class RalveRixFile
        {
            public string RalveRixPath;
            public string UserPath;

            public RalveRixFile(string ralveRixPath, string userPath)
            {
                RalveRixPath = ralveRixPath;
                // The user copy keeps only the file name. For example, DATA\Data.db3 with a folder
                // CONFIG\USERS\Guest gives CONFIG\USERS\Guest\Data.db3, so DATA and CONFIG files
                // end up side by side in one folder.
                UserPath   = Path.Combine(userPath, Path.GetFileName(ralveRixPath));
            }
        }

        /// <summary>
        /// Returns the live-to-user file pairs for a given folder. The order is the same for every
        /// folder, and WriteUserData relies on that to match default and user entries by index.
        /// </summary>
        private List<RalveRixFile> GetUserFiles(string path)
        {
            return new List<RalveRixFile>(new RalveRixFile[]
            {
                new RalveRixFile(Settings.Files.RalveRix.RalveRixIni      , path),
                new RalveRixFile(Settings.Files.RalveRix.CustomMenuIni  , path),
                new RalveRixFile(Settings.Files.RalveRix.MameEmuMapIni  , path),
                new RalveRixFile(Settings.Files.RalveRix.GameListTxt    , path),
                new RalveRixFile(Settings.Files.RalveRix.DataMdb        , path),
                new RalveRixFile(Settings.Files.RalveRix.MoviesMdb      , path),
                new RalveRixFile(Settings.Files.RalveRix.JukeboxDataDat , path),
                new RalveRixFile(Settings.Files.RalveRix.JukeboxFilesDat, path),
                new RalveRixFile(Settings.Files.RalveRix.KaraokeDataDat , path),
                new RalveRixFile(Settings.Files.RalveRix.KaraokeFilesDat, path),
                new RalveRixFile(Settings.Files.RalveRix.CatListTxt     , path),
                new RalveRixFile(Settings.Files.RalveRix.YearListTxt    , path),
                new RalveRixFile(Settings.Files.RalveRix.ManuListTxt    , path)
            });
        }

        /// <summary>
        /// Writes zero to the listed cached-image keys of the live ini through IniFile. The using
        /// block disposes the IniFile when done.
        /// </summary>
        private void ResetCache()
        {
            using (IniFile ralveRixIni = new IniFile(Settings.Files.RalveRix.RalveRixIni))
            {                       
                ralveRixIni.WriteString("CachedImages", "bakres", "0");
                ralveRixIni.WriteString("CachedImages", "bakres", "0");
                ralveRixIni.WriteString("CachedImages", "TitleFontRes", "0");
                ralveRixIni.WriteString("CachedImagesMenuFont", "Res", "0");
            }
        }

        /// <summary>
        /// Deletes from DATA every file that matches any pattern in Global.CachedFiles. The matches
        /// are gathered first and deleted afterwards, and the first failure stops the rest and is
        /// logged.
        /// </summary>
        private void DeleteCache()
        {
            try
            {
                List<string> files = new List<string>();
                // Each Global.CachedFiles entry is used as a Directory.GetFiles search pattern, so
                // one entry can match many files.
                for (int iIndex = 0; iIndex < Global.CachedFiles.Length; iIndex++)
                {
                    string[] searchedFiles =
                        Directory.GetFiles(Settings.Folders.Data, Global.CachedFiles[iIndex]);
                    files.AddRange(searchedFiles);
                }
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("DeleteCache", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies the cached files now in DATA into the user's folder, overwriting older copies.
        /// Nothing is copied when that folder does not exist.
        /// </summary>
        private void BackupCache(string userName)
        {
            try
            {
                string userPath = Path.Combine(Settings.Folders.Users, userName);
                if (Directory.Exists(userPath))
                {
                    List<string> fileNames = new List<string>();
                    for (int iIndex = 0; iIndex < Global.CachedFiles.Length; iIndex++)
                    {
                        string[] searchedFiles =
                            Directory.GetFiles(Settings.Folders.Data, Global.CachedFiles[iIndex]);
                        fileNames.AddRange(searchedFiles);
                    }
                    foreach (string fileName in fileNames)
                    {
                        // Overwrite is on so the newest cache always replaces the copy from an
                        // earlier session.
                        File.Copy(fileName, Path.Combine(userPath, Path.GetFileName(fileName)), true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("BackupCache", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// The reverse of BackupCache. It copies the user's saved cached files into DATA and
        /// overwrites what is there, and it is run after DeleteCache so another user's cache does
        /// not stay behind.
        /// </summary>
        private void RestoreCache(string userName)
        {
            try
            {
                string userPath = Path.Combine(Settings.Folders.Users, userName);
                if (Directory.Exists(userPath))
                {
                    List<string> fileNames = new List<string>();
                    for (int iIndex = 0; iIndex < Global.CachedFiles.Length; iIndex++)
                    {
                        string[] searchedFiles = 
                            Directory.GetFiles(userPath, Global.CachedFiles[iIndex]);
                        fileNames.AddRange(searchedFiles);
                    }
                    foreach (string fileName in fileNames)
                    {
                        File.Copy(fileName, Path.Combine(Settings.Folders.Data, Path.GetFileName(fileName)), true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("RestoreCache", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Makes sure USERS\Default exists and holds a copy of every live file that exists. Files
        /// already in Default are never overwritten, so after the first run Default keeps its first
        /// copies.
        /// </summary>
        private void WriteDefaultData()
        {
            try
            {
                string defaultPath = Path.Combine(Settings.Folders.Users, "Default");
                List<RalveRixFile> defaultFiles = GetUserFiles(defaultPath);
                if (!Directory.Exists(Settings.Folders.Users))
                {
                    Directory.CreateDirectory(Settings.Folders.Users);
                }
                if (!Directory.Exists(defaultPath))
                {
                    Directory.CreateDirectory(defaultPath);
                }
                foreach (RalveRixFile file in defaultFiles)
                {
                    // A file is copied only when the live file exists and the Default copy does
                    // not. Missing live files are skipped without error.
                    if (File.Exists(file.RalveRixPath) &&
                        !File.Exists(file.UserPath))
                    {
                        File.Copy(file.RalveRixPath, file.UserPath);
                    }
                }                
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("WriteDefaultData", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Seeds a user's folder from Default. Any file the user lacks but Default has is copied
        /// in, and existing user files are left alone, so a first login starts from the Default
        /// data.
        /// </summary>
        private void WriteUserData(string userName)
        {
            try
            {
                string defaultPath = Path.Combine(Settings.Folders.Users, "Default");
                List<RalveRixFile> defaultFiles = GetUserFiles(defaultPath);                
                string userPath = Path.Combine(Settings.Folders.Users, userName);
                List<RalveRixFile> userFiles = GetUserFiles(userPath);                
                if (!Directory.Exists(Settings.Folders.Users))
                {
                    Directory.CreateDirectory(Settings.Folders.Users);
                }
                if (!Directory.Exists(userPath))
                {
                    Directory.CreateDirectory(userPath);
                }                
                // The default and user lists come from GetUserFiles with the same order, so index
                // i names the same file in both. Here UserPath is the copy inside each folder.
                for(int iIndex = 0; iIndex < defaultFiles.Count; iIndex++)
                {
                    if (File.Exists(defaultFiles[iIndex].UserPath) &&
                        !File.Exists(userFiles[iIndex].UserPath))
                    {
                        File.Copy(defaultFiles[iIndex].UserPath, userFiles[iIndex].UserPath);
                    }
                }                
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("WriteUserData", "frmMain", ex.Message, ex.StackTrace);
            }
        }
        
        /// <summary>
        /// Copies the current live files back into a user's folder, overwriting older copies. Only
        /// files the user folder already holds are refreshed, so files the user never had are not
        /// added.
        /// </summary>
        private void BackupUserData(string userName)
        {
            try
            {
                string userPath = Path.Combine(Settings.Folders.Users, userName);
                List<RalveRixFile> userFiles = GetUserFiles(userPath);                
                if (!Directory.Exists(Settings.Folders.Users))
                {
                    Directory.CreateDirectory(Settings.Folders.Users);
                }
                foreach (RalveRixFile file in userFiles)
                {
                    // The existence test is on the user copy, not the live file, which limits the
                    // backup to files WriteUserData or an earlier backup created.
                    if (File.Exists(file.UserPath))
                    {
                        File.Copy(file.RalveRixPath, file.UserPath, true);
                    }
                }                
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("BackupUserData", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies every file the user folder holds over the matching live file, so the launched
        /// program starts with this user's data. Live files with no user copy are left as they are.
        /// </summary>
        private void RestoreUserData(string userName)
        {
            try
            {
                string userPath = Path.Combine(Settings.Folders.Users, userName);
                List<RalveRixFile> userFiles = GetUserFiles(userPath);                
                if (!Directory.Exists(Settings.Folders.Users))
                {
                    Directory.CreateDirectory(Settings.Folders.Users);
                }
                foreach (RalveRixFile file in userFiles)
                {
                    if (File.Exists(file.UserPath))
                    {
                        File.Copy(file.UserPath, file.RalveRixPath, true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("RestoreUserData", "frmMain", ex.Message, ex.StackTrace);
            }
        }

	    /// <summary>
	    /// Starts the configured executable with a single argument of the form user="name". If the
	    /// executable is missing, nothing is launched.
	    /// </summary>
	    private void LaunchRalveRix(string userName)
	    {
		    try
		    {
			    if (File.Exists(Settings.Files.RalveRix.RalveRixExe))
			    {
				    // A null name becomes empty, double quotes are removed, and trailing
				    // backslashes are trimmed. Under the usual Windows argument parsing, a quote
				    // or a backslash right before the closing quote would change where the quoted
				    // value ends.
				    string safeUserName = (userName ?? string.Empty).Replace("\"", string.Empty).TrimEnd('\\');
				    Process.Start(Settings.Files.RalveRix.RalveRixExe, 
					    string.Format("user=\"{0}\"", safeUserName));
			    }
		    }
		    catch (Exception ex)
		    {
			    LogFile.WriteEntry("LaunchRalveRix", "frmMain", ex.Message, ex.StackTrace);
		    }
	    }

        /// <summary>
        /// Returns an identity colour matrix with the alpha row scaled by value. For example, value
        /// 0.3 keeps colours and multiplies every pixel's alpha by 0.3, which is how icons are
        /// faded.
        /// </summary>
        public ColorMatrix GetAlphaMatrix(float value)
        {
            return new ColorMatrix(new float[][]
                {
                    new float[]{1.0f, 0,  0,  0,  0},
                    new float[]{0, 1.0f,  0,  0,  0},
                    new float[]{0, 0, 1.0f,   0,  0},
                    new float[]{0, 0,  0, value,  0},
                    new float[]{0, 0,  0,  0,  1.0f}
                });
        }

        /// <summary>
        /// Draws one labelled text box. The label is right-aligned so it ends at x, the box fills
        /// the given rectangle, and when focused a cursor and an arrow are added. Text and label
        /// are drawn at full strength when focused and at 0.3 otherwise.
        /// </summary>
        private void DrawTextEntry(
            Graphics g, 
            string str, 
            Font font, 
            int x, 
            int y, 
            int width, 
            int height, 
            bool focus,
            string label)
        {
            float alpha = (focus ? 1.0f : 0.3f);
            // The typographic measurement gives the drawn width of the text so the cursor image
            // can be placed just after the last character.
            SizeF strSize = g.MeasureString(str, font, 0, StringFormat.GenericTypographic);
            Size  stringSize = TextRenderer.MeasureText(label, font, Size.Empty, TextFormatFlags.NoPadding);
            // Subtracting the label width from x lines up the labels of all rows against the same
            // left edge of the boxes.
            DrawString(g, label, font, x - stringSize.Width, y, alpha);
		    g.DrawImage(Settings.Graphics.TextBox, new Rectangle(x, y, width, height));
            if (focus)
            {
                // The cursor and arrow are square, sized to the box height. The arrow sits 8
                // pixels past the right edge of the box.
                g.DrawImage(Settings.Graphics.Cursor, new Rectangle(x + (int)strSize.Width, y, height, height));
                g.DrawImage(Settings.Graphics.Arrow, new Rectangle(x + width + 8, y, height, height));
            }
            DrawString(g, str, font, x, y, alpha);   
        }

        /// <summary>
        /// Draws a bitmap scaled into the rectangle and faded by alpha through GetAlphaMatrix. The
        /// ImageAttributes is disposed after each call.
        /// </summary>
        private void DrawImage(Graphics g, Bitmap bmp, int x, int y, int width, int height, float alpha)
        {
            using (ImageAttributes imgAttr = new ImageAttributes())
            { 
                ColorMatrix matrix = GetAlphaMatrix(alpha);
                imgAttr.SetColorMatrix(matrix);
                g.DrawImage(bmp, new Rectangle(x, y, width, height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, imgAttr);
            }
        }

        /// <summary>
        /// Draws text with a drop shadow: black offset 2 pixels right and down, then white on top,
        /// both with the given alpha. For example, alpha 0.3 gives an ARGB alpha of (int)76.5,
        /// which is 76.
        /// </summary>
        private void DrawString(Graphics g, string str, System.Drawing.Font font, int x, int y, float alpha)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)(255.0f*alpha), 0, 0, 0)))
            {
                g.DrawString(str, font, brush, x + 2, y + 2);
            }
            using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)(255.0f * alpha), 255, 255, 255)))
            {
                g.DrawString(str, font, brush, x, y);
            }
        }

        /// <summary>
        /// Same shadow drawing as the overload above, but the text is laid out inside a rectangle
        /// so it wraps. The dialog uses this for its message.
        /// </summary>
        private void DrawString(Graphics g, string str, System.Drawing.Font font, int x, int y, int width, int height, float alpha)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)(255.0f*alpha), 0, 0, 0)))
            {
                g.DrawString(str, font, brush, new RectangleF(x + 2, y + 2, width, height));
            }
            using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)(255.0f * alpha), 255, 255, 255)))
            {
                g.DrawString(str, font, brush, new RectangleF(x, y, width, height));
            }
        }

        /// <summary>
        /// Draws an icon's bitmap faded by alpha and can centre its Text under it. For example, an
        /// 80-pixel icon at x 280 centres the label on x 320, the middle of the canvas.
        /// </summary>
        private void DrawIcon(Graphics g, Icon icon, int x, int y, int width, int height, float alpha, bool text)
        {
		    DrawImage(g, icon.Bitmap, x, y, width, height, alpha);
            if (text)
            {
                Size textSize = TextRenderer.MeasureText(icon.Text, Global.MainFont, Size.Empty, TextFormatFlags.NoPadding);
                DrawString(g, icon.Text, Global.MainFont, (x + width / 2) - textSize.Width / 2, y + height, alpha);
            }
        }

        /// <summary>
        /// Draws the bottom bar: a 32-pixel shutdown image centred on x 320, the time right-aligned
        /// to end at x 288, and the date starting at x 352. This leaves a 16-pixel gap on each side
        /// of the image.
        /// </summary>
        private void DrawDateTime(Graphics g)
        {
            g.DrawImage(Settings.Graphics.Shutdown, new Rectangle(304, 444, 32, 32));
            string time = DateTime.Now.ToShortTimeString();
            string date = DateTime.Now.ToString("dd MMM yyyy");
            Size timeSize = TextRenderer.MeasureText(time, Global.TimeDateFont, Size.Empty, TextFormatFlags.NoPadding);
            Size dateSize = TextRenderer.MeasureText(date, Global.TimeDateFont, Size.Empty, TextFormatFlags.NoPadding);
            g.DrawString(time, Global.TimeDateFont, Brushes.White, 288 - timeSize.Width, 444);
            g.DrawString(date, Global.TimeDateFont, Brushes.White, 352, 444);
        }

        /// <summary>
        /// Draws a five-slot carousel around m_iconIndex. The selected icon sits at x 280 at full
        /// strength, its neighbours at 0.3 and the outer pair at 0.15, and slots past either end of
        /// the list are skipped.
        /// </summary>
        private void DrawMenu(Graphics g)
        {
            if (m_iconIndex - 2 >= 0)
            {
                DrawIcon(g, Global.Icons[m_iconIndex -2], 26, 160, 80, 80, 0.15f, true);
            }
            if (m_iconIndex - 1 >= 0)
            {
                DrawIcon(g, Global.Icons[m_iconIndex -1], 136, 160, 80, 80, 0.3f, true);
            }
            if (m_iconIndex < Global.Icons.Count)
            {
                DrawIcon(g, Global.Icons[m_iconIndex], 280, 160, 80, 80, 1.0f, true);
            }
            if (m_iconIndex + 1 < Global.Icons.Count)
            {
                DrawIcon(g, Global.Icons[m_iconIndex +1], 424, 160, 80, 80, 0.3f, true);
            }
            if (m_iconIndex + 2 < Global.Icons.Count)
            {
                DrawIcon(g, Global.Icons[m_iconIndex +2], 534, 160, 80, 80, 0.15f, true);
            }
            // The Previous and Next arrows appear only when a move in that direction is possible,
            // which matches the limits in ProcessIconInput.
            if (m_iconIndex > 0)
            {
                DrawImage(g, Settings.Graphics.Previous, 216, 170, 64, 64, 1.0f);
            }
            if (m_iconIndex < Global.Icons.Count - 1)
            {
                DrawImage(g, Settings.Graphics.Next, 360, 170, 64, 64, 1.0f);
            }
        }
        
        /// <summary>
        /// Draws the Okay button and, for OkayCancel, a Cancel button 64 pixels to its right. The
        /// chosen button is at full strength only while focus is true, and an Okay-only layout
        /// always draws Okay at full strength.
        /// </summary>
        private void DrawOkayCancel(Graphics g, int x, int y, DialogReplyType index, DialogDisplayType displayType, bool focus)
        {
            if (displayType == DialogDisplayType.OkayCancel)
            {
                DrawImage(g, Settings.Graphics.Cancel,  
                    x + 64, y, 32, 32, ((index == DialogReplyType.Cancel) && focus ? 1.0f : 0.3f));
            }
            DrawImage(g, Settings.Graphics.Ok, x, y, 32, 32, 
                ((index == DialogReplyType.Okay) && focus || (displayType == DialogDisplayType.Okay) ? 1.0f : 0.3f));
        }

        /// <summary>
        /// Overlays the pop-up on the canvas. The 320x128 panel at (160,176) is centred on the
        /// 640x480 canvas, with a warning image, the wrapped message and the dialog's own buttons.
        /// </summary>
        private void DrawDialogBox()
        {
            using (Graphics g = Graphics.FromImage(Global.MainBitmap))
            {
                DrawImage(g, Settings.Graphics.DialogBak, 160, 176, 320, 128, 0.9f);
                DrawImage(g, Settings.Graphics.Warning, 164, 180, 64, 64, 1.0f);
                DrawString(g, m_dialogText, Global.MainFont, 232, 180, 248, 64, 1.0f);
                DrawOkayCancel(g, 352, 264, m_dialogIndex, m_dialogDisplay, true);
            }
        }

        /// <summary>
        /// Draws the login carousel. A masked password box appears under it only when the selected
        /// icon has a stored hash that is not the hash of an empty password, so users without a
        /// password see no box.
        /// </summary>
        private void DrawUserMenu()
        {
            using (Graphics g = Graphics.FromImage(Global.MainBitmap))
            {
                g.DrawImage(Settings.Graphics.Bak, new Rectangle(0, 0, 640, 480));
                DrawDateTime(g);
                DrawMenu(g);
                if (!string.IsNullOrEmpty(Global.Icons[m_iconIndex].Password) &&
                    Global.Icons[m_iconIndex].Password != Convert.StrToMD5(""))
                {
    				DrawTextEntry(g, 
                        Convert.StrToPassword(m_password), Global.MainFont, 
                        256, 280, 128, 32, true, null);
                }
            }
        }

        /// <summary>
        /// Same background, bar and carousel as the user menu, but without a password box.
        /// </summary>
        private void DrawAdminMenu()
        {
            using (Graphics g = Graphics.FromImage(Global.MainBitmap))
            {
                g.DrawImage(Settings.Graphics.Bak, new Rectangle(0, 0, 640, 480));
                DrawDateTime(g);
                DrawMenu(g);
            }
        }

        /// <summary>
        /// Shared by the add and edit screens. It draws the avatar preview, the name, password and
        /// confirm rows, and the Okay/Cancel row, with each part highlighted only when its
        /// Global.Menu entry is focused.
        /// </summary>
        private void DrawUserEntry()
        {
            using (Graphics g = Graphics.FromImage(Global.MainBitmap))
            {
                g.DrawImage(Settings.Graphics.Bak, new Rectangle(0, 0, 640, 480));
                DrawDateTime(g);                
                // The preview is faded unless the avatar row is focused, and the arrows only
                // appear then because Left and Right only change the avatar on that row.
                DrawIcon(g, Global.Icons[m_iconIndex], 280, 160, 80, 80, 
                    (Global.Menu[m_menuIndex] == EntryType.Avatar ? 1.0f : 0.3f), false);
                if (Global.Menu[m_menuIndex] == EntryType.Avatar)
                {
                    DrawImage(g, Settings.Graphics.Previous, 216, 170, 64, 64, 1.0f);
                    DrawImage(g, Settings.Graphics.Next, 360, 170, 64, 64, 1.0f);
                }
				DrawTextEntry(g, m_name, Global.MainFont, 320, 280, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.Name), "Name:");
				DrawTextEntry(g, Convert.StrToPassword(m_password), Global.MainFont, 320, 312, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.Password), "Password:");
				DrawTextEntry(g, Convert.StrToPassword(m_confirmPassword), Global.MainFont, 320, 344, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.ConfirmPassword), "Confirm Password:");
                // The in-page buttons lose focus while a pop-up is open so that only the dialog's
                // buttons look active.
                DrawOkayCancel(g, 352, 376, m_confirmIndex, DialogDisplayType.OkayCancel,
                    (Global.Menu[m_menuIndex] == EntryType.OkayCancel) && !m_dialogActive);        
            }
        }

        /// <summary>
        /// Layout for choosing the admin password: a centred title, two masked rows and the
        /// Okay/Cancel row.
        /// </summary>
        private void DrawAdminPassword()
        {
            using (Graphics g = Graphics.FromImage(Global.MainBitmap))
            {
                g.DrawImage(Settings.Graphics.Bak, new Rectangle(0, 0, 640, 480));
                DrawDateTime(g);                
                string title = "Set Admin Password";
                Size stringSize = TextRenderer.MeasureText(title, Global.TitleFont, Size.Empty, TextFormatFlags.NoPadding);
                DrawString(g, title, Global.TitleFont, 320 - stringSize.Width / 2, 32, 1.0f);
				DrawTextEntry(g, Convert.StrToPassword(m_password), Global.MainFont, 320, 176, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.Password), "Password:");
				DrawTextEntry(g, Convert.StrToPassword(m_confirmPassword), Global.MainFont, 320, 208, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.ConfirmPassword), "Confirm Password:");
                DrawOkayCancel(g, 352, 240, m_confirmIndex, DialogDisplayType.OkayCancel,
                    (Global.Menu[m_menuIndex] == EntryType.OkayCancel) && !m_dialogActive);        
            }
        }

        /// <summary>
        /// Lists every key binding by its Keys name, one row per Settings.Input entry, with the
        /// focused row highlighted.
        /// </summary>
        private void DrawSettings()
        {
            using (Graphics g = Graphics.FromImage(Global.MainBitmap))
            {
                g.DrawImage(Settings.Graphics.Bak, new Rectangle(0, 0, 640, 480));
                DrawDateTime(g);                
                string title = "Settings";
                Size stringSize = TextRenderer.MeasureText(title, Global.TitleFont, Size.Empty, TextFormatFlags.NoPadding);
                DrawString(g, title, Global.TitleFont, 320 - stringSize.Width / 2, 32, 1.0f);
                // With offsetY 112 the rows start at y 128 and step by 32 down to 320, and the
                // buttons sit at 352, so the block is roughly centred on the 640x480 canvas.
                int offsetY = 112;
				DrawTextEntry(g, Settings.Input.Exit.ToString(), Global.MainFont, 320, 240-offsetY, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.InputExit), "Exit:");
				DrawTextEntry(g, Settings.Input.Up.ToString(), Global.MainFont, 320, 240-offsetY+32, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.InputUp), "Up:");
				DrawTextEntry(g, Settings.Input.Down.ToString(), Global.MainFont, 320, 240-offsetY+64, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.InputDown), "Down:");
				DrawTextEntry(g, Settings.Input.Left.ToString(), Global.MainFont, 320, 240-offsetY+96, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.InputLeft), "Left:");
				DrawTextEntry(g, Settings.Input.Right.ToString(), Global.MainFont, 320, 240-offsetY+128, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.InputRight), "Right:");
				DrawTextEntry(g, Settings.Input.Select.ToString(), Global.MainFont, 320, 240-offsetY+160, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.InputSelect), "Select:");
				DrawTextEntry(g, Settings.Input.Back.ToString(), Global.MainFont, 320, 240-offsetY+192, 128, 28, 
                    (Global.Menu[m_menuIndex] == EntryType.InputBack), "Back:");
                DrawOkayCancel(g, 352, 240-offsetY+224, m_confirmIndex, DialogDisplayType.OkayCancel,
                    (Global.Menu[m_menuIndex] == EntryType.OkayCancel) && !m_dialogActive);                
            }
        }

        /// <summary>
        /// Draws the delete and edit user lists. Each row shows a 32-pixel icon and its name, and a
        /// highlight bar is drawn behind the row at m_menuIndex.
        /// </summary>
        private void DrawUserList()
        {
            using (Graphics g = Graphics.FromImage(Global.MainBitmap))
            {
                g.DrawImage(Settings.Graphics.Bak, new Rectangle(0, 0, 640, 480));
                DrawDateTime(g);                
                string title = "Select User";
                Size stringSize = TextRenderer.MeasureText(title, Global.TitleFont, Size.Empty, TextFormatFlags.NoPadding);
                DrawString(g, title, Global.TitleFont, 320 - stringSize.Width / 2, 32, 1.0f);
                // The list is centred on y 240. For example, 4 users give yOffset 64, so the rows
                // sit at y 176, 208, 240 and 272.
                int yOffset = (Global.Icons.Count * 32) / 2;
                g.DrawImage(Settings.Graphics.Select, new Rectangle(280, 240 - yOffset + m_menuIndex * 32, 192, 32));
                for (int iIndex = 0; iIndex < Global.Icons.Count; iIndex++)
                {
                    DrawIcon(g, Global.Icons[iIndex], 280, 240 - yOffset + iIndex * 32, 32, 32, 1.0f, false); 
				    DrawString(g, Global.Icons[iIndex].Text, Global.MainFont, 320, 240 - yOffset + iIndex * 32, 1.0f);
                }
            }
        }

        /// <summary>
        /// Opens a pop-up. The choice always starts on Okay, and the message is looked up by the
        /// dialog kind's integer value, so Global.DialogText has to be in the same order as
        /// DialogType.
        /// </summary>
        private void ShowDialog(DialogType dialogMode, DialogDisplayType dialogDisplay)
        {            
            m_dialogMode    = dialogMode;
            m_dialogDisplay = dialogDisplay;
            m_dialogIndex   = DialogReplyType.Okay;
            m_dialogActive  = true;
            m_dialogText    = Global.DialogText[(int)dialogMode];
        }

        /// <summary>
        /// Only clears the active flag. The dialog kind stays set, which ProcessDialogInput relies
        /// on after it hides a PressAKey prompt within the same key-up.
        /// </summary>
        private void HideDialog()
        {
            m_dialogActive = false;
        }

        /// <summary>
        /// Switches screens. Each case refills the shared Global.Icons and Global.Menu lists,
        /// resets the selection indexes and the relevant text fields, and asks for a repaint.
        /// selectedIndex sets the starting carousel position on the two icon menus and is otherwise
        /// ignored.
        /// </summary>
        private void ShowDisplay(DisplayType displayMode, int selectedIndex)
        {
            try
            {
                m_displayMode  = displayMode;
                switch (m_displayMode)
                {
                #region UserMenu
                // Clears both password fields so a typed password never survives a return to this
                // screen. Global.Menu is left as it was because this screen does not use it.
                case DisplayType.UserMenu:
                    m_password = m_confirmPassword = string.Empty;
                    Global.Icons.Clear();
                    Global.Icons.Add(Global.IconHash["Shutdown"]);
                    Global.Icons.Add(Global.IconHash["Admin"]);
                    // Users follow Shutdown and Admin, which is why user positions here are their
                    // Global.Users index plus 2.
                    for (int iIndex = 0; iIndex < Global.Users.Count; iIndex++)
                    {
                        Global.Icons.Add(Global.Users[iIndex]);
                    }
                    m_iconIndex   = selectedIndex;
                    m_confirmIndex = DialogReplyType.Okay;
                    
                    Invalidate();
                    break;
                #endregion
                #region AdminMenu
                case DisplayType.AdminMenu:
                    m_password = m_confirmPassword = string.Empty;
                    // With no admin password set, the admin menu redirects to the set-password
                    // screen. The recursive call takes over the whole screen setup.
                    if (string.IsNullOrEmpty(Settings.Admin.Password))
                    {
                        ShowDisplay(DisplayType.SetAdminPassword, 0);
                    }
                    else
                    {
                        Global.Icons.Clear();
                        // The order Back, Add, Delete, Edit, Settings defines the indexes 0 to 4
                        // that the other screens pass back when they return here.
                        Global.Icons.Add(Global.IconHash["Back"]);
                        Global.Icons.Add(Global.IconHash["Add"]);
                        Global.Icons.Add(Global.IconHash["Delete"]);
                        Global.Icons.Add(Global.IconHash["Edit"]);
                        Global.Icons.Add(Global.IconHash["Settings"]);
                        m_iconIndex    = selectedIndex;
                        m_confirmIndex = DialogReplyType.Okay;
                        
                        Invalidate();
                    }
                    break;
                #endregion
                #region AddUser
                case DisplayType.AddUser:
                    // The avatar carousel starts at the first avatar, and all fields and the
                    // in-page choice are reset so nothing typed on an earlier add stays behind.
                    Global.Icons.Clear();
                    for (int iIndex = 0; iIndex < Global.Avatars.Count; iIndex++)
                    {
                        Global.Icons.Add(Global.Avatars[iIndex]);
                    }
                    Global.Menu.Clear();
                    Global.Menu.AddRange(Global.AddUserMenu);
                    m_iconIndex   = 0;
                    m_menuIndex   = 0;
                    m_dialogMode  = DialogType.Nothing;
                    m_confirmIndex = DialogReplyType.Okay;
                    m_name            = string.Empty;
                    m_password        = string.Empty;
                    m_confirmPassword = string.Empty;

                    Invalidate();
                    break;
                #endregion
                #region DeleteUserList / EditUserList
                // Both lists show the users in Global.Users order. Global.Menu gets one
                // placeholder entry per user, cast from its index, so that ProcessMenuInput can
                // bound Up and Down by the user count.
                case DisplayType.DeleteUserList:
                case DisplayType.EditUserList:
                    Global.Icons.Clear();
                    Global.Menu.Clear();
                    for (int iIndex = 0; iIndex < Global.Users.Count; iIndex++)
                    {
                        Global.Icons.Add(Global.Users[iIndex]);
                        Global.Menu.Add((EntryType)iIndex);
                    }
                    m_menuIndex   = 0;
                    m_confirmIndex = DialogReplyType.Okay;

                    Invalidate();
                    break;
                #endregion
                #region SetAdminPassword
                // Only the menu is replaced. Global.Icons keeps whatever it held before, and the
                // set-password screen does not draw it.
                case DisplayType.SetAdminPassword:
                    Global.Menu.Clear();
                    Global.Menu.AddRange(Global.AdminPasswordMenu);
                    m_menuIndex   = 0;
                    m_confirmIndex = DialogReplyType.Okay;

                    Invalidate();
                    break;
                #endregion
                #region EditUser
                // The carousel starts on the avatar whose file name matches the edited user's
                // picture. If none matches, m_iconIndex keeps its previous value.
                case DisplayType.EditUser:
                    Global.Icons.Clear();
                    for (int iIndex = 0; iIndex < Global.Avatars.Count; iIndex++)
                    {
                        if (Path.GetFileName(Global.Avatars[iIndex].BitmapFileName) ==
                            Path.GetFileName(m_selectedUser.BitmapFileName))
                        {
                            m_iconIndex = iIndex;
                        }
                        Global.Icons.Add(Global.Avatars[iIndex]);
                    }
                    Global.Menu.Clear();
                    Global.Menu.AddRange(Global.AddUserMenu);
                    m_menuIndex       = 0;
                    m_dialogMode      = DialogType.Nothing;
                    m_confirmIndex    = DialogReplyType.Okay;
                    // The name field starts with the current name, while the password fields start
                    // empty because a blank password means keep the old one.
                    m_name            = m_selectedUser.Text;
                    m_password        = string.Empty;
                    m_confirmPassword = string.Empty;

                    Invalidate();
                    break;
                #endregion
                #region Settings
                // The settings rows come from Global.SettingsMenu, and their order has to match
                // the EntryType cases that DrawSettings and ProcessDialogInput test.
                case DisplayType.Settings:
                    Global.Menu.Clear();
                    Global.Menu.AddRange(Global.SettingsMenu);
                    m_menuIndex       = 0;
                    m_dialogMode      = DialogType.Nothing;
                    m_confirmIndex    = DialogReplyType.Okay;

                    Invalidate();
                    break;
                #endregion
                }
            }
            catch (Exception ex)
            {
                LogFile.WriteEntry("ShowDisplay", "frmMain", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Renders the current screen, and any open dialog, into Global.MainBitmap, then stretches
        /// that 640x480 bitmap over the whole client area. Exceptions are caught and dropped so a
        /// drawing failure does not break the paint loop.
        /// </summary>
        private void frmMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                switch (m_displayMode)
                {
                case DisplayType.UserMenu:
                    DrawUserMenu();
                    break;
                case DisplayType.AdminMenu:
                    DrawAdminMenu();
                    break;
                case DisplayType.AddUser:
                    DrawUserEntry();
                    break;
                case DisplayType.DeleteUserList:
                case DisplayType.EditUserList:
                    DrawUserList();
                    break;
                case DisplayType.SetAdminPassword:
                    DrawAdminPassword();
                    break;
                case DisplayType.EditUser:
                    DrawUserEntry();
                    break;
                case DisplayType.Settings:
                    DrawSettings();
                    break;
                }
                // The dialog is drawn after the screen so it always appears on top.
                if (m_dialogActive)
                {
                    DrawDialogBox();
                }
                // Drawing into the shared bitmap and copying it in one call means the form is
                // never seen half drawn.
                e.Graphics.DrawImage(Global.MainBitmap, new Rectangle(0, 0, Width, Height));
            }
            catch
            {
            }            
        }

        /// <summary>
        /// Standard disposal of designer components. The bitmaps, fonts and icons held in Settings
        /// and Global are not released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer setup. It makes the form borderless, topmost, black and hidden from the
        /// taskbar, turns on KeyPreview so the form receives key-ups, and wires the Load, Paint,
        /// KeyUp and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.SuspendLayout();
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(248, 229);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Login";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMain_Paint);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
