using System.IO;

// fe-helpers' piece of fe-devices' MediaFile: its size, which the artwork lookup weighs.
public partial class MediaFile
{
    /// <summary>The file's length in bytes.</summary>
    public long a() => new FileInfo(path).Length;
}
