/// <summary>The form in which the weather screen draws the weather view (AppHost.k.a).</summary>
internal sealed partial class WeatherWidget
{
    public void a(int x, int y, int fontSize, string fallbackText) => DrawWeather(x, y, fontSize, fallbackText);
}
