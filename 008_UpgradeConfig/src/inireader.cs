/*
 * Keeps a settings file of "[section]" headers and key=value lines in memory as two parallel line
 * arrays, one raw and one lowercased with spaces and tabs removed, plus a list of headers with the
 * line where each starts, closed by an end marker. Reload fills these from disk, and the
 * constructor calls it. Reads find the header in the list, scan forward from it to the next header
 * and take the raw line's text after "="; the typed readers parse that text. Edits replace a line,
 * insert one at the section's end, append a new section or cut one out, then shift or rebuild the
 * offsets so later lookups still land right. Every edit sets Modified and only Flush writes the
 * raw lines back, while ReadStringLongManual reads the file again instead.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Collections;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using static UpgradeConfig.inireader;

namespace UpgradeConfig
{
	/// <summary>
	/// Holds a settings file as lines in memory. Lookups and edits, DeleteSection included, work on
	/// these lines; only Flush writes them back.
	/// </summary>
	public class inireader
	{
		
		public struct StructINI
		{
			
			public string Section;
			public string Key;
			public string Value;
		}
		
		/// <summary>
		/// Raw lines as split from the file, without line ends; values are read from here and Flush
		/// writes exactly these back.
		/// </summary>
		public string[] INI;
		/// <summary>
		/// Same length and indexes as INI, each line lowercased with spaces and tabs removed, so "
		/// Port = 80" is held as "port=80"; key and header matching use this copy.
		/// </summary>
		public string[] INI2;
		/// <summary>
		/// Trimmed, lowercased header lines in file order, then the "ZZZZZZZZZ" end marker; lookups
		/// compare "[" + name + "]" against these, so the first of two equal headers wins.
		/// </summary>
		public ArrayList Sections;
		/// <summary>
		/// Parallel to Sections: for each header the index of the line after it, and for the end
		/// marker the index of the last line. Lines "[a]","x=1","[b]","y=2" give 1, 3 and 3.
		/// </summary>
		public ArrayList SectionsSeek;
		/// <summary>
		/// Set by every successful edit; Flush writes only while it is set.
		/// </summary>
		public bool Modified;
		private string m_Filename;
		private string m_Section;
		
		public string Filename
		{
			get
			{
				return m_Filename;
			}
			set
			{
				m_Filename = value;
			}
		}
		
		private const int MAX_ENTRY = 22768;
		
		private const int MAX_ENTRY_LONG = 67768;
		
		[DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int GetPrivateProfileInt(
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, int nDefault, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
		
		[DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
		private static extern int GetPrivateProfileIntA(
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, int nDefault, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
		
		[DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int WritePrivateProfileString(
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
		
		[DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
		private static extern int WritePrivateProfileStringA(
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
		
		[DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int GetPrivateProfileString(
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, 
			[In, Out] StringBuilder lpReturnedString, 
			int nSize, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
		
		[DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
		private static extern int GetPrivateProfileStringA(
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, 
			[In, Out] StringBuilder lpReturnedString, 
			int nSize, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
		
		[DllImport("kernel32", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int WritePrivateProfileSection(
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpAppName, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, 
			[MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
		
		/// <summary>
		/// The lists are created before Reload because Reload clears them first; with no file, the
		/// arrays and lists stay empty.
		/// </summary>
		public inireader(string file)
		{
			INI = new string[0] { };
			INI2 = new string[0] { };
			Modified = false;
			Filename = file;
			Sections = new ArrayList();
			SectionsSeek = new ArrayList();
			Reload();
		}
		
		public int ReadInteger(string section, string key, int defVal)
		{
			int ReadInteger;
			try
			{
				// A missing key yields defVal's own text, which parses back to defVal; a stored
				// value that int.Parse rejects falls to the catch.
				ReadInteger = int.Parse(ReadString(section, key, System.Convert.ToString(defVal)));
			}
			catch (Exception e)
			{
                // Records and clears the error the Visual Basic way, then falls back to defVal.
                ProjectData.SetProjectError(e);
				ReadInteger = defVal;
                ProjectData.ClearProjectError();
			}
			return ReadInteger;
		}
		
		public int ReadInteger(string section, string key)
		{
			return ReadInteger(section, key, 0);
		}
		
		public string ReadString(string section, string key, string defVal)
		{
			string ReadString;
            int i = 0;
            // With no file loaded there are no lines and no end marker, so the section lookup is
            // skipped.
            if (CalviroVB.Ubound(INI) < 0)
            {
                ReadString = defVal;
            }
            else
            {
                int Item = -1;
                {
                    var withBlock = Sections;
                    var loopTo = withBlock.Count - 1;
                    for (i = 0; i <= loopTo; i++)
                    {
                        // Compared with case kept, against headers already lowercased; inner
                        // spaces count, so section "my sec" finds "[My Sec]" but not "[ my sec ]".
                        if (Operators.CompareString("[" + section.ToLower().Trim() + "]", Sections[i].ToString(), false) == 0)
                        {
                            // Index of the first line inside the section; when the header is the
                            // file's last line this is one past the end, and the scan below runs
                            // zero times because the end marker holds the last index.
                            Item = Conversions.ToInteger(SectionsSeek[i]);
                            break;
                        }
                    }
                }

                if (Item == -1)
                {
                    ReadString = defVal;
                }
                else
                {
                    key = key.Trim();
                    section = section.Trim();
                    int KeyLine = Item;
                    // i + 1 always exists because the end marker follows every real section. The
                    // scan runs from the line after this header and stops at the next header.
                    int EndOfSection = Conversions.ToInteger(SectionsSeek[i + 1]);
                    for (int z = KeyLine; z <= EndOfSection; z++)
                    {
                        if (INI2[z].StartsWith("[") && INI2[z].EndsWith("]"))
                            break;
                        // Matches when the normalized line starts with the lowercased key and "=";
                        // the key is only trimmed, so a key with inner spaces does not match.
                        if (CalviroVB.InStr(INI2[z], key.ToLower() + "=") == 1)
                        {
                            // The value comes from the raw line after its first "=", trimmed: "
                            // Port = 80 " gives "80", and "Url=a=b" gives "a=b".
                            ReadString = CalviroVB.Mid(INI[z], CalviroVB.InStr(INI[z], "=") + 1).Trim();
                            return ReadString;
                        }
                    }

                    ReadString = defVal;
                }
            }

            return ReadString;
        }
		
		public bool WriteString(string section, string key, string defVal)
		{
			bool WriteString;
            int j;
            int i = 0;
            // Returns false when nothing is loaded or the section is absent; Write then appends a
            // new section instead.
            if (CalviroVB.Ubound(INI) < 0)
            {
                WriteString = false;
                return WriteString;
            }
            int Item = -1;
            {
                var withBlock = Sections;
                var loopTo = withBlock.Count - 1;
                for (i = 0; i <= loopTo; i++)
                {
                    if (Operators.CompareString("[" + section.ToLower().Trim() + "]", Sections[i].ToString(), false) == 0)
                    {
                        Item = Conversions.ToInteger(SectionsSeek[i]);
                        break;
                    }
                }
            }

            if (Item == -1)
            {
                WriteString = false;
                return WriteString;
            }
            int z = Item;
            int EndOfSection = Conversions.ToInteger(SectionsSeek[i + 1]);
            for (j = z; j <= EndOfSection; j++)
            {
                if (INI2[j].StartsWith("[") && INI2[j].EndsWith("]"))
                    break;
                if (CalviroVB.InStr(INI2[j], key.ToLower() + "=") == 1)
                {
                    // Only INI changes; INI2 keeps the old text, which still starts with the same
                    // lowercased key, and reads take values from INI.
                    INI[j] = key + "=" + defVal;
                    Modified = true;
                    WriteString = true;
                    return WriteString;
                }
            }

            // The key is not in the section: every line is copied into an array one longer, with
            // the new line placed before the first header at or after Item, or before the last
            // line when no such header comes first.
            string[] tmpIni = new string[CalviroVB.Ubound(INI) + 1 + 1];
            var inserted = false;
            bool inNextSection = false;
            int i0 = 0;
            for (j = 0; j <= CalviroVB.Ubound(INI); j++)
            {
                // From the section's first line on, the next header or the last line is where the
                // key goes; inNextSection makes the insert happen once.
                if (j == Item)
                    inserted = true;
                // With lines "[a]","x=1","" and Item 1, j = 2 is the last line, so the result is
                // "[a]","x=1","k=v","" and a trailing empty line stays last.
                if (!inNextSection & inserted & (j == CalviroVB.Ubound(INI) | Operators.CompareString(Strings.Left(INI2[j], 1), "[", false) == 0 & Operators.CompareString(Strings.Right(INI2[j], 1), "]", false) == 0))
                {
                    inNextSection = true;
                    tmpIni[i0] = key + "=" + System.Convert.ToString(defVal);
                    i0++;
                    tmpIni[i0] = INI[j];
                }
                else
                {
                    tmpIni[i0] = INI[j];
                }
                i0++;
            }
            // A header on the last line has no line after it: the key goes at the end, where the
            // end marker then points.
            if (!inNextSection)
            {
                tmpIni[i0] = key + "=" + System.Convert.ToString(defVal);
                SectionsSeek[SectionsSeek.Count - 1] = i0;
            }

            // Both arrays are rebuilt so that INI2 again holds the normalized copy of every line,
            // the new one included.
            INI = new string[CalviroVB.Ubound(tmpIni) + 1];
            INI2 = new string[CalviroVB.Ubound(tmpIni) + 1];
            for (j = 0; j <= CalviroVB.Ubound(tmpIni); j++)
            {
                INI[j] = tmpIni[j];
                INI2[j] = tmpIni[j];
                INI2[j] = CalviroVB.Replace(CalviroVB.Replace(CalviroVB.LCase(INI2[j]), CalviroVB.vbTab, ""), " ", "");
            }

            // Every offset past the insertion point moves down one, while the section's own entry
            // equals Item and stays. Seeks 1, 4 and marker 6 with Item 1 become 1, 5 and 7. In the
            // append case the marker equals Item and keeps the value set above.
            for (j = 0; j <= SectionsSeek.Count - 1; j++)
            {
                if (Conversions.ToInteger(SectionsSeek[j]) > Item)
                {
                    SectionsSeek[j] = Conversions.ToInteger(SectionsSeek[j]) + 1;
                }
            }

            Modified = true;
            WriteString = true;
            return WriteString;
        }
		
		/// <summary>
		/// Reads from the in-memory lines, as ReadString does.
		/// </summary>
		public string ReadStringLong(string section, string key, string defVal)
		{
			return ReadString(section, key, defVal);
		}
		
		/// <summary>
		/// Reads the file from disk on each call, ignoring the in-memory lines and unsaved edits; a
		/// missing file or a failed existence check gives defVal.
		/// </summary>
		public string ReadStringLongManual(string section, string key, string defVal)
		{
			string ReadStringLongManual;
            int z;
            int EndOfIni;
            try
            {
                if (!File.Exists(Filename))
                {
                    ReadStringLongManual = defVal;
                    return ReadStringLongManual;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ReadStringLongManual = defVal;
                ProjectData.ClearProjectError();
                return ReadStringLongManual;
            }
            // File.OpenText detects a byte order mark, so a file that Flush wrote in UTF-16 reads
            // back correctly.
            var fs = File.OpenText(Filename);
            string text1 = fs.ReadToEnd();
            fs.Close();
            // CRLF is listed first so a Windows line end splits once; a lone LF also splits.
            string[] arrstr1 = text1.Split(new[] { CalviroVB.vbNewLine, "\n" }, StringSplitOptions.None);
            z = CalviroVB.Ubound(arrstr1);
            for (EndOfIni = 0; EndOfIni <= z; EndOfIni++)
            {
                // The header match ignores case and every space or tab in the line but not in
                // section: line "[ My Sec ]" matches "mysec".
                if (Operators.CompareString(CalviroVB.LCase(CalviroVB.Replace(CalviroVB.Replace(arrstr1[EndOfIni], " ", ""), CalviroVB.vbTab, "")), "[" + CalviroVB.LCase(section) + "]", false) == 0)
                {
                    break;
                }
            }

            // If no header matched, EndOfIni ends one past the last index, so this block is
            // entered but each loop below runs zero times and defVal comes back; a header on the
            // last line skips the block directly.
            if (EndOfIni != CalviroVB.Ubound(arrstr1))
            {
                int num2 = EndOfIni + 1;
                int num3 = CalviroVB.Ubound(arrstr1);
                for (z = num2; z <= num3; z++)
                {
                    if (Operators.CompareString(CalviroVB.Mid(CalviroVB.LCase(CalviroVB.Replace(CalviroVB.Replace(arrstr1[z], " ", ""), CalviroVB.vbTab, "")), 1, 1), "[", false) == 0)
                    {
                        break;
                    }
                }

                int num4;
                // num4 is the last line to search: the line before the next header, or the last
                // line when no header follows (z then ends one past it, and the else branch also
                // yields the last index).
                if (z == CalviroVB.Ubound(arrstr1))
                {
                    num4 = CalviroVB.Ubound(arrstr1);
                }
                else
                {
                    num4 = z - 1;
                }

                for (int i = EndOfIni + 1; i <= num4; i++)
                {
                    string text2 = CalviroVB.LCase(CalviroVB.Replace(CalviroVB.Replace(key, " ", ""), CalviroVB.vbTab, ""));
                    string text3 = arrstr1[i].Trim();
                    // A line counts only if its first "=" is past position 1; the text before it
                    // is the name and the text after it the value, both trimmed, so "  Url = a=b "
                    // yields name "Url" and value "a=b".
                    int num5 = CalviroVB.InStr(text3, "=");
                    if (num5 > 1)
                    {
                        string text4 = CalviroVB.Mid(text3, 1, num5 - 1).Trim();
                        string text5 = CalviroVB.Mid(text3, num5 + 1).Trim();
                        // The name is lowercased but keeps inner spaces, while the key has its
                        // spaces and tabs removed.
                        if (Operators.CompareString(CalviroVB.LCase(text4), text2, false) == 0)
                        {
                            ReadStringLongManual = text5;
                            return ReadStringLongManual;
                        }
                    }
                }
            }

            ReadStringLongManual = defVal;
            return ReadStringLongManual;
        }

        public string ReadString(string section, string key)
		{
			return ReadString(section, key, "");
		}

        public long ReadLong(string section, string key, long defVal)
		{
			// There is no catch here: a stored value that long.Parse rejects throws to the caller.
			return long.Parse(ReadString(section, key, System.Convert.ToString(defVal)));
		}

        public bool ReadBoolean(string section, string key, bool defVal)
		{
			bool ReadBoolean;
			try
			{
				// bool.Parse takes "True" or "False" in any case, the text Write(bool) stores; any
				// other value gives false, not defVal.
				ReadBoolean = bool.Parse(ReadString(section, key, System.Convert.ToString(defVal)));
			}
			catch (Exception e)
			{
                ProjectData.SetProjectError(e);
				ReadBoolean = false;
                ProjectData.ClearProjectError();
			}
			return ReadBoolean;
		}

		public bool ReadBoolean(string section, string key)
		{
			return ReadBoolean(section, key, false);
		}

		public bool Write(string section, string key, int value)
		{
			return Write(section, key, value.ToString());
		}

		public bool Write(string section, string key, string value)
		{
			bool Write;
			key = key.Trim();
			section = section.Trim();
			// An existing section takes the key in place; otherwise the section is added after the
			// last line.
			if (WriteString(section, key, value))
			{
				Write = true;
			}
			else
			{
				Modified = true;
				// Four extra slots: after the old lines come a null slot, the header, the key line
				// and another null slot; string.Join in Flush writes the nulls as empty lines.
				string[] tmpIni = new string[CalviroVB.Ubound(INI) + 4 + 1];
				int i = 0;
				var loopTo = CalviroVB.Ubound(INI);
				for (i = 0; i <= loopTo; i++)
				{
					tmpIni[i] = INI[i];
				}
				tmpIni[i + 1] = "[" + section + "]";
				tmpIni[i + 2] = key + "=" + value;
				INI = new string[CalviroVB.Ubound(tmpIni) + 1];
				INI2 = new string[CalviroVB.Ubound(tmpIni) + 1];
				int stop = CalviroVB.Ubound(tmpIni);
				for (i = 0; i <= stop; i++)
				{
					INI[i] = tmpIni[i];
					INI2[i] = tmpIni[i];
					INI2[i] = CalviroVB.Replace(CalviroVB.Replace(CalviroVB.LCase(INI2[i]), CalviroVB.vbTab, ""), " ", "");
				}
				// Offsets are rebuilt by the same scheme as Reload: z counts lines from 1, so each
				// header stores the index of the line after it, and the marker gets the last
				// index.
				Sections.Clear();
				SectionsSeek.Clear();
				int z = 0;
				foreach (string obj in INI)
				{
					z++;
					if (Operators.CompareString(Strings.Left(CalviroVB.Trim(obj), 1), "[", false) == 0 & Operators.CompareString(Strings.Right(CalviroVB.Trim(obj), 1), "]", false) == 0)
					{
						Sections.Add(obj.Trim().ToLower());
						SectionsSeek.Add(z);
					}
				}
				Sections.Add("ZZZZZZZZZ");
				SectionsSeek.Add(z - 1);
				Write = true;
			}
			return Write;
		}

		/// <summary>
		/// Returns true only when nothing needed saving; after writing it returns false. The file
		/// is rewritten as UTF-16, the INI entries joined by CRLF, so Reload gives the same lines.
		/// </summary>
		public bool Flush()
		{
			bool Flush = default;
			if (!Modified)
			{
				Flush = true;
			}
			else
			{
				// Cleared once written, so if the write throws, the next Flush tries again.
				TextWriter tw = new StreamWriter(File.Create(Filename), Encoding.Unicode);
				// File.Create truncates any existing file before the joined lines are written.
				tw.Write(string.Join(CalviroVB.vbNewLine, INI));
				tw.Flush();
				tw.Close();
				Modified = false;
			}
			return Flush;
		}

		public bool Reload()
		{
			// Everything is emptied first, so with no file the object holds no lines and no end
			// marker; Reload returns false in both cases.
			INI = new string[0] { };
			INI2 = new string[0] { };
			Sections.Clear();
			SectionsSeek.Clear();
			bool Reload = default;
			if (File.Exists(Filename))
			{
				StreamReader fs = File.OpenText(Filename);
				// Split keeps empty entries, so an empty file still gives one empty line and a
				// trailing line end gives a final empty line.
				INI = fs.ReadToEnd().Split(new[] { CalviroVB.vbNewLine, "\n" }, StringSplitOptions.None);
				INI2 = new string[CalviroVB.Ubound(INI) + 1];
				int i;
				var loopTo = CalviroVB.Ubound(INI);
				for (i = 0; i <= loopTo; i++)
				{
					INI2[i] = INI[i];
				}
				var loopTo1 = CalviroVB.Ubound(INI2);
				for (i = 0; i <= loopTo1; i++)
				{
					INI2[i] = CalviroVB.Replace(CalviroVB.Replace(System.Convert.ToString(INI2[i].ToString().ToLower()), CalviroVB.vbTab, ""), " ", "");
				}
				int z = 0;
				foreach (string obj in INI)
				{
					z++;
					// The header test uses the raw line trimmed: its first character "[" and its
					// last "]".
					if (Operators.CompareString(Strings.Left(CalviroVB.Trim(obj), 1), "[", false) == 0 & Operators.CompareString(Strings.Right(CalviroVB.Trim(obj), 1), "]", false) == 0)
					{
						Sections.Add(obj.Trim().ToLower());
						SectionsSeek.Add(z);
					}
				}
				fs.Close();
				// The marker's seek is z - 1, the last line index, so the scan of the last real
				// section ends at the end of the file.
				Sections.Add("ZZZZZZZZZ");
				SectionsSeek.Add(z - 1);
			}
			return Reload;
		}

		public bool Write(string section, string key, long value)
		{
			return Write(section, key, System.Convert.ToString(value));
		}

		public bool Write(string section, string key, byte[] value)
		{
			bool written;
			// A null array goes on to Write with a null value, so the stored line becomes key +
			// "=" with nothing after it.
			if (value == null) { written = Write(section, key, default(string)); }
			else { written = Write(section, key, value, 0, value.Length); }
			return written;
		}

		public bool Write(string section, string key, byte[] value, int offset, int length)
		{
			bool written;
            if (value == null)
            {
                written = Write(section, key, default(string));
            }
            else
            {
                // The bytes from offset for length are stored as one Base64 text value.
                written = Write(section, key, System.Convert.ToBase64String(value, offset, length));
            }

            return written;
		}

		public bool Write(string section, string key, bool value)
		{
			return Write(section, key, System.Convert.ToString(value));
		}

		/// <summary>
		/// Removes the header and every line up to the next header from the in-memory lines; Flush
		/// saves the result. Returns false when the section is not there.
		/// </summary>
		public bool DeleteSection(string section)
		{
			bool DeleteSection;
			if (section == null)
			{
				DeleteSection = false;
			}
			else
			{
				try
				{
					int i;
					// The loop stops before the end marker, so the marker is never removed; with
					// nothing loaded Sections is empty and the method returns false.
					for (i = 0; i < Sections.Count - 1; i++)
						if (Operators.CompareString("[" + section.ToLower().Trim() + "]", Sections[i].ToString(), false) == 0)
							break;
					if (i >= Sections.Count - 1)
						return false;
					// The seek is the line after the header, so one less is the header itself; end
					// then walks forward to the next header or to one past the last line.
					int start = Conversions.ToInteger(SectionsSeek[i]) - 1;
					int end = start + 1;
					while (end <= CalviroVB.Ubound(INI) && !(INI2[end].StartsWith("[") && INI2[end].EndsWith("]")))
						end++;
					var lines = new ArrayList(INI);
					// With "[a]","x=1","[b]","y=2" and section a, start is 0 and end is 2, leaving
					// "[b]","y=2" with seeks 1 and 1.
					lines.RemoveRange(start, end - start);
					INI = (string[])lines.ToArray(typeof(string));
					lines = new ArrayList(INI2);
					lines.RemoveRange(start, end - start);
					INI2 = (string[])lines.ToArray(typeof(string));
					// Later headers, and the end marker, move up by the removed lines.
					Sections.RemoveAt(i);
					SectionsSeek.RemoveAt(i);
					for (int j = i; j < SectionsSeek.Count; j++)
						SectionsSeek[j] = Conversions.ToInteger(SectionsSeek[j]) - (end - start);
					Modified = true;
					DeleteSection = true;
				}
				catch (Exception e)
				{
                    // Any exception during the removal is reported as false.
                    ProjectData.SetProjectError(e);
					DeleteSection = false;
                    ProjectData.ClearProjectError();
				}
			}
			return DeleteSection;
		}
	}
}
