using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.CSharp;
using Xunit;
using LoginConvert = Login.Convert;

// Login.exe reads everything from its own folder (Application.StartupPath, which is the test host's folder here),
// so each test lays out a Login folder (Login.exe, the shipped data/MEDIA/LOGIN, a CONFIG\Users.ini) and runs
// there a small host whose Main does what Login's does, Application.Run(new frmMain()), and which hands the
// given keys (or joystick names) to the form's own KeyUp handler once it is shown. After each key it prints
// "display dialog icon" (dialog "-" when none is shown); the form is closed after the last key.
public class LoginTests : IDisposable
{
	static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
	static readonly string Tools = Path.Combine(Bin, "LoginTools");
	static readonly Lazy<bool> Built = new Lazy<bool>(BuildTools);

	const string Host = @"using System; using System.Reflection; using System.Windows.Forms;
static class Host {
	[STAThread] static void Main(string[] keys) {
		var form = new Login.frmMain(); var t = form.GetType(); var f = BindingFlags.NonPublic | BindingFlags.Instance;
		Action state = () => Console.WriteLine(form.IsDisposed ? ""Closed"" : string.Format(""{0} {1} {2}"", t.GetField(""m_displayMode"", f).GetValue(form),
			(bool)t.GetField(""m_dialogActive"", f).GetValue(form) ? t.GetField(""m_dialogMode"", f).GetValue(form) : ""-"", t.GetField(""m_iconIndex"", f).GetValue(form)));
		form.Shown += delegate { form.BeginInvoke(new Action(() => {
			state();
			foreach (string key in keys) {
				if (form.IsDisposed) break;
				if (key.StartsWith(""JOYCODE"")) ((Login.DirectInput)t.GetField(""m_directInput"", f).GetValue(form)).Raise(key, false);
				else t.GetMethod(""frmMain_KeyUp"", f).Invoke(form, new object[] { form, new KeyEventArgs((Keys)Enum.Parse(typeof(Keys), key)) });
				state();
			}
			if (!form.IsDisposed) form.Close();
		})); };
		Application.Run(form);
	} }";

