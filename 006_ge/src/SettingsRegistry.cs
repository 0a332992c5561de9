/// <summary>
/// The front end's registry object (AppState.RegistryUtil): 008's CRegistry, which also hands on the
/// settings file (bsh) that the online link saves and reads again after it has stored the login
/// (MainForm.16).
/// </summary>
internal class SettingsRegistry : CRegistry
{
    public IniFile bsh => AppState.ConfigStore;
}
