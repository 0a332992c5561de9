public partial class MainForm : global::System.Windows.Forms.Form {
    private void RunWithErrorLogging() {
        try {
            DispatchState(ref azk);
        } catch (global::System.Exception @do) {
            try {
                global::Logger.h(@do.Message);
                global::Logger.h(@do.StackTrace);
            } catch (global::System.Exception) {
            }
        }
        azi = false;
    }
}
