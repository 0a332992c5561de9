using System;
using SlimDX.DirectInput;

/// <summary>
/// The game pads, read through DirectInput: found once, polled each pass, and asked for the
/// buttons that drive the front end while a game runs (Back = button 6, Start = button 7).
/// </summary>
public static class ControllerHelper
{
    public struct Pad
    {
        public Joystick Device;
        public JoystickState State;
        /// <summary>The pad answered the last poll.</summary>
        public bool g;
    }

    /// <summary>A pad's state: its buttons (a) and stick (c left/right, d up/down, -1000 to 1000).</summary>
    public struct Stick
    {
        public bool[] a;
        public int c, d;
    }

    public static Pad[] bhq = new Pad[0];
    /// <summary>Last button pressed, -1 for none.</summary>
    public static int n = -1;
    private static DirectInput input;

    private static void Open()
    {
        if (input != null)
            return;
        input = new DirectInput();
        var found = input.GetDevices(DeviceClass.GameController, DeviceEnumerationFlags.AttachedOnly);
        bhq = new Pad[found.Count];
        for (int i = 0; i < found.Count; i++)
        {
            bhq[i].Device = new Joystick(input, found[i].InstanceGuid);
            bhq[i].Device.Acquire();
        }
    }

    public static void Poll()
    {
        Open();
        for (int i = 0; i < bhq.Length; i++)
        {
            try
            {
                bhq[i].Device.Poll();
                bhq[i].State = bhq[i].Device.GetCurrentState();
                bhq[i].g = true;
            }
            catch (Exception)
            {
                bhq[i].g = false;
            }
        }
    }

    private static bool Pressed(int button)
    {
        foreach (Pad pad in bhq)
        {
            if (pad.g && pad.State.GetButtons()[button])
            {
                n = button;
                return true;
            }
        }
        return false;
    }

    private static bool AnyPressed()
    {
        for (int button = 0; button < 32; button++)
            if (Pressed(button))
                return true;
        return false;
    }

    /// <summary>Reads pad index into AppOptions.bhm (stick) and AppOptions.bho (buttons); false when it is not there.</summary>
    public static bool a(int index, bool repeat)
    {
        if (index < 0 || index >= bhq.Length || !bhq[index].g)
            return false;
        JoystickState state = bhq[index].State;
        AppOptions.bhm = new Stick { a = state.GetButtons(), c = state.X, d = state.Y };
        AppOptions.bho = state.GetButtons();
        return true;
    }

    /// <summary>Any button is pressed.</summary>
    public static bool a() => AnyPressed();

    public static bool g() => AnyPressed();

    public static bool BackPressed() => Pressed(6);

    /// <summary>Exit combination: Back with Start.</summary>
    public static bool b() => Pressed(6) && Pressed(7);

    /// <summary>In-game menu: Back with the first button.</summary>
    public static bool c() => Pressed(6) && Pressed(0);

    public static bool d() => Pressed(7);

    /// <summary>Polls while a game runs, before and after it.</summary>
    public static void e() => Poll();

    public static void f() => Poll();

    public static void h() => Poll();
}
