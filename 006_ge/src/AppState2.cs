using System;
using System.IO;
using System.Windows.Forms;

// AppState2: the registry writer (the same object as AppState.RegistryUtil) and the file-name and
// message-pump calls the artwork files make.
partial class AppState2
{
    public static CRegistry RegistryWriter { get => AppState.RegistryUtil; set => AppState.RegistryUtil = value; }

    /// <summary>The name with every character a file name can't hold replaced by replacement.</summary>
    public static string c(string name, string replacement) => ArtworkResolver.ReplaceUnsafeChars(name, replacement);

    /// <summary>The file name without its extension.</summary>
    public static string d(string fileName) => Path.GetFileNameWithoutExtension(fileName);

    public static readonly Pump FolderUtility = new Pump();

    public static readonly Pump m = FolderUtility;

    /// <summary>Keeps the window responsive during long scans; by() is the tick count.</summary>
    public sealed class Pump
    {
        public void DoEvents() => Application.DoEvents();

        public void dp() => Application.DoEvents();

        public int by() => Environment.TickCount;

        public void CreatedirPlain(string path) => Directory.CreateDirectory(path);
    }
}
