using System;
using System.IO;

/// <summary>A media file on disk, for the time it was last written (cge) and its size (a).</summary>
public partial class MediaFile
{
    private readonly string path;

    public MediaFile(string path)
    {
        this.path = path;
    }

    public DateTime cge() => File.GetLastWriteTime(path);

    /// <summary>The file's length in bytes, which the artwork lookup weighs.</summary>
    public long a() => new FileInfo(path).Length;
}
