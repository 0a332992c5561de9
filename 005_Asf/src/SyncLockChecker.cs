/*
 * Throws for a boxed value type, while null and reference objects pass.
 */
using System;

public class SyncLockChecker
{
	public static void CheckNotValueType(object value)
	{
		if (value != null && value.GetType().IsValueType)
		{
			throw new Exception("CheckForSyncLockOnvType");
		}
	}
}
