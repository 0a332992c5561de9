using System;
using System.Windows.Forms;

namespace Login
{
    // What the form asks of Windows, answered without user32 (which Mono lacks).
    public static class Win32
    {
        // Bit 0 is the toggle state of Caps Lock (0x14) or Num Lock (0x90), as Windows Forms knows it (off under Mono).
        public static short GetKeyState(int virtualKey)
        {
            return (short)(Control.IsKeyLocked((Keys)virtualKey) ? 1 : 0);
        }

        // No window of another program is known here: nothing is found.
        public static IntPtr FindWindow(string className, string windowName)
        {
            return IntPtr.Zero;
        }
    }
}
