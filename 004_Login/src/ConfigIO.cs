/*
 * ReadConfig fills the General, Admin and Input settings and Global.Users from the users INI file,
 * adding a Default user when none is listed; WriteConfig rebuilds that whole file from the same
 * values, so both must agree on sections and keys. WriteConfig does nothing until a read has set
 * Global.Users.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Login
{
    // CONFIG\Users.ini: [General], [Admin], [Input] (Keys names), [Users] Count and one [UserN] section per user
    // (Name, Avatar file name in AVATARS, Password as StrToMD5 text or empty). The Default user is always there.
    public static class ConfigIO
    {
        public static void ReadConfig()
        {
            using (IniFile ini = new IniFile(Settings.Files.UsersIni))
            {
                Settings.General.LastUser             = ini.ReadString("General", "LastUser", string.Empty);
                Settings.General.AllowExit            = ini.ReadBoolean("General", "AllowExit", true);
                Settings.General.LaunchExplorerOnExit = ini.ReadBoolean("General", "LaunchExplorerOnExit", false);
                Settings.Admin.Password               = ini.ReadString("Admin", "Password", string.Empty);
                // ReadKey feeds the stored name to Enum.Parse, which is case-sensitive here, so a
                // misspelt name throws and ends the read before Global.Users is set.
                Settings.Input.Exit   = ReadKey(ini, "Exit", Keys.Escape);
                Settings.Input.Up     = ReadKey(ini, "Up", Keys.Up);
                Settings.Input.Down   = ReadKey(ini, "Down", Keys.Down);
                Settings.Input.Left   = ReadKey(ini, "Left", Keys.Left);
                Settings.Input.Right  = ReadKey(ini, "Right", Keys.Right);
                Settings.Input.Select = ReadKey(ini, "Select", Keys.Return);
                Settings.Input.Back   = ReadKey(ini, "Back", Keys.Back);

                List<Icon> users = new List<Icon>();
                // A missing, zero or negative Count skips the loop, leaving only the Default user
                // added below.
                int count = ini.ReadInteger("Users", "Count", 0);
                for (int iIndex = 0; iIndex < count; iIndex++)
                {
                    string section = "User" + iIndex;
                    // Avatar holds a bare file name joined to the Avatars folder (Cat.png becomes
                    // Avatars\Cat.png); each Icon loads its bitmap at once, so a missing file
                    // throws here.
                    users.Add(new Icon(IconType.User, Path.Combine(Settings.Folders.Avatars, ini.ReadString(section, "Avatar", "Default.png")),
                        ini.ReadString(section, "Name", string.Empty), ini.ReadString(section, "Password", string.Empty)));
                }
                // The match is case-sensitive, so a user named default doesn't stop a second
                // Default from being inserted at index 0.
                if (!users.Exists(user => user.Text == "Default"))
                {
                    users.Insert(0, new Icon(IconType.User, Path.Combine(Settings.Folders.Avatars, "Default.png"), "Default", string.Empty));
                }
                Global.Users = users;
            }
        }

        public static void WriteConfig()
        {
            // Nothing was read (the start failed): keep the file as it is.
            if (Global.Users == null)
                return;
            StringBuilder ini = new StringBuilder();
            ini.Append("[General]\r\n");
            ini.AppendFormat("LastUser={0}\r\nAllowExit={1}\r\nLaunchExplorerOnExit={2}\r\n",
                Settings.General.LastUser, Settings.General.AllowExit, Settings.General.LaunchExplorerOnExit);
            ini.AppendFormat("[Admin]\r\nPassword={0}\r\n", Settings.Admin.Password);
            ini.AppendFormat("[Input]\r\nExit={0}\r\nUp={1}\r\nDown={2}\r\nLeft={3}\r\nRight={4}\r\nSelect={5}\r\nBack={6}\r\n",
                Settings.Input.Exit, Settings.Input.Up, Settings.Input.Down, Settings.Input.Left, Settings.Input.Right,
                Settings.Input.Select, Settings.Input.Back);
            ini.AppendFormat("[Users]\r\nCount={0}\r\n", Global.Users.Count);
            // Users are renumbered from 0 in list order and Avatar keeps only the file name, the
            // form ReadConfig joins back to the Avatars folder; Keys values are written as the
            // enum names that ReadKey parses.
            for (int iIndex = 0; iIndex < Global.Users.Count; iIndex++)
            {
                ini.AppendFormat("[User{0}]\r\nName={1}\r\nAvatar={2}\r\nPassword={3}\r\n", iIndex, Global.Users[iIndex].Text,
                    Path.GetFileName(Global.Users[iIndex].BitmapFileName), Global.Users[iIndex].Password);
            }
            // WriteAllText replaces the file, so sections from an earlier, longer user list are
            // dropped.
            Directory.CreateDirectory(Settings.Folders.Config);
            File.WriteAllText(Settings.Files.UsersIni, ini.ToString());
        }

        static Keys ReadKey(IniFile ini, string key, Keys defaultKey)
        {
            return (Keys)Enum.Parse(typeof(Keys), ini.ReadString("Input", key, defaultKey.ToString()));
        }
    }
}
