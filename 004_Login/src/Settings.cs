/*
 * Static holders grouped by topic: folders and file paths, skin bitmaps, and the general, admin
 * and input values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Login
{
    // Paths set in frmMain_Load, the skin, and what ConfigIO keeps in CONFIG\Users.ini.
    public static class Settings
    {
        public static class Folders
        {
            /// <summary>
            /// All are null until assigned.
            /// </summary>
            public static string App, Config, Media, Data, Log, Users, Login, Icons, Avatars;
        }

        public static class Files
        {
            public static string Log, UsersIni;

            public static class RalveRix
            {
                public static string RalveRixExe, RalveRixIni, CustomMenuIni, MameEmuMapIni, GameListTxt, DataMdb, MoviesMdb,
                    JukeboxDataDat, JukeboxFilesDat, KaraokeDataDat, KaraokeFilesDat, CatListTxt, YearListTxt, ManuListTxt;
            }
        }

        public static class Graphics
        {
            public static Bitmap Bak, DialogBak, Previous, Next, Select, Shutdown, TextBox, Cursor, Arrow, Ok, Cancel, Warning;
        }

        public static class General
        {
            /// <summary>
            /// Empty when Users.ini lacks the key.
            /// </summary>
            public static string LastUser;
            public static bool AllowExit;
            /// <summary>
            /// AllowExit defaults to true and LaunchExplorerOnExit to false when Users.ini lacks
            /// them.
            /// </summary>
            public static bool LaunchExplorerOnExit;
        }

        public static class Admin
        {
            /// <summary>
            /// Read and written back as text without change.
            /// </summary>
            public static string Password;
        }

        public static class Input
        {
            /// <summary>
            /// When Users.ini lacks a key, ReadConfig uses Escape, the four arrow keys, Return and
            /// Back, in field order.
            /// </summary>
            public static Keys Exit, Up, Down, Left, Right, Select, Back;
        }
    }
}
