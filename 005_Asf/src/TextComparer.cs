public class TextComparer
{
	/// <summary>
	/// Null and "" compare equal. Unequal non-null strings give -1 or 1 by their order; with textCompare,
	/// case is ignored.
	/// </summary>
	public static int CompareStrings(string left, string right, bool textCompare)
	{
		int result;
		if (left == right)
		{
			result = 0;
		}
		else if (left == null)
		{
			if (right.Length == 0)
			{
				result = 0;
			}
			else
			{
				result = -1;
			}
		}
		else if (right == null)
		{
			if (left.Length == 0)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
		}
		else if (string.Equals(left, right))
		{
			result = 0;
		}
		else
		{
			result = StringEquality.CompareStrings(left, right, textCompare);
		}
		return result;
	}
}
