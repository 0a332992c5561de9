using System;

// The rest of 005's WiimoteManager: the two members its dispose and exit checks call.
sealed partial class WiimoteManager
{
    public static bool HasWiimoteOfType(wiimote.WiimoteType type)
    {
        foreach (WiimoteDevice device in GetWiimotes())
        {
            if (device is object && device.GetWiimoteType() == type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Closes the HID handle once; later calls for the same controller find a zero handle and do
    /// nothing.
    /// </summary>
    public static void CloseWiimote(WiimoteDevice device)
    {
        if (device is null || device.Handle == IntPtr.Zero)
        {
            return;
        }
        HidApi.hid_close(device.Handle);
        device.Handle = IntPtr.Zero;
    }
}
