/*
 * Starts a session only if none was requested yet and AppState is not blocked.
 */
using System.Windows.Forms;

public partial class MainForm : Form {

    private void TryStart(bool fromCommandLine) {
        if (!AppState.IsBlocked && !startRequested) {
            EmulatorConfig.IsStarting = true;
            // Set before starting so that repeat calls skip the start while the flag stays set.
            startRequested = true;
            StartSession(fromCommandLine);
        }
    }
}
