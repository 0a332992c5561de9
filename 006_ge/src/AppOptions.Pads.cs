/// <summary>The pad states that the input pass reads.</summary>
internal sealed partial class AppOptions
{
    /// <summary>The DirectInput pad read last (ControllerHelper.a): its buttons and stick, and its buttons
    /// alone.</summary>
    public static ControllerHelper.Stick bhm;
    public static bool[] bho = new bool[128];
    /// <summary>The XInput pad read last.</summary>
    public static am.State bhn;
}
