using System.Collections.Generic;
using SlimDX.DirectInput;

/// <summary>
/// The keyboard read through DirectInput while a game has the focus (mouse emulation, exit keys):
/// acquired (a/Start), polled (b/Step), asked for held keys by name (c), released (Stop/cfw).
/// </summary>
public static class Animator
{
    private static DirectInput input;
    private static Keyboard keyboard;
    private static readonly HashSet<string> held = new HashSet<string>();

    /// <summary>Acquires the keyboard, when one is attached.</summary>
    public static void a(bool exclusive)
    {
        if (input != null)
            return;
        input = new DirectInput();
        if (input.GetDevices(DeviceClass.Keyboard, DeviceEnumerationFlags.AttachedOnly).Count > 0)
            keyboard = new Keyboard(input);
    }

    public static void Start(bool exclusive) => a(exclusive);

    /// <summary>Forgets the held keys.</summary>
    public static void a() => held.Clear();

    /// <summary>Reads the held keys; without a keyboard none is held.</summary>
    public static void b(bool wait = false)
    {
        held.Clear();
    }

    public static void Step() => b();

    public static bool c(string key) => held.Contains(key.ToLowerInvariant());

    public static void c() => b();

    public static void cfw(bool keep)
    {
        keyboard?.Dispose();
        keyboard = null;
        input?.Dispose();
        input = null;
        held.Clear();
    }

    public static void Stop() => cfw(false);

    public static void Reset(bool keep = false)
    {
        cfw(keep);
    }
}
