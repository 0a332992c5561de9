/// <summary>State of the jukebox: playing on (c), the mode of the list (b) and its switches.</summary>
public static class JukeboxState
{
    public static bool c, f, g;
    public static int b;
}
