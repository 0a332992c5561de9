/*
 * Reads string and integer settings by section and key; GetString and GetInt are fixed to the
 * "General" section and GetInternalString to "internal". With AppState.UseExternalSettings false,
 * every lookup goes straight to AppState.ActiveProvider. With it true, bj.PrimarySettings is tried
 * first, then bj.FallbackSettings if its file path differs from the primary's, then
 * ActiveProvider. An empty string counts as not set at each step.
 */
using System.Data;
using System.Windows.Forms;

internal sealed class SettingsReader
{
    public static string GetString(string key, string defaultValue)
    {
        return SettingsReader.GetStringWithDefault("General", key, defaultValue);
    }

    public static string GetInternalString(string key, string defaultValue)
    {
        return SettingsReader.GetStringWithDefault("internal", key, defaultValue);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return SettingsReader.GetIntWithDefault("General", key, defaultValue);
    }

    /// <summary>
    /// defaultValue reaches only ActiveProvider, because the primary and fallback lookups pass ""
    /// so that an empty result means absent or blank. When both paths are equal, a blank primary
    /// value skips the fallback and goes straight to ActiveProvider.
    /// </summary>
    public static string GetStringWithDefault(string section, string key, string defaultValue)
    {
        string result;
        if (AppState.UseExternalSettings)
        {
            string text = bj.PrimarySettings.GetValue(section, key, "");
            if (TextComparer.CompareStrings(text, "", false) != 0)
            {
                result = text;
            }
            else if (TextComparer.CompareStrings(bj.FallbackSettings.GetFilePath(), bj.PrimarySettings.GetFilePath(), false) != 0)
            {
                string fallbackText = bj.FallbackSettings.GetValue(section, key, "");
                if (TextComparer.CompareStrings(fallbackText, "", false) != 0)
                {
                    result = fallbackText;
                }
                else
                {
                    result = AppState.ActiveProvider.GetValue(section, key, defaultValue);
                }
            }
            else
            {
                result = AppState.ActiveProvider.GetValue(section, key, defaultValue);
            }
        }
        else
        {
            result = AppState.ActiveProvider.GetValue(section, key, defaultValue);
        }
        return result;
    }

    /// <summary>
    /// Presence is tested by reading the key as text with GetValue. The number is then read with
    /// GetInt from that same source, with defaultValue.
    /// </summary>
    public static int GetIntWithDefault(string section, string key, int defaultValue)
    {
        int result;
        if (AppState.UseExternalSettings)
        {
            if (TextComparer.CompareStrings(bj.PrimarySettings.GetValue(section, key, ""), "", false) != 0)
            {
                result = bj.PrimarySettings.GetInt(section, key, defaultValue);
            }
            else if (TextComparer.CompareStrings(bj.FallbackSettings.GetFilePath(), bj.PrimarySettings.GetFilePath(), false) != 0)
            {
                if (TextComparer.CompareStrings(bj.FallbackSettings.GetValue(section, key, ""), "", false) != 0)
                {
                    result = bj.FallbackSettings.GetInt(section, key, defaultValue);
                }
                else
                {
                    result = AppState.ActiveProvider.GetInt(section, key, defaultValue);
                }
            }
            else
            {
                result = AppState.ActiveProvider.GetInt(section, key, defaultValue);
            }
        }
        else
        {
            result = AppState.ActiveProvider.GetInt(section, key, defaultValue);
        }
        return result;
    }
}
