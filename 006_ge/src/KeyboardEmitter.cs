/// <summary>Sends key releases to the program in front (a running game).</summary>
public class KeyboardEmitter
{
    public static KeyboardEmitter b = new KeyboardEmitter();

    /// <summary>Releases a held key.</summary>
    public void cif(short key) => VideoDecoder.a(1, (byte)key, true);
}
