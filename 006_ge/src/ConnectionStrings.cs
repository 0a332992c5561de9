using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

/// <summary>
/// The front end's databases beside the settings, under the names Login switches per user: the movie
/// library (MOVIES) in DATA\MoviesV2.db3, and the play history with the favourites (PLAYED) in
/// DATA\Data.db3. A file's table is made when it is first used.
/// </summary>
public static class ConnectionStrings
{
    private const string Movies =
        "CREATE TABLE IF NOT EXISTS MOVIES (NAME TEXT PRIMARY KEY COLLATE NOCASE, Description TEXT, Rating TEXT, yr TEXT, " +
        "actors TEXT, director TEXT, Collection TEXT, Genre TEXT, FilePath TEXT, Visible TEXT);";
    private const string Played =
        "CREATE TABLE IF NOT EXISTS PLAYED (EmuNumber INTEGER NOT NULL, RomFile TEXT NOT NULL COLLATE NOCASE, Plays INTEGER NOT NULL DEFAULT 0, " +
        "LastPlayed TEXT, Favorite INTEGER NOT NULL DEFAULT 0, PRIMARY KEY (EmuNumber, RomFile));";

    private static readonly HashSet<string> preparedPaths = new HashSet<string>();

    private static string Open(string file, string schema)
    {
        string path = Path.Combine(Path.Combine(AppState.AppPath ?? "", "DATA"), file);
        string connection = "Data Source=" + path;
        if (preparedPaths.Add(path))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var db = new SQLiteConnection(connection))
            {
                db.Open();
                using (var command = new SQLiteCommand(schema, db))
                    command.ExecuteNonQuery();
            }
        }
        return connection;
    }

    /// <summary>The movie library.</summary>
    public static string Database => Open("MoviesV2.db3", Movies);

    public static string b => Database;

    /// <summary>The play history and the favourites.</summary>
    public static string Data => Open("Data.db3", Played);
}
