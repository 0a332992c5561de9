using System;

#pragma warning disable 162, 164, 219, 414

/// <summary>
/// VB's ReDim Preserve (Utils.CopyArray): the old elements copied into the new array, which is
/// returned. The logic is 005's ResourceHelper.CopyArray.
/// </summary>
internal sealed class ArrayHelper
{
    public static Array a(Array source, Array destination) => ResourceHelper.CopyArray(source, destination);

    public static Array CopyArray(Array source, Array destination) => ResourceHelper.CopyArray(source, destination);

    public static Array Preserve(Array source, Array destination) => ResourceHelper.CopyArray(source, destination);
}

/// <summary>ArrayHelper under the name the artwork files use.</summary>
internal static partial class gg
{
    public static Array a(Array source, Array destination) => ArrayHelper.a(source, destination);
}
