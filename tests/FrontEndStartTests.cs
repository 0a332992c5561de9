using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>The front end's start, its menu navigation and its exit (006 jobs 1, 2 and 23).</summary>
[Collection("FrontEnd")]
public class FrontEndStartTests
{
    [Fact]
    public void StartShowsTheMainMenuFromTheSettings()
    {
        using (var frontEnd = FrontEndFixture.Start("-quick", "-mame"))
        {
            Assert.Equal(8, AppState.sy);
            Assert.Contains(Resources.AppSettings.MenuMame, frontEnd.Rows);
            Assert.True(RuntimeFlags2.j);
            Assert.Equal(800, frontEnd.Screen().Width);
            Assert.Contains("RalveRix started in " + frontEnd.AppFolder, frontEnd.Log);
        }
    }

    [Fact]
    public void ConfigSwitchReadsAnotherSettingsFile()
    {
        using (var frontEnd = FrontEndFixture.Start(folder => File.WriteAllText(Path.Combine(folder, "CONFIG", "other.ini"),
            File.ReadAllText(Path.Combine(folder, "CONFIG", "RalveRix.ini")).Replace("[General]\r\n", "[General]\r\nXRESOLUTION=640\r\nYRESOLUTION=480\r\n")), "config=other.ini", "user=bob"))
        {
            Assert.Equal(640, frontEnd.Screen().Width);
            Assert.Equal("bob", AppState.UserName);
        }
    }

    [Fact]
    public void ArrowsMoveAndEnterOpensTheSubmenu()
    {
        using (var frontEnd = FrontEndFixture.Start())
        {
            Assert.Equal(1, frontEnd.Selected);
            frontEnd.Key(Keys.Down);
            Assert.Equal(2, frontEnd.Selected);
            frontEnd.Key(Keys.Up);
            Assert.Equal(1, frontEnd.Selected);
            string[] mainMenu = frontEnd.Rows;
            frontEnd.Key(Keys.Enter, 40);
            Assert.Equal(8, AppState.sy);
            Assert.Equal(1, AppState.MenuStage);
            Assert.NotEqual(mainMenu, frontEnd.Rows);
        }
    }

    [Fact]
    public void BackReturnsToTheMenuBefore()
    {
        using (var frontEnd = FrontEndFixture.Start())
        {
            frontEnd.Key(Keys.Down);
            string[] mainMenu = frontEnd.Rows;
            frontEnd.Key(Keys.Enter, 40);
            Assert.NotEqual(mainMenu, frontEnd.Rows);
            frontEnd.Key(Keys.Back, 40);
            Assert.Equal(mainMenu, frontEnd.Rows);
            Assert.Equal(2, frontEnd.Selected);
            Assert.Equal(0, AppState.MenuStage);
        }
    }

    [Fact]
    public void MouseWheelMovesAndButtonsOpenAndGoBack()
    {
        using (var frontEnd = FrontEndFixture.Start())
        {
            frontEnd.Wheel(-120);
            Assert.Equal(2, frontEnd.Selected);
            frontEnd.Wheel(-120);
            Assert.Equal("Emulators", frontEnd.SelectedRow);
            string[] mainMenu = frontEnd.Rows;
            frontEnd.Click(MouseButtons.Middle, 40);
            Assert.Equal(2, AppState.MenuStage);
            frontEnd.Click(MouseButtons.Right, 40);
            Assert.Equal(mainMenu, frontEnd.Rows);
            frontEnd.Wheel(120);
            Assert.Equal(2, frontEnd.Selected);
        }
    }

    [Fact]
    public void EscapeExitsWithCodeZero()
    {
        using (var frontEnd = FrontEndFixture.Start())
        {
            frontEnd.Key(Keys.Escape, 0);
            Assert.Equal(0, frontEnd.WaitForExit());
            Assert.Contains("RalveRix exits", frontEnd.Log);
        }
    }
}
