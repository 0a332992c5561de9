/// <summary>The weather view of the weather screen (k, also WeatherForm): 005's WeatherWidget.</summary>
public static partial class AppHost
{
    internal static WeatherWidget k;

    internal static WeatherWidget WeatherForm
    {
        get => k;
        set => k = value;
    }
}
