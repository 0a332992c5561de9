using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RalveRixMenuEditor;
using Xunit;

/// <summary>
/// 001's jobs, driven through Form1's own controls and handlers on a CustomMenu.ini copy in a temp
/// folder; each check reads the file back from disk.
/// </summary>
public class EditorTests : IDisposable
{
	const string Menu = "[GENERAL]\r\nEnabled=True\r\n[ROOT]\r\nITEM_1=0,MAME,0\r\nITEM_2=-1,Sub,1\r\n[MENU_1]\r\nTITLE=Sub menu\r\nITEM_1=2,Notepad,1\r\n[MENU_7]\r\nITEM_1=0,Dead,0\r\n";
	readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid().ToString("N"))).FullName;
	string MenuFile => Path.Combine(dir, "CustomMenu.ini");
	readonly Form1 form;

	public EditorTests()
	{
		File.WriteAllText(MenuFile, Menu);
		File.WriteAllText(Path.Combine(dir, "RalveRix.ini"), "[Emulator_1]\r\nStartPageName=Nintendo\r\n[ExternalApplications]\r\nname_1=Notepad\r\nname_3=Editor\r\n");
		form = Open();
	}

	public void Dispose()
	{
		form.Dispose();
		Directory.Delete(dir, true);
	}

	// The form opens CONFIG under Application.StartupPath, which here is the test host's folder:
	// its two IniReaders are pointed at the copies before Show raises Load.
	Form1 Open()
	{
		var f = new Form1();
		Field("Ini").SetValue(f, new IniReader(MenuFile));
		Field("RalveRixIni").SetValue(f, new IniReader(Path.Combine(dir, "RalveRix.ini")));
		f.Show();
		return f;
	}

	static FieldInfo Field(string name) => typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
	T Get<T>(string name) => (T)Field(name).GetValue(form);
	TreeView Tree => Get<TreeView>("t");
	void Click(string button) => Get<Button>(button).PerformClick();
	string Read(string section, string key) => new IniReader(MenuFile).ReadString(section, key, "");

	void Select(params int[] path)
	{
		TreeNode n = Tree.Nodes[0];
		foreach (int i in path)
			n = n.Nodes[i];
		Tree.SelectedNode = n;
	}

	static string Shape(TreeNode n)
	{
		string s = n.Text;
		if (n.Nodes.Count > 0)
		{
			s += "(";
			foreach (TreeNode c in n.Nodes)
				s += Shape(c) + (c.NextNode == null ? ")" : ",");
		}
		return s;
	}

	// A new start on the file on disk shows this tree.
	string Reopened()
	{
		using (var f = Open())
			return Shape(((TreeView)Field("t").GetValue(f)).Nodes[0]);
	}

	// Answers the next message box with the given button.
	void Answer(DialogResult result)
	{
		var timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			foreach (Form f in Application.OpenForms)
				if (f.Modal)
				{
					timer.Stop();
					f.DialogResult = result;
					return;
				}
		};
		timer.Start();
	}

	// The tree from [ROOT] and [MENU_n]; [ROOT] has no TITLE, and MENU_1's is not taken for it.
	[Fact]
	public void OpenShowsTheTreeAndTheEnabledFlag()
	{
		Assert.Equal("Root(MAME,Sub(Notepad))", Shape(Tree.Nodes[0]));
		Assert.True(Get<CheckBox>("chkEnable").Checked);
	}

	// An entry's name, type, target (from RalveRix.ini) and its menu's title.
	[Fact]
	public void SelectingAnEntryShowsItsFields()
	{
		Select(1, 0);
		Assert.Equal("Notepad", Get<TextBox>("txtName").Text);
		Assert.Equal(2, Get<ComboBox>("DropType").SelectedIndex);
		Assert.Equal("Notepad", Get<ComboBox>("DropEmu").Text);
		Assert.Equal("Sub menu", Get<TextBox>("txtTitle").Text);
	}

	[Fact]
	public void NewItemReachesTheFile()
	{
		Select(0);
		Click("cmdNew");
		Assert.Equal("0,New Item,0", Read("ROOT", "Item_3"));
		Assert.Equal("Root(MAME,Sub(Notepad),New Item)", Reopened());
	}

	// Inside the selected submenu, with the lowest free menu number (MENU_7 is not linked).
	[Fact]
	public void NewSubmenuReachesTheFile()
	{
		Select(1);
		Click("cmdNewMenu");
		Assert.Equal("-1,New Menu,2", Read("MENU_1", "Item_2"));
		Assert.Equal("Root(MAME,Sub(Notepad,New Menu))", Reopened());
	}

	// An item goes at once; a non-empty submenu only after its question, and then the dead
	// MENU_n sections go from the file.
	[Fact]
	public void DeleteRemovesItemsAndSubmenus()
	{
		Select(0);
		Click("cmdDelete");
		Assert.Equal("", Read("ROOT", "item_1"));
		Select(0);
		Answer(DialogResult.Cancel);
		Click("cmdDelete");
		Assert.Equal("Root(Sub(Notepad))", Reopened());
		Answer(DialogResult.OK);
		Click("cmdDelete");
		Assert.Equal("", Read("ROOT", "item_2"));
		Assert.DoesNotContain("[MENU_", File.ReadAllText(MenuFile));
		Assert.Equal("Root", Reopened());
	}

	// The two slots swap their entries, and the moved entry stays selected.
	[Fact]
	public void MoveUpAndDownSwapEntries()
	{
		Select(1);
		Click("cmdUp");
		Assert.Equal("-1,Sub,1", Read("ROOT", "ITEM_1"));
		Assert.Equal("0,MAME,0", Read("ROOT", "ITEM_2"));
		Assert.Equal("Sub", Tree.SelectedNode.Text);
		Click("cmDown");
		Assert.Equal("Root(MAME,Sub(Notepad))", Reopened());
	}

	// Name, target, logo, type, menu title and the Enabled check box.
	[Fact]
	public void EditsReachTheFile()
	{
		Select(1, 0);
		Get<TextBox>("txtName").Text = "Editor";
		Get<ComboBox>("DropEmu").SelectedIndex = 2;
		Get<ComboBox>("TxtLogo").Text = "mame";
		Assert.Equal("2,Editor,3,mame", Read("MENU_1", "ITEM_1"));
		Get<ComboBox>("DropType").SelectedIndex = 1;
		Assert.Equal("1,Editor,3,mame", Read("MENU_1", "ITEM_1"));
		Assert.Equal("Emulator 3", Get<ComboBox>("DropEmu").Text);
		Get<TextBox>("txtTitle").Text = "Games";
		Assert.Equal("Games", Read("MENU_1", "TITLE"));
		Get<CheckBox>("chkEnable").Checked = false;
		Assert.Equal("False", Read("GENERAL", "Enabled"));
		Assert.Equal("Root(MAME,Sub(Editor))", Reopened());
	}

	// On an entry stored with two fields: a logo pads it with Para 0, and a comma typed in a
	// name is left out, so the entry still reads back.
	[Fact]
	public void LogoAndCommaInANameKeepAShortEntry()
	{
		File.WriteAllText(MenuFile, Menu.Replace("ITEM_1=0,MAME,0", "ITEM_1=0,MAME"));
		using (var f = Open())
		{
			var tree = (TreeView)Field("t").GetValue(f);
			tree.SelectedNode = tree.Nodes[0].Nodes[0];
			((ComboBox)Field("TxtLogo").GetValue(f)).Text = "mame";
			((TextBox)Field("txtName").GetValue(f)).Text = "MAME, Arcade";
		}
		Assert.Equal("0,MAME Arcade,0,mame", Read("ROOT", "ITEM_1"));
		Assert.Equal("Root(MAME Arcade,Sub(Notepad))", Reopened());
	}
}
