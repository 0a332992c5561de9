// Stand-in for the client of the online artwork download service (a sign-in service that can't be
// had here): it never signs in, so the front end's download pass finds no catalog and downloads
// nothing. Members are those the front end calls (MainForm.MediaDownload).
#pragma warning disable 162, 164, 219, 414

internal sealed class DownloadClient
{
    /// <summary>The sign-in request the caller hands over.</summary>
    public struct ClientRequest
    {
    }

    /// <summary>A system of the catalog: its name (a) and the media kinds it offers (c, each named by a).</summary>
    public struct GameRecord
    {
        public string a;

        public GameRecord[] c;
    }

    /// <summary>The answer to a file request: a = the request failed, b = a file was found, d = its URL, e = its extension.</summary>
    public struct DownloadResult
    {
        public bool a;

        public bool b;

        public string d;

        public string e;
    }

    /// <summary>The account's level (1 = may download the high-quality videos).</summary>
    public int g;

    /// <summary>Signs in; the service can't be reached, so this always answers false.</summary>
    public bool a(ClientRequest request, string userId, string password, string serviceKey) => false;

    /// <summary>The catalog of systems: empty without a sign-in.</summary>
    public GameRecord[] a() => new GameRecord[0];

    /// <summary>Asks for one file; without the service every request fails.</summary>
    public DownloadResult a(string name, string kind, string system) => new DownloadResult { a = true, d = "", e = "" };

    /// <summary>Signs out.</summary>
    public void ces()
    {
    }
}
