/*
 * Holds the pressed state of eleven controller buttons, refreshed by Decode from the two button
 * bytes that WiimoteDevice passes in and read back through one getter per button.
 */
using Microsoft.VisualBasic;
using System.Windows.Forms;

public sealed class ButtonState : PacketDecoder
{

    private bool twoPressed;

    private bool onePressed;

    private bool aPressed;

    private bool bPressed;
    private bool upPressed;
    private bool downPressed;

    private bool rightPressed;

    private bool leftPressed;
    private bool minusPressed;

    private bool plusPressed;

    private bool homePressed;

    public bool IsTwoPressed()
    {
        return twoPressed;
    }

    public bool IsOnePressed()
    {
        return onePressed;
    }

    public bool IsAPressed()
    {
        return aPressed;
    }

    public bool IsBPressed()
    {
        return bPressed;
    }

    public bool IsUpPressed()
    {
        return upPressed;
    }

    public bool IsDownPressed()
    {
        return downPressed;
    }

    public bool IsRightPressed()
    {
        return rightPressed;
    }

    public bool IsLeftPressed()
    {
        return leftPressed;
    }

    public bool IsMinusPressed()
    {
        return minusPressed;
    }

    public bool IsPlusPressed()
    {
        return plusPressed;
    }

    // This function returns the Home button state
    public bool IsHomePressed()
    {
        return homePressed;
    }
    public ButtonState(WiimoteDevice device) : base(device)
    {
    }

    public override bool Decode(byte[] data)
    {
        bool parseData;
        // Any other length leaves every flag at its previous value and returns false.
        if (data is null || data.Length != 2)
        {
            parseData = false;
        }
        else
        {
            // Each flag is one bit: data[0] bits 1, 2, 4, 8 and 16, and data[1] bits 1, 2, 4, 8,
            // 16 and 128. For example, data = {12, 128} sets A, B and Home. Bits 32 and 64 of both
            // bytes are left to AccelerometerState, which reads them as low accelerometer bits.
            twoPressed = (data[0] & 1) == 1;
            onePressed = (data[0] & 2) == 2;
            bPressed = (data[0] & 4) == 4;
            aPressed = (data[0] & 8) == 8;
            minusPressed = (data[0] & 16) == 16;
            leftPressed = (data[1] & 1) == 1;
            rightPressed = (data[1] & 2) == 2;
            downPressed = (data[1] & 4) == 4;
            upPressed = (data[1] & 8) == 8;
            plusPressed = (data[1] & 16) == 16;
            homePressed = (data[1] & 128) == 128;
            parseData = true;
        }
        return parseData;
    }
}
