// fe-helpers' piece of fe-state's AppState: the settings and registry objects (fe-helpers' types)
// until fe-state declares them.
partial class AppState
{
    /// <summary>The front end's settings file, CONFIG\RalveRix.ini.</summary>
    public static IniFile ConfigStore;

    public static CRegistry RegistryUtil = new CRegistry();
}
