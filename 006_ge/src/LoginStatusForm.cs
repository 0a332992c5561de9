/// <summary>
/// Stores a login status in Launcher.Mode, then persists it as the LastLoginStatus registry value.
/// </summary>
public class LoginStatusForm : global::System.Windows.Forms.Form {
    private void SaveLoginStatus(int status) {
        global::Launcher.Mode = status;
        global::AppState2.RegistryWriter.a(global::cy.CurrentUserHive.a, "Software\\RalveRix", "LastLoginStatus", status, true);
    }
}
