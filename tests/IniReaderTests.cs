using System;
using System.IO;
using UpgradeConfig;
using Xunit;

/// <summary>
/// 008's inireader: the section rules and error paths that the editor's and viewer's jobs rest on.
/// </summary>
public class IniReaderTests : IDisposable
{
	readonly string file = Path.GetTempFileName();

	public void Dispose() => File.Delete(file);

	inireader Load(string text)
	{
		File.WriteAllText(file, text);
		return new inireader(file);
	}

	// A key missing from a section is neither read from nor written over the next section's first line.
	[Fact]
	public void KeysStayInTheirSection()
	{
		var ini = Load("[a]\r\nx=1\r\n[b]\r\ntitle=B\r\n");
		Assert.Equal("none", ini.ReadString("a", "title", "none"));
		Assert.Equal("B", ini.ReadString("B", "TITLE", "none"));
		ini.Write("a", "title", "A");
		ini.Flush();
		ini = new inireader(file);
		Assert.Equal("A", ini.ReadString("a", "title"));
		Assert.Equal("B", ini.ReadString("b", "title"));

		// A key new to a section whose header is the last line goes after it.
		ini = Load("[a]\r\nx=1\r\n[b]");
		ini.Write("b", "y", "2");
		Assert.Equal("2", ini.ReadString("b", "y"));
		ini.Flush();
		Assert.Equal("[a]\r\nx=1\r\n[b]\r\ny=2", File.ReadAllText(file));
	}

	// LF files read as well as CRLF ones; Flush writes CRLF, and a reload gives back the same lines.
	[Fact]
	public void LineEndsReadEitherWayAndFlushRoundTrips()
	{
		var ini = Load("[a]\nx=1\n[b]\ny=2\n");
		Assert.Equal("2", ini.ReadString("b", "y"));
		ini.Write("b", "y", "3");
		ini.Flush();
		Assert.Equal("[a]\r\nx=1\r\n[b]\r\ny=3\r\n", File.ReadAllText(file));
		ini = new inireader(file);
		ini.Write("a", "x", "1");
		ini.Flush();
		Assert.Equal("[a]\r\nx=1\r\n[b]\r\ny=3\r\n", File.ReadAllText(file));
	}

	// DeleteSection works on the lines Flush saves; later sections stay readable and writable.
	[Fact]
	public void DeleteSectionRemovesOnlyThatSection()
	{
		var ini = Load("[a]\r\nx=1\r\n[b]\r\ny=2\r\n[c]\r\nz=3\r\n");
		Assert.False(ini.DeleteSection("nope"));
		Assert.True(ini.DeleteSection("B"));
		Assert.Equal("", ini.ReadStringLong("b", "y", ""));
		Assert.Equal("3", ini.ReadStringLong("c", "z", ""));
		ini.Write("c", "w", "4");
		ini.Flush();
		Assert.Equal("[a]\r\nx=1\r\n[c]\r\nz=3\r\nw=4\r\n", File.ReadAllText(file));
	}

	// A missing file reads as defaults and is created by the first write, also when a first
	// Flush failed; bad numbers fall back, except in ReadLong.
	[Fact]
	public void MissingFileAndBadValues()
	{
		File.Delete(file);
		Directory.CreateDirectory(file);
		var ini = new inireader(file);
		Assert.Equal("d", ini.ReadString("s", "k", "d"));
		ini.Write("s", "n", "abc");
		Assert.ThrowsAny<Exception>(() => ini.Flush());
		Directory.Delete(file);
		ini.Flush();
		ini = new inireader(file);
		Assert.Equal(7, ini.ReadInteger("s", "n", 7));
		Assert.False(ini.ReadBoolean("s", "n", true));
		Assert.Throws<FormatException>(() => ini.ReadLong("s", "n", 1));
	}
}
