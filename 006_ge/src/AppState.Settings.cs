using System;

// AppState's settings store (bg under its other name) and registry object.
partial class AppState
{
    /// <summary>
    /// The front end's settings: CONFIG\RalveRix.ini in the program folder, or the file named with
    /// config= on the command line (jn); opened on first use.
    /// </summary>
    public static IniFile ConfigStore
    {
        get => bg ?? (bg = new IniFile((AppPath ?? AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/')) + "\\CONFIG\\" + (string.IsNullOrEmpty(jn) ? "RalveRix.ini" : jn)));
        set => bg = value;
    }

    public static CRegistry RegistryUtil = new CRegistry();
}
