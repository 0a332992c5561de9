/// <summary>
/// Base of the Wiimote report decoders (005: ButtonState, AccelerometerState, IrState, the status,
/// motion and extension decoders): each one belongs to a WiimoteDevice and reads its part of an input
/// report from a byte array, returning false when the array has the wrong length.
/// </summary>
public abstract class PacketDecoder
{
    protected WiimoteDevice Device;

    protected PacketDecoder(WiimoteDevice device)
    {
        Device = device;
    }

    public abstract bool Decode(byte[] data);
}

/// <summary>
/// A view over an array that the decoders share; it holds the array itself, not a copy.
/// </summary>
public sealed class ArrayView<T>
{
    private readonly T[] items;

    public ArrayView(T[] items)
    {
        this.items = items;
    }
}
