/*
 * Formats keyed text with arguments and copies arrays, turning any failure into an exception with
 * a fixed or prefixed message.
 */
using System;
using System.Threading;

public class ResourceHelper
{
	public static string GetResourceString(string key, params string[] args)
	{
		string text = null;
		string format = null;
        try
        {
			text = ResourceHelper.GetResourceString(key);
            // Formatting uses the current thread culture, so number and date arguments follow it.
            format = string.Format(Thread.CurrentThread.CurrentCulture, text, args);
        }
        catch (Exception)
        {
			throw new Exception("GetResourceString");
		}
        string result;
		// An empty or null formatted result falls back to the unformatted text.
		if (TextComparer.CompareStrings(format, "", false) != 0) result = format;
		else result = text;
        return result;
	}

	public static Array CopyArray(Array source, Array destination)
	{
		Array result;
		// A null source, or an empty one, returns the destination untouched.
		if (source != null)
		{
			try
			{
                int num = source.Length;
                if (num != 0)
                {
                    // Copies no more than the destination holds: a 5-element source into a
                    // 3-element destination copies the first 3.
                    if (num > destination.Length)
                    {
                        num = destination.Length;
                    }
                    Array.Copy(source, destination, num);
                }
                else
                {
                    result = destination;
                    return result;
                }
			}
			catch (Exception ex)
			{
				// Wraps any copy failure, such as incompatible element types, keeping the inner
				// message after the prefix.
				throw new Exception("CopyArray: " + ex.Message);
			}
		}
		result = destination;
		return result;
	}
}
