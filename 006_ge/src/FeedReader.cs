using System;
using System.Data;
using System.Net;
using System.Xml;

#pragma warning disable 162, 164, 219, 414

/// <summary>
/// Reads an RSS feed: a(url, ...) loads it (or reads it from the text itself, as the YouTube search
/// hands over the feed it builds), chy() gives it as a DataSet with a "channel" table (title, link,
/// description) and an "items" table (title, link, description per item).
/// </summary>
internal sealed class FeedReader
{
    private DataSet feed;

    public bool a(string url, bool useCache)
    {
        XmlDocument document = new XmlDocument();
        try
        {
            if (url.TrimStart().StartsWith("<"))
                document.LoadXml(url);
            else
                using (WebClient client = new WebClient())
                    document.LoadXml(client.DownloadString(url));
        }
        catch (Exception)
        {
            return false;
        }
        feed = new DataSet();
        DataTable channel = NewTable("channel");
        DataTable items = NewTable("items");
        XmlNode channelNode = document.SelectSingleNode("//channel");
        if (channelNode == null)
            return false;
        AddRow(channel, channelNode);
        foreach (XmlNode item in document.SelectNodes("//item"))
            AddRow(items, item);
        return true;
    }

    public DataSet chy() => feed;

    private DataTable NewTable(string name)
    {
        DataTable table = feed.Tables.Add(name);
        table.Columns.Add("title");
        table.Columns.Add("link");
        table.Columns.Add("description");
        return table;
    }

    private static void AddRow(DataTable table, XmlNode node)
    {
        table.Rows.Add(node["title"]?.InnerText ?? "", node["link"]?.InnerText ?? "", node["description"]?.InnerText ?? "");
    }
}
