#pragma warning disable 162, 164, 219, 414

/// <summary>VB conversions under the front end's names; the logic is 005's ValueConverters.</summary>
internal sealed class ObjectConverter
{
    public static string ToText(object value) => ValueConverters.ObjectToString(value);

    public static string a(object value) => ValueConverters.ObjectToString(value);

    public static string cme(int value) => ValueConverters.IntToString(value);

    public static string IntToText(int value) => ValueConverters.IntToString(value);

    public static long clv(string value) => ValueConverters.ParseLong(value);
}

/// <summary>ObjectConverter under the name the artwork files use.</summary>
internal static partial class gh
{
    public static string a(object value) => ObjectConverter.a(value);
}
