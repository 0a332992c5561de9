using System;
using System.Data.SQLite;

#pragma warning disable 162, 164, 219, 414

// The play history (FavoriteStore's PLAYED table) as the launcher's online queue reads it:
// per emulator number (the list type) and rom file.
partial class cq
{
    /// <summary>Times the game was played.</summary>
    public static int a(int listType, string romName, string title) => FavoriteStore.cgv(listType, romName);

    /// <summary>When the game was last played, or "" if never.</summary>
    public static string cgw(int listType, string romName, string title)
    {
        using (var connection = new SQLiteConnection(ConnectionStrings.Data))
        using (var command = new SQLiteCommand("SELECT LastPlayed FROM PLAYED WHERE EmuNumber = @p0 AND RomFile = @p1", connection))
        {
            connection.Open();
            command.Parameters.AddWithValue("@p0", listType);
            command.Parameters.AddWithValue("@p1", romName);
            object value = command.ExecuteScalar();
            return value == null || value is DBNull ? "" : Convert.ToString(value);
        }
    }
}
