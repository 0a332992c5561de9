/// <summary>
/// One game of the media download pass (MainForm.MediaDownload): its file name (a) and, for the systems that
/// name their media by title, its title (b). (Written by fe-mainform: the type is on no owner's list.)
/// </summary>
internal struct MediaEntry
{
    public string a;
    public string b;
}
