/*
 * Shared state of the login form: the maximum user count, fonts and bitmaps, icon lists, the
 * current menu, and the fixed menu layouts and dialog texts.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Login
{
    public static class Global
    {
        public const int MAX_USERS = 8;

        public static string Version = "1.0";

        public static Bitmap MainBitmap;
        public static Font TimeDateFont, MainFont, TitleFont;

        /// <summary>
        /// Null until filled; ConfigIO.ReadConfig sets Users, and ConfigIO.WriteConfig writes
        /// nothing while Users is null.
        /// </summary>
        public static List<Icon> Icons, Users, Avatars;
        public static Dictionary<string, Icon> IconHash;
        public static List<EntryType> Menu;

        /// <summary>
        /// Each layout ends in OkayCancel; AddUserMenu puts Avatar and Name before the two password
        /// entries that AdminPasswordMenu holds alone.
        /// </summary>
        public static EntryType[] AddUserMenu = { EntryType.Avatar, EntryType.Name, EntryType.Password, EntryType.ConfirmPassword, EntryType.OkayCancel };
        public static EntryType[] AdminPasswordMenu = { EntryType.Password, EntryType.ConfirmPassword, EntryType.OkayCancel };
        /// <summary>
        /// SettingsMenu has one entry per Settings.Input key, seven in all, in the order ConfigIO
        /// reads them.
        /// </summary>
        public static EntryType[] SettingsMenu = { EntryType.InputExit, EntryType.InputUp, EntryType.InputDown, EntryType.InputLeft,
            EntryType.InputRight, EntryType.InputSelect, EntryType.InputBack, EntryType.OkayCancel };

        // The front end's per-user caches in DATA (its search cache files).
        public static string[] CachedFiles = { "*.searchcache" };

        // In DialogType order.
        public static string[] DialogText =
        {
            "",
            "Shut down the PC?",
            "Exit?",
            "Delete this user?",
            "The Default user can't be deleted.",
            "Save changes?",
            "That user already exists.",
            "The user limit has been reached.",
            "Please enter a name.",
            "The passwords don't match.",
            "Press a key."
        };
    }
}
