using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// MainForm members that its pieces call and whose work is not written yet: each has the form its
/// callers use and a neutral body (nothing done, false, "" or 0), so the rest of the front end
/// builds. They are listed in the README as open.
/// </summary>
public partial class MainForm
{
    // Other names of bodies that exist.
    private void RefreshWindow() => dp();
    private void RestoreDisplay(bool a, bool b) => jh(a, b);
    private void InitializeDisplay(bool a, bool b) => jh(a, b);
    private void gm(string rom, bool a, bool b, bool c, ref string result, bool d, bool e) => go(rom, a, b, c, ref result, d, e);
    private void LoadGameView(string rom, bool a, bool b, bool c, ref string result, bool d, bool e) => go(rom, a, b, c, ref result, d, e);
    private void gr(string a, string b, string c, bool d, bool e) => gq(a, b, c, d, e);
    private void RefreshGameList(string a, string b, string c, bool d, bool e) => gq(a, b, c, d, e);
    private void StopAllMedia() { StopMusic(); StopMedia(); }
    private void ShowImageViewer(bool a) => os(a);
    // After its launch request passed, a game starts as the mode-21 rows start theirs.
    private void mz() => LaunchGame(false);
    private void LaunchMameGame() => mz();
    // The three-flag frame call is ApplyLayout's, and the one-flag activation is RefreshView's. A forced
    // call presents at once; the frame loop's own (not forced) presents at the end of its pass, after
    // the boxes, banners and pages drawn late in RunMainLoop. On the pages without a list, which the
    // loop's hp passes over (the browser's 30, the weather's 1170), the loop's call takes BACK back.
    private void ob(bool a, bool b, bool c)
    {
        if (a)
        {
            ApplyLayout(a, b, c);
        }
        else if (AppState.CurrentScreen == 30 || AppState.CurrentScreen == 1170)
        {
            ReturnToPreviousScreen();
        }
    }
    private void nz(bool force) => RefreshView(force);
    private void RestoreWindowPosition() => py();

    // Lists and menus.
    private void bh(int emulator) { }
    private void bj(int emulator) { }
    private void hm(int emulator) { }
    private void nd(int emulator) { }
    private void x(int emulator) { }
    private string na(int game) => "";
    private void bv(GameList.GameEntry game) { }
    private void BuildCategoryMenu() { }
    private void AddHistorySeries() { }
    private void AddHistorySeriesPass2() { }
    private void AddMameInfo() { }
    private void AddNPlayersInfo() { }
    private bool HasLauncherEntry(int emulator, string rom) => false;
    private bool IsRomListed(int emulator, string rom) => false;
    private void CreateIcons(bool a, bool b) { }
    private string bc() => "";

    // Display and window.
    private void qg(bool a, bool b, bool c, bool d) { }
    private void sg(int width, int height, bool a, bool b) { }
    private void lx(bool a, bool b) { }
    private void bb(bool a, ref Bitmap bitmap, int b) { }
    private void pn(string path) { }
    private void HideMenu(bool a) { }
    private void SetLoadingState(bool a) { }
    private void ng(bool a) { }
    private void hn(bool a) { }
    private void fn() { }
    private void ti() { }
    private void jf() { }
    private void ji() { }
    private void jo() { }
    private void ke() { }
    private void kh() { }
    private void nf() { }
    private void ni() { }
    private void nj() { }
    private void hc() { }
    private void cl() { }
    private void pw() { }
    private void qi() { }

    // Media, input and launching.
    private void qa() { }
    private void nm(string rom) { }
    private void nn(string exe, int processId, string rom, bool a) { }
    private void RefreshStreamTitle() { }
    private void PrepareSetupWizard() { }
    private void PreparePlugInLoad() { }
}
