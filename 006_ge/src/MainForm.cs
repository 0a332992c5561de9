/*
 * Starts the program from its command line and sets up the main window's initial state. Main first
 * reshapes the raw argument array through repeated passes that close empty gaps and join an entry
 * with the one after it around "-" and "=". It then reads the entries as switches, writing results
 * into static holders such as AppState, RuntimeFlags, RuntimeFlags2, ProcessLauncher, MediaOptions
 * and BackgroundSlots. After parsing it forces a few flags, hands control to Start with the
 * application path, and exits the Windows Forms application when Start returns. The constructor
 * runs the designer setup, attaches the form's own input, focus, drag-and-drop, closing, resize
 * and move events to handler methods, and seeds instance fields, copying several values from
 * AppState, GameList and EmulatorConfig as they stand at that moment.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using SlimDX.Direct3D9;
using System.Data.SQLite;

public partial class MainForm : Form
{
    // Methods
    static MainForm()
    {
        // The static constructor runs once, before Main or any instance first touches MainForm, so
        // these two handle values are set for every later use.
        bdb = new UIntPtr(0x80000002);
        bdc = new UIntPtr(0x80000001);
    }

    /// <summary>
    /// Builds the window, wires the form's events to its handler methods, then gives the instance
    /// fields their starting values.
    /// </summary>
    public MainForm(string a, float @do, int @if)
    {
        // This must run first: the handlers below attach to the form it builds, and Left and Top
        // are read further down only after it has run.
        InitializeComponent();
        // Each handler is attached once here; attaching the same handler again elsewhere would
        // make that event call it twice.
        KeyUp += new KeyEventHandler(dr);
        KeyDown += new KeyEventHandler(ds);
        MouseDown += new MouseEventHandler(du);
        MouseUp += new MouseEventHandler(dv);
        LostFocus += new EventHandler(dw);
        GotFocus += new EventHandler(dx);
        DragDrop += new DragEventHandler(dy);
        FormClosing += new FormClosingEventHandler(dz);
        MouseWheel += new MouseEventHandler(ea);
        MouseMove += new MouseEventHandler(eb);
        Resize += new EventHandler(ec);
        ResizeBegin += new EventHandler(ed);
        ResizeEnd += new EventHandler(ee);
        Move += new EventHandler(ef);
        alb = 0;
        ald = new object();
        ale = "YOUR_API_KEY";
        alg = false;
        alh = 60;
        ali = false;
        alj = false;
        all = new UTF8Encoding(false);
        alo = 0d;
        alp = 0d;
        alq = 0;
        alr = 0;
        als = true;
        alt = 0;
        alv = false;
        alw = null;
        alx = null;
        aly = new PowerModeChangedEventHandler(u);
        alz = true;
        ama = 0;
        amd = 0;
        amg = false;
        amh = false;
        ami = null;
        amj = null;
        amu = false;
        amy = null;
        amz = 0;
        ana = 0;
        anb = 0;
        anc = 0;
        ane = 0;
        anf = false;
        ang = 0;
        ani = null;
        anj = null;
        ank = 0;
        anm = null;
        anq = null;
        ans = null;
        anv = false;
        anw = 0;
        // A 257-element array holds indices 0 to 256; aob below holds 0 to 13500.
        anx = new Rectangle[257];
        any = new Rectangle[257];
        anz = new Rectangle[257];
        aoa = new Rectangle[257];
        aob = new Rectangle[13501];
        aoc = new Rectangle[257];
        aod = new Rectangle[257];
        aog = "";
        aoh = "";
        aoi = false;
        aok = 0;
        aop = false;
        aoq = false;
        aor = false;
        aot = "";
        aou = false;
        aov = false;
        aow = false;
        aoy = new ArrayList();
        aoz = new object();
        apa = new object();
        api = "";
        apj = "";
        apk = "";
        apl = "";
        apm = "";
        apn = "";
        apo = "";
        app = "";
        aqd = false;
        aqs = -1;
        ase = 0;
        asg = null;
        ash = new ArrayList();
        ask = new string[11];
        // asp, and axl further down, start from tick readings taken during construction rather
        // than from zero.
        asp = ReadTickCount();
        ass = 0.2;
        // The screen size is stored in two pairs, ast/asu and asv/asw, which start out equal.
        ast = global::AppState.ScreenWidth;
        asu = global::AppState.ScreenHeight;
        asv = global::AppState.ScreenWidth;
        asw = global::AppState.ScreenHeight;
        asx = 0;
        asy = 0;
        // The form's position as it stands once InitializeComponent has run.
        asz = Left;
        ata = Top;
        atb = false;
        atj = false;
        atk = null;
        atl = null;
        atm = null;
        atp = false;
        atq = false;
        ats = null;
        att = null;
        atu = null;
        aud = "";
        aue = false;
        auf = false;
        aug = "";
        auh = "";
        aui = false;
        auj = false;
        auk = "";
        aul = null;
        aus = "";
        aut = null;
        avh = null;
        avi = null;
        avj = null;
        avk = null;
        avl = null;
        avm = null;
        avn = null;
        avo = null;
        avp = null;
        avq = new ArrayList();
        awf = true;
        awn = null;
        awo = null;
        awp = null;
        awq = null;
        awr = null;
        aws = null;
        axg = null;
        axh = 0;
        axi = "";
        axl = ReadTickCount();
        axm = new object();
        ayz = new AppOptions();
        aza = new ActivityLogger();
        azd = 0;
        aze = false;
        azn = null;
        azp = "";
        azq = false;
        azr = false;
        // These are copied from AppState, GameList and EmulatorConfig at construction; reassigning
        // those static members afterwards does not change these fields.
        azt = global::AppState.ol;
        azu = global::AppState.nk;
        azv = global::AppState.qw;
        azw = global::AppState.qy;
        azx = global::AppState.qx;
        azy = global::AppState.op;
        azz = global::AppState.np;
        baa = global::AppState.oo;
        bab = global::AppState.nq;
        bac = global::AppState.on;
        bad = global::AppState.nr;
        bae = global::AppState.nt;
        baf = global::AppState.nu;
        bag = GameList.q.d;
        // GameList.i is indexed by AppState.ol, so ol must be a valid index when the form is
        // built; the GameList.i[1] reads below need at least two entries.
        bah = GameList.i[global::AppState.ol].p;
        bai = GameList.i[global::AppState.ol].l;
        baj = GameList.i[global::AppState.ol].s;
        bal = GameList.i[global::AppState.ol].t;
        bam = GameList.q.e;
        ban = GameList.i[1].p;
        bao = GameList.i[1].r;
        bap = GameList.i[1].e;
        baq = global::AppState.rl;
        bar = global::AppState.LastMediaType;
        bas = EmulatorConfig.bk;
        bat = global::AppState.tc;
        bau = false;
        bbb = 0;
        bbc = 0;
        bbf = -1;
        bbh = new ArrayList();
        bbl = 1;
        bbn = "";
        bbp = new RectangleF(0f, 0f, 0f, 0f);
        bbq = new RectangleF(0f, 0f, 0f, 0f);
        bbt = "";
        bbu = false;
        bbv = false;
        bbw = null;
        bcj = null;
        // Indices 0 to 513.
        bck = new float[514];
        bcs = null;
        bct = null;
        bcu = null;
        bcv = null;
        bcw = new ArrayList();
        bcx = new ArrayList();
        bcy = new ArrayList();
        bcz = new ArrayList();
        bda = new ArrayList();
        bdp = false;
        bea = true;
        bej = new Dictionary<string, string>();
        bel = "";
        bem = "";
        bep = null;
    }

    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features such
    /// as the drag-and-drop the form subscribes to.
    /// </summary>
    [STAThread]
    public static void Main(string[] a)
    {
        // Any exception from MainForm.a(2) is swallowed, so startup goes on whatever it throws.
        try{
            MainForm.a(2);
        }catch{}
        // With no arguments, all parsing is skipped and the code goes straight to the fixed flag
        // settings and Start.
        if (a.Length > 0)
        {
            // Scans for "-file" and stops at the first match; FileHelper.az gets a[1] by ref, so
            // it may rewrite that entry before it is stored in RuntimeFlags2.h.
            int dkj = StringUtil.bj(a);
            int @do = 0;
            while (@do <= dkj)
            {
                if (StringCompare.a(StringUtil.aj(a[@do]), "-file", false) == 0 && StringUtil.bj(a) >= 1 && FileHelper.az(ref a[1]))
                {
                    RuntimeFlags2.h = a[1];
                    break;
                }
                @do++;
            }
            int @if, ir;
            // Each reshaping pass repeats a count that grows with the square of StringUtil.bj(a):
            // a value of 3 gives 3*3*4 = 36, so 37 sweeps. Repetition is needed because one sweep
            // moves a value only one slot toward the front.
            int @and = StringUtil.bj(a) * StringUtil.bj(a) * 4;
            @if = 0;
            while (@if <= @and)
            {
                int bak = StringUtil.bj(a);
                @do = 0;
                while (@do <= bak)
                {
                    // a[@do + 1] is only touched when StringUtil.bj(a) exceeds @do. Trace with
                    // entries "", "", x: the first sweep gives "", x, ""; the second gives x, "",
                    // "".
                    if (StringCompare.a(StringUtil.ar(a[@do], " ", ""), "", false) == 0 && StringUtil.bj(a) > @do)
                    {
                        a[@do] = a[@do + 1];
                        a[@do + 1] = "";
                    }
                    @do++;
                }
                @if++;
            }
            int cmu = StringUtil.bj(a) * StringUtil.bj(a) * 2;
            @if = 0;
            while (@if <= cmu)
            {
                int cmv = StringUtil.bj(a);
                @do = 0;
                while (@do <= cmv)
                {
                    // An entry that is exactly "-" absorbs a non-empty next entry, so "-", "quick"
                    // becomes "-quick", "".
                    if (StringCompare.a(StringUtil.ar(a[@do], " ", ""), "", false) != 0 && StringUtil.bj(a) > @do && StringCompare.a(a[@do], "-", false) == 0 && StringCompare.a(a[@do + 1], "", false) != 0)
                    {
                        a[@do] = a[@do] + a[@do + 1];
                        a[@do + 1] = "";
                    }
                    @do++;
                }
                @if++;
            }
            // Repeats the gap-closing sweep, because each join above leaves an empty entry behind.
            int cmw = StringUtil.bj(a) * StringUtil.bj(a) * 2;
            @if = 0;
            while (@if <= cmw)
            {
                int cmx = StringUtil.bj(a);
                @do = 0;
                while (@do <= cmx)
                {
                    if (StringCompare.a(StringUtil.ar(a[@do], " ", ""), "", false) == 0 && StringUtil.bj(a) > @do)
                    {
                        a[@do] = a[@do + 1];
                        a[@do + 1] = "";
                    }
                    @do++;
                }
                @if++;
            }
            int cmy = StringUtil.bj(a) * StringUtil.bj(a) * 2;
            @if = 0;
            while (@if <= cmy)
            {
                int cmz = StringUtil.bj(a);
                @do = 0;
                while (@do <= cmz)
                {
                    if (StringCompare.a(StringUtil.ar(a[@do], " ", ""), "", false) != 0)
                    {
                        // If a[0] fails the "*=*" test and a[1] is "=", the three entries join:
                        // "config", "=", "x" become "config=x", "", "". a[@do + 2] is read only
                        // when StringUtil.bj(a) exceeds @do + 1.
                        if (!StringUtil.bv(a[@do], "*=*") && StringUtil.bj(a) > @do)
                        {
                            if (StringCompare.a(a[@do + 1], "=", false) == 0 && StringUtil.bj(a) > @do + 1)
                            {
                                a[@do] = a[@do] + a[@do + 1] + a[@do + 2];
                                a[@do + 1] = "";
                                a[@do + 2] = "";
                            }
                            else if (StringUtil.bv(a[@do + 1], "*=*") && StringUtil.ai(a[@do + 1]) > 1)
                            {
                                a[@do] = a[@do] + a[@do + 1];
                                a[@do + 1] = "";
                            }
                        }
                        else if (StringUtil.bj(a) > @do && StringUtil.ai(a[@do]) > 1 && StringCompare.a(StringUtil.@as(a[@do], 1), "=", false) == 0)
                        {
                            a[@do] = a[@do] + a[@do + 1];
                            a[@do + 1] = "";
                        }
                    }
                    @do++;
                }
                @if++;
            }
            int cna = StringUtil.bj(a) * StringUtil.bj(a) * 2;
            @if = 0;
            while (@if <= cna)
            {
                int cnb = StringUtil.bj(a);
                @do = 0;
                while (@do <= cnb)
                {
                    if (StringCompare.a(StringUtil.ar(a[@do], " ", ""), "", false) == 0 && StringUtil.bj(a) > @do)
                    {
                        // Unlike the single-step sweeps, this shifts every later entry down one
                        // slot and leaves "" at each vacated spot: x, "", y, z becomes x, y, z,
                        // "".
                        int cni = @do + 1;
                        int cnc = StringUtil.bj(a);
                        ir = cni;
                        while (ir <= cnc)
                        {
                            a[ir - 1] = a[ir];
                            a[ir] = "";
                            ir++;
                        }
                    }
                    @do++;
                }
                @if++;
            }
            int cnd = StringUtil.bj(a);
            @do = 0;
            while (@do <= cnd)
            {
                // A -launchgame entry ends parsing: after the inner loop the break skips every
                // later argument, so switches after it are never applied, while those before it
                // already were.
                if (StringUtil.af(StringUtil.aj(StringUtil.ar(a[@do], "\"", "")), "-launchgame") > 0)
                {
                    int cne = StringUtil.bj(a);
                    global::AppState.gx = 0;
                    // AppState.gx is a static field used as the loop index, so after this loop it
                    // holds StringUtil.bj(a) + 1.
                    while (global::AppState.gx <= cne)
                    {
                        if (StringUtil.af(StringUtil.aj(StringUtil.ar(a[global::AppState.gx], "\"", "")), "info:") > 0)
                        {
                            RuntimeFlags.e = true;
                            // Fields split on "|" are read by position: MAME needs up to index 3,
                            // APP up to 4 and EMU up to 5. Fewer fields, or a non-integer where
                            // int.Parse runs, throws, and nothing in Main catches it.
                            string[] cnf = StringUtil.av(StringUtil.ar(a[global::AppState.gx], "\"", ""), "|");
                            RuntimeFlags.f.s = "[" + StringUtil.ay(StringUtil.ak(cnf[1])) + "]";
                            if (StringCompare.a(StringUtil.ak(cnf[1]), "MAME", false) == 0)
                            {
                                RuntimeFlags.f.e = cnf[3];
                                RuntimeFlags.f.d = cnf[2];
                            }
                            else if (StringCompare.a(StringUtil.ak(cnf[1]), "APP", false) == 0)
                            {
                                RuntimeFlags.f.e = cnf[3];
                                RuntimeFlags.f.d = cnf[2];
                                RuntimeFlags.f.u = int.Parse(cnf[4]);
                            }
                            else if (StringCompare.a(StringUtil.ak(cnf[1]), "EMU", false) == 0)
                            {
                                // EMU stores the same parsed field 5 in both u and ac.
                                RuntimeFlags.f.u = int.Parse(cnf[5]);
                                RuntimeFlags.f.ac = int.Parse(cnf[5]);
                                RuntimeFlags.f.p = cnf[4];
                                RuntimeFlags.f.e = cnf[3];
                                RuntimeFlags.f.d = cnf[2];
                            }
                        }
                        global::AppState.gx++;
                    }
                    break;
                }
                else
                {
                    // These are separate ifs, so each entry is tested against every switch. When
                    // switches conflict, the later one wins; -glaunch followed by -simple leaves f
                    // false and i true until the settings after the loop.
                    if (StringUtil.bv(StringUtil.aj(a[@do]), "config=*"))
                    {
                        // Takes element 1 of StringUtil.av's result for "=", so that result must
                        // have at least two elements.
                        global::AppState.jn = StringUtil.ar(StringUtil.ay(StringUtil.av(StringUtil.aj(a[@do]), "=")[1]), "\"", "");
                    }
                    if (StringUtil.bv(StringUtil.aj(a[@do]), "user=*"))
                    {
                        global::AppState.jo = StringUtil.ar(StringUtil.ay(StringUtil.av(StringUtil.aj(a[@do]), "=")[1]), "\"", "");
                    }
                    if (StringCompare.a(StringUtil.aj(a[@do]), "-quick", false) == 0)
                    {
                        global::AppState.jb = true;
                    }
                    if (StringCompare.a(StringUtil.aj(a[@do]), "-glaunch", false) == 0)
                    {
                        RuntimeFlags2.f = true;
                        RuntimeFlags2.i = false;
                    }
                    if (StringCompare.a(StringUtil.aj(a[@do]), "-glaunchmame", false) == 0)
                    {
                        RuntimeFlags2.f = true;
                        RuntimeFlags2.g = true;
                        RuntimeFlags2.i = false;
                    }
                    if (StringCompare.a(StringUtil.aj(a[@do]), "-simple", false) == 0)
                    {
                        RuntimeFlags2.f = false;
                        RuntimeFlags2.i = true;
                    }
                    if (StringCompare.a(StringUtil.aj(a[@do]), "-background", false) == 0)
                    {
                        ProcessLauncher.bpn = true;
                    }

                    // Sets both flags that -background and -dontuploadlist set on their own.
                    if (StringCompare.a(StringUtil.aj(a[@do]), "-backgrounddontuploadlist", false) == 0)
                    {
                        ProcessLauncher.bpp = true;
                        ProcessLauncher.bpn = true;
                    }

                    if (StringCompare.a(StringUtil.aj(a[@do]), "-dontuploadlist", false) == 0)
                    {
                        ProcessLauncher.bpp = true;
                    }

                    if (StringCompare.a(StringUtil.aj(a[@do]), "-mame", false) == 0)
                    {
                        RuntimeFlags2.f = false;
                        RuntimeFlags2.j = true;
                    }

                    if (StringCompare.a(StringUtil.aj(a[@do]), "-artworkdownload", false) == 0)
                    {
                        RuntimeFlags2.k = true;
                        RuntimeFlags2.l = true;
                        global::AppState.jb = true;
                    }

                    if (StringCompare.a(StringUtil.aj(a[@do]), "-dvd", false) == 0)
                    {
                        MediaOptions.s = true;
                        global::AppState.jb = true;
                    }

                    if (StringCompare.a(StringUtil.aj(a[@do]), "-listupdate", false) == 0)
                    {
                        global::AppState.ib = true;
                        global::AppState.jb = true;
                    }

                    if (StringCompare.a(StringUtil.aj(a[@do]), "-createvideos", false) == 0)
                    {
                        BackgroundSlots.e = true;
                    }
                }
                @do++;
            }
        }

        // Whenever f is false after parsing, j is set true; if f is true, j keeps whatever the
        // switches gave it.
        if (!RuntimeFlags2.f)
        {
            RuntimeFlags2.j = true;
        }

        // These run after parsing and override it, so AppState.jb and RuntimeFlags2.i are true
        // when Start runs, even after -glaunch set i to false.
        global::AppState.jb = true;
        RuntimeFlags2.m = true;
        RuntimeFlags2.i = true;

        // The ?? falls back to Application.StartupPath, the executable's folder, only when
        // AppState.AppPath is null.
        Start(global::AppState.AppPath ?? global::System.Windows.Forms.Application.StartupPath);
        // Runs once Start returns and closes any forms still open on the message loop.
        global::System.Windows.Forms.Application.Exit();
    }

    /// <summary>
    /// Returns true for version 6.2 and above: 6.2 and 6.3 pass the first test, 10.0 passes the
    /// second, and 6.1 fails both. The | evaluates both sides, which changes nothing here because
    /// neither side has side effects. Without a compatibility manifest, .NET Framework reports
    /// Windows 8.1 and later as 6.2, which still returns true.
    /// </summary>
    public bool IsWindows8OrLater()
    {
        bool @do = false;
        Version s = Environment.OSVersion.Version;
        if ((s.Major >= 6 && s.Minor >= 2) | (s.Major >= 8))
        {
            @do = true;
        }
        return @do;
    }
}
