/*
 * Converts between strings, objects and primitive values with thin wrappers over casts, Parse and
 * Convert. The casting methods unbox, so the object must hold exactly the target type. The Parse
 * methods read the current culture and throw on null or malformed text.
 */
using System;

public class ValueConverters
{
	public static string FromString(string value)
	{
		return value;
	}

	public static string ObjectToString(object value)
	{
		return Convert.ToString(value);
	}

	public static int ObjectToInt(object value)
	{
		// Unboxing requires a boxed int; a boxed long or short throws InvalidCastException.
		return (int)value;
	}

	public static int IdentityInt(int value)
	{
		return value;
	}

	public static int ParseInt(string value)
	{
		return int.Parse(value);
	}

	public static double ObjectToDouble(object value)
	{
		return (double)value;
	}

	public static double ParseDouble(string value)
	{
		// Uses the current culture, so "1,5" reads as 1.5 only where a comma is the decimal
		// separator.
		return double.Parse(value);
	}

	public static long ParseLong(string value)
	{
		return long.Parse(value);
	}

	public static bool ObjectToBool(object value)
	{
		return (bool)value;
	}

	/// <summary>
	/// Null gives false. "1" and "-1" give true, while "0" gives false.
	/// </summary>
	public static bool ParseBool(string value)
	{
		bool result;
		if (value == null)
		{
			result = false;
		}
		else if (TextComparer.CompareStrings(value, "1", false) == 0)
		{
			result = true;
		}
		else if (TextComparer.CompareStrings(value, "0", false) == 0)
		{
			result = false;
		}
		else if (TextComparer.CompareStrings(value, "-1", false) == 0)
		{
			result = true;
		}
        else
		{
			// Any other text goes to Convert.ToBoolean, which accepts "True" or "False" in any
			// case and throws FormatException for everything else.
			result = Convert.ToBoolean(value);
		}
		return result;
	}

	public static DateTime ParseDate(string value)
	{
		return Convert.ToDateTime(value);
	}

	public static DateTime ObjectToDate(object value)
	{
		return Convert.ToDateTime(value);
	}

	public static string CharToString(char value)
	{
        return value.ToString();
    }

	public static string UIntToString(uint value)
	{
		return Convert.ToString(value);
	}

	public static string ByteToString(byte value)
	{
		return Convert.ToString(value);
	}

	public static string LongToString(long value)
	{
		return Convert.ToString(value);
	}

	public static string BoolToString(bool value)
	{
		string result;
		if (value)
		{
			// Gives "True" or "False", capitalised.
			result = bool.TrueString;
		}
		else
		{
			result = bool.FalseString;
		}
		return result;
    }

	public static string IntToString(int value)
	{
		return value.ToString();
	}

	public static string DoubleToString(double value)
	{
		return Convert.ToString(value);
	}

	public static string FloatToString(float value)
	{
		return Convert.ToString(value);
	}

	public static uint ParseUInt(string value)
	{
		return uint.Parse(value);
	}

	public static ulong ParseULong(string value)
	{
		// Unlike uint.Parse, Convert.ToUInt64 returns 0 for null instead of throwing.
		return Convert.ToUInt64(value);
	}
}
