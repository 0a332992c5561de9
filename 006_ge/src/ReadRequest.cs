/// <summary>
/// One outstanding Wiimote memory read (WiimoteDevice.StartMemoryRead): the chunks of report 0x21 are
/// added in order, and once offset + size bytes have come in, the handler gets the whole block.
/// </summary>
public sealed class ReadRequest
{
    private readonly int offset;
    private readonly int size;
    private readonly DataReceivedHandler handler;
    private readonly byte[] data;
    private int address;

    public ReadRequest(int offset, int size, DataReceivedHandler handler)
    {
        this.offset = offset;
        this.size = size;
        this.handler = handler;
        data = new byte[size];
        address = offset;
    }

    public int GetOffset()
    {
        return offset;
    }

    public int GetSize()
    {
        return size;
    }

    /// <summary>
    /// The address of the next byte expected.
    /// </summary>
    public int GetAddress()
    {
        return address;
    }

    public void AddData(byte[] chunk)
    {
        for (int i = 0; i < chunk.Length && address - offset < size; i++)
        {
            data[address - offset] = chunk[i];
            address++;
        }
        if (address >= offset + size && handler != null)
        {
            handler(data);
        }
    }
}
