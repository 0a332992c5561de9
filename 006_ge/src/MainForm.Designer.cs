public partial class MainForm : global::System.Windows.Forms.Form {
    private void RunWithErrorLogging() {
        try {
            DispatchState(ref azk);
        } catch (global::System.Exception @do) {
            try {
                global::Logger.h(@do.Message);
                global::Logger.h(@do.StackTrace);
            } catch (global::System.Exception) {
            }
        }
        azi = false;
    }
    // The designer part: four timers and the panels drawn over the screen. The readable timer names
    // stand for the same four timers.
    private global::System.Windows.Forms.Timer b, d, e, f;
    private global::System.Windows.Forms.PictureBox g, i, j, StartupImage, updateScreen, updateAnimation;
    private global::System.Windows.Forms.Panel l;
    private global::System.Windows.Forms.Timer timer1 => e;
    private global::System.Windows.Forms.Timer timer2 => d;
    private global::System.Windows.Forms.Timer timer3 => b;
    private global::System.Windows.Forms.Timer timer5 => f;
    private global::System.Windows.Forms.Timer displayTimer => e;
    private global::System.Windows.Forms.Timer mainTimer => d;
    private global::System.Windows.Forms.Timer clockTimer => d;
    private global::System.Windows.Forms.Timer idleTimer => b;
    private global::System.Windows.Forms.Timer inputTimer => f;
    private global::System.Windows.Forms.Timer playlistTimer => f;

    private void InitializeComponent() {
        b = new global::System.Windows.Forms.Timer { Interval = 100 };
        d = new global::System.Windows.Forms.Timer { Interval = 50 };
        e = new global::System.Windows.Forms.Timer { Interval = 1000 };
        f = new global::System.Windows.Forms.Timer { Interval = 500 };
        b.Tick += OnCursorTick;
        d.Tick += OnVolumeFadeTick;
        e.Tick += OnDisplayTick;
        f.Tick += OnPlaybackTick;
        g = new global::System.Windows.Forms.PictureBox { Visible = false };
        i = new global::System.Windows.Forms.PictureBox { Visible = false };
        j = new global::System.Windows.Forms.PictureBox { Visible = false };
        StartupImage = new global::System.Windows.Forms.PictureBox { Visible = false };
        updateScreen = new global::System.Windows.Forms.PictureBox { Visible = false };
        updateAnimation = new global::System.Windows.Forms.PictureBox { Visible = false };
        l = new global::System.Windows.Forms.Panel { Visible = false };
        SuspendLayout();
        Controls.AddRange(new global::System.Windows.Forms.Control[] { g, i, j, StartupImage, updateScreen, updateAnimation, l });
        BackColor = global::System.Drawing.Color.Black;
        ClientSize = new global::System.Drawing.Size(800, 600);
        KeyPreview = true;
        Text = "RalveRix";
        ResumeLayout(false);
    }
}
