/// <summary>
/// Finds which entry of a file list matches a requested name, and keeps small caches for
/// file-existence checks and for marker files. FindFile first tries an exact base-name lookup. If
/// that fails, ExpandTitleVariants turns the name into many lowercase spellings, and SearchTitles
/// hands them one by one to SearchIndex as wildcard patterns until one matches. SearchIndex keeps a
/// lookup table of the list, keyed by first and second character, and rebuilds it only when the
/// cache name and variant change, so a different list under the same names reuses the old table.
/// FileExistsCached keeps one sorted, lowercased listing for the directory asked about last, and
/// WriteNotFoundMarker creates empty .notf files in a NOT FOUND subfolder, which FileExistsCached
/// may later delete when old.
/// </summary>
internal sealed class FileNameMatcher
{
	/// <summary>
	/// Pairs of from and to strings that NormalizeSpacing applies in row order, each row once, to
	/// shorten runs of spaces, underscores and dashed separators. Each row is a single pass, so a
	/// run that one row leaves behind can still be shortened by a later repeated row; moving or
	/// dropping rows changes which forms survive.
	/// </summary>
	private static readonly string[,] SpacingReplacements = new string[,]
	{
		{ "  ", " " },
		{ "   ", " " },
		{ "  ", " " },
		{ "   ", " " },
		{ "-_-", "-_" },
		{ "-_-_-", "-_" },
		{ "-_-_-)", "-_" },
		{ "-__-", "-_" },
		{ "-__-__-", "-_" },
		{ "-__-__-)", "-_" },
		{ "-_-_-_-_-", "-_" },
		{ "__", "_" },
		{ "___", "_" },
		{ "_ _", "_" },
		{ "_ _ _", "_" },
		{ "- -", "- " },
		{ "- - -", "- " },
		{ "- - - -", "- " },
		{ "- - - - -", "- " },
		{ "  ", " " },
		{ "   ", " " },
		{ "  ", " " },
		{ "   ", " " },
		{ "- -", "- " },
		{ "- - -", "- " },
		{ "- - - -", "- " },
		{ "- - - - -", "- " },
		{ "-_-", "-_" },
		{ "-_-_-", "-_" },
		{ "-_-_-)", "-_" },
		{ "-_-_-_-_-", "-_" },
		{ "__", "_" },
		{ "___", "_" }
	};

	/// <summary>
	/// Lowercased cacheName + "__" + cacheVariant of the list the index was last built from;
	/// SearchIndex rebuilds the index only when this differs.
	/// </summary>
	private string indexKey;

	/// <summary>
	/// Buckets of the file list by first and second character code, filled by SearchIndex; null
	/// until the first search builds it.
	/// </summary>
	private IndexBucket[,] index;

	/// <summary>
	/// When true, FileExistsCached always returns false and WriteNotFoundMarker does nothing.
	/// </summary>
	private bool disabled;

	/// <summary>
	/// Lowercased directory, with its trailing separator, whose listing is held in directoryFiles.
	/// It is set before the directory is checked, so a missing directory stays cached with an empty
	/// listing.
	/// </summary>
	private string lastDirectory;

	/// <summary>
	/// Sorted, lowercased paths of lastDirectory, so FileExistsCached can binary-search them; empty
	/// when that directory did not exist.
	/// </summary>
	private string[] directoryFiles;

	/// <summary>
	/// Last directory WriteNotFoundMarker saw, so the NOT FOUND subfolder is only checked and
	/// created when the directory changes.
	/// </summary>
	private string lastMarkerDirectory;

	/// <summary>
	/// Lowercases and trims, then runs every SpacingReplacements row in order, so titles compared
	/// for duplicates all share one form.
	/// </summary>
	private static string NormalizeSpacing(string text)
	{
		string result = StringHelpers.LowerText(StringHelpers.TrimSafe(text));
		for (int i = 0; i <= SpacingReplacements.GetUpperBound(0); i = checked(i + 1))
		{
			result = StringHelpers.ReplaceSafe(result, SpacingReplacements[i, 0], SpacingReplacements[i, 1]);
		}
		return result;
	}

