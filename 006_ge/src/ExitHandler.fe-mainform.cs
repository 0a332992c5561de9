using System.Windows.Forms;

/// <summary>The power states that the power menu asks for (gw 2 and 12): e = suspend, f = hibernate.</summary>
internal enum dy
{
    e = PowerState.Suspend,
    f = PowerState.Hibernate
}

/// <summary>
/// Puts the machine into the power state that the power menu chose, once the front end has
/// stopped its music. (Written by fe-mainform for MainForm.7's exit path; the class is on no
/// owner's list now.)
/// </summary>
internal partial class ExitHandler
{
    public static void a(dy state, bool force) => Application.SetSuspendState((PowerState)state, force, false);
}
