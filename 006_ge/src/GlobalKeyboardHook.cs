using System.Windows.Forms;

/// <summary>
/// The system-wide keyboard and mouse hook that watches the keys while a game has the focus:
/// handlers are added, then the hook is installed (a()) and removed (b()). No system-wide hook
/// exists here, so the handlers are only called for the front end's own windows' events.
/// </summary>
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
