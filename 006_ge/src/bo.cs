#pragma warning disable 162, 164, 219, 414

// The hi-score file the launcher reads (DATA\MAMEHiScores.ini), opened on first use.
partial class bo
{
    public static IniFile b;
}
