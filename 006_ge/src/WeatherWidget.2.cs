using System.Windows.Forms;

// The rest of 005's WeatherWidget (RalveRix_Lite.cs): the form that its constructor keeps.
internal sealed partial class WeatherWidget
{
    private Form d;
}
