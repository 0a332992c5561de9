/*
 * Turns raw window input (keys, mouse buttons, wheel, activation, resizing and closing) into
 * command strings and flags on the shared InputState and AppState objects, and also holds helpers
 * that count PDF pages with Ghostscript and post file data to a web endpoint. Every input handler
 * writes InputState.PendingCommand or related flags instead of acting directly, leaving other code
 * to pick up the command. The keyboard path holds the AppState.l lock while it builds the command,
 * so another thread taking the same lock never sees a half-built command. Exceptions from external
 * calls are swallowed throughout, so a failing call leaves the earlier state in place.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public partial class MainForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Returns 0 for an empty path, when Logger.cgn rejects the path, or when the process cannot
	/// run. Otherwise it uses the number after the single colon in the script's output.
	/// </summary>
	private int GetPdfPageCount(string pdfPath)
	{
		string output = null;
		try
		{
			if (string.IsNullOrEmpty(pdfPath))
			{
				return 0;
			}
			if (!Logger.cgn(pdfPath))
			{
				return 0;
			}
			// Runs Ghostscript's console executable with the media\PDFPageCount.ps script and
			// passes the PDF path in as PDFname. Standard output is read to the end before
			// WaitForExit.
			Process process = new Process
			{
				StartInfo =
				{
					CreateNoWindow = true,
					UseShellExecute = false,
					RedirectStandardOutput = true,
					WorkingDirectory = AppState.AppPath,
					FileName = Path.Combine(GetProgramFilesX86Path(), "gs\\gs\\bin\\gswin32c.exe"),
					Arguments = string.Format("-q -sPDFname=\"{0}\" \"{1}\"", pdfPath, Path.Combine(AppState.AppPath, "media\\PDFPageCount.ps"))
				}
			};
			process.Start();
			output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
		}
		catch (Exception)
		{
		}
		if (output != null)
		{
			// Output must split into exactly two parts. For example "Pages: 12\r\n" gives "
			// 12\r\n", which int.TryParse accepts as 12 because it trims surrounding whitespace;
			// "a:b:3" has three parts and yields 0.
			string[] parts = output.Split(new[] { ':' }, StringSplitOptions.None);
			if (parts.Length == 2 && int.TryParse(parts[1], out int pageCount))
			{
				return pageCount;
			}
		}
		return 0;
	}

	/// <summary>
	/// Reads the whole file into memory and posts it base64-encoded as form data. It returns true
	/// once a response passes the "||" test, and false after eleven failed attempts with about half
	/// a second between them.
	/// </summary>
	public bool UploadFileStream(string filePath, string fileName, TimedWebClient client)
	{
		FileStream stream;
		byte[] data = new byte[0];
		// FileShare.ReadWrite lets the file be read even while another process still has it open
		// for writing.
		stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
		data = new byte[System.Convert.ToInt32(stream.Length - 1L) + 1];
		int bytesRead = stream.Read(data, 0, System.Convert.ToInt32(stream.Length));
		stream.Close();
		string postData = "s=" + EmulatorConfig.j + "&status=upload";
		// An empty file sends only the s and status fields, with no streamdata, filename or
		// clearcmd.
		if (bytesRead > 0)
		{
			postData = postData + "&streamdata=" + StringUtil.x(System.Convert.ToBase64String(data));
			postData = postData + "&filename=" + fileName;
			postData += "&clearcmd=1";
		}
		int attempts = 0;
		string response = "";
		while (StringCompare.a(response, "", false) == 0)
		{
			try
			{
				response = this.dg(client, "https://publish.example/PublishStream.aspx", postData);
			}
			catch (Exception)
			{
			}
			// A thrown request leaves response empty, so it counts as a failed attempt just like
			// an unaccepted reply.
			if (StringUtil.af(response, "||") > 0)
			{
				return true;
			}
			attempts++;
			response = "";
			// attempts reaches 11 on the eleventh failure, so there are eleven calls and ten 500
			// ms sleeps before giving up.
			if (attempts > 10)
			{
				return false;
			}
			Thread.Sleep(500);
		}
		return true;
	}

	/// <summary>
	/// Posts the same form as UploadFileStream, but the payload is six zero bytes and dummy=1 is
	/// added. The retry and result rules are the same.
	/// </summary>
	public bool UploadDummyStream(string filePath, string fileName, TimedWebClient client)
	{
		byte[] data = new byte[0];
		data = new byte[6];
		int length = 5;
		string postData = "s=" + EmulatorConfig.j + "&status=upload";
		// length is fixed at 5, so the payload fields are always appended.
		if (length > 0)
		{
			postData = postData + "&streamdata=" + StringUtil.x(System.Convert.ToBase64String(data));
			postData = postData + "&filename=" + fileName;
			postData += "&clearcmd=1";
			postData += "&dummy=1";
		}
		int attempts = 0;
		string response = "";
		while (StringCompare.a(response, "", false) == 0)
		{
			try
			{
				response = this.dg(client, "https://publish.example/PublishStream.aspx", postData);
			}
			catch (Exception)
			{
			}
			if (StringUtil.af(response, "||") > 0)
			{
				return true;
			}
			attempts++;
			response = "";
			if (attempts > 10)
			{
				return false;
			}
			Thread.Sleep(500);
		}
		return true;
	}

	public void Reset()
	{
		this.PumpMessages();
	}

	/// <summary>
	/// Ignored while azj is set. Unless InputState.ci is set, it resets AppState.qv, clears
	/// InputState.bd and marks a command as ready, all under the same lock as HandleKeyDown.
	/// </summary>
	private void HandleKeyDownPending(object sender, KeyEventArgs e)
	{
		if (azj)
		{
			return;
		}
		lock (AppState.l)
		{
			if (!InputState.ci)
			{
				AppState.qv = 0;
				InputState.CommandReady = true;
				InputState.bd = "";
			}
		}
	}

	private void HandleKeyDown(object sender, KeyEventArgs e)
	{
		if (azj)
		{
			return;
		}
		lock (AppState.l)
		{
			// Alt+Return with AppState.im set, outside screen 400, flips AppState.Windowed and rebuilds
			// the display instead of producing a command. It returns before ld and nv are updated
			// below.
			if (Keys.Return == e.KeyCode && e.Alt && AppState.im && AppState.CurrentScreen != 400)
			{
				amg = false;
				amh = false;
				AppState.ConfigStore.b("CachedImagesMenuFont", "Res", "0");
				AppState.ConfigStore.b("CachedImages", "Res", "0");
				AppState.ConfigStore.b("CachedImages", "bakRes", "0");
				if (AppState.Windowed)
				{
					px();
					AppState.Windowed = false;
					if (AppState.CurrentScreen != 400)
					{
						LaunchHideOs(true, "");
					}
					AppState.ScreenWidth = ConfigReader.a("XRESOLUTION", 0);
					AppState.ScreenHeight = ConfigReader.a("YRESOLUTION", 0);
					if (!AppState.Windowed && AppState.he)
					{
						AppState.ScreenWidth = AppState.ly;
						AppState.ScreenHeight = AppState.lz;
					}
				}
				else
				{
					AppState.Windowed = true;
				}
				try
				{
					if (AppHost.NotifierCore.bl())
					{
						if (AppHost.NotifierCore.bj())
						{
							AppHost.NotifierCore.bd();
						}
						else
						{
							return;
						}
					}
				}
				catch (Exception)
				{
				}
				this.fn();
				DisplayInfo.a(ref DisplayInfo.cg);
				DisplayInfo.a(ref DisplayInfo.es);
				ShutdownDisplay(true);
				ix(false, false, false, false);
				return;
			}
			// Any key that is not the windowed-mode toggle marks activity: ld is set and nv is
			// reset, even if a later check returns early.
			AppState.ld = true;
			AppState.nv = 0;
			if (AppState.ExitRequested)
			{
				return;
			}
			// When RuntimeFlags2.k is set, Escape, BrowserBack and Backspace only request exit and
			// produce no command.
			if (RuntimeFlags2.k && (Keys.Escape == e.KeyCode || Keys.BrowserBack == e.KeyCode || Keys.Back == e.KeyCode))
			{
				AppState.ExitRequested = true;
				return;
			}
			if (InputState.ci)
			{
				return;
			}
			atf = Environment.TickCount;
			string command = "";
			// Escape requests exit only when no exit is pending, launching is allowed, the app is
			// on na 5 or screen 400/1170, and InputState.ae is clear. The amv thread must also not
			// be running and ks must be false. The else branch below is taken only when this outer
			// test fails.
			if (Keys.Escape == e.KeyCode && !AppState.ExitRequested && (!AppState.lg || AppState.ForceLaunch) && (AppState.na == 5 || AppState.CurrentScreen == 400 || AppState.CurrentScreen == 1170) && !InputState.ae)
			{
				if (!AppState.ks && (amv == null || !amv.IsAlive))
				{
					AppState.ExitRequested = true;
					AppState.th = false;
					AppState.tg = true;
					SoundPlayer.a(ref SoundPlayer.l);
					aof = true;
					if (AppState.CurrentScreen == 400 || AppState.CurrentScreen == 1170)
					{
						AppState.th = true;
						AppState.tg = true;
					}
				}
			}
			else if ((Keys.Escape == e.KeyCode) & (AppState.CurrentScreen == 1007))
			{
				base.Close();
			}
			// D0 or any Shift press outside screen 400 switches between two states through oe,
			// SoundPlayer.bpe and a message. The first branch runs only when DialogHelper.hf
			// reports nonzero for either source and oe is neither 0 nor 6; the second sets oe to
			// 1.
			if ((Keys.D0 == e.KeyCode || e.Shift) & !(AppState.CurrentScreen == 400))
			{
				if (((int)DialogHelper.hf(AppState.dp) != 0 || (int)DialogHelper.hf(SoundPlayer.i) != 0) && AppState.oe != 0 && AppState.oe != 6)
				{
					if (AppState.oe != 0)
					{
						AppState.oe = 0;
					}
					SoundPlayer.bpe = false;
					ShowMessage(Resources.AppSettings.aw);
				}
				else
				{
					SoundPlayer.bpe = true;
					if (AppState.oe != 1)
					{
						AppState.oe = 1;
					}
					ShowMessage(Resources.AppSettings.ax);
				}
			}
			// On screen 400 this key becomes a RIGHT command. Elsewhere it sets kr and shows a
			// message without producing a command. Screen 2010 in ps state 2 is excluded, since
			// letters are typed there.
			if (Keys.S == e.KeyCode && (AppState.CurrentScreen != 2010 || AppState.ps != 2) || Keys.MediaNextTrack == e.KeyCode)
			{
				if (AppState.CurrentScreen == 400)
				{
					command = "RIGHT";
				}
				else
				{
					AppState.kr = true;
					ShowMessage(Resources.AppSettings.au);
					if (StringCompare.a(ContextSelection.e, "", false) == 0)
					{
						DialogHelper.bb(ref AppState.dp);
					}
				}
			}
			if (Keys.Delete == e.KeyCode & !AppState.gp)
			{
				command = "DELETE";
			}
			if (Keys.A == e.KeyCode && (AppState.CurrentScreen != 2010 || AppState.ps != 2) || Keys.MediaPreviousTrack == e.KeyCode)
			{
				if (AppState.CurrentScreen == 400)
				{
					command = "LEFT";
				}
				else
				{
					AppState.kq = true;
					ShowMessage(Resources.AppSettings.av);
					if (StringCompare.a(ContextSelection.e, "", false) == 0)
					{
						DialogHelper.bb(ref AppState.dp);
					}
				}
			}
			// Yields HOME for Ctrl+Space, any Ctrl+Alt combination, the Home key, or any Ctrl
			// press when bf is set outside screens 30 and 400. A later rule can still replace it.
			if (Keys.Space == e.KeyCode && e.Control || (e.Alt && e.Control || Keys.Home == e.KeyCode || e.Control & AppState.bf & !(AppState.CurrentScreen == 30) & !(AppState.CurrentScreen == 400)))
			{
				command = "HOME";
			}
			// The tests below are independent and later matches overwrite earlier ones. For
			// example, Ctrl+Up becomes UP here, then PAGEUP, and Alt+Up becomes UP, then VOLUP.
			if (Keys.Up == e.KeyCode || Keys.NumPad8 == e.KeyCode)
			{
				command = "UP";
			}
			if (Keys.Down == e.KeyCode || Keys.NumPad2 == e.KeyCode)
			{
				command = "DOWN";
			}
			if (Keys.End == e.KeyCode)
			{
				command = "END";
			}
			if (Keys.Left == e.KeyCode || Keys.NumPad4 == e.KeyCode)
			{
				command = "LEFT";
			}
			if (Keys.Right == e.KeyCode || Keys.NumPad6 == e.KeyCode)
			{
				command = "RIGHT";
			}
			// Besides PageUp and Ctrl+Up/NumPad8, plain Left or NumPad4 become PAGEUP when bx is
			// null and bf is set, outside screens 30, 400, 600 and 2010.
			if (Keys.PageUp == e.KeyCode || AppState.bx == null & Keys.NumPad4 == e.KeyCode & AppState.bf & !(AppState.CurrentScreen == 30) & !(AppState.CurrentScreen == 400) & !(AppState.CurrentScreen == 600) & !(AppState.CurrentScreen == 2010) || Keys.Left == e.KeyCode & AppState.bx == null & AppState.bf & !(AppState.CurrentScreen == 600) & !(AppState.CurrentScreen == 2010) & !(AppState.CurrentScreen == 30) & !(AppState.CurrentScreen == 400) || (Keys.Up == e.KeyCode && e.Control || Keys.NumPad8 == e.KeyCode && e.Control))
			{
				command = "PAGEUP";
			}
			// Mirrors the PAGEUP rule: Keys.Next is PageDown, and Right or NumPad6 page down under
			// the same bx, bf and screen conditions.
			if (Keys.Next == e.KeyCode || (Keys.Right == e.KeyCode) & AppState.bx == null & AppState.bf & !(AppState.CurrentScreen == 30) & !(AppState.CurrentScreen == 400) & !(AppState.CurrentScreen == 600) & !(AppState.CurrentScreen == 2010) || Keys.NumPad6 == e.KeyCode & AppState.bf & AppState.bx == null & !(AppState.CurrentScreen == 600) & !(AppState.CurrentScreen == 2010) & !(AppState.CurrentScreen == 30) & !(AppState.CurrentScreen == 400) || (Keys.Down == e.KeyCode && e.Control || Keys.NumPad2 == e.KeyCode && e.Control))
			{
				command = "PAGEDOWN";
			}
			if (Keys.Up == e.KeyCode && e.Alt || Keys.NumPad8 == e.KeyCode && e.Alt)
			{
				command = "VOLUP";
			}
			if (Keys.VolumeUp == e.KeyCode)
			{
				command = "VOLUPAUT";
			}
			if (Keys.Down == e.KeyCode && e.Alt || Keys.NumPad2 == e.KeyCode && e.Alt)
			{
				command = "VOLDOWN";
			}
			if (Keys.VolumeDown == e.KeyCode)
			{
				command = "VOLDOWNAUT";
			}
			// Space means BACK except in screen 2010's ps 2 state, where it is typed as SPACE
			// further down.
			if (Keys.Back == e.KeyCode || Keys.Space == e.KeyCode & (AppState.CurrentScreen != 2010 || !(AppState.ps == 2)))
			{
				command = "BACK";
			}
			if (Keys.Return == e.KeyCode || Keys.D1 == e.KeyCode)
			{
				command = "ENTER";
			}
			if (Keys.D1 == e.KeyCode && e.Alt)
			{
				command = "RECORD";
			}
			if (AppState.hz || AppState.bl)
			{
				if ((Keys.Left == e.KeyCode) & e.Control || (Keys.NumPad4 == e.KeyCode) & e.Control)
				{
					command = "ALPHAPAGEUP";
				}
				if ((Keys.Right == e.KeyCode) & e.Control || (Keys.NumPad6 == e.KeyCode) & e.Control)
				{
					command = "ALPHAPAGEDOWN";
				}
			}
			// On screens 45 and 400 the media keys map to navigation and "1". On other screens
			// Play/Pause and Stop switch the same oe/bpe state as the D0 rule, checking only
			// AppState.dp.
			if (AppState.CurrentScreen == 45 || AppState.CurrentScreen == 400)
			{
				if (Keys.MediaPlayPause == e.KeyCode)
				{
					command = "1";
				}
				if (Keys.MediaNextTrack == e.KeyCode)
				{
					command = "RIGHT";
				}
				if (Keys.MediaPreviousTrack == e.KeyCode)
				{
					command = "LEFT";
				}
			}
			else if (Keys.MediaPlayPause == e.KeyCode || Keys.MediaStop == e.KeyCode)
			{
				if (AppState.CurrentScreen != 400)
				{
					if ((int)DialogHelper.hf(AppState.dp) != 0 && AppState.oe != 0 && AppState.oe != 6)
					{
						if (AppState.oe != 0)
						{
							AppState.oe = 0;
						}
						SoundPlayer.bpe = false;
						ShowMessage(Resources.AppSettings.aw);
					}
					else
					{
						SoundPlayer.bpe = true;
						if (AppState.oe != 1)
						{
							AppState.oe = 1;
						}
						ShowMessage(Resources.AppSettings.ax);
					}
				}
				else
				{
					command = "1";
				}
			}
			if (e.KeyCode == Keys.Tab & !e.Alt & e.Control)
			{
				command = "FLIP";
			}
			// Any Ctrl press that has no command yet becomes "1". In the RuntimeFlags2 mode below,
			// that "1" then turns into PREVLIST.
			if (StringCompare.a(command, "", false) == 0 && e.Control)
			{
				command = "1";
			}
			// Jump-to-letter applies only when no command was produced, cv is set, na is not 10,
			// the screen is outside the listed ones, and GameList.i[1].d is non-empty. The key's
			// offset from A (0 for A up to 25 for Z) is added to StringUtil.s("a").
			if (StringCompare.a(command, "", false) == 0 && AppState.cv && AppState.na != 10 && AppState.CurrentScreen != 1170 && AppState.CurrentScreen != 30 && AppState.CurrentScreen != 45 && AppState.CurrentScreen != 8 && AppState.CurrentScreen != 801 && AppState.CurrentScreen != 7 && AppState.CurrentScreen != 29 && AppState.CurrentScreen != 60 && StringCompare.a(GameList.i[1].d, "", false) != 0)
			{
				if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
				{
					DisplayInfo.a(StringUtil.v(StringUtil.s("a") + (e.KeyCode - Keys.A)));
				}
				// Digits 2 to 9 map to the first letter of their telephone keypad group. For
				// example, D5 sends "j".
				if (e.KeyCode >= Keys.D2 & e.KeyCode <= Keys.D9)
				{
					string letter = "";
					switch (e.KeyCode)
					{
					case Keys.D2:
						letter = "a";
						break;
					case Keys.D3:
						letter = "d";
						break;
					case Keys.D4:
						letter = "g";
						break;
					case Keys.D5:
						letter = "j";
						break;
					case Keys.D6:
						letter = "m";
						break;
					case Keys.D7:
						letter = "p";
						break;
					case Keys.D8:
						letter = "t";
						break;
					case Keys.D9:
						letter = "w";
						break;
					}
					DisplayInfo.a(letter);
				}
			}
			// Alt+D1 and Alt+Return end as MENU even though earlier rules set ENTER or RECORD.
			// Alt+Return only gets here when the windowed-mode toggle at the top did not take it.
			if (Keys.D1 == e.KeyCode && e.Alt || Keys.Return == e.KeyCode && e.Alt)
			{
				command = "MENU";
			}
			if (Keys.D1 == e.KeyCode && e.Control && e.Alt)
			{
				command = "INFO";
			}
			// In this mode, Ctrl or a "1" command means PREVLIST, and otherwise Alt means
			// NEXTLIST. Both become GLAUNCHBACK on the listed screens or when gq.a is set, or BACK
			// on screen 50.
			if (RuntimeFlags2.d | RuntimeFlags2.e)
			{
				if (e.Control || StringCompare.a(command, "1", false) == 0)
				{
					command = "PREVLIST";
				}
				else if (e.Alt)
				{
					command = "NEXTLIST";
				}
				if (StringCompare.a(command, "PREVLIST", false) == 0 || StringCompare.a(command, "NEXTLIST", false) == 0)
				{
					if (AppState.CurrentScreen == 60 || AppState.CurrentScreen == 70 || AppState.CurrentScreen == 7 || AppState.CurrentScreen == 29 || AppState.CurrentScreen == 1001 || AppState.CurrentScreen == 1002 || AppState.CurrentScreen == 1003 || AppState.CurrentScreen == 1004 || AppState.gq.a)
					{
						command = "GLAUNCHBACK";
					}
					else if (AppState.CurrentScreen == 50)
					{
						command = "BACK";
					}
				}
			}
			// Text-entry state of screen 2010: letters and digits become their own character
			// commands. D1 stays ENTER because of the ENTER check, so only D0 and D2 to D9 are
			// typed as digits.
			if (AppState.CurrentScreen == 2010 && AppState.ps == 2)
			{
				if (Keys.Back == e.KeyCode)
				{
					command = "DEL";
				}
				if (Keys.Space == e.KeyCode)
				{
					command = "SPACE";
				}
				if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
				{
					command = StringUtil.v(StringUtil.s("A") + (e.KeyCode - Keys.A));
				}
				if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && StringCompare.a(command, "ENTER", false) != 0)
				{
					command = StringUtil.v(StringUtil.s("0") + (e.KeyCode - Keys.D0));
				}
			}
			e.Handled = true;
			// AudioPlayer.a sees the raw key code and the built command before it is stored. A
			// false result drops the key without touching PendingCommand.
			if (!AudioPlayer.a((int)e.KeyCode, false, command))
			{
				e.Handled = true;
				return;
			}
			if (StringCompare.a(command, "", false) == 0)
			{
				return;
			}
			// Only the listed commands survive this mode. Any other is blanked, and the blank is
			// still stored below, clearing InputState.PendingCommand.
			if (RuntimeFlags2.d | RuntimeFlags2.e)
			{
				switch (command)
				{
				case "LEFT":
					if (!AppState.ef)
					{
						command = "PAGEUP";
					}
					break;
				case "RIGHT":
					if (!AppState.ef)
					{
						command = "PAGEDOWN";
					}
					break;
				case "GLAUNCHBACK":
					if (AppState.gq.a || AppState.CurrentScreen == 50)
					{
						command = "BACK";
					}
					break;
				case "BACK":
					if (AppState.CurrentScreen != 50)
					{
						command = "GLAUNCHGOBACK";
						AppState.ee = true;
					}
					break;
				case "NEXTLIST":
				case "PREVLIST":
				case "DOWN":
				case "UP":
				case "ENTER":
				case "PAGEDOWN":
				case "PAGEUP":
					break;
				default:
					command = "";
					break;
				}
			}
			// Outside screen 2010, when ef is clear, horizontal moves become page moves. For
			// example, a Left arrow on a list ends up as PAGEUP.
			if (AppState.CurrentScreen != 2010 && !AppState.ef)
			{
				if (StringCompare.a(command, "LEFT", false) == 0)
				{
					command = "PAGEUP";
				}
				else if (StringCompare.a(command, "RIGHT", false) == 0)
				{
					command = "PAGEDOWN";
				}
			}
			// Keyboard commands are stored with CommandReady set to false, unlike the mouse and
			// wheel paths, which set it to true.
			InputState.PendingCommand = command;
			InputState.cd = 0;
			InputState.cj = false;
			InputState.cg = false;
			InputState.CommandReady = false;
		}
	}

	/// <summary>
	/// InputState.be acts as a tick time before which clicks are ignored; clicks are also ignored
	/// while bop is set without ax. Left buttons usually set MouseHeld instead of a command, and
	/// other non-middle buttons become BACK.
	/// </summary>
	private void HandleMouseDown(MouseEventArgs e)
	{
		if (InputState.bop & !InputState.ax || InputState.be > this.ReadTickCount())
		{
			return;
		}
		InputState.bt = 160;
		// On screen 400 with am set, a left click in the middle half of the height is ENTER. For
		// example, with ScreenHeight 800 that is 200 < Y < 600. It writes Command and
		// PendingCommand but does not set CommandReady.
		if (InputState.am & AppState.CurrentScreen == 400 && e.Button == MouseButtons.Left && e.Y > AppState.ScreenHeight / 4.0 && e.Y < AppState.ScreenHeight - AppState.ScreenHeight / 4.0)
		{
			InputState.Command = "ENTER";
			InputState.PendingCommand = "ENTER";
			return;
		}
		if (AppState.mk && !InputState.ax)
		{
			return;
		}
		if (e.Button == MouseButtons.Middle)
		{
			InputState.PendingCommand = "ENTER";
			InputState.CommandReady = true;
			return;
		}
		// With ax set, left and right buttons give ENTER and BACK at once. Other buttons stop here
		// when mk is set and otherwise fall through.
		if (InputState.ax)
		{
			if (e.Button == MouseButtons.Left)
			{
				InputState.PendingCommand = "ENTER";
				InputState.CommandReady = true;
				return;
			}
			if (e.Button == MouseButtons.Right)
			{
				InputState.PendingCommand = "BACK";
				InputState.CommandReady = true;
				return;
			}
			if (AppState.mk)
			{
				return;
			}
		}
		if (e.Button == MouseButtons.Left)
		{
			if (AppState.gq.a)
			{
				InputState.MouseHeld = true;
				// bu mirrors AppState.gq.a at press time; MouseHeld is set in both cases.
				InputState.bu = true;
			}
			else
			{
				InputState.bu = false;
				InputState.MouseHeld = true;
			}
		}
		else
		{
			InputState.PendingCommand = "BACK";
			InputState.CommandReady = true;
		}
		// Only presses that reach this point reset the idle counters and show the cursor again;
		// the early returns above do not.
		AppState.nv = 0;
		CursorIdleState.e = 0;
		ShowCursor();
	}

	/// <summary>
	/// Flags a click only when azj is clear and ProcessLauncher.g() reports true.
	/// </summary>
	private void HandleMouseClick(object sender, MouseEventArgs e)
	{
		if (!azj && ProcessLauncher.g())
		{
			AppState.ClickPending = true;
		}
	}

	private void HandleMouseMoveEmpty(object sender, MouseEventArgs e)
	{
	}

	private void HandleLoadEmpty(object sender, EventArgs e)
	{
	}

	private void HandleShownEmpty(object sender, EventArgs e)
	{
	}

	private void HandleDragDropEmpty(object sender, DragEventArgs e)
	{
	}

	/// <summary>
	/// Closing is cancelled while aur is set or the amv thread is alive. Otherwise the first close
	/// plays a sound, calls sk(550) and sets ExitRequested, and the close goes ahead. A close after
	/// exit was requested passes straight through.
	/// </summary>
	private void HandleFormClosing(object sender, FormClosingEventArgs e)
	{
		if (aur)
		{
			e.Cancel = true;
			return;
		}
		if (amv != null && amv.IsAlive)
		{
			e.Cancel = true;
			return;
		}
		AppState.ld = true;
		if (AppState.ExitRequested)
		{
			return;
		}
		try
		{
			SoundPlayer.a(ref SoundPlayer.l);
			sk(550);
		}
		catch (Exception)
		{
		}
		AppState.ExitRequested = true;
	}

	/// <summary>
	/// Wheel notches are reported with a sign; for example, Delta -120 gives MOUSEDOWN and +120
	/// gives MOUSEUP, while 0 gives nothing. CommandReady is cleared before the new command and set
	/// again after it.
	/// </summary>
	private void HandleMouseWheel(object sender, MouseEventArgs e)
	{
		if (azj || InputState.bop || InputState.bq || AppState.mk)
		{
			return;
		}
		if (e.Delta <= -1)
		{
			InputState.cd = 0;
			InputState.cj = false;
			InputState.cg = false;
			InputState.CommandReady = false;
			AppState.nv = 0;
			InputState.PendingCommand = "MOUSEDOWN";
			InputState.CommandReady = true;
		}
		if (e.Delta >= 1)
		{
			InputState.cd = 0;
			InputState.cj = false;
			InputState.cg = false;
			InputState.CommandReady = false;
			AppState.nv = 0;
			InputState.PendingCommand = "MOUSEUP";
			InputState.CommandReady = true;
		}
	}

	private void HandleMouseUpEmpty(object sender, MouseEventArgs e)
	{
	}

	/// <summary>
	/// ei is reset on every activation, even when ml causes an early return.
	/// </summary>
	private void HandleActivated(object sender, EventArgs e)
	{
		AppState.ei = 0;
		if (AppState.ml)
		{
			return;
		}
		// Refits the window in windowed mode or calls jh(false, false) in full screen, but only
		// when ProcessLauncher.g() is true, the form is not minimized, and @in is set.
		if (ProcessLauncher.g() & base.WindowState != FormWindowState.Minimized & AppState.@in)
		{
			try
			{
				if (AppState.Windowed)
				{
					FitWindowToScreen();
				}
				else
				{
					jh(false, false);
				}
			}
			catch (Exception)
			{
			}
		}
		// AppHost.q is set only in full screen on screen 400, when not minimized, @in is set, and
		// BackgroundSlots.j is "VIDEO".
		if (AppState.Windowed || !AppState.@in || !(base.WindowState != FormWindowState.Minimized) || !(AppState.CurrentScreen == 400) || StringCompare.a(BackgroundSlots.j, "VIDEO", false) != 0)
		{
			return;
		}
		AppHost.q = true;
	}

	private void RememberSize(object sender, EventArgs e)
	{
		alq = base.Width;
		alr = base.Height;
	}

	/// <summary>
	/// Compares against the size saved by RememberSize. A resize that ends at the same dimensions
	/// does not refit the window.
	/// </summary>
	private void HandleSizeChanged(object sender, EventArgs e)
	{
		if (alq == base.Width && alr == base.Height)
		{
			return;
		}
		FitWindowToScreen();
	}

	private void ClampToScreen(object sender, EventArgs e)
	{
		KeyboardInput.WindowRect rect = default;
		if (AppState.di)
		{
			return;
		}
		try
		{
			if (base.WindowState == FormWindowState.Minimized | base.WindowState == FormWindowState.Maximized)
			{
				return;
			}
			if (AppState.Windowed && AppState.@in && !AppState.ml)
			{
				// The window is clamped to the primary screen. A left or top edge past that
				// screen's width or height moves back to 0.
				if (base.Width > Screen.PrimaryScreen.Bounds.Width)
				{
					base.Width = Screen.PrimaryScreen.Bounds.Width;
				}
				if (base.Height > Screen.PrimaryScreen.Bounds.Height)
				{
					base.Height = Screen.PrimaryScreen.Bounds.Height;
				}
				if (base.Left > Screen.PrimaryScreen.Bounds.Width)
				{
					base.Left = 0;
				}
				if (base.Top > Screen.PrimaryScreen.Bounds.Height)
				{
					base.Top = 0;
				}
				AppState.ScreenWidth = base.Width - AppState.iv;
				this.l.Left = 0;
				this.l.Top = 0;
				this.l.Height = base.ClientSize.Height;
				// KeyboardInput.bj fills rect from control l's handle, and the height is taken as
				// rect.d minus rect.b.
				KeyboardInput.bj(this.l.Handle, ref rect);
				AppState.ScreenHeight = rect.d - rect.b;
				this.fn();
				// For example, with ScreenWidth 1000 and pg 0, |256 - 1000| is 744, so sx is 256;
				// with pg 1000 it is |1256 - 1000|, 256, so sx is 744.
				AppState.sx = AppState.ScreenWidth - Math.Abs(256 + AppState.pg - AppState.ScreenWidth) * 1;
				AppState.mj = -20;
				// Resizing clears the current game entry's aa text and the search text before px()
				// runs.
				GameList.i[AppState.ol].aa = "";
				AppState.SearchText = "";
				px();
			}
		}
		catch (Exception)
		{
		}
	}
}
