/// <summary>
/// The IR camera part of a Wiimote report: up to four points with X (0..1023), Y (0..767) and, in
/// the extended and full formats, a size. A point the camera does not see is sent with every bit set.
/// </summary>
public sealed class IrState : PacketDecoder
{
    private readonly int[] pointX = new int[4];
    private readonly int[] pointY = new int[4];
    private readonly int[] pointSize = new int[4];
    private readonly bool[] pointFound = new bool[4];

    public IrState(WiimoteDevice device) : base(device)
    {
    }

    /// <summary>
    /// Twelve bytes are the extended format (3 bytes a point), ten the basic one (5 bytes for each
    /// pair of points, with the high bits of both in the middle byte).
    /// </summary>
    public override bool Decode(byte[] data)
    {
        if (data is null)
        {
            return false;
        }
        if (data.Length == 12)
        {
            for (int i = 0; i < 4; i++)
            {
                SetPoint(i, data, i * 3);
            }
            return true;
        }
        if (data.Length == 10)
        {
            for (int pair = 0; pair < 2; pair++)
            {
                int b = pair * 5;
                int high = data[b + 2];
                SetPoint(pair * 2, data[b] | ((high >> 4) & 3) << 8, data[b + 1] | ((high >> 6) & 3) << 8, 0);
                SetPoint(pair * 2 + 1, data[b + 3] | (high & 3) << 8, data[b + 4] | ((high >> 2) & 3) << 8, 0);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// The full format: two 18-byte halves of an interleaved pair, 9 bytes a point, two points in each;
    /// the first 3 bytes of a point are laid out as in the extended format.
    /// </summary>
    public bool DecodePair(byte[] first, byte[] second)
    {
        if (first is null || second is null || first.Length != 18 || second.Length != 18)
        {
            return false;
        }
        SetPoint(0, first, 0);
        SetPoint(1, first, 9);
        SetPoint(2, second, 0);
        SetPoint(3, second, 9);
        return true;
    }

    private void SetPoint(int index, byte[] data, int b)
    {
        int high = data[b + 2];
        SetPoint(index, data[b] | ((high >> 4) & 3) << 8, data[b + 1] | ((high >> 6) & 3) << 8, high & 15);
    }

    private void SetPoint(int index, int x, int y, int size)
    {
        pointFound[index] = y != 1023;
        pointX[index] = x;
        pointY[index] = y;
        pointSize[index] = size;
    }
}
