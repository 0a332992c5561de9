using System;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// The radio screen (130): the enabled stations of [Radio] (Enabled_n, Name_n, Url_n for n 1..200,
    /// as the station menu 131 writes them). Each row carries the name in e and p and the URL in d,
    /// which screen 131 hands to SetFavoriteEntry.
    /// </summary>
    private void gw()
    {
        GameList.ClearGameList();
        int count = 0;
        for (int station = 1; station <= 200 && count < StringUtil.bj(GameList.i); station++)
        {
            string url = ConfigReader.Read("Radio", "Url_" + station, "");
            if (ProcessLauncher.ToBool(ConfigReader.Read("Radio", "Enabled_" + station, "False")) && StringCompare.Compare(url, "", false) != 0)
            {
                count += 1;
                GameList.i[count].e = ConfigReader.Read("Radio", "Name_" + station, url);
                GameList.i[count].p = GameList.i[count].e;
                GameList.i[count].d = url;
            }
        }
        AppState.oj = count;
    }
}
