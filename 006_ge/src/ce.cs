// ce: the slot size type MarqueeState.Slot holds.
partial class ce
{
    public struct a
    {
    }
}
