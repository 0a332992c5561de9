/*
 * Turns accelerometer bytes from controller reports into three axis values: Decode reads the
 * five-byte button-and-motion block of one report, and DecodePair rebuilds the values from the two
 * 21-byte halves of a split report.
 */
using Microsoft.VisualBasic;
using System.Windows.Forms;

public sealed class AccelerometerState : PacketDecoder
{

    private ArrayView<int> view;

    private int[] values;
    public int[,] CalibrationTable;

    public AccelerometerState(WiimoteDevice device) : base(device)
    {
        CalibrationTable = new int[3, 3] { { 479, 478, 569 }, { 472, 568, 476 }, { 569, 469, 476 } };
        values = new int[3];
        view = new ArrayView<int>(values);
    }

    public override bool Decode(byte[] data)
    {
        bool parseData;
        // Checks the Length of data
        if (data is null || data.Length != 5)
        {
            parseData = false;
        }
        else
        {
            // Decodes accelerometer X, Y, and Z values.
            values[0 /* x */] = (short)(Conversion.Fix((short)data[2]) << 2) | ((data[0] >> 5) & 3);
            values[1 /* y */] = (short)(Conversion.Fix((short)data[3]) << 2) | ((data[1] >> 5) & 1);
            values[2 /* z */] = (short)(Conversion.Fix((short)data[4]) << 2) | ((data[1] >> 6) & 1);
            parseData = true;
        }
        return parseData;
    }

    public bool DecodePair(byte[] message1, byte[] message2)
    {
        bool parseFull;
        if (message1 is null || message2 is null || message1.Length != 21 || message2.Length != 21)
        {
            parseFull = false;
        }
        else
        {
            values[0 /* x */] = (short)(Conversion.Fix((short)message1[2]) << 2);
            values[1 /* y */] = (short)(Conversion.Fix((short)message2[2]) << 2);
            // Z gathers bits 5 and 6 of all four button bytes; if each byte is 96, the parts 48,
            // 192, 3 and 12 make 255, which is shifted to 1020.
            values[2 /* z */] = Conversion.Fix(((message1[0] & 96) >> 1) | ((message1[1] & 96) << 1) | ((message2[0] & 96) >> 5) | ((message2[1] & 96) >> 3)) << 2;
            parseFull = true;
        }
        return parseFull;
    }
}
