using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

[Collection("FrontEnd")]
public class FrontEndServiceTests
{
    private readonly ITestOutputHelper output;
    public FrontEndServiceTests(ITestOutputHelper output) { this.output = output; }

    // Keys added to [General] of the copied CONFIG\RalveRix.ini.
    private static void General(string folder, params string[] lines)
    {
        string ini = Path.Combine(folder, "CONFIG", "RalveRix.ini");
        File.WriteAllText(ini, File.ReadAllText(ini).Replace("[General]\r\n", "[General]\r\n" + string.Join("\r\n", lines) + "\r\n"));
    }

    // The selected row carries the command of a menu entry (as BuildMenu's rows do) and Enter confirms it.
    private static void Choose(FrontEndFixture fe, string command)
    {
        fe.Form.Invoke((Action)(() => { GameList.i[AppState.ol].p = command; GameList.i[AppState.ol].d = command; }));
        fe.Key(Keys.Enter, 30);
    }

    [Fact]
    public void Explore()
    {
        using (var fe = FrontEndFixture.Start())
        {
            fe.Key(Keys.Down); fe.Key(Keys.Enter, 30);
            output.WriteLine(string.Join("\n", fe.Rows) + "\nsy=" + AppState.sy);
            Choose(fe, "-|-THEMEPICKER-|-");
            output.WriteLine(string.Join("\n", fe.Rows) + "\nsy=" + AppState.sy);
            fe.Key(Keys.Down); fe.Key(Keys.Enter, 60);
            output.WriteLine(string.Join("\n", fe.Rows) + "\nsy=" + AppState.sy);
            output.WriteLine(File.ReadAllText(Path.Combine(fe.AppFolder, "CONFIG", "RalveRix.ini")));
            output.WriteLine(fe.Log);
        }
    }
}
