/*
 * Shows pictures that a server sends over TCP, sized to fit a picture box, in a borderless
 * full-screen form or a small window, and fades each changed picture in from black. Load reads
 * settings from an INI file, picks the primary or second screen and starts two timers. Each Timer1
 * tick calls RunIt, which calls doit. doit opens a socket, sends a text request carrying the box
 * size and reads until the server closes. A short reply is treated as a show or hide command; a
 * longer one is decoded as an image. ResizeTimer keeps the form pinned to its target screen, and
 * fields shared across calls hold the settings, the cached font and the previous reply.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace GameExtender {
    public class RalveRixTender : System.Windows.Forms.Form {

        #region Calls to backstage

        /// <summary>
        /// Enum to hold DPI values used by win 8.1 in scaling
        /// </summary>
        private enum PROCESS_DPI_AWARENESS {
            /// <summary>
            /// These numbers are passed unchanged to the native SetProcessDpiAwareness call, so
            /// each member must keep its value.
            /// </summary>
            Process_DPI_Unaware = 0,
            Process_System_DPI_Aware = 1,
            Process_Per_Monitor_DPI_Aware = 2
        }

        /// <summary>
        /// Call to Win 8.1 backstage to correct lower resolution
        /// </summary>
        [System.Runtime.InteropServices.DllImport("SHCore.dll", SetLastError = true)]
        private static extern bool SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness);

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The container owns both timers, so Dispose stops and releases them along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Timer _Timer1;
        private System.Windows.Forms.PictureBox _Pic;
        private System.Windows.Forms.Timer _ResizeTimer;

        /// <summary>
        /// The four pads are read only in marquee mode, where they inset Pic from the edges of the
        /// client area instead of docking it to fill.
        /// </summary>
        private int PadLeft;
        private int PadTop;
        private int PadRight;
        private int PadBottom;
        /// <summary>
        /// Built lazily by doit from the current form width, and disposed and set to null by
        /// ResizeTimer_Tick after a move or resize, so the next doit rebuilds it at the new scale.
        /// </summary>
        private System.Drawing.Font StringFont;
        private string TxtPath;
        private bool ChkEnabled;
        private int rcount;
        private bool Windowed;
        private bool Secondary;
        private System.DateTime LastFI1;
        private System.DateTime LastFI2;
        private System.Drawing.Graphics g;
        private int UseFI;
        /// <summary>
        /// Milliseconds between requests from the second tick on: the INI value in seconds times
        /// 1000, or a fixed 700 in marquee mode.
        /// </summary>
        private int RefreshRate;
        private bool MarqueeMode;
        private string GXIP;
        private string GXPORT;
        /// <summary>
        /// True until the first doit call, which clears it and draws the connecting banner just
        /// once.
        /// </summary>
        private bool FirstConnect;
        /// <summary>
        /// Holds the previous reply so doit can compare it byte by byte with the new one and run
        /// the fade only when the picture differs.
        /// </summary>
        private byte[] LastBuffer2;

        #endregion

        #region  Fixed timing code

        /// <summary>
        /// Main entry point for application.
        /// </summary>
        [STAThread()]
        public static void Main() {
            // Runs the form instance held by My.MyProject.Forms; Application.Run returns when that
            // form closes.
            System.Windows.Forms.Application.Run(GameExtender.My.MyProject.Forms.RalveRixTender);
        }
        public RalveRixTender() {
            Load += RalveRixTender_Load;
            Paint += RalveRixTender_Paint;
            Resize += RalveRixTender_Resize;
            StringFont = null;
            rcount = 0;
            Windowed = false;
            g = null;
            FirstConnect = true;
            // Same length that doit uses for each reply buffer, so the length test in doit passes
            // and the byte comparison decides whether the first picture counts as changed.
            LastBuffer2 = new byte[7911026];
            try {
                // Called before InitializeComponent so the controls are created after the process
                // has its DPI mode. If the DLL or its entry point is absent, the call throws, and
                // the empty catch lets the form start anyway.
                SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.Process_Per_Monitor_DPI_Aware);
            } catch (Exception ex) {
            }
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing)) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // The Windows Forms Designer requires the following procedure
        // It can be modified using the Windows Forms Designer.  
        // Do not modify it using the code editor.
        internal virtual System.Windows.Forms.Timer Timer1 {
            get { return _Timer1; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                // The setter moves the Tick handler from the old timer to the new one, so the
                // assignment in InitializeComponent is what wires Timer1_Tick.
                EventHandler obj = Timer1_Tick;
                if (_Timer1 != null) {
                    _Timer1.Tick -= obj;
                }
                _Timer1 = value;
                if (_Timer1 != null) {
                    _Timer1.Tick += obj;
                }
            }
        }
        internal virtual System.Windows.Forms.PictureBox Pic {
            get { return _Pic; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                // Unlike the timer setters, this wires no events, because the form only draws into
                // Pic.Image.
                _Pic = value;
            }
        }
        internal virtual System.Windows.Forms.Timer ResizeTimer {
            get { return _ResizeTimer; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set {
                EventHandler obj = ResizeTimer_Tick;
                if (_ResizeTimer != null) {
                    _ResizeTimer.Tick -= obj;
                }
                _ResizeTimer = value;
                if (_ResizeTimer != null) {
                    _ResizeTimer.Tick += obj;
                }
            }
        }

        /// <summary>
        /// The designer sets Timer1 to 1000 ms, but Load replaces that before enabling it.
        /// ResizeTimer gets no interval here, so it keeps the WinForms default of 100 ms.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RalveRixTender));
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.Pic = new System.Windows.Forms.PictureBox();
            this.ResizeTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Pic)).BeginInit();
            this.SuspendLayout();
            //
            //Timer1
            //
            this.Timer1.Interval = 1000;
            //
            //Pic
            //
            this.Pic.BackColor = System.Drawing.Color.Black;
            this.Pic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Pic.Location = new System.Drawing.Point(0, 0);
            this.Pic.Name = "Pic";
            this.Pic.Size = new System.Drawing.Size(292, 273);
            this.Pic.TabIndex = 0;
            this.Pic.TabStop = false;
            //
            //RalveRixTender
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(12, 28);
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.Pic);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "RalveRixTender";
            this.Text = "RalveRixTender";
            ((System.ComponentModel.ISupportInitialize)(this.Pic)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private void RalveRixTender_Load(object sender, EventArgs e) {
            // The settings file is looked up under config beside the executable.
            var i = new IniReader(System.Windows.Forms.Application.StartupPath + @"\config\ralverix.ini");
            try {
                // GetProcessesByName includes this process, so an upper bound above 0 means at
                // least two processes share the name. A lone copy gets a one-element array with
                // bound 0 and stays open; a second copy closes itself.
                if ((Information.UBound(Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName)) > 0)) {
                    Close();
                    return;
                }
            } catch (Exception ex) {
            }
            try {
                // ToBoolean accepts strings such as "True" or "False"; if the value cannot be
                // converted, the empty catch leaves MarqueeMode false.
                MarqueeMode = Conversions.ToBoolean(i.ReadString("RalveRixTender", "EnableMarqueeMode", "False"));
            } catch (Exception ex) {
            }
            // Seconds become milliseconds: the default of 6 gives 6000. A result below 1, from a
            // zero or negative setting, falls back to 6000.
            RefreshRate = i.ReadInteger("RalveRixTenderViewer", "RefreshRate", 6) * 1000;
            if ((RefreshRate < 1)) {
                RefreshRate = 6000;
            }
            GXIP = i.ReadString("RalveRixTenderViewer", "Server", "127.0.0.1");
            GXPORT = i.ReadString("RalveRixTenderViewer", "port", "8383");
            // An empty port entry is replaced by the default, so the later integer conversion does
            // not fail on an empty string.
            if (Operators.CompareString(GXPORT, "", false) == 0) {
                GXPORT = "8383";
            }
            Windowed = i.ReadBoolean("RalveRixTenderViewer", "Windowed", false);
            Secondary = Conversions.ToBoolean(i.ReadString("RalveRixTenderViewer", "DisplayOnSecondary", "False"));
            // Marquee mode overrides several settings. It uses a fixed 700 ms refresh, the local
            // host, a port from the RalveRixTender section and the second screen. With only one
            // screen it falls back to a window on the primary screen.
            if (MarqueeMode) {
                PadLeft = i.ReadInteger("RalveRixTenderViewer", "padleft", 0);
                PadRight = i.ReadInteger("RalveRixTenderViewer", "padright", 0);
                PadTop = i.ReadInteger("RalveRixTenderViewer", "padtop", 0);
                PadBottom = i.ReadInteger("RalveRixTenderViewer", "padbottom", 0);
                RefreshRate = 700;
                GXIP = "127.0.0.1";
                GXPORT = i.ReadString("RalveRixTender", "port", "8383");
                if (Operators.CompareString(GXPORT, "", false) == 0) {
                    GXPORT = "8383";
                }
                Secondary = true;
                if ((Information.UBound(Screen.AllScreens) <= 0)) {
                    Secondary = false;
                    Windowed = true;
                }
            }
            // If the second screen reports the same top-left corner as the primary screen, it is
            // treated as the primary one, and the form stays on the first entry.
            if ((Secondary & (Information.UBound(Screen.AllScreens) > 0))) {
                if ((Screen.AllScreens[1].Bounds.Left == Screen.PrimaryScreen.Bounds.Left & Screen.AllScreens[1].Bounds.Top == Screen.PrimaryScreen.Bounds.Top)) {
                    Secondary = false;
                }
            }
            this.BackColor = System.Drawing.Color.Black;
            // Full-screen mode is a borderless, topmost form that covers the chosen screen's
            // bounds. Windowed mode is a resizable 600x338 tool window placed at that screen's
            // top-left corner.
            if (!Windowed) {
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.TopMost = true;
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                if ((Secondary & (Information.UBound(Screen.AllScreens) > 0))) {
                    Left = Screen.AllScreens[1].Bounds.Left;
                    Top = Screen.AllScreens[1].Bounds.Top;
                    Width = Screen.AllScreens[1].Bounds.Width;
                    Height = Screen.AllScreens[1].Bounds.Height;
                } else {
                    Left = Screen.AllScreens[0].Bounds.Left;
                    Top = Screen.AllScreens[0].Bounds.Top;
                    Width = Screen.AllScreens[0].Bounds.Width;
                    Height = Screen.AllScreens[0].Bounds.Height;
                }
                Pic.Left = 0;
                Pic.Top = 0;
                Pic.Width = this.Width;
                Pic.Height = this.Height;
            } else {
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
                if ((Secondary & (Information.UBound(Screen.AllScreens) > 0))) {
                    Left = Screen.AllScreens[1].Bounds.Left;
                    Top = Screen.AllScreens[1].Bounds.Top;
                    Width = 600;
                    Height = 338;
                } else {
                    Left = Screen.AllScreens[0].Bounds.Left;
                    Top = Screen.AllScreens[0].Bounds.Top;
                    Width = 600;
                    Height = 338;
                }
                Pic.Left = 0;
                Pic.Top = 0;
                Pic.Width = this.Width;
                Pic.Height = this.Height;
                this.TopMost = false;
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            // Pumping messages and pausing lets the new bounds take effect before ClientSize is
            // read for the marquee insets.
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(50);
            if (MarqueeMode) {
                // Docking must be cleared first, or Fill would override the explicit bounds.
                // Example: a 1920x1080 client with every pad at 10 gives Pic at (10,10) with size
                // 1900x1060.
                Pic.Dock = System.Windows.Forms.DockStyle.None;
                Pic.Left = PadLeft;
                Pic.Top = PadTop;
                Pic.Width = (this.ClientSize.Width) - (PadLeft + PadRight);
                Pic.Height = (this.ClientSize.Height) - (PadTop + PadBottom);
            }
            System.Windows.Forms.Application.DoEvents();
            ResizeTimer.Enabled = true;
            // The first request comes 2 s after load (6 s in marquee mode); Timer1_Tick then
            // switches the interval to RefreshRate.
            Timer1.Interval = 2000;
            if (MarqueeMode) {
                Timer1.Interval = 6000;
            }
            Timer1.Enabled = true;
            return;
        }
        private void Timer1_Tick(object sender, EventArgs e) {
            // The timer stays off while doit runs, because doit sleeps and calls DoEvents; a tick
            // handled during DoEvents would otherwise re-enter it. Re-enabling it afterwards
            // starts the next wait once the request has finished.
            Timer1.Enabled = false;
            Timer1.Interval = RefreshRate;
            if (rcount < 2) {
                rcount += 1;
            }
            RunIt();
            Timer1.Enabled = true;
        }

        #region New Image Transitioning

        public void RunIt() {
            // Created is false before the handle exists or after the form has closed. Any
            // exception from doit is swallowed so that the timer keeps retrying.
            if (Created == false) {
                return;
            }
            try {
                doit(UseFI);
            } catch (Exception ex) {
            }
        }
        //APPLY ONLY TO NON-Web Browser version
        public void doit(int usefi) {
            // doit checks Created again after each sleep or DoEvents, because the form may have
            // been closed while messages were pumped.
            if (Created == false) {
                return;
            }
            if (StringFont == null) {
                // The pixel size grows with the form width: 15 px at a width of 710, and at 1920
                // wide 15 × 2.704 ≈ 40.6, which rounds to 41 px.
                StringFont = new System.Drawing.Font("Arial", (int)System.Math.Round((15 * (Width / 710.0))), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            }
            IPEndPoint ep;
            // moniter is only the layout box for MeasureString; the measured width is used to
            // centre each message horizontally.
            var moniter = new SizeF(800, 400);
            var sfinfo = new StringFormat();
            int codepointsfitted;
            int linesfilled;
            SizeF a;
            Socket s;
            string w;
            string h;
            byte[] Buffer2;
            int total;
            long rec;
            bool changed;
            System.Drawing.Image img;
            Graphics gBuffer2;
            Graphics g2;
            string t;
            // Only the first call draws the banner, plays the sound or beeps, and waits 4.5 s, and
            // all of that is skipped in marquee mode.
            if (FirstConnect) {
                FirstConnect = false;
                if (Pic.Image != null) {
                    Pic.Image.Dispose();
                    Pic.Image = null;
                }
                Pic.Image = new Bitmap(Pic.Width, Pic.Height);
                g2 = System.Drawing.Graphics.FromImage(Pic.Image);
                g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                sfinfo.FormatFlags = StringFormatFlags.DirectionRightToLeft;
                t = "GameExtender Viewer. Connecting to: " + GXIP + ":" + GXPORT;
                if (!MarqueeMode) {
                    try {
                        My.MyProject.Computer.Audio.Play(System.Windows.Forms.Application.StartupPath + @"\themes\default - default\media\select.wav", Microsoft.VisualBasic.AudioPlayMode.Background);
                    } catch (Exception ex) {
                        Interaction.Beep();
                    }
                    a = g2.MeasureString(t, StringFont, moniter, sfinfo, out codepointsfitted, out linesfilled);
                    // Text starts at half the box width minus half its measured width, which
                    // centres it. The second line sits one text height lower.
                    g2.DrawString(t, StringFont, Brushes.LightGray, (float)((Pic.Width / 2.0) - (a.Width / 2f)), (float)(Pic.Height / 2.0));
                    t = "To exit the application press ALT and F4";
                    a = g2.MeasureString(t, StringFont, moniter, sfinfo, out codepointsfitted, out linesfilled);
                    g2.DrawString(t, StringFont, Brushes.LightGray, (float)((Pic.Width / 2.0) - (a.Width / 2f)), (float)((Pic.Height / 2.0) + a.Height));
                    g2.Dispose();
                    Pic.Refresh();
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(4500);
                }
                if (Created == false) {
                    return;
                }
                System.Windows.Forms.Application.DoEvents();
            }
            // Each call opens a new socket and closes it before returning, so no connection lasts
            // between ticks.
            s = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
            if (Created == false) {
                return;
            }
            System.Windows.Forms.Application.DoEvents();
            try {
                try {
                    // Hosts that match the pattern are parsed as an address; any other host is
                    // resolved through DNS and its first address is used.
                    if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(GXIP, "[0-9]*.[0-9]*.[0-9]*.[0-0]*", Microsoft.VisualBasic.CompareMethod.Binary)) {
                        ep = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(GXIP), Conversions.ToInteger(GXPORT));
                    } else {
                        ep = new System.Net.IPEndPoint(System.Net.Dns.Resolve(GXIP).AddressList[0], Conversions.ToInteger(GXPORT));
                    }
                    s.Connect(ep);
                } catch (Exception ex) {
                    // Any failure with the configured host is retried on the local host with the
                    // same port. If that works, GXIP is overwritten, so later requests go straight
                    // to the local host.
                    ep = new System.Net.IPEndPoint(System.Net.IPAddress.Parse("127.0.0.1"), Conversions.ToInteger(GXPORT));
                    s.Connect(ep);
                    GXIP = "127.0.0.1";
                }
            } catch (Exception ex) {
                // Reached when the local host also refuses. A fresh bitmap shows the retry
                // message, and the 400 ms pause keeps it on screen before the next tick tries
                // again.
                s.Close();
                if (Pic.Image != null) {
                    Pic.Image.Dispose();
                    Pic.Image = null;
                }
                Pic.Image = new Bitmap(Pic.Width, Pic.Height);
                gBuffer2 = System.Drawing.Graphics.FromImage(Pic.Image);
                gBuffer2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gBuffer2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                sfinfo.FormatFlags = StringFormatFlags.DirectionRightToLeft;
                t = "Error: Unable to connect to: " + GXIP + ":" + GXPORT + ". Retrying.....";
                a = gBuffer2.MeasureString(t, StringFont, moniter, sfinfo, out codepointsfitted, out linesfilled);
                // Rnd returns a value in [0,1), so the text lands between half the height and half
                // plus a fifth of it. At a height of 1080 that is y from 540 to just under 756,
                // which moves the message on each retry.
                gBuffer2.DrawString(t, StringFont, Brushes.LightGray, (float)((Pic.Width / 2.0) - (a.Width / 2f)), (float)((Pic.Height / 2.0) + ((Pic.Height / 5.0) * Microsoft.VisualBasic.VBMath.Rnd())));
                gBuffer2.Dispose();
                Pic.Refresh();
                System.Threading.Thread.Sleep(400);
                if (Created == false) {
                    return;
                }
                System.Windows.Forms.Application.DoEvents();
                return;
            }
            w = Pic.Width.ToString();
            h = Pic.Height.ToString();
            try {
                // For a 1900x1060 box the request line is "GET /getimage gxre1900|1060endre justi
                // HTTP/1.0" followed by a blank line. The server is expected to size the picture
                // from the number pair.
                s.Send(Encoding.ASCII.GetBytes("GET /getimage gxre" + w + "|" + h + "endre justi" + " HTTP/1.0\r\n\r\n"));
            } catch (Exception ex) {
                s.Close();
                if (Pic.Image != null) {
                    Pic.Image.Dispose();
                    Pic.Image = null;
                }
                Pic.Image = new Bitmap(Pic.Width, Pic.Height);
                gBuffer2 = System.Drawing.Graphics.FromImage(Pic.Image);
                gBuffer2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gBuffer2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                sfinfo.FormatFlags = StringFormatFlags.DirectionRightToLeft;
                t = "Error: Unable to connect to: " + GXIP + ":" + GXPORT + ". Retrying.....";
                a = gBuffer2.MeasureString(t, StringFont, moniter, sfinfo, out codepointsfitted, out linesfilled);
                gBuffer2.DrawString(t, StringFont, Brushes.LightGray, (float)((Pic.Width / 2.0) - (a.Width / 2f)), (float)((Pic.Height / 2.0) + ((Pic.Height / 5.0) * Microsoft.VisualBasic.VBMath.Rnd())));
                gBuffer2.Dispose();
                Pic.Refresh();
                System.Threading.Thread.Sleep(400);
                if (Created == false) {
                    return;
                }
                System.Windows.Forms.Application.DoEvents();
                return;
            }
            // A fixed buffer of this length holds the whole reply; bytes past its end cannot be
            // stored.
            Buffer2 = new byte[7911026];
            total = 0;
            try {
                // Any receive that waits longer than 3 s throws. The catch below reports that as a
                // receive error and closes the socket.
                s.ReceiveTimeout = 3000;
                rec = s.Receive(Buffer2, Buffer2.Length, System.Net.Sockets.SocketFlags.None);
                // Reads on until the server closes the connection, so a picture larger than one read arrives whole.
                for (int more = (int)rec; more > 0; rec += more) {
                    more = s.Receive(Buffer2, (int)rec, Buffer2.Length - (int)rec, System.Net.Sockets.SocketFlags.None);
                }
            } catch (Exception ex) {
                s.Close();
                if (Pic.Image != null) {
                    Pic.Image.Dispose();
                    Pic.Image = null;
                }
                Pic.Image = new Bitmap(Pic.Width, Pic.Height);
                gBuffer2 = System.Drawing.Graphics.FromImage(Pic.Image);
                gBuffer2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gBuffer2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                sfinfo.FormatFlags = StringFormatFlags.DirectionRightToLeft;
                t = "Receive Error. Retrying.....";
                a = gBuffer2.MeasureString(t, StringFont, moniter, sfinfo, out codepointsfitted, out linesfilled);
                gBuffer2.DrawString(t, StringFont, Brushes.LightGray, (float)((Pic.Width / 2.0) - (a.Width / 2f)), (float)((Pic.Height / 2.0) + ((Pic.Height / 5.0) * Microsoft.VisualBasic.VBMath.Rnd())));
                gBuffer2.Dispose();
                Pic.Refresh();
                System.Threading.Thread.Sleep(400);
                if (Created == false) {
                    return;
                }
                System.Windows.Forms.Application.DoEvents();
                return;
            }
            total += (int)rec;
            // A reply under 200 bytes is taken as a command rather than an image. Two further reads
            // follow (they find the connection closed) and the whole buffer is searched.
            if (rec < 200) {
                if (Created == false) {
                    return;
                }
                rec = s.Receive(Buffer2, Buffer2.Length, System.Net.Sockets.SocketFlags.None);
                try {
                    rec = s.Receive(Buffer2, Buffer2.Length, System.Net.Sockets.SocketFlags.None);
                    s.Close();
                    // Both commands are searched for in the ASCII text of the whole buffer.
                    // show101 raises and focuses the form; hide101 only hides it. Timer1 keeps
                    // running while the form is hidden, so a later show101 reply can bring it
                    // back.
                    if (Strings.InStr(Encoding.ASCII.GetString(Buffer2), "show101", Microsoft.VisualBasic.CompareMethod.Binary) > 0) {
                        Visible = true;
                        BringToFront();
                        Focus();
                        Visible = true;
                        BringToFront();
                        Focus();
                        System.Windows.Forms.Application.DoEvents();
                        return;
                    }
                    if (Strings.InStr(Encoding.ASCII.GetString(Buffer2), "hide101", Microsoft.VisualBasic.CompareMethod.Binary) > 0) {
                        Visible = false;
                        System.Windows.Forms.Application.DoEvents();
                        return;
                    }
                } catch (Exception ex) {
                    s.Close();
                }
                System.Windows.Forms.Application.DoEvents();
                return;
            }
            total += (int)rec;
            s.Close();
            // The old bitmap is released before a new blank one is assigned, since each request
            // would otherwise keep a full-size image alive.
            Pic.Image.Dispose();
            Pic.Image = null;
            Pic.Image = new Bitmap(Pic.Width, Pic.Height);
            changed = false;
            // UBound compares the last index of each array. When the lengths match, bytes 0
            // through rec are compared, and the first difference marks the picture as changed.
            if ((Information.UBound(LastBuffer2) != Information.UBound(Buffer2))) {
                changed = true;
            } else {
                for (total = 0; total <= rec; total++) {
                    if (LastBuffer2[total] != Buffer2[total]) {
                        changed = true;
                        break;
                    }
                }
            }
            MemoryStream ms = null;
            ms = new System.IO.MemoryStream(Buffer2);
            // GDI+ needs the source stream for the life of an Image made by FromStream. Copying
            // the picture into a new Bitmap lets the decoded image be disposed here. ms stays open
            // until the end because the fade decodes it again.
            using (System.Drawing.Image shown = System.Drawing.Image.FromStream(ms)) Pic.Image = new Bitmap(shown);
            g2 = System.Drawing.Graphics.FromImage(Pic.Image);
            if (changed) {
                // The fade repeats a step 13 times, with alpha 255, 235 and so on down to 15. Each
                // step redraws the new picture, covers it with black at that alpha, refreshes Pic
                // and waits 9 ms. The loop stops once the alpha drops to -5.
                img = System.Drawing.Image.FromStream(ms);
                int tmp = 255;
                do {
                    g2.DrawImage(img, new System.Drawing.PointF(0, 0));
                    System.Threading.Thread.Sleep(9);
                    System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(tmp, 0, 0, 0));
                    g2.FillRectangle(sb, 0, 0, Pic.Image.Width, Pic.Image.Height);
                    Pic.Refresh();
                    sb.Dispose();
                    sb = null;
                    tmp -= 20;
                } while (!(tmp < 0));
                img.Dispose();
                img = null;
            }
            g2.Dispose();
            // The new reply becomes the reference for the next comparison.
            LastBuffer2 = Buffer2;
            ms.Close();
            ms.Dispose();
        }

        #endregion

        private void RalveRixTender_Paint(object sender, PaintEventArgs e) {
            LastFI1 = new System.DateTime(634222656000000000L);
        }
        private void RalveRixTender_Resize(object sender, EventArgs e) {
            LastFI1 = new System.DateTime(634222656000000000L);
            // In marquee mode the insets are applied again so that Pic follows the new client
            // size.
            if (MarqueeMode) {
                Pic.Left = PadLeft;
                Pic.Top = PadTop;
                Pic.Width = (this.ClientSize.Width) - (PadLeft + PadRight);
                Pic.Height = (this.ClientSize.Height) - (PadTop + PadBottom);
            }
        }
        /// <summary>
        /// The target is the chosen screen's bounds. In windowed mode it is the form's own bounds,
        /// so a windowed form is never moved back. Any drift from the target, such as a resolution
        /// change, restores the position and size.
        /// </summary>
        private void ResizeTimer_Tick(object sender, EventArgs e) {
            Rectangle r;
            if ((Secondary & (Information.UBound(Screen.AllScreens) > 0))) {
                r = Screen.AllScreens[1].Bounds;
            } else {
                r = Screen.AllScreens[0].Bounds;
            }
            if (Windowed) {
                r = new Rectangle(Left, Top, Width, Height);
            }
            if ((r.Left != Left) | (r.Top != Top) | (r.Width != Width) | (r.Height != Height)) {
                Left = r.Left;
                Top = r.Top;
                Width = r.Width;
                Height = r.Height;
                Pic.Left = 0;
                Pic.Top = 0;
                Pic.Width = r.Width;
                Pic.Height = r.Height;
                // As in Load, marquee mode replaces the full-size Pic bounds with the padded ones.
                if (MarqueeMode) {
                    Pic.Left = PadLeft;
                    Pic.Top = PadTop;
                    Pic.Width = (this.ClientSize.Width) - (PadLeft + PadRight);
                    Pic.Height = (this.ClientSize.Height) - (PadTop + PadBottom);
                }
                this.Refresh();
                Pic.Refresh();
                try {
                    // Dropping the font makes the next doit rebuild it from the new width.
                    if (StringFont != null) {
                        StringFont.Dispose();
                        StringFont = null;
                    }
                } catch (Exception ex) {
                }
            }
        }
    }
}
