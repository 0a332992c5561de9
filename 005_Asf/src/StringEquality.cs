/*
 * Three-way string comparison that treats null as equal to the empty string and returns only -1, 0
 * or 1. textCompare selects a case-insensitive current-culture comparison; otherwise the
 * comparison is ordinal.
 */
using System;

internal sealed class StringEquality
{
  public static int CompareStrings(string left, string right, bool textCompare)
  {
    if (object.ReferenceEquals((object) left, (object) null) && object.ReferenceEquals((object) right, (object) null))
      return 0;
    if (object.ReferenceEquals((object) left, (object) null))
      return right.Length == 0 ? 0 : -1;
    if (object.ReferenceEquals((object) right, (object) null))
      return left.Length == 0 ? 0 : 1;
    return Math.Sign(textCompare ? string.Compare(left, right, StringComparison.CurrentCultureIgnoreCase) : string.CompareOrdinal(left, right));
  }
}
