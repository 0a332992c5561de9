#pragma warning disable 162, 164, 219, 414

/// <summary>
/// VB's CompareString under the front end's names: null and "" compare equal, anything else unequal
/// gives nonzero. The logic is 005's TextComparer. TextCompare is the same class seen from the artwork files.
/// </summary>
internal class StringCompare
{
    public static int a(string left, string right, bool textCompare) => TextComparer.CompareStrings(left, right, textCompare);

    public static int Compare(string left, string right, bool textCompare) => TextComparer.CompareStrings(left, right, textCompare);
}

internal class TextCompare : StringCompare
{
}
