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
	/// Empties the entries of the current lists: rebuilds write from slot 1 up, so the shown list
	/// keeps room for the menu (1000 rows) and for a row per game of the MAME table (the genre lists).
	/// </summary>
	public static void ClearGameList()
	{
		if (i == null || i.Length < Math.Max(1001, (k?.Length ?? 0) + 2)) i = new GameEntry[Math.Max(1001, (k?.Length ?? 0) + 2)];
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
	public static string GetName(int index) => b(index);

	/// <summary>The text kept for add-in index (zn).</summary>
	public static string b(int index) => zn[index];

	/// <summary>
	/// Registers a plug-in that has initialised as a general add-in: its name (zn) is its menu row's
	/// text and picture, and the add-in screen's title shows the add-in m (the first).
	/// </summary>
	public static void Add(object plugin, string name)
	{
		int index = Addins.Length;
		Array.Resize(ref Addins, index + 1);
		Array.Resize(ref Kinds, index + 1);
		Array.Resize(ref ImagePaths, index + 1);
		Array.Resize(ref zn, index + 1);
		Addins[index] = plugin;
		Kinds[index] = (int)AddinKind.General;
		ImagePaths[index] = name;
		zn[index] = name;
	}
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
