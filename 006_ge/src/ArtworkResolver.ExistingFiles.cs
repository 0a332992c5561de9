/*
 * Finds a file for a title inside a folder, and reports whether paths exist by using per-folder
 * listings kept in memory. The finder methods try these forms in order: the title as given, the
 * text before '(', the text before '[', and then a MediaHelper.d variant. They build wildcard
 * patterns from each form and pass them to ResolveCachedFile, ResolveFileByTitle or
 * ResolveFileAlternate. The five existence checks share one scheme: screen the path, look up its
 * lower-cased folder in a sorted key array, and on a miss list that folder once through
 * FileCache.a into a Dictionary of names. Each check owns a separate group of static lists, arrays
 * and a reset flag, and has its own eviction limit; all of them reset the shared ActiveScanCount
 * to -1 whenever they scan a folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;

	internal sealed partial class ArtworkResolver
	{
		/// <summary>
		/// Returns a full path, or "" when nothing matches. Only the first check and the per-part
		/// exact checks use FileExistsInCache; every other attempt is a wildcard pattern handed to
		/// ResolveCachedFile, and the first result that TextCompare.a does not score as 0 against
		/// "" is returned.
		/// </summary>
		public static string FindExistingFile(string folder, string title, string extension)
		{
			string result;
			// This exact check passes folder and title through StringHelper.ay. The later exact
			// checks in this method use the folder as passed in.
			if (FileExistsInCache(StringHelper.ay(folder) + "\\" + StringHelper.ay(title) + "." + extension))
			{
				result = StringHelper.ay(folder) + "\\" + StringHelper.ay(title) + "." + extension;
			}
			else
			{
				// Runs only when af places '(' past position 1. The text before it, run through
				// ay, becomes the new base; for "Name (Disc 1)" that base is taken from "Name ".
				if (StringHelper.af(title, "(") > 1)
				{
					string baseTitle = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(title, "(") - 1)));
					if (FileExistsInCache(folder + "\\" + baseTitle + "." + extension))
					{
						result = folder + "\\" + baseTitle + "." + extension;
						return result;
					}
					// Builds a pattern of the form "Name (*.png", which matches any suffix that
					// starts with " (" and ends in the extension.
					string found = ResolveCachedFile(folder, baseTitle + " (*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
					// The shortened title carries forward, so the '[' step and the later steps
					// work on the text before '(' rather than on the full title.
					title = baseTitle;
				}
				// Mirrors the '(' step with '['. For "Name [X] (Y)", the '(' step leaves "Name
				// [X]", and this step then cuts that down to the text before '['.
				if (StringHelper.af(title, "[") > 1)
				{
					string text = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(title, "[") - 1)));
					if (FileExistsInCache(folder + "\\" + text + "." + extension))
					{
						result = folder + "\\" + text + "." + extension;
						return result;
					}
					string found = ResolveCachedFile(folder, text + " [*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
					title = text;
				}
				// Taken when MediaHelper.d changes the title. The " v*" pattern built from the
				// changed form is tried first, and the " (*" pattern built from the unchanged
				// title is tried second.
				if (TextCompare.a(MediaHelper.d(title), title, false) != 0)
				{
					string text = StringHelper.ay(MediaHelper.d(title));
					string found = ResolveCachedFile(folder, text + " v*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
					}
					else
					{
						text = StringHelper.ay(title);
						found = ResolveCachedFile(folder, text + " (*." + extension);
						if (TextCompare.a(found, "", false) != 0)
						{
							result = found;
						}
						else
						{
							// An empty string is the "not found" result that callers receive from
							// this method.
							result = "";
						}
					}
				}
				else
				{
					string text = StringHelper.ay(title);
					string found = ResolveCachedFile(folder, text + " (*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
					}
					else
					{
						result = "";
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Follows the same chain as FindExistingFile but skips every FileExistsInCache exact-name
		/// check, so every attempt is a pattern passed to ResolveFileByTitle. It returns "" when
		/// nothing matches.
		/// </summary>
		public static string FindExistingFileNoCache(string folder, string title, string extension)
		{
			string result;
			if (StringHelper.af(title, "(") > 1)
			{
				string baseTitle = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(title, "(") - 1)));
				string found = ResolveFileByTitle(folder, baseTitle + " (*." + extension);
				if (TextCompare.a(found, "", false) != 0)
				{
					result = found;
					return result;
				}
				title = baseTitle;
			}
			if (StringHelper.af(title, "[") > 1)
			{
				string text = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(title, "[") - 1)));
				string found = ResolveFileByTitle(folder, text + " [*." + extension);
				if (TextCompare.a(found, "", false) != 0)
				{
					result = found;
					return result;
				}
				title = text;
			}
			if (TextCompare.a(MediaHelper.d(title), title, false) != 0)
			{
				string text = StringHelper.ay(MediaHelper.d(title));
				string found = ResolveFileByTitle(folder, text + " v*." + extension);
				if (TextCompare.a(found, "", false) != 0)
				{
					result = found;
				}
				else
				{
					text = StringHelper.ay(title);
					found = ResolveFileByTitle(folder, text + " (*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
					}
					else
					{
						result = "";
					}
				}
			}
			else
			{
				string text = StringHelper.ay(title);
				string found = ResolveFileByTitle(folder, text + " (*." + extension);
				if (TextCompare.a(found, "", false) != 0)
				{
					result = found;
				}
				else
				{
					result = "";
				}
			}
			return result;
		}

		/// <summary>
		/// Builds a list of title variants and returns the first match across them. The list always
		/// starts with the title as given. The "the " case adds the ao(title, 5) form and that form
		/// with the ", the" suffix. The ", the" case (by then "? the", as commas are made "?"
		/// wildcards) adds the "The " form and the bare form.
		/// </summary>
		public static string ResolveArticleFile(string folder, string title, string extension)
		{
			// Colons, commas and hyphens all become "?" before any variant is built. This is why
			// the comma form is tested as "? the" below.
			title = StringHelper.ar(title, ":", "?");
			title = StringHelper.ar(title, ",", "?");
			title = StringHelper.ar(title, "-", "?");
			ArrayList arrayList = new ArrayList();
			arrayList.Add(title);
			string result;
			if (StringHelper.af(StringHelper.aj(title), "the ") == 1)
			{
				arrayList.Add(StringHelper.ao(title, 5));
				arrayList.Add(StringHelper.ao(title, 5) + ", the");
			}
			else if (StringHelper.af(StringHelper.aj(title), "? the") > 1)
			{
				// Keeps the text before the "? the" position found in the aj form; a title ending
				// in ", the" thus yields the bare form and the "The " form.
				string text2 = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(StringHelper.aj(title), "? the") - 1)));
				arrayList.Add("The " + text2);
				arrayList.Add(text2);
			}
			// Each variant goes through the full '(', '[' and MediaHelper.d chain. Unlike
			// FindExistingFile, a miss in the last branch falls through to the next variant
			// instead of returning "".
			foreach (object item in arrayList)
			{
				title = gh.a(item);
				if (StringHelper.af(title, "(") > 1)
				{
					string baseTitle = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(title, "(") - 1)));
					string found = ResolveCachedFile(folder, baseTitle + " (*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
					title = baseTitle;
				}
				if (StringHelper.af(title, "[") > 1)
				{
					string text = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(title, "[") - 1)));
					string found = ResolveCachedFile(folder, text + " [*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
					title = text;
				}
				if (TextCompare.a(MediaHelper.d(title), title, false) != 0)
				{
					string text = StringHelper.ay(MediaHelper.d(title));
					string found = ResolveCachedFile(folder, text + " v*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
					text = StringHelper.ay(title);
					found = ResolveCachedFile(folder, text + " (*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
				}
				else
				{
					string text = StringHelper.ay(title);
					string found = ResolveCachedFile(folder, text + " (*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
				}
			}
			// When no variant matches, the method returns a built path rather than "". The path
			// uses the last variant after its '(' and '[' cuts, and still holds the '?'
			// replacements.
			result = folder + "\\" + title + "." + extension;
			return result;
		}

		/// <summary>
		/// Matches ResolveArticleFile step for step, but every pattern goes to ResolveFileAlternate
		/// instead of ResolveCachedFile.
		/// </summary>
		public static string ResolveArticleFileUncached(string folder, string title, string extension)
		{
			title = StringHelper.ar(title, ":", "?");
			title = StringHelper.ar(title, ",", "?");
			title = StringHelper.ar(title, "-", "?");
			ArrayList arrayList = new ArrayList();
			arrayList.Add(title);
			string result;
			if (StringHelper.af(StringHelper.aj(title), "the ") == 1)
			{
				arrayList.Add(StringHelper.ao(title, 5));
				arrayList.Add(StringHelper.ao(title, 5) + ", the");
			}
			else if (StringHelper.af(StringHelper.aj(title), "? the") > 1)
			{
				string text2 = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(StringHelper.aj(title), "? the") - 1)));
				arrayList.Add("The " + text2);
				arrayList.Add(text2);
			}
			foreach (object item in arrayList)
			{
				title = gh.a(item);
				if (StringHelper.af(title, "(") > 1)
				{
					string baseTitle = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(title, "(") - 1)));
					string found = ResolveFileAlternate(folder, baseTitle + " (*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
					title = baseTitle;
				}
				if (StringHelper.af(title, "[") > 1)
				{
					string text = StringHelper.ay(StringHelper.ap(title, 1, checked(StringHelper.af(title, "[") - 1)));
					string found = ResolveFileAlternate(folder, text + " [*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
					title = text;
				}
				if (TextCompare.a(MediaHelper.d(title), title, false) != 0)
				{
					string text = StringHelper.ay(MediaHelper.d(title));
					string found = ResolveFileAlternate(folder, text + " v*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
					text = StringHelper.ay(title);
					found = ResolveFileAlternate(folder, text + " (*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
				}
				else
				{
					string text = StringHelper.ay(title);
					string found = ResolveFileAlternate(folder, text + " (*." + extension);
					if (TextCompare.a(found, "", false) != 0)
					{
						result = found;
						return result;
					}
				}
			}
			result = folder + "\\" + title + "." + extension;
			return result;
		}

		public static bool FileExistsInCache(string path)
		{
			// fullPath keeps the original casing after the separator swap, because the folder scan
			// below uses fullPath while lookups use the lower-cased copy.
			path = StringHelper.ar(path, "\\", FileCache.bqd);
			bool result;
			string fullPath = path;
			// When IsCancelled is set, this whole cache group is emptied on the next call and the
			// flag is cleared, so every folder is listed again.
			if (IsCancelled)
			{
				blz.Clear();
				blx.Clear();
				be = "";
				bf = -2;
				bnp.Clear();
				ActiveScanCount = -1;
				bnq = new string[0];
				bnr = new string[0];
				bd = new int[0];
				IsCancelled = false;
			}
			// Paths with fewer than 3 characters or more than 255 are rejected without touching
			// the cache.
			if (StringHelper.ai(path) < 3)
			{
				result = false;
			}
			else if (StringHelper.ai(path) > 255)
			{
				result = false;
			}
			else if (TextCompare.a(StringHelper.aq(path, 1, 2), "\\\\", false) != 0 && TextCompare.a(StringHelper.aq(path, 2, 1), ":", false) != 0 && !((MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), FileCache.bqd, false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), "/", false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(StringHelper.aj(path), 1, 1), "j", false) == 0)))
			{
				// The path is rejected unless one of these holds: TextCompare.a gives 0 for the
				// leading "\\\\" test or for the ':' test on character 2, or one of the three
				// tests gated by MediaHelper.f() passes.
				result = false;
			}
			else if (path.Contains("|") || path.Contains("?") || StringHelper.ag(path, ":") > 4 || path.Contains("\""))
			{
				// Paths containing '|', '?', or '"' are rejected, as are paths where ag reports
				// more than 4 ':' characters. '*' is not screened here.
				result = false;
			}
			else
			{
				// Lower-casing makes both the folder keys and the file-name keys independent of
				// case.
				path = path.ToLower();
				string folderKey;
				try
				{
					// If GetDirectoryName throws, for example on malformed input, the method
					// answers false instead of letting the exception escape.
					folderKey = StringHelper.aj(System.IO.Path.GetDirectoryName(path));
				}
				catch
				{
					result = false;
					return result;
				}
				// A repeat of the last folder reuses bf and skips the binary search. Otherwise
				// BinarySearch on the sorted bnq returns a negative value when the "folder|" key
				// is absent.
				int index = (TextCompare.a(folderKey, be, false) == 0) ? bf : Array.BinarySearch(bnq, folderKey + "|");
				path = System.IO.Path.GetFileName(path);
				if (index > -1)
				{
					bf = index;
					be = folderKey;
					// These name checks apply only to folders that are already cached. On the scan
					// branch, the answer comes straight from the new dictionary.
					if (StringHelper.af(path, ".") <= 0 || TextCompare.a(path, "", false) == 0)
					{
						result = false;
					}
					else if (TextCompare.a(StringHelper.aq(path, 1, 1), ".", false) == 0)
					{
						result = false;
					}
					else
					{
						// bd converts the position of a key in the sorted bnq into the position
						// where that folder's dictionary was appended to blx.
						index = bd[index];
						result = ((Dictionary<string, int>)blx[index]).TryGetValue(path, out _);
					}
				}
				else
				{
					// The remembered folder is cleared so the shortcut cannot point at a stale
					// index after the arrays are rebuilt below.
					be = "";
					bf = -2;
					// Folder keys containing "http" are never listed and are not cached.
					if (StringHelper.af(folderKey, "http") > 0)
					{
						result = false;
					}
					else
					{
						string[] files;
						string folder = System.IO.Path.GetDirectoryName(fullPath);
						// If CheckUncPathAccessible returns false, an empty listing is still
						// cached. Later lookups in that folder then answer false until the cache
						// is reset or evicts the entry.
						if (CheckUncPathAccessible(ref folder))
						{
							files = FileCache.a(System.IO.Path.GetDirectoryName(fullPath), "*.*");
							int last = StringHelper.bj(files);
							for (int i = 0; i <= last; i++)
							{
								// Only the lower-cased name part is kept, so each entry matches
								// the form of the path being looked up.
								files[i] = System.IO.Path.GetFileName(files[i].ToLower());
							}
							if (StringHelper.bj(files) > 0)
							{
								Array.Sort(files);
							}
						}
						else
						{
							files = new string[0];
						}
						ActiveScanCount = -1;
						// Eviction starts once 551 folders are cached. The oldest entry (index 0)
						// is removed from the three parallel lists before the new folder is added,
						// so the count stays at 551.
						if (bnp.Count > 550)
						{
							blz.RemoveAt(0);
							bnp.RemoveAt(0);
							blx.RemoveAt(0);
							ActiveScanCount = -1;
							be = "";
						}
						// Only the keys matter, since lookups use TryGetValue and discard the
						// stored 6. Dictionary.Add throws if the same key is added twice.
						Dictionary<string, int> dictionary = new Dictionary<string, int>();
						foreach (string key in files)
						{
							dictionary.Add(key, 6);
						}
						blx.Add(dictionary);
						blz.Add(files);
						bnp.Add(folderKey + "|");
						// Both sorted arrays and the index map are rebuilt from bnp on every new
						// folder, so each miss costs time in proportion to the number of cached
						// folders.
						bnq = (string[])bnp.ToArray(typeof(string));
						bnr = new string[checked(StringHelper.bj(bnq) + 1)];
						int last3 = StringHelper.bj(bnq);
						for (int j = 0; j <= last3; j++)
						{
							// Tags each key with its insertion index j, written after v(0) as "00"
							// + j; for j = 3 the tail is "003".
							bnr[j] = bnq[j] + StringHelper.v(0) + "00" + j.ToString();
						}
						Array.Sort(bnq);
						Array.Sort(bnr);
						bd = new int[checked(StringHelper.bj(bnq) + 1)];
						bly = (CacheEntry[])gg.a(bly, new CacheEntry[bnp.Count]);
						bly[bnp.Count - 1].Files = (string[])blz[bnp.Count - 1];
						int last4 = StringHelper.bj(bnq);
						for (int k = 0; k <= last4; k++)
						{
							// Reads element [1] of av(bnr[k], v(0)). For a tail of "003",
							// int.Parse gives 3, so bd[k] = 3 and blx[3] holds that folder's
							// dictionary.
							bd[k] = int.Parse(StringHelper.av(bnr[k], StringHelper.v(0))[1]);
						}
						// The freshly built dictionary answers this call directly, with no second
						// search.
						result = dictionary.TryGetValue(path, out _);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Has the same structure as FileExistsInCache but uses the bm* cache group with a limit of
		/// 851 folders. It also keeps a one-entry memo in ca and cb: a repeat of the previous path
		/// returns cb before any other work.
		/// </summary>
		public static bool CachedFileExists(string path)
		{
			path = StringHelper.ar(path, "\\", FileCache.bqd);
			bool result;
			if (TextCompare.a(ca, path, false) == 0)
			{
				result = cb;
			}
			else
			{
				// ca is set before any checks, so every exit path below must store its answer in
				// cb for the memo to stay accurate.
				ca = path;
				string fullPath = path;
				// When HasPendingRefresh is set, this cache group is emptied on the next call that
				// is not served by the memo, and the flag is cleared. The ca/cb memo itself is not
				// reset.
				if (HasPendingRefresh)
				{
					bme = "";
					bmg = -2;
					bmb.Clear();
					bmj.Clear();
					bmc.Clear();
					ActiveScanCount = -1;
					bmf = new string[0];
					bmh = new string[0];
					bmi = new int[0];
					HasPendingRefresh = false;
				}
				if (StringHelper.ai(path) < 3)
				{
					cb = false;
					result = false;
				}
				else if (StringHelper.ai(path) > 255)
				{
					cb = false;
					result = false;
				}
				else if (TextCompare.a(StringHelper.aq(path, 1, 2), "\\\\", false) != 0 && TextCompare.a(StringHelper.aq(path, 2, 1), ":", false) != 0 && !((MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), FileCache.bqd, false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), "/", false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(StringHelper.aj(path), 1, 1), "j", false) == 0)))
				{
					cb = false;
					result = false;
				}
				else if (path.Contains("|") || path.Contains("*") || path.Contains("?") || StringHelper.ag(path, ":") > 4 || path.Contains("\""))
				{
					// This check also rejects '*', which the other existence checks allow through.
					cb = false;
					result = false;
				}
				else
				{
					path = path.ToLower();
					// Paths with "http:" or "https:" are turned away before any folder work. The
					// other checks instead test the folder key for "http".
					if (StringHelper.aj(path).Contains("http:"))
					{
						cb = false;
						result = false;
					}
					else if (StringHelper.aj(path).Contains("https:"))
					{
						cb = false;
						result = false;
					}
					else
					{
						string folderKey;
						try
						{
							folderKey = StringHelper.aj(System.IO.Path.GetDirectoryName(path));
						}
						catch
						{
							cb = false;
							result = false;
							return result;
						}
						// Uses the same last-folder shortcut as FileExistsInCache, but through bme
						// and bmg.
						int index = (TextCompare.a(folderKey, bme, false) == 0) ? bmg : Array.BinarySearch(bmf, folderKey + "|");
						path = System.IO.Path.GetFileName(path);
						// Here the name checks run before the cache lookup, so names without a '.'
						// and names starting with '.' are refused in both branches.
						if (StringHelper.af(path, ".") <= 0 || TextCompare.a(path, "", false) == 0)
						{
							cb = false;
							result = false;
						}
						else if (TextCompare.a(StringHelper.aq(path, 1, 1), ".", false) == 0)
						{
							cb = false;
							result = false;
						}
						else
						{
							if (index > -1)
							{
								bmg = index;
								bme = folderKey;
								index = bmi[index];
								cb = ((Dictionary<string, int>)bmc[index]).TryGetValue(path, out _);
								result = cb;
							}
							else
							{
								bme = "";
								bmg = -2;
								string[] files;
								string folder = System.IO.Path.GetDirectoryName(fullPath);
								if (CheckUncPathAccessible(ref folder))
								{
									files = FileCache.a(System.IO.Path.GetDirectoryName(fullPath), "*.*");
									int last = StringHelper.bj(files);
									for (int i = 0; i <= last; i++)
									{
										files[i] = System.IO.Path.GetFileName(files[i].ToLower());
									}
									if (StringHelper.bj(files) > 0)
									{
										Array.Sort(files);
									}
								}
								else
								{
									files = new string[0];
								}
								ActiveScanCount = -1;
								// A 852nd folder causes the oldest entry to be removed first, so
								// this group holds at most 851 folders.
								if (bmj.Count > 850)
								{
									bmc.RemoveAt(0);
									bmb.RemoveAt(0);
									bmj.RemoveAt(0);
									bme = "";
									ActiveScanCount = -1;
								}
								Dictionary<string, int> dictionary = new Dictionary<string, int>();
								foreach (string key in files)
								{
									dictionary.Add(key, 6);
								}
								bmc.Add(dictionary);
								bmb.Add(files);
								bmj.Add(folderKey + "|");
								bmf = (string[])bmj.ToArray(typeof(string));
								bmh = new string[checked(StringHelper.bj(bmf) + 1)];
								int last3 = StringHelper.bj(bmf);
								for (int j = 0; j <= last3; j++)
								{
									bmh[j] = bmf[j] + StringHelper.v(0) + "00" + j.ToString();
								}
								Array.Sort(bmf);
								Array.Sort(bmh);
								bmi = new int[checked(StringHelper.bj(bmf) + 1)];
								bmd = (CacheEntry[])gg.a(bmd, new CacheEntry[bmj.Count]);
								bmd[bmj.Count - 1].Files = (string[])bmb[bmj.Count - 1];
								int last4 = StringHelper.bj(bmf);
								for (int k = 0; k <= last4; k++)
								{
									bmi[k] = int.Parse(StringHelper.av(bmh[k], StringHelper.v(0))[1]);
								}
								// The answer is stored in cb along with result, to keep the memo
								// in step with ca.
								cb = dictionary.TryGetValue(path, out _);
								result = cb;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Uses the bmt/bmu/bmz group with no last-folder shortcut, so every call binary-searches
		/// bmw. The dot-name checks run before both the lookup and the scan.
		/// </summary>
		public static bool DirectoryHasEntry(string path)
		{
			path = StringHelper.ar(path, "\\", FileCache.bqd);
			bool result;
			string fullPath = path;
			// When IsConnected is set, this cache group is cleared on the next call and the flag
			// is reset.
			if (IsConnected)
			{
				bmt.Clear();
				bmz.Clear();
				bmu.Clear();
				ActiveScanCount = -1;
				bmw = new string[0];
				bmx = new string[0];
				bmy = new int[0];
				IsConnected = false;
			}
			if (StringHelper.ai(path) < 3)
			{
				result = false;
			}
			else if (StringHelper.ai(path) > 255)
			{
				result = false;
			}
			else if (TextCompare.a(StringHelper.aq(path, 1, 2), "\\\\", false) != 0 && TextCompare.a(StringHelper.aq(path, 2, 1), ":", false) != 0 && !((MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), FileCache.bqd, false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), "/", false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(StringHelper.aj(path), 1, 1), "j", false) == 0)))
			{
				result = false;
			}
			else if (path.Contains("|") || path.Contains("?") || StringHelper.ag(path, ":") > 4 || path.Contains("\""))
			{
				result = false;
			}
			else
			{
				path = path.ToLower();
				string folderKey;
				try
				{
					folderKey = StringHelper.aj(System.IO.Path.GetDirectoryName(path));
				}
				catch
				{
					result = false;
					return result;
				}
				// Has no be-style memo, so the search runs even when the same folder is asked
				// twice in a row.
				int index = Array.BinarySearch(bmw, folderKey + "|");
				path = System.IO.Path.GetFileName(path);
				if (StringHelper.af(path, ".") <= 0 || TextCompare.a(path, "", false) == 0)
				{
					result = false;
				}
				else if (TextCompare.a(StringHelper.aq(path, 1, 1), ".", false) == 0)
				{
					result = false;
				}
				else
				{
					// The "http" test comes after the cache lookup, so it only stops new folders
					// from being listed.
					if (index > -1)
					{
						index = bmy[index];
						result = ((Dictionary<string, int>)bmu[index]).TryGetValue(path, out _);
					}
					else if (StringHelper.af(folderKey, "http") > 0)
					{
						result = false;
					}
					else
					{
						string[] files;
						string folder = System.IO.Path.GetDirectoryName(fullPath);
						if (CheckUncPathAccessible(ref folder))
						{
							files = FileCache.a(System.IO.Path.GetDirectoryName(fullPath), "*.*");
							int last = StringHelper.bj(files);
							for (int i = 0; i <= last; i++)
							{
								files[i] = System.IO.Path.GetFileName(files[i].ToLower());
							}
							if (StringHelper.bj(files) > 0)
							{
								Array.Sort(files);
							}
						}
						else
						{
							files = new string[0];
						}
						ActiveScanCount = -1;
						// Eviction starts when this group exceeds 450 folders, which caps it at
						// 451 after the add.
						if (bmz.Count > 450)
						{
							bmu.RemoveAt(0);
							bmt.RemoveAt(0);
							bmz.RemoveAt(0);
							ActiveScanCount = -1;
						}
						Dictionary<string, int> dictionary = new Dictionary<string, int>();
						foreach (string key in files)
						{
							dictionary.Add(key, 6);
						}
						bmu.Add(dictionary);
						bmt.Add(files);
						bmz.Add(folderKey + "|");
						bmw = (string[])bmz.ToArray(typeof(string));
						bmx = new string[checked(StringHelper.bj(bmw) + 1)];
						int last3 = StringHelper.bj(bmw);
						for (int j = 0; j <= last3; j++)
						{
							bmx[j] = bmw[j] + StringHelper.v(0) + "00" + j.ToString();
						}
						Array.Sort(bmw);
						Array.Sort(bmx);
						bmy = new int[checked(StringHelper.bj(bmw) + 1)];
						bmv = (CacheEntry[])gg.a(bmv, new CacheEntry[bmz.Count]);
						bmv[bmz.Count - 1].Files = (string[])bmt[bmz.Count - 1];
						int last4 = StringHelper.bj(bmw);
						for (int k = 0; k <= last4; k++)
						{
							bmy[k] = int.Parse(StringHelper.av(bmx[k], StringHelper.v(0))[1]);
						}
						result = dictionary.TryGetValue(path, out _);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Has the same steps and the same 451-folder cap as DirectoryHasEntry, but keeps its state
		/// in the bml/bmm/bmr fields.
		/// </summary>
		public static bool FileExistsInFolderCache(string path)
		{
			path = StringHelper.ar(path, "\\", FileCache.bqd);
			bool result;
			string fullPath = path;
			// When ShowHiddenShares is set, it acts as this group's reset flag and is cleared
			// after the lists are emptied.
			if (ShowHiddenShares)
			{
				bml.Clear();
				bmr.Clear();
				bmm.Clear();
				ActiveScanCount = -1;
				bmo = new string[0];
				bmp = new string[0];
				bmq = new int[0];
				ShowHiddenShares = false;
			}
			if (StringHelper.ai(path) < 3)
			{
				result = false;
			}
			else if (StringHelper.ai(path) > 255)
			{
				result = false;
			}
			else if (TextCompare.a(StringHelper.aq(path, 1, 2), "\\\\", false) != 0 && TextCompare.a(StringHelper.aq(path, 2, 1), ":", false) != 0 && !((MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), FileCache.bqd, false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), "/", false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(StringHelper.aj(path), 1, 1), "j", false) == 0)))
			{
				result = false;
			}
			else if (path.Contains("|") || path.Contains("?") || StringHelper.ag(path, ":") > 4 || path.Contains("\""))
			{
				result = false;
			}
			else
			{
				path = path.ToLower();
				string folderKey;
				try
				{
					folderKey = StringHelper.aj(System.IO.Path.GetDirectoryName(path));
				}
				catch
				{
					result = false;
					return result;
				}
				// BinarySearch returns a negative value when the key is missing from bmo. The key
				// carries a "|" suffix to match the form stored in bmr.
				int index = Array.BinarySearch(bmo, folderKey + "|");
				path = System.IO.Path.GetFileName(path);
				if (StringHelper.af(path, ".") <= 0 || TextCompare.a(path, "", false) == 0)
				{
					result = false;
				}
				else if (TextCompare.a(StringHelper.aq(path, 1, 1), ".", false) == 0)
				{
					result = false;
				}
				else
				{
					if (index > -1)
					{
						index = bmq[index];
						result = ((Dictionary<string, int>)bmm[index]).TryGetValue(path, out _);
					}
					else if (StringHelper.af(folderKey, "http") > 0)
					{
						result = false;
					}
					else
					{
						string[] files;
						string folder = System.IO.Path.GetDirectoryName(fullPath);
						if (CheckUncPathAccessible(ref folder))
						{
							files = FileCache.a(System.IO.Path.GetDirectoryName(fullPath), "*.*");
							int last = StringHelper.bj(files);
							for (int i = 0; i <= last; i++)
							{
								files[i] = System.IO.Path.GetFileName(files[i].ToLower());
							}
							if (StringHelper.bj(files) > 0)
							{
								Array.Sort(files);
							}
						}
						else
						{
							files = new string[0];
						}
						ActiveScanCount = -1;
						// Removal at index 0 drops the oldest folder from all three parallel
						// lists. This keeps their positions aligned with the indexes stored in
						// bmq.
						if (bmr.Count > 450)
						{
							bmm.RemoveAt(0);
							bml.RemoveAt(0);
							bmr.RemoveAt(0);
							ActiveScanCount = -1;
						}
						Dictionary<string, int> dictionary = new Dictionary<string, int>();
						foreach (string key in files)
						{
							dictionary.Add(key, 6);
						}
						bmm.Add(dictionary);
						bml.Add(files);
						bmr.Add(folderKey + "|");
						bmo = (string[])bmr.ToArray(typeof(string));
						bmp = new string[checked(StringHelper.bj(bmo) + 1)];
						int last3 = StringHelper.bj(bmo);
						for (int j = 0; j <= last3; j++)
						{
							bmp[j] = bmo[j] + StringHelper.v(0) + "00" + j.ToString();
						}
						Array.Sort(bmo);
						Array.Sort(bmp);
						bmq = new int[checked(StringHelper.bj(bmo) + 1)];
						bmn = (CacheEntry[])gg.a(bmn, new CacheEntry[bmr.Count]);
						bmn[bmr.Count - 1].Files = (string[])bml[bmr.Count - 1];
						int last4 = StringHelper.bj(bmo);
						for (int k = 0; k <= last4; k++)
						{
							bmq[k] = int.Parse(StringHelper.av(bmp[k], StringHelper.v(0))[1]);
						}
						// The dictionary was built before this lookup, so even a folder that could
						// not be listed answers false instead of throwing.
						result = dictionary.TryGetValue(path, out _);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Caches names without extensions, but looks up the query's full file name. A query ending
		/// in "cover" matches "cover.jpg", while a query ending in "cover.jpg" only matches a file
		/// such as "cover.jpg.png".
		/// </summary>
		public static bool FileStemExistsInCache(string path)
		{
			path = StringHelper.ar(path, "\\", FileCache.bqd);
			bool result;
			string fullPath = path;
			// When IsInitialized is set, this cache group is emptied on the next call and the flag
			// is cleared.
			if (IsInitialized)
			{
				bni.Clear();
				bno.Clear();
				bnj.Clear();
				ActiveScanCount = -1;
				bnl = new string[0];
				bnm = new string[0];
				bnn = new int[0];
				IsInitialized = false;
			}
			if (StringHelper.ai(path) < 3)
			{
				result = false;
			}
			else if (StringHelper.ai(path) > 255)
			{
				result = false;
			}
			else if (TextCompare.a(StringHelper.aq(path, 1, 2), "\\\\", false) != 0 && TextCompare.a(StringHelper.aq(path, 2, 1), ":", false) != 0 && !((MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), FileCache.bqd, false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(path, 1, 1), "/", false) == 0) | (MediaHelper.f() & TextCompare.a(StringHelper.aq(StringHelper.aj(path), 1, 1), "j", false) == 0)))
			{
				result = false;
			}
			else if (path.Contains("|") || path.Contains("?") || StringHelper.ag(path, ":") > 4 || path.Contains("\""))
			{
				result = false;
			}
			else
			{
				path = path.ToLower();
				string folderKey;
				try
				{
					folderKey = StringHelper.aj(System.IO.Path.GetDirectoryName(path));
				}
				catch
				{
					result = false;
					return result;
				}
				int index = Array.BinarySearch(bnl, folderKey + "|");
				// Unlike the other checks, there is no test for a '.' or a leading '.', because
				// extensionless queries are the expected input here.
				path = System.IO.Path.GetFileName(path);
				// A cached folder answers at once. An uncached folder whose key contains "http"
				// returns false without being listed.
				if (index > -1)
				{
					index = bnn[index];
					result = ((Dictionary<string, int>)bnj[index]).TryGetValue(path, out _);
					return result;
				}
				if (StringHelper.af(folderKey, "http") > 0)
				{
					result = false;
					return result;
				}
				string[] files;
				string folder = System.IO.Path.GetDirectoryName(fullPath);
				if (CheckUncPathAccessible(ref folder))
				{
					files = FileCache.a(System.IO.Path.GetDirectoryName(fullPath), "*.*");
					int last = StringHelper.bj(files);
					for (int i = 0; i <= last; i++)
					{
						// Stripping extensions can produce repeated keys, for example "a.jpg" and
						// "a.png" both become "a".
						files[i] = System.IO.Path.GetFileNameWithoutExtension(files[i].ToLower());
					}
					if (StringHelper.bj(files) > 0)
					{
						Array.Sort(files);
					}
				}
				else
				{
					files = new string[0];
				}
				ActiveScanCount = -1;
				if (bno.Count > 450)
				{
					bnj.RemoveAt(0);
					bni.RemoveAt(0);
					bno.RemoveAt(0);
					ActiveScanCount = -1;
				}
				Dictionary<string, int> dictionary = new Dictionary<string, int>();
				// Each stem is compared with the previous one through TextCompare.a, and is added
				// only when the result is non-zero. Sorting places repeated stems next to each
				// other, and Dictionary.Add would throw on a repeated key.
				string text2 = "";
				foreach (string item in files)
				{
					if (TextCompare.a(text2, item, false) != 0)
					{
						dictionary.Add(item, 6);
					}
					text2 = item;
				}
				bnj.Add(dictionary);
				bni.Add(files);
				bno.Add(folderKey + "|");
				bnl = (string[])bno.ToArray(typeof(string));
				bnm = new string[checked(StringHelper.bj(bnl) + 1)];
				int last3 = StringHelper.bj(bnl);
				for (int j = 0; j <= last3; j++)
				{
					bnm[j] = bnl[j] + StringHelper.v(0) + "00" + j.ToString();
				}
				Array.Sort(bnl);
				Array.Sort(bnm);
				bnn = new int[checked(StringHelper.bj(bnl) + 1)];
				bnk = (CacheEntry[])gg.a(bnk, new CacheEntry[bno.Count]);
				bnk[bno.Count - 1].Files = (string[])bni[bno.Count - 1];
				int last4 = StringHelper.bj(bnl);
				for (int k = 0; k <= last4; k++)
				{
					bnn[k] = int.Parse(StringHelper.av(bnm[k], StringHelper.v(0))[1]);
				}
				// Looks up the full file name of the query among the stored stems.
				result = dictionary.TryGetValue(path, out _);
			}
			return result;
		}
	}
