/*
 * Fetches current weather from OpenWeatherMap, turns the JSON reply into display strings and draws
 * it either as a centred panel or as a small fading icon with the temperature; it also decodes
 * fixed-size controller byte packets into flags, axes and buttons. Refresh fills the shared
 * weather strings and flags, and DrawWeather and DrawIconWithFade only read them, so nothing is
 * drawn as weather until a Refresh has set hasWeather. Both draw methods share loadedIconCode and
 * icon, so whichever runs first after the icon code changes loads the new image and releases the
 * old one. Each decoder's Decode overwrites its fields from one packet and returns false, leaving
 * them unchanged, when the packet is null or too short.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

internal sealed partial class WeatherWidget
{
	private string loadedIconCode = "";
	/// <summary>
	/// Temperature text joined with the icon code; when a new fetch yields a different pair,
	/// iconAlpha is reset to 0 so the icon fades in again.
	/// </summary>
	private string lastWeatherKey;
	private RenderHost renderHost;

	private fb textDrawer;

	private string city;

	private string cityName;

	/// <summary>
	/// Set by Refresh only when both a temperature and an icon code were parsed; the draw methods
	/// check it before using any weather string.
	/// </summary>
	private bool hasWeather;

	/// <summary>
	/// Refresh returns at once while this is set, so a failed download or a reply without "name:"
	/// stops further requests.
	/// </summary>
	private bool fetchFailed;

	private int fadeAlpha;

	private int iconAlpha;

	private string response;

	private string temperature;

	private string feelsLike;

	private string condition;

	private string wind;

	private string humidity;

	private string iconCode;

	/// <summary>
	/// MinValue marks "never fetched" and lets the first Refresh skip the rate check.
	/// </summary>
	private DateTime lastFetch = DateTime.MinValue;

	private SpriteImage icon = null;
	private bool useMetric;
	/// <summary>
	/// Joined directly to the icon file name with no separator added, so it must end with one to
	/// match a file.
	/// </summary>
	private string iconFolder = "";

	public bool IsExistingDirectory(string path)
	{
		// One-character, empty or null paths cannot meet any of the prefix rules below.
		if (BasicHelpers.SafeLength(path) < 2)
		{
			return false;
		}
		// Mid is 1-based. A path is accepted only if it starts with "\\" (a UNC share), has ":"
		// as its second character (a drive letter) or starts at this platform's root ("/").
		// Relative paths are rejected without touching the disk.
		if (0 != Operators.CompareString(BasicHelpers.Mid(path, 1, 2), "\\\\", TextCompare: false) && 0 != Operators.CompareString(BasicHelpers.Mid(path, 2, 1), ":", TextCompare: false) && 0 != Operators.CompareString(BasicHelpers.Mid(path, 1, 1), "/", TextCompare: false))
		{
			return false;
		}
		try
		{
			// Any exception from the existence check is swallowed and reported as false.
			if (Directory.Exists(path))
			{
				return true;
			}
		}
		catch (Exception projectError)
		{
			ProjectData.SetProjectError(projectError);
			ProjectData.ClearProjectError();
		}
		return false;
	}

	public WeatherWidget(RenderHost host, Form form, string location, fb drawer, bool metric, string iconPath)
	{
		renderHost = host;
		d = form;
		textDrawer = drawer;
		city = location;
		fadeAlpha = 0;
		useMetric = metric;
		iconFolder = iconPath;
		// An icon path that is relative or missing falls back to the application folder.
		if (!IsExistingDirectory(iconFolder))
		{
			iconFolder = Application.StartupPath;
		}
	}

	public void ReleaseIcon()
	{
		if (icon != null)
		{
			icon.Release();
			icon = null;
		}
	}

	public void Refresh()
	{
		if (fetchFailed)
		{
			return;
		}
		// After the first fetch, a call made while the DateDiff (interval code 8) from the last
		// fetch is under 40 in either direction returns without a request.
		if (0 != DateTime.Compare(lastFetch, DateTime.MinValue))
		{
			DateTime now = BasicHelpers.Now();
			if (Math.Abs(BasicHelpers.DateDiff(8, now, lastFetch, 1, 1)) < 40L)
			{
				return;
			}
		}
		// The time is stamped before the download, so a slow or failing request still counts
		// toward the rate check.
		lastFetch = BasicHelpers.Now();
		try
		{
			// ServicePointManager settings are process-wide, so this also affects every other
			// WebClient request in the process.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
		}
		catch (Exception projectError)
		{
			ProjectData.SetProjectError(projectError);
			ProjectData.ClearProjectError();
		}
		WebClient webClient = new WebClient();
		string appId = "YOUR_OPENWEATHERMAP_APP_ID";
		try
		{
			Process currentProcess = Process.GetCurrentProcess();
			string name = currentProcess.ProcessName;
			// The process name is lowercased and stripped of ".exe"; any name other than
			// "ralverix" switches to the second app id.
			if (0 != Operators.CompareString(BasicHelpers.Replace(BasicHelpers.LowerCase(name), ".exe", ""), "ralverix", TextCompare: false))
			{
				appId = "YOUR_OPENWEATHERMAP_APP_ID_2";
			}
		}
		catch (Exception projectError2)
		{
			ProjectData.SetProjectError(projectError2);
			ProjectData.ClearProjectError();
		}
		try
		{
			if (useMetric)
			{
				response = webClient.DownloadString("https://api.openweathermap.org/data/2.5/weather?q=" + city + "&units=metric&appid=" + appId);
			}
			else
			{
				response = webClient.DownloadString("https://api.openweathermap.org/data/2.5/weather?q=" + city + "&units=imperial&appid=" + appId);
			}
		}
		catch (Exception projectError3)
		{
			ProjectData.SetProjectError(projectError3);
			fetchFailed = true;
			hasWeather = false;
			ProjectData.ClearProjectError();
			return;
		}
		webClient.Dispose();
		// Removing every double quote turns "temp":21.5, into temp:21.5, so each field is found by
		// searching for its bare key plus a colon.
		response = BasicHelpers.Replace(response, BasicHelpers.Chr(34), "");
		// The position searches are 1-based and return 0 when nothing is found; only the name
		// lookup is checked for 0.
		int start = BasicHelpers.InStr(response, "name:");
		if (start == 0)
		{
			fetchFailed = true;
			hasWeather = false;
			return;
		}
		start = BasicHelpers.InStrFrom(start, response, ":");
		if (start == 0)
		{
			fetchFailed = true;
			hasWeather = false;
			return;
		}
		checked
		{
			start++;
			int end = BasicHelpers.InStrFrom(start, response, ",");
			// Takes the text between the colon and the next comma, e.g. name:Oslo,cod: gives
			// "Oslo".
			cityName = BasicHelpers.Trim(BasicHelpers.Mid(response, start, end - start));
			start = BasicHelpers.InStr(response, "temp:");
			start = BasicHelpers.InStrFrom(start, response, ":");
			start++;
			end = BasicHelpers.InStrFrom(start, response, ",");
			string path = BasicHelpers.Trim(BasicHelpers.Mid(response, start, end - start));
			// Drops the last dot and what follows, so 21.5 becomes "21" and -3.2 becomes "-3";
			// whole numbers pass through unchanged.
			temperature = Path.GetFileNameWithoutExtension(path);
			start = BasicHelpers.InStr(response, "feels_like:");
			start = BasicHelpers.InStrFrom(start, response, ":");
			start++;
			end = BasicHelpers.InStrFrom(start, response, ",");
			string path2 = BasicHelpers.Trim(BasicHelpers.Mid(response, start, end - start));
			feelsLike = Path.GetFileNameWithoutExtension(path2);
			// The first "main:" key is used.
			start = BasicHelpers.InStr(response, "main:");
			start = BasicHelpers.InStrFrom(start, response, ":");
			start++;
			end = BasicHelpers.InStrFrom(start, response, ",");
			condition = BasicHelpers.Trim(BasicHelpers.Mid(response, start, end - start));
			start = BasicHelpers.InStr(response, "humidity:");
			start = BasicHelpers.InStrFrom(start, response, ":");
			start++;
			// Ends the value at whichever comes first, the next comma or the closing brace,
			// because humidity may be the last field in its object, as in humidity:60}.
			end = ((BasicHelpers.InStrFrom(start, response, "}") >= BasicHelpers.InStrFrom(start, response, ",")) ? BasicHelpers.InStrFrom(start, response, ",") : BasicHelpers.InStrFrom(start, response, "}"));
			humidity = BasicHelpers.Trim(BasicHelpers.Mid(response, start, end - start));
			start = BasicHelpers.InStr(response, "speed:");
			start = BasicHelpers.InStrFrom(start, response, ":");
			start++;
			end = ((BasicHelpers.InStrFrom(start, response, "}") >= BasicHelpers.InStrFrom(start, response, ",")) ? BasicHelpers.InStrFrom(start, response, ",") : BasicHelpers.InStrFrom(start, response, "}"));
			// Wind is built as speed, comma, direction and a degree sign (character 176), e.g.
			// "4.1, 250°".
			wind = BasicHelpers.Trim(BasicHelpers.Mid(response, start, end - start)) + ", ";
			start = BasicHelpers.InStr(response, "deg:");
			start = BasicHelpers.InStrFrom(start, response, ":");
			start++;
			end = ((BasicHelpers.InStrFrom(start, response, "}") >= BasicHelpers.InStrFrom(start, response, ",")) ? BasicHelpers.InStrFrom(start, response, ",") : BasicHelpers.InStrFrom(start, response, "}"));
			wind = wind + BasicHelpers.Trim(BasicHelpers.Mid(response, start, end - start)) + BasicHelpers.Chr(176);
			start = BasicHelpers.InStr(response, "icon:");
			start = BasicHelpers.InStrFrom(start, response, ":");
			start++;
			end = ((BasicHelpers.InStrFrom(start, response, "}") >= BasicHelpers.InStrFrom(start, response, ",")) ? BasicHelpers.InStrFrom(start, response, ",") : BasicHelpers.InStrFrom(start, response, "}"));
			iconCode = BasicHelpers.Trim(BasicHelpers.Mid(response, start, end - start));
			// Both sides are always evaluated because the single & does not short-circuit.
			if (0 != Operators.CompareString(temperature, "", TextCompare: false) & (0 != Operators.CompareString(iconCode, "", TextCompare: false)))
			{
				hasWeather = true;
				if (0 != Operators.CompareString(temperature + iconCode, lastWeatherKey, TextCompare: false))
				{
					iconAlpha = 0;
				}
				lastWeatherKey = temperature + iconCode;
			}
			else
			{
				hasWeather = false;
			}
		}
	}

	public void DrawWeather(int x, int y, int fontSize, string fallbackText)
	{
		// Nothing is drawn while af() returns false.
		if (!renderHost.af())
		{
			return;
		}
		renderHost.bvo = true;
		// The incoming x, y and fontSize are ignored; all three are recomputed here from ah() and
		// ag().
		int maxHeight = Convert.ToInt32(renderHost.ah() / 2.0);
		if (renderHost.ah() > renderHost.ag())
		{
			maxHeight = Convert.ToInt32(renderHost.ag() / 2.2);
		}
		fontSize = Convert.ToInt32(maxHeight / 4.0);
		checked
		{
			// Layout height is nine font units plus four gaps of a tenth each. With ah() 540 and
			// ag() larger, maxHeight is 270 and fontSize starts at 68 (67.5 rounds to even); it
			// drops by 2 until 28, where 252 + 4×3 = 264 fits.
			int totalHeight = 0 + fontSize + Convert.ToInt32(fontSize * 0.1) + fontSize * 4 + Convert.ToInt32(fontSize * 0.1) + fontSize * 2 + Convert.ToInt32(fontSize * 0.1) + fontSize * 2 + Convert.ToInt32(fontSize * 0.1);
			while (totalHeight > maxHeight)
			{
				fontSize -= 2;
				totalHeight = 0 + fontSize + Convert.ToInt32(fontSize * 0.1) + fontSize * 4 + Convert.ToInt32(fontSize * 0.1) + fontSize * 2 + Convert.ToInt32(fontSize * 0.1) + fontSize * 2 + Convert.ToInt32(fontSize * 0.1);
			}
			y = Convert.ToInt32(renderHost.ah() / 2.0) - Convert.ToInt32(totalHeight / 2.0);
			// The block is centred as if it were 18 font sizes wide.
			x = Convert.ToInt32(renderHost.ag() / 2.0) - Convert.ToInt32(fontSize * 18 / 2.0);
			if (!hasWeather)
			{
				textDrawer.a(fallbackText, x, y, fontSize, false, Color.White);
				return;
			}
			textDrawer.a(cityName, x, y, fontSize, false, Color.White);
			y = y + fontSize * 1;
			y = y + Convert.ToInt32(fontSize * 0.1);
			// The image is reloaded only when the icon code differs from the one already loaded,
			// and the old sprite is released first.
			if (0 != Operators.CompareString(iconCode, loadedIconCode, TextCompare: false))
			{
				loadedIconCode = iconCode;
				if (icon != null)
				{
					icon.Release();
					icon = null;
				}
				// When the bundled icon exists, a same-named file in iconFolder still takes
				// precedence; when neither exists, the bundled path is used anyway.
				if (File.Exists(Application.StartupPath + "\\MEDIA\\ICONS\\WEATHERv2\\" + iconCode + ".png"))
				{
					if (File.Exists(iconFolder + iconCode + ".png"))
					{
						icon = new SpriteImage(iconFolder + iconCode + ".png", renderHost);
					}
					else
					{
						icon = new SpriteImage(Application.StartupPath + "\\MEDIA\\ICONS\\WEATHERv2\\" + iconCode + ".png", renderHost);
					}
				}
				else if (File.Exists(iconFolder + iconCode + ".png"))
				{
					icon = new SpriteImage(iconFolder + iconCode + ".png", renderHost);
				}
				else
				{
					icon = new SpriteImage(Application.StartupPath + "\\MEDIA\\ICONS\\WEATHERv2\\" + iconCode + ".png", renderHost);
				}
			}
			icon.DrawInRect(new Rectangle(x, y, fontSize * 4, fontSize * 4), 255);
			// Values column starts one font size to the right of the four-unit-square icon.
			int valueX = x + fontSize * 4 + fontSize;
			textDrawer.a(temperature + BasicHelpers.Chr(176), valueX, y, fontSize * 4, false, Color.White);
			y = y + fontSize * 4;
			y = y + Convert.ToInt32(fontSize * 0.1);
			textDrawer.a(condition, x, y, fontSize, false, Color.White);
			textDrawer.a("Feels Like " + feelsLike + BasicHelpers.Chr(176), valueX, y, fontSize, false, Color.White);
			y = y + fontSize * 2;
			y = y + Convert.ToInt32(fontSize * 0.1);
			textDrawer.a("Wind", x, y, fontSize, false, Color.White);
			// Wind and humidity values go one line below their labels, with a half-tenth extra
			// gap.
			int lowerY = y + fontSize;
			lowerY = lowerY + Convert.ToInt32(fontSize * 0.05);
			int windWidth = textDrawer.a(wind, x, lowerY, fontSize, false, Color.White);
			// Humidity is placed after the measured width returned for the wind text, plus one and
			// a half font sizes.
			valueX = x + windWidth + Convert.ToInt32(fontSize * 1.5);
			textDrawer.a("Humidity", valueX, y, fontSize, false, Color.White);
			textDrawer.a(humidity + "%", valueX, lowerY, fontSize, false, Color.White);
		}
	}

	public void DrawIconWithFade(bool flag, int x, int y, int size, bool showIcon, Color color)
	{
		if (!hasWeather || !renderHost.af())
		{
			return;
		}
		renderHost.bvo = true;
		// Each call raises both alphas by 3, capped at 255, so a fade from 0 completes after 85
		// calls.
		if (fadeAlpha < 255)
		{
			checked
			{
				fadeAlpha += 3;
				if (fadeAlpha > 255)
				{
					fadeAlpha = 255;
				}
			}
		}
		if (iconAlpha < 255)
		{
			checked
			{
				iconAlpha += 3;
				if (iconAlpha > 255)
				{
					iconAlpha = 255;
				}
			}
		}
		if (showIcon)
		{
			// Same icon reload rule as in DrawWeather, sharing the same cache fields.
			if (0 != Operators.CompareString(iconCode, loadedIconCode, TextCompare: false))
			{
				loadedIconCode = iconCode;
				if (icon != null)
				{
					icon.Release();
					icon = null;
				}
				if (File.Exists(Application.StartupPath + "\\MEDIA\\ICONS\\WEATHERv2\\" + iconCode + ".png"))
				{
					if (File.Exists(iconFolder + iconCode + ".png"))
					{
						icon = new SpriteImage(iconFolder + iconCode + ".png", renderHost);
					}
					else
					{
						icon = new SpriteImage(Application.StartupPath + "\\MEDIA\\ICONS\\WEATHERv2\\" + iconCode + ".png", renderHost);
					}
				}
				else if (File.Exists(iconFolder + iconCode + ".png"))
				{
					icon = new SpriteImage(iconFolder + iconCode + ".png", renderHost);
				}
				else
				{
					icon = new SpriteImage(Application.StartupPath + "\\MEDIA\\ICONS\\WEATHERv2\\" + iconCode + ".png", renderHost);
				}
			}
			checked
			{
				// The icon square's side is two sizes plus a tenth, e.g. size 20 gives 42, and the
				// temperature starts right after it at 1.1 × size (22).
				icon.DrawInRect(new Rectangle(x, y, size + Convert.ToInt32(size * 0.1) + size, size + Convert.ToInt32(size * 0.1) + size), (byte)iconAlpha);
				textDrawer.a(temperature + BasicHelpers.Chr(176), x + size + Convert.ToInt32(size * 0.1) + size, y + 2, Convert.ToInt32(size * 1.1), false, Color.FromArgb(renderHost.l((byte)iconAlpha), 255, 255, 255));
			}
		}
		else
		{
			checked
			{
				// Without the icon, the temperature is drawn at the given size and position, with
				// the same fade.
				textDrawer.a(temperature + BasicHelpers.Chr(176), x, y + 2, size, false, Color.FromArgb(renderHost.l((byte)iconAlpha), 255, 255, 255));
			}
		}
	}
}

public sealed class StatusPacketDecoder : PacketDecoder
{
	private ArrayView<bool> extensionBitsView;

	private bool[] extensionBits;

	private bool flag0;

	private bool flag1;

	private bool flag2;

	private bool flag3;

	private byte statusByte;

	public bool IsFlag1()
	{
		return flag1;
	}

	public StatusPacketDecoder(WiimoteDevice device)
		: base(device)
	{
		extensionBits = new bool[4];
		extensionBitsView = new ArrayView<bool>(extensionBits);
	}

	public override bool Decode(byte[] data)
	{
		bool result;
		// Only a packet of exactly two bytes is accepted.
		if (data == null || data.Length != 2)
		{
			result = false;
		}
		else
		{
			// Low four bits set flag0 to flag3 and high four bits set extensionBits; e.g. 0x31
			// sets flag0, extensionBits[0] and extensionBits[1].
			byte bits = data[0];
			flag0 = (bits & 1) == 1;
			flag1 = (bits & 2) == 2;
			flag2 = (bits & 4) == 4;
			flag3 = (bits & 8) == 8;
			extensionBits[0] = (bits & 0x10) == 16;
			extensionBits[1] = (bits & 0x20) == 32;
			extensionBits[2] = (bits & 0x40) == 64;
			extensionBits[3] = (bits & 0x80) == 128;
			statusByte = data[1];
			result = true;
		}
		return result;
	}
}
internal sealed class MotionPacketDecoder : PacketDecoder
{
	private float valueX;

	private int rawX;

	private float valueY;

	private int rawY;

	private float valueZ;

	private int rawZ;

	private bool xFlag;

	private bool yFlag;

	private bool zFlag;

	private bool extraFlag;

	private int centerX;

	private int centerY;

	private int centerZ;

	public bool IsXFlagSet()
	{
		return xFlag;
	}

	public bool IsYFlagSet()
	{
		return yFlag;
	}

	public bool IsZFlagSet()
	{
		return zFlag;
	}

	public MotionPacketDecoder(WiimoteDevice device)
		: base(device)
	{
		valueX = 0f;
		rawX = 0;
		valueY = 0f;
		rawY = 0;
		rawZ = 0;
		xFlag = false;
		yFlag = false;
		zFlag = false;
		extraFlag = false;
		// All three axes start with the same centre value, 8063, which is subtracted before
		// scaling.
		centerX = 8063;
		centerY = 8063;
		centerZ = 8063;
	}

	public override bool Decode(byte[] data)
	{
		checked
		{
			bool result;
			if (data == null || data.Length < 6)
			{
				result = false;
			}
			else
			{
				// Each axis is 14 bits: the low 8 come from bytes 0 to 2 and bits 2 to 7 of bytes
				// 3 to 5 become bits 8 to 13. E.g. data[0] 0x7F with data[3] 0x7C gives 0x1F7F =
				// 8063, which is the centre, so valueY is 0.
				rawY = data[0];
				rawY |= (data[3] & 0xFC) << 6;
				rawZ = data[1];
				rawZ |= (data[4] & 0xFC) << 6;
				rawX = data[2];
				rawX |= (data[5] & 0xFC) << 6;
				// The low two bits of bytes 3 and 4 hold the flags, which is why they are masked
				// off with 0xFC above.
				yFlag = (data[3] & 2) == 2;
				xFlag = (data[3] & 1) == 1;
				zFlag = (data[4] & 2) == 2;
				extraFlag = (data[4] & 1) == 1;
				valueX = Convert.ToSingle(rawX - centerX) * 0.05f;
				valueY = Convert.ToSingle(rawY - centerY) * 0.05f;
				valueZ = Convert.ToSingle(rawZ - centerZ) * 0.05f;
				// An axis whose flag is clear is scaled by a further 4.5454545, about 0.2273 per
				// raw unit in total instead of 0.05.
				if (!IsXFlagSet())
				{
					valueX *= 4.5454545f;
				}
				if (!IsYFlagSet())
				{
					valueY *= 4.5454545f;
				}
				if (!IsZFlagSet())
				{
					valueZ *= 4.5454545f;
				}
				result = true;
			}
			return result;
		}
	}
}
internal sealed class InputPacketDecoder : PacketDecoder
{
	private ArrayView<byte> leftStickView;

	private byte[] leftStick;

	private ArrayView<byte> rightStickView;

	private byte[] rightStick;

	private byte leftTrigger;

	private byte rightTrigger;

	private bool leftTriggerButton;

	private bool rightTriggerButton;

	private bool buttonA;

	private bool buttonB;

	private bool buttonX;

	private bool buttonY;

	private bool buttonPlus;

	private bool buttonMinus;

	private bool buttonHome;

	private bool buttonZL;

	private bool buttonZR;

	private bool dpadUp;

	private bool dpadDown;

	private bool dpadLeft;

	private bool dpadRight;

	public InputPacketDecoder(WiimoteDevice device)
		: base(device)
	{
		leftStick = new byte[2];
		leftStickView = new ArrayView<byte>(leftStick);
		rightStick = new byte[2];
		rightStickView = new ArrayView<byte>(rightStick);
	}

	public override bool Decode(byte[] data)
	{
		checked
		{
			bool result;
			// Six or more bytes are accepted; only the first six are read.
			if (data == null || data.Length < 6)
			{
				result = false;
			}
			else
			{
				// Both left-stick axes are the low six bits of bytes 0 and 1, range 0 to 63.
				leftStick[0] = (byte)(data[0] & 0x3F);
				leftStick[1] = (byte)(data[1] & 0x3F);
				// Right-stick X is five bits assembled from three bytes: bits 7 and 6 of byte 0
				// become bits 4 and 3, bits 7 and 6 of byte 1 become bits 2 and 1, and bit 7 of
				// byte 2 becomes bit 0.
				rightStick[0] = (byte)(((data[0] & 0xC0) >> 3) | ((data[1] & 0xC0) >> 5) | ((data[2] & 0x80) >> 7));
				rightStick[1] = (byte)(data[2] & 0x1F);
				// Left trigger takes bits 6 and 5 of byte 2 as its bits 4 and 3 and the top three
				// bits of byte 3 as bits 2 to 0, range 0 to 31.
				leftTrigger = (byte)(((data[2] & 0x60) >> 2) | ((data[3] & 0xE0) >> 5));
				rightTrigger = (byte)(data[3] & 0x1F);
				// Buttons are active-low: each is true when its bit is clear, e.g. data[5] 0xEF
				// makes buttonA true and the rest of that byte false.
				dpadRight = !((data[4] & 0x80) == 128);
				dpadDown = !((data[4] & 0x40) == 64);
				leftTriggerButton = !((data[4] & 0x20) == 32);
				buttonMinus = !((data[4] & 0x10) == 16);
				buttonHome = !((data[4] & 8) == 8);
				buttonPlus = !((data[4] & 4) == 4);
				rightTriggerButton = !((data[4] & 2) == 2);
				buttonZL = !((data[5] & 0x80) == 128);
				buttonB = !((data[5] & 0x40) == 64);
				buttonY = !((data[5] & 0x20) == 32);
				buttonA = !((data[5] & 0x10) == 16);
				buttonX = !((data[5] & 8) == 8);
				buttonZR = !((data[5] & 4) == 4);
				dpadLeft = !((data[5] & 2) == 2);
				dpadUp = !((data[5] & 1) == 1);
				result = true;
			}
			return result;
		}
	}
}
