/*
 * Covers the main form's media teardown and a set of media helpers. ReleaseResources stops
 * effects, frees frames, waits for background threads, and closes the video decoder. It also
 * disposes background, overlay and backup images, stops the recorder, and clears the current video
 * selection. LookupMovieInfo and SearchYouTubeFeed fetch text through DownloadString and parse it
 * by delimiter or by substring search. PlayStartupVideo picks a startup video and plays it in a
 * blocking loop. RunKeepAliveLoop pings a keep-alive object without end, and IsFfmpegAvailable
 * caches whether ffmpeg.exe sits in the application folder.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public partial class MainForm : global::System.Windows.Forms.Form
{
    /// <summary>
    /// Nearly every step swallows its own exceptions, so one failed release does not stop the later
    /// ones. keepVideo skips the worker waits, the decoder shutdown and the overlay disposal.
    /// releaseBak adds the backup image and resets its selection. The selection fields at the end
    /// are cleared in every case.
    /// </summary>
    private void ReleaseResources(bool releaseBak, bool keepVideo = false)
    {
        // Each effect is stopped on its own, and failures are ignored. The whole array is dropped
        // afterwards, so a later call finds it null and skips this block.
        if (global::RuntimeFlags2.AppState.ActiveEffects is not null)
        {
            int last = global::StringUtil.UpperBound(global::RuntimeFlags2.AppState.ActiveEffects);
            int index = 0;
            while (index <= last)
            {
                if (global::RuntimeFlags2.AppState.ActiveEffects[index] is not null)
                {
                    try
                    {
                        global::RuntimeFlags2.AppState.ActiveEffects[index].Stop();
                    }
                    catch (global::System.Exception)
                    {
                    }
                }

                checked { index += 1; }
            }

            try
            {
                global::RuntimeFlags2.AppState.ActiveEffects = null;
            }
            catch (global::System.Exception)
            {
            }
        }

        // Loop bounds are inclusive, covering indexes 0 through UpperBound.
        if (global::RuntimeFlags2.AppState.Frames is not null)
        {
            int last = global::StringUtil.UpperBound(global::RuntimeFlags2.AppState.Frames);
            int index = 0;
            while (index <= last)
            {
                // The slot is passed by reference, so ReleaseFrame can replace the array element
                // itself, not just a copy.
                global::DisplayInfo.ReleaseFrame(ref global::RuntimeFlags2.AppState.Frames[index]);

                checked { index += 1; }
            }
        }

        if (!keepVideo)
        {
            // The loop polls with Delay(1) up to 20000 times, then gives up and continues even if
            // the worker is still running.
            if (global::AppState.WorkerThread is not null)
            {
                int attempt = 1;
                do
                {
                    // Both conditions must hold to stop waiting: the thread has ended, and the
                    // tick count has moved at least 25 past WorkerTick. With & both sides are
                    // always evaluated.
                    if (!global::AppState.WorkerThread.IsAlive & this.ReadTickCount() - global::AppState.WorkerTick >= 25)
                    {
                        break;
                    }

                    this.Delay(1);
                    checked { attempt += 1; }
                }
                while (attempt <= 20000);
            }

            try
            {
                // Stop is attempted only while the decoder reports playing. The file is closed,
                // the state reset and the decoder deactivated whether or not it was playing.
                if (global::StringUtil.IsTrue((object)global::VideoDecoder.IsPlaying()))
                {
                    try
                    {
                        global::VideoDecoder.Stop();
                    }
                    catch (global::System.Exception)
                    {
                    }
                }

                global::VideoDecoder.CloseFile();
                global::VideoDecoder.ResetState();
                global::VideoDecoder.SetActive(false);
            }
            catch (global::System.Exception)
            {
            }
        }

        try
        {
            // A backup release resets the selection to notselected even when no backup image is
            // loaded.
            if (releaseBak)
            {
                global::AppState.BakSelection = global::BackupEnums.BakSelected.notselected;
                if (global::BackgroundSlots.BakImage is not null)
                {
                    try
                    {
                        global::BackgroundSlots.BakImage.Dispose();
                    }
                    catch (global::System.Exception)
                    {
                    }

                    try
                    {
                        global::BackgroundSlots.BakImage = null;
                    }
                    catch (global::System.Exception)
                    {
                    }
                }
            }
        }
        catch (global::System.Exception)
        {
        }

        // The background is disposed here and checked again after the loader thread has stopped,
        // so an image present at that later point is released too.
        if (global::BackgroundSlots.BackgroundImage is not null)
        {
            try
            {
                global::BackgroundSlots.BackgroundImage.Dispose();
            }
            catch (global::System.Exception)
            {
            }

            try
            {
                global::BackgroundSlots.BackgroundImage = null;
            }
            catch (global::System.Exception)
            {
            }
        }

        try
        {
            // The recorder is stopped before the reference is dropped. If Stop throws, the
            // reference stays set.
            if (global::AppState.Recorder is not null)
            {
                global::AppState.Recorder.Stop();
                global::AppState.Recorder = null;
            }
        }
        catch (global::System.Exception)
        {
        }

        try
        {
            // Waits only on the loader thread being alive, with no tick condition, for at most
            // 20000 Delay(1) calls.
            if (global::MediaPaths.LoaderThread is not null)
            {
                int attempt = 1;
                do
                {
                    if (!global::MediaPaths.LoaderThread.IsAlive)
                    {
                        break;
                    }

                    checked { Delay(1); attempt += 1; }
                }
                while (attempt <= 20000);
            }

            if (global::BackgroundSlots.BackgroundImage is not null)
            {
                try
                {
                    global::BackgroundSlots.BackgroundImage.Dispose();
                }
                catch (global::System.Exception)
                {
                }

                global::BackgroundSlots.BackgroundImage = null;
            }
        }
        catch (global::System.Exception)
        {
        }

        if (!keepVideo)
        {
            // The same worker wait as above runs again before the overlay image is disposed.
            if (global::AppState.WorkerThread is not null)
            {
                int attempt = 1;
                do
                {
                    if (!global::AppState.WorkerThread.IsAlive & this.ReadTickCount() - global::AppState.WorkerTick >= 25)
                    {
                        break;
                    }

                    this.Delay(1);
                    checked { attempt += 1; }
                }
                while (attempt <= 20000);
            }

            try
            {
                if (global::BackgroundSlots.OverlayImage is not null)
                {
                    try
                    {
                        global::BackgroundSlots.OverlayImage.Dispose();
                    }
                    catch (global::System.Exception)
                    {
                    }

                    global::BackgroundSlots.OverlayImage = null;
                }
            }
            catch (global::System.Exception)
            {
            }
        }

        // These resets run even with keepVideo set, so the current video is always forgotten.
        global::DialogHelper.Release(ref global::SoundPlayer.Channel);
        global::AppState.SelectedVideo = -1;
        // AppState.SelectedList must index an existing GameList entry, or this line throws outside
        // any try.
        global::GameList.Items[global::AppState.SelectedList].VideoFile = "";
        global::AppState.CurrentVideoFile = "";
        global::AppState.CurrentVideoTitle = "";
    }

	/// <summary>
	/// Returns field 1 of the response split on the "-||SP||-" separator, and fills the ref
	/// arguments from fields 2 to 8: name, rating, size, url, publisher, year, genre. The response
	/// must have at least nine fields. With no separator, it returns "" and leaves the ref
	/// arguments untouched.
	/// </summary>
	private string LookupMovieInfo(string title, ref string rating, ref string url, ref string fileSize, ref string publisher, ref string year, ref string genre, ref string movieName)
	{
		string result;
		string strData = "";

		title = global::StringUtil.Trim(title);
		LastMovieTitle = "";

		// Slashes and backslashes in the title become spaces before URL encoding.
		strData = this.DownloadString("https://movies.example/moviedb/default.aspx?s=" + global::StringUtil.UrlEncode(global::StringUtil.Replace(global::StringUtil.Replace(title, "/", " "), "\\", " ")));

		// LastMovieTitle was cleared above, so it keeps a value only when this lookup returns a
		// non-empty name.
		if (global::StringUtil.IndexOf(strData, "-||SP||-") > 0)
		{
			var data = global::StringUtil.Split(strData, "-||SP||-");
			url = data[5];
			rating = data[3];
			fileSize = data[4];
			publisher = data[6];
			year = data[7];
			genre = data[8];
			movieName = data[2];

			if (global::StringCompare.Compare(movieName, "", false) != 0)
				LastMovieTitle = movieName;

			// A rating of "0" is handed back as empty, so callers see no rating instead of zero.
			if (global::StringCompare.Compare(rating, "0", false) == 0)
				rating = "";

			result = data[1];
		}
		else
			result = "";
		return result;
	}

	/// <summary>
	/// The file check runs once per form instance. Later calls return the cached answer, so adding
	/// or removing ffmpeg.exe afterwards is not noticed.
	/// </summary>
	private bool IsFfmpegAvailable()
	{
		bool available;

		if (ffmpegChecked)
		{
			available = ffmpegFound;
		}
		else
		{
			ffmpegChecked = true;
			ffmpegFound = false;
			string path = global::AppState.AppPath + @"\ffmpeg.exe";

			if (global::FileHelper.FileExists(ref path))
				ffmpegFound = true;

			available = ffmpegFound;
		}

		return available;
	}

	/// <summary>
	/// Resolves a path in three steps. A non-empty override wins. Otherwise, if the StartupVideo
	/// setting names an existing folder, a random video file in it is used. If that yields nothing,
	/// the setting itself is used as a file path. A video path is played here until it ends or is
	/// interrupted; any other path is stored for later.
	/// </summary>
	private void PlayStartupVideo()
	{
		bool useAppFolder;
		string videoPath;
		string folder;
		string[] files;
		int lastIndex;
		string startupSetting;
		string[] found;
		int i;
		string file;
		IntPtr handle = new IntPtr();

		// Nothing is played or deferred while the launcher reports a running process.
		if (global::ProcessLauncher.IsRunning)
		{
			return;
		}

		useAppFolder = global::BackgroundSlots.UseAppFolder;
		videoPath = "";
		files = null;
		lastIndex = -1;

		// The override is used as is, with no folder scan or AppPath prefix.
		if (global::StringCompare.Compare(global::BackgroundSlots.StartupVideoOverride, "", false) != 0)
		{
			videoPath = global::BackgroundSlots.StartupVideoOverride;
		}
		else
		{
			try
			{
				startupSetting = global::ConfigReader.Read("StartupVideo", "");

				// Any exception in the folder scan is swallowed, leaving videoPath empty so the
				// fallback below applies.
				if (global::FileHelper.FolderExists(ref startupSetting))
				{
					if (global::StringCompare.Compare(global::StringUtil.Right(global::ConfigReader.Read("StartupVideo", ""), 1), "\\", false) == 0)
					{
						// A trailing backslash is dropped before listing, e.g. "videos\" becomes
						// "videos".
						folder = global::StringUtil.Mid(global::ConfigReader.Read("StartupVideo", ""), 1, global::StringUtil.Length(global::ConfigReader.Read("StartupVideo", "")) - 1);
					}
					else
					{
						folder = global::ConfigReader.Read("StartupVideo", "");
					}

					found = global::FileHelper.GetFiles(global::StringUtil.Replace(folder, "/", global::Logger.PathSeparator), "", global::BackgroundSlots.VideoExtensions, false, false);
					i = 0;

					while (i < found.Length)
					{
						file = found[i];
						checked { lastIndex += 1; }
						// The array grows by one slot per file, keeping earlier entries. After
						// three files, lastIndex is 2 and files holds three paths.
						var resized = (string[])global::ArrayHelper.Preserve(files, new string[lastIndex + 1]);
						files = resized;
						files[lastIndex] = file;
						checked { i += 1; }
					}

					if (lastIndex > -1)
					{
						global::StringUtil.Randomize();
						// The index is Random() times lastIndex, rounded to an integer. For
						// example, with three files and a draw of 0.8, 0.8 × 2 = 1.6 rounds to 2.
						videoPath = files[System.Convert.ToInt32(global::StringUtil.Random() * lastIndex)];
					}
				}
			}
			catch (global::System.Exception)
			{
			}

			// Reached when there is no usable folder or it held no videos; the setting is then
			// taken as a file path.
			if (global::StringCompare.Compare(videoPath, "", false) == 0)
			{
				if (!useAppFolder)
				{
					videoPath = global::ConfigReader.Read("StartupVideo", "");
				}
				else
				{
					// The setting is appended to AppPath, and a doubled backslash becomes the path
					// separator, which covers settings that begin with a backslash.
					videoPath = global::StringUtil.Replace(global::AppState.AppPath + @"\" + global::ConfigReader.Read("StartupVideo", ""), @"\\", global::Logger.PathSeparator);
				}
			}
		}

		// Non-video paths skip playback and go to DeferredVideo at the end.
		if (global::Logger.IsVideo(videoPath))
		{
			this.StartupImage.Visible = false;
			try
			{
				this.StopWorker();
				global::DisplayInfo.Device.Clear(0);
				global::VideoDecoder.ResetState();

				// Only a return value of 1 counts as success; any other value ends the method
				// without playing.
				if (global::VideoDecoder.Open(videoPath, handle, true, true) != 1)
				{
					return;
				}

				// The surface takes the video's own size, and the frame is read at that size.
				global::DisplayInfo.Surface.Reset();
				global::DisplayInfo.Surface.SetWidth(global::VideoDecoder.GetInfo().Width);
				global::DisplayInfo.Surface.SetHeight(global::VideoDecoder.GetInfo().Height);

				int width = global::DisplayInfo.Surface.GetWidth();
				int height = global::DisplayInfo.Surface.GetHeight();

				var frame = new global::ImageFrame(global::DisplayInfo.Surface, global::AppHost.NotifierCore);
				global::VideoDecoder.Play();
				// Playback continues until StopPlayback is set or GetEndState reports non-zero.
				// Key presses, leaving the maximized state, or losing activation all set
				// StopPlayback.
				while (!global::AppState.StopPlayback & global::VideoDecoder.GetEndState(false) == 0)
				{
					try
					{
						this.RenderFrame(true);
					}
					catch (global::System.Exception)
					{
					}

					global::VideoDecoder.ReadFrame(ref frame, width, height, (byte)0, false, false);
					// Each frame is stretched from the video size to the full screen rectangle.
					global::DisplayInfo.Device.DrawImage(new System.Drawing.Rectangle(0, 0, global::AppState.ScreenWidth, global::AppState.ScreenHeight), frame, new System.Drawing.Rectangle(0, 0, width, height), 16777216);
					global::ControllerHelper.Poll();
					_ = global::InputState.Sample;
					int key = 1;
					// Polls key codes 1 through 143. Any code returning -32767 sets StopPlayback,
					// and the loop ends after the current pass.
					do
					{
						if (global::KeyboardInput.GetAsyncKeyState(key) == -32767)
						{
							global::AppState.StopPlayback = true;
						}

						checked { key += 1; }
					}
					while (key <= 143);
					this.Delay(1);
					try
					{
						this.RefreshPointer(false);
						this.ApplyLayout(true, true, false);
						// When ExitWhenMaximized is set and the window is maximized, the loop
						// stops at once without setting StopPlayback.
						if (global::AppState.ExitWhenMaximized & this.WindowState == FormWindowState.Maximized)
						{
							break;
						}

						// A queued command moves to InputState only while input is not blocked;
						// otherwise it stays pending for a later pass.
						if (global::StringCompare.Compare(global::PendingInput.Command, "", false) != 0 & !global::AppState.InputBlocked)
						{
							global::InputState.PendingCommand = global::PendingInput.Command;
							global::PendingInput.Command = "";
						}
					}
					catch (global::System.Exception ex)
					{
						global::Logger.Write(ex.Message + global::StringUtil.NewLine + ex.StackTrace);
						global::AppState.StopPlayback = true;
					}

					// Losing activation both ends playback and raises the global close request.
					if (global::AppState.IsActive() == false)
					{
						global::AppState.StopPlayback = true;
						global::AppState.CloseRequested = true;
					}
				}

				// Normal exit releases the frame, then stops, closes, releases and deactivates the
				// decoder, in that order.
				global::DisplayInfo.ReleaseFrame(ref frame);
				global::VideoDecoder.Stop();
				global::VideoDecoder.CloseFile();
				global::VideoDecoder.Release(1);
				global::VideoDecoder.SetActive(false);
			}
			catch (global::System.Exception)
			{
				try
				{
					global::VideoDecoder.Stop();
				}
				catch (global::System.Exception)
				{
				}

				try
				{
					global::VideoDecoder.CloseFile();
				}
				catch (global::System.Exception)
				{
				}

				try
				{
					global::VideoDecoder.Release(1);
				}
				catch (global::System.Exception)
				{
				}

				global::VideoDecoder.SetActive(false);
			}
		}
		else
		{
			// Non-video paths are stored rather than played, and an empty path is stored the same
			// way.
			global::BackgroundSlots.DeferredVideo = videoPath;
		}
	}

	/// <summary>
	/// Runs without end and never returns, so it needs a dedicated thread.
	/// </summary>
	private void RunKeepAliveLoop()
	{
		// The first ping waits 6000 units of Delay after start.
		this.Delay(6000);
		while (true)
		{
			if (global::AppHost.KeepAlive is not null)
			{
				try
				{
					global::AppHost.KeepAlive.Ping();
					// PingPending is cleared only after a ping that did not throw.
					global::AppState.PingPending = false;
				}
				catch (global::System.Exception)
				{
				}
			}

			int attempt = 1;
			do
			{
				// Each wait is 9000 plus a random share of 5000; a draw of 0.5 gives 11500. Up to
				// 120 waits pass between pings. Setting PingPending, or a null KeepAlive, ends the
				// waits early and triggers the next attempt.
				this.Delay(9000 + System.Convert.ToInt32(global::StringUtil.Random() * 5000f));
				if (global::AppHost.KeepAlive is null || global::AppState.PingPending)
				{
					break;
				}

				checked { attempt += 1; }
			}
			while (attempt <= 120);
		}
	}

	/// <summary>
	/// With firstOnly it returns the first video id, or "" when none is found. Otherwise it builds
	/// an RSS 2.0 string from the results and passes it to LoadFeedItems. When searchText is set,
	/// that call's result is returned; when it is empty, the feed fills the default list and null
	/// is returned.
	/// </summary>
	private string SearchYouTubeFeed(string searchText, bool firstOnly)
	{
		string result = default;
		string query;
		string feed = "";
		string response = "";

		// The default query uses the selected game name. An explicit searchText replaces it and
		// also drops colons and double spaces. Both queries are lowercased, turn '?' into a space
		// and drop '*'.
		query = global::StringUtil.UrlEncode(global::StringUtil.Replace(global::StringUtil.Replace(global::StringUtil.ToLower(CleanSearchText(global::AppState.SelectedGameName)), "?", " "), "*", ""));

		if (global::StringCompare.Compare(searchText, "", false) != 0)
		{
			query = global::StringUtil.UrlEncode(global::StringUtil.Replace(global::StringUtil.Replace(global::StringUtil.Replace(global::StringUtil.Replace(global::StringUtil.ToLower(CleanSearchText(searchText)), "?", " "), "*", ""), ":", ""), "  ", " "));
		}

		response = "";

		try
		{
			if (global::StringCompare.Compare(searchText, "", false) == 0 | true)
			{
				// Three requests are sent, and only the last response is kept: one result when
				// firstOnly, three otherwise.
				response = this.DownloadString("https://youtube.googleapis.com/youtube/v3/search?part=snippet&order=Relevance&q=" + query + "&type=video&maxResults=30&key=" + YouTubeApiKey);
				if (firstOnly)
				{
					response = this.DownloadString("https://youtube.googleapis.com/youtube/v3/search?part=snippet&order=Relevance&q=" + query + "&type=video&maxResults=1&key=" + YouTubeApiKey);
				}
				else
				{
					response = this.DownloadString("https://youtube.googleapis.com/youtube/v3/search?part=snippet&order=Relevance&q=" + query + "&type=video&maxResults=3&key=" + YouTubeApiKey);
				}
			}

			// In first-only mode, a response with no "videoId" returns "" at once and skips the
			// no-videos fallback below.
			if (global::StringUtil.IndexOf(response, "videoId") <= 0 & firstOnly)
			{
				result = "";
				return result;
			}

			if (global::StringUtil.IndexOf(response, "videoId") > 0)
			{
				feed += "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + global::StringUtil.NewLine;
				feed += @"<rss version=""2.0"">" + global::StringUtil.NewLine;
				feed += "<channel>" + global::StringUtil.NewLine;
				feed += "<title>YouTube</title>" + global::StringUtil.NewLine;
				feed += "<link>http://www.youtube.com/</link>" + global::StringUtil.NewLine;
				feed += "<description />" + global::StringUtil.NewLine;
				feed += "<copyright>Copyright</copyright>" + global::StringUtil.NewLine;
				feed += "<lastBuildDate>5/29/2015 7:48:46 PM</lastBuildDate>" + global::StringUtil.NewLine;
				int pos = global::StringUtil.IndexOf(response, "videoId");
				int endPos = 0;
				DateTime pubDate = global::StringUtil.Now();
				// Each pass reads the quoted value after a key: "videoId": "abc" yields abc. Title
				// and description are read the same way further on. The loop ends when no later
				// "videoId" is found.
				while (pos > 1)
				{
					feed += "<item>" + global::StringUtil.NewLine;
					// The search starts from the previous match, so each field is read from the
					// same result block in order.
					pos = global::StringUtil.IndexOfFrom(pos, response, ":");
					pos = global::StringUtil.IndexOfFrom(pos, response, "\"");
					checked { pos += 1; }
					endPos = global::StringUtil.IndexOfFrom(pos, response, "\"");
					string videoId = global::StringUtil.Mid(response, pos, endPos - pos);
					if (firstOnly)
					{
						result = videoId;
						return result;
					}

					string link = "https://online.player.example/youtubefullscreen_4.aspx?v=" + videoId;
					pos = global::StringUtil.IndexOfFrom(pos, response, "\"title\"");
					pos = global::StringUtil.IndexOfFrom(pos, response, ":");
					pos = global::StringUtil.IndexOfFrom(pos, response, "\"");
					checked { pos += 1; }
					endPos = global::StringUtil.IndexOfFrom(pos, response, "\"");
					string title = global::StringUtil.DecodeText(global::StringUtil.Mid(response, pos, endPos - pos));
					pos = global::StringUtil.IndexOfFrom(pos, response, "\"description\"");
					pos = global::StringUtil.IndexOfFrom(pos, response, ":");
					pos = global::StringUtil.IndexOfFrom(pos, response, "\"");
					checked { pos += 1; }
					endPos = global::StringUtil.IndexOfFrom(pos, response, "\"");
					string description = global::StringUtil.DecodeText(global::StringUtil.Mid(response, pos, endPos - pos));
					// Each item's date steps back by one DateAdd unit from the previous one, so
					// items carry descending dates in result order.
					pubDate = global::StringUtil.DateAdd(8, -1d, pubDate);
					feed = feed + "<title>" + title + "</title>" + global::StringUtil.NewLine;
					feed += "<description>" + global::StringUtil.NewLine;
					feed = feed + description + global::StringUtil.NewLine;
					feed += "</description>" + global::StringUtil.NewLine;
					feed = feed + "<link>" + link + "</link>" + global::StringUtil.NewLine;
					feed = feed + "<guid>" + link + "</guid>" + global::StringUtil.NewLine;
					feed = feed + "<pubDate>" + pubDate.ToString() + "</pubDate>" + global::StringUtil.NewLine;
					feed += "</item>" + global::StringUtil.NewLine;
					pos = global::StringUtil.IndexOfFrom(pos, response, "videoId");
				}

				feed += "</channel>" + global::StringUtil.NewLine;
				feed += "</rss>" + global::StringUtil.NewLine;
				// Line breaks are stripped from the finished feed, including any inside
				// descriptions.
				feed = global::StringUtil.Replace(feed, global::StringUtil.NewLine, "");
			}

			// With an explicit search, the LoadFeedItems result is returned and the no-videos
			// fallback below is skipped.
			if (global::StringCompare.Compare(searchText, "", false) != 0)
			{
				result = this.LoadFeedItems(feed, global::Resources.AppSettings.YouTubeFeedTitle, true);
				return result;
			}

			// The default search discards LoadFeedItems' result and leaves result null.
			this.LoadFeedItems(feed, global::Resources.AppSettings.YouTubeFeedTitle, false);
		}
		catch (Exception ex)
		{
			global::Logger.Write(ex.Message);
			// After a failure, only the default search shows the no-videos caption here; an
			// explicit search falls through to the check below.
			if (global::StringCompare.Compare(searchText, "", false) == 0)
			{
				global::GameList.Items[1].Url = "";
				global::GameList.Items[1].Caption = global::Resources.AppSettings.NoVideosText;
				global::AppState.FeedStatus = 1;
			}
		}

		// If list entry 1 still has no URL after loading, the no-videos caption is shown and
		// FeedStatus is set to 1.
		if (global::StringCompare.Compare(global::GameList.Items[1].Url, "", false) == 0)
		{
			global::GameList.Items[1].Url = "";
			global::GameList.Items[1].Caption = global::Resources.AppSettings.NoVideosText;
			global::AppState.FeedStatus = 1;
		}

		return result;
	}
}
