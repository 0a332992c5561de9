/*
 * Client for a remote media catalog that browses a three-level tree of systems, folders and files,
 * and downloads single files. GetSystems, GetFolders and GetFiles each post a query with the
 * stored credentials through PostQuery and cache the CR/LF-separated answer in the nested systems
 * array. They must be called in that order, because each lookup only searches entries the previous
 * level already cached. DownloadFile builds its own URL through TryDownload and saves to disk.
 * ReleaseClients disposes the four WebClient instances and drops the cache.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

internal sealed class MediaCatalog
{
  /// <summary>
  /// Lazily filled cache. Null means systems were never fetched; an empty array marks a fetch in
  /// progress or a list with no entries.
  /// </summary>
  private MediaCatalog.SystemEntry[] systems;
  private string userName;
  private string userPassword;
  private FormPostClient auxClient;
  private FormPostClient downloadClient;
  private FormPostClient extraClient;
  private FormPostClient queryClient;
  private string baseUrl;
  private string downloadUrl;
  private string pageName;

  /// <summary>
  /// ServicePointManager settings are process-wide, so creating a catalog changes the connection
  /// limit and protocol list for every HTTP call in the process. Failures there are swallowed.
  /// </summary>
  public MediaCatalog(string user, string password)
  {
    this.systems = (MediaCatalog.SystemEntry[]) null;
    this.userName = "";
    this.userPassword = "";
    this.auxClient = (FormPostClient) null;
    this.downloadClient = (FormPostClient) null;
    this.extraClient = (FormPostClient) null;
    this.queryClient = (FormPostClient) null;
    this.baseUrl = "http://assets.media-catalog.example/";
    this.downloadUrl = "http://assets2.media-catalog.example/";
    this.pageName = "Media_Search_RalveRix.aspx";
    try
    {
      ServicePointManager.DefaultConnectionLimit = 25;
    }
    catch (Exception)
    {
    }
    try
    {
      // The OR adds TLS 1.2 to whatever protocols are already enabled instead of replacing them.
      ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls12;
    }
    catch (Exception)
    {
    }
    this.auxClient = new FormPostClient();
    this.downloadClient = new FormPostClient();
    this.extraClient = new FormPostClient();
    this.queryClient = new FormPostClient();
    this.queryClient.Encoding = Encoding.UTF8;
    this.extraClient.Encoding = Encoding.UTF8;
    this.downloadClient.Encoding = Encoding.UTF8;
    this.auxClient.Encoding = Encoding.UTF8;
    this.userName = user;
    this.userPassword = password;
    // Appends a trailing slash so PostQuery can concatenate baseUrl and the page name directly; an
    // empty baseUrl is left unchanged.
    if (StringEquality.CompareStrings(this.baseUrl, "", false) != 0 && StringEquality.CompareStrings(StringHelpers.Right(this.baseUrl, 1), "/", false) != 0)
    {
      this.baseUrl = this.baseUrl + "/";
    }
  }

  /// <summary>
  /// Returns the folder names of one system, fetching them from the server on the first call and
  /// copying from the cache afterwards. It returns an empty array when GetSystems has not filled
  /// the cache, when the name is null or empty, or when no cached system matches.
  /// </summary>
  public string[] GetFolders(string system)
  {
    string[] result;
    string[] folders = new string[0];
        if (this.systems == null)
        {
            result = folders;
        }
        else if (StringHelpers.UpperBound((Array)this.systems) < 0)
        {
            result = folders;
        }
        else if (system == null)
        {
            result = folders;
        }
        else if (StringEquality.CompareStrings(system, "", false) == 0)
        {
            result = folders;
        }
        else
        {
            int systemIndex = -1;
            // Names are matched after lowercasing and trimming, so " NES " finds a cached "nes";
            // the lowered form is also what the server receives.
            string lower = system.ToLower().Trim();
            int upperBound1 = StringHelpers.UpperBound((Array)this.systems);
            for (int index = 0; index <= upperBound1; ++index)
            {
                if (StringEquality.CompareStrings(this.systems[index].Name.ToLower().Trim(), lower, false) == 0)
                {
                    systemIndex = index;
                    break;
                }
            }
            if (systemIndex < 0)
            {
                result = folders;
            }
            else if (this.systems[systemIndex].Folders != null)
            {
                folders = new string[StringHelpers.UpperBound((Array)this.systems[systemIndex].Folders) + 1];
                int upperBound2 = StringHelpers.UpperBound((Array)this.systems[systemIndex].Folders);
                for (int index = 0; index <= upperBound2; ++index)
                    folders[index] = this.systems[systemIndex].Folders[index].Name;
                result = folders;
            }
            else
            {
                // Storing an empty array before the request marks the folder list as fetched; a
                // second call while this request runs sees a non-null list and returns no names.
                this.systems[systemIndex].Folders = new MediaCatalog.FolderEntry[0];
                MediaCatalog.ServerResponse response;
                try
                {
                    response = this.PostQuery("gettypes=1&system=" + StringHelpers.UrlEncodeChunked(lower));
                }
                catch (Exception)
                {
                    // Resetting to null on failure lets a later call retry the request instead of
                    // caching an empty list.
                    this.systems[systemIndex].Folders = (MediaCatalog.FolderEntry[])null;
                    throw;
                }
                if (response.StatusCode == 200)
                {
                    // Split keeps empty entries, so a body ending in CR/LF yields a final empty
                    // folder name.
                    string[] lines = StringHelpers.Split(response.Body, StringHelpers.CrLfText);
                    this.systems[systemIndex].Folders = new MediaCatalog.FolderEntry[StringHelpers.UpperBound((Array)lines) + 1];
                    folders = new string[StringHelpers.UpperBound((Array)lines) + 1];
                    int upperBound2 = StringHelpers.UpperBound((Array)lines);
                    for (int index = 0; index <= upperBound2; ++index)
                    {
                        folders[index] = lines[index];
                        this.systems[systemIndex].Folders[index].Name = lines[index];
                        this.systems[systemIndex].Folders[index].Files = (string[])null;
                    }
                }
                result = folders;
            }
        }
    return result;
  }

  /// <summary>
  /// Same cache-or-fetch scheme as GetFolders, one level lower. The folder is looked up only among
  /// folders already cached for the system, so GetFolders must have run for that system first.
  /// </summary>
  public string[] GetFiles(string system, string folder)
  {
    if (this.systems == null)
      return new string[0];
    if (StringHelpers.UpperBound((Array) this.systems) < 0 || system == null)
      return new string[0];
    if (StringEquality.CompareStrings(system, "", false) == 0)
      return new string[0];
    if (folder == null)
      return new string[0];
    if (StringEquality.CompareStrings(folder, "", false) == 0)
      return new string[0];
    int systemIndex = -1;
    string lower = system.ToLower().Trim();
    int upperBound1 = StringHelpers.UpperBound((Array) this.systems);
    for (int index = 0; index <= upperBound1; ++index)
    {
      if (StringEquality.CompareStrings(this.systems[index].Name.ToLower().Trim(), lower, false) == 0)
      {
        systemIndex = index;
        break;
      }
    }
    if (systemIndex < 0)
      return new string[0];
    int folderIndex = -1;
    // Folder matching trims and lowercases in that order, and the request sends this normalised
    // name rather than the caller's text.
    string folderName = folder.Trim().ToLower();
    if (this.systems[systemIndex].Folders != null)
    {
      int upperBound2 = StringHelpers.UpperBound((Array) this.systems[systemIndex].Folders);
      for (int index = 0; index <= upperBound2; ++index)
      {
        if (StringEquality.CompareStrings(this.systems[systemIndex].Folders[index].Name.Trim().ToLower(), folderName, false) == 0)
        {
          folderIndex = index;
          break;
        }
      }
    }
    if (folderIndex < 0)
      return new string[0];
    if (this.systems[systemIndex].Folders[folderIndex].Files != null)
    {
      string[] files = new string[StringHelpers.UpperBound((Array) this.systems[systemIndex].Folders[folderIndex].Files) + 1];
      int upperBound2 = StringHelpers.UpperBound((Array) this.systems[systemIndex].Folders[folderIndex].Files);
      for (int index = 0; index <= upperBound2; ++index)
        files[index] = this.systems[systemIndex].Folders[folderIndex].Files[index];
      return files;
    }
    // Empty array marks the file list as fetched; it is reset to null below if the request throws,
    // so the next call retries.
    this.systems[systemIndex].Folders[folderIndex].Files = new string[0];
    MediaCatalog.ServerResponse response;
    try
    {
      response = this.PostQuery("getfiles=1&system=" + StringHelpers.UrlEncodeChunked(lower) + "&folder=" + StringHelpers.UrlEncodeChunked(folderName));
    }
    catch (Exception)
    {
      this.systems[systemIndex].Folders[folderIndex].Files = (string[]) null;
      throw;
    }
    if (response.StatusCode == 200)
    {
      string[] lines = StringHelpers.Split(response.Body, StringHelpers.CrLfText);
      string[] files = new string[StringHelpers.UpperBound((Array) lines) + 1];
      this.systems[systemIndex].Folders[folderIndex].Files = new string[StringHelpers.UpperBound((Array) lines) + 1];
      int upperBound2 = StringHelpers.UpperBound((Array) lines);
      for (int index = 0; index <= upperBound2; ++index)
      {
        files[index] = lines[index];
        this.systems[systemIndex].Folders[folderIndex].Files[index] = lines[index];
      }
      return files;
    }
    return Array.Empty<string>();
  }

  /// <summary>
  /// Top of the tree. After the first call, names come from the cache without a request until
  /// ReleaseClients clears it.
  /// </summary>
  public string[] GetSystems()
  {
    if (this.systems != null)
    {
      string[] names = new string[StringHelpers.UpperBound((Array) this.systems) + 1];
      int upperBound = StringHelpers.UpperBound((Array) this.systems);
      for (int index = 0; index <= upperBound; ++index)
        names[index] = this.systems[index].Name;
      return names;
    }
    // Placeholder so a concurrent caller sees a non-null, empty list instead of starting a second
    // request.
    this.systems = new MediaCatalog.SystemEntry[0];
    MediaCatalog.ServerResponse response;
    try
    {
      response = this.PostQuery("getsystems=1");
    }
    catch (Exception)
    {
      this.systems = (MediaCatalog.SystemEntry[]) null;
      throw;
    }
    if (response.StatusCode == 200)
    {
      string[] lines = StringHelpers.Split(response.Body, StringHelpers.CrLfText);
      this.systems = new MediaCatalog.SystemEntry[StringHelpers.UpperBound((Array) lines) + 1];
      string[] names = new string[StringHelpers.UpperBound((Array) lines) + 1];
      int upperBound = StringHelpers.UpperBound((Array) this.systems);
      for (int index = 0; index <= upperBound; ++index)
      {
        this.systems[index].Name = lines[index];
        // Null folder lists mark each system as not yet fetched, which GetFolders relies on.
        this.systems[index].Folders = (MediaCatalog.FolderEntry[]) null;
        names[index] = lines[index];
      }
      return names;
    }
    return Array.Empty<string>();
  }

  /// <summary>
  /// Posts query plus URL-encoded credentials to baseUrl + pageName through the one shared
  /// queryClient and returns the body. A non-throwing return always carries StatusCode 200;
  /// transport errors propagate as WebException.
  /// </summary>
  private MediaCatalog.ServerResponse PostQuery(string query)
  {
    this.queryClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
    string data = query + "&user=" + StringHelpers.UrlEncodeChunked(this.userName) + "&password=" + StringHelpers.UrlEncodeChunked(this.userPassword);
    try
    {
      string body;
      // Spins in one-millisecond sleeps while an asynchronous operation is still using
      // queryClient, because one WebClient cannot run two operations at once.
      while (true)
      {
        if (this.queryClient.IsBusy)
          Thread.Sleep(1);
        else
          break;
      }
      body = this.queryClient.UploadString(this.baseUrl + this.pageName, data);
      return new MediaCatalog.ServerResponse()
      {
        Body = body,
        StatusCode = 200
      };
    }
    catch (WebException)
    {
      throw;
    }
  }

  /// <summary>
  /// Downloads one file into targetPath. When TryDownload reports failure, a file left at that path
  /// is deleted and errors from the delete are ignored.
  /// </summary>
  public bool DownloadFile(string system, string folder, string fileName, string targetPath)
  {
    string query = "download=1&file=" + StringHelpers.UrlEncodeChunked(fileName) + "&system=" + StringHelpers.UrlEncodeChunked(system) + "&folder=" + StringHelpers.UrlEncodeChunked(folder);
    if (this.TryDownload(targetPath, query))
      return true;
    if (this.FileExists(targetPath))
    {
      try
      {
        File.Delete(targetPath);
      }
      catch (Exception)
      {
      }
    }
    return false;
  }

  private bool FileExists(string path)
  {
    try
    {
      if (File.Exists(path))
        return true;
    }
    catch (Exception)
    {
    }
    return false;
  }

  /// <summary>
  /// Builds the download URL from downloadUrl, the page name and the query, and saves the response
  /// to targetPath with downloadClient. For file names whose extension is in the list below, the
  /// query is folded into the path itself.
  /// </summary>
  private bool TryDownload(string targetPath, string query)
  {
    string queryString = "?";
    if (StringEquality.CompareStrings(query, "", false) == 0)
      queryString = "";
    else
      queryString += query;
    string page = this.pageName;
    // InStr and the other helpers use 1-based positions, with 0 meaning not found. Both markers
    // must occur before the extension is extracted.
    if (StringHelpers.InStr(queryString, "download=1") > 0 && StringHelpers.InStr(queryString, "file=") > 0)
    {
      int fileStart = StringHelpers.InStr(queryString, "file=");
      // Traced for "?download=1&file=a.png&system=x&folder=y": fileStart 13, valueStart 18,
      // valueEnd 23 at the next '&', and the last '.' before it is at 19, so extension is Mid(…,
      // 19, 4) = ".png".
      int valueStart = StringHelpers.InStrAt(fileStart, queryString, "=") + 1;
      int valueEnd = StringHelpers.InStrAt(valueStart, queryString, "&");
      int dotIndex = StringHelpers.InStrRevFrom(queryString, ".", valueEnd);
      string extension = StringHelpers.Mid(queryString, dotIndex, valueEnd - dotIndex);
      switch (StringHelpers.LowerText(extension))
      {
        case ".png":
        case ".jpg":
        case ".jpeg":
        case ".mp4":
        case ".cbr":
        case ".cbz":
        case ".pdf":
        case ".ico":
        case ".webm":
          // The URL becomes a path-like name: the page loses ".aspx", '?' and '&' become "___",
          // '=' becomes "_eq_", and literal '+' becomes "__(sp)__". The extension is appended
          // again, so the example ends "…___folder_eq_y___.png".
          page = page.Replace(".aspx", "");
          queryString = queryString.Replace("?", "___");
          queryString = queryString.Replace("&", "___");
          queryString = queryString.Replace("=", "_eq_");
          // The extension is added after the replacements, so it is never rewritten.
          queryString = queryString.Replace("+", "__(sp)__") + "___" + extension;
          break;
      }
    }
    try
    {
      this.downloadClient.DownloadFile(this.downloadUrl + page + queryString, targetPath);
      return true;
    }
    catch (WebException)
    {
      throw;
    }
  }

  /// <summary>
  /// Disposes each client with errors ignored and sets it to null, then empties the cache so the
  /// next GetSystems call fetches again. Calling any query or download method afterwards finds null
  /// clients.
  /// </summary>
  public void ReleaseClients()
  {
    if (this.auxClient != null)
    {
      try
      {
        this.auxClient.Dispose();
      }
      catch (Exception)
      {
      }
      this.auxClient = (FormPostClient) null;
    }
    if (this.downloadClient != null)
    {
      try
      {
        this.downloadClient.Dispose();
      }
      catch (Exception)
      {
      }
      this.downloadClient = (FormPostClient) null;
    }
    if (this.extraClient != null)
    {
      try
      {
        this.extraClient.Dispose();
      }
      catch (Exception)
      {
      }
      this.extraClient = (FormPostClient) null;
    }
    if (this.queryClient != null)
    {
      try
      {
        this.queryClient.Dispose();
      }
      catch (Exception)
      {
      }
      this.queryClient = (FormPostClient) null;
    }
    if (this.systems == null)
      return;
    try
    {
      this.systems = new MediaCatalog.SystemEntry[0];
    }
    catch (Exception)
    {
    }
    this.systems = (MediaCatalog.SystemEntry[]) null;
  }

  /// <summary>
  /// One cached system; Folders follows the null / empty / filled convention described for the
  /// cache field.
  /// </summary>
  private struct SystemEntry
  {
    public string Name;
    public MediaCatalog.FolderEntry[] Folders;
  }

  /// <summary>
  /// One cached folder; Files is null until GetFiles fetches it.
  /// </summary>
  private struct FolderEntry
  {
    public string Name;
    public string[] Files;
  }

  /// <summary>
  /// Result of PostQuery: the response text and the status code set by PostQuery.
  /// </summary>
  public struct ServerResponse
  {
    public string Body;
    public int StatusCode;
  }
}
