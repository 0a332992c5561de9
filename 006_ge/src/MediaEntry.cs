/// <summary>
/// One game of the media download pass (MainForm.MediaDownload): its file name (a) and, for the systems that
/// name their media by title, its title (b).
/// </summary>
internal struct MediaEntry
{
    public string a;
    public string b;
}
