using System;

/// <summary>The machine the front end runs on, for the hardware report.</summary>
public class Platform
{
    public static Platform a() => new Platform();

    /// <summary>Name and version of the operating system.</summary>
    public string clp() => Environment.OSVersion.VersionString;
}
