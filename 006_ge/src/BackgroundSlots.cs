/// <summary>BackgroundSlots: the selected game's video.</summary>
internal static partial class BackgroundSlots
{
    public static VideoClip o;
}
