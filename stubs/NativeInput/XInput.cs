// Stand-in for XInput, the Xbox pad reader: am.a(player) reads the state of a pad (cev: connected; cex: the
// direction pad; cew: the buttons, each 0 when pressed), ak is the player index. No pad is connected here.
public enum ak
{
    a,
    b,
    c,
    d
}

public static class am
{
    public enum Button
    {
        Pressed = 0,
        Released = 1
    }

    public sealed class Buttons
    {
        public Button a() => Button.Released;
        public Button b() => Button.Released;
        public Button c() => Button.Released;
        public Button d() => Button.Released;
        public Button e() => Button.Released;
        public Button f() => Button.Released;
        public Button h() => Button.Released;
        public Button i() => Button.Released;
        public Button j() => Button.Released;
        public Button k() => Button.Released;
    }

    public sealed class State
    {
        public bool cev() => false;
        public Buttons cew() => new Buttons();
        public Buttons cex() => new Buttons();
    }

    public static State a(ak player) => new State();
}
