/// <summary>
/// The INI reader that the menu editor (001) and the viewer (003) open their settings with: 008's inireader.
/// Edits write through: each Write and DeleteSection reaches the file at once, as the editor expects.
/// </summary>
public class IniReader : UpgradeConfig.inireader
{
	public IniReader(string file) : base(file)
	{
	}

	public new bool Write(string section, string key, string value)
	{
		bool written = base.Write(section, key, value);
		Flush();
		return written;
	}

	public new bool DeleteSection(string section)
	{
		bool deleted = base.DeleteSection(section);
		Flush();
		return deleted;
	}
}
