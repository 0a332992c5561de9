using System.IO;

#pragma warning disable 162, 164, 219, 414

/// <summary>ProcessLauncher under the names the artwork files use, with their path checks.</summary>
internal class MediaHelper : ProcessLauncher
{
    /// <summary>Paths on this platform are rooted with "/".</summary>
    public static bool f() => Path.DirectorySeparatorChar == '/';

    public static bool GetGlbArg_BSILE() => f();

    public static bool UsesForwardSlashPaths() => f();

    public static bool IsThisBoxee() => false;

    public static bool h() => false;

    public static string cfw(string text) => cga(text);

    public static string d(string title) => CleanTitle(title);

    /// <summary>The first file named title, then key, in a system's video, image or snap folder.</summary>
    public static string a(int systemIndex, string key, string title)
    {
        Launcher.GameRecord system = Launcher.Games[systemIndex];
        foreach (string folder in new[] { system.ax, system.aw, system.ak })
        {
            if (string.IsNullOrEmpty(folder)) continue;
            foreach (string name in new[] { title, key })
            {
                string found = ArtworkResolver.ResolveCachedFile(folder, name + ".*");
                if (found != "") return found;
            }
        }
        return "";
    }
}
