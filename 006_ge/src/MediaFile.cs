using System;
using System.IO;

/// <summary>A media file on disk, for the time it was last written (cge).</summary>
public partial class MediaFile
{
    private readonly string path;

    public MediaFile(string path)
    {
        this.path = path;
    }

    public DateTime cge() => File.GetLastWriteTime(path);
}
