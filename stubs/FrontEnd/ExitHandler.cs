// Stand-in for the Windows power calls (shut down, restart, log off, suspend, hibernate of this
// machine): the machine is never powered off or suspended here; each request is written to the
// front end's log (LOG\RalveRix.log). Members are those the front end calls (MainForm.MainLoop, MainForm.Services).

/// <summary>The power states the exit and power menus ask for: a shut down, b restart, c log off, e suspend, f hibernate.</summary>
internal enum dy
{
    a,
    b,
    c,
    e,
    f
}

internal partial class ExitHandler
{
    private static readonly string[] Names = { "Shut down", "Restart", "Log off", "Suspend", "Hibernate" };

    public static void a(dy state, bool force) => Logger.h("Power request (not carried out here): " + Names[(int)state] + (force ? ", forced" : ""));
}
