/*
 * Writes a fixed set of registry values under HKEY_LOCAL_MACHINE that register a Media Center
 * extensibility application and a Start Menu entry, which launches an executable placed beside
 * this program. Main does all the work in one pass. It creates the three keys first, then fills
 * the application key, and then the entry key. The entry's AppID equals the GUID at the end of the
 * application key path. The form class holds only designer layout and an empty Load handler.
 */
using System;
using System.Windows.Forms;

namespace EvreTra {

    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    public class Form1 : Form {

        private const string ApplicationId = "{abce8379-f381-47b8-ae3d-ef6ade750501}";
        /// <summary>
        /// The path ends with ApplicationId, so the AppID written under the entry points back to
        /// this key.
        /// </summary>
        private const string ApplicationKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Media Center\\Extensibility\\Applications\\" + ApplicationId;
        private const string StartMenuKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Media Center\\Extensibility\\Categories\\Start Menu";
        /// <summary>
        /// The entry is a child of the Start Menu category key, so Main creates StartMenuKey before
        /// EntryKey.
        /// </summary>
        private const string EntryKey = StartMenuKey + "\\{3de6904a-d9c7-4ef9-b77d-c1216b39161a}";
        private const string Description = "MAME and more games";

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The Load handler is attached before InitializeComponent, and it does nothing.
        /// </summary>
        public Form1() {
            Load += new EventHandler(Form1_Load);
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e) {
        }

        [STAThread]
        public static void Main(string[] CmdArgs) {
            CRegistry registry = new CRegistry();
            CRegistry.RootKey root = CRegistry.RootKey.HKEY_LOCAL_MACHINE;

            registry.CreateKey(root, ApplicationKey);
            registry.CreateKey(root, StartMenuKey);
            registry.CreateKey(root, EntryKey);

            registry.SetValue(root, ApplicationKey, "Title", "RalveRix", false);
            registry.SetValue(root, ApplicationKey, "Description", Description, false);
            registry.SetValue(root, ApplicationKey, "CompanyName", "www.arcade-frontend.example", false);

            // This links the Start Menu entry to the application registered above through their
            // shared GUID.
            registry.SetValue(root, EntryKey, "AppID", ApplicationId, false);
            registry.SetValue(root, EntryKey, "Title", "My Games", false);
            registry.SetValue(root, EntryKey, "subtitle", Description, false);
            registry.SetValue(root, EntryKey, "Description", Description, false);
            // AddIn and URL are stored as empty strings, so Run holds the only launch path
            // written.
            registry.SetValue(root, EntryKey, "AddIn", "", false);

            string executable = "\\ralverix.exe";
            // Only the first argument counts, compared case-insensitively; "LITE" selects the
            // lighter launcher, anything else keeps ralverix.exe.
            if (CmdArgs.Length > 0 && CmdArgs[0].ToLower() == "lite") {
                executable = "\\ralverix_lite.exe";
            }
            // The executable and media folder must sit beside this helper; with StartupPath
            // "C:\Games" this gives "C:\Games\ralverix.exe".
            registry.SetValue(root, EntryKey, "Run", Application.StartupPath + executable, false);

            registry.SetValue(root, EntryKey, "URL", "", false);
            // Thumbnail and image point to the same file in the media subfolder, for example
            // C:\Games\media\RalveRix_Thumb.png.
            registry.SetValue(root, EntryKey, "ThumbnailUrl", Application.StartupPath + "\\media\\RalveRix_Thumb.png", false);
            registry.SetValue(root, EntryKey, "ImageUrl", Application.StartupPath + "\\media\\RalveRix_Thumb.png", false);
            registry.SetValue(root, EntryKey, "CapabilitiesRequired", "DirectX", false);
            // TimeStamp is passed as a boxed integer, while every other value here is a string.
            registry.SetValue(root, EntryKey, "TimeStamp", (object)8999999, false);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing) {
            // The finally block disposes the base Form even if disposing the components throws.
            try {
                if (disposing && components != null) {
                    components.Dispose();
                }
            } finally {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Scaling, size and captions are set between SuspendLayout and ResumeLayout, so layout
        /// runs once at the end.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }
    }
}
