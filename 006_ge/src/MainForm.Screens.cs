using System;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>The radio favourites (screen 130): the enabled stations of [Radio].</summary>
    private void gw() => ListRadioStations(true);

    /// <summary>
    /// Lists the stations of [Radio] (Name_n, Url_n, Enabled_n for n 1..200, as the station menu 131
    /// writes them): all of them (screen 134) or only the enabled ones. Each row carries the name in e
    /// and p and the URL in d, which screen 131 hands to SetFavoriteEntry.
    /// </summary>
    private void ListRadioStations(bool enabledOnly)
    {
        GameList.ClearGameList();
        int count = 0;
        for (int station = 1; station <= 200 && count < StringUtil.bj(GameList.i); station++)
        {
            string url = ConfigReader.Read("Radio", "Url_" + station, "");
            if (StringCompare.Compare(url, "", false) != 0 && (!enabledOnly || ProcessLauncher.ToBool(ConfigReader.Read("Radio", "Enabled_" + station, "False"))))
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
