using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

// 005_Asf classes joined to the front end: the Wiimote report decoders and the weather view.
public class AsfTests
{
	// Wiimote input reports: the core buttons, the status report and the MotionPlus flags, each
	// decoded from its bytes; a report of the wrong length leaves the last state as it was.
	[Fact]
	public void WiimoteReportsDecodeFromBytes()
	{
		var device = new WiimoteDevice(IntPtr.Zero, "hid", wiimote.WiimoteType.WIIMOTE);
		ButtonState buttons = device.GetButtons();
		Assert.True(buttons.Decode(new byte[] { 0x18, 0x90 }));
		Assert.True(buttons.IsAPressed() && buttons.IsMinusPressed() && buttons.IsPlusPressed() && buttons.IsHomePressed());
		Assert.False(buttons.IsBPressed() || buttons.IsTwoPressed() || buttons.IsUpPressed());
		Assert.False(buttons.Decode(new byte[] { 0, 0, 0 }));
		Assert.True(buttons.IsHomePressed());

		StatusPacketDecoder status = device.GetStatus();
		Assert.True(status.Decode(new byte[] { 0x02, 0x64 }));
		Assert.True(status.IsFlag1());
		Assert.False(status.Decode(new byte[] { 0 }));
		Assert.True(status.IsFlag1());

		var motion = new MotionPacketDecoder(device);
		Assert.True(motion.Decode(new byte[] { 0, 0, 0, 0x01, 0x02, 0 }));
		Assert.True(motion.IsXFlagSet() && motion.IsZFlagSet());
		Assert.False(motion.IsYFlagSet());
		Assert.False(motion.Decode(new byte[5]));

		// Register addresses go out big-endian in 3 bytes; report ids fix the payload length.
		Assert.Equal(new byte[] { 0xA4, 0x00, 0xFA }, WiimoteDevice.IntToBigEndianBytes(0xA400FA, 3));
		Assert.Equal(21, WiimoteDevice.GetReportLength(0x37));
		Assert.Equal(0, WiimoteDevice.GetReportLength(0x99));
	}

	// Output reports and memory reads: 0x20-0x22 can't be set as a mode, a zero handle writes
	// nothing, only one read is outstanding, and its chunks reach the handler as one block.
	[Fact]
	public void WiimoteWritesAndMemoryReads()
	{
		var device = new WiimoteDevice(IntPtr.Zero, "hid", wiimote.WiimoteType.WIIMOTE);
		Assert.Equal(-2, device.SetReportMode(0x21));
		Assert.Equal(-2, WiimoteManager.QueueWrite(IntPtr.Zero, new byte[] { 0x12, 0, 0x31 }));

		byte[] received = null;
		device.StartMemoryRead(4, 0xA400FA, 6, data => received = data);
		Assert.NotNull(device.PendingRead);
		Assert.Equal(-2, device.StartMemoryRead(4, 0, 1, data => { }));
		device.PendingRead.AddData(new byte[] { 0, 0, 0xA4, 0x20 });
		Assert.Null(received);
		device.PendingRead.AddData(new byte[] { 0x01, 0x01 });
		Assert.Equal(new byte[] { 0, 0, 0xA4, 0x20, 0x01, 0x01 }, received);
		Assert.Equal(0xA400FA + 6, device.PendingRead.GetAddress());
	}

	// The exit check: a listed Wiimote without an open handle counts as known, not connected; the
	// check releases the controllers, and an exit request is reported once.
	[Fact]
	public void WiimoteExitCheckReleasesControllers()
	{
		WiimoteManager.Wiimotes.Add(new WiimoteDevice(IntPtr.Zero, "hid", wiimote.WiimoteType.WIIMOTEPLUS));
		Assert.False(WiimoteManager.HasConnectedWiimote());
		Assert.True(WiimoteManager.HasKnownWiimote());
		Assert.False(WiimoteManager.CheckJoystickExit());
		Assert.Empty(WiimoteManager.GetWiimotes());
		Assert.False(WiimoteManager.HasKnownWiimote());

		WiimoteManager.ExitFlag = true;
		Assert.True(WiimoteManager.ConsumeExitRequest());
		Assert.False(WiimoteManager.ConsumeExitRequest());
	}

