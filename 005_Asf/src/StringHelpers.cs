/*
 * Static string, character and date helpers with Basic-style conventions: positions are 1-based
 * and 0 means not found. Null strings mostly act like "". Like implements a wildcard match with
 * '*', '?', '#' and bracketed character lists. It relies on SkipForWildcard, FindMatchingTail and
 * MatchChar, which recurse back into Like for patterns with several '*'. The instance fields only
 * hold control-character strings built in the constructor.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;

internal sealed class StringHelpers
{
  public string Backspace;
  public string CrLf;
  public string FormFeed;
  public string NullString;
  public string VerticalTab;
  public char CarriageReturn;
  public string CrLfChars;
  public char FormFeedChar;
  public char LineFeed;
  public string NewLine;
  public char NullChar;
  public char DoubleQuote;
  public char Tab;
  public char VerticalTabChar;

  /// <summary>
  /// Invariant-culture CompareInfo, used with ordinal options by the search helpers.
  /// </summary>
  public static CompareInfo CompareInfo = CultureInfo.InvariantCulture.CompareInfo;

  public static string CarriageReturnText = StringHelpers.CharFromCode(13).ToString();

  public static string LineFeedText = StringHelpers.CharFromCode(10).ToString();

  /// <summary>
  /// CR followed by LF; MediaCatalog splits every server reply on this separator.
  /// </summary>
  public static string CrLfText = StringHelpers.CodeToString(13) + StringHelpers.CodeToString(10);

  public static string TabText = StringHelpers.CharFromCode(9).ToString();

  public StringHelpers()
  {
    this.Backspace = StringHelpers.CharFromCode(8).ToString();
    this.CrLf = StringHelpers.CharFromCode(13).ToString() + StringHelpers.CharFromCode(10).ToString();
    this.FormFeed = StringHelpers.CharFromCode(12).ToString();
    this.NullString = StringHelpers.CharFromCode(0).ToString();
    this.VerticalTab = StringHelpers.CharFromCode(11).ToString();
    this.CarriageReturn = StringHelpers.CharFromCode(13);
    this.CrLfChars = StringHelpers.CharFromCode(13).ToString() + StringHelpers.CharFromCode(10).ToString();
    this.FormFeedChar = StringHelpers.CharFromCode(12);
    this.LineFeed = StringHelpers.CharFromCode(10);
    this.NewLine = StringHelpers.CharFromCode(13).ToString() + StringHelpers.CharFromCode(10).ToString();
    this.NullChar = StringHelpers.CharFromCode(0);
    this.DoubleQuote = '"';
    this.Tab = StringHelpers.CharFromCode(9);
    this.VerticalTabChar = StringHelpers.CharFromCode(11);
  }

  /// <summary>
  /// Maps characters above code 255 to 0, so only Latin-1 codes survive; 'é' (233) is kept, '€'
  /// (8364) gives 0.
  /// </summary>
  public static int CharToCode(char value)
  {
    int code = Convert.ToInt32(value);
    if (code <= 255)
      return code;
    return 0;
  }

  public static int FirstCharCode(string text)
  {
    if (text == null || text.Length == 0)
      throw new Exception("Argument_LengthGTZero1");
    return StringHelpers.CharToCode(text[0]);
  }

  /// <summary>
  /// Codes 0–255 convert directly. Other codes in -32768..65535 are decoded as a high byte and a
  /// low byte in the thread culture's ANSI code page. A single-byte code page throws for those
  /// codes.
  /// </summary>
  public static string CodeToString(int code)
  {
    if (code >= 0 && code <= 255)
      return Convert.ToString(Convert.ToChar(code));
    if (code < -32768 || code > 65535)
      throw new Exception("Argument_RangeTwoBytes1");
    Encoding encoding = Encoding.GetEncoding(Thread.CurrentThread.CurrentCulture.TextInfo.ANSICodePage);
    if (encoding.IsSingleByte && (code < 0 || code > 255))
      throw new Exception("5");
    char[] chars = new char[2];
    byte[] bytes = new byte[2];
    Decoder decoder = encoding.GetDecoder();
    bytes[0] = checked ((byte) ((code & 65280) >> 8));
    bytes[1] = checked ((byte) (code & 255));
    decoder.GetChars(bytes, 0, 2, chars, 0);
    return Convert.ToString(chars[0]);
  }

  /// <summary>
  /// Keeps the low 16 bits of the code, so 65601 and 65 both give 'A'.
  /// </summary>
  public static char CharFromCode(int code)
  {
    return Convert.ToChar(code & (int) ushort.MaxValue);
  }

  /// <summary>
  /// Escapes the text in 30000-character pieces so that no single call to Uri.EscapeDataString gets
  /// a longer string. 65000 characters give two full pieces and a last piece of 5000. Exactly 60000
  /// characters give a final empty piece, which adds nothing.
  /// </summary>
  public static string UrlEncodeChunked(string text)
  {
    if (text == null)
      return "";
    if (text.Length <= 0)
      return "";
    int length = 30000;
    StringBuilder stringBuilder = new StringBuilder();
    int chunks = text.Length / length;
    for (int index = 0; index <= chunks; ++index)
    {
      if (index < chunks)
        stringBuilder.Append(Uri.EscapeDataString(text.Substring(checked (length * index), length)));
      else
        stringBuilder.Append(Uri.EscapeDataString(text.Substring(checked (length * index))));
    }
    return stringBuilder.ToString();
  }

  public static int InStrRev(string text, string find)
  {
    if (text == null)
      return 0;
    int length = text.Length;
    if (find == null || find.Length == 0)
      return length;
    // Searches backwards over the whole string; an empty find returns the length, mirroring a
    // match just past the end.
    return checked (StringHelpers.CompareInfo.LastIndexOf(text, find, length - 1, length, CompareOptions.Ordinal) + 1);
  }

  /// <summary>
  /// start is a 1-based limit and -1 means the whole string; only the first start characters are
  /// searched. A start beyond the length gives 0, and 0 or values below -1 throw.
  /// </summary>
  public static int InStrRevFrom(string text, string find, int start)
  {
    if (start == 0 | start < -1)
      throw new Exception("Argument_MinusOneOrGTZero1");
    if (text == null)
      return 0;
    int length = text.Length;
    if (start == -1)
      start = length;
    if (start > length)
      return 0;
    if (find == null || find.Length == 0)
      return start;
    return checked (StringHelpers.CompareInfo.LastIndexOf(text, find, start - 1, start, CompareOptions.Ordinal) + 1);
  }

  public static int InStrAt(int start, string text, string find)
  {
    if (text == null)
      return 0;
    // start must lie in 1..length+1, otherwise 0. A start of length+1 searches nothing past the
    // end and gives 0 for a non-empty find.
    return text.Length == 0 | start <= 0 | start > checked (text.Length + 1) ? 0 : checked (StringHelpers.CompareInfo.IndexOf(text, find, start - 1, CompareOptions.Ordinal) + 1);
  }

  public static int InStr(string text, string find)
  {
    if (text == null)
      return 0;
    // An empty find gives 1, because IndexOf finds an empty string at index 0.
    return text.Length == 0 ? 0 : checked (StringHelpers.CompareInfo.IndexOf(text, find, 0, CompareOptions.Ordinal) + 1);
  }

  public static int Length(string text)
  {
    if (text == null)
      return 0;
    return text.Length;
  }

  public static string LowerText(string text)
  {
    if (text == null)
      return "";
    return text.ToLower();
  }

  public static string Mid(string text, int start)
  {
    if (text == null)
      return "";
    int length = text.Length;
    // start is 1-based and must be at least 1, because Substring throws for start - 1 below 0.
    return start > length | length == 0 ? "" : text.Substring(checked (start - 1));
  }

  public static string Mid(string text, int start, int count)
  {
    if (count == 0 | text == null)
      return "";
    int length = text.Length;
    if (start > length)
      return "";
    // When start + count runs past the end, the rest of the string is returned; for "abcdef",
    // start 5 and count 2, this is "ef".
    if (checked (start + count) > length)
      return text.Substring(checked (start - 1));
    return text.Substring(checked (start - 1), count);
  }

  public static string ReplaceSafe(string text, string find, string replacement)
  {
    if (text == null | find == null | replacement == null)
      return text != null ? text : "";
    return find.Length == 0 | text.Length == 0 ? text : text.Replace(find, replacement);
  }

  public static string Right(string text, int count)
  {
    if (count < 0)
      throw new Exception("Argument_GEZero1");
    if (count == 0 || text == null)
      return "";
    int length = text.Length;
    // A count equal to or above the length returns the whole string.
    return count >= length ? text : text.Substring(checked (length - count), count);
  }

  /// <summary>
  /// Null gives a one-element array holding "". Empty entries are kept, so "a\r\n" split on
  /// CrLfText gives "a" and "".
  /// </summary>
  public static string[] Split(string text, string separator = " ")
  {
    if (text == null)
      return new string[1]{ "" };
    return text.Split((new string[1]{ separator }), StringSplitOptions.None);
  }

  public static bool IsNumeric(string text)
  {
    if (text == null)
      return false;
    double result;
    // Parses with the current culture's number format, so whether "1,5" counts as numeric depends
    // on the thread culture.
    return double.TryParse(text, out result);
  }

  public static string TrimSafe(string text)
  {
    if (text == null || text.Length == 0)
      return "";
    return text.Trim();
  }

  public static int UpperBound(Array array)
  {
    // An empty array gives -1, which is why callers add 1 to get a length. A null array throws.
    return array.GetUpperBound(0);
  }

  /// <summary>
  /// Counts interval units from startDate to endDate. Cases 0–2 compare calendar fields of the
  /// thread culture's calendar, so crossing a year boundary counts 1 even across a single day.
  /// Cases 3–9 round or truncate the elapsed TimeSpan.
  /// </summary>
  public static long DateDiff(int interval, DateTime startDate, DateTime endDate, int firstDayOfWeek = 1, int firstWeekOfYear = 1)
  {
    TimeSpan timeSpan = endDate.Subtract(startDate);
    switch (interval)
    {
      case 0:
        Calendar calendar1 = StringHelpers.GetCalendar();
        return checked (calendar1.GetYear(endDate) - calendar1.GetYear(startDate));
      case 1:
        Calendar calendar2 = StringHelpers.GetCalendar();
        // Quarter count: from month 11 of one year to month 2 of the next gives 1*4 + (2-1)/3 = 4
        // for the end and (11-1)/3 = 3 for the start, so the result is 1.
        double endQuarters = (double) checked (calendar2.GetYear(endDate) - calendar2.GetYear(startDate)) * 4.0 + (double) checked ((calendar2.GetMonth(endDate) - 1) / 3);
        double startQuarters = (double) checked ((calendar2.GetMonth(startDate) - 1) / 3);

        return checked ((long) System.Math.Round(endQuarters - startQuarters));
      case 2:
        Calendar calendar3 = StringHelpers.GetCalendar();
        return checked ((calendar3.GetYear(endDate) - calendar3.GetYear(startDate)) * 12 + calendar3.GetMonth(endDate) - calendar3.GetMonth(startDate));
      case 3:
      case 4:
        return checked ((long) System.Math.Round(System.Math.Truncate(timeSpan.TotalDays)));
      case 5:
        // Cases 5 and 6 both round the day count and then divide by 7; 10 days gives round(1.43) =
        // 1.
        return checked ((long) System.Math.Round(System.Math.Round(endDate.Subtract(startDate).TotalDays) / 7.0));
      case 6:
        return checked ((long) System.Math.Round(System.Math.Round(timeSpan.TotalDays) / 7.0));
      case 7:
        return checked ((long) System.Math.Round(timeSpan.TotalHours));
      case 8:
        return checked ((long) System.Math.Round(timeSpan.TotalMinutes));
      case 9:
        return checked ((long) System.Math.Round(timeSpan.TotalSeconds));
      default:
        throw new Exception("Argument_InvalidValue1");
    }
  }

  public static DateTime Now()
  {
    return DateTime.Now;
  }

  private static Calendar GetCalendar()
  {
    return Thread.CurrentThread.CurrentCulture.Calendar;
  }

  /// <summary>
  /// Matches source against a pattern in which '*' is any run, '?' any one character, '#' one
  /// digit, and [...] a character list that can hold ranges and a leading '!'. A null pattern, a
  /// null source or an empty source always gives false. Example: "abcd" against "a*d" matches 'a',
  /// lets '*' skip two characters, then matches 'd' with both indexes at their ends, giving true.
  /// </summary>
  public static bool Like(string source, string pattern)
  {
    bool inBracket = false;
    int patternIndex = 0;
    char current = '\0';
    int sourceIndex = 0;
    bool rangePending = false;
    bool bracketHasChar = false;
    bool bracketMatched = false;
    bool negated = false;
    char rangeStart = '\0';
    bool rangeDone = false;
    if (pattern == null)
      return false;
    int patternLength = pattern.Length;
    if (source == null)
      return false;
    if (StringEquality.CompareStrings(source, "", false) == 0)
      return false;
    int sourceLength = source.Length;
    if (sourceIndex < sourceLength)
      current = source[sourceIndex];
    for (; patternIndex < patternLength; ++patternIndex)
    {
      char ch = pattern[patternIndex];
      if (ch == '*' && !inBracket)
      {
        // SkipForWildcard returns how many source characters this '*' consumes; a negative value
        // means the rest of the pattern needs more characters than remain.
        int skip = checked (StringHelpers.SkipForWildcard(pattern.Substring(patternIndex + 1), source.Substring(sourceIndex), sourceLength - sourceIndex));
        if (skip < 0)
          return false;
        if (skip > 0)
        {
          sourceIndex = checked (sourceIndex + skip);
          if (sourceIndex < sourceLength)
            current = source[sourceIndex];
        }
      }
      else if (ch == '?' && !inBracket)
      {
        sourceIndex = checked (sourceIndex + 1);
        if (sourceIndex < sourceLength)
          current = source[sourceIndex];
      }
      else if (ch == '#' && !inBracket)
      {
        // A non-digit stops the loop early, which leaves patternIndex short of the end and makes
        // the result false.
        if (!char.IsDigit(current))
          break;
        sourceIndex = checked (sourceIndex + 1);
        if (sourceIndex < sourceLength)
          current = source[sourceIndex];
      }
      else
      {
        // A '-' starts a range only inside brackets, after a first character, and when the next
        // pattern character is not ']'. In "[a-]" the '-' is therefore taken as a literal.
        if (ch == '-' && inBracket && bracketHasChar && !rangeDone && !rangePending
            && (checked (patternIndex + 1) >= patternLength || pattern[checked (patternIndex + 1)] != ']'))
        {
          rangePending = true;
          continue;
        }
        if (ch == '!' && inBracket && !negated)
        {
          negated = true;
          // After '!', bracketMatched starts true and is cleared by any listed character that
          // equals the current source character.
          bracketMatched = true;
        }
        else if (ch == '[' && !inBracket)
        {
          inBracket = true;
          rangeStart = StringHelpers.CharFromCode(0);
          bracketHasChar = false;
        }
        else if (ch == ']' && inBracket)
        {
          // A closing bracket with listed characters consumes one source character only if the
          // list matched; otherwise matching stops.
          inBracket = false;
          if (bracketHasChar)
          {
            if (!bracketMatched)
              break;
            sourceIndex = checked (sourceIndex + 1);
            if (sourceIndex < sourceLength)
              current = source[sourceIndex];
          }
          else if (rangePending)
          {
            if (!bracketMatched)
              break;
          }
          else if (negated)
          {
            if ('!' != current)
              break;
            sourceIndex = checked (sourceIndex + 1);
            if (sourceIndex < sourceLength)
              current = source[sourceIndex];
          }
          bracketMatched = false;
          bracketHasChar = false;
          negated = false;
          rangePending = false;
        }
        else
        {
          bracketHasChar = true;
          rangeDone = false;
          if (inBracket)
          {
            if (rangePending)
            {
              rangePending = false;
              rangeDone = true;
              char rangeEnd = ch;
              // A range written backwards, such as [z-a], throws.
              if (rangeStart > rangeEnd)
                throw new Exception("&H5D");
              // The range is only evaluated while the list's outcome is still open: not yet
              // matched for a plain list, not yet excluded for a negated one.
              if (negated && bracketMatched || !negated && !bracketMatched)
              {
                bracketMatched = current >= rangeStart && !(current > rangeEnd);
                if (negated)
                  bracketMatched = !bracketMatched;
              }
            }
            else
            {
              rangeStart = ch;
              bracketMatched = StringHelpers.MatchChar(negated, bracketMatched, ch, current);
            }
          }
          else
          {
            // Plain literal characters compare ordinally and case-sensitively with the current
            // source character.
            if (ch != current && !negated)
              break;
            negated = false;
            sourceIndex = checked (sourceIndex + 1);
            if (sourceIndex < sourceLength)
              current = source[sourceIndex];
            else if (sourceIndex > sourceLength)
              return false;
          }
        }
      }
    }
    // An unclosed '[' throws for a non-empty source.
    if (inBracket)
    {
      if (sourceLength != 0)
        throw new Exception("Argument_InvalidValue1");
      return false;
    }
    // Both indexes must sit exactly at their ends; an early break or leftover source characters
    // give false.
    return patternIndex == patternLength && sourceIndex == sourceLength;
  }

  /// <summary>
  /// Estimates how many characters a '*' may swallow: remaining minus the fixed-width items in the
  /// rest of the pattern. Literals, '?', '#' and each bracket list count as one. For "*d" against
  /// "bcd", the rest "d" counts 1, so 3 - 1 = 2 characters are skipped.
  /// </summary>
  private static int SkipForWildcard(string pattern, string source, int remaining)
  {
    int fixedCount = 0;
    int index = 0;
    bool inBracket = false;
    bool bracketHasContent = false;
    bool hasPatternChars = false;
    for (int length = StringHelpers.Length(pattern); index < length; index = checked (index + 1))
    {
      char ch = pattern[index];
      switch (ch)
      {
        case '-':
          if (pattern[checked (index + 1)] == ']')
            bracketHasContent = true;
          continue;
        case '!':
          if (pattern[checked (index + 1)] == ']')
          {
            bracketHasContent = true;
            continue;
          }
          hasPatternChars = true;
          continue;
        case '[':
          if (inBracket)
          {
            bracketHasContent = true;
            continue;
          }
          inBracket = true;
          continue;
        case ']':
          if (bracketHasContent || !inBracket)
          {
            fixedCount = checked (fixedCount + 1);
            hasPatternChars = true;
          }
          bracketHasContent = false;
          inBracket = false;
          continue;
        // A later '*' ends the fixed part. If that part holds wildcards or lists, the tail search
        // decides the skip. Otherwise the skip is the position of the last occurrence of the
        // literal prefix, which is -1 when the prefix is absent.
        case '*':
          if (fixedCount <= 0)
            continue;
          if (hasPatternChars)
          {
            fixedCount = StringHelpers.FindMatchingTail(pattern, source, fixedCount);
            return checked (remaining - fixedCount);
          }
          string prefix = pattern.Substring(0, index);
          return StringHelpers.CompareInfo.LastIndexOf(source, prefix, CompareOptions.Ordinal);
        case '#':
        case '?':
          if (inBracket)
          {
            bracketHasContent = true;
            continue;
          }
          fixedCount = checked (fixedCount + 1);
          hasPatternChars = true;
          continue;
      }
      if (inBracket)
        bracketHasContent = true;
      else
        fixedCount = checked (fixedCount + 1);
    }
    return checked (remaining - fixedCount);
  }

  /// <summary>
  /// Tries source tails of growing length, starting at count characters, against the remaining
  /// pattern through Like. It returns the first length that matches, or the full source length when
  /// none does.
  /// </summary>
  private static int FindMatchingTail(string pattern, string source, int count)
  {
    int length = StringHelpers.Length(source);
    while (count < length)
    {
      string tail = source.Substring(checked (length - count));
      bool matched;
      try
      {
        matched = StringHelpers.Like(tail, pattern);
      }
      catch (StackOverflowException)
      {
        throw;
      }
      catch (OutOfMemoryException)
      {
        throw;
      }
      catch (ThreadAbortException)
      {
        throw;
      }
      catch (Exception)
      {
        matched = false;
      }
      if (matched)
        return count;
      checked { ++count; }
    }
    return count;
  }

  /// <summary>
  /// In a negated list, the first listed character equal to the source character turns the match
  /// off for good. In a plain list, the first equal character turns it on, and later characters
  /// keep it.
  /// </summary>
  private static bool MatchChar(bool negated, bool matched, char patternChar, char sourceChar)
  {
    if (negated && matched)
      return !(patternChar == sourceChar);
    if (!negated && !matched)
      return patternChar == sourceChar;
    return matched;
  }
}
