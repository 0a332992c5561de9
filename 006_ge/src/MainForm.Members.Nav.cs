using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// MainForm members of the menu navigation: the screen history that BACK returns through, the
/// mouse, and the display calls of the frame loop.
/// </summary>
public partial class MainForm
{
    /// <summary>
    /// A screen opened by a move of the user (ChangeScreen with its last flag) puts the screen being left into
    /// the history MediaPaths.aq[ar], with the values the form keeps for it (azt ... bat): its
    /// selected and top rows, list keys, the rows it was built from, its emulator and its screen
    /// (AppState.tc, the one ChangeScreen opened). BACK reopens aq[ar - 1] from these (see hp).
    /// </summary>
    private void RecordScreen()
    {
        if (MediaPaths.aq == null || MediaPaths.ar + 1 >= MediaPaths.aq.Length)
        {
            Array.Resize(ref MediaPaths.aq, MediaPaths.ar + 21);
        }
        ref MediaPaths.AqEntry entry = ref MediaPaths.aq[MediaPaths.ar];
        entry.b = AppState.tc;
        entry.e = AppState.ol;
        entry.f = AppState.nk;
        entry.p = AppState.qw;
        entry.m = AppState.qy;
        entry.o = AppState.qx;
        entry.q = GameList.q.d;
        entry.t = GameList.i[AppState.ol].p;
        entry.y = GameList.i[AppState.ol].t;
        entry.bic = GameList.q.e;
        entry.u = GameList.i[1].p;
        entry.v = GameList.i[1].r;
        entry.w = GameList.i[1].e;
        entry.n = AppState.rl;
        entry.x = AppState.LastMediaType;
        // The emulator whose list is shown (the constructor's copy reads EmulatorConfig.bk, which nothing sets).
        entry.z = EmulatorConfig.CurrentIndex;
        MediaPaths.ar++;
    }

    /// <summary>
    /// BACK (MediaPaths.ap, set by the BACK key, a game's return or a screen's own BACK) reopens the
    /// screen before this one: the dispatch rebuilds it from its history entry and puts back its
    /// selection. ap ends once that dispatch has run.
    /// </summary>
    private void ReturnToPreviousScreen()
    {
        if (!MediaPaths.ap || azi)
        {
            return;
        }
        if (MediaPaths.ar > 1)
        {
            MediaPaths.ar--;
            // The list takes the input again (ps 2), unless the screen's dispatch says otherwise (the
            // search screen's, returned to from its results, leaves its keyboard: 1).
            AppState.ps = 2;
            ChangeScreen(MediaPaths.aq[MediaPaths.ar].b, true, false, true);
        }
        BeginInvoke((Action)(() => MediaPaths.ap = false));
    }

    /// <summary>A screen whose rows nothing fills shows none (Enter there finds no row to run), not the rows of the screen before.</summary>
    private static void ClearList()
    {
        GameList.ClearGameList();
        AppState.ListCount = 0;
        AppState.ol = 1;
        AppState.nk = 1;
    }

    /// <summary>Lets go of the theme's textures when the display is torn down (ShutdownDisplay, the update).</summary>
    private void js(bool a, bool b, bool c)
    {
        DisplayInfo.a(ref DisplayInfo.ep);
        DisplayInfo.a(ref DisplayInfo.cu);
        DisplayInfo.a(ref DisplayInfo.x);
    }
    private void ReleaseTextures(bool a, bool b, bool c) => js(a, b, c);

    /// <summary>
    /// After a reset or a new window size the display is made again at the size AppState.ScreenWidth/ScreenHeight
    /// now holds, with its textures, as jh does when the window mode changes.
    /// </summary>
    private void jb(bool a, bool b, bool c, bool d, int e, int f, int g, bool h, bool i, bool j) => jh(a, b);

    /// <summary>
    /// Reads input while a viewer or a started program holds the loop: the window's key and mouse
    /// events and timer ticks (InputState.PendingCommand, then Command), and the pads.
    /// </summary>
    private void PollInput(bool a, bool b, bool c, bool d)
    {
        dp();
        ControllerHelper.h();
    }
    private void PollInput() => PollInput(false, false, false, false);
}