	// Stands in for the front end: notes its arguments in the folder it was started from.
	const string FrontEnd = @"static class FrontEnd { static void Main(string[] args) {
		System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + ""/started.txt"", string.Join("" "", args)); } }";

	[DllImport("libX11.so.6")]
	static extern IntPtr XOpenDisplay(string name);

	static bool BuildTools()
	{
		// This process holds a connection to the X server: Xvfb as xvfb-run starts it resets whenever its last client
		// leaves (a WinForms process on Mono closes a first connection before it opens its own), and a host that opens
		// the display during the reset fails. The hold is a bare one, retried while a reset may still be under way.
		for (int i = 0; XOpenDisplay(null) == IntPtr.Zero; i++)
		{
			Assert.True(i < 50, "No X display");
			Thread.Sleep(100);
		}
		Directory.CreateDirectory(Tools);
		Compile(Host, "LoginHost.exe", "System.dll", "System.Windows.Forms.dll", Path.Combine(Bin, "Login.exe"));
		Compile(FrontEnd, "RalveRix.exe");
		return true;
	}

	static void Compile(string source, string exe, params string[] references)
	{
		CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(
			new CompilerParameters(references, Path.Combine(Tools, exe)) { GenerateExecutable = true }, source);
		Assert.False(r.Errors.HasErrors, string.Join("\n", r.Errors.Cast<CompilerError>()));
	}

	readonly string App = Path.Combine(Path.GetTempPath(), "LoginTests-" + Guid.NewGuid().ToString("N"));

	public void Dispose() => Directory.Delete(App, true);

	string P(string path) => Path.Combine(App, path.Replace('\\', Path.DirectorySeparatorChar));

	void Write(string path, string text)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(P(path)));
		File.WriteAllText(P(path), text);
	}

	// Users.ini with these users ("name" or "name=password") and the admin password; "General" lines may be added.
	void Users(string admin, string general, params string[] users)
	{
		string ini = "[General]\r\n" + general + "[Admin]\r\nPassword=" + (admin == null ? "" : LoginConvert.StrToMD5(admin)) +
			"\r\n[Users]\r\nCount=" + users.Length + "\r\n";
		for (int i = 0; i < users.Length; i++)
		{
			string[] u = users[i].Split('=');
			ini += "[User" + i + "]\r\nName=" + u[0] + "\r\nAvatar=Default.png\r\nPassword=" +
				(u.Length > 1 ? LoginConvert.StrToMD5(u[1]) : "") + "\r\n";
		}
		Write(@"CONFIG\Users.ini", ini);
	}

	string[] Run(params string[] keys)
	{
		Assert.True(Built.Value);
		foreach (string file in new[] { "LoginHost.exe", "RalveRix.exe" })
			File.Copy(Path.Combine(Tools, file), P(file), true);
		foreach (string file in new[] { "Login.exe", "UpgradeConfig.dll" })
			File.Copy(Path.Combine(Bin, file), P(file), true);
		string media = Path.GetFullPath(Path.Combine(Bin, "..", "..", "data", "MEDIA", "LOGIN"));
		foreach (string file in Directory.GetFiles(media, "*", SearchOption.AllDirectories))
		{
			string copy = P(Path.Combine(@"MEDIA\LOGIN", file.Substring(media.Length + 1)));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy, true);
		}
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + P("LoginHost.exe") + "\" " + string.Join(" ", keys))
			{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = App };
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		using (Process host = Process.Start(start))
		{
			var output = host.StandardOutput.ReadToEndAsync();
			var errors = host.StandardError.ReadToEndAsync();
			bool exited = host.WaitForExit(60000);
			if (!exited)
				host.Kill();
			string[] lines = output.Result.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			// A line per key, or fewer once the form is closed.
			Assert.True(exited && host.ExitCode == 0 && (lines.Length == keys.Length + 1 || lines.LastOrDefault() == "Closed"),
				"LoginHost " + (exited ? "exited with " + host.ExitCode : "hung and was ended") +
				"\nstdout:\n" + output.Result + "\nstderr:\n" + errors.Result);
			return lines;
		}
	}

	string Read(string path) => File.ReadAllText(P(path));

	// Start. The last user's live files and caches are backed up, Default gets its copies, the carousel
	// (Shutdown, Admin, users) opens on the last user, and the log begins.
	[Fact]
	public void StartBacksUpTheLastUserAndShowsTheCarouselOnIt()
	{
		Users(null, "LastUser=bob\r\n", "Default", "bob");
		Write(@"CONFIG\mameemumap.ini", "live");
		Write(@"CONFIG\USERS\bob\mameemumap.ini", "old");
		Write(@"DATA\a.searchcache", "cache");
		Assert.Equal("UserMenu - 3", Run()[0]);
		Assert.Equal("live", Read(@"CONFIG\USERS\bob\mameemumap.ini"));
		Assert.Equal("cache", Read(@"CONFIG\USERS\bob\a.searchcache"));
		Assert.Equal("live", Read(@"CONFIG\USERS\Default\mameemumap.ini"));
		Assert.Contains("RalveRix Login Version", Read(@"LOG\Login.txt"));
	}

	// Log in. No or a wrong password does nothing; the right one restores the user's files and caches and
	// starts RalveRix.exe from Login's folder with user="NAME".
	[Fact]
	public void LogInChecksThePasswordRestoresFilesAndStartsTheFrontEnd()
	{
		Users(null, "", "Default", "bob=pw");
		Write(@"CONFIG\USERS\bob\mameemumap.ini", "bob's");
		Write(@"CONFIG\USERS\bob\b.searchcache", "bob's cache");
		Write(@"DATA\a.searchcache", "other cache");
		string[] s = Run("Right", "Return", "P", "X", "Return", "Back", "Back", "P", "W", "Return");
		Assert.Equal(new[] { "UserMenu - 3", "UserMenu - 3", "UserMenu - 3" }, new[] { s[1], s[2], s[5] });
		Assert.Equal("Closed", s[10]);
		Assert.Contains("bob Logged In.", Read(@"LOG\Login.txt"));
		Assert.Equal("bob's", Read(@"CONFIG\mameemumap.ini"));
		Assert.Equal("bob's cache", Read(@"DATA\b.searchcache"));
		Assert.False(File.Exists(P(@"DATA\a.searchcache")));
		Assert.Contains("LastUser=bob\r\n", Read(@"CONFIG\Users.ini"));
		for (int i = 0; i < 100 && !File.Exists(P("started.txt")); i++)
			Thread.Sleep(100);
		Assert.Equal("user=bob", Read("started.txt"));
	}

	// The admin password is set (confirm must match), then the admin menu opens only with it: the password
	// typed before is not kept when the menu is left.
	[Fact]
	public void AdminPasswordIsSetAndThenRequired()
	{
		Users(null, "", "Default");
		string[] s = Run("Left", "Return", "A", "D", "Down", "A", "X", "Down", "Return", "Return", "Up", "Back", "D", "Down", "Return",
			"Escape", "Return", "A", "D", "Return");
		Assert.Equal("SetAdminPassword - 1", s[2]);
		Assert.Equal("SetAdminPassword PasswordsDontMatch 1", s[9]);
		Assert.Equal("AdminMenu - 0", s[15]);
		Assert.Equal("UserMenu - 1", s[17]);
		Assert.Equal("AdminMenu - 0", s[20]);
		Assert.Contains("Password=" + LoginConvert.StrToMD5("ad") + "\r\n", Read(@"CONFIG\Users.ini"));
	}

	// With the front end: the plays, favourites and game list a user leaves in the files the front end keeps
	// them in (its play history database, DATA\gamelist.txt) are theirs again after another user played.
	[Fact]
	public void EachUserGetsBackTheirOwnPlaysFavouritesAndGameList()
	{
		Users(null, "", "Default", "bob", "al");
		AppState.AppPath = App;
		Write(@"DATA\gamelist.txt", "shipped");
		FavoriteStore.cgv(0, "");
		foreach (string user in new[] { "bob", "al" })
		{
			Run("Right", "Return");
			FavoriteStore.a(0, user, true, true);
			FavoriteStore.Set(0, user, true);
			Write(@"DATA\gamelist.txt", user + "'s list");
		}
		Run("Left", "Return");
		Assert.Equal(new[] { "bob" }, FavoriteStore.GetFavorites(0));
		Assert.Equal(1, FavoriteStore.cgv(0, "bob"));
		Assert.Equal(0, FavoriteStore.cgv(0, "al"));
		Assert.Equal("bob's list", Read(@"DATA\gamelist.txt"));
		Assert.Equal("al's list", Read(@"CONFIG\USERS\al\gamelist.txt"));
	}

	// Add a user with an avatar, name and password; its dialogs: empty name, existing user, mismatch.
	[Fact]
	public void AddUserChecksTheFieldsAndSavesTheUser()
	{
		Users("ad", "", "Default");
		string[] s = Run("Left", "A", "D", "Return", "Right", "Return", "Right", "Down", "Down", "Down", "Down", "Return", "Return",
			"Up", "Up", "Up", "D", "E", "F", "A", "U", "L", "T", "Down", "Down", "Down", "Return", "Return",
			"Up", "Up", "Up", "Back", "Back", "Back", "Back", "Back", "Back", "Back", "B", "O", "B", "Down", "P", "W", "Down", "P", "X",
			"Down", "Return", "Return", "Up", "Back", "W", "Down", "Return", "Return");
		Assert.Equal("AddUser NameFieldEmpty 1", s[12]);
		Assert.Equal("AddUser UserAlreadyExists 1", s[27]);
		Assert.Equal("AddUser PasswordsDontMatch 1", s[49]);
		Assert.Equal("AddUser SaveChanges 1", s[55]);
		Assert.Equal("AdminMenu - 1", s[56]);
		Assert.Contains("[User1]\r\nName=bob\r\nAvatar=Player.png\r\nPassword=" + LoginConvert.StrToMD5("pw") + "\r\n",
			Read(@"CONFIG\Users.ini"));
	}

	// A full list refuses another user; Default can't be deleted; another user is, after a confirm.
	[Fact]
	public void DeleteUserKeepsDefaultAndRemovesAnother()
	{
		Users("ad", "", "Default", "u1", "u2", "u3", "u4", "u5", "u6", "u7");
		string[] s = Run("Left", "A", "D", "Return", "Right", "Return", "Return", "Right", "Return", "Return", "Return",
			"Down", "Return", "Return");
		Assert.Equal("AdminMenu UserLimitReached 1", s[6]);
		Assert.Equal("DeleteUserList CantDeleteDefaultUser 2", s[10]);
		Assert.Equal("DeleteUserList DeleteConfirm 2", s[13]);
		Assert.Equal("AdminMenu - 2", s[14]);
		string ini = Read(@"CONFIG\Users.ini");
		Assert.Contains("Count=7\r\n", ini);
		Assert.DoesNotContain("Name=u1\r\n", ini);
		Assert.Contains("Name=Default\r\n", ini);
	}

	// Editing a user renames its folder and sets the new name and password; an edit that leaves
	// the password fields empty keeps the password.
	[Fact]
	public void EditUserRenamesItsFolder()
	{
		Users("ad", "", "Default", "bob", "cy=pw");
		Write(@"CONFIG\USERS\bob\mameemumap.ini", "bob's");
		string[] s = Run("Left", "A", "D", "Return", "Right", "Right", "Right", "Return", "Down", "Return", "Down", "Back", "Back", "Back",
			"A", "L", "Down", "P", "W", "Down", "P", "W", "Down", "Return",
			"Return", "Down", "Down", "Return", "Right", "Down", "Down", "Down", "Down", "Return");
		Assert.Equal("EditUser - 0", s[10]);
		Assert.Equal("AdminMenu - 3", s[24]);
		Assert.Equal("EditUser - 1", s[29]);
		Assert.Equal("AdminMenu - 3", s[34]);
		Assert.Contains("Name=cy\r\nAvatar=Player.png\r\nPassword=" + LoginConvert.StrToMD5("pw") + "\r\n", Read(@"CONFIG\Users.ini"));
		Assert.Equal("bob's", Read(@"CONFIG\USERS\al\mameemumap.ini"));
		Assert.False(Directory.Exists(P(@"CONFIG\USERS\bob")));
		Assert.Contains("Name=al\r\nAvatar=Default.png\r\nPassword=" + LoginConvert.StrToMD5("pw") + "\r\n", Read(@"CONFIG\Users.ini"));
	}

	// A key is remapped at once and saved.
	[Fact]
	public void RemappedKeyTakesEffectAndIsSaved()
	{
		Users("ad", "", "Default");
		string[] s = Run("Left", "A", "D", "Return", "Right", "Right", "Right", "Right", "Return", "Return", "F1", "Escape", "F1");
		Assert.Equal("Settings PressAKey 4", s[10]);
		Assert.Equal("Settings - 4", s[11]);
		Assert.Equal("Settings - 4", s[12]);
		Assert.Equal("AdminMenu - 4", s[13]);
		Assert.Contains("Exit=F1\r\n", Read(@"CONFIG\Users.ini"));
	}

	// Joystick hat and buttons drive the screen as keys (button n is the letter n).
	[Fact]
	public void JoystickMovesAndTypes()
	{
		Users("ad", "", "Default");
		string[] s = Run("JOYCODE_1_HATSWITCHL", "JOYCODE_1_BUTTON1", "JOYCODE_1_BUTTON4", "Return");
		Assert.Equal("UserMenu - 1", s[1]);
		Assert.Equal("AdminMenu - 0", s[4]);
	}

	// Shut down (the stand-in only logs), exit only when allowed, and the settings are saved on close.
	[Fact]
	public void ShutdownAndExit()
	{
		Users(null, "AllowExit=False\r\n", "Default");
		Assert.Equal("UserMenu - 2", Run("Escape")[1]);
		Users(null, "", "Default");
		string[] s = Run("Left", "Left", "Return", "Return", "Escape", "Return");
		Assert.Equal("UserMenu ShutdownPC 0", s[3]);
		Assert.Contains("ShutdownPC", Read(@"LOG\Login.txt"));
		Assert.Equal("UserMenu Exit 0", s[5]);
		Assert.Equal("Closed", s[6]);
		Assert.Contains("Select=Enter\r\n", Read(@"CONFIG\Users.ini"));
	}
}
