/*
 * Provides 1-based, null-tolerant string, character and date helpers over .NET calls. Searches
 * return a 1-based position, with 0 for not found, and compare ordinally through the shared
 * invariant CompareInfo. Static fields build control-character strings when the type loads, and
 * each instance builds its own copies plus two date-format lists. Date differences read years and
 * months from the current thread culture's calendar, so results follow the caller's culture.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;

internal sealed class BasicHelpers
{

    private string[] yearFirstDateFormats;

    private string[] monthFirstDateFormats;
    public string BackspaceString;
    public static CompareInfo InvariantCompare = CultureInfo.InvariantCulture.CompareInfo;

    public static string CrString = CharFromCode(13).ToString();

    public static string LfString = CharFromCode(10).ToString();

    /// <summary>
    /// Unlike its neighbours this field goes through Chr, but both codes are below 256, so it holds
    /// CR followed by LF.
    /// </summary>
    public static string CrLf = Chr(13) + Chr(10);

    public static string TabString = CharFromCode(9).ToString();
    public string CrLfPrimary;

    public string FormFeedString;
    public string NullString;

    public string VerticalTabString;

    public char Cr;

    public string CrLfSecondary;
    public char FormFeedChar;

    public char Lf;

    public string CrLfTertiary;
    public char NullChar;

    public char Quote;

    public char Tab;
    public char VerticalTab;

    private static long reservedValue = 327680L;

    public static Encoding DefaultEncoding = Encoding.Default;

    public BasicHelpers()
    {
        BackspaceString = CharFromCode(8).ToString();
        CrLfPrimary = CharFromCode(13).ToString() + CharFromCode(10);
        FormFeedString = CharFromCode(12).ToString();
        NullString = CharFromCode(0).ToString();
        VerticalTabString = CharFromCode(11).ToString();
        Cr = CharFromCode(13);
        CrLfSecondary = CharFromCode(13).ToString() + CharFromCode(10);
        FormFeedChar = CharFromCode(12);
        Lf = CharFromCode(10);
        CrLfTertiary = CharFromCode(13).ToString() + CharFromCode(10);
        NullChar = CharFromCode(0);
        Quote = '"';
        Tab = CharFromCode(9);
        VerticalTab = CharFromCode(11);
        yearFirstDateFormats = new string[4] { "yyyy-M-d", "y-M-d", "yyyy/M/d", "y/M/d" };
        monthFirstDateFormats = new string[4] { "M-d-yyyy", "M-d-y", "M/d/yyyy", "M/d/y" };
    }

    /// <summary>
    /// Returns the first character's code when it fits in one byte, otherwise 0: "é" gives 233 and
    /// "€" gives 0. An empty string makes text[0] throw.
    /// </summary>
    public static int FirstCharCode(string text)
    {
        int result;
        int code = Convert.ToInt32(text[0]);
        if (code < 256)
        {
            result = code;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// start is 1-based. The result is 0 for null or empty text or an out-of-range start. Example:
    /// InStrFrom(2, "abcabc", "a") searches from index 1, finds index 3 and returns 4.
    /// </summary>
    public static int InStrFrom(int start, string text, string search)
    {
        int result;
		if (text == null)
		{
			result = 0;
		}
		else if (text.Length == 0 || start <= 0 || start > text.Length + 1)
		{
			result = 0;
		}
		else
		{
			// Adding 1 turns the 0-based index into a 1-based position and maps IndexOf's -1 to 0.
			result = InvariantCompare.IndexOf(text, search, start - 1, CompareOptions.Ordinal) + 1;
		}
        return result;
	}

    public static int InStr(string text, string search)
    {
		int result;
		if (text == null)
		{
			result = 0;
		}
		else if (text.Length == 0)
		{
			result = 0;
		}
		else
		{
			result = InvariantCompare.IndexOf(text, search, 0, CompareOptions.Ordinal) + 1;
		}
		return result;
	}

	/// <summary>
	/// Floors before converting, so -2.5 gives -3. Values outside the int range make
	/// Convert.ToInt32 throw OverflowException.
	/// </summary>
	public static int FloorToInt(decimal value)
	{
        return Convert.ToInt32(Math.Floor(value));
    }

    public static int FloorToInt(float value)
    {
        return Convert.ToInt32(Math.Floor((double)value));
    }

    public static int SafeLength(string text)
    {
        int result;
		if (text == null)
		{
			result = 0;
		}
		else
		{
			result = text.Length;
		}
        return result;
	}

    public static string LowerCase(string text)
    {
        string result;
		if (text == null)
		{
			result = "";
		}
		else
		{
			result = text.ToLower();
		}
        return result;
	}

	/// <summary>
	/// Left, Mid and Right check no bounds, so an out-of-range start or length throws from
	/// Substring.
	/// </summary>
	public static string Left(string text, int length)
	{
		return text.Substring(0, length);
	}

	/// <summary>
	/// start is 1-based: Mid("hello", 2, 3) begins at index 1 and returns "ell".
	/// </summary>
	public static string Mid(string text, int start, int length)
	{
		return text.Substring(start - 1, length);
	}

	/// <summary>
	/// Null text gives "", and a null find or replacement returns the text unchanged. An empty find
	/// also returns the text, because string.Replace rejects an empty search string.
	/// </summary>
	public static string Replace(string text, string find, string replacement)
	{
		string result;
		if (text == null || find == null || replacement == null)
		{
			if (text != null)
			{
				result = text;
			}
			else
			{
				result = "";
			}
		}
		else
		{
			if (find.Length == 0 || text.Length == 0)
			{
				result = text;
			}
			else
			{
				result = text.Replace(find, replacement);
			}
		}
		return result;
	}

    public static string Right(string text, int length)
    {
        return text.Substring(text.Length - length, length);
    }

    /// <summary>
    /// Empty entries are kept: "a  b" split on a space gives "a", "" and "b". Null text gives one
    /// empty string.
    /// </summary>
    public static string[] Split(string text, string separator = " ")
    {
		string[] result;
		if (text == null)
		{
			result = new string[]
			{
				""
			};
		}
		else
		{
			result = text.Split(new string[] { separator }, StringSplitOptions.None);
		}
		return result;
	}

	public static string Trim(string text)
    {
		string result;
		if (text == null || text.Length == 0)
		{
			result = "";
		}
		else
		{
			result = text.Trim();
		}
		return result;
	}

	/// <summary>
	/// Returns the last index of dimension 0, which is -1 for an empty array.
	/// </summary>
	public static int UpperBound(Array array)
    {
        return array.GetUpperBound(0);
    }

    /// <summary>
    /// interval selects the unit: 0 years, 1 quarters, 2 months, 3 or 4 days, 5 or 6 weeks, 7
    /// hours, 8 minutes, 9 seconds; any other value throws. Years, quarters and months count
    /// calendar boundaries only, so 31 Dec to 1 Jan gives 1 year.
    /// </summary>
    public static long DateDiff(int interval, DateTime startDate, DateTime endDate, int firstDayOfWeek = 1, int firstWeekOfYear = 1)
    {
		long result;
		TimeSpan timeSpan = endDate.Subtract(startDate);
		switch (interval)
		{
		case 0:
			result = CurrentCalendar().GetYear(endDate) - CurrentCalendar().GetYear(startDate);
			break;
		case 1:
			// Example: February to May of the same year is quarter index 1 minus quarter index 0,
			// which is 1.
			result = (CurrentCalendar().GetYear(endDate) - CurrentCalendar().GetYear(startDate)) * 4 + (CurrentCalendar().GetMonth(endDate) - 1) / 3 - (CurrentCalendar().GetMonth(startDate) - 1) / 3;
			break;
		case 2:
			result = (CurrentCalendar().GetYear(endDate) - CurrentCalendar().GetYear(startDate)) * 12 + CurrentCalendar().GetMonth(endDate) - CurrentCalendar().GetMonth(startDate);
			break;
		case 3:
		case 4:
			// Whole days are truncated toward zero: 1.9 days gives 1, and -1.9 days gives -1.
			result = (long)Math.Round(Math.Truncate(timeSpan.TotalDays));
			break;
		case 5:
			// Days are rounded first, then divided by 7 and rounded again: 10 days gives 1.43, so
			// 1 week.
			result = (long)Math.Round(Math.Round(endDate.Subtract(startDate).TotalDays) / 7.0);
			break;
		case 6:
			result = (long)Math.Round(Math.Round(timeSpan.TotalDays) / 7.0);
			break;
		case 7:
			// Rounds to the nearest unit, with halves going to the even neighbour: 90 minutes
			// gives 2 hours, and 30 minutes gives 0.
			result = (long)Math.Round(timeSpan.TotalHours);
			break;
		case 8:
			result = (long)Math.Round(timeSpan.TotalMinutes);
			break;
		case 9:
			result = (long)Math.Round(timeSpan.TotalSeconds);
			break;
		default:
			throw new Exception("Argument_InvalidValue1");
		}
		return result;
	}

	public static DateTime Now()
    {
		return DateTime.Now;
	}

    private static Calendar CurrentCalendar()
    {
		return Thread.CurrentThread.CurrentCulture.Calendar;
	}

    /// <summary>
    /// Codes 0 to 255 map straight to the UTF-16 unit of the same value. Other codes are decoded as
    /// two bytes in the current culture's ANSI code page. Codes outside -32768 to 65535 throw, and
    /// so does any other code when that page is single-byte.
    /// </summary>
    public static string Chr(int charCode)
    {
		string result;
		if (charCode >= 0 && charCode <= 255)
		{
			result = Convert.ToString(Convert.ToChar(charCode));
		}
		else
		{
			if (charCode < -32768 || charCode > 65535)
			{
				throw new Exception("Argument_RangeTwoBytes1");
			}
			Encoding encoding = Encoding.GetEncoding(Thread.CurrentThread.CurrentCulture.TextInfo.ANSICodePage);
			if (encoding.IsSingleByte && (charCode < 0 || charCode > 255))
			{
				throw new Exception("5");
			}
			char[] chars = new char[2];
            byte[] array = new byte[2];
            Decoder decoder = encoding.GetDecoder();
			if (charCode >= 0 && charCode <= 255)
			{
				array[0] = (byte)(charCode & 0xFF);
                decoder.GetChars(array, 0, 1, chars, 0);
			}
			else
			{
				// High byte first: 0x8140 becomes bytes 0x81 then 0x40 before decoding.
				array[0] = (byte)((charCode & 0xFF00) >> 8);
				array[1] = (byte)(charCode & 0xFF);
                decoder.GetChars(array, 0, 2, chars, 0);
			}
			result = Convert.ToString(chars[0]);
		}
        return result;
	}
    public static char CharFromCode(int charCode)
    {
		return Convert.ToChar(charCode & 0xFFFF);
	}

}
