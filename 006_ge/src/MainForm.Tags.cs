/*
 * Reworks the s field of GameList.k entries, adds cross-references between entries from tag rows,
 * and filters input lines. NormalizeEntries finds how many entries come before the first one whose
 * e is empty. It then passes each s through StringUtil calls built around the "[-LF-]" token,
 * copies s from an entry matched through o when s is empty, and ends by calling hc.
 * CollectRelatedTags appends "[-LF-]" + w + "[-LF-]" markers to the s of entries whose d or o
 * equals a tag row key. IsRelevantLine tests one line against a fixed set of markers.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Diagnostics;
using global::System.Drawing;
using global::System.Runtime.CompilerServices;
using global::Microsoft.VisualBasic;
using global::Microsoft.VisualBasic.CompilerServices;
using global::Microsoft.VisualBasic.FileIO;
using global::System.Windows.Forms;

public partial class MainForm : global::System.Windows.Forms.Form
{
	private void NormalizeEntries()
	{
		int index, parentIndex, count;
		count = StringUtil.bj(GameList.k);
		index = 1;
		// The loop stops at the first index whose e compares equal to an empty string, so
		// lastIndex ends up one below it; if none is empty, lastIndex equals count.
		for (; index <= count; index++)
		{
			if (StringCompare.a(GameList.k[index].e, "", false) == 0)
			{
				break;
			}
		}
		int lastIndex = index - 1;
		index = 1;
		for (; index <= lastIndex; index++)
		{
			// The same call runs twice, so a second pass can act on what the first one leaves.
			GameList.k[index].s = StringUtil.ar(GameList.k[index].s, "[-LF-][-LF-]", "[-LF-]");
			GameList.k[index].s = StringUtil.ar(GameList.k[index].s, "[-LF-][-LF-]", "[-LF-]");
			// "[-LF-]" has six characters, which is where the 6, the start position 7 and the
			// length minus 6 below come from; only one end is handled per block.
			if (StringUtil.ai(GameList.k[index].s) > 6)
			{
				if (StringCompare.a(StringUtil.ap(GameList.k[index].s, 1, 6), "[-LF-]", false) == 0)
				{
					GameList.k[index].s = StringUtil.ao(GameList.k[index].s, 7);
				}
				else if (StringCompare.a(StringUtil.@as(GameList.k[index].s, 6), "[-LF-]", false) == 0)
				{
					GameList.k[index].s = StringUtil.ap(GameList.k[index].s, 1, StringUtil.ai(GameList.k[index].s) - 6);
				}
			}
			// This repeats the block above, so up to two token-sized pieces can be handled across
			// both ends.
			if (StringUtil.ai(GameList.k[index].s) > 6)
			{
				if (StringCompare.a(StringUtil.ap(GameList.k[index].s, 1, 6), "[-LF-]", false) == 0)
				{
					GameList.k[index].s = StringUtil.ao(GameList.k[index].s, 7);
				}
				else if (StringCompare.a(StringUtil.@as(GameList.k[index].s, 6), "[-LF-]", false) == 0)
				{
					GameList.k[index].s = StringUtil.ap(GameList.k[index].s, 1, StringUtil.ai(GameList.k[index].s) - 6);
				}
			}
			// The single & evaluates both comparisons. When several entries in the ib..ic range
			// match, the last one in the range supplies s.
			if (StringCompare.a(GameList.k[index].s, "", false) == 0 & StringCompare.a(GameList.k[index].o, "", false) != 0)
			{
				int rangeStart = ib(GameList.k[index].o);
				{
					int rangeEnd = ic(GameList.k[index].o);
					parentIndex = rangeStart;
					for (; parentIndex <= rangeEnd; parentIndex++)
					{
						if (StringCompare.a(GameList.k[parentIndex].d, GameList.k[index].o, false) == 0 & StringCompare.a(GameList.k[parentIndex].s, "", false) != 0)
						{
							GameList.k[index].s = GameList.k[parentIndex].s;
						}
					}
				}
			}
		}
		hc();
	}

	public void CollectRelatedTags(int startIndex, int endIndex, string[,] tagData, int entryCount)
	{
		string[] tagLines;
		int entryIndex, dataIndex;
		// The lowered copy holds only aj results for e, d and o. The s and w fields are still read
		// from GameList.k.
		GameList.GameEntry[] lowered = new GameList.GameEntry[StringUtil.bj(GameList.k) + 1];
		for (int lastEntry = StringUtil.bj(GameList.k), i = 0; i <= lastEntry; i++)
		{
			lowered[i].e = "";
			lowered[i].d = "";
			lowered[i].o = "";
			lowered[i].e = StringUtil.aj(GameList.k[i].e);
			lowered[i].d = StringUtil.aj(GameList.k[i].d);
			lowered[i].o = StringUtil.aj(GameList.k[i].o);
		}
		int firstData = startIndex;
		{
			int lastData = endIndex;
			dataIndex = firstData;
			for (; dataIndex <= lastData; dataIndex++)
			{
				// This counter goes up once per tag row, whether or not any entry matches.
				ControlProfiles.h++;
				int rangeStart = ib(tagData[dataIndex, 1]);
				{
					int rangeEnd = ic(tagData[dataIndex, 1]);
					entryIndex = rangeStart;
					for (; entryIndex <= rangeEnd; entryIndex++)
					{
						if (StringCompare.a(lowered[entryIndex].d, tagData[dataIndex, 1], false) == 0 || StringCompare.a(lowered[entryIndex].o, tagData[dataIndex, 1], false) == 0)
						{
							// The split is redone for every matching entry, not once per row.
							tagLines = StringUtil.av(tagData[dataIndex, 2], "[-LF-]");
							{
								int lastCandidate = entryCount;
								int candidate = 1;
								for (; candidate <= lastCandidate; candidate++)
								{
									{
										int lastLine = StringUtil.bj(tagLines);
										for (var lineIndex = 0; lineIndex <= lastLine; lineIndex++)
										{
											// The Contains check on s keeps one candidate's marker
											// from being appended more than once, even when
											// several lines or rows match it.
											if (tagLines[lineIndex].Contains(lowered[candidate].e) && !GameList.k[entryIndex].s.Contains("[-LF-]" + GameList.k[candidate].w.ToString() + "[-LF-]"))
											{
												GameList.k[entryIndex].s += "[-LF-]" + GameList.k[candidate].w.ToString() + "[-LF-]";
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	private bool IsRelevantLine(string upperLine, string line)
	{
		bool result;
		// The first four markers are checked on upperLine and the rest on line. For example, a
		// line containing <display tag="crt:screen" passes through the generic ":screen" pair,
		// while <dipvalue name only counts when "cocktail" is on the same line.
		if (upperLine.Contains("GAME NAME=") || upperLine.Contains("MACHINE NAME=") || upperLine.Contains("DESCRIPTION>") || upperLine.Contains("YEAR>") || line.Contains("manufacturer>") || line.Contains("river status=") || line.Contains("<video ") || line.Contains("<input ") || line.Contains("<device_ref name") || line.Contains("<control type") || line.Contains("<display type") || line.Contains("<display tag=\"screen\"") || line.Contains("<display tag=\"screen.0\"") || line.Contains("<display tag=\"gpu:screen\"") || line.Contains("<display tag=\"mainpcb:screen\"") || line.Contains("<display tag=\"bottom\"") || line.Contains("<display tag=\"lscreen\"") || line.Contains("<display tag=\"mscreen\"") || line.Contains("<display tag=\"megadriv\"") || line.Contains("<display tag=\"screen1\"") || ((line.Contains("<display tag=\"") && line.Contains(":screen")) || line.Contains("<rom name=\"") || line.Contains("<disk name=\"") || (line.Contains("<dipvalue name") && line.Contains("cocktail")) || (line.Contains("<chip ") && line.Contains("psx cpu"))))
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}
}
