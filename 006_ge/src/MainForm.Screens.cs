using System;
using System.Data.SQLite;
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
        AppState.ListCount = count;
    }

    /// <summary>
    /// The video library (screen 40, opened by Videos and Movie Database): the visible movies of the
    /// MOVIES table in DATA\MoviesV2.db3, by name; each row carries the name in e and the file in d,
    /// the movie's key in the table for its details (GetMovieDetails).
    /// </summary>
    private void LoadMovieLibrary()
    {
        GameList.ClearGameList();
        int count = 0;
        using (var connection = new SQLiteConnection(ConnectionStrings.Database))
        using (var command = new SQLiteCommand("SELECT NAME, FilePath FROM MOVIES WHERE Visible = '1' ORDER BY NAME", connection))
        {
            connection.Open();
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read() && count < StringUtil.bj(GameList.i))
                {
                    count += 1;
                    GameList.i[count].e = reader.GetString(0);
                    GameList.i[count].d = reader.IsDBNull(1) ? "" : reader.GetString(1);
                }
            }
        }
        AppState.ListCount = count;
    }

    /// <summary>
    /// The MAME media folders below the program's MEDIA folder (MEDIA\MAME\SNAP, VIDEO, TITLE,
    /// MARQUEE, MANUAL), named as the artwork download pass names them, where ArtworkResolver looks up the
    /// selected game's snap, video, title and marquee, and a game page's manual row its PDF.
    /// </summary>
    private static void SetMediaFolders()
    {
        AppState.bqa = AppState.AppPath + "\\MEDIA";
        MediaPaths.cv = AppState.bqa + "\\MAME\\SNAP";
        MediaPaths.bx = AppState.bqa + "\\MAME\\VIDEO";
        AppState.po = AppState.bqa + "\\MAME\\TITLE";
        MediaPaths.cu = AppState.bqa + "\\MAME\\MARQUEE";
        AppState.qb = AppState.bqa + "\\MAME\\MANUAL";
    }
}
