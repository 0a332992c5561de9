using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Recording of a running game (create videos) and pictures of a window.
/// </summary>
public static class VideoPlayer
{
    /// <summary>The recording thread, and the request for it to stop.</summary>
    public static Thread bsn;
    public static bool h;

    /// <summary>Saves the recording of the game to a video file: there is no screen capture device
    /// here, so nothing is recorded.</summary>
    public static void a(string path, bool stop)
    {
        h = stop;
    }

    /// <summary>A picture of one of the front end's windows, by its handle.</summary>
    public static Bitmap cid(int window)
    {
        foreach (Form form in Application.OpenForms)
        {
            if (form.IsHandleCreated && form.Handle.ToInt32() == window)
            {
                var bitmap = new Bitmap(form.Width, form.Height);
                form.DrawToBitmap(bitmap, new Rectangle(0, 0, form.Width, form.Height));
                return bitmap;
            }
        }
        return new Bitmap(1, 1);
    }
}