	// The weather view asks for the city it was given (not always London), in the chosen units, and
	// fetches again only after 40 minutes. When the service has no weather for a city, the view draws
	// its fallback text on the front end's display.
	[Fact]
	public void WeatherAsksForTheGivenCityAndDrawsOnTheDisplay()
	{
		var requests = new List<Uri>();
		WebRequest.RegisterPrefix("https://api.openweathermap.org/", new FakeWeb(requests));
		var display = new DisplayDevice(null, 320, 240, true, false, false, false);
		var font = System.Drawing.SystemFonts.DefaultFont;
		var weather = new WeatherWidget(new RenderHost(display), null, "Paris", new fb(font, display), true, "");
		weather.Refresh();
		weather.Refresh();
		Assert.Single(requests);
		Assert.Contains("q=Paris&units=metric", requests[0].ToString());

		var unknown = new WeatherWidget(new RenderHost(display), null, "Nowhere", new fb(font, display), false, "");
		unknown.Refresh();
		Assert.Contains("q=Nowhere&units=imperial", requests[1].ToString());
		display.ar(true);
		unknown.DrawWeather(0, 0, 20, "No weather");
		using (var shown = (System.Drawing.Bitmap)display.aq(true))
		{
			bool drawn = false;
			for (int x = 0; x < shown.Width && !drawn; x++)
				for (int y = 0; y < shown.Height && !drawn; y++)
					drawn = shown.GetPixel(x, y).ToArgb() != System.Drawing.Color.Black.ToArgb();
			Assert.True(drawn);
		}
	}

	// The online media catalog (the main form's download pass, as ResourceIndex): each query is a form
	// POST with the user and password; the answer is one name a line, kept, so a list is asked for
	// once, and a system the catalog did not list is not asked about.
	[Fact]
	public void MediaCatalogPostsQueriesOnceAndKeepsTheAnswers()
	{
		var listener = new HttpListener();
		var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		var bodies = new List<string>();
		var server = new System.Threading.Thread(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					string body = new StreamReader(context.Request.InputStream).ReadToEnd();
					lock (bodies)
						bodies.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
					byte[] answer = Encoding.UTF8.GetBytes(body.StartsWith("getsystems=1") ? "MAME\r\nNES" : "Snaps\r\nTitles");
					context.Response.OutputStream.Write(answer, 0, answer.Length);
					context.Response.Close();
				}
			}
			catch (HttpListenerException)
			{
			}
		});
		server.IsBackground = true;
		server.Start();
		IWebProxy saved = WebRequest.DefaultWebProxy;
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/", true);
		try
		{
			var catalog = new MediaCatalog("ann", "pass word");
			Assert.Equal(new[] { "MAME", "NES" }, catalog.GetSystems());
			Assert.Equal(new[] { "MAME", "NES" }, catalog.GetSystems());
			Assert.Empty(catalog.GetFolders("C64"));
			Assert.Equal(new[] { "Snaps", "Titles" }, catalog.GetFolders("NES"));
			Assert.Equal(new[] { "POST /Media_Search_RalveRix.aspx getsystems=1&user=ann&password=pass%20word",
				"POST /Media_Search_RalveRix.aspx gettypes=1&system=nes&user=ann&password=pass%20word" }, bodies);
		}
		finally
		{
			WebRequest.DefaultWebProxy = saved;
			listener.Stop();
		}
	}

	private sealed class FakeWeb : IWebRequestCreate
	{
		private readonly List<Uri> requests;

		public FakeWeb(List<Uri> requests)
		{
			this.requests = requests;
		}

		public WebRequest Create(Uri uri)
		{
			requests.Add(uri);
			// A city the service doesn't know gets no answer.
			return new TextRequest(uri, (asked, posted) => asked.Query.Contains("q=Nowhere") ? null : "{\"weather\":[{\"main\":\"Clouds\",\"icon\":\"04d\"}],\"main\":{\"temp\":12.7,\"feels_like\":11.2,\"humidity\":81},\"wind\":{\"speed\":4.1,\"deg\":230},\"name\":\"Paris\",\"cod\":200}");
		}
	}
}
