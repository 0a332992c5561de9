/// <summary>
/// Sound effects and the music channel: handles of the audio engine (DialogHelper), the volume and
/// the switches that silence them.
/// </summary>
public static class SoundPlayer
{
    /// <summary>Effect sounds (move, select, launch, back, list ready ...).</summary>
    public static int l, n, p, v, MoveSound, SelectSound, LaunchSound, BackSound, ListReadySound;
    /// <summary>The music channel (i, also MusicChannel) and the channel of the selection's sound (h, also Channel).</summary>
    public static int i, h;
    /// <summary>Current and target music volume.</summary>
    public static int g, d;
    /// <summary>Effect sounds are played.</summary>
    public static bool c = true;
    /// <summary>The music is paused by the front end.</summary>
    public static bool bpe;

    public static ref int MusicChannel => ref i;

    public static ref int Channel => ref h;

    public static bool MusicPaused => bpe;

    /// <summary>Plays an effect sound from its start.</summary>
    public static void a(ref int sound)
    {
        if (c && sound != 0)
            DialogHelper.hl(sound, 1);
    }

    public static void Play(ref int sound) => a(ref sound);
}
