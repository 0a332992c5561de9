using System.Data.SQLite;
using System.IO;

/// <summary>
/// The front end's database, DATA\RalveRix.db beside the settings: the movie library (MOVIES) and
/// the play history with the favourites (PLAYED). The tables are made when the file is first used.
/// </summary>
public static class ConnectionStrings
{
    private const string Schema =
        "CREATE TABLE IF NOT EXISTS MOVIES (NAME TEXT PRIMARY KEY COLLATE NOCASE, Description TEXT, Rating TEXT, yr TEXT, " +
        "actors TEXT, director TEXT, Collection TEXT, Genre TEXT, FilePath TEXT, Visible TEXT);" +
        "CREATE TABLE IF NOT EXISTS PLAYED (EmuNumber INTEGER NOT NULL, RomFile TEXT NOT NULL COLLATE NOCASE, Plays INTEGER NOT NULL DEFAULT 0, " +
        "LastPlayed TEXT, Favorite INTEGER NOT NULL DEFAULT 0, PRIMARY KEY (EmuNumber, RomFile));";

    private static string preparedPath;

    public static string Database
    {
        get
        {
            string path = Path.Combine(Path.Combine(AppState.AppPath ?? "", "DATA"), "RalveRix.db");
            string connection = "Data Source=" + path;
            if (preparedPath != path)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var db = new SQLiteConnection(connection))
                {
                    db.Open();
                    using (var command = new SQLiteCommand(Schema, db))
                        command.ExecuteNonQuery();
                }
                preparedPath = path;
            }
            return connection;
        }
    }

    public static string b => Database;
}
