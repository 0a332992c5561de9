/*
 * Saves a login status code to the emulator config and to the current user's registry.
 */
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Security.Principal;

public partial class MainForm : Form
{
    private void SaveLoginStatus(int a)
	{
		// This is set before the registry write, so it still holds if that write throws.
		EmulatorConfig.LoginStatus = a;
		AppState.RegistryUtil.SetValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix", "LastLoginStatus", a, true);
	}
}
