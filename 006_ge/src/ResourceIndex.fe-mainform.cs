/// <summary>
/// The index of the download service that the artwork scan asks for its systems, the media kinds
/// of a system and the files of a kind. The service is online and is not part of this build, so
/// the index is empty: the scan then finds nothing to fetch. (Written by fe-mainform because the
/// scan in MainForm.9 needs it; the class is on no owner's list.)
/// </summary>
internal partial class ResourceIndex
{
    private readonly string server, user;

    public ResourceIndex(string server, string user)
    {
        this.server = server;
        this.user = user;
    }

    public string[] a() => new string[0];

    public string[] a(string system) => new string[0];

    public string[] a(string system, string kind) => new string[0];

    /// <summary>Closes the connection to the service.</summary>
    public void cmk()
    {
    }
}
