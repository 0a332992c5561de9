// Stand-in for the Windows desktop screen saver setting (SystemParametersInfo), switched off while the front end
// runs and back on when it ends. There is no such setting here: the switch is kept for the session.
public static class ScreenSaverUtil
{
    private static bool active = true;

    public static bool a() => active;

    public static void a(bool value) => active = value;

    public static void SetActive(bool value) => a(value);
}
