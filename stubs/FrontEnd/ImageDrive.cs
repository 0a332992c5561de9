// Stand-in for the built-in virtual drive that serves a disc image (ISO) as a drive letter, a
// device driver that can't be had here: mounting fails, so the front end falls back to the
// external mount tools or reports that no drive appeared. Members are those MainForm.Discs calls.
using System;

#pragma warning disable 162, 164, 219, 414

internal sealed class ImageDrive : IDisposable
{
    private readonly string imagePath;

    private bool mounted;

    public ImageDrive(string imagePath)
    {
        this.imagePath = imagePath;
    }

    /// <summary>Opens the image.</summary>
    public void c()
    {
        if (!System.IO.File.Exists(imagePath))
            throw new System.IO.FileNotFoundException("Image not found", imagePath);
    }

    /// <summary>Mounts the image; there is no virtual drive driver here.</summary>
    public void a(int driveCount) => throw new NotSupportedException("No virtual drive driver for " + imagePath);

    /// <summary>Whether the image is mounted.</summary>
    public bool cmt() => mounted;

    /// <summary>Unmounts.</summary>
    public void b() => mounted = false;

    /// <summary>Closes the image.</summary>
    public void a() => mounted = false;

    public void Dispose() => mounted = false;
}
