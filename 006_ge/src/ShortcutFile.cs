using System;
using System.IO;
using System.Text;

#pragma warning disable 162, 164, 219, 414

/// <summary>
/// A Windows shortcut (.lnk) the launcher runs through: d() is its target, c() its working folder,
/// a() its arguments. Read from the shell link format (header, item list, link info, strings).
/// </summary>
internal sealed class ShortcutFile : IDisposable
{
    private string target = "";

    private string workingFolder = "";

    private string arguments = "";

    public ShortcutFile(string path)
    {
        byte[] data = File.ReadAllBytes(path);
        int flags = BitConverter.ToInt32(data, 20);
        bool unicode = (flags & 0x80) != 0;
        int position = 76;
        if ((flags & 0x01) != 0)
            position += 2 + BitConverter.ToUInt16(data, position);
        if ((flags & 0x02) != 0)
        {
            int infoSize = BitConverter.ToInt32(data, position);
            int basePathOffset = BitConverter.ToInt32(data, position + 16);
            if ((BitConverter.ToInt32(data, position + 8) & 0x01) != 0)
                target = ReadAnsi(data, position + basePathOffset);
            position += infoSize;
        }
        // The string data follow in a fixed order; each is present when its flag is set.
        string[] strings = new string[5];
        int[] stringFlags = { 0x04, 0x08, 0x10, 0x20, 0x40 };
        for (int i = 0; i < 5; i++)
        {
            if ((flags & stringFlags[i]) == 0)
                continue;
            int count = BitConverter.ToUInt16(data, position);
            position += 2;
            int length = unicode ? count * 2 : count;
            strings[i] = (unicode ? Encoding.Unicode : Encoding.Default).GetString(data, position, length);
            position += length;
        }
        workingFolder = strings[2] ?? "";
        arguments = strings[3] ?? "";
        if (target == "" && strings[1] != null)
            target = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), strings[1]));
    }

    private static string ReadAnsi(byte[] data, int start)
    {
        int end = start;
        while (end < data.Length && data[end] != 0)
            end++;
        return Encoding.Default.GetString(data, start, end - start);
    }

    public string d() => target;

    public string c() => workingFolder;

    public string a() => arguments;

    public void Dispose()
    {
    }
}
