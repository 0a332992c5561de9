using System.Windows.Forms;

// The rest of 005's WeatherWidget (RalveRix_Lite.cs): the form that its constructor keeps, and the
// display it draws on, which the front end makes anew after a game (MainForm.iw).
internal sealed partial class WeatherWidget
{
    private Form d;

    /// <summary>Draws on a new display from now on: its render host and text drawer; the icon loads again on it.</summary>
    public void SetDisplay(RenderHost host, fb drawer)
    {
        renderHost = host;
        textDrawer = drawer;
        ReleaseIcon();
        loadedIconCode = "";
    }

    /// <summary>Draws the weather view where the weather screen puts it (AppHost.k.a).</summary>
    public void a(int x, int y, int fontSize, string fallbackText) => DrawWeather(x, y, fontSize, fallbackText);
}
