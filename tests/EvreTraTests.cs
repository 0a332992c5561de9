using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

public class EvreTraTests
{
	// The media-center entry points Run at the front end, or at the lite one with "lite".
	[Fact]
	public void RegistersTheFrontEndAndLiteSwitchesRun()
	{
		string key = @"Software\Microsoft\Windows\CurrentVersion\Media Center\Extensibility\Categories\Start Menu\{3de6904a-d9c7-4ef9-b77d-c1216b39161a}";
		EvreTra.Form1.Main(new string[0]);
		using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
		{
			Assert.EndsWith("\\ralverix.exe", (string)k.GetValue("Run"));
			Assert.Equal(8999999, k.GetValue("TimeStamp"));
		}
		EvreTra.Form1.Main(new[] { "LITE" });
		using (RegistryKey k = Registry.LocalMachine.OpenSubKey(key))
			Assert.EndsWith("\\ralverix_lite.exe", (string)k.GetValue("Run"));
	}
}
