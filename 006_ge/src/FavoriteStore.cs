using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;

/// <summary>
/// Queries on the front end's database: values of the movie library, and the play history
/// (play counts, last played, most played) with the favourites, kept per emulator number
/// (0 = MAME, 1000 = Daphne) and rom file.
/// </summary>
public static class FavoriteStore
{
    private static SQLiteConnection Open()
    {
        var connection = new SQLiteConnection(ConnectionStrings.Data);
        connection.Open();
        return connection;
    }

    private static int Execute(string sql, params object[] values)
    {
        using (SQLiteConnection connection = Open())
        using (var command = new SQLiteCommand(sql, connection))
        {
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command.ExecuteNonQuery();
        }
    }

    private static DataTable Query(string sql)
    {
        using (SQLiteConnection connection = Open())
        using (var adapter = new SQLiteDataAdapter(sql, connection))
        {
            var table = new DataTable();
            adapter.Fill(table);
            return table;
        }
    }

    /// <summary>One value of a table row (the row chosen by the condition), or the default.</summary>
    public static string a(ref SQLiteConnection connection, string table, string column, string condition, string defaultValue)
    {
        using (var command = new SQLiteCommand("SELECT " + column + " FROM " + table + " WHERE " + condition, connection))
        {
            object value = command.ExecuteScalar();
            return value == null || value is DBNull ? defaultValue : value.ToString();
        }
    }

    /// <summary>Updates the columns of the rows chosen by the condition.</summary>
    public static void a(ref SQLiteConnection connection, string table, ArrayList columns, ArrayList values, string condition)
    {
        var sets = new string[columns.Count];
        using (var command = new SQLiteCommand("", connection))
        {
            for (int i = 0; i < columns.Count; i++)
            {
                sets[i] = columns[i] + "=@p" + i;
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            command.CommandText = "UPDATE " + table + " SET " + string.Join(",", sets) + " WHERE " + condition;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>Adds a row; "True" when it was added.</summary>
    public static string a(ref SQLiteConnection connection, string table, ArrayList columns, ArrayList values)
    {
        var names = new string[columns.Count];
        var parameters = new string[columns.Count];
        using (var command = new SQLiteCommand("", connection))
        {
            for (int i = 0; i < columns.Count; i++)
            {
                names[i] = columns[i].ToString();
                parameters[i] = "@p" + i;
                command.Parameters.AddWithValue(parameters[i], values[i]);
            }
            command.CommandText = "INSERT INTO " + table + " (" + string.Join(",", names) + ") VALUES (" + string.Join(",", parameters) + ")";
            return (command.ExecuteNonQuery() == 1).ToString();
        }
    }

    /// <summary>Counts a play of a game (when count is set) and makes it the last played one.</summary>
    public static void a(int emulator, string romFile, bool count, bool setLast)
    {
        Execute("INSERT OR IGNORE INTO PLAYED (EmuNumber, RomFile) VALUES (@p0, @p1)", emulator, romFile);
        if (count)
            Execute("UPDATE PLAYED SET Plays = Plays + 1 WHERE EmuNumber = @p0 AND RomFile = @p1", emulator, romFile);
        if (setLast)
            Execute("UPDATE PLAYED SET LastPlayed = @p2 WHERE EmuNumber = @p0 AND RomFile = @p1", emulator, romFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
    }

    /// <summary>The favourites list's delete: the mark taken off (or set), the game's plays kept.</summary>
    public static void a(int emulator, string romFile, bool favorite) => Set(emulator, romFile, favorite);

    /// <summary>Lets go of the database before the front end exits.</summary>
    public static void a()
    {
        SQLiteConnection.ClearAllPools();
    }

    /// <summary>Times a game was played.</summary>
    public static int cgv(int emulator, string romFile)
    {
        using (SQLiteConnection connection = Open())
        using (var command = new SQLiteCommand("SELECT Plays FROM PLAYED WHERE EmuNumber = @p0 AND RomFile = @p1", connection))
        {
            command.Parameters.AddWithValue("@p0", emulator);
            command.Parameters.AddWithValue("@p1", romFile);
            object value = command.ExecuteScalar();
            return value == null || value is DBNull ? 0 : Convert.ToInt32(value);
        }
    }

    /// <summary>Marks a game as a favourite, or takes the mark off.</summary>
    public static void Set(int emulator, string romFile, bool favorite)
    {
        Execute("INSERT OR IGNORE INTO PLAYED (EmuNumber, RomFile) VALUES (@p0, @p1)", emulator, romFile);
        Execute("UPDATE PLAYED SET Favorite = @p2 WHERE EmuNumber = @p0 AND RomFile = @p1", emulator, romFile, favorite ? 1 : 0);
    }

    public static void SetFavorite(int emulator, string romFile, bool favorite) => Set(emulator, romFile, favorite);

    /// <summary>The rom files of an emulator's favourite games.</summary>
    public static System.Collections.Generic.HashSet<string> GetFavorites(int emulator)
    {
        var favorites = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
        using (SQLiteConnection connection = Open())
        using (var command = new SQLiteCommand("SELECT RomFile FROM PLAYED WHERE Favorite <> 0 AND EmuNumber = @p0", connection))
        {
            command.Parameters.AddWithValue("@p0", emulator);
            using (SQLiteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                    favorites.Add(reader.GetString(0));
        }
        return favorites;
    }

    /// <summary>Takes the favourite mark off every game.</summary>
    public static void cgz() => Execute("UPDATE PLAYED SET Favorite = 0");

    /// <summary>The last played game first: EmuNumber, RomFile.</summary>
    public static DataTable GetLastPlayed() =>
        Query("SELECT EmuNumber, RomFile FROM PLAYED WHERE LastPlayed IS NOT NULL ORDER BY LastPlayed DESC LIMIT 1");

    /// <summary>The played games, last played first.</summary>
    public static DataTable LoadRecentGames() =>
        Query("SELECT EmuNumber, RomFile, Plays AS TimesPlayed FROM PLAYED WHERE LastPlayed IS NOT NULL ORDER BY LastPlayed DESC");

    /// <summary>The played games, most played first.</summary>
    public static DataTable LoadTable() =>
        Query("SELECT EmuNumber, RomFile, Plays AS TimesPlayed FROM PLAYED WHERE Plays > 0 ORDER BY Plays DESC, LastPlayed DESC");
}
