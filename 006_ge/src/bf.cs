// bf: the slot style type MarqueeState.Slot holds.
partial class bf
{
    public struct a
    {
    }
}
