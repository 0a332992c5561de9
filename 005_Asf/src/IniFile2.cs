/*
 * Keeps an INI-style file in memory as parallel line and key arrays, a list of section headers
 * with their starting line indexes, and a cache of values keyed by lowercased "[section]key". Load
 * reads the file and builds the cache, then records each header with the index of the line after
 * it, followed by a final "ZZZZZZZZZ" entry that holds the last line index and marks where the
 * last section ends. Getters read only from the cache and fall back to the given default. Setters
 * rewrite a line in place, insert a line into an existing section, or append a new section,
 * keeping Lines, LineKeys, the section lists and the cache in step and setting Modified. Save
 * writes every line back only when Modified is set, and ParseText and BuildIniText move settings
 * in and out as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class IniFile2
{
    /// <summary>
    /// Lines holds the file's lines in order, and LineKeys is parallel to it index for index; both
    /// are replaced together whenever a line is added, so their lengths stay equal.
    /// </summary>
    public string[] Lines;
    /// <summary>
    /// For a line with "=", the entry is derived from the lowercased line and ends with "=";
    /// UpdateExistingValue finds a key by comparing these entries with key + "=", so they must be
    /// recomputed whenever Lines changes.
    /// </summary>
    public string[] LineKeys;
    /// <summary>
    /// An array copy of SectionHeaders made by RebuildSectionNames; the lookups bound their loops
    /// by SectionHeaders.Count but read this array, so the copy must be refreshed each time the
    /// header list is rebuilt.
    /// </summary>
    public string[] SectionNames;
    /// <summary>
    /// Lowercased header lines such as "[display]" in file order, followed by the "ZZZZZZZZZ" entry
    /// that Load and SetValue append; parallel to SectionIndexes.
    /// </summary>
    public ArrayList SectionHeaders;
    /// <summary>
    /// For each header, the index of the line right after it: the line counter is bumped before it
    /// is stored, so a header at index 4 records 5. The final entry records the last line index, so
    /// a section ends two before the next real entry, or at the final entry itself.
    /// </summary>
    public ArrayList SectionIndexes;
    /// <summary>
    /// Set by every edit path; the save methods write only when it is true and clear it before
    /// writing.
    /// </summary>
    public bool Modified;
    public struct IniParts
    {
        public string Head;
        public string Body;
        public string Tail;
    }
    /// <summary>
    /// Maps "[section]key", both lowercased, to the value text; GetValue reads only this map, so a
    /// value in Lines that the map lacks is invisible to the getters.
    /// </summary>
    public Dictionary<string, string> ValueCache;

    private bool openFlag;
    private string filePath;
    /// <summary>
    /// The empty structures are created before Load is called, because Load clears SectionHeaders
    /// and SectionIndexes and would fail on null lists. The path passes through DebugLog.cjg and
    /// ArrayUtil.aq before being stored.
    /// </summary>
    public IniFile2(string path)
    {
        Lines = new string[0];
        LineKeys = new string[0];
        SectionNames = new string[0];
        Modified = false;
        ValueCache = new Dictionary<string, string>();

        path = DebugLog.cjg(ArrayUtil.aq(path, "\\", DebugLog.boc));
        filePath = path;
        SectionHeaders = new ArrayList();
        SectionIndexes = new ArrayList();
        Load();
    }
    /// <summary>
    /// Same as the single-argument constructor, except that it also stores flag in openFlag.
    /// </summary>
    public IniFile2(string path, bool flag)
    {
        Lines = new string[0];
        LineKeys = new string[0];
        SectionNames = new string[0];
        Modified = false;
        ValueCache = new Dictionary<string, string>();

        path = DebugLog.cjg(ArrayUtil.aq(path, "\\", DebugLog.boc));
        filePath = path;
        openFlag = flag;
        SectionHeaders = new ArrayList();
        SectionIndexes = new ArrayList();
        Load();
    }
    public string GetFilePath()
    {
        return filePath;
    }
    /// <summary>
    /// Changes only the target of later saves and the file name RebuildValueCache checks; nothing
    /// is reloaded.
    /// </summary>
    public void SetFilePath(string path)
    {
        filePath = path;
    }
    /// <summary>
    /// The default is passed to GetValue as text so that a missing key still yields a string. The
    /// result is defaultValue when ArrayUtil.aw rejects the text or int.Parse throws; stored
    /// "12abc" (format error) and "2147483648" (overflow) both give defaultValue.
    /// </summary>
    public int GetInt(string section, string key, int defaultValue)
    {
        int result;

        string text = this.GetValue(section, key, defaultValue.ToString());
        if (!ArrayUtil.aw(text))
        {
            result = defaultValue;
        }
        else
        {
            try
            {
                result = int.Parse(text);
            }
            catch (Exception)
            {
                result = defaultValue;
            }
        }
        return result;
    }
    /// <summary>
    /// Same pattern with double.Parse; defaultValue.ToString() and double.Parse both use the
    /// current culture, so a value written by SetDouble reads back under the same culture.
    /// </summary>
    public double GetDouble(string section, string key, double defaultValue)
    {
        double result;

        string text = this.GetValue(section, key, defaultValue.ToString());
        if (!ArrayUtil.aw(text))
        {
            result = defaultValue;
        }

        else
        {
            try
            {
                result = double.Parse(text);
            }
            catch (Exception)
            {
                result = defaultValue;
            }
        }
        return result;
    }
    public int GetIntOrZero(string section, string key)
    {
        return this.GetInt(section, key, 0);
    }
    public string GetGeneralValue(string key, string defaultValue)
    {
        return this.GetValue("General", key, defaultValue);
    }
    public string GetInternalValue(string key, string defaultValue)
    {
        return this.GetValue("Internal", key, defaultValue);
    }
    /// <summary>
    /// The name is normalized the way Load stores headers, so " Display" becomes "[display]", and
    /// it is compared with each SectionNames entry. The result is false when the
    /// ArrayUtil.bi(Lines) guard reports no lines.
    /// </summary>
    public bool HasSection(string section)
    {
        bool result;
        if (ArrayUtil.bi(Lines) < 0)
        {
            result = false;
        }
        else
        {
            section = (" " + section).Trim().ToLower();
            string header = "[" + section + "]";
            for (int last = SectionHeaders.Count - 1, index = 0; index <= last; index++)
            {
                if (header.Equals(this.SectionNames[index]))
                {
                    return true;
                }
            }
            result = false;
        }
        return result;
    }
    /// <summary>
    /// Builds the cache key from the trimmed, lowercased section and key, so (" Display ", "Width
    /// ") becomes "[display]width", and returns the cached value or defaultValue without reading
    /// Lines.
    /// </summary>
    public string GetValue(string section, string key, string defaultValue)
    {
        string result;
        string found = "";

        if (ValueCache.TryGetValue("[" + section.Trim().ToLower() + "]" + key.Trim().ToLower(), out found))
        {
            // key was in the Dictionary and found now contains the corresponding value
            result = found;
        }
        else
        {
            // key wasn't in the Dictionary
            result = defaultValue;
        }

        return result;
    }
    /// <summary>
    /// Returns the stored index of the line after the matching header, or 0 when nothing matches;
    /// stored header indexes start at 1, so 0 never means a found section.
    /// </summary>
    public int GetSectionIndex(string section)
    {
        int result = default;
        string header = "[" + section.ToLower().Trim() + "]";
        for (int last = SectionHeaders.Count - 1, index = 0; index <= last; index++)
        {
            if (header.Equals(this.SectionNames[index]))
            {
                result = Convert.ToInt32(SectionIndexes[index]);
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Either rewrites the key's line inside an existing section or inserts a new key line into it.
    /// It returns false only when there are no lines or the section is missing, which makes
    /// SetValue append a whole new section instead. The key arrives already trimmed and lowercased
    /// from SetValue.
    /// </summary>
    private bool UpdateExistingValue(string section, string key, string value)
    {
        int writeIndex = default;
        bool result;
        if (ArrayUtil.bi(Lines) < 0)
        {
            result = false;
        }
        else
        {
            int sectionStart = -1;
            section = section.ToLower().Trim();
            int sectionIndex;
            string header = "[" + section + "]";
            string keyPrefix;
            string[] newLines;
            bool inSection, inserted;
            int lastSection = SectionHeaders.Count - 1;
            sectionIndex = 0;
            for (; sectionIndex <= lastSection; sectionIndex++)
            {
                if (header.Equals(SectionNames[sectionIndex]))
                {
                    sectionStart = Convert.ToInt32(SectionIndexes[sectionIndex]);
                    break;
                }
            }
            if (sectionStart == -1)
            {
                result = false;
            }
            else
            {
                keyPrefix = key + "=";
                int start = sectionStart;
                for (int sectionEnd = Convert.ToInt32(SectionIndexes[sectionIndex + 1]) - (sectionIndex + 1 < lastSection ? 2 : 0), lineIndex = start; lineIndex <= sectionEnd; lineIndex++)
                {
                    if (LineKeys[lineIndex].Equals(keyPrefix))
                    {
                        // The rewritten line uses the normalized lowercase key, so the key's
                        // casing in the file is replaced.
                        Lines[lineIndex] = key + "=" + value;
                        Modified = true;

                        // The old entry is removed first so that Add cannot throw on an existing
                        // key.
                        if (this.ValueCache != null)
                        {
                            this.ValueCache.Remove(header.ToLower() + key.Trim().ToLower());
                            this.ValueCache.Add(header.ToLower() + key.Trim().ToLower(), value);
                        }
                        return true;
                    }
                }
                // When the key is absent, a copy one slot longer is built. The new line goes
                // directly before the first line at or after sectionStart that is either the final
                // line or whose LineKeys entry passes the "[" and "]" comparisons.
                newLines = new string[ArrayUtil.bi(Lines) + 1 + 1];
                inSection = false;
                inserted = false;
                for (int lastLine = ArrayUtil.bi(Lines), lineIndex = 0; lineIndex <= lastLine; writeIndex++, lineIndex++)
                {
                    if (lineIndex == sectionStart)
                    {
                        inSection = true;
                    }
                    if (!inserted)
                    {
                        if (inSection)
                        {
                            // When the section runs to the end of the file, the new line lands
                            // before the final line rather than after it.
                            if (lineIndex == ArrayUtil.bi(Lines) || TextComparer.CompareStrings(ArrayUtil.aj(LineKeys[lineIndex], 1), "[", false) == 0 && TextComparer.CompareStrings(ArrayUtil.ar(LineKeys[lineIndex], 1), "]", false) == 0)
                            {
                                inserted = true;
                                newLines[writeIndex] = key + "=" + value;
                                writeIndex++;
                                newLines[writeIndex] = Lines[lineIndex];
                                // continue still runs the loop's increments, so writeIndex
                                // advances twice for this line: once for the inserted entry and
                                // once for the copied one.
                                continue;
                            }
                        }
                    }
                    newLines[writeIndex] = Lines[lineIndex];
                }
                // Fresh arrays replace Lines and LineKeys, and every key entry is recomputed,
                // because every line after the insertion point moved down by one.
                Lines = new string[(ArrayUtil.bi(newLines) + 1)];
                LineKeys = new string[(ArrayUtil.bi(newLines) + 1)];
                Array.Copy(newLines, Lines, ArrayUtil.bi(newLines) + 1);
                for (int lastLine = ArrayUtil.bi(Lines), lineIndex = 0; lineIndex <= lastLine; lineIndex++)
                {
                    if (ArrayUtil.ae(Lines[lineIndex], "=") > 1)
                    {
                        LineKeys[lineIndex] = ArrayUtil.av(ArrayUtil.aq(ArrayUtil.aq(Lines[lineIndex].ToString().ToLower(), ArrayUtil.bqg, ""), " ", ""), "=")[0] + "=";
                    }
                    else
                    {
                        LineKeys[lineIndex] = ArrayUtil.ah(ArrayUtil.ax(ArrayUtil.aq(Lines[lineIndex], ArrayUtil.bqg, "")));
                    }
                }
                // Every stored index beyond sectionStart moves down one line, including the final
                // entry. The edited section's own index equals sectionStart and stays put, because
                // its header did not move; the header list is unchanged, so SectionNames needs no
                // rebuild.
                for (int lastIndex = SectionIndexes.Count - 1, index = 0; index <= lastIndex; index++)
                {
                    if (Convert.ToInt32(SectionIndexes[index]) > sectionStart)
                    {
                        SectionIndexes[index] = Convert.ToInt32(SectionIndexes[index]) + 1;
                    }
                }

                if (this.ValueCache != null) {
                    this.ValueCache.Add(header.ToLower() + key.Trim().ToLower(), value);
                }
                Modified = true;
                result = true;
            }
        }
        return result;
    }
    public string GetStringOrEmpty(string section, string key)
    {
        return this.GetValue(section, key, "");
    }
    public long GetLong(string section, string key, long defaultValue)
    {
        long result;

        string text = this.GetValue(section, key, defaultValue.ToString());
        if (!ArrayUtil.aw(text))
        {
            result = defaultValue;
        }
        else
        {
            try
            {
                result = long.Parse(text);
            }
            catch (Exception)
            {
                result = defaultValue;
            }
        }
        return result;
    }
    /// <summary>
    /// Any parse failure returns false, not defaultValue. bool.Parse accepts only "True" or "False"
    /// in any case, so a stored "yes" or "1", or a null cached value, reads as false even when
    /// defaultValue is true.
    /// </summary>
    public bool GetBool(string section, string key, bool defaultValue)
    {
        try
        {
            return bool.Parse(this.GetValue(section, key, defaultValue.ToString()));
        }
        catch (Exception)
        {
            return false;
        }
    }
    public bool GetBoolOrFalse(string section, string key)
    {
        return this.GetBool(section, key, false);
    }
    /// <summary>
    /// The number and bool setters store ToString() output, which the matching getters parse back.
    /// </summary>
    public bool SetInt(string section, string key, int value)
    {
        return this.SetValue(section, key, value.ToString());
    }
    public bool SetDouble(string section, string key, double value)
    {
        return this.SetValue(section, key, value.ToString());
    }
    /// <summary>
    /// The key is trimmed and lowercased, while the section is only trimmed; UpdateExistingValue
    /// lowercases it for matching. If the in-place update fails, a header keeping the given casing
    /// is appended, followed by the key line and two empty lines. LineKeys, both section lists with
    /// a new final entry, and SectionNames are then rebuilt from scratch, which also creates the
    /// final entry when Load found no file.
    /// </summary>
    public bool SetValue(string section, string key, string value)
    {
        key = key.Trim().ToLower();
        section = section.Trim();
        if (UpdateExistingValue(section, key, value))
        {
            return true;
        }
        Modified = true;
        string[] newLines = new string[(ArrayUtil.bi(Lines) + 4 + 1)];
        int index;
        index = ArrayUtil.bi(Lines);
        Array.Copy(Lines, newLines, ArrayUtil.bi(Lines) + 1);
        newLines[index + 1] = "[" + section + "]";
        newLines[index + 2] = key + "=" + value;
        newLines[index + 3] = "";
        newLines[index + 4] = "";
        ValueCache.Add(("[" + section + "]").ToLower() + key.Trim().ToLower(), value);
        Lines = new string[(ArrayUtil.bi(newLines) + 1)];
        LineKeys = new string[(ArrayUtil.bi(newLines) + 1)];
        Array.Copy(newLines, Lines, ArrayUtil.bi(newLines) + 1);
        int lastLine = ArrayUtil.bi(Lines);
        index = 0;
        for (; index <= lastLine; index++)
        {
            if (ArrayUtil.ae(Lines[index], "=") > 1)
            {
                LineKeys[index] = ArrayUtil.au(ArrayUtil.aq(ArrayUtil.aq(Lines[index].ToString().ToLower(), ArrayUtil.bqg, ""), " ", ""), "=")[0] + "=";
            }
            else
            {
                LineKeys[index] = ArrayUtil.ah(ArrayUtil.ax(ArrayUtil.aq(Lines[index], ArrayUtil.bqg, "")));
            }
        }
        // Same header scan as in Load: lineNumber is incremented before a header is recorded, and
        // the final lineNumber - 1 is the last line index used for the closing entry.
        int lineNumber = 0;
        SectionHeaders.Clear();
        SectionIndexes.Clear();
        string[] allLines = Lines;
        for (int lineIndex = 0; lineIndex < allLines.Length; lineIndex = checked(lineIndex + 1))
        {
            string line = allLines[lineIndex];
            lineNumber++;
            line = line.Trim();
            if (line.Length > 0 && line.IndexOf("[") == 0 && line.IndexOf("]") == line.Length - 1)
            {
                SectionHeaders.Add(line.ToLower());
                SectionIndexes.Add(lineNumber);
            }
        }
        SectionHeaders.Add("ZZZZZZZZZ");
        SectionIndexes.Add(lineNumber - 1);
        RebuildSectionNames();
        return true;
    }
    /// <summary>
    /// Walks the real sections only, since Count - 2 skips the final entry, and skips any section
    /// whose lowercased name contains a listed substring; "[display_list_1]" is dropped because it
    /// contains "list_". For each kept section it writes the header and then only the lines whose
    /// LineKeys entry passes the "=" position test.
    /// </summary>
    public string BuildIniText()
    {
        StringBuilder builder = new StringBuilder();
        int lastSection = this.SectionHeaders.Count - 2;
        for (int last = lastSection, sectionIndex = 0; sectionIndex <= last; sectionIndex++)
        {
            string sectionName = this.SectionNames[sectionIndex];
            string lowerName = sectionName.ToLower();
            if (!lowerName.Contains("plugin_") && !lowerName.Contains("internal") && !lowerName.Contains("listtype_") && !lowerName.Contains("list_type")
                && !lowerName.Contains("setupwizard") && !lowerName.Contains("setup_wizard") && !lowerName.Contains("list_") && !lowerName.Contains("cache"))
            {
                int firstLine = Convert.ToInt32(this.SectionIndexes[sectionIndex]);
                int lastLine;
                // The range ends two before the next section's stored index, which is the line
                // before that header; the last real section runs to the end of LineKeys.
                if (sectionIndex < lastSection)
                {
                    lastLine = Convert.ToInt32(this.SectionIndexes[sectionIndex + 1]) - 2;
                }
                else
                {
                    lastLine = ArrayUtil.bi(this.LineKeys);
                }
                builder.Append(sectionName + ArrayUtil.bqe);
                for (int end = lastLine, lineIndex = firstLine; lineIndex <= end; lineIndex++)
                {
                    if (ArrayUtil.ae(LineKeys[lineIndex], "=") > 1)
                    {
                        builder.Append(this.Lines[lineIndex] + ArrayUtil.bqe);
                    }
                }
            }
        }
        // Sections containing "internal" are filtered out above, so the output's only Internal
        // section is this one. It holds a single Windowed entry from the cache, defaulting to
        // "False", with no separator after it.
        builder.Append("[Internal]" + ArrayUtil.bqe);
        builder.Append("Windowed=" + this.GetValue("Internal", "Windowed", "False"));
        return builder.ToString();
    }
    /// <summary>
    /// Splits the text on ArrayUtil.bqe and tracks the current section from header lines. Each key
    /// line is passed to SetValue with its key trimmed, and key lines before the first header are
    /// ignored. Save runs once at the end; SetValue always sets Modified, so a write happens
    /// whenever at least one key line was applied.
    /// </summary>
    public void ParseText(string text)
    {
        string section = "";
        string[] textLines = ArrayUtil.au(text, ArrayUtil.bqe);
        for (int index = 0; index < textLines.Length; index = checked(index + 1))
        {
            string rawLine = textLines[index];
            string line = (" " + rawLine).Trim();
            if (TextComparer.CompareStrings(ArrayUtil.ao(line, 1, 1), "[", false) == 0 & TextComparer.CompareStrings(ArrayUtil.ar(line, 1), "]", false) == 0)
            {
                section = ArrayUtil.aq(ArrayUtil.aq(line, "[", ""), "]", "");
            }
            else if (TextComparer.CompareStrings(section, "", false) != 0)
            {
                int equalsPosition = ArrayUtil.ae(line, "=");
                if (equalsPosition > 1)
                {
                    string key = ArrayUtil.ao(line, 1, equalsPosition - 1).Trim();
                    string value = "";
                    // A line ending in "=" keeps value "" and stores an empty setting rather than
                    // being skipped.
                    if (ArrayUtil.ag(line) > equalsPosition)
                    {
                        value = ArrayUtil.an(line, equalsPosition + 1);
                    }
                    this.SetValue(section, key, value);
                }
            }
        }
        Save();
    }
    /// <summary>
    /// Writes all of Lines through File.Create, which replaces any existing file, using UTF-8 and
    /// the ArrayUtil.v(13) and ArrayUtil.v(10) separator between lines and after the last one.
    /// Returns true when nothing needed writing or the write finished, and false after a failure.
    /// </summary>
    public bool Save()
    {
        bool result = default;
        StreamWriter writer = default;
        // When nothing is marked modified, no write happens. Modified is cleared before the write
        // is attempted, and set again when it fails.
        if (!this.Modified)
        {
            result = true;
        }
        else
        {
            this.Modified = false;
            if (ArrayUtil.bi(Lines) < 0)
            {
                result = true;
            }
            else
            {
                try
                {
                    System.IO.Stream stream = File.Create(DebugLog.cjg(this.filePath));
                    writer = new StreamWriter(stream, Encoding.UTF8);
                    writer.Write(String.Join(ArrayUtil.v(13) + ArrayUtil.v(10), this.Lines) + ArrayUtil.v(13) + ArrayUtil.v(10));
                    writer.Flush();
                    writer.Close();
                    result = true;
                    // These cleanup calls are each wrapped, so a failure after the data has been
                    // written cannot reach the outer catch and set Modified again.
                    try
                    {
                        writer.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        stream.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                    // If File.Create throws, writer is still null, so the Close and Dispose calls
                    // below throw and their empty catch blocks absorb it. Restoring Modified lets
                    // a later Save try again.
                    this.Modified = true;
                    try
                    {
                        writer.Close();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        writer.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Works like Save, except that the final terminator is Environment.NewLine; lines are still
    /// joined with the ArrayUtil.v(13) and ArrayUtil.v(10) separator.
    /// </summary>
    public bool SaveWithSystemNewLines()
    {
        bool result = default;
        StreamWriter writer = default;
        if (!this.Modified)
        {
            result = true;
        }
        else
        {
            this.Modified = false;
            if (ArrayUtil.bi(Lines) < 0)
            {
                result = true;
            }
            else
            {
                try
                {
                    System.IO.Stream stream = File.Create(DebugLog.cjg(this.filePath));
                    writer = new StreamWriter(stream, Encoding.UTF8);
                    writer.Write(String.Join(ArrayUtil.v(13) + ArrayUtil.v(10), this.Lines) + System.Environment.NewLine);
                    writer.Flush();
                    writer.Close();
                    result = true;
                    try
                    {
                        writer.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        stream.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                    this.Modified = true;
                    try
                    {
                        writer.Close();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        writer.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Clears and nulls the section lists and the cache and leaves one-element arrays holding null.
    /// Load, SetValue and GetValue dereference those nulled fields, so they throw if called
    /// afterwards.
    /// </summary>
    public void Release()
    {
        if (SectionHeaders != null)
        {
            SectionHeaders.Clear();
            SectionIndexes.Clear();
            SectionHeaders = null;
            SectionIndexes = null;
        }

        if (ValueCache != null)
        {
            ValueCache.Clear();
            ValueCache = null;
        }

        Lines = new string[1];
        LineKeys = new string[1];
        SectionNames = new string[1];
    }
    /// <summary>
    /// Resets every structure, then, only if the file exists, reads it, splits it into Lines,
    /// builds LineKeys and the cache, and records the headers with the final entry. When the file
    /// is missing everything stays empty and no final entry is added until SetValue rebuilds the
    /// lists.
    /// </summary>
    public bool Load()
    {
        Lines = new string[0];
        LineKeys = new string[0];
        SectionNames = new string[0];
        SectionHeaders.Clear();
        SectionIndexes.Clear();
        bool result = default;
        if (File.Exists(filePath))
        {
            StreamReader reader = DebugLog.cjf(filePath);
            string content = reader.ReadToEnd();
            // Newlines are normalized only when the platform newline differs and the file is not
            // ralverix.ini. Existing separators are swapped to a placeholder token first so the
            // conversion does not double them, then restored.
            if (TextComparer.CompareStrings(System.Environment.NewLine, ArrayUtil.bqe, false) != 0 & TextComparer.CompareStrings(ArrayUtil.ah(Path.GetFileName(filePath)), "ralverix.ini", false) != 0)
            {
                content = ArrayUtil.aq(content, ArrayUtil.bqe, "=|vbnln|=");
                content = ArrayUtil.aq(content, System.Environment.NewLine, ArrayUtil.bqe);
                content = ArrayUtil.aq(content, "=|vbnln|=", ArrayUtil.bqe);
            }
            Lines = ArrayUtil.au(ArrayUtil.aq(ArrayUtil.aq(content, ArrayUtil.bqe + ArrayUtil.bqe, ArrayUtil.bqe), ArrayUtil.bqe + ArrayUtil.bqe, ArrayUtil.bqe), ArrayUtil.bqe);
            LineKeys = new string[(ArrayUtil.bi(Lines) + 1)];
            for (int lastLine = ArrayUtil.bi(Lines), index = 0; index <= lastLine; index++)
            {
                // A line counts as a key line only when "=" appears after its first character.
                // Such lines get a key entry and are rewritten with Trim applied to the part taken
                // after the "="; other lines get an entry without "=" appended.
                if (Lines[index].IndexOf("=") > 0)
                {
                    LineKeys[index] = ArrayUtil.av(ArrayUtil.aq(ArrayUtil.aq(Lines[index].ToString().ToLower(), ArrayUtil.bqg, ""), " ", ""), "=")[0] + "=";
                    Lines[index] = ArrayUtil.ap(Lines[index], 1, ArrayUtil.af(Lines[index], "=")) + ArrayUtil.an(Lines[index], ArrayUtil.ae(Lines[index], "=") + 1).Trim();
                }
                else
                {
                    LineKeys[index] = ArrayUtil.ah(ArrayUtil.ax(ArrayUtil.aq(Lines[index], ArrayUtil.bqg, "")));
                }
            }
            // The cache is built before the header scan; RebuildValueCache tracks sections itself
            // and may blank duplicate lines, which changes line text but not positions. It may
            // also save the file while the reader is still open.
            RebuildValueCache();
            int lineNumber = 0;
            string trimmed = "";
            string[] allLines = Lines;
            for (int lineIndex = 0; lineIndex < allLines.Length; lineIndex = checked(lineIndex + 1))
            {
                string line = allLines[lineIndex];
                lineNumber++;
                trimmed = line.Trim();
                if (trimmed.Length > 0 && trimmed.IndexOf("[") == 0 && trimmed.IndexOf("]") == trimmed.Length - 1)
                {
                    SectionHeaders.Add(trimmed.ToLower());
                    SectionIndexes.Add(lineNumber);
                }
            }
            reader.Close();
            reader.Dispose();
            // Its index is the last line index, which UpdateExistingValue and BuildIniText use
            // without subtracting 2.
            SectionHeaders.Add("ZZZZZZZZZ");
            SectionIndexes.Add(lineNumber - 1);
            RebuildSectionNames();
        }
        return result;
    }
    /// <summary>
    /// Walks Lines once, remembering the last header seen, and caches each key line found under a
    /// header with its trimmed, lowercased key part. Key lines before the first header are not
    /// cached.
    /// </summary>
    public void RebuildValueCache()
    {
        string currentSection = "";
        if (ValueCache != null)
        {
            ValueCache.Clear();
        }
        if (ValueCache == null)
        {
            ValueCache = new Dictionary<string, string>();
        }
        Dictionary<string, int> seenSections = new Dictionary<string, int>();
        string trimmed;
        bool removedDuplicates = false;
        bool removeDuplicates = default;
        string fileName = ArrayUtil.ah(Path.GetFileName(GetFilePath()));
        // For three specific file names, a key repeated within one section is blanked in Lines and
        // the file is saved. For other files the first occurrence stays cached and later ones are
        // skipped without change.
        if (TextComparer.CompareStrings(fileName, "ralverix.ini", false) == 0 | TextComparer.CompareStrings(fileName, "pinballx.ini", false) == 0 | TextComparer.CompareStrings(fileName, "touchplay.ini", false) == 0)
        {
            removeDuplicates = true;
        }
        for (int lastLine = ArrayUtil.bi(this.Lines), index = 0; index <= lastLine; index++)
        {
            if (Lines[index].IndexOf("=") > 0)
            {
                if (!currentSection.Equals(""))
                {
                    try
                    {
                        // Dictionary.Add throws on a repeated key, which is how a duplicate within
                        // one section is detected; the first value stays cached.
                        this.ValueCache.Add(currentSection + ArrayUtil.ap(Lines[index], 1, ArrayUtil.af(Lines[index], "=") - 1).Trim().ToLower(), ArrayUtil.an(Lines[index], ArrayUtil.ae(Lines[index], "=") + 1));
                    }
                    catch (Exception)
                    {
                        if (removeDuplicates)
                        {
                            this.Lines[index] = "";
                            removedDuplicates = true;
                        }
                    }
                }
            }
            else
            {
                trimmed = Lines[index].Trim();
                if (trimmed.Length > 0 && trimmed.IndexOf("[") == 0 && trimmed.IndexOf("]") == trimmed.Length - 1)
                {
                    try
                    {
                        // A header seen a second time throws on seenSections.Add before
                        // currentSection changes, so the key lines under it stay filed under the
                        // section that was current before it.
                        seenSections.Add(trimmed.ToLower(), 1);
                        currentSection = trimmed.ToLower();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        if (removedDuplicates)
        {
            // Modified is set first, because Save writes nothing unless it is true.
            this.Modified = true;
            this.Save();
        }
    }
    /// <summary>
    /// Must run after any change to SectionHeaders, since the lookups bound their loops by
    /// SectionHeaders.Count while reading this array.
    /// </summary>
    public void RebuildSectionNames()
    {
        SectionNames = (string[])this.SectionHeaders.ToArray(typeof(string));

    }
    public bool SetLong(string section, string key, long value)
    {
        return this.SetValue(section, key, value.ToString());
    }
    /// <summary>
    /// A null array stores a null value. The line becomes "key=", because concatenating null adds
    /// nothing, and the cache holds null, which GetValue returns instead of the default.
    /// </summary>
    public bool SetBytes(string section, string key, byte[] value)
    {
        bool result;
        if (value == null)
        {
            result = this.SetValue(section, key, (string)null);
        }
        else
        {
            result = this.SetBytesRange(section, key, value, 0, value.Length);
        }
        return result;
    }
    /// <summary>
    /// Otherwise the bytes from offset for length are stored as Base64; Convert.ToBase64String
    /// throws for a range outside the array, before anything is changed.
    /// </summary>
    public bool SetBytesRange(string section, string key, byte[] value, int offset, int length)
    {
        bool result;
        if (value == null)
        {
            result = this.SetValue(section, key, (string)null);
        }
        else
        {
            result = this.SetValue(section, key, Convert.ToBase64String(value, offset, length));
        }
        return result;
    }
    public bool SetBool(string section, string key, bool value)
    {
        return this.SetValue(section, key, value.ToString());
    }
}
