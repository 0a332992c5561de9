/*
 * Runs the program's self-update and prepares per-game MAME bezel artwork. CheckForUpdate reads a
 * version from an info page and, when it is newer than the built-in 19.98, marks an update as
 * pending in DATA\AutoUpdate\Config.ini. DownloadAndInstallUpdate shuts down rendering, streams a
 * zip to that folder while drawing a progress bar, extracts it, and writes DATA\runit.bat, which
 * runs the setup and relaunches the program before the form closes. ApplyBezel builds artwork zips
 * in the MAME artworkgameex folder through AddFileToZip and 7za.exe, first keeping any existing
 * zip as .bak.zip, which DeleteArtworkArchive later puts back.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public partial class MainForm : Form
{
	/// <summary>
	/// Reads the Screensaver value under the program's per-user registry key. When it holds any
	/// text, the value is blanked and the system screensaver is switched back on, so the restore
	/// happens once per stored value. Any exception is swallowed.
	/// </summary>
	private void ClearScreensaverSetting()
	{
		try
		{
			string screensaver = global::AppState.RegistryUtil.GetValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix", "Screensaver", "").ToString();
			string empty = "";
			if (StringCompare.Compare(screensaver, empty, false) != 0)
			{
				global::AppState.RegistryUtil.SetValue(RegistryRoots.RegistryHive.CurrentUser, "Software\\RalveRix", "Screensaver", "", true);
				ScreenSaverUtil.SetActive(true);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Returns nothing. Its only lasting effect is the Config.ini it writes when the server reports
	/// a newer version, which DownloadAndInstallUpdate reads later.
	/// </summary>
	public void CheckForUpdate()
	{
		string infoUrl = "https://updates.example/info";
		string downloadUrl = "https://updates.example/download";
		infoUrl += "ae";
		downloadUrl += "ae";
		downloadUrl += ".php";
		infoUrl += ".php";
		// Each random part starts with an integer of up to eight digits and gets 61 letters
		// appended, because the loop runs for counts 0 through 60. Rnd()*24 is rounded to 0..24,
		// so the letters range from A to Y.
		StringUtil.Randomize();
		string randomA = Convert.ToInt32(StringUtil.Rnd() * 1e+08f).ToString();
		int countA = 0;
		do
		{
			randomA = randomA + StringUtil.Chr(StringUtil.Asc("A") + Convert.ToInt32(StringUtil.Rnd() * 24f));
			checked
			{
				++countA;
			}
		}
		while (countA <= 60);
		string randomB = Convert.ToInt32(StringUtil.Rnd() * 1e+08f).ToString();
		int countB = 0;
		do
		{
			randomB = randomB + StringUtil.Chr(StringUtil.Asc("A") + Convert.ToInt32(StringUtil.Rnd() * 24f));
			checked
			{
				++countB;
			}
		}
		while (countB <= 60);
		// randomKey goes into the parameter name, not its value. For example, 4711 gives the query
		// "?rnd=<randomA>&rnd4711=<randomB>", so every request has a different query string.
		int randomKey = Convert.ToInt32(StringUtil.Rnd() * 2e+07f);
		downloadUrl = downloadUrl + "?rnd=" + randomA + "&rnd" + randomKey + "=" + randomB;
		infoUrl = infoUrl + "?rnd=" + randomA + "&rnd" + randomKey + "=" + randomB;
		string pageContents = "";
		// If the download fails, pageContents stays empty, no <version> tag is found, and the
		// method ends without writing anything.
		try
		{
			pageContents = DownloadPage(infoUrl);
		}
		catch (Exception)
		{
		}
		int start = StringUtil.InStr(pageContents, "<version>");
		if (start >= 1)
		{
			checked
			{
				// start moves just past the tag's '>', and end is the next '<'. For
				// "<version>20.1</version>" the text between them is "20.1". An empty value makes
				// end equal start, so the check below skips it.
				start = StringUtil.InStrFrom(start, pageContents, ">") + 1;
				int end = StringUtil.InStrFrom(start, pageContents, "<");
				if (end > start)
				{
					double version = 0.0;
					try
					{
						// A value that cannot be parsed leaves version at 0.0, and the version >
						// 0.0 check then does nothing.
						version = ProcessLauncher.ParseNumber(StringUtil.Mid(pageContents, start, end - start));
					}
					catch (Exception)
					{
					}
					if (version > 0.0)
					{
						try
						{
							// Only a strictly newer server version writes the config. For example,
							// 20.01 against 19.98 writes it, while 19.98 itself does not.
							if (ProcessLauncher.ParseNumber("19.98") < version)
							{
								try
								{
									EnsureFolder(global::AppState.AppPath + "\\DATA\\AutoUpdate");
								}
								catch (Exception)
								{
								}
								IniFile config = new IniFile(global::AppState.AppPath + "\\DATA\\AutoUpdate\\Config.ini");
								config.Write("SETTINGS", "VERSION", "19.98");
								config.Write("SETTINGS", "Update", "True");
								config.Save();
							}
						}
						catch (Exception)
						{
							// Any failure while creating the folder or saving the config shows
							// this message box instead of ending the check silently.
							StringUtil.ShowMessage("gg", 0, null);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// skipShutdown set to true skips stopping music, waiting for the worker and tearing down the
	/// display device. The method returns true only after the installer batch file has been
	/// started. Every path, including failure and user cancel, sets ExitRequested and closes the
	/// form.
	/// </summary>
	private bool DownloadAndInstallUpdate(bool skipShutdown)
	{
		bool result = false;
		bool wasWindowed = global::AppState.Windowed;
		long contentLength = 0L;
		checked
		{
			// IsUpdating is set and all four timers are stopped so no render, input, clock or idle
			// tick runs while the form is repurposed as the download screen.
			global::AppState.IsUpdating = true;
			displayTimer.Enabled = false;
			inputTimer.Enabled = false;
			clockTimer.Enabled = false;
			idleTimer.Enabled = false;
			bool cancelled = false;
			try
			{
				// Opened at the start and written only after a successful launch, so a failed or
				// cancelled download leaves Update=True for the next run.
				IniFile config = new IniFile(global::AppState.AppPath + "\\DATA\\AutoUpdate\\Config.ini");
				StopAllMedia();
				if (!skipShutdown)
				{
					StopMusic();
				}
				Graphics graphics;
				if (!skipShutdown)
				{
					if (workerThread != null)
					{
						// Checks the worker thread up to 3001 times, stopping early once it has
						// ended, then waits briefly. Teardown continues even if the thread is
						// still alive.
						int waitCount = 0;
						do
						{
							if (!workerThread.IsAlive)
							{
								break;
							}
							waitCount++;
						}
						while (waitCount <= 3000);
						Wait(1);
					}
					// Textures are released before the device is disposed below. Each later step
					// has its own try, so a failed Dispose still clears the device reference.
					ReleaseTextures(true, false, true);
					DisplayInfo.Release(ref DisplayInfo.BackgroundTexture);
					DisplayInfo.Release(ref DisplayInfo.OverlayTexture);
					if (AppHost.Notifier != null)
					{
						try
						{
							ShutdownDisplay(true);
							try
							{
								if ((object)AppHost.Device != null)
								{
									try
									{
										((SlimDX.ComObject)AppHost.Device).Dispose();
									}
									catch (Exception)
									{
									}
									try
									{
										AppHost.Device = null;
									}
									catch (Exception)
									{
									}
								}
							}
							catch (Exception)
							{
							}
							Wait(1000);
						}
						catch (Exception)
						{
						}
					}
				}
				if (!global::AppState.Windowed)
				{
					SetTaskbarButtonVisible(true);
				}
				// Switching to Sizable and back to None re-applies the borderless style. In
				// fullscreen, when the render resolution differs from the desktop, the window is
				// restored and then maximized again, with events pumped between steps, so it fills
				// the desktop again.
				base.FormBorderStyle = FormBorderStyle.Sizable;
				base.Focus();
				if (!global::AppState.Windowed)
				{
					base.FormBorderStyle = FormBorderStyle.None;
					if (global::AppState.ScreenWidth != global::AppState.DesktopWidth | global::AppState.ScreenHeight != global::AppState.DesktopHeight)
					{
						base.WindowState = FormWindowState.Normal;
						ProcessEvents();
						base.WindowState = FormWindowState.Maximized;
						ProcessEvents();
					}
					else
					{
						base.WindowState = FormWindowState.Maximized;
					}
				}
				string mediaFile = global::AppState.AppPath + BackupEnums.ThemeMediaPath + "updateani1.gif";
				if (FileHelper.Exists(ref mediaFile))
				{
					updateAnimation.Image = Image.FromFile(global::AppState.AppPath + BackupEnums.ThemeMediaPath + "updateani1.gif");
				}
				else if (Logger.FileExists(global::AppState.AppPath + "\\MEDIA\\updateani1.gif"))
				{
					updateAnimation.Image = Image.FromFile(global::AppState.AppPath + "\\MEDIA\\updateani1.gif");
				}
				Image background;
				// The MEDIA fallback is opened without an existence check, so a missing background
				// file throws into the catch block and takes the restart-only path.
				mediaFile = global::AppState.AppPath + BackupEnums.ThemeMediaPath + "AutoUpdate1.png";
				if (FileHelper.Exists(ref mediaFile))
				{
					background = Image.FromStream(File.OpenRead(global::AppState.AppPath + BackupEnums.ThemeMediaPath + "AutoUpdate1.png"));
				}
				else
				{
					// Read through a stream, so that the path's backslashes work under Mono as well.
					background = Image.FromStream(File.OpenRead(global::AppState.AppPath + "\\MEDIA\\AutoUpdate1.png"));
				}
				// The canvas matches the desktop in fullscreen and the client area in windowed
				// mode. All later bar and text sizes derive from its width W and height H.
				if (!global::AppState.Windowed)
				{
					updateScreen.Image = new Bitmap(global::AppState.DesktopWidth, global::AppState.DesktopHeight);
				}
				else
				{
					updateScreen.Image = new Bitmap(ClientSize.Width, ClientSize.Height);
				}
				// The animation is 1/5.5 of the canvas, placed top-right with a 2 px margin. For
				// 1920x1080 it is 349x196 at left 1569.
				updateAnimation.Width = Convert.ToInt32((double)updateScreen.Image.Width / 5.5);
				updateAnimation.Height = Convert.ToInt32((double)updateScreen.Image.Height / 5.5);
				updateAnimation.SizeMode = PictureBoxSizeMode.Zoom;
				updateAnimation.Left = updateScreen.Image.Width - updateAnimation.Width - 2;
				updateAnimation.Top = 2;
				graphics = Graphics.FromImage(updateScreen.Image);
				graphics.CompositingQuality = CompositingQuality.HighQuality;
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
				graphics.SmoothingMode = SmoothingMode.HighQuality;
				if (!global::AppState.Windowed)
				{
					graphics.DrawImage(background, new RectangleF(0f, 0f, global::AppState.DesktopWidth, global::AppState.DesktopHeight));
				}
				else
				{
					graphics.DrawImage(background, new RectangleF(0f, 0f, ClientSize.Width, ClientSize.Height));
				}
				// BackgroundImage is a copy made now, so it keeps the plain background while the
				// progress bar is drawn onto updateScreen.Image.
				BackgroundImage = new Bitmap(updateScreen.Image);
				updateScreen.SizeMode = PictureBoxSizeMode.StretchImage;
				updateScreen.Dock = DockStyle.Fill;
				updateScreen.Visible = true;
				updateScreen.Refresh();
				updateAnimation.Visible = true;
				updateAnimation.Refresh();
				updateAnimation.BringToFront();
				updateAnimation.BackColor = Color.Transparent;
				Show();
				// High quality was used only for the one-time background scaling. Speed settings
				// are used for the repeated progress drawing.
				graphics.CompositingQuality = CompositingQuality.HighSpeed;
				graphics.InterpolationMode = InterpolationMode.Low;
				graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
				graphics.SmoothingMode = SmoothingMode.HighSpeed;
				StringUtil.Randomize();
				// Three strings of 61 lowercase letters, a to y, used both joined together and as
				// separate parameters in the download query.
				string randomA = "";
				int countA = 0;
				do
				{
					randomA = randomA + StringUtil.Chr(StringUtil.Asc("a") + Convert.ToInt32(StringUtil.Rnd() * 24f));
					++countA;
				}
				while (countA <= 60);
				string randomB = "";
				int countB = 0;
				do
				{
					randomB = randomB + StringUtil.Chr(StringUtil.Asc("a") + Convert.ToInt32(StringUtil.Rnd() * 24f));
					++countB;
				}
				while (countB <= 60);
				string randomC = "";
				int countC = 0;
				do
				{
					randomC = randomC + StringUtil.Chr(StringUtil.Asc("a") + Convert.ToInt32(StringUtil.Rnd() * 24f));
					++countC;
				}
				while (countC <= 60);
				string downloadUrl = "https://updates.example/download";
				downloadUrl += ".php";
				WebRequest webRequest = WebRequest.Create(downloadUrl + "?ultrannewrand=" + ObjectConverter.ToText(Convert.ToInt32(StringUtil.Rnd() * 1e+09f)) + randomA + randomB + randomC + "&rand2=" + randomA + "&rand3=" + randomB + "&rand4=" + randomC);
				if (webRequest is HttpWebRequest)
				{
					((HttpWebRequest)webRequest).UserAgent = "RalveRix";
				}
				// contentLength is read only from an HTTP response. Otherwise it stays 0, the
				// download loop below never runs, and the created zip stays empty.
				WebResponse response = webRequest.GetResponse();
				if (response is HttpWebResponse)
				{
					_ = ((HttpWebResponse)response).LastModified;
					contentLength = ((HttpWebResponse)response).ContentLength;
				}
				// step is the number of pixels the bar grows per chunk: bar width (W - 1 -
				// 2*round(W/14)) divided by the chunk count. The loops adjust chunkKb until step
				// is at most 1, and the loops after GetResponseStream bring chunkKb back to
				// exactly 128 and recompute step for it. For W=1920 and a 50 MB file, the bar is
				// 1645 px across 400 chunks, so step is about 4.11.
				int chunkKb = 128;
				double step = (double)(updateScreen.Image.Width - 1 - Convert.ToInt32((double)updateScreen.Image.Width / 14.0) * 2) / ((double)contentLength / (1024.0 * (double)chunkKb));
				while (step < 1.0)
				{
					chunkKb++;
					step = (double)(updateScreen.Image.Width - 1 - Convert.ToInt32((double)updateScreen.Image.Width / 14.0) * 2) / ((double)contentLength / (1024.0 * (double)chunkKb));
				}
				while (step > 1.0)
				{
					chunkKb--;
					step = (double)(updateScreen.Image.Width - 1 - Convert.ToInt32((double)updateScreen.Image.Width / 14.0) * 2) / ((double)contentLength / (1024.0 * (double)chunkKb));
				}
				Stream responseStream = response.GetResponseStream();
				while (chunkKb < 128)
				{
					chunkKb++;
					step = (double)(updateScreen.Image.Width - 1 - Convert.ToInt32((double)updateScreen.Image.Width / 14.0) * 2) / ((double)contentLength / (1024.0 * (double)chunkKb));
				}
				while (chunkKb > 128)
				{
					chunkKb--;
					step = (double)(updateScreen.Image.Width - 1 - Convert.ToInt32((double)updateScreen.Image.Width / 14.0) * 2) / ((double)contentLength / (1024.0 * (double)chunkKb));
				}
				// The response body is copied chunk by chunk into RalveRixUpdateSetup.zip, which
				// is extracted below.
				BinaryReader binaryReader = new BinaryReader(responseStream);
				Stream stream = File.Create(global::AppState.AppPath + "\\DATA\\AutoUpdate\\RalveRixUpdateSetup.zip");
				int frameCounter = 0;
				double barWidth = 0.0;
				long downloaded = 0L;
				// Vertical gradient from near-white at the bar's top to dark blue below it.
				LinearGradientBrush brush = new LinearGradientBrush(new Point(0, Convert.ToInt32((double)updateScreen.Image.Height / 2.0) - 1), new Point(0, Convert.ToInt32((double)updateScreen.Image.Height / 2.0) + updateScreen.Image.Height - Convert.ToInt32((double)updateScreen.Image.Height / 1.06) + 2), Color.FromArgb(255, 250, 250, 255), Color.FromArgb(255, 0, 0, 55));
				ReadTickCount();
				Font font = new Font("Arial", Convert.ToSingle((double)updateScreen.Image.Height / 26.0), FontStyle.Regular, GraphicsUnit.Pixel);
				// Total size in MB. The loop keeps at most one digit after the dot ("12.34"
				// becomes "12.3"), and the check below removes a trailing ".0" ("12.0" becomes
				// "12").
				string totalText = Math.Round((double)contentLength / 1024.0 / 1024.0, 1).ToString();
				while (StringUtil.InStr(totalText, ".") < StringUtil.Len(totalText) - 1 && StringUtil.InStr(totalText, ".") > 1)
				{
					totalText = StringUtil.Mid(totalText, 1, StringUtil.Len(totalText) - 1);
				}
				if (StringUtil.Len(totalText) > 2 && StringCompare.Compare(StringUtil.Right(totalText, 2), ".0", false) == 0)
				{
					totalText = StringUtil.Mid(totalText, 1, StringUtil.Len(totalText) - 2);
				}
				int width = Width;
				int height = Height;
				// Outline of the bar: x = W/14, y = H/2 - 1, height H - round(H/1.06). For H=1080
				// that height is 1080 - 1019 = 61 px.
				graphics.DrawRectangle(Pens.Black, new Rectangle(Convert.ToInt32((double)updateScreen.Image.Width / 14.0), Convert.ToInt32((double)updateScreen.Image.Height / 2.0) - 1, updateScreen.Image.Width - Convert.ToInt32((double)updateScreen.Image.Width / 14.0 * 2.0), updateScreen.Image.Height - Convert.ToInt32((double)updateScreen.Image.Height / 1.06)));
				// Ends once the counted bytes reach contentLength - 1.
				while (downloaded + 1L < contentLength)
				{
					// After a resize, the animation is re-laid out from the control's current
					// size, not from the canvas image.
					if (Width != width | Height != height)
					{
						updateAnimation.Width = Convert.ToInt32((double)updateScreen.Width / 5.5);
						updateAnimation.Height = Convert.ToInt32((double)updateScreen.Height / 5.5);
						updateAnimation.SizeMode = PictureBoxSizeMode.Zoom;
						updateAnimation.Left = updateScreen.Width - updateAnimation.Width - 2;
						updateAnimation.Top = 2;
						width = Width;
						height = Height;
					}
					// The file write uses the returned buffer's real length, while downloaded
					// always advances by the full chunk size, as does barWidth via step.
					byte[] buffer = binaryReader.ReadBytes(1024 * chunkKb);
					downloaded += 1024 * chunkKb;
					stream.Write(buffer, 0, StringUtil.UBound(buffer) + 1);
					barWidth += step;
					string doneText = Math.Round((double)downloaded / 1024.0 / 1024.0, 1).ToString();
					// A whole number such as "3" gets ".0" so the label always shows one decimal.
					if (StringUtil.InStr(doneText, ".") <= 0)
					{
						doneText += ".0";
					}
					while (StringUtil.InStr(doneText, ".") < StringUtil.Len(doneText) - 1 && StringUtil.InStr(doneText, ".") > 1)
					{
						doneText = StringUtil.Mid(doneText, 1, StringUtil.Len(doneText) - 1);
					}
					// Drawing happens only when frameCounter is 0: on the first chunk, then on
					// every second chunk (3, 5, 7...). Events are pumped just before each of those
					// redraws except the first.
					if (frameCounter > 1)
					{
						ProcessEvents();
						Wait(1);
						frameCounter = 0;
					}
					if (frameCounter == 0)
					{
						graphics.FillRectangle(brush, new RectangleF((float)(Convert.ToInt32((double)updateScreen.Image.Width / 14.0) + 1), (float)Convert.ToInt32((double)updateScreen.Image.Height / 2.0), Convert.ToSingle(barWidth), (float)(updateScreen.Image.Height - Convert.ToInt32((double)updateScreen.Image.Height / 1.06))));
						string label = doneText + " / " + totalText + " MB";
						// The "done / total MB" label is drawn only once the filled part is wider
						// than the text plus a W/160 margin, so it never spills past the fill.
						if (barWidth - (double)updateScreen.Image.Width / 160.0 > graphics.MeasureString(label, font).Width)
						{
							float textX = (float)Convert.ToInt32((double)updateScreen.Image.Width / 14.0) + Convert.ToSingle((double)updateScreen.Image.Width / 160.0);
							float textY = (float)Convert.ToInt32((double)updateScreen.Image.Height / 2.0) + Convert.ToSingle((double)updateScreen.Image.Width / 300.0);
							// Nine black draws at offsets -1..+1 in x and y form an outline, and
							// the white draw on top makes the text readable on the gradient.
							float minX = textX - 1f;
							float maxX = textX + 1f;
							float x = minX;
							while (x <= maxX)
							{
								float minY = textY - 1f;
								float maxY = textY + 1f;
								float y = minY;
								while (y <= maxY)
								{
									graphics.DrawString(label, font, Brushes.Black, new PointF(x, y));
									y += 1f;
								}
								x += 1f;
							}
							graphics.DrawString(label, font, Brushes.White, new PointF(textX, textY));
						}
						updateScreen.Refresh();
					}
					frameCounter++;
					// Losing focus, a requested exit, or holding Escape (virtual key 27) cancels
					// the update. cancelled is set before the throw so the catch block does not
					// write the restart batch.
					if (!global::AppState.IsActive() || global::AppState.ExitRequested || KeyboardInput.GetKeyState(27) != 0)
					{
						GraphicsUtil.Release(ref graphics);
						global::AppState.ExitRequested = true;
						cancelled = true;
						throw new ExternalException();
					}
				}
				// The graphics and file are released before extraction so the zip is complete and
				// no longer open.
				GraphicsUtil.Release(ref graphics);
				stream.Flush();
				stream.Close();
				try
				{
					// Older installer executables are deleted before extraction. A failure here is
					// ignored.
					Logger.DeleteFile(global::AppState.AppPath + "\\DATA\\AUTOUPDATE\\gameexsetup.exe");
				}
				catch (Exception)
				{
				}
				try
				{
					Logger.DeleteFile(global::AppState.AppPath + "\\DATA\\AUTOUPDATE\\gameexsetuparcadeedition.exe");
				}
				catch (Exception)
				{
				}
				FileHelper.ExtractZip(global::AppState.AppPath + "\\DATA\\AutoUpdate\\RalveRixUpdateSetup.zip", global::AppState.AppPath + "\\DATA\\AUTOUPDATE");
				// The batch starts with the drive from AppPath (for example "C:"), because CD
				// alone does not change drive in cmd. It then waits through three sleep.exe runs,
				// runs the setup silently, and restarts this executable with -quick.
				StreamWriter streamWriter = new StreamWriter(File.Create(global::AppState.AppPath + "\\DATA\\runit.bat"), textEncoding);
				streamWriter.WriteLine("");
				streamWriter.WriteLine("@ECHO OFF");
				streamWriter.WriteLine(StringUtil.Mid(global::AppState.AppPath, 1, 2));
				streamWriter.WriteLine("CD \"" + global::AppState.AppPath + "\\DATA\\AUTOUPDATE\"");
				streamWriter.WriteLine("\"" + global::AppState.AppPath + "\\sleep.exe\"");
				streamWriter.WriteLine("\"" + global::AppState.AppPath + "\\sleep.exe\"");
				streamWriter.WriteLine("\"" + global::AppState.AppPath + "\\sleep.exe\"");
				streamWriter.WriteLine("RalveRixSetup.exe /SUPPRESS /SILENT /NOCANCEL");
				streamWriter.WriteLine("CD \"" + global::AppState.AppPath + "\"");
				streamWriter.WriteLine(Process.GetCurrentProcess().ProcessName + ".exe -quick");
				streamWriter.Flush();
				streamWriter.Close();
				ProcessLauncher.Run("\"" + global::AppState.AppPath + "\\DATA\\runit.bat\"", 0, false);
				// These flags and the restored Windowed value are set before Close so the shutdown
				// path sees a pending restart.
				global::AppState.RestartPending = true;
				global::AppState.ExitRequested = true;
				global::AppState.Windowed = wasWindowed;
				Close();
				// The Update flag and version are cleared so the next start does not repeat the
				// install.
				config.Write("SETTINGS", "Update", "False");
				config.Write("SETTINGS", "Version", "");
				config.Save();
				result = true;
			}
			catch (Exception)
			{
				// A failure other than a cancel writes a batch that only relaunches the program.
				// About nine seconds of waiting, with events pumped, pass between its first line
				// and the rest.
				if (!cancelled)
				{
					StreamWriter restartWriter = new StreamWriter(File.Create(global::AppState.AppPath + "\\DATA\\runit.bat"), textEncoding);
					restartWriter.WriteLine("");
					Wait(1000);
					ProcessEvents();
					Wait(1000);
					ProcessEvents();
					Wait(1000);
					ProcessEvents();
					Wait(1000);
					ProcessEvents();
					Wait(1000);
					ProcessEvents();
					Wait(1000);
					ProcessEvents();
					Wait(1000);
					ProcessEvents();
					Wait(1000);
					ProcessEvents();
					Wait(1000);
					ProcessEvents();
					restartWriter.WriteLine("@ECHO OFF");
					restartWriter.WriteLine(StringUtil.Mid(global::AppState.AppPath, 1, 2));
					restartWriter.WriteLine("CD \"" + global::AppState.AppPath + "\"");
					restartWriter.WriteLine("\"" + global::AppState.AppPath + "\\sleep.exe\"");
					restartWriter.WriteLine("\"" + global::AppState.AppPath + "\\sleep.exe\"");
					restartWriter.WriteLine(Process.GetCurrentProcess().ProcessName + ".exe -quick");
					restartWriter.Flush();
					restartWriter.Close();
					ProcessLauncher.Run("\"" + global::AppState.AppPath + "\\DATA\\runit.bat\"", 0, false);
				}
				global::AppState.Windowed = wasWindowed;
				global::AppState.ExitRequested = true;
				Close();
			}
			return result;
		}
	}

	/// <summary>
	/// The name is lower-cased and ".zip" removed, so "Pacman.ZIP" becomes "pacman". If a backup
	/// exists, it is copied over the generated zip and deleted; otherwise the generated zip is
	/// deleted. The result is false only when an exception occurs.
	/// </summary>
	private bool DeleteArtworkArchive(string romName)
	{
		bool result;
		try
		{
			romName = StringUtil.Replace(StringUtil.LCase(romName), ".zip", "");
			if (Logger.FileExists(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".bak.zip"))
			{
				File.Copy(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".bak.zip", AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip", true);
				Logger.DeleteFile(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".bak.zip");
			}
			else if (Logger.FileExists(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip"))
			{
				Logger.DeleteFile(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip");
			}
			result = true;
		}
		catch (Exception)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Picks one of three ways to make a game's bezel. Static version-1 art is used when the
	/// builder is off, not allowed, or the game is vertical ("V") under BezelVersion 1. Static
	/// version-2 art is used for other BezelVersion values in that case. Otherwise BezelBuilder
	/// generates it. False means no artwork was made or something failed.
	/// </summary>
	private bool ApplyBezel(GameList.GameEntry game, bool allowBuilder)
	{
		checked
		{
			bool result;
			try
			{
				string romName = game.RomName;
				if (!MediaPaths.UseBezelBuilder || !allowBuilder || (global::AppState.ConfigStore.GetInt("INTERNAL", "BezelVersion", 1) == 1 && StringCompare.Compare(StringUtil.UCase(game.Orientation), "V", false) == 0))
				{
					// Version 1 needs both the configured image and its mask under MEDIA\BEZEL; if
					// either is missing, it returns false before touching the artwork folder.
					if (global::AppState.ConfigStore.GetInt("INTERNAL", "BezelVersion", 1) == 1)
					{
						if (Logger.FileExists(global::AppState.AppPath + "\\MEDIA\\BEZEL\\" + MediaPaths.BezelImage))
						{
							if (Logger.FileExists(global::AppState.AppPath + "\\MEDIA\\BEZEL\\" + MediaPaths.BezelMask))
							{
								romName = StringUtil.Replace(StringUtil.LCase(romName), ".zip", "");
								string artworkFolder = AppOptions2.MameFolder + "\\artworkgameex";
								if (!FileHelper.DirectoryExists(ref artworkFolder))
								{
									StringUtil.MkDir(AppOptions2.MameFolder + "\\artworkgameex");
								}
								// An existing zip is copied to .bak.zip only when no backup exists
								// yet, so the first original is kept across repeated calls. The
								// zip is then deleted so the archive is rebuilt from scratch.
								if (Logger.FileExists(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip"))
								{
									if (!Logger.FileExists(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".bak.zip"))
									{
										File.Copy(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip", AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".bak.zip", true);
									}
									Logger.DeleteFile(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip");
								}
								string zipPath = AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip";
								// The entries are renamed inside the archive: bezel.art becomes
								// <rom>.art, the image becomes bezel.png, and the mask becomes
								// bezelmask.png.
								AddFileToZip(ref zipPath, global::AppState.AppPath + "\\MEDIA\\BEZEL\\bezel.art", romName + ".art");
								AddFileToZip(ref zipPath, global::AppState.AppPath + "\\MEDIA\\BEZEL\\" + MediaPaths.BezelImage, "bezel.png");
								AddFileToZip(ref zipPath, global::AppState.AppPath + "\\MEDIA\\BEZEL\\" + MediaPaths.BezelMask, "bezelmask.png");
								result = true;
							}
							else
							{
								result = false;
							}
						}
						else
						{
							result = false;
						}
					}
					else
					{
						// MediaPaths.BezelImage is shared state. The name chosen here stays set
						// after this call and is what later readers, including the version-1 path,
						// will see.
						MediaPaths.BezelImage = "mame43.png";
						string layoutFile = "bezel43.lay";
						string customImage = "";
						if (Logger.FileExists(global::AppState.AppPath + "\\MEDIA\\BEZELV2\\" + MediaPaths.BezelImage))
						{
							if (StringCompare.Compare(StringUtil.LCase(game.Orientation), "v", false) != 0)
							{
								MediaPaths.BezelImage = "MAME-Horizontal.png";
								layoutFile = "bezel169Horiz.lay";
								// Horizontal games need a widescreen desktop. 1920x1080 (1.78)
								// passes, while 1280x1024 (1.25) returns false before any file is
								// changed.
								if ((double)global::AppState.DesktopWidth / (double)global::AppState.DesktopHeight <= 1.55)
								{
									return false;
								}
								if (Logger.FileExists(MediaPaths.CustomBezelFolder + "\\" + game.RomName + ".png"))
								{
									customImage = StringUtil.Replace(MediaPaths.CustomBezelFolder + "\\" + game.RomName + ".png", "\\", Logger.DirSeparator);
								}
							}
							else if ((double)global::AppState.DesktopWidth / (double)global::AppState.DesktopHeight > 1.55 && Logger.FileExists(MediaPaths.CustomBezelFolder + "\\" + game.RomName + ".png"))
							{
								MediaPaths.BezelImage = "mame169.png";
								layoutFile = "bezel169.lay";
								customImage = StringUtil.Replace(MediaPaths.CustomBezelFolder + "\\" + game.RomName + ".png", "\\", Logger.DirSeparator);
							}
							romName = StringUtil.Replace(StringUtil.LCase(romName), ".zip", "");
							string artworkFolder = AppOptions2.MameFolder + "\\artworkgameex";
							if (!FileHelper.DirectoryExists(ref artworkFolder))
							{
								StringUtil.MkDir(AppOptions2.MameFolder + "\\artworkgameex");
							}
							if (Logger.FileExists(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip"))
							{
								if (!Logger.FileExists(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".bak.zip"))
								{
									File.Copy(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip", AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".bak.zip", true);
								}
								Logger.DeleteFile(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip");
							}
							string zipPath = AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip";
							// The layout is stored as <rom>.lay. The image entry uses the chosen
							// image name, whether its content comes from the custom PNG or from
							// MEDIA\BEZELV2.
							AddFileToZip(ref zipPath, global::AppState.AppPath + "\\MEDIA\\BEZELV2\\" + layoutFile, romName + ".lay");
							if (StringCompare.Compare(customImage, "", false) != 0)
							{
								AddFileToZip(ref zipPath, customImage, MediaPaths.BezelImage);
							}
							else
							{
								AddFileToZip(ref zipPath, global::AppState.AppPath + "\\MEDIA\\BEZELV2\\" + MediaPaths.BezelImage, MediaPaths.BezelImage);
							}
							result = true;
						}
						else
						{
							result = false;
						}
					}
				}
				else
				{
					// This path uses game.RomName as given, without the lower-casing and ".zip"
					// removal of the static paths.
					string artworkFolder = AppOptions2.MameFolder + "\\artworkgameex";
					if (!FileHelper.DirectoryExists(ref artworkFolder))
					{
						StringUtil.MkDir(AppOptions2.MameFolder + "\\artworkgameex");
					}
					if (Logger.FileExists(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip"))
					{
						if (!Logger.FileExists(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".bak.zip"))
						{
							File.Copy(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip", AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".bak.zip", true);
						}
						Logger.DeleteFile(AppOptions2.MameFolder + "\\artworkgameex\\" + romName + ".zip");
					}
					BezelBuilder builder = new BezelBuilder();
					BezelEntry value = default(BezelEntry);
					// The default offset of -10 applies when there is no entry. A clone looks up
					// its parent's entry instead of its own.
					float offset = -10f;
					string key = game.RomName;
					if (StringCompare.Compare(game.Parent, "", false) != 0)
					{
						key = game.Parent;
					}
					if (MediaPaths.BezelInfo.Offsets.TryGetValue(key, out value))
					{
						offset = value.Offset;
					}
					if (global::AppState.ConfigStore.GetInt("INTERNAL", "BezelVersion", 1) == 1)
					{
						// Orientations H, HH and HHH count as horizontal and pass false as the
						// last argument; any other value passes true. BezelVersion 1 uses
						// BuildClassic and other versions use BuildLayout.
						if (StringCompare.Compare(StringUtil.UCase(game.Orientation), "H", false) == 0 | StringCompare.Compare(StringUtil.UCase(game.Orientation), "HH", false) == 0 | StringCompare.Compare(StringUtil.UCase(game.Orientation), "HHH", false) == 0)
						{
							builder.BuildClassic(game.RomName, game.Parent, game.Description, game.Year, game.Manufacturer, game.Category, game.Driver, offset, false);
						}
						else
						{
							builder.BuildClassic(game.RomName, game.Parent, game.Description, game.Year, game.Manufacturer, game.Category, game.Driver, offset, true);
						}
					}
					else if (StringCompare.Compare(StringUtil.UCase(game.Orientation), "H", false) == 0 | StringCompare.Compare(StringUtil.UCase(game.Orientation), "HH", false) == 0 | StringCompare.Compare(StringUtil.UCase(game.Orientation), "HHH", false) == 0)
					{
						builder.BuildLayout(game.RomName, game.Parent, game.Description, game.Year, game.Manufacturer, game.Category, game.Driver, offset, false);
					}
					else
					{
						builder.BuildLayout(game.RomName, game.Parent, game.Description, game.Year, game.Manufacturer, game.Category, game.Driver, offset, true);
					}
					result = true;
				}
			}
			catch (Exception ex)
			{
				// Logs the message and stack trace, then returns false.
				Logger.Write(ex.Message + StringUtil.NewLine + ex.StackTrace);
				result = false;
			}
			return result;
		}
	}

	/// <summary>
	/// Adds one file to a zip using 7za's "a -tzip" command. When entryName is given, the source is
	/// first copied into %TEMP%\gxtmpzip under that name, so the archive stores it with that name.
	/// The temp folder is emptied before and after. Returns true unless an exception escapes.
	/// </summary>
	private bool AddFileToZip(ref string zipPath, string sourceFile, string entryName = "")
	{
		checked
		{
			if (StringCompare.Compare(entryName, "", false) == 0)
			{
				StringUtil.MidFrom(sourceFile, StringUtil.InStrRev(sourceFile, Logger.DirSeparator) + 1);
			}
			string tempFolder = FileHelper.GetTempFolder();
			// Adds a trailing backslash if missing so "gxtmpzip" becomes a subfolder of the temp
			// path.
			if (StringCompare.Compare(StringUtil.Right(tempFolder, 1), "\\", false) != 0)
			{
				tempFolder += "\\";
			}
			tempFolder += "gxtmpzip";
			if (Logger.DirectoryExists(tempFolder))
			{
				string[] files = Logger.GetFiles(tempFolder, "*.*");
				for (int i = 0; i < files.Length; i++)
				{
					Logger.DeleteFile(files[i]);
				}
			}
			if (!Logger.DirectoryExists(tempFolder))
			{
				StringUtil.MkDir(tempFolder);
			}
			if (StringCompare.Compare(entryName, "", false) != 0)
			{
				File.Copy(sourceFile, tempFolder + "\\" + entryName, true);
				sourceFile = tempFolder + "\\" + entryName;
			}
			StringUtil.Shell("\"" + global::AppState.AppPath + "\\7za.exe\" a -tzip \"" + zipPath + "\" \"" + sourceFile + "\"", 0, true, -1);
			Wait(3);
			if (Logger.DirectoryExists(tempFolder))
			{
				string[] remaining = Logger.GetFiles(tempFolder, "*.*");
				for (int j = 0; j < remaining.Length; j++)
				{
					Logger.DeleteFile(remaining[j]);
				}
			}
			try
			{
				// Removing the folder may fail, for example if files remain; the failure is
				// ignored.
				Directory.Delete(tempFolder);
			}
			catch (Exception)
			{
			}
			return true;
		}
	}

	/// <summary>
	/// Returns true at once if the file already exists. Otherwise it stops the timers and worker
	/// and redraws a waiting screen every 200 ms until the file appears, the last action is BACK,
	/// or a windowed form becomes maximized. The return value is whether the file exists at the
	/// end, so BACK without the file gives false.
	/// </summary>
	private bool WaitForFileWithProgress(string path, string message)
	{
		checked
		{
			if (Logger.FileExists(path))
			{
				return true;
			}
			displayTimer.Enabled = false;
			mainTimer.Enabled = false;
			StopWorker();
			AppHost.Notifier.SetMode(10, true);
			while (!Logger.FileExists(path) & StringCompare.Compare(InputState.LastAction, "BACK", false) != 0)
			{
				global::AppState.Overlay.Opacity = 1.0;
				try
				{
					ManageWindowState();
					global::AppState.RedrawRequested = false;
					DrawBackground();
					DrawOverlayBox();
					global::AppState.Overlay.Opacity = 1.0;
					// The three text lines are anchored to the bottom-right: the downloading
					// title, the caller's message 30 px lower, and the back hint 60 px above the
					// screen bottom.
					DrawMessage(global::AppState.ScreenWidth - DisplayInfo.MessageLayout.Box.GetWidth() - 20 + 10, global::AppState.ScreenHeight - DisplayInfo.MessageLayout.Box.GetHeight() - 20 + 10, Resources.AppSettings.DownloadingText, false, false, false, true, false);
					DrawMessage(global::AppState.ScreenWidth - DisplayInfo.MessageLayout.Box.GetWidth() - 20 + 10, global::AppState.ScreenHeight - DisplayInfo.MessageLayout.Box.GetHeight() - 20 + 10 + 30, message, false, false, false, true, false);
					DrawMessage(global::AppState.ScreenWidth - DisplayInfo.MessageLayout.Box.GetWidth() - 20 + 10, global::AppState.ScreenHeight - 20 - 20 - 20, Resources.AppSettings.PressBackText, false, false, false, true, false);
					RefreshPointer(false);
					ApplyLayout(false, false, false);
					if (global::AppState.Windowed && WindowState == FormWindowState.Maximized)
					{
						break;
					}
					try
					{
						RenderFrame(true);
					}
					catch (Exception)
					{
					}
				}
				catch (Exception)
				{
				}
				Wait(200);
				ControllerHelper.Poll();
				if (InputState.AnimationsEnabled)
				{
					Animator.Step();
				}
				ProcessEvents();
			}
			// The display timer is turned back on only when DisplayCount has entries, while the
			// main timer is always turned back on.
			if (DisplayCount.Count > 0)
			{
				displayTimer.Enabled = true;
			}
			mainTimer.Enabled = true;
			return Logger.FileExists(path);
		}
	}

	/// <summary>
	/// Each WindowList entry is converted to an integer and passed to CloseWindow. An exception on
	/// any entry ends the loop silently and skips the rest.
	/// </summary>
	private void KillListedWindows()
	{
		checked
		{
			if (MediaOptions.WindowList != null)
			{
				try
				{
					int last = MediaOptions.WindowList.Count - 1;
					for (int i = 0; i <= last; i++)
					{
						DialogHelper.CloseWindow(Convert.ToInt32(MediaOptions.WindowList[i]));
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
