/*
 * Hides the inherited clock getter with one that returns the primary screen.
 */
using System.Windows.Forms;

public class ScreenContext : HostContext
{
	public new Screen GetClock()
	{
		return Screen.PrimaryScreen;
	}
}