	/// <summary>
	/// Replaces titles in place with a sorted, duplicate-free list of lowercase spellings to try as
	/// file-name prefixes. The list grows in stages: shortened forms without trailing parenthesized
	/// or bracketed parts, rule-based variants of those titles, optional qualifier forms, single,
	/// paired and chained punctuation and word swaps, and finally forms without version text. Every
	/// candidate is tried with every pair of swap rules, so the list can grow large.
	/// </summary>
	private void ExpandTitleVariants(ref System.Collections.ArrayList titles, string qualifier)
	{
		System.Collections.ArrayList replacements = new System.Collections.ArrayList();
		System.Collections.ArrayList candidates = new System.Collections.ArrayList();
		System.Collections.ArrayList extras = new System.Collections.ArrayList();
		System.Collections.ArrayList variants = new System.Collections.ArrayList();
		// Only the first space-separated word of the qualifier is kept.
		qualifier = StringHelpers.TrimSafe(StringHelpers.LowerText(StringHelpers.Split(qualifier, " ")[0]));
		extras.Clear();
		// Repeatedly cuts the last parenthesized tail off each title and keeps every shortened
		// form: "Doom (1993) (Demo)" adds "Doom (1993)" and then "Doom". The loop stops once
		// StripParenthesized no longer changes the text, and the forms are appended afterwards, so
		// titles does not grow while it is being read.
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string text = StringHelpers.TrimSafe(titles[i].ToString());
			while (StringEquality.CompareStrings(text, StringHelpers.TrimSafe(StripParenthesized(text)), false) != 0)
			{
				text = StringHelpers.TrimSafe(StripParenthesized(text));
				extras.Add(text);
			}
		}
		for (int i = 0; i < extras.Count; i = checked(i + 1))
		{
			titles.Add(extras[i].ToString());
		}
		extras.Clear();
		// Same cut for square-bracket tails, run over a list that already includes the
		// parenthesized cuts, so "Doom [a] (b)" ends up with both "Doom [a]" and "Doom".
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string text = StringHelpers.TrimSafe(titles[i].ToString());
			while (StringEquality.CompareStrings(text, StringHelpers.TrimSafe(StripBracketed(text)), false) != 0)
			{
				text = StringHelpers.TrimSafe(StripBracketed(text));
				extras.Add(text);
			}
		}
		for (int i = 0; i < extras.Count; i = checked(i + 1))
		{
			titles.Add(extras[i].ToString());
		}
		extras.Clear();
		// A title with "?" after its first character also yields the text before the first "?".
		// This and the following variants go to a separate list, so each rule works only from
		// titles and never from another rule's output.
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string title = titles[i].ToString();
			if (StringHelpers.InStr(title, "?") > 1)
			{
				variants.Add(StringHelpers.Mid(title, 1, checked(StringHelpers.InStr(title, "?") - 1)));
			}
		}
		// Splits each title once, at the first position where the character matches a letter from
		// A to Z and the character before it lies between a and z, by inserting a space there.
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string title = titles[i].ToString();
			bool split = false;
			for (int position = 2; position <= StringHelpers.Length(title); position = checked(position + 1))
			{
				int lastCode = StringHelpers.FirstCharCode("Z");
				for (int code = StringHelpers.FirstCharCode("A"); code <= lastCode; code = checked(code + 1))
				{
					if (StringEquality.CompareStrings(StringHelpers.Mid(title, position, 1), StringHelpers.CodeToString(code), false) == 0 && StringEquality.CompareStrings(StringHelpers.Mid(title, checked(position - 1), 1), StringHelpers.CodeToString(StringHelpers.FirstCharCode("a")), false) >= 0 & StringEquality.CompareStrings(StringHelpers.Mid(title, checked(position - 1), 1), StringHelpers.CodeToString(StringHelpers.FirstCharCode("z")), false) <= 0)
					{
						split = true;
						variants.Add(StringHelpers.Mid(title, 1, checked(position - 1)) + " " + StringHelpers.Mid(title, position));
						break;
					}
				}
				if (split)
				{
					break;
				}
			}
		}
		// Article forms. A title starting with "the " yields the rest alone and with ", the"
		// appended. Any other title gets "the " prepended and " the" and ", the" appended. If it
		// contains "the" anywhere, it also gets the same three forms of its lowercased text with
		// "the " replaced by a space. "Doom" thus gives "the Doom", "Doom the" and "Doom, the".
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string title = titles[i].ToString();
			if (StringHelpers.InStr(StringHelpers.LowerText(title), "the ") == 1)
			{
				variants.Add(StringHelpers.Mid(title, 5));
				variants.Add(StringHelpers.Mid(title, 5) + ", the");
			}
			else
			{
				variants.Add("the " + title);
				variants.Add(title + " the");
				variants.Add(title + ", the");
				if (StringHelpers.InStr(StringHelpers.LowerText(title), "the") > 0)
				{
					variants.Add("the " + StringHelpers.ReplaceSafe(StringHelpers.LowerText(title), "the ", " "));
					variants.Add(StringHelpers.ReplaceSafe(StringHelpers.LowerText(title), "the ", " ") + " the");
					variants.Add(StringHelpers.ReplaceSafe(StringHelpers.LowerText(title), "the ", " ") + ", the");
				}
			}
		}
		// A ", the " after the first character is removed both as ", the " and as ", the", each
		// with and without a leading "the ": "doom, the game" gives "doomgame", "the doomgame",
		// "doom game" and "the doom game".
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, ", the ") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, ", the ", ""));
				variants.Add("the " + StringHelpers.ReplaceSafe(lower, ", the ", ""));
				variants.Add(StringHelpers.ReplaceSafe(lower, ", the", ""));
				variants.Add("the " + StringHelpers.ReplaceSafe(lower, ", the", ""));
			}
		}
		// Same for ", a ": "run, a way" gives "runway", "a runway", "run way" and "a run way".
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, ", a ") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, ", a ", ""));
				variants.Add("a " + StringHelpers.ReplaceSafe(lower, ", a ", ""));
				variants.Add(StringHelpers.ReplaceSafe(lower, ", a", ""));
				variants.Add("a " + StringHelpers.ReplaceSafe(lower, ", a", ""));
			}
		}
		// Symbol swaps, each applied only when the symbol or word is not at the start. "³" becomes
		// "3" or " 3", "°" becomes "degrees" or " degrees", and the reverse is done for "degrees"
		// and "3". The degrees-to-° swap runs twice; the duplicates are removed later.
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "³") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "³", "3"));
				variants.Add(StringHelpers.ReplaceSafe(lower, "³", " 3"));
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "°") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "°", "degrees"));
				variants.Add(StringHelpers.ReplaceSafe(lower, "°", " degrees"));
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "degrees") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "degrees", "°"));
				variants.Add(StringHelpers.ReplaceSafe(lower, " degrees", "°"));
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "3") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "3", "³"));
				variants.Add(StringHelpers.ReplaceSafe(lower, " 3", "³"));
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "degrees") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "degrees", "°"));
				variants.Add(StringHelpers.ReplaceSafe(lower, " degrees", "°"));
			}
		}
		// Abbreviation swaps in both directions, between "jnr." or "jr." and "junior" and between
		// "dr." and "doctor", again only for matches after the first character.
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "jnr.") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "jnr.", "junior"));
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "junior") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "junior", "jnr."));
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "jr.") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "jr.", "junior"));
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "junior") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "junior", "jr."));
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "dr.") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "dr.", "doctor"));
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string lower = StringHelpers.LowerText(titles[i].ToString());
			if (StringHelpers.InStr(lower, "doctor") > 1)
			{
				variants.Add(StringHelpers.ReplaceSafe(lower, "doctor", "dr."));
			}
		}
		// If a qualifier other than "unknown" was given, each title also becomes "title
		// *(qualifier"; SearchTitles skips its parenthesis cut for these forms.
		if (StringEquality.CompareStrings(qualifier, "", false) != 0 & StringEquality.CompareStrings(qualifier, "unknown", false) != 0)
		{
			for (int i = 0; i < titles.Count; i = checked(i + 1))
			{
				candidates.Add(titles[i].ToString() + " *(" + qualifier);
			}
		}
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			candidates.Add(titles[i]);
		}
		for (int i = 0; i < variants.Count; i = checked(i + 1))
		{
			candidates.Add(variants[i]);
		}
		// Every candidate is normalized, then sorted so equal strings sit together, and the loop
		// below keeps one copy of each by comparing it with the previous item.
		System.Collections.ArrayList normalized = new System.Collections.ArrayList();
		string previous = "";
		for (int i = 0; i < candidates.Count; i = checked(i + 1))
		{
			normalized.Add(NormalizeSpacing(candidates[i].ToString()));
		}
		candidates.Clear();
		normalized.Sort();
		previous = "";
		for (int i = 0; i < normalized.Count; i = checked(i + 1))
		{
			string item = normalized[i].ToString();
			if (StringEquality.CompareStrings(item, previous, false) != 0)
			{
				candidates.Add(item);
			}
			previous = item;
		}
		// Swap rules written as "from||to" and split on "||"; an empty right side deletes the
		// matched text. Their order matters for the chained pass at the end of each candidate.
		replacements.Add("-|| ");
		replacements.Add(" ||-");
		replacements.Add("+||-");
		replacements.Add("~||-");
		replacements.Add("-||~");
		replacements.Add(".||-");
		replacements.Add(" ||_");
		replacements.Add(".||");
		replacements.Add("'||");
		replacements.Add("!||");
		replacements.Add(" and || & ");
		replacements.Add(" & || and ");
		replacements.Add(" n || and ");
		replacements.Add("s ||'s ");
		replacements.Add("n||'n'");
		replacements.Add("? || - ");
		replacements.Add("? ||-");
		replacements.Add("?||");
		replacements.Add("?||-");
		replacements.Add("!||");
		replacements.Add("-||");
		replacements.Add("n||'n");
		replacements.Add("'s||s");
		replacements.Add("2||ii");
		replacements.Add("ii||2");
		replacements.Add("3||iii");
		replacements.Add("iii||3");
		replacements.Add(" ||");
		replacements.Add(": || - ");
		replacements.Add(": ||-");
		replacements.Add(": || ");
		replacements.Add("  ||");
		titles.Clear();
		string text2 = "";
		// For each candidate the list receives the candidate itself and, for each rule whose
		// from-text occurs in it, the result of that one swap; " and || & " turns "rock and roll"
		// into "rock & roll".
		for (int i = 0; i < candidates.Count; i = checked(i + 1))
		{
			titles.Add(candidates[i].ToString());
			text2 = "";
			for (int r = 0; r < replacements.Count; r = checked(r + 1))
			{
				string[] rule = StringHelpers.Split(replacements[r].ToString(), "||");
				text2 = StringHelpers.LowerText(candidates[i].ToString());
				if (StringHelpers.InStr(text2, rule[0]) > 0)
				{
					titles.Add(StringHelpers.ReplaceSafe(text2, rule[0], rule[1]));
				}
				// Pairs: for every other rule, when either rule's from-text occurs, the first rule
				// is applied and then the second, and the result is added. Pairing a rule with
				// itself or with an equal rule adds nothing. With " and || & " then "!||", "rock
				// and roll!" becomes "rock & roll".
				for (int s = 0; s < replacements.Count; s = checked(s + 1))
				{
					string[] otherRule = StringHelpers.Split(replacements[s].ToString(), "||");
					text2 = StringHelpers.LowerText(candidates[i].ToString());
					if (StringHelpers.InStr(text2, rule[0]) > 0 || StringHelpers.InStr(text2, otherRule[0]) > 0)
					{
						text2 = StringHelpers.ReplaceSafe(text2, rule[0], rule[1]);
						if (StringEquality.CompareStrings(replacements[r].ToString(), replacements[s].ToString(), false) != 0)
						{
							titles.Add(StringHelpers.ReplaceSafe(text2, otherRule[0], otherRule[1]));
						}
					}
				}
			}
			// Chained pass: rules are applied in list order to one running text, and each time a
			// rule matches the current text the new state is added, so later rules act on earlier
			// results; "a-b" becomes "a b" under the first rule, and the second rule turns it back
			// into "a-b".
			text2 = StringHelpers.LowerText(candidates[i].ToString());
			for (int r = 0; r < replacements.Count; r = checked(r + 1))
			{
				string[] rule = StringHelpers.Split(replacements[r].ToString(), "||");
				if (StringHelpers.InStr(text2, rule[0]) > 0)
				{
					text2 = StringHelpers.ReplaceSafe(text2, rule[0], rule[1]);
					titles.Add(text2);
				}
			}
		}
		// Every form is normalized again, and any form that StripVersion changes is also kept
		// without its version text, so "quake rev 1.06" adds "quake". Null entries are skipped.
		normalized.Clear();
		previous = "";
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			if (titles[i] != null)
			{
				string cleaned = NormalizeSpacing(titles[i].ToString());
				normalized.Add(cleaned);
				if (StringEquality.CompareStrings(StripVersion(cleaned), cleaned, false) != 0)
				{
					normalized.Add(StripVersion(cleaned));
				}
			}
		}
		titles.Clear();
		// Sorted and de-duplicated as before; the caller's own titles come back lowercased among
		// the results.
		normalized.Sort();
		previous = "";
		for (int i = 0; i < normalized.Count; i = checked(i + 1))
		{
			if (normalized[i] != null)
			{
				string item = normalized[i].ToString();
				if (StringEquality.CompareStrings(item, previous, false) != 0)
				{
					titles.Add(item);
				}
				previous = item;
			}
		}
	}

	/// <summary>
	/// Returns the text before the last "(", trimmed, or the text unchanged when there is no "(" or
	/// it is the first character, so the callers' loops end once nothing more can be cut.
	/// </summary>
	private string StripParenthesized(string text)
	{
		int position = StringHelpers.InStrRev(text, "(");
		string result;
		if (position == 0 || position == 1)
		{
			result = text;
		}
		else
		{
			result = StringHelpers.TrimSafe(StringHelpers.Mid(text, 1, checked(position - 1)));
		}
		return result;
	}

	/// <summary>
	/// Same rule for the last "[".
	/// </summary>
	private string StripBracketed(string text)
	{
		int position = StringHelpers.InStrRev(text, "[");
		string result;
		if (position == 0 || position == 1)
		{
			result = text;
		}
		else
		{
			result = StringHelpers.TrimSafe(StringHelpers.Mid(text, 1, checked(position - 1)));
		}
		return result;
	}

	/// <summary>
	/// Removes version marks, such as a "v" with digits like "v1.9b" or a "rev" or "Rev" number set
	/// off by a non-word character, as in "quake rev 1.06" becoming "quake", and collapses double
	/// spaces. Null and empty input give an empty string.
	/// </summary>
	internal string StripVersion(string text)
	{
		return (text != null) ? ((StringEquality.CompareStrings(text, "", false) != 0) ? System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(text, "v[0-9]+.[0-9]+[a-z]?", "").Replace("  ", " "), "[ ]$+", ""), "(\\W(Rev|rev)(|\\W))(\\d+\\.?\\d*[a-z]*)", "").Replace("  ", " ") : "") : "";
	}

	/// <summary>
	/// Tries patterns against SearchIndex in order and returns the first non-empty match, or an
	/// empty string. With exactName set it makes one exact base-name lookup and returns at once,
	/// whatever the result; titles is not read then, so it may be null.
	/// </summary>
	private string SearchTitles(string[] files, string extension, System.Collections.ArrayList titles, string cacheName, string cacheVariant, string exactName)
	{
		string found = "";
		if (StringEquality.CompareStrings(exactName, "", false) != 0)
		{
			exactName = exactName.ToLower().Trim();
			// SearchIndex does not use the pattern when exactName is set.
			found = SearchIndex(ref files, "__*." + extension, cacheName, cacheVariant, exactName);
			return found;
		}
		// Each title becomes the prefix pattern "title*.extension"; titles arrive sorted, so the
		// first matching title in sort order wins.
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			found = SearchIndex(ref files, titles[i].ToString() + "*." + extension, cacheName, cacheVariant, exactName);
			if (StringEquality.CompareStrings(found, "", false) != 0)
			{
				return found;
			}
		}
		// Second round for titles with a "(" that are not qualifier forms. The title is cut before
		// its last "(" and, if a "[" remains, cut again before the last "[", and each shorter
		// prefix is tried.
		for (int i = 0; i < titles.Count; i = checked(i + 1))
		{
			string title = titles[i].ToString();
			if (StringHelpers.InStr(title, "(") > 0 && StringHelpers.InStr(title, " *(") <= 0)
			{
				title = StringHelpers.TrimSafe(StringHelpers.Mid(title, 1, checked(StringHelpers.InStrRev(title, "(") - 1)));
				found = SearchIndex(ref files, title + "*." + extension, cacheName, cacheVariant, exactName);
				if (StringEquality.CompareStrings(found, "", false) != 0)
				{
					return found;
				}
				if (StringHelpers.InStr(title, "[") > 0)
				{
					title = StringHelpers.TrimSafe(StringHelpers.Mid(title, 1, checked(StringHelpers.InStrRev(title, "[") - 1)));
					found = SearchIndex(ref files, title + "*." + extension, cacheName, cacheVariant, exactName);
					if (StringEquality.CompareStrings(found, "", false) != 0)
					{
						return found;
					}
				}
			}
		}
		return "";
	}

	/// <summary>
	/// Looks up one pattern, or an exact base name, in the character index and returns the matching
	/// entry as stored (lowercased), or an empty string. Rebuilding the index changes the caller's
	/// array in place: entries are padded, lowercased and sorted.
	/// </summary>
	private string SearchIndex(ref string[] files, string pattern, string cacheName, string cacheVariant, string exactName)
	{
		// The index belongs to the cache name and variant, not to the files passed in, so a new
		// list under the same names is not indexed.
		if (StringEquality.CompareStrings(indexKey, StringHelpers.LowerText(cacheName + "__" + cacheVariant), false) != 0)
		{
			// Entries shorter than two characters get a NUL appended so the second-character
			// lookup has a character to read; the NUL is removed again from the stored keys and
			// values.
			for (int i = 0; i <= StringHelpers.UpperBound(files); i = checked(i + 1))
			{
				if (StringHelpers.Length(files[i]) < 2)
				{
					files[i] += StringHelpers.CodeToString(0);
				}
				files[i] = files[i].ToLower();
			}
			indexKey = StringHelpers.LowerText(cacheName + "__" + cacheVariant);
			// The first dimension is the code of the first character. Column 256 holds every file
			// with that first character, and columns 0–255 hold files by second character. A file
			// whose first code is above 256 is left out, and the empty catch below drops one whose
			// second code is above 256 from the second-character buckets.
			index = new IndexBucket[257, 257];
			// Sorting first keeps every bucket in sorted order, so among several matches the first
			// in sort order is returned.
			System.Array.Sort(files);
			// IndexBucket is a struct, so its fields are set through the array element itself; a
			// copied bucket would change only the copy. Every bucket starts with empty arrays, so
			// lookups in unused buckets find nothing instead of null.
			for (int first = 0; first <= 256; first = checked(first + 1))
			{
				for (int second = 0; second <= 256; second = checked(second + 1))
				{
					index[first, second].Keys = new string[0];
					index[first, second].Values = new string[0];
					index[first, second].KeyList = new System.Collections.ArrayList();
					index[first, second].ValueList = new System.Collections.ArrayList();
				}
			}
			// Column 256 of a first character's row collects every file with that first character.
			for (int i = 0; i <= StringHelpers.UpperBound(files); i = checked(i + 1))
			{
				int first = StringHelpers.FirstCharCode(StringHelpers.Mid(files[i], 1, 1));
				if (first > 256)
				{
					continue;
				}
				index[first, 256].KeyList.Add(StringHelpers.ReplaceSafe(files[i], StringHelpers.CodeToString(0), ""));
				// Values hold the same entry without apostrophes, spaces, dashes and "!", at the
				// same position as its key, for the second attempt below.
				index[first, 256].ValueList.Add(StringHelpers.ReplaceSafe(StringHelpers.ReplaceSafe(StringHelpers.ReplaceSafe(StringHelpers.ReplaceSafe(StringHelpers.ReplaceSafe(files[i], "'", ""), " ", ""), "-", ""), "!", ""), StringHelpers.CodeToString(0), ""));
			}
			// Buckets by first and second character.
			for (int i = 0; i <= StringHelpers.UpperBound(files); i = checked(i + 1))
			{
				int first = StringHelpers.FirstCharCode(StringHelpers.Mid(files[i], 1, 1));
				int second = StringHelpers.FirstCharCode(StringHelpers.Mid(files[i], 2, 1));
				try
				{
					index[first, second].KeyList.Add(StringHelpers.ReplaceSafe(files[i], StringHelpers.CodeToString(0), ""));
					index[first, second].ValueList.Add(StringHelpers.ReplaceSafe(StringHelpers.ReplaceSafe(StringHelpers.ReplaceSafe(StringHelpers.ReplaceSafe(StringHelpers.ReplaceSafe(files[i], "'", ""), " ", ""), "-", ""), "!", ""), StringHelpers.CodeToString(0), ""));
				}
				catch (System.Exception)
				{
				}
			}
			// The lists are copied into the arrays that lookups read.
			for (int first = 0; first <= 256; first = checked(first + 1))
			{
				for (int second = 0; second <= 256; second = checked(second + 1))
				{
					if (index[first, second].KeyList.Count > 0)
					{
						index[first, second].Keys = (string[])index[first, second].KeyList.ToArray(typeof(string));
					}
					else
					{
						index[first, second].Keys = new string[0];
					}
					if (index[first, second].ValueList.Count > 0)
					{
						index[first, second].Values = (string[])index[first, second].ValueList.ToArray(typeof(string));
					}
					else
					{
						index[first, second].Values = new string[0];
					}
				}
			}
		}
		// Column 256, with all files of the first character, is used unless a second character of
		// the pattern or exact name selects a narrower bucket.
		int column = 256;
		pattern = StringHelpers.ReplaceSafe(pattern, "/", "?");
		pattern = StringHelpers.ReplaceSafe(pattern, "\\", "?");
		pattern = StringHelpers.ReplaceSafe(pattern, ":", "?");
		// Lowercased because keys are lowercased when the index is built.
		pattern = StringHelpers.LowerText(pattern);
		// Exact lookup: the first two characters of exactName pick the bucket (column 256 for a
		// one-character name), and the first key whose file name without extension equals
		// exactName is returned. A character code above 256 gives an empty string.
		if (StringEquality.CompareStrings(exactName, "", false) != 0)
		{
			if (StringHelpers.Length(exactName) > 1)
			{
				column = StringHelpers.FirstCharCode(StringHelpers.LowerText(StringHelpers.Mid(exactName, 2, 1)));
			}
			if (column > 256 || StringHelpers.FirstCharCode(StringHelpers.Mid(exactName, 1, 1)) > 256)
			{
				return "";
			}
			IndexBucket exactBucket = index[StringHelpers.FirstCharCode(StringHelpers.Mid(exactName, 1, 1)), column];
			for (int i = 0; i <= StringHelpers.UpperBound(exactBucket.Keys); i = checked(i + 1))
			{
				if (StringEquality.CompareStrings(exactName, System.IO.Path.GetFileNameWithoutExtension(exactBucket.Keys[i]), false) == 0)
				{
					return exactBucket.Keys[i];
				}
			}
			return "";
		}
		// A pattern whose second character is "*", from a one-character title, searches the whole
		// first-character row.
		if (StringEquality.CompareStrings(StringHelpers.Mid(pattern, 2, 1), "*", false) != 0)
		{
			column = StringHelpers.FirstCharCode(StringHelpers.LowerText(StringHelpers.Mid(pattern, 2, 1)));
		}
		// Attempt 1 matches the pattern against keys. Attempt 2 removes spaces from the pattern
		// and matches against values, which lack spaces, dashes, apostrophes and "!", so "pac
		// man*.*" can find "pac-man.zip". Any exception ends the current attempt and moves on to
		// the next.
		for (int attempt = 1; attempt <= 2; attempt = checked(attempt + 1))
		{
			if (attempt > 1)
			{
				pattern = StringHelpers.ReplaceSafe(pattern, " ", "");
			}
			try
			{
				// prefix is the text before the first "-", title the text before the first "*",
				// and extension the text after the last ".".
				string prefix = StringHelpers.LowerText(StringHelpers.TrimSafe(StringHelpers.Split(pattern, "-")[0]));
				string title = StringHelpers.Mid(pattern, 1, checked(StringHelpers.InStr(pattern, "*") - 1));
				string extension = StringHelpers.Mid(pattern, checked(StringHelpers.InStrRev(pattern, ".") + 1));
				string candidate = "";
				IndexBucket bucket = index[StringHelpers.FirstCharCode(StringHelpers.Mid(pattern, 1, 1)), column];
				int last = StringHelpers.UpperBound(bucket.Keys);
				for (int i = 0; i <= last; i = checked(i + 1))
				{
					candidate = bucket.Keys[i];
					if (attempt > 1)
					{
						candidate = bucket.Values[i];
					}
					// Pass 1: a wildcard match is accepted only if, after skipping spaces and
					// dashes after the title, the name goes on with "!", ".", "1", "(", "[", or a
					// "v" followed by a dot or digit. Underscores count as spaces. So "doom*.*"
					// takes "doom (1993).zip" or "doom v1.9.zip" but not "doom ii.zip".
					if (StringHelpers.Like(candidate, pattern))
					{
						string name = StringHelpers.Mid(candidate, checked(StringHelpers.InStrRev(candidate, "\\") + 1));
						name = StringHelpers.LowerText(StringHelpers.ReplaceSafe(name, "_", " "));
						int position = checked(StringHelpers.Length(title) + 1);
						while (StringEquality.CompareStrings(StringHelpers.Mid(name, position, 1), " ", false) == 0 | StringEquality.CompareStrings(StringHelpers.Mid(name, position, 1), "-", false) == 0)
						{
							position = checked(position + 1);
						}
						string next = StringHelpers.Mid(name, position, 1);
						if (StringEquality.CompareStrings(next, "!", false) == 0 || StringEquality.CompareStrings(next, ".", false) == 0 || StringEquality.CompareStrings(next, "1", false) == 0 || StringEquality.CompareStrings(next, "(", false) == 0 || StringEquality.CompareStrings(next, "[", false) == 0)
						{
							return bucket.Keys[i];
						}
						switch (StringHelpers.Mid(name, position, 2))
						{
						case "v.":
						case "v0":
						case "v1":
						case "v2":
						case "v3":
						case "v4":
						case "v5":
						case "v6":
						case "v7":
						case "v8":
						case "v9":
							return bucket.Keys[i];
						}
					}
				}
				// Pass 2: when the pattern has no dash, accepts a name like "title - subtitle"
				// whose " - " begins after position 3 but no later than just after the title;
				// "doom*.*" takes "doom - hell.zip". Values contain no " - ", so this pass only
				// finds anything in attempt 1.
				for (int i = 0; i <= last; i = checked(i + 1))
				{
					candidate = bucket.Keys[i];
					if (attempt > 1)
					{
						candidate = bucket.Values[i];
					}
					if (StringHelpers.Like(System.IO.Path.GetFileName(candidate), pattern) && StringHelpers.InStr(candidate, " - ") > 3 & StringHelpers.InStr(pattern, "-") <= 0 & StringHelpers.InStr(candidate, " - ") <= checked(StringHelpers.Length(title) + 1))
					{
						return bucket.Keys[i];
					}
				}
				// Pass 3, for patterns with a dash: accepts a file whose text before its first
				// dash ends in 2 to 7, ii, iii, iv, v or vi and equals the pattern's prefix; "doom
				// 2 - x*.*" takes "doom 2 - hell on earth.zip". Values have no dashes, so this
				// pass only works in attempt 1.
				if (StringHelpers.UpperBound(StringHelpers.Split(pattern, "-")) > 0)
				{
					for (int i = 0; i <= last; i = checked(i + 1))
					{
						candidate = bucket.Keys[i];
						if (attempt > 1)
						{
							candidate = bucket.Values[i];
						}
						string[] parts = StringHelpers.Split(System.IO.Path.GetFileName(candidate), "-");
						if (StringHelpers.UpperBound(parts) > 0)
						{
							parts[0] = StringHelpers.LowerText(StringHelpers.TrimSafe(parts[0]));
							string[] words = StringHelpers.Split(parts[0], " ");
							if (StringHelpers.UpperBound(words) > 0)
							{
								string lastWord = StringHelpers.LowerText(words[StringHelpers.UpperBound(words)]);
								switch (lastWord)
								{
								case "2":
								case "3":
								case "4":
								case "5":
								case "6":
								case "7":
								case "ii":
								case "iii":
								case "iv":
								case "v":
								case "vi":
									if (StringEquality.CompareStrings(parts[0], prefix, false) == 0)
									{
										return bucket.Keys[i];
									}
									break;
								}
							}
						}
					}
				}
				// Pass 4: a pattern with "starring", "staring" or "featuring" after position 3 is
				// cut before that word, given "*." plus the extension, and matched against file
				// names. The shortened pattern stays in place for the next attempt.
				if (StringHelpers.InStr(pattern, "starring") > 3 || StringHelpers.InStr(pattern, "staring") > 3 || StringHelpers.InStr(pattern, "featuring") > 3)
				{
					if (StringHelpers.InStr(pattern, "starring") > 3)
					{
						pattern = StringHelpers.TrimSafe(StringHelpers.Mid(pattern, 1, checked(StringHelpers.InStr(pattern, "starring") - 1)));
					}
					if (StringHelpers.InStr(pattern, "staring") > 3)
					{
						pattern = StringHelpers.TrimSafe(StringHelpers.Mid(pattern, 1, checked(StringHelpers.InStr(pattern, "staring") - 1)));
					}
					if (StringHelpers.InStr(pattern, "featuring") > 3)
					{
						pattern = StringHelpers.TrimSafe(StringHelpers.Mid(pattern, 1, checked(StringHelpers.InStr(pattern, "featuring") - 1)));
					}
					pattern = pattern + "*." + StringHelpers.LowerText(extension);
					IndexBucket shortBucket = index[StringHelpers.FirstCharCode(StringHelpers.Mid(pattern, 1, 1)), column];
					for (int i = 0; i <= last; i = checked(i + 1))
					{
						candidate = shortBucket.Keys[i];
						if (attempt > 1)
						{
							candidate = shortBucket.Values[i];
						}
						if (StringHelpers.Like(System.IO.Path.GetFileName(candidate), pattern))
						{
							return shortBucket.Keys[i];
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
		return "";
	}

	/// <summary>
	/// Leaves disabled false, so the file-system caches are active.
	/// </summary>
	public FileNameMatcher()
	{
	}

	/// <summary>
	/// With disabled true, FileExistsCached and WriteNotFoundMarker do nothing; FindFile is not
	/// affected.
	/// </summary>
	public FileNameMatcher(bool disabled)
	{
		this.disabled = disabled;
	}

	/// <summary>
	/// Returns the matching entry from files, lowercased as stored in the index, or an empty string
	/// when files or fileName is null or empty or nothing matches. Only the base name of fileName
	/// is used; its extension is dropped and any extension is accepted through the "*" extension.
	/// </summary>
	public string FindFile(string[] files, string fileName, string cacheName, string cacheVariant)
	{
		string result;
		if (files == null)
		{
			result = "";
		}
		else if (fileName == null)
		{
			result = "";
		}
		else if (StringEquality.CompareStrings(fileName, "", false) == 0)
		{
			result = "";
		}
		else
		{
			string title = System.IO.Path.GetFileNameWithoutExtension(fileName).Trim();
			string lowerTitle = System.IO.Path.GetFileNameWithoutExtension(fileName).ToLower().Trim();
			if (StringEquality.CompareStrings(lowerTitle, "", false) == 0)
			{
				result = "";
			}
			else
			{
				// The exact base-name match is tried first; title variants, which take far more
				// work, are built only when it fails.
				string found = SearchTitles(files, "*", null, cacheName, cacheVariant, lowerTitle);
				if (StringEquality.CompareStrings(found, "", false) != 0)
				{
					result = found;
				}
				else
				{
					// Variants start from the trimmed but not lowercased title, with no qualifier.
					System.Collections.ArrayList titles = new System.Collections.ArrayList();
					titles.Add(title);
					ExpandTitleVariants(ref titles, "");
					result = SearchTitles(files, "*", titles, cacheName, cacheVariant, "");
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Answers whether path names a file, using a cached listing of its directory that is reread
	/// only when the directory differs from the one asked about last. A file created there after
	/// the listing is not seen until another directory has been asked about in between.
	/// </summary>
	public bool FileExistsCached(string path)
	{
		if (disabled)
		{
			return false;
		}
		// A path starting with "/" is treated as slash-separated; any other path uses backslashes.
		string separator = "\\";
		if (StringEquality.CompareStrings(StringHelpers.Mid(path, 1, 1), "/", false) == 0)
		{
			separator = "/";
		}
		// A path without a separator is stored as lastDirectory, which can never equal a directory
		// with its trailing separator, so the next call rereads its listing. The path itself is
		// reported missing.
		if (StringHelpers.InStr(path, separator) <= 0)
		{
			lastDirectory = StringHelpers.LowerText(path);
			return false;
		}
		path = path.ToLower();
		// Any file whose name starts with ".notf" is reported missing without touching the disk.
		if (StringHelpers.InStr(path, separator + ".notf") > 0)
		{
			return false;
		}
		// The directory keeps its trailing separator: "c:\games\doom.zip" gives "c:\games\".
		string directory = StringHelpers.Mid(path, 1, StringHelpers.InStrRev(path, separator));
		if (StringEquality.CompareStrings(lastDirectory, directory, false) != 0)
		{
			lastDirectory = directory;
			if (!DirectoryExists(directory))
			{
				directoryFiles = new string[0];
				return false;
			}
			// When a .notf file inside a "not found" folder is checked, every marker there is
			// deleted if StringHelpers.DateDiff with interval 4 puts the folder's last write time
			// more than 14 from now. Paths are lowercased here, so the NOT FOUND folder of
			// WriteNotFoundMarker qualifies, and failures are ignored. The listing is read
			// afterwards, so deleted markers are already gone from it.
			if (StringEquality.CompareStrings(StringHelpers.LowerText(StringHelpers.ReplaceSafe(System.IO.Path.GetExtension(path), ".", "")), "notf", false) == 0 && StringHelpers.InStr(directory, separator + "not found") > 0)
			{
				try
				{
					System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(directory);
					if (System.Math.Abs(StringHelpers.DateDiff(4, StringHelpers.Now(), directoryInfo.LastWriteTime, 1, 1)) > 14L)
					{
						string[] markers = System.IO.Directory.GetFiles(directory, "*.notf");
						for (int i = 0; i < markers.Length; i = checked(i + 1))
						{
							System.IO.File.Delete(markers[i]);
						}
					}
				}
				catch (System.Exception)
				{
				}
			}
			// Lowercased and sorted because path was lowercased and BinarySearch needs sorted
			// data.
			directoryFiles = System.IO.Directory.GetFiles(directory);
			for (int i = 0; i <= StringHelpers.UpperBound(directoryFiles); i = checked(i + 1))
			{
				directoryFiles[i] = directoryFiles[i].ToLower();
			}
			System.Array.Sort(directoryFiles);
		}
		// An empty listing returns false before the search.
		return StringHelpers.UpperBound(directoryFiles) >= 0 && System.Array.BinarySearch(directoryFiles, path) >= 0;
	}

	/// <summary>
	/// Creates an empty file named name + ".notf" in a NOT FOUND subfolder of directory;
	/// directories shorter than two characters are skipped. The subfolder is only checked and
	/// created when directory differs from the last call's, so if it is removed meanwhile it is not
	/// recreated and the file write fails silently.
	/// </summary>
	public void WriteNotFoundMarker(string directory, string name)
	{
		if (!disabled && StringHelpers.Length(directory) >= 2)
		{
			string separator = "\\";
			if (StringEquality.CompareStrings(StringHelpers.Mid(directory, 1, 1), "/", false) == 0)
			{
				separator = "/";
			}
			if (StringEquality.CompareStrings(lastMarkerDirectory, directory, false) != 0)
			{
				lastMarkerDirectory = directory;
				if (DirectoryExists(directory) && !System.IO.Directory.Exists(directory + separator + "NOT FOUND"))
				{
					try
					{
						System.IO.Directory.CreateDirectory(directory + separator + "NOT FOUND");
					}
					catch (System.Exception)
					{
					}
				}
			}
			try
			{
				// The marker is empty; FileExistsCached works only with its name. Any failure,
				// such as a name that is not a valid file name, is ignored.
				System.IO.StreamWriter streamWriter = System.IO.File.CreateText(directory + separator + "NOT FOUND" + separator + name + ".notf");
				streamWriter.Close();
				streamWriter.Dispose();
			}
			catch (System.Exception)
			{
			}
		}
	}

	/// <summary>
	/// Wraps Directory.Exists so that any exception also gives false.
	/// </summary>
	public bool DirectoryExists(string path)
	{
		bool result;
		try
		{
			if (System.IO.Directory.Exists(path))
			{
				result = true;
			}
			else
			{
				result = false;
			}
		}
		catch (System.Exception)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// One index cell: KeyList and ValueList collect entries while the index is built, and Keys and
	/// Values are the array copies that lookups read. Keys[i] and Values[i] describe the same file.
	/// </summary>
	private struct IndexBucket
	{
		public string[] Keys;

		public string[] Values;

		public System.Collections.ArrayList KeyList;

		public System.Collections.ArrayList ValueList;
	}
}
