using System.Windows.Forms;
using MediaEngine;

/// <summary>
/// The front end's media handles over the audio engine: streams opened from files, URLs and
/// samples, played, paused, moved, measured and freed by handle (0 = none); and the closing of
/// media windows.
/// </summary>
public static class DialogHelper
{
    public enum MediaHandleState
    {
        a = 0,
        b = 1,
        c = 2,
        d = 3,
        Playing = b,
        Paused = d
    }

    /// <summary>Where a stream's data comes from: a file (not memory).</summary>
    public enum MediaSource
    {
        a = 0,
        Default = a,
        File = a
    }

    public enum MediaOpenFlags
    {
        None = 0,
        g = 4,
        Stream = 0x100000,
        Streaming = 0x40000
    }

    public enum MediaOpenMode
    {
        h = 0x40000,
        Sample = 0
    }

    public enum MediaVolumeTarget
    {
        e = 5
    }

    public static MediaHandleState hf(int handle) => (MediaHandleState)AudioEngine.GetState(handle);

    public static MediaHandleState GetState(int handle) => hf(handle);

    /// <summary>Frees a stream and clears its handle.</summary>
    public static void bb(ref int handle)
    {
        if (handle != 0)
            AudioEngine.Free(handle);
        handle = 0;
    }

    public static void FreeStream(ref int handle) => bb(ref handle);

    public static void Release(ref int handle) => bb(ref handle);

    public static int gj(ref string url, int offset, int flags, object downloadProc, int user) => AudioEngine.CreateFromUrl(url);

    public static int OpenUrl(ref string url, int offset, int flags, object downloadProc, int user) => gj(ref url, offset, flags, downloadProc, user);

    public static int gh(MediaSource source, ref string path, long offset, long length, MediaOpenMode mode) => AudioEngine.CreateFromFile(path);

    public static int OpenSample(MediaSource source, ref string path, long offset, long length, MediaOpenMode mode) => gh(source, ref path, offset, length, mode);

    public static int ce(MediaSource source, ref string path, long offset, long length, MediaOpenFlags flags) => AudioEngine.CreateFromFile(path);

    public static int OpenFile(MediaSource source, ref string path, long offset, long length, MediaOpenFlags flags) => ce(source, ref path, offset, length, flags);

    public static int OpenStream(MediaSource source, ref string path, long offset, long length, MediaOpenFlags flags) => ce(source, ref path, offset, length, flags);

    /// <summary>AAC and FLAC files (plug-in formats of the engine).</summary>
    public static int bz(MediaSource source, ref string path, long offset, long length, int flags) => AudioEngine.CreateFromFile(path);

    public static int ca(MediaSource source, ref string path, long offset, long length, int flags) => AudioEngine.CreateFromFile(path);

    /// <summary>True when the engine plays the formats that an() opens.</summary>
    public static bool aa() => true;

    public static int an(ref string path, int flags) => AudioEngine.CreateFromFile(path);

    /// <summary>Index of a CD drive, -1 when there is none.</summary>
    public static int bl(int drive) => -1;

    /// <summary>Opens a CD audio track: no CD drive here.</summary>
    public static int bp(int drive, int track, int flags) => bl(drive) == -1 ? 0 : drive;

    public static void hk(int handle) => AudioEngine.Pause(handle);

    public static void hl(int handle, int restart) => AudioEngine.Play(handle, restart != 0);

    public static void Play(int handle, int restart) => hl(handle, restart);

    public static void hu(int handle, long position, int mode) => AudioEngine.SetPosition(handle, position);

    public static long hv(int handle, int mode) => AudioEngine.GetPosition(handle);

    public static long GetPosition(int handle, int mode) => hv(handle, mode);

    /// <summary>Output level: left in the low word, right in the high word.</summary>
    public static long hw(int handle) => AudioEngine.GetLevel(handle);

    /// <summary>Sends a channel to an output device: the engine has one output.</summary>
    public static void au(int device, int handle)
    {
    }

    public static void df(MediaVolumeTarget target, int volume) => AudioEngine.GlobalVolume = volume;

    public static void SetAttribute(int handle, int attribute, double value) => AudioEngine.SetAttribute(handle, attribute, value);

    /// <summary>Closes a window of the front end by its handle.</summary>
    public static void CloseWindow(int window)
    {
        foreach (Form form in Application.OpenForms)
        {
            if (form.IsHandleCreated && form.Handle.ToInt32() == window)
            {
                form.Close();
                return;
            }
        }
    }

    public static void bo(int window) => CloseWindow(window);

    public static void CloseDialog(ref int window)
    {
        if (window != 0)
            CloseWindow(window);
        window = 0;
    }
}
