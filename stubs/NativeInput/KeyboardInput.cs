// Stand-in for the front end's Win32 imports (user32 GetAsyncKeyState/GetKeyState polling, winmm joystick
// reads, mouse_event, raw input registration, window lookup and placement, wallpaper and volume calls).
// There is no Win32 here: no key is pressed and no device is there (the keyboard comes through WinForms
// events); the mouse buttons are those of the front end's own windows; window calls act on the front end's
// own WinForms windows, others are not found.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public static class KeyboardInput
{
    /// <summary>A raw input device to register.</summary>
    public struct InputRecord
    {
        public int UsagePage;
        public int Usage;
        public int Flags;
        public IntPtr Target;
    }

    /// <summary>A window rectangle: a left, b top, c right, d bottom.</summary>
    public struct WindowRect
    {
        public int a, b, c, d;
    }

    public struct wx
    {
        public int a, b, c, d;
    }

    /// <summary>Key state polls: no key is down.</summary>
    public static int blb(int key) => 0;

    public static int ax(int key) => 0;

    public static int bi(int key) => 0;

    public static int KeyDown(int key) => 0;

    public static int GetKeyState(int key) => 0;

    public static int GetAsyncKeyState(int key) => 0;

    private static readonly HashSet<Form> watched = new HashSet<Form>();
    private static MouseButtons pressed;

    /// <summary>
    /// Mouse button state (1 left, 2 right, 4 middle) over this process's windows, as GetAsyncKeyState
    /// answers it: 0x8000 while the button is down, 1 when it was pressed since the last ask.
    /// </summary>
    public static int ButtonState(int button)
    {
        foreach (Form form in Application.OpenForms)
            if (watched.Add(form))
                form.MouseDown += (sender, e) => pressed |= e.Button;
        MouseButtons which = button == 1 ? MouseButtons.Left : button == 2 ? MouseButtons.Right : button == 4 ? MouseButtons.Middle : MouseButtons.None;
        int state = ((Control.MouseButtons & which) != 0 ? 0x8000 : 0) | ((pressed & which) != 0 ? 1 : 0);
        pressed &= ~which;
        return state;
    }

    /// <summary>Joystick read: no joystick.</summary>
    public static int ReadJoystick(int item) => 0;

    /// <summary>Mouse event: a move (flag 1) moves the cursor; there is no button to press.</summary>
    public static void q(int flags, int dx, int dy, int data, int extra)
    {
        if ((flags & 1) != 0)
            Cursor.Position = new Point(Cursor.Position.X + dx, Cursor.Position.Y + dy);
    }

    public static void MouseEvent(int flags, int dx, int dy, int data, int extra) => q(flags, dx, dy, data, extra);

    /// <summary>Raw input registration: no device to register.</summary>
    public static void RegisterDevices(InputRecord[] devices, int count, int size)
    {
    }

    private static Rectangle Bounds(IntPtr window)
    {
        Control control = Control.FromHandle(window);
        return control == null ? Rectangle.Empty : control.RectangleToScreen(control.ClientRectangle);
    }

    public static void bj(IntPtr window, ref WindowRect rect)
    {
        Rectangle r = Bounds(window);
        rect = new WindowRect { a = r.Left, b = r.Top, c = r.Right, d = r.Bottom };
    }

    public static void bj(IntPtr window, ref wx rect)
    {
        Rectangle r = Bounds(window);
        rect = new wx { a = r.Left, b = r.Top, c = r.Right, d = r.Bottom };
    }

    /// <summary>The window in front: a window of the front end, or none.</summary>
    public static IntPtr ar() => Form.ActiveForm?.Handle ?? IntPtr.Zero;

    /// <summary>Process of a window: the front end's own, or 0.</summary>
    public static void an(IntPtr window, ref int processId)
    {
        processId = Control.FromHandle(window) != null ? System.Diagnostics.Process.GetCurrentProcess().Id : 0;
    }

    /// <summary>Finds another program's window: none here.</summary>
    public static IntPtr bw(string className, string windowName) => IntPtr.Zero;

    public static nint ai(nint parent, nint childAfter, ref string className, ref string windowName) => 0;

    public static void av(nint window, uint command)
    {
    }

    /// <summary>Shows (5) or hides (0) a window of the front end.</summary>
    public static void cd(IntPtr window, int command)
    {
        Control control = Control.FromHandle(window);
        if (control != null)
            control.Visible = command != 0;
    }

    public static void aj(IntPtr window) => Control.FromHandle(window)?.Refresh();

    /// <summary>Brings a window of the front end to the front.</summary>
    public static void ah(IntPtr window) => (Control.FromHandle(window) as Form)?.Activate();

    public static void cc(IntPtr window) => ah(window);

    /// <summary>Desktop settings (wallpaper): there is no desktop to set.</summary>
    public static void ag(long action, int parameter, ref string value, int flags)
    {
    }

    /// <summary>Volume calls on a drive: no volume label or serial number is read.</summary>
    public static void a(ref string root)
    {
    }

    public static void b(ref string root, ref string label, int labelSize, ref uint serial, ref int maxComponent, ref int flags, ref string fileSystem, int fileSystemSize)
    {
    }
}
