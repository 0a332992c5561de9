/*
 * Forwards a trigger to HandleTrigger only while the default-enabled state is off and triggered is
 * false.
 */
using System.Windows.Forms;

public partial class MainForm : Form {

        private void TriggerOnce(bool a) {
            if (!AppState.IsEnabledDefault && !triggered) {
                AppSettings.Pending = true;
                // Set before HandleTrigger, so a re-entrant call from it returns without acting.
                triggered = true;
                HandleTrigger(a);
            }
        }

}
