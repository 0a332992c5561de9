using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>The front end's start, its menu navigation and its exit (006).</summary>
[Collection("FrontEnd")]
public class FrontEndStartTests
{
    [Fact]
    public void StartShowsTheMainMenuFromTheSettings()
    {
        using (var frontEnd = FrontEndFixture.Start("-quick", "-mame"))
        {
            Assert.Equal(8, AppState.CurrentScreen);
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
            Assert.Equal(8, AppState.CurrentScreen);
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

    // A left click answers the confirm box: Delete on a MAME game asks, the click excludes the game.
    [Fact]
    public void LeftClickConfirmsTheBox()
    {
        using (var frontEnd = FrontEndFixture.Start())
        {
            frontEnd.Key(Keys.Enter);
            frontEnd.WaitFor(() => AppState.MenuStage == 1 && frontEnd.MenuShown, 20);
            frontEnd.Key(Keys.Enter);
            frontEnd.WaitFor(() => AppState.CurrentScreen == 0 && frontEnd.MenuShown, 20);
            Assert.Equal("pacman", GameList.i[AppState.ol].d);
            // Clicks are taken 380 ms after the box is armed (ResetInputState).
            // The box's text shows in the bottom right corner before it is answered.
            var box = new Rectangle(AppState.ScreenWidth - DisplayInfo.x.cbn.a() - 20, AppState.ScreenHeight - DisplayInfo.x.cbn.b() - 20, DisplayInfo.x.cbn.a(), DisplayInfo.x.cbn.b());
            Assert.False(frontEnd.Shows(box));
            frontEnd.Key(Keys.Delete, 30);
            Assert.True(AppState.gq.a);
            Assert.True(frontEnd.Shows(box));
            frontEnd.Click(MouseButtons.Left);
            frontEnd.WaitFor(() => !AppState.gq.a, 10);
            Assert.Equal(";pacman;", AppOptions2.ad);
        }
    }

    // The page viewer's ENTER bar (bottom right) shows after a click, and a click on it is ENTER there:
    // the view mode steps on and is kept (Internal eBookView). A click elsewhere, or before the bar shows, is not.
    [Fact]
    public void ViewerBarShowsAfterAClickAndAClickOnItIsEnter()
    {
        using (var frontEnd = FrontEndFixture.Start())
        {
            new Bitmap(80, 60).Save(Path.Combine(frontEnd.AppFolder, "DATA", "tmppdf-1.png"));
            frontEnd.Form.Invoke((Action)(() =>
            {
                // The viewer's display textures, which nothing creates yet (README), as the Pictures test makes them.
                DisplayInfo.ao = new ImageFrame(new Bitmap(100, 40), AppHost.c);
                DisplayInfo.al = new ImageFrame(new Bitmap(100, 100), AppHost.c);
                DisplayInfo.es = new fd(AppState.ScreenWidth, AppState.ScreenHeight, AppHost.c);
                frontEnd.Form.GetType().GetMethod("ViewEbook", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frontEnd.Form, new object[] { AppState.AppPath + "\\DATA" });
                // The bar of the 800 x 600 display: x 711 to 768 at y 503 (MainForm.Pointer.cs).
                Cursor.Position = new Point(740, 503);
            }));
            frontEnd.Click(MouseButtons.Left);
            Assert.Equal(0, AppState.ConfigStore.ReadInt("Internal", "eBookView", 0));
            // The bar fades in by 5 a frame, to 255.
            FieldInfo alpha = frontEnd.Form.GetType().GetField("barAlpha", BindingFlags.Instance | BindingFlags.NonPublic);
            frontEnd.WaitFor(() => (int)alpha.GetValue(frontEnd.Form) == 255, 10);
            frontEnd.Click(MouseButtons.Left);
            Assert.Equal(1, AppState.ConfigStore.ReadInt("Internal", "eBookView", 0));
        }
    }

    // -listupdate with the shipped demo MAME: the rebuild is skipped and its request ended, so the menu
    // shows and Esc ends the front end.
    [Fact]
    public void ListUpdateWithTheDemoMameReachesTheMenu()
    {
        using (var frontEnd = FrontEndFixture.Start("-listupdate"))
        {
            Assert.False(AppState.ib);
            frontEnd.Key(Keys.Escape, 0);
            Assert.Equal(0, frontEnd.WaitForExit());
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
