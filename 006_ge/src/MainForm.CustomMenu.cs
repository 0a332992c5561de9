using System;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// The commands of the custom menu's item types, in the order of the menu editor's type list
    /// (001: MAME, Emulator, Application, ...). "" marks a type that no command of the front end opens.
    /// </summary>
    private static readonly string[] CustomMenuCommands = {
        "-|-STARTMAME-|-", "-|-Emu-|-", "-|-App-|-", "-|-HTML-|-", "-|-THEMEPICKER-|-", "-|-SCREENIE-|-",
        "-|-App-|-", "-|-STATISTICS-|-", "-|-MCEEXPORT-|-", "-|-Most-|-", "-|-Last-|-",
        "-|-Random-|-", "-|-MAMEF-|-", "-|-MAMEALL-|-", "-|-NEWS-|-", "-|-STARTSEARCH-|-", "-|-Exit-|-", "-|-LogOff-|-", "-|-Shutdown-|-",
        "-|-Hibernate-|-", "-|-Suspend-|-", "-|-Restart-|-", "-|-VIDEO-|-", "-|-DVD-|-", "-|-Jukebox-|-", "-|-DVDDISK-|-", "-|-Radio-|-",
        "-|-Mediaplayer-|-", "-|-EBOOK-|-", "-|-Karaoke-|-", "-|-Pictures-|-", "-|-Daphne-|-", "-|-Emu-|-", "---TEXT---",
        "-|-YOUTUBE-|-", "", "-|-MAMENET-|-", "", "", "-|-TV-|-", "", "",
        "-|-MOVIES-|-", "-|-WEATHER-|-", "", "", "", "-|-Addin-|-" };

    /// <summary>
    /// The menu of the front end's menu screens: the custom menu of CONFIG\CustomMenu.ini when it is
    /// enabled ([ROOT] on the main screen 8, [MENU_n] on screen 3200 + n), else the built menu.
    /// </summary>
    private void gp(int stage)
    {
        if (stage == 0 && (AppState.CurrentScreen == 8 || AppState.CurrentScreen >= 3200 && AppState.CurrentScreen <= 3500) && IsCustomMenuEnabled())
        {
            BuildCustomMenu(AppState.CurrentScreen == 8 ? "ROOT" : "MENU_" + (AppState.CurrentScreen - 3200));
        }
        else
        {
            BuildMenu(stage);
        }
    }

    /// <summary>
    /// Fills the menu with the items ITEM_1..ITEM_300 of one section of CustomMenu.ini, each
    /// "type,name,para[,logo]" as the menu editor writes it; type -1 opens the submenu MENU_para.
    /// </summary>
    private void BuildCustomMenu(string section)
    {
        var ini = new IniFile(AppState.AppPath + @"\CONFIG\CustomMenu.ini");
        GameList.ClearGameList();
        int count = 0;
        for (int item = 1; item <= 300; item++)
        {
            string[] fields = StringUtil.av(ini.a(section, "ITEM_" + item, ""), ",");
            int type, para = 0;
            if (fields.Length < 2 || fields.Length > 4 || !int.TryParse(fields[0].Trim(), out type) || fields.Length > 2 && !int.TryParse(fields[2].Trim(), out para)
                || type < -1 || type >= CustomMenuCommands.Length)
            {
                continue;
            }
            count += 1;
            GameList.i[count].e = fields[1].Trim();
            GameList.i[count].d = fields.Length > 3 && fields[3].Trim() != "0" ? fields[3].Trim() : fields[1].Trim();
            GameList.i[count].u = para;
            if (type == -1)
            {
                GameList.i[count].p = "-|-MENU-|-";
                GameList.i[count].u = 3200 + para;
            }
            else if (type == 32)
            {
                // A group opens through its first emulator number, as the built menu's group rows do.
                GameList.i[count].p = CustomMenuCommands[type];
                GameList.i[count].u = EmulatorConfig.Groups[para].EmulatorNumbers[0];
            }
            else if (type == 37 || type == 41 || type >= 44 && type <= 46)
            {
                // Steam and Uplay are the front end's emulator slots 1002 and 1004; Live - Most Played,
                // Live - Favorites and Highest Rated the built menu's lists 1201, 1202 and 1203.
                GameList.i[count].p = "-|-Emu-|-";
                GameList.i[count].u = type == 37 ? 1002 : type == 41 ? 1004 : 1157 + type;
            }
            else if (type == 33)
            {
                GameList.i[count].d = CustomMenuCommands[type];
            }
            else if (type == 2 || type == 6)
            {
                // An application item carries the [ExternalApplications] entry of its slot, as the built menu's do.
                string slot = (type == 6 ? 99 : para).ToString();
                GameList.i[count].Info = ConfigReader.ReadValue("ExternalApplications", "cmd_" + slot, "");
                GameList.i[count].Path = StringUtil.LCase(ConfigReader.ReadValue("ExternalApplications", "Path_" + slot, "")).Replace("[apppath]", AppState.AppPath);
                // The launch reads ShowDesktop as a boolean: a slot without the key (the configuration
                // application, 99, that no setting names) shows no desktop, where "" would throw.
                GameList.i[count].s = ConfigReader.ReadValue("ExternalApplications", "ShowDesktop_" + slot, "False");
                GameList.i[count].MapKeys = ConfigReader.ReadValue("ExternalApplications", "MapKeys_" + slot, "");
                GameList.i[count].u = int.Parse(slot);
                GameList.i[count].p = CustomMenuCommands[type];
            }
            else
            {
                GameList.i[count].p = CustomMenuCommands[type];
            }
        }
        AppState.ListCount = count;
    }
}
