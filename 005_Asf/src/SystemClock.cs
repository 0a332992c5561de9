/*
 * Returns the current UTC or local time through instance methods.
 */
using System;

public class SystemClock
{
	public DateTime UtcNow()
	{
		return DateTime.UtcNow;
	}

	public DateTime Now()
	{
		return DateTime.Now;
	}
}
