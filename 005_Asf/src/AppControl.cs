/*
 * Process-level hooks: an immediate exit with code 0, and two handlers that do nothing.
 */
using System;

public class AppControl
{
	public static void DoNothing()
	{
	}

	public static void Terminate()
	{
		Environment.Exit(0);
	}

	public static void HandleException(Exception exception)
	{
	}
}
