// Stand-in for the front end's system-wide keyboard and mouse hook (Win32 SetWindowsHookEx), which watches
// the keys while a game has the focus: handlers are added, then the hook is installed (a()) and removed
// (b()). There is no system-wide hook here: the handlers are kept and no key of another program reaches them.
using System.Windows.Forms;

public class GlobalKeyboardHook
{
    public event MouseEventHandler MouseDown;
    public event KeyEventHandler KeyDown;
    public event KeyPressEventHandler KeyPress;
    public event KeyEventHandler KeyUp;
    public bool Installed;

    public void a(MouseEventHandler handler) => MouseDown += handler;

    public void a(KeyEventHandler handler) => KeyDown += handler;

    public void a(KeyPressEventHandler handler) => KeyPress += handler;

    public void c(KeyEventHandler handler) => KeyUp += handler;

    public void a() => Installed = true;

    public void b() => Installed = false;
}
