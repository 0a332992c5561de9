// The few methods the front end calls on its state holders, written from their callers.
using System;
using System.Drawing;
using System.IO;

internal static partial class AppState
{
	/// <summary>True while the front end runs, that is until an exit has been asked for.</summary>
	public static bool IsRunning() => !ExitRequested;

	/// <summary>The same test under the name the worker loops use: false once the front end exits.</summary>
	public static bool a() => IsRunning();

	/// <summary>True while the front end's window stays up: no exit and no close has been asked for.
	/// Long loops (a download, a playback) end and ask for the exit once it is false.</summary>
	public static bool IsActive() => !ExitRequested && !CloseRequested;

	/// <summary>Puts multi-line text (a hiscore listing) on one line for the INI cache; b undoes it.</summary>
	public static string a(string text) => text.Replace("\r\n", "\n").Replace("\n", "|n|");

	/// <summary>Gives back the lines of a text stored by a.</summary>
	public static string b(string text) => text.Replace("|n|", "\r\n");

	/// <summary>A title as it goes into a query string, also used as the rating key.</summary>
	public static string c(string title) => System.Web.HttpUtility.UrlEncode(title);
}

internal static partial class GameList
{
	/// <summary>
	/// Empties the entries of the current lists: rebuilds write from slot 1 up, into at least the
	/// start's 1001 slots (a game list before may have left a shorter one).
	/// </summary>
	public static void ClearGameList()
	{
		if (i == null || i.Length < 1001) i = new GameEntry[1001];
		Array.Clear(i, 0, i.Length);
		if (MenuItems != null) Array.Clear(MenuItems, 0, MenuItems.Length);
		if (Items != null) Array.Clear(Items, 0, Items.Length);
	}

	/// <summary>Drops the MAME entries and their source files; slot 0 of these 1-based lists stays unused.</summary>
	public static void ResetLists()
	{
		Entries = new GameEntry[1];
		SourceFiles = new string[1];
	}
}

internal static partial class AddinRegistry
{
	/// <summary>The name an add-in shows in the menu.</summary>
	public static string GetName(int index) => Convert.ToString(Addins[index]);

	/// <summary>The text kept for add-in index (zn).</summary>
	public static string b(int index) => zn[index];
}

internal static partial class ScrollState
{
	/// <summary>A font of the given face, size, style and unit.</summary>
	public static Font a(string name, float size, FontStyle style, GraphicsUnit unit) => new Font(name, size, style, unit);
}

/// <summary>
/// The state handed to the thread that reads one MAME verify process's output while the other is read
/// on the caller's thread. A new call copies the previous one's state.
/// </summary>
internal sealed class DeferredPlayCall
{
	public StreamReader Output;

	public DeferredPlayCall(DeferredPlayCall previous)
	{
		if (previous != null)
		{
			Output = previous.Output;
		}
	}

	/// <summary>Reads the process output to its end into GameList.VerifyOutput.</summary>
	public void RunDeferredPlay()
	{
		GameList.VerifyOutput = Output.ReadToEnd();
	}
}

/// <summary>Reads the date of a file: the game list's, a hiscore file's or a tool's.</summary>
internal sealed class GameListReader
{
	private readonly string path;

	public GameListReader(string path)
	{
		this.path = path;
	}

	/// <summary>The file's last write time.</summary>
	public DateTime cgi() => File.GetLastWriteTime(path);
}
