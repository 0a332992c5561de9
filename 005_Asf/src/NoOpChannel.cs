/// <summary>
/// A channel stub: Flush does nothing, Process and IsReady return false, and ReadStatus returns an
/// empty string.
/// </summary>
public class NoOpChannel
{
	public void Flush()
	{
	}

	public bool Process(string text)
	{
		return false;
	}

	public bool IsReady()
	{
		return false;
	}

	public string ReadStatus()
	{
		return "";
	}
}
