/// <summary>
/// Decoders for the extension bytes of a Wiimote report, picked by WiimoteDevice from the extension
/// id (Classic Controller and MotionPlus are InputPacketDecoder and MotionPacketDecoder in
/// RalveRix_Lite.cs). Buttons are active-low: a button is down when its bit is clear.
/// </summary>
internal sealed class NunchukExtension : PacketDecoder
{
    private int stickX;
    private int stickY;
    private readonly int[] acceleration = new int[3];
    private bool buttonC;
    private bool buttonZ;

    public NunchukExtension(WiimoteDevice device) : base(device)
    {
    }

    /// <summary>
    /// Six bytes: stick X and Y, the high 8 bits of the X, Y and Z acceleration, then their low 2 bits
    /// (bits 3-2, 5-4, 7-6) with C in bit 1 and Z in bit 0.
    /// </summary>
    public override bool Decode(byte[] data)
    {
        if (data is null || data.Length < 6)
        {
            return false;
        }
        stickX = data[0];
        stickY = data[1];
        acceleration[0] = data[2] << 2 | (data[5] >> 2) & 3;
        acceleration[1] = data[3] << 2 | (data[5] >> 4) & 3;
        acceleration[2] = data[4] << 2 | (data[5] >> 6) & 3;
        buttonC = (data[5] & 2) == 0;
        buttonZ = (data[5] & 1) == 0;
        return true;
    }
}

internal sealed class ProControllerExtension : PacketDecoder
{
    private readonly int[] sticks = new int[4];
    private int buttons;
    private bool leftStickButton;
    private bool rightStickButton;

    public ProControllerExtension(WiimoteDevice device) : base(device)
    {
    }

    /// <summary>
    /// Eleven bytes: left X, right X, left Y and right Y as 12-bit little-endian pairs, two button bytes
    /// laid out as the Classic Controller's, then the stick buttons in bits 1 (left) and 0 (right).
    /// </summary>
    public override bool Decode(byte[] data)
    {
        if (data is null || data.Length < 11)
        {
            return false;
        }
        for (int i = 0; i < 4; i++)
        {
            sticks[i] = data[i * 2] | (data[i * 2 + 1] & 15) << 8;
        }
        buttons = ~(data[8] << 8 | data[9]) & 0xFFFF;
        leftStickButton = (data[10] & 2) == 0;
        rightStickButton = (data[10] & 1) == 0;
        return true;
    }
}

internal sealed class GuitarExtension : PacketDecoder
{
    private int stickX;
    private int stickY;
    private int touchBar;
    private int whammy;
    private bool strumUp;
    private bool strumDown;
    private bool buttonPlus;
    private bool buttonMinus;
    private bool[] frets = new bool[5];

    public GuitarExtension(WiimoteDevice device) : base(device)
    {
    }

    /// <summary>
    /// Six bytes: stick X and Y (6 bits), touch bar and whammy bar (5 bits), then strum down (bit 6),
    /// minus (4) and plus (2) in byte 4, and the frets green, red, yellow, blue, orange (bits 4, 6, 3,
    /// 5, 7) with strum up (bit 0) in byte 5.
    /// </summary>
    public override bool Decode(byte[] data)
    {
        if (data is null || data.Length < 6)
        {
            return false;
        }
        stickX = data[0] & 63;
        stickY = data[1] & 63;
        touchBar = data[2] & 31;
        whammy = data[3] & 31;
        strumDown = (data[4] & 64) == 0;
        buttonMinus = (data[4] & 16) == 0;
        buttonPlus = (data[4] & 4) == 0;
        strumUp = (data[5] & 1) == 0;
        frets[0] = (data[5] & 16) == 0;
        frets[1] = (data[5] & 64) == 0;
        frets[2] = (data[5] & 8) == 0;
        frets[3] = (data[5] & 32) == 0;
        frets[4] = (data[5] & 128) == 0;
        return true;
    }
}
