/*
 * Reads environment variables, giving null for unset names. Its log methods do nothing, and both
 * culture getters return null.
 */
using System;
using System.Globalization;

public class LocaleEnvironment
{
	public void Log(string message)
	{
	}

	public void LogError(string message)
	{
	}

	public string GetEnvironmentValue(string name)
	{
        string environmentVariable = Environment.GetEnvironmentVariable(name);
		return environmentVariable;
	}

	public CultureInfo GetCulture()
	{
		return null;
	}

	public CultureInfo GetUICulture()
	{
		return null;
	}
}
