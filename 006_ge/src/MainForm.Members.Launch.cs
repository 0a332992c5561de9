/// <summary>MainForm members of the game launchers: written from their callers.</summary>
public partial class MainForm
{
    /// <summary>The start of a launch's fade, as the other launchers begin theirs: the launch sound.</summary>
    private void qh() => SoundPlayer.a(ref SoundPlayer.n);

    /// <summary>
    /// How a MAME row is launched: the emulator that the rebuild's emulator map gave the game
    /// (CustomEmulator, EmulatorId: 1000 a Daphne slot, 1001 MAME with the game's own arguments,
    /// another number that emulator), or 0, MAME itself.
    /// </summary>
    private int nb(int game) => GameList.i[game].CustomEmulator && GameList.i[game].EmulatorId > 0 ? GameList.i[game].EmulatorId : 0;
}
