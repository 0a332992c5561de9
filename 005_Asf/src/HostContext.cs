/*
 * Supplies the machine name and one lazily created clock shared by all instances.
 */
using System;

public class HostContext
{
	private static SystemClock clock;

	public SystemClock GetClock()
	{
		if (clock == null)
		{
			clock = new SystemClock();
		}
		return clock;
	}

	public string GetMachineName()
	{
		return Environment.MachineName;
	}
}
