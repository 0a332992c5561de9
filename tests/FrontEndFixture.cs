using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Starts the front end (RalveRix, 006) for a test on a temp copy of bin/ and data/, in this process,
/// through MainForm.Main with the given switches, and drives it: keys go to the form's own KeyDown,
/// state is read from AppState/GameList, the drawn picture from the display's back buffer.
/// The front end's state is static, so only one runs at a time: Start waits for the one before to be
/// disposed. Put test classes that use it in [Collection("FrontEnd")].
/// </summary>
public sealed class FrontEndFixture : IDisposable
{
    private static readonly SemaphoreSlim OneAtATime = new SemaphoreSlim(1, 1);
    private readonly Thread thread;
    private Exception failure;

    /// <summary>The temp program folder (AppState.AppPath).</summary>
    public string AppFolder { get; }
    public Form Form { get; private set; }

    // MainForm is reached by name, so this file builds whichever MainForm pieces are in the build.
    private static readonly Type MainForm = typeof(AppState).Assembly.GetType("MainForm");

    /// <summary>Copies bin/ and data/, starts Main with the switches and waits for the main menu.</summary>
    public static FrontEndFixture Start(params string[] args) => Start(null, args);

    /// <summary>As Start; prepare may change the copied files (settings, lists) before the start.</summary>
    public static FrontEndFixture Start(Action<string> prepare, params string[] args)
    {
        OneAtATime.Wait();
        try
        {
            return new FrontEndFixture(prepare, args);
        }
        catch
        {
            OneAtATime.Release();
            throw;
        }
    }

