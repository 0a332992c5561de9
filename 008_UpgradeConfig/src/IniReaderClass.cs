/// <summary>
/// The INI reader that the menu editor (001) and the viewer (003) open their settings with: 008's inireader.
/// </summary>
public class IniReader : UpgradeConfig.inireader
{
	public IniReader(string file) : base(file)
	{
	}
}
