public partial class MainForm : System.Windows.Forms.Form
{

	private void RequestRefresh(bool immediate)
	{
		// Ignores requests during shutdown or while one is pending.
		if (!AppState.IsShuttingDown && !refreshRequested)
		{
			RuleStore.ReloadPending = true;
			// Set first, so repeat calls during refresh are dropped.
			refreshRequested = true;
			PerformRefresh(immediate);
		}
	}
}
