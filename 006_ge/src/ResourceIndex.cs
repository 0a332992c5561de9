#pragma warning disable 162, 164, 219, 414

/// <summary>
/// The online media catalog as the main form's download pass uses it (MainForm.ats/att/atu): 005's
/// MediaCatalog under the front end's names. a() lists the systems, a(system) a system's media
/// folders, a(system, folder) the files in one, a(system, folder, file, target) downloads one of them;
/// cmk() lets go of its web clients.
/// </summary>
internal sealed class ResourceIndex
{
    private readonly MediaCatalog catalog;

    public ResourceIndex(string user, string password)
    {
        catalog = new MediaCatalog(user, password);
    }

    public string[] a() => catalog.GetSystems();

    public string[] a(string system) => catalog.GetFolders(system);

    public string[] a(string system, string folder) => catalog.GetFiles(system, folder);

    public bool a(string system, string folder, string fileName, string target) => catalog.DownloadFile(system, folder, fileName, target);

    public void cmk() => catalog.ReleaseClients();
}
