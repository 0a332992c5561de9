using System;
using System.IO;

#pragma warning disable 162, 164, 219, 414

/// <summary>
/// The front end's INI file (also the type of AppState.ConfigStore) under the names its callers
/// use. The reading and writing is 005's IniFile2; values set here are written by Save (cff).
/// Sections and keys ignore case; the two-argument getters read the General section.
/// </summary>
internal partial class IniFile : IniFile2
{
    public IniFile(string path) : base(path)
    {
    }

    public string a(string section, string key, string defaultValue) => GetValue(section, key, defaultValue);

    public int a(string section, string key, int defaultValue) => GetInt(section, key, defaultValue);

    public bool a(string section, string key, bool defaultValue) => GetBool(section, key, defaultValue);

    /// <summary>The path of this file.</summary>
    public string a() => GetFilePath();

    public string GetField(string section, string key, string defaultValue) => GetValue(section, key, defaultValue);

    public string ReadValue(string section, string key, string defaultValue) => GetValue(section, key, defaultValue);

    public string Read(string section, string key, string defaultValue) => GetValue(section, key, defaultValue);

    public bool Read(string section, string key, bool defaultValue) => GetBool(section, key, defaultValue);

    public int GetValue(string section, string key, int defaultValue) => GetInt(section, key, defaultValue);

    public int ReadInt(string section, string key, int defaultValue) => GetInt(section, key, defaultValue);

    public string b(string key, string defaultValue) => GetGeneralValue(key, defaultValue);

    /// <summary>A key of a section, "" when it is missing (the uplay data and custom menu titles).</summary>
    public string c(string section, string key) => GetValue(section, key, "");

    public string cfl(string key, string defaultValue) => GetGeneralValue(key, defaultValue);

    public string ReadSetting(string key, string defaultValue) => GetGeneralValue(key, defaultValue);

    public string GetSetting(string key, string defaultValue) => GetGeneralValue(key, defaultValue);

    public void b(string section, string key, object value) => SetValue(section, key, Convert.ToString(value));

    public void Write(string section, string key, object value) => SetValue(section, key, Convert.ToString(value));

    public void WriteValue(string section, string key, object value) => SetValue(section, key, Convert.ToString(value));

    public void cfj(string section, string key, int value) => SetInt(section, key, value);

    public void cff() => Save();

    public void c() => Load();

    public void cfg() => Release();

    /// <summary>The name of this settings file (RalveRix, or the one given with config=), which keys per-profile values.</summary>
    public string GetProfileName() => Path.GetFileNameWithoutExtension(GetFilePath());
}

/// <summary>An emulator's own INI file.</summary>
internal class EmulatorIniFile : IniFile
{
    public EmulatorIniFile(string path) : base(path)
    {
    }

    public void cfd(string section, string key, string value) => SetValue(section, key, value);
}

/// <summary>Reads the front end's settings (AppState.ConfigStore); two-argument reads use the General section.</summary>
internal sealed class ConfigReader
{
    public static string a(string key, string defaultValue) => AppState.ConfigStore.GetGeneralValue(key, defaultValue);

    public static int a(string key, int defaultValue) => AppState.ConfigStore.GetInt("General", key, defaultValue);

    public static string a(string section, string key, string defaultValue) => AppState.ConfigStore.GetValue(section, key, defaultValue);

    public static string ReadValue(string key, string defaultValue) => a(key, defaultValue);

    public static string ReadValue(string section, string key, string defaultValue) => a(section, key, defaultValue);

    public static string Read(string key, string defaultValue) => a(key, defaultValue);

    public static string Read(string section, string key, string defaultValue) => a(section, key, defaultValue);

    public static string GetValue(string key, string defaultValue) => a(key, defaultValue);

    public static string GetValue(string section, string key, string defaultValue) => a(section, key, defaultValue);

    public static int GetValue(string section, string key, int defaultValue) => AppState.ConfigStore.GetInt(section, key, defaultValue);
}
