/// <summary>MainForm members of the services jobs whose bodies the code around their callers shows.</summary>
public partial class MainForm
{
    // After a game of a system with HideGameExtenderViewer, the picture viewer is shown again, as
    // the other return paths ask for it (PendingInput.x 2).
    private void fs() => PendingInput.x = 2;
}