    private FrontEndFixture(Action<string> prepare, string[] args)
    {
        AppFolder = Path.Combine(Path.GetTempPath(), "ralverix-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(AppFolder);
        // CodeBase: where the assembly was built to, even when the test runner shadow-copies it.
        string binFolder = Path.GetDirectoryName(new Uri(typeof(AppState).Assembly.CodeBase).LocalPath);
        string root = binFolder;
        while (!Directory.Exists(Path.Combine(root, "data", "CONFIG")))
            root = Path.GetDirectoryName(root);
        // cp -a keeps the data's case links (config -> CONFIG, ralverix.ini -> RalveRix.ini).
        Run("sh", "-c \"cp -a '" + binFolder + "'/*.* '" + AppFolder + "'/ 2>/dev/null; cp -a '" + Path.Combine(root, "data") + "'/. '" + AppFolder + "'/\"");
        prepare?.Invoke(AppFolder);

        ResetState();
        AppState.AppPath = AppFolder;
        // As RalveRix.exe.config does for the program: the front end's web requests go to this machine.
        System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:8399/", false);
        thread = new Thread(() =>
        {
            try
            {
                MainForm.GetMethod("Main").Invoke(null, new object[] { args });
            }
            catch (TargetInvocationException ex)
            {
                failure = ex.InnerException;
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
        // A start that ends by itself (-artworkdownload) may end before any menu.
        WaitFor(() => MenuShown || !thread.IsAlive, 60);
        Form = Application.OpenForms.Cast<Form>().FirstOrDefault(form => MainForm.IsInstanceOfType(form));
    }

    /// <summary>
    /// True once the window shows a list of rows that takes input: the start's splash is over (oc
    /// jumps to 4900 and on), the menu state is 5 and its fade-in (RuntimeFlags2.t) is complete.
    /// </summary>
    public bool MenuShown => AppState.ListCount > 0 && AppState.oc >= 4900 && AppState.na == 5 && RuntimeFlags2.t == 1.0 && Application.OpenForms.Cast<Form>().Any(form => MainForm.IsInstanceOfType(form) && form.Visible);

    /// <summary>True while a screen is being built (azi: from ChangeScreen until DispatchState, which pumps messages meanwhile, has filled it).</summary>
    public bool Building => (bool)MainForm.GetField("azi", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

    /// <summary>True while the front end's Main has not returned.</summary>
    public bool Running => thread.IsAlive;

    /// <summary>The rows of the shown list (GameList.i[1..oj]), as the list draws them.</summary>
    public string[] Rows
    {
        get
        {
            // Read off the window's thread: the list may be made anew meanwhile, so one array is read, within its bounds.
            GameList.GameEntry[] list = GameList.i;
            return Enumerable.Range(1, Math.Max(0, Math.Min(AppState.ListCount, list.Length - 1))).Select(row => list[row].e ?? "").ToArray();
        }
    }

    /// <summary>The selected row's number and text.</summary>
    public int Selected => AppState.ol;
    public string SelectedRow => GameList.i[AppState.ol].e;

    /// <summary>A key pressed on the window (KeyDown then KeyUp), then a few frames run.</summary>
    public void Key(Keys key, int frames = 10)
    {
        OnUi("OnKeyDown", new KeyEventArgs(key));
        OnUi("OnKeyUp", new KeyEventArgs(key));
        Frames(frames);
    }

    /// <summary>A turn of the mouse wheel on the window (120 = one notch up).</summary>
    public void Wheel(int delta, int frames = 10)
    {
        OnUi("OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta));
        Frames(frames);
    }

    /// <summary>A press and release of a mouse button on the window.</summary>
    public void Click(MouseButtons button, int frames = 10)
    {
        OnUi("OnMouseDown", new MouseEventArgs(button, 1, 10, 10, 0));
        OnUi("OnMouseUp", new MouseEventArgs(button, 1, 10, 10, 0));
        Frames(frames);
    }

    /// <summary>Lets the loop run about the given number of frames (25 ms each, the timers' ticks among them).</summary>
    public void Frames(int count)
    {
        for (int frame = 0; frame < count && Running; frame++)
        {
            Thread.Sleep(25);
            try
            {
                Form.Invoke((Action)(() => { }));
            }
            catch (InvalidOperationException)
            {
                // The window has closed: the front end is ending.
            }
        }
    }

    /// <summary>A copy of the display's back buffer: what the window shows.</summary>
    public Bitmap Screen() => (Bitmap)AppHost.c.aq(true);

    /// <summary>
    /// True when the window shows something light (text, a picture) in the area: a pixel brighter than
    /// level, in the picture the display presented, taken from the X screen.
    /// </summary>
    public bool Shows(Rectangle area, int level = 150)
    {
        bool found = false;
        Form.Invoke((Action)(() =>
        {
            using (var screen = new Bitmap(Form.ClientSize.Width, Form.ClientSize.Height))
            {
                using (Graphics graphics = Graphics.FromImage(screen))
                    graphics.CopyFromScreen(Form.PointToScreen(Point.Empty), Point.Empty, Form.ClientSize);
                for (int x = Math.Max(area.Left, 0); x < Math.Min(area.Right, screen.Width) && !found; x++)
                    for (int y = Math.Max(area.Top, 0); y < Math.Min(area.Bottom, screen.Height) && !found; y++)
                        found = screen.GetPixel(x, y).GetBrightness() * 255 > level;
            }
        }));
        return found;
    }

    /// <summary>Waits for Main to return; the exit code the process would end with.</summary>
    public int WaitForExit(int seconds = 30)
    {
        if (!thread.Join(seconds * 1000))
            throw new TimeoutException("The front end did not exit.");
        if (failure != null)
            throw new Exception("The front end failed", failure);
        return Environment.ExitCode;
    }

    /// <summary>Waits until the condition holds; fails after the given seconds, or when Main ended with an exception.</summary>
    public void WaitFor(Func<bool> condition, int seconds)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            if (failure != null)
                throw new Exception("The front end failed", failure);
            if (clock.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException("The front end did not get there in " + seconds + " s; log:\n" + Log);
            Thread.Sleep(20);
        }
    }

    /// <summary>The front end's log file (LOG\RalveRix.log).</summary>
    public string Log
    {
        get
        {
            string path = Path.Combine(AppFolder, "LOG", "RalveRix.log");
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }
    }

    public void Dispose()
    {
        try
        {
            if (thread.IsAlive)
            {
                AppState.ExitRequested = true;
                thread.Join(30000);
            }
            AppState.AppPath = null;
            // rm -rf: Directory.Delete follows the case links and stops half-way.
            Run("rm", "-rf '" + AppFolder + "'");
        }
        finally
        {
            OneAtATime.Release();
        }
    }

    /// <summary>
    /// Puts every static field of the front end back to its starting value (cleared, then the
    /// type initialisers run again), so that a start sees nothing of the one before.
    /// </summary>
    private static void ResetState()
    {
        Type[] types = typeof(AppState).Assembly.GetTypes().Where(type => type.IsAbstract && type.IsSealed && !type.ContainsGenericParameters
            || type == typeof(DisplayInfo) || type == typeof(AppHost)).ToArray();
        foreach (Type type in types)
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        foreach (Type type in types)
            type.TypeInitializer?.Invoke(null, null);
    }

    private void OnUi(string method, EventArgs args)
    {
        MethodInfo handler = typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
        // Waited for only while the front end runs: a key that ends it (Esc) closes the window before the next call.
        try
        {
            IAsyncResult call = Form.BeginInvoke((Action)(() => handler.Invoke(Form, new object[] { args })));
            while (!call.AsyncWaitHandle.WaitOne(20) && Running)
            {
            }
        }
        catch (InvalidOperationException)
        {
            // The window has closed: the front end is ending.
        }
    }

    private static void Run(string file, string arguments)
    {
        using (Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            process.WaitForExit();
    }
}
