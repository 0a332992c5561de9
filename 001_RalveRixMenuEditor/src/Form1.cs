/*
 * Edits a menu tree kept in CONFIG\CustomMenu.ini, showing it in the TreeView t and writing edits
 * straight back to the ini. Each section (ROOT or MENU_n) holds slots ITEM_1 to ITEM_300 whose
 * values are "type,name[,para[,logo]]" strings, and type -1 marks a submenu whose para n points at
 * section MENU_n. InitialTreeLoad rebuilds the tree through the recursive LoadMenu, which packs
 * each node's ini location into TreeNode.Name; GetItemInfo unpacks it and Getnodeinfo fills the
 * controls. Change handlers rewrite one field of the selected slot and stay silent while
 * GettingInfo is set.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace RalveRixMenuEditor
{
    [DesignerGenerated()]
    public class Form1 : Form
    {
        #region Fields
        /// <summary>
        /// Tree and form sizes recorded at the first non-minimized resize; later resizes grow or
        /// shrink the tree by the form's change from these sizes.
        /// </summary>
        Rectangle OrigTree;
        Rectangle OrigForm;

        TreeView t_type;
        TreeView t_param;
        TreeView t_logo;
        TreeView t_title;

        /// <summary>
        /// The menu file that edits go to; RalveRixIni below is only read, for theme, emulator,
        /// group and application names.
        /// </summary>
        private IniReader Ini;
        private IniReader RalveRixIni;

        /// <summary>
        /// Type whose list DropEmu currently holds, so Getnodeinfo refills it only when the
        /// selected item's type changes; 0 marks the type-1 list, and the starting -1 matches none
        /// of the checked values, so the first fill always happens.
        /// </summary>
        private int LastEmuDropLoad;
        /// <summary>
        /// Decoded location and parsed entry of the selected node, set by Getnodeinfo and read by
        /// the change handlers to find the ini slot to rewrite; the Last pair holds the previous
        /// selection.
        /// </summary>
        private ItemNameInfo SelectedItem_NameInfo;
        private Item SelectedItem_ItemInfo;

        private ItemNameInfo LastSelectedItem_NameInfo;
        private Item LastSelectedItem_ItemInfo;

        /// <summary>
        /// Menu numbers reachable from ROOT, stored as ";n;" tokens such as ";2;;5;", rebuilt by
        /// LoadMenu on each tree load and searched by GetFreeMenuNumber and DeleteDeadMenus.
        /// </summary>
        private string ActiveMenuSections;
        private string PrevMenuSection;

        /// <summary>
        /// Slot that a moved entry now occupies, set by Up and Down; LoadMenu selects the node
        /// found in that slot and then clears Section so no later node matches.
        /// </summary>
        private ItemNameInfo SelectNameItem;
        /// <summary>
        /// True while Getnodeinfo fills the controls, so their change handlers don't write the
        /// values being shown back into the ini.
        /// </summary>
        private bool GettingInfo;
        private CRegistry Reg;
        /// <summary>
        /// Folder of theme logos, or empty when that folder is missing.
        /// </summary>
        private string ThemeLogoPath;

        private IContainer components;
        internal TreeView t;
        internal Button cmdNew;
        internal Button cmdUp;
        internal Button cmDown;
        internal Button cmdDelete;
        internal Button cmdExit;
        internal GroupBox GroupName;
        internal TextBox txtName;
        internal GroupBox GroupType;
        internal ComboBox DropType;
        internal GroupBox GroupProp;
        internal Label Label2;
        internal Label Label1;
        internal ComboBox DropEmu;
        internal Label Label3;
        internal TextBox txtTitle;
        internal Button cmdNewMenu;
        internal CheckBox chkEnable;
        internal ComboBox TxtLogo;
        #endregion
        #region Constructor
        public Form1()
        {
            Load += Form1_Load;
            Resize += Form1_Resize;
            t_type = new TreeView();
            t_param = new TreeView();
            t_logo = new TreeView();
            t_title = new TreeView();

            // Both ini files are looked up in the CONFIG folder under the program's startup
            // folder.
            Ini = new IniReader(Application.StartupPath + @"\CONFIG\CustomMenu.ini");
            RalveRixIni = new IniReader(Application.StartupPath + @"\CONFIG\RalveRix.ini");

            LastEmuDropLoad = -1 ;

            LastSelectedItem_NameInfo = new ItemNameInfo();
            LastSelectedItem_ItemInfo = new Item();

            ActiveMenuSections = "";
            PrevMenuSection = "root";

            GettingInfo = false;
            Reg = new CRegistry();
            ThemeLogoPath = "";
            InitializeComponent();
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            chkEnable.Enabled = true;
            // Turning Checked on raises chkEnable_CheckedChanged, which writes "True" back, so a
            // stored "yes" or "1" is rewritten as "True" once the form opens.
            chkEnable.Checked = IsON(Ini.ReadString("GENERAL", "Enabled", ""));

            try
            {
                // The theme name comes from RalveRix.ini. Images come from the MEDIA folder of the
                // theme named by THEMEIMAGES when that folder exists, otherwise from the theme's
                // own MEDIA folder. The two Default themes are the fallbacks.
                string theme = RalveRixIni.ReadString("General", "Theme", "");
                // An empty Theme setting falls back to the first default theme name.
                if (StringType.StrCmp(theme, "", false) == 0)
                    theme = "Default - Media Center";
                IniReader themeini;
                string basethemepath;
                if (File.Exists(Application.StartupPath + @"\themes\" + theme + @"\theme.ini"))
                {
                    themeini = new IniReader(Application.StartupPath + @"\themes\" + theme + @"\theme.ini");
                    if (StringType.StrCmp(themeini.ReadString("GENERAL", "THEMEIMAGES", ""), "", false) != 0)
                    {
                        if (Directory.Exists(Application.StartupPath + @"\themes\" + themeini.ReadString("GENERAL", "THEMEIMAGES", "") + @"\MEDIA"))
                            basethemepath = @"\themes\" + themeini.ReadString("GENERAL", "THEMEIMAGES", "") + @"\MEDIA\";
                        else
                            basethemepath = @"\themes\" + theme + @"\MEDIA\";
                    }
                    else
                        basethemepath = @"\themes\" + theme + @"\MEDIA\";
                }
                else if (Directory.Exists(Application.StartupPath + @"\themes\" + theme))
                    basethemepath = @"\themes\" + theme + @"\MEDIA\";
                else if (File.Exists(Application.StartupPath + @"\themes\Default - Media Center\theme.ini"))
                {
                    themeini = new IniReader(Application.StartupPath + @"\themes\Default - Media Center\theme.ini");
                    basethemepath = @"\themes\Default - Media Center\MEDIA\";
                }
                else
                {
                    themeini = new IniReader(Application.StartupPath + @"\themes\Default - Default\theme.ini");
                    basethemepath = @"\themes\Default - Default\MEDIA\";
                }
                // When the folder is missing the logo list stays empty, and TxtLogo, a ComboBox
                // that allows typing, still accepts a logo name by hand.
                ThemeLogoPath = Application.StartupPath + basethemepath + @"\logos";
                if (!Directory.Exists(ThemeLogoPath))
                    ThemeLogoPath = "";
                else
                {
                    // incdirs false keeps the search to the logos folder itself; each of the five
                    // patterns is searched separately.
                    var files = GetAllFiles(ThemeLogoPath, "*.*", "*.png;*.avi;*.jpg;*.mpg;*.mpeg", false);
                    foreach (string file in files)
                    {
                        var item = file;
                        // Cuts from the last dot and then drops the folder, so
                        // "...\logos\arcade.png" becomes "arcade", the form in which a logo is
                        // stored in an item's logo field.
                        item = Strings.Mid(item, 1, Strings.InStrRev(item, ".") - 1);
                        item = Path.GetFileName(item);
                        TxtLogo.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Reached even when theme lookup throws, since the catch above ignores the exception.
            InitialTreeLoad();
        }

        /// <summary>
        /// Case-insensitive: "true", "on", "yes" and "1" give true; any other text, including empty
        /// or null, gives false.
        /// </summary>
        public bool IsON(string strng)
        {
            switch (Strings.LCase(strng) ?? "")
            {
                case "true":
                    {
                        return true;
                    }

                case "false":
                    {
                        return false;
                    }

                case "on":
                case "yes":
                case "1":
                    {
                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Rebuilds the tree from the ini. ActiveMenuSections is cleared first because LoadMenu
        /// appends each menu number it reaches, so after the call it lists the menus linked from
        /// ROOT.
        /// </summary>
        public void InitialTreeLoad()
        {
            ActiveMenuSections = "";
            t.Nodes.Clear();
            string MenuTitle = Ini.ReadString("ROOT", "TITLE", "Root");
            string Section = "ROOT";
            int Menu = 0;
            TreeNode n = t.Nodes.Add(MenuTitle);
            // The root is menu 0 in section ROOT; its own slot is recorded as ROOT/ITEM_0, which
            // LoadMenu never reads since its scan starts at ITEM_1.
            LoadMenu(Section, Menu, ref n, "ROOT", 0);
            t.Focus();
            t.Select();
            t.Nodes[0].ExpandAll();
            // Getnodeinfo also covers the case where no node ended up selected, disabling the
            // editing buttons and groups.
            Getnodeinfo();
        }


        /// <summary>
        /// Fills the controls for the selected node and records it as SelectedItem_NameInfo.
        /// Delete, rename, move and logo are enabled only for non-root nodes, whose Menu field is
        /// -1 for items or the menu number for submenus; the root has Menu 0 and keeps only New,
        /// New Menu and the title.
        /// </summary>
        public void Getnodeinfo()
        {
            if (t.SelectedNode == null)
            {
                cmdDelete.Enabled = false;
                cmdNew.Enabled = false;
                cmDown.Enabled = false;
                cmdUp.Enabled = false;
                GroupProp.Enabled = false;
                GroupName.Enabled = false;
                GroupType.Enabled = false;
                return;
            }
            // Set before any control value changes so the change handlers stay silent until the
            // end of this method.
            GettingInfo = true;
            var nameinfo = GetItemInfo(t.SelectedNode);
            cmdDelete.Enabled = false;
            cmdNew.Enabled = true;
            cmDown.Enabled = false;
            cmdUp.Enabled = false;
            GroupProp.Enabled = true;
            GroupName.Enabled = false;
            GroupType.Enabled = false;
            DropEmu.Enabled = false;
            TxtLogo.Enabled = false;

            // New Menu is offered only while one of the menu numbers 1 to 100 is unused.
            if (GetFreeMenuNumber() == -1)
                cmdNewMenu.Enabled = false;
            else
                cmdNewMenu.Enabled = true;
            var item = GetCustomMenuItem(t.SelectedNode);
            if (nameinfo.Menu != 0)
            {
                cmdDelete.Enabled = true;
                TxtLogo.Enabled = true;
                // Submenus have no item type, so the type box stays disabled and keeps its last
                // selection for them.
                if (nameinfo.Type != -1)
                {
                    GroupType.Enabled = true;
                    DropType.SelectedIndex = item.Type;
                }
                GroupName.Enabled = true;
                txtName.Text = t.SelectedNode.Text;
                // Move buttons follow the node's place among its siblings: Up needs a node before
                // it, Down a node after it.
                if (t.SelectedNode.Index > 0)
                    cmdUp.Enabled = true;
                if (t.SelectedNode.Index < t.SelectedNode.Parent.Nodes.Count - 1)
                    cmDown.Enabled = true;
                TxtLogo.Text = item.Logo;
                if (item.Type == 1)
                {
                    DropEmu.Enabled = true;
                    // Type 1 lists 255 emulators named from each Emulator_n section's
                    // StartPageName, or "Emulator n" when that is empty.
                    if (LastEmuDropLoad != 0)
                    {
                        LastEmuDropLoad = 0;
                        DropEmu.Items.Clear();
                        int EmuNo = 1;
                        do
                        {
                            var EmuName = RalveRixIni.ReadString("Emulator_" + EmuNo, "StartPageName", "");
                            if (StringType.StrCmp(EmuName, "", false) == 0)
                                EmuName = "Emulator " + EmuNo;
                            DropEmu.Items.Add(EmuName);
                            ++EmuNo;
                        }
                        while (EmuNo <= 255);
                    }
                    // Para is 1-based: Para 3 selects index 2; Para 0 or a value past the end of
                    // the list leaves the previous selection in place.
                    if (item.Para > 0 & item.Para < DropEmu.Items.Count + 1)
                        DropEmu.SelectedIndex = item.Para - 1;
                }

                // Type 35 lists 60 numbered entries, type 32 lists 30 groups from EmulatorGroup_n,
                // type 47 lists 50 entries, type 2 lists 100 names from ExternalApplications and
                // type 3 lists 50 from HTMLApplications; each uses the same cache check and
                // 1-based Para selection.
                if (item.Type == 35)
                {
                    DropEmu.Enabled = true;
                    if (LastEmuDropLoad != 35)
                    {
                        LastEmuDropLoad = 35;
                        DropEmu.Items.Clear();
                        int GB = 1;
                        do
                        {
                            DropEmu.Items.Add("GameBase System " + GB);
                            ++GB;
                        }
                        while (GB <= 60);
                    }
                    if (item.Para > 0 & item.Para < DropEmu.Items.Count + 1)
                        DropEmu.SelectedIndex = item.Para - 1;
                }

                if (item.Type == 32)
                {
                    DropEmu.Enabled = true;
                    if (LastEmuDropLoad != 32)
                    {
                        LastEmuDropLoad = 32;
                        DropEmu.Items.Clear();
                        int EmuGroupNo = 1;
                        do
                        {
                            var EmuName = RalveRixIni.ReadString("EmulatorGroup_" + EmuGroupNo, "StartPageName", "");
                            if (StringType.StrCmp(EmuName, "", false) == 0)
                                EmuName = "Group " + EmuGroupNo;
                            DropEmu.Items.Add(EmuName);
                            ++EmuGroupNo;
                        }
                        while (EmuGroupNo <= 30);
                    }
                    if (item.Para > 0 & item.Para < DropEmu.Items.Count + 1)
                        DropEmu.SelectedIndex = item.Para - 1;
                }

                if (item.Type == 47)
                {
                    DropEmu.Enabled = true;
                    if (LastEmuDropLoad != 47)
                    {
                        LastEmuDropLoad = 47;
                        DropEmu.Items.Clear();
                        // Without an addins folder the list stays empty, so no Para can be
                        // selected for this type.
                        if (Directory.Exists(Application.StartupPath + @"\addins"))
                        {
                            int addin = 1;
                            do
                            {
                                DropEmu.Items.Add("AddIn " + addin);
                                ++addin;
                            }
                            while (addin <= 50);
                        }
                    }
                    if (item.Para > 0 & item.Para < DropEmu.Items.Count + 1)
                        DropEmu.SelectedIndex = item.Para - 1;
                }

                if (item.Type == 2)
                {
                    DropEmu.Enabled = true;
                    if (LastEmuDropLoad != 2)
                    {
                        LastEmuDropLoad = 2;
                        DropEmu.Items.Clear();
                        int AppNo = 1;
                        do
                        {
                            var AppName = RalveRixIni.ReadString("ExternalApplications", "name_" + AppNo, "");
                            if (StringType.StrCmp(AppName, "", false) == 0)
                                AppName = "Application " + AppNo;
                            DropEmu.Items.Add(AppName);
                            ++AppNo;
                        }
                        while (AppNo <= 100);
                    }
                    if (item.Para > 0 & item.Para < DropEmu.Items.Count + 1)
                        DropEmu.SelectedIndex = item.Para - 1;
                }
                if (item.Type == 3)
                {
                    DropEmu.Enabled = true;
                    if (LastEmuDropLoad != 3)
                    {
                        LastEmuDropLoad = 3;
                        DropEmu.Items.Clear();
                        int AppNo = 1;
                        do
                        {
                            var AppName = RalveRixIni.ReadString("HTMLApplications", "name_" + AppNo, "");
                            if (StringType.StrCmp(AppName, "", false) == 0)
                                AppName = "Web App " + AppNo;
                            DropEmu.Items.Add(AppName);
                            ++AppNo;
                        }
                        while (AppNo <= 50);
                    }
                    if (item.Para > 0 & item.Para < DropEmu.Items.Count + 1)
                        DropEmu.SelectedIndex = item.Para - 1;
                }
                // The parsed entry is recorded only for non-root nodes; for the root
                // SelectedItem_ItemInfo keeps its earlier value.
                LastSelectedItem_ItemInfo = SelectedItem_ItemInfo;
                SelectedItem_ItemInfo = item;
            }
            // Items read the TITLE of the menu that contains them and menus read their own
            // section's, so the title box edits a menu title in both cases.
            nameinfo.TitleText = Ini.ReadString(nameinfo.Section, "TITLE", "Untitled");
            txtTitle.Text = nameinfo.TitleText;

            LastSelectedItem_NameInfo = SelectedItem_NameInfo;
            SelectedItem_NameInfo = nameinfo;

            // On the first selection the previous node has no section, so the previous-entry field
            // is set to the current entry.
            if (StringType.StrCmp(LastSelectedItem_NameInfo.Section, "", false) == 0)
            {
                LastSelectedItem_ItemInfo = SelectedItem_ItemInfo;
                SelectedItem_NameInfo = nameinfo;
            }
            GettingInfo = false;
        }

        public void LoadTree()
        {
        }

        /// <summary>
        /// Recursively fills node n from section Section, scanning ITEM_1 to ITEM_300 and skipping
        /// empty or unparseable slots, so gaps in numbering are allowed. PrevSection and PrevItem
        /// name the parent slot that links to this menu.
        /// </summary>
        public void LoadMenu(string Section, int Menu, ref TreeNode n, string PrevSection, int PrevItem)
        {
            n.BackColor = Color.LightGray;
            // Names pack seven fields joined by "___": menu number, item number, section, type,
            // para, section holding the slot, slot number. A menu stores 0 and -1 for item number
            // and type, so MENU_4 linked from ROOT ITEM_2 is named
            // "4___0___MENU_4___-1___0___ROOT___2".
            n.Name = Conversions.ToString(Menu) + "___" + 0 + "___" + Section + "___" + -1 + "___" + 0 + "___" + PrevSection + "___" + Conversions.ToString(PrevItem);
            var nameinfo = GetItemInfo(n);
            // A menu that was just moved is found by the parent slot it now sits in.
            if (SelectNameItem.ItemNumber == PrevItem && StringType.StrCmp(SelectNameItem.Section, nameinfo.PrevSection, false) == 0)
            {
                SelectNameItem.Section = "";
                t.SelectedNode = n;
            }
            int item = 1;
            do
            {
                Item customMenuItem = GetCustomMenuItem(Ini.ReadString(Section, "ITEM_" + item, ""));
                if (customMenuItem.Valid)
                {
                    string Name = customMenuItem.Name;
                    if (StringType.StrCmp(customMenuItem.Name, "", false) == 0)
                        customMenuItem.Name = "Untitled";
                    // Type -1 is a submenu: its Para is the menu number, recorded in
                    // ActiveMenuSections and loaded from section MENU_Para one level down.
                    if (customMenuItem.Type == -1)
                    {
                        TreeNode SubMenu = new TreeNode(Name)
                        {
                            ForeColor = Color.Blue
                        };
                        string local = ActiveMenuSections;
                        ActiveMenuSections = local + ";" + customMenuItem.Para + ";";
                        string newSection = "MENU_" + customMenuItem.Para.ToString();
                        int newMenu = customMenuItem.Para;
                        TreeNode sub = n.Nodes.Add(Name);
                        LoadMenu(newSection, newMenu, ref sub, Section, item);
                    }
                    else
                    {
                        n.Nodes.Add(Name);
                        // Items are located by their own section and slot, so section and slot
                        // each appear twice: "1,Pinball,7" in MENU_3 ITEM_5 gives
                        // "-1___5___MENU_3___1___7___MENU_3___5".
                        n.Nodes[n.Nodes.Count - 1].Name = Conversions.ToString(-1) + "___" + item + "___" + Section + "___" + customMenuItem.Type + "___" + customMenuItem.Para + "___" + Section + "___" + item;
                        nameinfo = GetItemInfo(n.Nodes[n.Nodes.Count - 1]);
                        if (SelectNameItem.ItemNumber == item && StringType.StrCmp(SelectNameItem.Section, Section, false) == 0)
                        {
                            SelectNameItem.Section = "";
                            t.SelectedNode = n.Nodes[n.Nodes.Count - 1];
                        }
                    }
                }
                ++item;
            }
            while (item <= 300);
        }

        /// <summary>
        /// The first non-minimized resize only records sizes; later ones enforce a 500 by 419
        /// minimum, resize the tree by the form's change and line the buttons and groups up to its
        /// right. If the form is 120 pixels wider than recorded, difwidth is -120 and the tree
        /// becomes 120 wider.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
            {
                if (OrigForm.Width != 0)
                {
                    if (Width < 500)
                        Width = 500;
                    if (Height < 419)
                        Height = 419;

                    int difwidth = OrigForm.Width - Width;
                    int difheight = OrigForm.Height - Height;

                    t.Height = OrigTree.Height - difheight;
                    t.Width = OrigTree.Width - difwidth;

                    cmdNew.Left = t.Left + t.Width + 10;
                    cmdDelete.Left = cmdNew.Left + cmdNew.Width + 5;
                    cmdNewMenu.Left = cmdNew.Left + cmdNew.Width + 5;
                    chkEnable.Left = cmdNew.Left + cmdNew.Width + 5;
                    cmdExit.Left = cmdDelete.Left + cmdDelete.Width + 5;

                    cmDown.Left = cmdNew.Left;
                    cmdUp.Left = cmdNew.Left;

                    GroupProp.Left = cmdNew.Left;
                    GroupName.Left = cmdNew.Left;
                    GroupType.Left = cmdNew.Left;

                    // Keeps the properties group's bottom edge level with the tree's bottom.
                    GroupProp.Top = t.Height + t.Top - GroupProp.Height;
                }
                else
                {
                    OrigTree.Width = t.Width;
                    OrigTree.Height = t.Height;
                    OrigForm.Width = Width;
                    OrigForm.Height = Height;
                }
            }
        }

        /// <summary>
        /// Writes the chosen type into field 0 of the selected slot, keeping the other fields, so
        /// "1,Pinball,7" becomes "2,Pinball,7" when index 2 is picked; nothing is written when the
        /// type is unchanged.
        /// </summary>
        private void DropType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!GettingInfo)
            {
                string[] existingitem = Strings.Split(Ini.ReadString(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, ""), ",");
                string newitem = "";
                if (DropType.SelectedIndex != Conversions.ToInteger(existingitem[0]))
                {
                    int upper = Information.UBound(existingitem, 1);
                    for (int i = 0; i <= upper; i++)
                    {
                        if (i == 0)
                            newitem = DropType.SelectedIndex.ToString();
                        else
                            newitem = newitem + "," + existingitem[i];
                    }
                    Ini.Write(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, newitem);
                    // Refreshes so DropEmu shows the list for the new type.
                    Getnodeinfo();
                }
            }
        }

        private void Button2_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads the entry behind a tree node from the slot recorded in its name.
        /// </summary>
        public Item GetCustomMenuItem(TreeNode node)
        {
            ItemNameInfo nameinfo = GetItemInfo(node);
            string S = Ini.ReadString(nameinfo.PrevSection, "Item_" + nameinfo.PrevItem, "");
            return GetCustomMenuItem(S);
        }

        /// <summary>
        /// Parses "type,name[,para[,logo]]". Two to four fields are accepted; a missing para
        /// becomes 0, a whitespace-only name becomes "Untitled" and a logo of "0" means none. An
        /// empty string, a wrong field count, a non-numeric type or para, or a type outside -1 to
        /// the last DropType index gives the default Item with Valid false.
        /// </summary>
        public Item GetCustomMenuItem(string S)
        {
            Item nullitem = default(Item);
            if (StringType.StrCmp(S, "", false) == 0)
                return nullitem;
            S = S.Trim();
            if (StringType.StrCmp(S, "", false) == 0)
                return nullitem;
            string[] strings = Strings.Split(S, ",");
            if (Information.UBound(strings, 1) < 1 | Information.UBound(strings, 1) > 3)
                return nullitem;
            var array = new string[4];

            int upper;
            upper = Information.UBound(strings, 1);
            for (int i = 0; i <= upper; i++)
                array[i] = strings[i].Trim();

            if (Information.UBound(strings, 1) == 1)
                array[2] = "0";

            if (StringType.StrCmp(Strings.Replace(Strings.Replace(Strings.Replace(Strings.Replace(array[1], " ", "", 1, -1, CompareMethod.Binary), "\t", "", 1, -1, CompareMethod.Binary), "\n", "", 1, -1, CompareMethod.Binary), "\r", "", 1, -1, CompareMethod.Binary), "", false) == 0)
                array[1] = "Untitled";

            int number;
            int PARA;
            string logo;
            string Name;

            logo = "";
            Name = array[1];

            try
            {
                number = Conversions.ToInteger(array[0]);
            }
            catch (Exception ex)
            {
                return nullitem;
            }
            try
            {
                PARA = Conversions.ToInteger(array[2]);
            }
            catch (Exception ex)
            {
                return nullitem;
            }
            if (Information.UBound(array, 1) == 3)
            {
                logo = Strings.Trim(array[3]);
                if (StringType.StrCmp(logo, "0", false) == 0)
                    logo = "";
            }

            // With DropType's 48 entries the accepted types are -1 for a submenu through 47.
            if (number < -1 | number > DropType.Items.Count - 1)
                return nullitem;
            nullitem.Valid = true;
            nullitem.Type = number;
            nullitem.Name = Name;
            nullitem.Logo = logo;
            nullitem.Para = PARA;
            return nullitem;
        }

        private void GroupProp_Enter(object sender, EventArgs e)
        {
        }

        private void t_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Getnodeinfo();
        }

        /// <summary>
        /// Splits a node's Name on "___" into the seven fields written by LoadMenu, NewMenu and
        /// NewItem; a null node gives the default. TitleText is not in the name and is filled by
        /// Getnodeinfo.
        /// </summary>
        private ItemNameInfo GetItemInfo(TreeNode n)
        {
            ItemNameInfo nullitem = default(ItemNameInfo);
            if (n == null)
                return nullitem;
            string[] nums = Strings.Split(n.Name, "___");

            try
            {
                nullitem.Menu = Conversions.ToInteger(nums[0]);
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.StackTrace);
            }
            nullitem.ItemNumber = Conversions.ToInteger(nums[1]);
            nullitem.Section = nums[2];
            nullitem.Type = Conversions.ToInteger(nums[3]);
            nullitem.Para = Conversions.ToInteger(nums[4]);
            nullitem.PrevSection = nums[5];
            nullitem.PrevItem = Conversions.ToInteger(nums[6]);
            return nullitem;
        }

        private void txtTitle_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes TITLE of the current section on each keystroke; only the ROOT title is also shown
        /// in the tree, as the root node's text.
        /// </summary>
        private void txtTitle_TextChanged(object sender, EventArgs e)
        {
            if (!GettingInfo)
            {
                Ini.Write(SelectedItem_NameInfo.Section, "TITLE", txtTitle.Text);
                if (StringType.StrCmp(Strings.LCase(SelectedItem_NameInfo.Section), "root", false) == 0)
                    t.Nodes[0].Text = txtTitle.Text;
            }
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            DeleteItem();
        }

        /// <summary>
        /// A menu with any filled slot needs confirmation; then its link in the parent and each of
        /// its own slots are blanked, the tree is reloaded and unlinked MENU sections are deleted.
        /// An empty menu or a plain item only has its slot blanked, and its node is removed without
        /// a reload.
        /// </summary>
        public void DeleteItem()
        {
            if (SelectedItem_NameInfo.Type == -1)
            {
                int TestItem = 1;
                do
                {
                    if (StringType.StrCmp(Ini.ReadString(SelectedItem_NameInfo.Section, "item_" + TestItem, ""), "", false) != 0)
                    {
                        if (Interaction.MsgBox("Are you sure you want to delete this menu?\r\n\r\nDoing so will delete all items within it.", MsgBoxStyle.OkCancel , "Delete Menu?") != MsgBoxResult.Ok)
                            return;
                        // A blank value parses as invalid in GetCustomMenuItem, so blanking a slot
                        // drops it from the tree.
                        Ini.Write(SelectedItem_NameInfo.PrevSection, "item_" + SelectedItem_NameInfo.PrevItem, "");
                        int writeitem = 1;
                        do
                        {
                            if (StringType.StrCmp(Ini.ReadString(SelectedItem_NameInfo.Section, "item_" + Conversions.ToString(writeitem), ""), "", false) != 0)
                                Ini.Write(SelectedItem_NameInfo.Section, "item_" + Conversions.ToString(writeitem), "");
                            writeitem = writeitem + 1;
                        }
                        while (writeitem <= 300);

                        t.SelectedNode.Nodes.Clear();
                        t.SelectedNode.Remove();
                        // The reload must come before DeleteDeadMenus: it rebuilds
                        // ActiveMenuSections without the deleted menu, so that menu's section and
                        // any submenu reachable only through it count as dead.
                        InitialTreeLoad();
                        DeleteDeadMenus();
                        return;
                    }
                    TestItem = TestItem + 1;
                }
                while (TestItem <= 300);
                // An empty menu only loses its link here; its MENU section is not deleted by this
                // path.
                Ini.Write(SelectedItem_NameInfo.PrevSection, "item_" + SelectedItem_NameInfo.PrevItem, "");
            }
            else
                Ini.Write(SelectedItem_NameInfo.Section, "item_" + SelectedItem_NameInfo.ItemNumber, "");

            t.SelectedNode.Nodes.Clear();
            t.SelectedNode.Remove();
            t.Focus();
            t.Select();
        }

        private void cmdNewMenu_Click(object sender, EventArgs e)
        {
            NewMenu();
        }


        /// <summary>
        /// Adds a submenu with the first free menu number. With a menu selected it goes inside that
        /// menu, otherwise into the selected item's menu; either way it takes the slot after the
        /// highest filled one.
        /// </summary>
        private void NewMenu()
        {

            ItemNameInfo nameinfo = GetItemInfo(t.SelectedNode);
            int PARA = GetFreeMenuNumber();
            // Recorded at once so GetFreeMenuNumber won't hand out the same number again before
            // the next reload.
            ActiveMenuSections = ActiveMenuSections + ";" + Conversions.ToString(PARA) + ";";
            int item = GetMaxItemNumber(SelectedItem_NameInfo.Section);
            if (item == -1)
            {
                Interaction.MsgBox("The maximum amount of items in this menu have been reached.", MsgBoxStyle.Exclamation, "Cannot create menu.");
                return;
            }
            // Only the link "-1,New Menu,n" is written; section MENU_n gets keys when its title is
            // typed or items are added to it.
            Ini.Write(SelectedItem_NameInfo.Section, "Item_" + item, "-1,New Menu," + PARA);

            if (nameinfo.Type == -1)
            {
                t.SelectedNode.Nodes.Add("New Menu");
                t.SelectedNode.Nodes[t.SelectedNode.Nodes.Count - 1].Name = Conversions.ToString(PARA) + "___" + 0 + "___MENU_" + PARA + "___" + -1 + "___" + 0 + "___" + nameinfo.Section + "___" + item;
                t.SelectedNode = t.SelectedNode.Nodes[t.SelectedNode.Nodes.Count - 1];
                t.SelectedNode.ExpandAll();
            }
            else
            {
                t.SelectedNode.Parent.Nodes.Add("New Menu");
                t.SelectedNode.Parent.Nodes[t.SelectedNode.Parent.Nodes.Count - 1].Name = Conversions.ToString(PARA) + "___" + 0 + "___MENU_" + PARA + "___" + -1 + "___" + 0 + "___" + nameinfo.Section + "___" + item;
                t.SelectedNode = t.SelectedNode.Parent.Nodes[t.SelectedNode.Parent.Nodes.Count - 1];
            }
            t.Focus();
            t.Select();
        }

        /// <summary>
        /// Returns the lowest of 1 to 100 not found as ";n;" in ActiveMenuSections, or -1 when all
        /// are used; with ";1;;3;" it returns 2. The semicolons keep 1 from matching inside 11.
        /// </summary>
        public int GetFreeMenuNumber()
        {
            int i = 1;
            do
            {
                if (Strings.InStr(ActiveMenuSections, ";" + i + ";", CompareMethod.Binary) <= 0)
                    return i;
                ++i;
            }
            while (i <= 100);
            return -1;
        }

        /// <summary>
        /// Deletes each section MENU_1 to MENU_100 whose number is not in ActiveMenuSections.
        /// </summary>
        public void DeleteDeadMenus()
        {
            int i = 1;
            do
            {
                if (Strings.InStr(ActiveMenuSections, ";" + i + ";", CompareMethod.Binary) <= 0)
                    Ini.DeleteSection("MENU_" + Conversions.ToString(i));
                ++i;
            }
            while (i <= 100);
        }

        /// <summary>
        /// Scans down from ITEM_300 for the highest valid slot and returns the one after it, 1 for
        /// an empty section or -1 when ITEM_300 is filled. With valid slots 1, 2 and 5 it returns
        /// 6, so gaps are not reused.
        /// </summary>
        public int GetMaxItemNumber(string Section)
        {
            int item = 300;
            do
            {
                if (GetCustomMenuItem(Ini.ReadString(Section, "Item_" + item, "")).Valid)
                {
                    if (item == 300)
                        return -1;
                    return item + 1;
                }

                --item;
            }
            while (item >= 1);
            return 1;
        }

        private void t_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key acts only while the Delete button is enabled, which is never the case
            // for the root.
            if (e.KeyCode == Keys.Delete & cmdDelete.Enabled)
                DeleteItem();
        }

        private void cmdNew_Click(object sender, EventArgs e)
        {
            NewItem();
        }

        /// <summary>
        /// Writes "0,New Item,0", an entry of the first type with no para, after the highest filled
        /// slot of the current section, and adds its node inside the selected menu or next to the
        /// selected item.
        /// </summary>
        private void NewItem()
        {
            int item = GetMaxItemNumber(SelectedItem_NameInfo.Section);
            Ini.Write(SelectedItem_NameInfo.Section, "Item_" + item, "0,New Item,0");
            var nameinfo = GetItemInfo(t.SelectedNode);
            if (nameinfo.Type == -1)
            {
                t.SelectedNode.Nodes.Add("New Item");
                t.SelectedNode.Nodes[t.SelectedNode.Nodes.Count - 1].Name = Conversions.ToString(-1) + "___" + item + "___" + SelectedItem_NameInfo.Section + "___" + Conversions.ToString(0) + "___" + Conversions.ToString(0) + "___" + SelectedItem_NameInfo.Section + "___" + Conversions.ToString(item);
                t.SelectedNode.ExpandAll();
                t.SelectedNode = t.SelectedNode.Nodes[t.SelectedNode.Nodes.Count - 1];
            }
            else
            {
                t.SelectedNode.Parent.Nodes.Add("New Item");
                t.SelectedNode.Parent.Nodes[t.SelectedNode.Parent.Nodes.Count - 1].Name = Conversions.ToString(-1) + "___" + item + "___" + SelectedItem_NameInfo.Section + "___" + Conversions.ToString(0) + "___" + Conversions.ToString(0) + "___" + SelectedItem_NameInfo.Section + "___" + Conversions.ToString(item);
                t.SelectedNode = t.SelectedNode.Parent.Nodes[t.SelectedNode.Parent.Nodes.Count - 1];
            }
            t.Focus();
            t.Select();
            Getnodeinfo();
        }

        private void txtName_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rewrites field 1 of the slot with the trimmed name, with commas removed since they
        /// separate fields: "Big, Game" is stored as "Big Game", while the node text keeps the
        /// comma.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            if (!GettingInfo)
            {
                string[] ta = Strings.Split(Ini.ReadString(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, ""), ",");
                string taf = "";
                int upper = Information.UBound(ta, 1);
                for (int i = 0; i <= upper; i++)
                {
                    if (i == 0)
                        taf = ta[i];
                    else if (i == 1)
                        taf = taf + "," + Strings.Replace(Strings.Trim(txtName.Text), ",", "");
                    else
                        taf = taf + "," + ta[i];
                }

                Ini.Write(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, taf);
                // Without a selected node the tree is reloaded instead of renaming a node.
                if (t.SelectedNode == null)
                    InitialTreeLoad();
                else
                    t.SelectedNode.Text = Strings.Trim(txtName.Text);
            }
        }

        private void cmdUp_Click(object sender, EventArgs e)
        {
            Up();
        }

        /// <summary>
        /// Swaps the ini entries of the selected node's slot and the slot of the node above it,
        /// then reloads. Slots can be apart: with ITEM_2 above ITEM_5 the two strings trade places
        /// and SelectNameItem points at ITEM_2 so the moved node stays selected. Submenus move the
        /// same way, since only the link string moves and MENU_n stays put.
        /// </summary>
        private void Up()
        {
            GetCustomMenuItem(t.SelectedNode);
            ItemNameInfo N1 = GetItemInfo(t.SelectedNode);
            var SN1 = Ini.ReadString(SelectedItem_NameInfo.PrevSection, "ITEM_" + Conversions.ToString(SelectedItem_NameInfo.PrevItem), "");

            GetCustomMenuItem(t.SelectedNode.PrevNode);
            ItemNameInfo N2 = GetItemInfo(t.SelectedNode.PrevNode);
            var SN2 = Ini.ReadString(N2.PrevSection, "ITEM_" + Conversions.ToString(N2.PrevItem), "");

            // Copy of the selected node's info, pointed at the slot it moves into.
            SelectNameItem = N1;
            SelectNameItem.ItemNumber = N2.PrevItem;
            SelectNameItem.Section = N2.PrevSection;
            Ini.Write(SelectedItem_NameInfo.PrevSection, "ITEM_" + Conversions.ToString(SelectedItem_NameInfo.PrevItem), SN2);
            Ini.Write(N2.PrevSection, "ITEM_" + Conversions.ToString(N2.PrevItem), SN1);
            InitialTreeLoad();
        }

        /// <summary>
        /// Same swap as Up, with the node below.
        /// </summary>
        private void Down()
        {
            GetCustomMenuItem(t.SelectedNode);
            ItemNameInfo N1 = GetItemInfo(t.SelectedNode);
            var SN1 = Ini.ReadString(SelectedItem_NameInfo.PrevSection, "ITEM_" + Conversions.ToString(SelectedItem_NameInfo.PrevItem), "");

            GetCustomMenuItem(t.SelectedNode.NextNode);
            ItemNameInfo N2 = GetItemInfo(t.SelectedNode.NextNode);
            var SN2 = Ini.ReadString(N2.PrevSection, "ITEM_" + Conversions.ToString(N2.PrevItem), "");

            SelectNameItem = N1;
            SelectNameItem.ItemNumber = N2.PrevItem;
            SelectNameItem.Section = N2.PrevSection;
            Ini.Write(SelectedItem_NameInfo.PrevSection, "ITEM_" + Conversions.ToString(SelectedItem_NameInfo.PrevItem), SN2);
            Ini.Write(N2.PrevSection, "ITEM_" + Conversions.ToString(N2.PrevItem), SN1);
            InitialTreeLoad();
        }

        private void cmDown_Click(object sender, EventArgs e)
        {
            Down();
        }

        /// <summary>
        /// Writes the 1-based list position into field 2 of the slot, so the third entry stores 3;
        /// other fields are copied. An entry with only type and name gets no para from this
        /// handler.
        /// </summary>
        private void DropEmu_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!GettingInfo)
            {
                string[] existing = Strings.Split(Ini.ReadString(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, ""), ",");
                string param = "";
                int upper = Information.UBound(existing, 1);
                for (int i = 0; i <= upper; i++)
                {
                    if (i == 0)
                        param = existing[i];
                    else if (i == 2)
                        param = param + "," + (DropEmu.SelectedIndex + 1);
                    else if (i == 47)
                        if (DropEmu.Items.Count == 0)
                            param += ",";
                        else
                            param = param + "," + DropEmu.Items[DropEmu.SelectedIndex];
                    else
                        param = param + "," + existing[i];
                }
                Ini.Write(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, param);
                Getnodeinfo();
            }
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Stores the box as "True" or "False" under GENERAL Enabled, values IsON reads back.
        /// </summary>
        private void chkEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEnable.Checked)
                Ini.Write("GENERAL", "Enabled", "True");
            else
                Ini.Write("GENERAL", "Enabled", "False");
        }

        /// <summary>
        /// Pads the entry to four fields, fills a missing para with "0" and puts the trimmed logo
        /// into field 3: "0,New Item" with logo "arcade" becomes "0,New Item,0,arcade".
        /// </summary>
        private void TxtLogo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!GettingInfo)
            {
                string[] ta = Strings.Split(Ini.ReadString(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, ""), ",");
                ta = (string[])Utils.CopyArray(ta, new string[4]);
                if (ta[2] == null)
                    ta[2] = "0";
                string taf = "";
                int upper = Information.UBound(ta, 1);
                for (int i = 0; i <= upper; i++)
                {
                    if (i == 0)
                        taf = ta[i];
                    else if (i == 3)
                        taf = taf + "," + Strings.Trim(TxtLogo.Text);
                    else
                        taf = taf + "," + ta[i];
                }
                Ini.Write(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, taf);
                if (t.SelectedNode == null)
                    InitialTreeLoad();
                else
                    t.SelectedNode.Text = Strings.Trim(txtName.Text);
            }
        }

        private void TxtLogo_TabStopChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same rewrite as TxtLogo_SelectedIndexChanged for typed text, so each keystroke stores
        /// the logo typed so far; the node text is left alone.
        /// </summary>
        private void TxtLogo_TextChanged(object sender, EventArgs e)
        {
            if (!GettingInfo)
            {
                string[] ta = Strings.Split(Ini.ReadString(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, ""), ",");
                ta = (string[])Utils.CopyArray(ta, new string[4]);
                if (ta[2] == null)
                    ta[2] = "0";
                string taf = "";
                int upper = Information.UBound(ta, 1);
                for (int i = 0; i <= upper; i++)
                {
                    if (i == 0)
                        taf = ta[i];
                    else if (i == 3)
                        taf = taf + "," + Strings.Trim(TxtLogo.Text);
                    else
                        taf = taf + "," + ta[i];
                }
                Ini.Write(SelectedItem_NameInfo.PrevSection, "ITEM_" + SelectedItem_NameInfo.PrevItem, taf);
                if (t.SelectedNode == null)
                    InitialTreeLoad();
            }
        }

        /// <summary>
        /// Collects files in dirInfo matching any of the ';'-separated file patterns, then recurses
        /// into subfolders matching dirPattern while incdirs is true. A dirPattern containing
        /// "ystem volume" returns null, and a folder whose path contains it is searched without
        /// recursion. Empty patterns mean "*.*".
        /// </summary>
        public string[] GetAllFiles(string dirInfo, string dirPattern, string filePattern, bool incdirs = true, bool doesleep = false)
        {
            if (Operators.LikeString(Strings.LCase(dirPattern), "*ystem volume*", CompareMethod.Binary))
                return null;
            if (Operators.LikeString(Strings.LCase(dirInfo), "*ystem volume*", CompareMethod.Binary))
                incdirs = false;

            bool dp = dirPattern != null;
            bool fp = filePattern != null;

            if (dp && dirPattern.Length == 0)
                dirPattern = "*.*";
            if (fp && filePattern.Length == 0)
                filePattern = "*.*";

            var ret = new ArrayList();

            var d = new ArrayList();

            if (fp)
            {
                var filePatterns = filePattern.Split(';');
                foreach (string fi in filePatterns)
                {
                    // doesleep pauses 10 ms for each pattern and each folder.
                    if (doesleep)
                        Thread.Sleep(10);
                    ret.AddRange(Directory.GetFiles(dirInfo, fi));
                }
            }

            if (dp)
            {
                var di = Directory.GetDirectories(dirInfo, dirPattern);

                foreach (string diri in di)
                {
                    if (doesleep)
                        Thread.Sleep(10);
                    d.Add(diri);
                }
            }

            var dirs = Directory.GetDirectories(dirInfo, dirPattern);

            foreach (string dir in dirs)
            {
                if (incdirs)
                {
                    if (doesleep)
                        Thread.Sleep(10);
                    // Nested calls pass no incdirs or doesleep, so they take true and false and
                    // recurse to any depth without pauses.
                    ret.AddRange(GetAllFiles(dir, dirPattern, filePattern));
                }
            }

            return ((string[])ret.ToArray(typeof(string)));
        }
        #endregion
        #region Designer
        /// <summary>
        /// Disposes the component container, when there is one, before the base form.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Creates and places the controls and attaches the event handlers used above.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            t = new TreeView();
            cmdNew = new Button();
            cmdUp = new Button();
            cmDown = new Button();
            cmdDelete = new Button();
            cmdExit = new Button();
            GroupName = new GroupBox();
            txtName = new TextBox();
            GroupType = new GroupBox();
            DropType = new ComboBox();
            GroupProp = new GroupBox();
            TxtLogo = new ComboBox();
            txtTitle = new TextBox();
            Label3 = new Label();
            Label2 = new Label();
            Label1 = new Label();
            DropEmu = new ComboBox();
            cmdNewMenu = new Button();
            chkEnable = new CheckBox();
            GroupName.SuspendLayout();
            GroupType.SuspendLayout();
            GroupProp.SuspendLayout();
            SuspendLayout();
            //
            // t
            //
            t.Location = new Point(12, 13);
            t.Name = "t";
            t.Size = new Size(234, 373);
            t.TabIndex = 0;
            t.AfterSelect += t_AfterSelect;
            t.KeyDown += t_KeyDown;
            //
            // cmdNew
            //
            cmdNew.Location = new Point(263, 12);
            cmdNew.Name = "cmdNew";
            cmdNew.Size = new Size(98, 31);
            cmdNew.TabIndex = 1;
            cmdNew.Text = "New Item";
            cmdNew.UseVisualStyleBackColor = true;
            cmdNew.Click += cmdNew_Click;
            //
            // cmdUp
            //
            cmdUp.Location = new Point(263, 61);
            cmdUp.Name = "cmdUp";
            cmdUp.Size = new Size(98, 31);
            cmdUp.TabIndex = 2;
            cmdUp.Text = "Move Up";
            cmdUp.UseVisualStyleBackColor = true;
            cmdUp.Click += cmdUp_Click;
            //
            // cmDown
            //
            cmDown.Location = new Point(263, 98);
            cmDown.Name = "cmDown";
            cmDown.Size = new Size(98, 31);
            cmDown.TabIndex = 3;
            cmDown.Text = "Move Down";
            cmDown.UseVisualStyleBackColor = true;
            cmDown.Click += cmDown_Click;
            //
            // cmdDelete
            //
            cmdDelete.Location = new Point(367, 61);
            cmdDelete.Name = "cmdDelete";
            cmdDelete.Size = new Size(110, 31);
            cmdDelete.TabIndex = 4;
            cmdDelete.Text = "Delete Item/Menu";
            cmdDelete.UseVisualStyleBackColor = true;
            cmdDelete.Click += cmdDelete_Click;
            //
            // cmdExit
            //
            cmdExit.Location = new Point(500, 12);
            cmdExit.Name = "cmdExit";
            cmdExit.Size = new Size(62, 31);
            cmdExit.TabIndex = 5;
            cmdExit.Text = "Exit";
            cmdExit.UseVisualStyleBackColor = true;
            cmdExit.Click += cmdExit_Click;
            //
            // GroupName
            //
            GroupName.Controls.Add(txtName);
            GroupName.Location = new Point(263, 135);
            GroupName.Name = "GroupName";
            GroupName.Size = new Size(344, 63);
            GroupName.TabIndex = 6;
            GroupName.TabStop = false;
            GroupName.Text = "Item/Menu Name";
            //
            // txtName
            //
            txtName.Location = new Point(11, 24);
            txtName.Name = "txtName";
            txtName.Size = new Size(317, 20);
            txtName.TabIndex = 0;
            txtName.LostFocus += txtName_LostFocus;
            txtName.TextChanged += txtName_TextChanged;
            //
            // GroupType
            //
            GroupType.Controls.Add(DropType);
            GroupType.Location = new Point(264, 204);
            GroupType.Name = "GroupType";
            GroupType.Size = new Size(343, 63);
            GroupType.TabIndex = 7;
            GroupType.TabStop = false;
            GroupType.Text = "Item Type";
            //
            // DropType
            //
            DropType.DropDownStyle = ComboBoxStyle.DropDownList;
            DropType.FormattingEnabled = true;
            DropType.Items.AddRange(new object[] {
                "MAME", "Emulator", "Application", "Web Application", "Theme Picker", "Start Screensaver",
                "Configuration Application", "Statistics", "Export To Mce", "Most Played", "Last Played",
                "Random Game", "Favorites", "All Games list", "News", "Search", "Exit", "Log Off", "Shut Down",
                "Hibernate", "Standby", "Restart", "Videos", "Play DVD", "Jukebox", "DVDs on Disk", "Radio",
                "Media Library", "eBooks", "Karaoke", "Pictures", "Daphne", "Emulator Group", "Blank Line",
                "YouTube", "GameBase System", "RalveRix Arcade", "Steam", "NetFlix", "TV", "Origin", "Uplay",
                "Movie Database", "Weather", "Live - Most Played", "Live - Favorites", "Highest Rated", "AddIn" });
            DropType.Location = new Point(12, 19);
            DropType.Name = "DropType";
            DropType.Size = new Size(315, 21);
            DropType.TabIndex = 0;
            DropType.SelectedIndexChanged += DropType_SelectedIndexChanged;
            //
            // GroupProp
            //
            GroupProp.Controls.Add(TxtLogo);
            GroupProp.Controls.Add(txtTitle);
            GroupProp.Controls.Add(Label3);
            GroupProp.Controls.Add(Label2);
            GroupProp.Controls.Add(Label1);
            GroupProp.Controls.Add(DropEmu);
            GroupProp.Location = new Point(264, 273);
            GroupProp.Name = "GroupProp";
            GroupProp.Size = new Size(343, 112);
            GroupProp.TabIndex = 8;
            GroupProp.TabStop = false;
            GroupProp.Text = "Item/Menu Properties";
            GroupProp.Enter += GroupProp_Enter;
            //
            // TxtLogo
            //
            TxtLogo.FormattingEnabled = true;
            TxtLogo.Location = new Point(71, 55);
            TxtLogo.Name = "TxtLogo";
            TxtLogo.Size = new Size(256, 21);
            TxtLogo.TabIndex = 7;
            TxtLogo.SelectedIndexChanged += TxtLogo_SelectedIndexChanged;
            TxtLogo.TabStopChanged += TxtLogo_TabStopChanged;
            TxtLogo.TextChanged += TxtLogo_TextChanged;
            //
            // txtTitle
            //
            txtTitle.Location = new Point(70, 84);
            txtTitle.Name = "txtTitle";
            txtTitle.Size = new Size(257, 20);
            txtTitle.TabIndex = 6;
            txtTitle.LostFocus += txtTitle_LostFocus;
            txtTitle.TextChanged += txtTitle_TextChanged;
            //
            // Label3
            //
            Label3.AutoSize = true;
            Label3.Location = new Point(13, 84);
            Label3.Name = "Label3";
            Label3.Size = new Size(27, 13);
            Label3.TabIndex = 5;
            Label3.Text = "Title";
            //
            // Label2
            //
            Label2.AutoSize = true;
            Label2.Location = new Point(13, 58);
            Label2.Name = "Label2";
            Label2.Size = new Size(31, 13);
            Label2.TabIndex = 2;
            Label2.Text = "Logo";
            //
            // Label1
            //
            Label1.AutoSize = true;
            Label1.Location = new Point(11, 20);
            Label1.Name = "Label1";
            Label1.Size = new Size(106, 13);
            Label1.TabIndex = 1;
            Label1.Text = "Emulator/Group/App";
            //
            // DropEmu
            //
            DropEmu.DropDownStyle = ComboBoxStyle.DropDownList;
            DropEmu.FormattingEnabled = true;
            DropEmu.Location = new Point(123, 17);
            DropEmu.Name = "DropEmu";
            DropEmu.Size = new Size(204, 21);
            DropEmu.TabIndex = 0;
            DropEmu.SelectedIndexChanged += DropEmu_SelectedIndexChanged;
            //
            // cmdNewMenu
            //
            cmdNewMenu.Location = new Point(367, 12);
            cmdNewMenu.Name = "cmdNewMenu";
            cmdNewMenu.Size = new Size(110, 31);
            cmdNewMenu.TabIndex = 10;
            cmdNewMenu.Text = "New Menu";
            cmdNewMenu.UseVisualStyleBackColor = true;
            cmdNewMenu.Click += cmdNewMenu_Click;
            //
            // chkEnable
            //
            chkEnable.AutoSize = true;
            chkEnable.Location = new Point(372, 104);
            chkEnable.Name = "chkEnable";
            chkEnable.Size = new Size(132, 17);
            chkEnable.TabIndex = 11;
            chkEnable.Text = "Enable Custom Menus";
            chkEnable.UseVisualStyleBackColor = true;
            chkEnable.CheckedChanged += chkEnable_CheckedChanged;
            //
            // Form1
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(619, 398);
            Controls.Add(chkEnable);
            Controls.Add(cmdNewMenu);
            Controls.Add(GroupProp);
            Controls.Add(GroupType);
            Controls.Add(GroupName);
            Controls.Add(cmdExit);
            Controls.Add(cmdDelete);
            Controls.Add(cmDown);
            Controls.Add(cmdUp);
            Controls.Add(cmdNew);
            Controls.Add(t);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "Form1";
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "RalveRix Custom Menu Editor";
            GroupName.ResumeLayout(false);
            GroupName.PerformLayout();
            GroupType.ResumeLayout(false);
            GroupProp.ResumeLayout(false);
            GroupProp.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        #region Types
        /// <summary>
        /// Parsed entry from GetCustomMenuItem; the default value, with Valid false, stands for an
        /// empty or rejected slot. Type -1 is a submenu with Para its menu number; otherwise Type
        /// is a DropType index and Para a 1-based DropEmu position or 0.
        /// </summary>
        public struct Item
        {
            public bool Valid;
            public string Name;
            public int Type;
            public string Logo;
            public int Para;
        }

        /// <summary>
        /// Fields decoded from a node's Name by GetItemInfo. PrevSection and PrevItem give the slot
        /// holding the node's entry: the item's own slot for items, the parent's link slot for
        /// menus.
        /// </summary>
        public struct ItemNameInfo
        {
            /// <summary>
            /// Menu number for menus, 0 for the root and -1 for items.
            /// </summary>
            public int Menu;
            public int ItemNumber;
            public string Section;
            public int Type;
            public int Para;
            public string PrevSection;
            public int PrevItem;
            /// <summary>
            /// Filled by Getnodeinfo from the section's TITLE, not from the node name.
            /// </summary>
            public string TitleText;
        }
        #endregion
    }
}
