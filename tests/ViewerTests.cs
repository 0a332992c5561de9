using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// 003: GameExtender's form against the PictureServer stand-in on a free loopback port, driven through its
// own Timer1 tick handler. The settings file is looked up beside the test host, so the defaults apply
// and the server address is set on the form after Load; the first tick's splash (4.5 s) is skipped.
public class ViewerTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N"));
	readonly GameExtender.RalveRixTender viewer = new GameExtender.RalveRixTender();
	readonly Bitmap noise = new Bitmap(1, 1);
	PictureServer.PictureServer server;
	int port;

	public ViewerTests()
	{
		Directory.CreateDirectory(folder);
		server = StartServer(0);
		port = ((IPEndPoint)server.Listener.LocalEndpoint).Port;
		viewer.Show();
		Set("GXIP", "127.0.0.1");
		Set("GXPORT", port.ToString());
		Set("FirstConnect", false);
		Pic.Image = new Bitmap(Pic.Width, Pic.Height); // what the splash leaves
		// Picture 1 is noise of the window's size: its PNG is far larger than one TCP read.
		noise = new Bitmap(Pic.Width, Pic.Height);
		var random = new Random(3);
		for (int y = 0; y < noise.Height; y += 2)
			for (int x = 0; x < noise.Width; x += 2)
				noise.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
		noise.Save(Path.Combine(folder, "1.png"), ImageFormat.Png);
		using (var blue = new Bitmap(32, 32))
		{
			using (var g = Graphics.FromImage(blue)) g.Clear(Color.Blue);
			blue.Save(Path.Combine(folder, "2.png"), ImageFormat.Png);
		}
	}

	public void Dispose()
	{
		viewer.Dispose();
		server.Listener.Stop();
		Directory.Delete(folder, true);
	}

	PictureServer.PictureServer StartServer(int onPort)
	{
		var s = new PictureServer.PictureServer(folder, onPort);
		new Thread(s.Run) { IsBackground = true }.Start();
		return s;
	}

	object Get(string name)
	{
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		FieldInfo f = typeof(GameExtender.RalveRixTender).GetField(name, all);
		return f != null ? f.GetValue(viewer) : typeof(GameExtender.RalveRixTender).GetProperty(name, all).GetValue(viewer);
	}

	void Set(string name, object value) =>
		typeof(GameExtender.RalveRixTender).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer, value);

	PictureBox Pic => (PictureBox)Get("Pic");

	void Tick() => typeof(GameExtender.RalveRixTender).GetMethod("Timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic)
		.Invoke(viewer, new object[] { null, EventArgs.Empty });

	static void AssertNear(Color expected, Color actual)
	{
		// The fade-in leaves a black overlay of alpha 15 over the picture.
		Assert.InRange(actual.R, expected.R * 240 / 255 - 3, expected.R + 3);
		Assert.InRange(actual.G, expected.G * 240 / 255 - 3, expected.G + 3);
		Assert.InRange(actual.B, expected.B * 240 / 255 - 3, expected.B + 3);
	}

	// With no settings the window is borderless, on top, over the whole first screen; the first tick comes after 2 s.
	[Fact]
	public void StartsFullScreenOnTheFirstScreen()
	{
		Assert.True(viewer.Created);
		Assert.Equal(FormBorderStyle.None, viewer.FormBorderStyle);
		Assert.True(viewer.TopMost);
		Assert.Equal(Screen.AllScreens[0].Bounds, viewer.Bounds);
		var timer = (System.Windows.Forms.Timer)Get("Timer1");
		Assert.True(timer.Enabled);
		Assert.Equal(2000, timer.Interval);
	}

	// Each tick shows the server's next picture, sized to the window, whole even when it takes many reads.
	[Fact]
	public void ShowsTheServersPicturesInTurn()
	{
		Tick();
		Bitmap shown = new Bitmap(Pic.Image);
		Assert.Equal(Pic.Size, shown.Size);
		foreach (var p in new[] { new Point(0, 0), new Point(noise.Width / 2, noise.Height / 2), new Point(noise.Width - 2, noise.Height - 2) })
			AssertNear(noise.GetPixel(p.X, p.Y), shown.GetPixel(p.X, p.Y));
		Tick();
		AssertNear(Color.Blue, new Bitmap(Pic.Image).GetPixel(Pic.Width / 2, Pic.Height / 2));
	}

	// hide101 hides the window, show101 shows it again.
	[Fact]
	public void HidesAndShowsOnCommand()
	{
		File.WriteAllText(Path.Combine(folder, "command.txt"), "hide101");
		Tick();
		Assert.False(viewer.Visible);
		File.WriteAllText(Path.Combine(folder, "command.txt"), "show101");
		Tick();
		Assert.True(viewer.Visible);
	}

	// With no server the error screen fills the picture box; the timer goes on without holding on to its sockets, and the next
	// tick after the server is back shows a picture.
	[Fact]
	public void ShowsTheErrorScreenAndRetries()
	{
		server.Listener.Stop();
		Tick();
		Assert.Equal(Pic.Size, Pic.Image.Size);
		Assert.True(((System.Windows.Forms.Timer)Get("Timer1")).Enabled);
		int open = Directory.GetFileSystemEntries("/proc/self/fd").Length;
		Tick();
		Tick();
		Assert.InRange(Directory.GetFileSystemEntries("/proc/self/fd").Length, 0, open);
		Image error = Pic.Image;
		server = StartServer(port);
		Tick();
		Assert.NotSame(error, Pic.Image);
		AssertNear(noise.GetPixel(1, 1), new Bitmap(Pic.Image).GetPixel(1, 1));
	}

	// A short reply that is no command leaves the picture; a server that never answers ends in the receive error screen, not a frozen window.
	[Fact]
	public void ShortOrMissingReplyKeepsTheWindowGoing()
	{
		Tick();
		Image picture = Pic.Image;
		AssertNear(noise.GetPixel(1, 1), new Bitmap(picture).GetPixel(1, 1));
		File.WriteAllText(Path.Combine(folder, "command.txt"), "busy");
		Tick();
		Assert.Same(picture, Pic.Image);
		Assert.True(viewer.Visible);
		var silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		Set("GXPORT", ((IPEndPoint)silent.LocalEndpoint).Port.ToString());
		var watch = Stopwatch.StartNew();
		using (new System.Threading.Timer(_ => silent.Stop(), null, 12000, Timeout.Infinite)) // ends a hang in 12 s
			Tick();
		silent.Stop();
		Assert.InRange(watch.ElapsedMilliseconds, 0, 10000);
		Assert.NotSame(picture, Pic.Image);
		Assert.Equal(Pic.Size, Pic.Image.Size);
	}
}
