/// <summary>What the LCD display shows: the game last sent to it (blq.d).</summary>
public static class LcdState
{
    public struct Shown
    {
        public string d;
    }

    public static Shown blq = new Shown { d = "" };
}
