/*
 * Collects cleaned titles from drives that have a video_ts folder, mounts and unmounts disc
 * images, and prepares a rip output folder. MountImage and Unmount try an executable found through
 * a Program Files folder or a registry value, then a second executable found the same way.
 * MountImage falls back to an in-process ImageDrive and confirms the mount through WaitForDevice
 * or by finding a drive root that was not present before. Both share MediaOptions.e, c and f,
 * which are filled in step as parallel lists, and MediaOptions.t, and they keep AppState.cc:
 * MountImage sets it on success and Unmount clears it.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public partial class MainForm : Form
{
	/// <summary>
	/// Builds one title per entry in MediaOptions.d whose "&lt;prefix&gt;:\video_ts" path is
	/// accepted by FileHelper.t, then filters each title down to a restricted character set.
	/// </summary>
	private string[] GetDiscTitles()
	{
		string[] strArray = new string[0];
		au(false);
		// These locals only receive values from the ref parameters of KeyboardInput.b; they are
		// never read afterwards.
		uint serialNumber = 0;
		int maxComponentLength = 0;
		int fileSystemFlags = 0;
		if (MediaOptions.d != null)
		{
			foreach (object drive in MediaOptions.d)
			{
				string NIN = ObjectConverter.a(drive);
				string text1 = NIN + ":\\video_ts";
				if (FileHelper.t(ref text1))
				{
					// The array grows by one slot for each accepted drive, and the new last slot
					// is filled at the end of this block.
					strArray = (string[])ArrayHelper.a((Array)strArray, new string[strArray.Length + 1]);
					string S = StringUtil.j(200);
					string S2 = StringUtil.j(200);
					// text1 is rebuilt before each call because it is passed by ref, and the
					// previous call may have changed it.
					text1 = NIN + ":";
					KeyboardInput.a(ref text1);
					text1 = NIN + ":";
					// The 200 passed twice matches the 200-character buffers that
					// StringUtil.j(200) built for S and S2.
					KeyboardInput.b(ref text1, ref S, 200, ref serialNumber, ref maxComponentLength, ref fileSystemFlags, ref S2, 200);
					strArray[strArray.Length - 1] = StringUtil.ar(StringUtil.ay(S), "|", "");
				}
			}
		}
		string[] strArray2 = new string[0];
		// If no drive was accepted, the result is an empty array, not null.
		if (strArray.Length > 0)
		{
			strArray2 = new string[strArray.Length];
			checked
			{
				int num = strArray.Length - 1;
				int num2 = 0;
				while (num2 <= num)
				{
					string text2 = "";
					// num4 runs from 1 to ai(title) inclusive, so the index is 1-based.
					int num3 = StringUtil.ai(strArray[num2]);
					int num4 = 1;
					while (num4 <= num3)
					{
						int num5 = StringUtil.s(StringUtil.ak(StringUtil.ap(strArray[num2], num4, 1)));
						// A character is kept only when its s value lies in the A..Z or 0..9
						// ranges or equals that of a space or an underscore. If s gives character
						// codes, "DISC-1!" becomes "DISC1".
						if ((num5 >= StringUtil.s("A") & num5 <= StringUtil.s("Z")) || num5 == StringUtil.s(" ") || num5 == StringUtil.s("_") || (num5 >= StringUtil.s("0") & num5 <= StringUtil.s("9")))
						{
							text2 += StringUtil.v(num5);
						}
						num4++;
					}
					strArray2[num2] = text2;
					num2++;
				}
			}
		}
		return strArray2;
	}

	/// <summary>
	/// Returns the first entry of GetDiscTitles, or "" when no title was found.
	/// </summary>
	private string GetFirstDiscTitle()
	{
		string[] array = this.GetDiscTitles();
		checked
		{
			int num = array.Length - 1;
			int num2 = 0;
			while (num2 <= num)
			{
				// The loop body returns on its first pass, so only index 0 is ever read.
				return array[num2];
			}
			return "";
		}
	}

	/// <summary>
	/// Returns true when nothing is recorded as mounted or when an unmount command ran. Otherwise
	/// it returns false, apart from the case where MediaOptions.t is disposed.
	/// </summary>
	private bool Unmount()
	{
		bool result;
		// When AppState.cc is false, MountImage has not recorded a mount, so there is nothing to
		// undo.
		if (!global::AppState.cc)
		{
			result = true;
		}
		else if (MediaOptions.e == null)
		{
			// Without the MediaOptions.e list there is no target index or letter to pass on a
			// command line.
			result = false;
		}
		else
		{
			Logger.h("Unmounting Image");
			string text = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Elaborate Bytes\\VirtualCloneDrive";
			bool flag = false;
			text = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite";
			string text2 = text + "\\DTLite.exe";
			// Search order for DTLite.exe: the Program Files folder, then the registry Path value,
			// then the ProgramW6432 folder, then the same registry value again.
			if (!FileHelper.az(ref text2))
			{
				try
				{
					text2 = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\DT Soft\\DAEMON Tools Pro", "Path", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite").ToString();
					if (!FileHelper.az(ref text2))
					{
						flag = false;
					}
					else
					{
						flag = true;
						text = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\DT Soft\\DAEMON Tools Pro", "Path", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite").ToString();
					}
				}
				catch (Exception)
				{
					flag = false;
				}
			}
			else
			{
				flag = true;
			}
			if (!flag)
			{
				text = Environment.GetEnvironmentVariable("ProgramW6432") + "\\DAEMON Tools Lite";
				text2 = text + "\\DTLite.exe";
				if (!FileHelper.az(ref text2))
				{
					try
					{
						text2 = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\DT Soft\\DAEMON Tools Pro", "Path", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite").ToString();
						if (!FileHelper.az(ref text2))
						{
							flag = false;
						}
						else
						{
							flag = true;
							text = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\DT Soft\\DAEMON Tools Pro", "Path", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite").ToString();
						}
					}
					catch (Exception)
					{
						flag = false;
					}
				}
				else
				{
					flag = true;
				}
			}
			if (flag)
			{
				try
				{
					GameListReader co = new GameListReader(text + "\\DTLite.exe");
					// cgi() on the executable is compared with a fixed cutoff. At or after it,
					// DTAgent.exe is called with the first MediaOptions.e entry; before it,
					// DTLite.exe is called with "-unmount 0".
					if (DateTime.Compare(co.cgi(), new DateTime(2015, 6, 1)) >= 0)
					{
						ProcessLauncher.a("\"" + text + "\\DTAgent.exe\" -unmount " + StringUtil.ak(MediaOptions.e[0].ToString()), 0, true);
					}
					else
					{
						ProcessLauncher.a("\"" + text + "\\DTLite.exe\" -unmount 0", 0, true);
					}
					// dp runs three times, with two 60 ms sleeps between the calls, before
					// AppState.cc is cleared.
					this.dp();
					Thread.Sleep(60);
					this.dp();
					Thread.Sleep(60);
					this.dp();
					global::AppState.cc = false;
					return true;
				}
				catch (Exception)
				{
					return false;
				}
			}
			try
			{
				// Entries tagged EXPLORER are written by MountImage's drive-list comparison, so no
				// command-line unmount is tried for them.
				if (StringCompare.a(MediaOptions.c[0].ToString(), "EXPLORER", false) != 0)
				{
					if (!Logger.cgn(text + "\\VCDMount.exe"))
					{
						try
						{
							if (Logger.cgn(global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\Elaborate Bytes\\VirtualCloneDrive", "Install_Dir", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Elaborate Bytes\\VirtualCloneDrive").ToString() + "\\VCDMount.exe"))
							{
								flag = true;
								text = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\Elaborate Bytes\\VirtualCloneDrive", "Install_Dir", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Elaborate Bytes\\VirtualCloneDrive").ToString();
							}
							else
							{
								flag = false;
							}
						}
						catch (Exception)
						{
							flag = false;
						}
					}
					else
					{
						flag = true;
					}
					if (flag)
					{
						try
						{
							// This uses the same "/l=<entry> /u" form that MountImage sends before
							// it mounts.
							ProcessLauncher.a(string.Concat(new string[]
							{
								"\"",
								text,
								"\\VCDMount.exe\" /l=",
								MediaOptions.e[0].ToString(),
								" /u"
							}), 0, true);
							global::AppState.cc = false;
							return true;
						}
						catch (Exception)
						{
							return false;
						}
					}
				}
			}
			catch (Exception)
			{
			}
			// This is the last resort, used only when no external executable handled the unmount:
			// the ImageDrive object is stopped if cmt() reports true, then disposed and cleared.
			if (!flag && MediaOptions.t != null)
			{
				try
				{
					if (MediaOptions.t.cmt())
					{
						MediaOptions.t.b();
						MediaOptions.t.a();
					}
				}
				catch (Exception)
				{
				}
				try
				{
					MediaOptions.t.Dispose();
					MediaOptions.t = null;
					sk(100);
					this.dp();
					return true;
				}
				catch (Exception)
				{
				}
			}
			sk(100);
			this.dp();
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Tries the VCDMount.exe route, then the DTLite/DTAgent route, then an in-process ImageDrive,
	/// and confirms the mount before returning true. When manageWorker is set, the worker is
	/// started here and StopWorker is called in failing catch blocks and before the returns.
	/// </summary>
	private bool MountImage(string imagePath, bool option, bool manageWorker)
	{
		Logger.h("Mounting: " + imagePath);
		if (manageWorker)
		{
			TryStartWorker();
		}
		bool flag = false;
		string text = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Elaborate Bytes\\VirtualCloneDrive";
		string text2;
		// When MediaOptions.h is set, the VCDMount.exe route is skipped entirely.
		if (!MediaOptions.h)
		{
			text2 = text + "\\VCDMount.exe";
			if (!FileHelper.az(ref text2))
			{
				try
				{
					text2 = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\Elaborate Bytes\\VirtualCloneDrive", "Install_Dir", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Elaborate Bytes\\VirtualCloneDrive").ToString() + "\\VCDMount.exe";
					if (!FileHelper.az(ref text2))
					{
						flag = false;
					}
					else
					{
						text = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\Elaborate Bytes\\VirtualCloneDrive", "Install_Dir", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Elaborate Bytes\\VirtualCloneDrive").ToString();
						flag = true;
					}
				}
				catch (Exception)
				{
					flag = false;
				}
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				string text3 = imagePath;
				// For a .cue image, a sibling .bin is preferred, then a sibling .iso. If ap takes
				// a 1-based start and a length, C:\g\a.cue (10 characters) keeps its first 7,
				// C:\g\a., and becomes C:\g\a.bin.
				if (StringCompare.a(StringUtil.ar(StringUtil.aj(Path.GetExtension(imagePath)), ".", ""), "cue", false) == 0)
				{
					text2 = StringUtil.ap(imagePath, 1, StringUtil.ai(imagePath) - 3) + "bin";
					if (FileHelper.az(ref text2))
					{
						text3 = StringUtil.ap(imagePath, 1, StringUtil.ai(imagePath) - 3) + "bin";
					}
					else
					{
						text2 = StringUtil.ap(imagePath, 1, StringUtil.ai(imagePath) - 3) + "iso";
						if (FileHelper.az(ref text2))
						{
							text3 = StringUtil.ap(imagePath, 1, StringUtil.ai(imagePath) - 3) + "iso";
						}
						else
						{
							try
							{
								// If this lookup throws, for example when nothing is found, text3
								// stays as the original imagePath.
								text3 = Logger.a(Path.GetDirectoryName(imagePath), "*.iso")[0];
							}
							catch (Exception)
							{
							}
						}
					}
				}
				try
				{
					text2 = text + "\\VCDMount.exe";
					if (FileHelper.az(ref text2))
					{
						if (MediaOptions.c != null)
						{
							// A null MediaOptions.c list, or a first entry tagged EXPLORER, clears
							// flag so that the DTLite route is tried instead.
							if (StringCompare.a(MediaOptions.c[0].ToString(), "EXPLORER", false) != 0)
							{
								// The drive is unmounted first and then mounted with text3. Quotes
								// are stripped so that the path cannot break out of its quoted
								// argument.
								ProcessLauncher.a(string.Concat(new string[]
								{
									"\"",
									text,
									"\\VCDMount.exe\" /l=",
									MediaOptions.e[0].ToString(),
									" /u"
								}), 0, true);
								this.dp();
								ProcessLauncher.a(string.Concat(new string[]
								{
									"\"",
									text,
									"\\VCDMount.exe\" /l=",
									MediaOptions.e[0].ToString(),
									" \"",
									StripQuotes(text3),
									"\""
								}), 0, true);
								this.dp();
							}
							else
							{
								flag = false;
							}
						}
						else
						{
							flag = false;
						}
					}
					else
					{
						flag = false;
					}
				}
				catch (Exception)
				{
					// flag is already true here, so an exception in this block skips both the
					// DTLite route and the later ImageDrive attempt.
					if (manageWorker)
					{
						StopWorker();
					}
				}
			}
		}
		if (!flag)
		{
			text = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite";
			text2 = text + "\\DTLite.exe";
			if (!FileHelper.az(ref text2))
			{
				try
				{
					text2 = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\DT Soft\\DAEMON Tools Pro", "Path", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite").ToString();
					if (!FileHelper.az(ref text2))
					{
						flag = false;
					}
					else
					{
						text = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\DT Soft\\DAEMON Tools Pro", "Path", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite").ToString();
						flag = true;
					}
				}
				catch (Exception)
				{
					if (manageWorker)
					{
						StopWorker();
					}
				}
			}
			else
			{
				flag = true;
			}
			if (!flag)
			{
				text = Environment.GetEnvironmentVariable("ProgramW6432") + "\\DAEMON Tools Lite";
				text2 = text + "\\DTLite.exe";
				if (!FileHelper.az(ref text2))
				{
					try
					{
						text2 = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\DT Soft\\DAEMON Tools Pro", "Path", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite").ToString();
						if (!FileHelper.az(ref text2))
						{
							flag = false;
						}
						else
						{
							text = global::AppState.RegistryUtil.a(RegistryRoots.RegistryHive.b, "Software\\DT Soft\\DAEMON Tools Pro", "Path", Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\DAEMON Tools Lite").ToString();
							flag = true;
						}
					}
					catch (Exception)
					{
						if (manageWorker)
						{
							StopWorker();
						}
					}
				}
				else
				{
					flag = true;
				}
			}
			if (flag)
			{
				try
				{
					GameListReader co = new GameListReader(text + "\\DTLite.exe");
					// The DTLite route always mounts imagePath itself; the .cue substitution
					// applies only to the VCDMount.exe route. Newer builds first go through
					// Unmount(), which returns at once if AppState.cc is false.
					if (DateTime.Compare(co.cgi(), new DateTime(2015, 6, 1)) >= 0)
					{
						this.Unmount();
						this.dp();
						Thread.Sleep(50);
						this.dp();
						ProcessLauncher.a(string.Concat(new string[]
						{
							"\"",
							text,
							"\\DTAgent.exe\" -mount dt, \"",
							StripQuotes(imagePath),
							"\""
						}), 0, true);
						this.dp();
					}
					else if (DateTime.Compare(co.cgi(), new DateTime(2016, 6, 1)) >= 0)
					{
						this.Unmount();
						this.dp();
						Thread.Sleep(50);
						this.dp();
						ProcessLauncher.a(string.Concat(new string[]
						{
							"\"",
							text,
							"\\DTAgent.exe\" -mount dt, \"",
							StripQuotes(imagePath),
							"\""
						}), 0, true);
						this.dp();
					}
					else
					{
						ProcessLauncher.a("\"" + text + "\\DTLite.exe\" -unmount 0", 0, true);
						this.dp();
						Thread.Sleep(50);
						this.dp();
						ProcessLauncher.a(string.Concat(new string[]
						{
							"\"",
							text,
							"\\DTLite.exe\" -mount 0,\"",
							StripQuotes(imagePath),
							"\""
						}), 0, true);
						this.dp();
					}
				}
				catch (Exception)
				{
					if (manageWorker)
					{
						StopWorker();
					}
				}
			}
		}
		// flag2 records that an external command was launched. This earns one extra pass of the
		// loop below if no drive shows up.
		bool flag2 = false;
		if (flag)
		{
			flag2 = true;
		}
		// Any previous ImageDrive is released before a new mount is checked or attempted.
		if (MediaOptions.t != null)
		{
			try
			{
				if (MediaOptions.t.cmt())
				{
					MediaOptions.t.b();
					MediaOptions.t.a();
				}
			}
			catch (Exception)
			{
			}
			try
			{
				MediaOptions.t.Dispose();
				MediaOptions.t = null;
			}
			catch (Exception)
			{
			}
		}
		this.dp();
		sk(200);
		this.dp();
		// This snapshot is compared later to detect a drive root that appeared after the mount.
		string[] logicalDrives = Directory.GetLogicalDrives();
		bool tryImageDrive = !flag;
		while (true)
		{
			if (tryImageDrive)
			{
				flag2 = false;
				try
				{
					// The ImageDrive route clears flag2, so a pass that reaches this point is the
					// last one.
					MediaOptions.t = new ImageDrive(imagePath);
					MediaOptions.t.c();
					MediaOptions.t.a(1);
					flag = true;
					FileHelper.bs = false;
				}
				catch (Exception)
				{
				}
			}
			// From the second pass on, the ImageDrive route is used, so the loop runs at most
			// twice.
			tryImageDrive = true;
			if (!flag)
			{
				if (manageWorker)
				{
					StopWorker();
				}
				return false;
			}
			// This waits about 2500 × 2 ms, roughly 5 seconds, calling dp between the sleeps.
			int num = 1;
			do
			{
				Thread.Sleep(2);
				this.dp();
				num++;
			}
			while (num <= 2500);
			try
			{
				// This is skipped when MediaOptions.f is null. A false result or an exception
				// falls through to the drive-list check.
				if (MediaOptions.f != null && this.WaitForDevice(Convert.ToInt32(MediaOptions.f[0]), MediaOptions.e[0].ToString(), option))
				{
					global::AppState.cc = true;
					if (manageWorker)
					{
						StopWorker();
					}
					return true;
				}
			}
			catch (Exception)
			{
			}
			this.dp();
			sk(200);
			this.dp();
			string[] directories = Directory.GetLogicalDrives();
			for (int i = 0; i < directories.Length; i++)
			{
				string text4 = directories[i];
				// flag is reused here to mean that the drive root was already in the snapshot
				// taken at the start.
				flag = false;
				string[] array = logicalDrives;
				for (int j = 0; j < array.Length; j++)
				{
					if (StringCompare.a(array[j], text4, false) == 0)
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					try
					{
						// The first new drive root is recorded with the tag EXPLORER and an "0" in
						// f, so that Unmount and WaitForDevice can recognise it.
						if (MediaOptions.e == null)
						{
							MediaOptions.e = new ArrayList();
							MediaOptions.c = new ArrayList();
							MediaOptions.f = new ArrayList();
							MediaOptions.f.Add("0");
							MediaOptions.e.Add(StringUtil.aj(StringUtil.ap(text4, 1, 1)));
							MediaOptions.c.Add("EXPLORER");
						}
						else
						{
							// Earlier EXPLORER entries are replaced. Otherwise the new entry is
							// appended after the existing ones, so index 0 keeps the earlier
							// entry.
							if (StringCompare.a(MediaOptions.c[0].ToString(), "EXPLORER", false) == 0)
							{
								MediaOptions.e.Clear();
								MediaOptions.c.Clear();
								MediaOptions.f.Clear();
							}
							MediaOptions.f.Add("0");
							MediaOptions.e.Add(StringUtil.aj(StringUtil.ap(text4, 1, 1)));
							MediaOptions.c.Add("EXPLORER");
						}
						global::AppState.cc = true;
						if (manageWorker)
						{
							StopWorker();
						}
					}
					catch (Exception)
					{
					}
					// This returns true even if recording the drive threw an exception.
					return true;
				}
			}
			// After an external command with no visible drive, the code waits and loops once more
			// to try ImageDrive. After an ImageDrive pass it gives up.
			if (flag2)
			{
				this.dp();
				sk(500);
				this.dp();
			}
			else
			{
				if (manageWorker)
				{
					StopWorker();
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Polls DialogHelper.bl(deviceIndex) until it stops returning -1. It returns false at once if
	/// any MediaOptions.c entry is empty or EXPLORER, or if the list is empty or missing.
	/// </summary>
	private bool WaitForDevice(int deviceIndex, string driveLetter, bool option)
	{
		this.dp();
		// KillListedWindows runs before every return and on every pass.
		this.KillListedWindows();
		int num = 0;
		do
		{
			try
			{
				try
				{
					if (MediaOptions.c.Count == 0)
					{
						return false;
					}
					int num2 = MediaOptions.c.Count - 1;
					int num3 = 0;
					while (num3 <= num2)
					{
						if (StringCompare.a(MediaOptions.c[num3].ToString(), "", false) == 0 || StringCompare.a(MediaOptions.c[num3].ToString(), "EXPLORER", false) == 0)
						{
							this.KillListedWindows();
							return false;
						}
						num3++;
					}
				}
				catch (Exception)
				{
					this.KillListedWindows();
					return false;
				}
				// Exceptions from bl are swallowed, and the loop retries on the next pass.
				if (DialogHelper.bl(deviceIndex) != -1)
				{
					this.KillListedWindows();
					return true;
				}
			}
			catch (Exception)
			{
			}
			this.KillListedWindows();
			this.dp();
			sk(10);
			// num runs from 0 to 3000 inclusive, giving up to 3001 passes, each followed by
			// sk(10).
			num++;
		}
		while (num <= 3000);
		this.KillListedWindows();
		return false;
	}

	/// <summary>
	/// Runs once: asi marks that it has run, and asj holds the answer that later calls return
	/// unchanged.
	/// </summary>
	private bool InitializeDvdRipFolder()
	{
		bool result;
		if (this.asi)
		{
			result = this.asj;
		}
		else
		{
			this.asi = true;
			// The folder setup happens only when handbrakecli.exe sits in AppPath. Otherwise asj
			// keeps its previous value.
			if (Logger.cgn(global::AppState.AppPath + "\\handbrakecli.exe"))
			{
				this.asj = true;
				string NIN = StringUtil.ay(global::AppState.ConfigStore.a("DVDRIP", "DVDRIPFOLDER", ""));
				if (FileHelper.t(ref NIN))
				{
					// The configured value has each "/" passed through ar with Logger.bqg. A value
					// longer than one character whose last character (via @as) is a backslash is
					// then shortened by one.
					MediaOptions.r = StringUtil.ay(StringUtil.ar(global::AppState.ConfigStore.a("DVDRIP", "DVDRIPFOLDER", ""), "/", Logger.bqg));
					if (StringUtil.ai(MediaOptions.r) > 1)
					{
						if (StringCompare.a(StringUtil.@as(MediaOptions.r, 1), "\\", false) == 0)
						{
							MediaOptions.r = StringUtil.ay(StringUtil.ap(MediaOptions.r, 1, StringUtil.ai(MediaOptions.r) - 1));
						}
					}
					else
					{
						// A configured value of one character or less falls back to
						// AppPath\MEDIA\DVD Rips, and StringUtil.h is called on that path first if
						// FileHelper.t rejects it.
						NIN = global::AppState.AppPath + "\\MEDIA\\DVD Rips";
						if (!FileHelper.t(ref NIN))
						{
							StringUtil.h(global::AppState.AppPath + "\\MEDIA\\DVD Rips");
						}
						MediaOptions.r = global::AppState.AppPath + "\\MEDIA\\DVD Rips";
					}
				}
				else
				{
					NIN = global::AppState.AppPath + "\\MEDIA\\DVD Rips";
					if (!FileHelper.t(ref NIN))
					{
						StringUtil.h(global::AppState.AppPath + "\\MEDIA\\DVD Rips");
					}
					MediaOptions.r = global::AppState.AppPath + "\\MEDIA\\DVD Rips";
				}
			}
			result = this.asj;
		}
		return result;
	}

	/// <summary>
	/// Removes every double quote so that a path can be wrapped in quotes on a command line. A null
	/// value is returned as null.
	/// </summary>
	private static string StripQuotes(string value)
	{
		return value == null ? null : value.Replace("\"", "");
	}
}
