using System;
using System.IO;

/// <summary>
/// Finds a game's media among the files offered for a system, and remembers the names that were
/// not found (a NOT FOUND\name.notf marker in the target folder) so they are not asked for again.
/// </summary>
public class FileResolver
{
    private readonly bool exactOnly;

    public FileResolver(bool exactOnly)
    {
        this.exactOnly = exactOnly;
    }

    /// <summary>The offered file whose name is the game's name, ignoring case and extension; "" when none.</summary>
    public string a(string[] files, string name, string system, string kind)
    {
        foreach (string file in files)
        {
            if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
                return file;
        }
        return "";
    }

    /// <summary>Marks a name as not found in the target folder.</summary>
    public void a(string target, string name)
    {
        string folder = Path.Combine(target, "NOT FOUND");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, name + ".notf"), "");
    }

    public bool cmf(string path) => File.Exists(path);
}
