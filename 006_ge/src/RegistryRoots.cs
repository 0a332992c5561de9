#pragma warning disable 162, 164, 219, 414

/// <summary>The registry roots as the front end names them; the values are CRegistry.RootKey's.</summary>
internal sealed class RegistryRoots
{
    public enum RegistryHive
    {
        a = (int)CRegistry.RootKey.HKEY_CURRENT_USER,
        b = (int)CRegistry.RootKey.HKEY_LOCAL_MACHINE,
        CurrentUser = (int)CRegistry.RootKey.HKEY_CURRENT_USER
    }
}

/// <summary>RegistryRoots as the login status file names it.</summary>
internal sealed class cy
{
    public enum CurrentUserHive
    {
        a = (int)CRegistry.RootKey.HKEY_CURRENT_USER
    }
}
