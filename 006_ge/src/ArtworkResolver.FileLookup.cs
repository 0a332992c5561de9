/*
 * Finds a file inside a directory through per-directory caches of sorted, lowercased listings, and
 * also holds path checks, file-type tests, recursive listing and archive extraction helpers.
 * ResolveCachedFile and ResolveFileByTitle share one cache: PathKeys, DirectoryListings,
 * DirectoryCaches, RecentPaths, RecentFiles, ItemOrder and CacheEntries. That cache holds up to
 * 451 directories, while ResolveFileAlternate keeps a separate Alt* cache of up to 851. Each call
 * looks up the directory key by binary search in a sorted key array. A hit scans the stored
 * listing; a miss lists the folder, appends it, evicts the oldest entry past the cap and rebuilds
 * the sorted arrays and index map. Setting IsCancelled or HasPendingRefresh makes the next call of
 * the matching resolver empty its cache first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

#pragma warning disable 162, 164, 168, 219, 414

internal sealed partial class ArtworkResolver
{
    /// <summary>
    /// Returns directory plus "\\" plus the first cached name for which StringHelper.k(name,
    /// fileName) is true. It returns "" when nothing matches, when the directory failed the
    /// reachability check, or when fileName ends up empty. The directory part of the result is the
    /// lowercased, StringHelper.aj-processed form, not the caller's spelling. A null directory
    /// throws NullReferenceException at ToLower.
    /// </summary>
    public static string ResolveCachedFile(string directory, string fileName)
    {
        checked
        {
            string result;
            // A pending IsCancelled empties the shared cache before anything else. With
            // RecentPaths reset to an empty array, Array.BinarySearch returns -1, so the folder is
            // always listed again on this call.
            if (ArtworkResolver.IsCancelled)
            {
                ArtworkResolver.CurrentPath = "";
                ArtworkResolver.LastCacheIndex = -2;
                ArtworkResolver.DirectoryListings.Clear();
                ArtworkResolver.DirectoryCaches.Clear();
                ArtworkResolver.PathKeys.Clear();
                ArtworkResolver.ActiveScanCount = -1;
                ArtworkResolver.RecentPaths = new string[0];
                ArtworkResolver.RecentFiles = new string[0];
                ArtworkResolver.ItemOrder = new int[0];
                ArtworkResolver.IsCancelled = false;
            }
            // Appending a dummy file name and taking its directory lowercases the folder and drops
            // a trailing separator: "C:\Games\" and "C:\Games" both give "c:\games". directoryPath
            // keeps this form for the reachability check. directory also gets StringHelper.aj and
            // serves as both the cache key and the prefix of the returned path.
            string directoryPath = Path.GetDirectoryName(directory.ToLower() + "\\test.test");
            directory = StringHelper.aj(Path.GetDirectoryName(directory.ToLower() + "\\test.test"));
            // Keys carry a trailing "|" and RecentPaths is kept sorted, which Array.BinarySearch
            // requires. The search gives a non-negative position on a hit and a negative number
            // otherwise.
            int index = Array.BinarySearch<string>(ArtworkResolver.RecentPaths, directory + "|");
            if (index > -1)
            {
                // A position in sorted RecentPaths is not the slot where the listing lives;
                // ItemOrder maps it to the insertion slot used by CacheEntries.
                index = ArtworkResolver.ItemOrder[index];
                string[] files = ArtworkResolver.CacheEntries[index].Files;
                ArtworkResolver.ActiveScanCount = index;
                // fileName goes through the same nested StringHelper.ar calls with the |LS| and
                // |RS| markers, then StringHelper.aj, on both the hit and miss paths and in
                // ResolveFileAlternate. All of them therefore compare against a name prepared the
                // same way. If TextCompare.a then reports it equal to "", the method returns ""
                // without scanning.
                fileName = StringHelper.aj(StringHelper.ar(StringHelper.ar(StringHelper.ar(StringHelper.ar(fileName, "[", "|LS|[|RS|"), "]", "|LS|]|RS|"), "|LS|", "["), "|RS|", "]"));
                if (TextCompare.a(fileName, "", false) == 0)
                {
                    result = "";
                    return result;
                }
                string[] cachedFiles = files;
                for (int i = 0; i < cachedFiles.Length; i++)
                {
                    string candidate = cachedFiles[i];
                    // Listings are stored sorted, so when several names satisfy StringHelper.k,
                    // the first in sorted order wins.
                    if (StringHelper.k(candidate, fileName))
                    {
                        result = directory + "\\" + candidate;
                        return result;
                    }
                }
                result = "";
                return result;
            }
            string[] listing;
            // Only a folder that passes CheckUncPathAccessible is listed; otherwise an empty
            // listing is cached under its key. Later calls for that folder then hit the cache and
            // return "" without checking the folder again, until the entry is evicted or
            // IsCancelled is set.
            if (ArtworkResolver.CheckUncPathAccessible(ref directoryPath))
            {
                listing = FileCache.a(directory, "*.*");
                int lastListingIndex = StringHelper.bj(listing);
                for (int j = 0; j <= lastListingIndex; j++)
                {
                    // Each listed entry is cut down to its lowercased file name, so the stored
                    // names carry no folder part and sort by name alone.
                    listing[j] = Path.GetFileName(listing[j].ToLower());
                }
                if (StringHelper.bj(listing) > 0)
                {
                    Array.Sort<string>(listing);
                }
            }
            else
            {
                listing = new string[0];
            }
            ArtworkResolver.ActiveScanCount = -1;
            // Once more than 450 keys exist, position 0 of the parallel lists (the oldest) is
            // dropped before adding. The cache therefore levels off at 451 directories: 451 drops
            // to 450, then the add makes 451 again. All three lists must drop the same position to
            // stay aligned.
            if (ArtworkResolver.PathKeys.Count > 450)
            {
                ArtworkResolver.ActiveScanCount = -1;
                ArtworkResolver.DirectoryCaches.RemoveAt(0);
                ArtworkResolver.DirectoryListings.RemoveAt(0);
                ArtworkResolver.PathKeys.RemoveAt(0);
            }
            ArtworkResolver.DirectoryListings.Add(listing);
            ArtworkResolver.PathKeys.Add(directory + "|");
            // Dictionary.Add throws ArgumentException on a repeated key, so this step needs the
            // lowercased names in the listing to be distinct. Every entry gets the same value, 6.
            Dictionary<string, int> lookup = new Dictionary<string, int>();
            string[] names = listing;
            for (int k = 0; k < names.Length; k++)
            {
                string key = names[k];
                lookup.Add(key, 6);
            }
            ArtworkResolver.DirectoryCaches.Add(lookup);
            // The lookup arrays are rebuilt from scratch on every miss. RecentPaths becomes a
            // sorted copy of PathKeys, and RecentFiles tags each key with its insertion index so
            // the slot can be recovered after sorting.
            ArtworkResolver.RecentPaths = (string[])ArtworkResolver.PathKeys.ToArray(typeof(string));
            ArtworkResolver.RecentFiles = new string[StringHelper.bj(ArtworkResolver.RecentPaths) + 1];
            int lastPathIndex = StringHelper.bj(ArtworkResolver.RecentPaths);
            for (int l = 0; l <= lastPathIndex; l++)
            {
                // Each entry is the key, the StringHelper.v(0) separator, then "00" and the
                // insertion index. For l = 3 the tail is "003"; for l = 12 it is "0012".
                ArtworkResolver.RecentFiles[l] = ArtworkResolver.RecentPaths[l] + StringHelper.v(0) + "00" + l.ToString();
            }
            // The two arrays are sorted separately. ItemOrder relies on RecentFiles ending up in
            // the same key order as RecentPaths, so that position m in each refers to the same
            // directory.
            Array.Sort<string>(ArtworkResolver.RecentPaths);
            Array.Sort<string>(ArtworkResolver.RecentFiles);
            ArtworkResolver.ItemOrder = new int[StringHelper.bj(ArtworkResolver.RecentPaths) + 1];
            // Resizes CacheEntries to the new key count. Every slot is refilled here, so after an
            // eviction each slot holds the listing of the key at the same position.
            ArtworkResolver.CacheEntries = (CacheEntry[])gg.a(ArtworkResolver.CacheEntries, new CacheEntry[ArtworkResolver.PathKeys.Count - 1 + 1]);
            for (int slot = 0; slot < ArtworkResolver.PathKeys.Count; slot++)
            {
                ArtworkResolver.CacheEntries[slot].Files = (string[])ArtworkResolver.DirectoryListings[slot];
            }
            int lastOrderIndex = StringHelper.bj(ArtworkResolver.RecentPaths);
            for (int m = 0; m <= lastOrderIndex; m++)
            {
                // int.Parse accepts leading zeros, so "003" gives 3 and ItemOrder[m] becomes the
                // insertion slot of the m-th sorted key. Example: "d|" at slot 0 and "a|" at slot
                // 1 sort to a, d, giving ItemOrder = {1, 0}.
                ArtworkResolver.ItemOrder[m] = int.Parse(StringHelper.av(ArtworkResolver.RecentFiles[m], StringHelper.v(0))[1]);
            }
            // On a miss, fileName is prepared only after the new listing is cached, so even an
            // empty name leaves the folder stored for later calls.
            fileName = StringHelper.aj(StringHelper.ar(StringHelper.ar(StringHelper.ar(StringHelper.ar(fileName, "[", "|LS|[|RS|"), "]", "|LS|]|RS|"), "|LS|", "["), "|RS|", "]"));
            if (TextCompare.a(fileName, "", false) == 0)
            {
                result = "";
                return result;
            }
            // The fresh listing is scanned directly, with the same first-match-in-sorted-order
            // rule as the hit path.
            int lastFileIndex = StringHelper.bj(listing);
            for (int n = 0; n <= lastFileIndex; n++)
            {
                if (StringHelper.k(listing[n], fileName))
                {
                    result = directory + "\\" + listing[n];
                    return result;
                }
            }
            result = "";
            return result;
        }
    }

    /// <summary>
    /// Works like ResolveCachedFile but against its own Alt* lists and arrays, reset by
    /// HasPendingRefresh instead of IsCancelled. A folder cached here never satisfies a lookup in
    /// the primary cache, or the reverse. Both resolvers still write the shared ActiveScanCount:
    /// the slot on a hit, -1 on a miss.
    /// </summary>
    public static string ResolveFileAlternate(string directory, string fileName)
    {
        checked
        {
            string result;
            if (ArtworkResolver.HasPendingRefresh)
            {
                ArtworkResolver.LastDirectory = "";
                ArtworkResolver.AltLastIndex = -2;
                ArtworkResolver.AltDirectoryListings.Clear();
                ArtworkResolver.AltKeyList.Clear();
                ArtworkResolver.AltDirectoryCaches.Clear();
                ArtworkResolver.ActiveScanCount = -1;
                ArtworkResolver.AltPathKeys = new string[0];
                ArtworkResolver.AltSortedKeys = new string[0];
                ArtworkResolver.AltIndexes = new int[0];
                ArtworkResolver.HasPendingRefresh = false;
            }
            string path = Path.GetDirectoryName(directory.ToLower() + "\\test.test");
            directory = StringHelper.aj(Path.GetDirectoryName(directory.ToLower() + "\\test.test"));
            int index = Array.BinarySearch<string>(ArtworkResolver.AltPathKeys, directory + "|");
            if (index > -1)
            {
                index = ArtworkResolver.AltIndexes[index];
                string[] files = ArtworkResolver.AltCacheEntries[index].Files;
                ArtworkResolver.ActiveScanCount = index;
                fileName = StringHelper.aj(StringHelper.ar(StringHelper.ar(StringHelper.ar(StringHelper.ar(fileName, "[", "|LS|[|RS|"), "]", "|LS|]|RS|"), "|LS|", "["), "|RS|", "]"));
                if (TextCompare.a(fileName, "", false) == 0)
                {
                    result = "";
                    return result;
                }
                string[] cachedFiles = files;
                for (int i = 0; i < cachedFiles.Length; i++)
                {
                    string candidate = cachedFiles[i];
                    if (StringHelper.k(candidate, fileName))
                    {
                        result = directory + "\\" + candidate;
                        return result;
                    }
                }
                result = "";
                return result;
            }
            string[] listing;
            if (ArtworkResolver.CheckUncPathAccessible(ref path))
            {
                // This resolver lists path, the value CheckUncPathAccessible received by
                // reference, rather than the StringHelper.aj-processed directory that forms the
                // key and the returned prefix.
                listing = FileCache.a(path, "*.*");
                int lastListingIndex = StringHelper.bj(listing);
                for (int j = 0; j <= lastListingIndex; j++)
                {
                    listing[j] = Path.GetFileName(listing[j].ToLower());
                }
                if (StringHelper.bj(listing) > 0)
                {
                    Array.Sort<string>(listing);
                }
            }
            else
            {
                listing = new string[0];
            }
            ArtworkResolver.ActiveScanCount = -1;
            // Eviction starts above 850 keys here, so this cache levels off at 851 directories,
            // using the same drop-then-add step as the primary cache.
            if (ArtworkResolver.AltKeyList.Count > 850)
            {
                ArtworkResolver.ActiveScanCount = -1;
                ArtworkResolver.AltDirectoryCaches.RemoveAt(0);
                ArtworkResolver.AltDirectoryListings.RemoveAt(0);
                ArtworkResolver.AltKeyList.RemoveAt(0);
            }
            Dictionary<string, int> lookup = new Dictionary<string, int>();
            string[] names = listing;
            for (int k = 0; k < names.Length; k++)
            {
                string key = names[k];
                lookup.Add(key, 6);
            }
            ArtworkResolver.AltDirectoryCaches.Add(lookup);
            ArtworkResolver.AltDirectoryListings.Add(listing);
            ArtworkResolver.AltKeyList.Add(directory + "|");
            ArtworkResolver.AltPathKeys = (string[])ArtworkResolver.AltKeyList.ToArray(typeof(string));
            ArtworkResolver.AltSortedKeys = new string[StringHelper.bj(ArtworkResolver.AltPathKeys) + 1];
            int lastPathIndex = StringHelper.bj(ArtworkResolver.AltPathKeys);
            for (int l = 0; l <= lastPathIndex; l++)
            {
                ArtworkResolver.AltSortedKeys[l] = ArtworkResolver.AltPathKeys[l] + StringHelper.v(0) + "00" + l.ToString();
            }
            Array.Sort<string>(ArtworkResolver.AltPathKeys);
            Array.Sort<string>(ArtworkResolver.AltSortedKeys);
            ArtworkResolver.AltIndexes = new int[StringHelper.bj(ArtworkResolver.AltPathKeys) + 1];
            ArtworkResolver.AltCacheEntries = (CacheEntry[])gg.a(ArtworkResolver.AltCacheEntries, new CacheEntry[ArtworkResolver.AltKeyList.Count - 1 + 1]);
            for (int slot = 0; slot < ArtworkResolver.AltKeyList.Count; slot++)
            {
                ArtworkResolver.AltCacheEntries[slot].Files = (string[])ArtworkResolver.AltDirectoryListings[slot];
            }
            int lastOrderIndex = StringHelper.bj(ArtworkResolver.AltPathKeys);
            for (int m = 0; m <= lastOrderIndex; m++)
            {
                ArtworkResolver.AltIndexes[m] = int.Parse(StringHelper.av(ArtworkResolver.AltSortedKeys[m], StringHelper.v(0))[1]);
            }
            fileName = StringHelper.aj(StringHelper.ar(StringHelper.ar(StringHelper.ar(StringHelper.ar(fileName, "[", "|LS|[|RS|"), "]", "|LS|]|RS|"), "|LS|", "["), "|RS|", "]"));
            if (TextCompare.a(fileName, "", false) == 0)
            {
                result = "";
                return result;
            }
            int lastFileIndex = StringHelper.bj(listing);
            for (int n = 0; n <= lastFileIndex; n++)
            {
                if (StringHelper.k(listing[n], fileName))
                {
                    result = directory + "\\" + listing[n];
                    return result;
                }
            }
            result = "";
            return result;
        }
    }

    /// <summary>
    /// Matches on a normalized title instead of StringHelper.k. It uses the same cache, the same
    /// IsCancelled reset and the same 451-key limit as ResolveCachedFile, so a folder cached by
    /// either method is reused by the other.
    /// </summary>
    public static string ResolveFileByTitle(string directory, string title)
    {
        checked
        {
            string result;
            if (ArtworkResolver.IsCancelled)
            {
                ArtworkResolver.CurrentPath = "";
                ArtworkResolver.LastCacheIndex = -2;
                ArtworkResolver.DirectoryListings.Clear();
                ArtworkResolver.DirectoryCaches.Clear();
                ArtworkResolver.PathKeys.Clear();
                ArtworkResolver.ActiveScanCount = -1;
                ArtworkResolver.RecentPaths = new string[0];
                ArtworkResolver.RecentFiles = new string[0];
                ArtworkResolver.ItemOrder = new int[0];
                ArtworkResolver.IsCancelled = false;
            }
            string text = Path.GetDirectoryName(directory.ToLower() + "\\test.test");
            directory = StringHelper.aj(Path.GetDirectoryName(directory.ToLower() + "\\test.test"));
            int index = Array.BinarySearch<string>(ArtworkResolver.RecentPaths, directory + "|");
            // The title gets the bracket-marker chain and StringHelper.aj, then AppState2.c,
            // AppState2.d and MediaHelper.d, then four StringHelper.ar steps with "the ", ", the",
            // " " and "*". Candidates get the same chain minus the bracket step, StringHelper.aj
            // and the "*" step. A candidate matches when TextCompare.a returns 0.
            title = StringHelper.ar(StringHelper.ar(StringHelper.ar(StringHelper.ar(MediaHelper.d(AppState2.d(AppState2.c(StringHelper.aj(StringHelper.ar(StringHelper.ar(StringHelper.ar(StringHelper.ar(title, "[", "|LS|[|RS|"), "]", "|LS|]|RS|"), "|LS|", "["), "|RS|", "]")), ""))), "the ", ""), ", the", ""), " ", ""), "*", "");
            // Unlike the other two resolvers, there is no early return here for an empty title;
            // the scan runs whatever the normalized title turns out to be.
            if (index > -1)
            {
                index = ArtworkResolver.ItemOrder[index];
                string[] files = ArtworkResolver.CacheEntries[index].Files;
                ArtworkResolver.ActiveScanCount = index;
                string[] cachedFiles = files;
                for (int i = 0; i < cachedFiles.Length; i++)
                {
                    string candidate = cachedFiles[i];
                    // Each candidate is normalized afresh on every lookup, because the cache keeps
                    // only the raw lowercased names.
                    if (TextCompare.a(StringHelper.ar(StringHelper.ar(StringHelper.ar(MediaHelper.d(AppState2.d(AppState2.c(candidate, ""))), "the ", ""), ", the", ""), " ", ""), title, false) == 0)
                    {
                        result = directory + "\\" + candidate;
                        return result;
                    }
                }
                result = "";
                return result;
            }
            string[] listing;
            if (ArtworkResolver.CheckUncPathAccessible(ref text))
            {
                // This path lists the UNC-checked path.
                listing = FileCache.a(text, "*.*");
                int lastListingIndex = StringHelper.bj(listing);
                for (int j = 0; j <= lastListingIndex; j++)
                {
                    listing[j] = Path.GetFileName(listing[j].ToLower());
                }
                if (StringHelper.bj(listing) > 0)
                {
                    Array.Sort<string>(listing);
                }
            }
            else
            {
                listing = new string[0];
            }
            ArtworkResolver.ActiveScanCount = -1;
            // Same 450-key eviction as ResolveCachedFile. The removal order across the three lists
            // differs, but each list drops position 0, so they stay aligned.
            if (ArtworkResolver.PathKeys.Count > 450)
            {
                ArtworkResolver.ActiveScanCount = -1;
                ArtworkResolver.DirectoryListings.RemoveAt(0);
                ArtworkResolver.PathKeys.RemoveAt(0);
                ArtworkResolver.DirectoryCaches.RemoveAt(0);
            }
            Dictionary<string, int> lookup = new Dictionary<string, int>();
            string[] names = listing;
            for (int k = 0; k < names.Length; k++)
            {
                string key = names[k];
                lookup.Add(key, 6);
            }
            ArtworkResolver.DirectoryCaches.Add(lookup);
            ArtworkResolver.DirectoryListings.Add(listing);
            ArtworkResolver.PathKeys.Add(directory + "|");
            ArtworkResolver.RecentPaths = (string[])ArtworkResolver.PathKeys.ToArray(typeof(string));
            ArtworkResolver.RecentFiles = new string[StringHelper.bj(ArtworkResolver.RecentPaths) + 1];
            int lastPathIndex = StringHelper.bj(ArtworkResolver.RecentPaths);
            for (int l = 0; l <= lastPathIndex; l++)
            {
                ArtworkResolver.RecentFiles[l] = ArtworkResolver.RecentPaths[l] + StringHelper.v(0) + "00" + l.ToString();
            }
            Array.Sort<string>(ArtworkResolver.RecentPaths);
            Array.Sort<string>(ArtworkResolver.RecentFiles);
            ArtworkResolver.ItemOrder = new int[StringHelper.bj(ArtworkResolver.RecentPaths) + 1];
            ArtworkResolver.CacheEntries = (CacheEntry[])gg.a(ArtworkResolver.CacheEntries, new CacheEntry[ArtworkResolver.PathKeys.Count - 1 + 1]);
            for (int slot = 0; slot < ArtworkResolver.PathKeys.Count; slot++)
            {
                ArtworkResolver.CacheEntries[slot].Files = (string[])ArtworkResolver.DirectoryListings[slot];
            }
            int lastOrderIndex = StringHelper.bj(ArtworkResolver.RecentPaths);
            for (int m = 0; m <= lastOrderIndex; m++)
            {
                ArtworkResolver.ItemOrder[m] = int.Parse(StringHelper.av(ArtworkResolver.RecentFiles[m], StringHelper.v(0))[1]);
            }
            // The new listing is compared with the same per-candidate normalization as the hit
            // path, and the first equal name in sorted order is returned.
            int lastFileIndex = StringHelper.bj(listing);
            for (int n = 0; n <= lastFileIndex; n++)
            {
                if (TextCompare.a(StringHelper.ar(StringHelper.ar(StringHelper.ar(MediaHelper.d(AppState2.d(AppState2.c(listing[n], ""))), "the ", ""), ", the", ""), " ", ""), title, false) == 0)
                {
                    result = directory + "\\" + listing[n];
                    return result;
                }
            }
            result = "";
            return result;
        }
    }

    /// <summary>
    /// Hands ay.v IntPtr.Zero, a StringBuilder with capacity 260, the value 14 and false, then
    /// returns whatever text the builder holds. Any exception yields "".
    /// </summary>
    public static string GetActiveWindowTitle()
    {
        checked
        {
            string result;
            try
            {
                StringBuilder stringBuilder = new StringBuilder(260);
                global::ay.v(IntPtr.Zero, stringBuilder, 14, false);
                result = stringBuilder.ToString();
            }
            catch (Exception ex)
            {
                result = "";
            }
            return result;
        }
    }

    public static string GetSystemDirectory()
    {
        checked
        {
            string result;
            // Environment.GetFolderPath returns "" when the system folder is not available, and
            // the StringHelper calls below then run on that empty string.
            string text = StringHelper.ar(Environment.GetFolderPath(Environment.SpecialFolder.System), "/", FileCache.bqd);
            if (TextCompare.a(StringHelper.@as(text, 1), "\\", false) == 0)
            {
                text = StringHelper.ap(text, 1, StringHelper.ai(text) - 1);
            }
            text = StringHelper.ap(text, 1, StringHelper.ac(text, FileCache.bqd) - 1);
            result = text;
            return result;
        }
    }

    /// <summary>
    /// Names for which StringHelper.ai is 4 or less are rejected at once. Otherwise the
    /// StringHelper.aj form of StringHelper.@as(fileName, 4) must equal ".png", ".gif" or ".jpg"
    /// under TextCompare.a.
    /// </summary>
    public static bool IsImageFile(string fileName)
    {
        bool result;
        if (StringHelper.ai(fileName) > 4)
        {
            string extension = StringHelper.aj(StringHelper.@as(fileName, 4));
            if (TextCompare.a(extension, ".png", false) == 0 || TextCompare.a(extension, ".gif", false) == 0 || TextCompare.a(extension, ".jpg", false) == 0)
            {
                result = true;
                return result;
            }
        }
        result = false;
        return result;
    }

    public static bool IsVideoFile(string fileName)
    {
        bool result;
        if (StringHelper.ai(fileName) > 4)
        {
            string extension = StringHelper.aj(StringHelper.@as(fileName, 4));
            // Dotted three-letter extensions and undotted four-letter tokens such as "mpeg",
            // "webm" and "m2ts" are all compared against the same StringHelper.@as(fileName, 4)
            // value.
            if (TextCompare.a(extension, ".kar", false) == 0 || TextCompare.a(extension, ".cdg", false) == 0 || TextCompare.a(extension, ".3gp", false) == 0 || TextCompare.a(extension, ".avi", false) == 0 || TextCompare.a(extension, ".mpg", false) == 0 || TextCompare.a(extension, "mpeg", false) == 0 || TextCompare.a(extension, ".mod", false) == 0 || TextCompare.a(extension, ".mp4", false) == 0 || TextCompare.a(extension, ".wmv", false) == 0 || TextCompare.a(extension, ".asf", false) == 0 || TextCompare.a(extension, ".mov", false) == 0 || TextCompare.a(extension, ".ogm", false) == 0 || TextCompare.a(extension, "divx", false) == 0 || TextCompare.a(extension, "rmvb", false) == 0 || TextCompare.a(extension, ".flv", false) == 0 || TextCompare.a(extension, "r-ms", false) == 0 || TextCompare.a(extension, ".avs", false) == 0 || TextCompare.a(extension, ".wtv", false) == 0 || TextCompare.a(extension, "m2ts", false) == 0 || TextCompare.a(extension, "m3u8", false) == 0 || TextCompare.a(extension, "webm", false) == 0)
            {
                result = true;
                return result;
            }
            // ".vob" is accepted only while ci.s is below 2, ".m4v" only while ci.u is below 2,
            // and ".mkv" and ".ts" only while ci.t is below 2. At 2 or more they fall through to
            // the three-character test and then to false.
            if (TextCompare.a(extension, ".vob", false) == 0)
            {
                if (ci.s < 2L)
                {
                    result = true;
                    return result;
                }
            }
            else if (TextCompare.a(extension, ".m4v", false) == 0)
            {
                if (ci.u < 2L)
                {
                    result = true;
                    return result;
                }
            }
            else if (TextCompare.a(extension, ".mkv", false) == 0)
            {
                if (ci.t < 2L)
                {
                    result = true;
                    return result;
                }
            }
            else if (TextCompare.a(extension, ".ts", false) == 0 && ci.t < 2L)
            {
                result = true;
                return result;
            }
            // A second test compares StringHelper.@as(fileName, 3) with ".ts", gated on the same
            // ci.t value as ".mkv".
            string text = StringHelper.aj(StringHelper.@as(fileName, 3));
            if (TextCompare.a(text, ".ts", false) == 0 && ci.t < 2L)
            {
                result = true;
                return result;
            }
        }
        result = false;
        return result;
    }

    /// <summary>
    /// Collects what FileCache.a returns for each ';'-separated pattern in this folder, then each
    /// subfolder's results, depth first in Directory.GetDirectories order. Every recursive call
    /// passes recurse true, so descent continues until a folder has no subfolders or fails the
    /// "system volume" test.
    /// </summary>
    public static string[] ListFilesRecursive(string folder, string directoryPattern, string filePatterns, bool recurse = true, bool throttle = false)
    {
        checked
        {
            folder = StringHelper.ar(folder, "\\", FileCache.bqd);
            string[] result = default(string[]);
            ArrayList files = new ArrayList();
            // When AppState2.lp is set, an empty array is returned. Otherwise, when
            // StringHelper.bt accepts directoryPattern against "system volume", neither branch
            // runs and the result stays null.
            if (AppState2.lp)
            {
                result = (string[])files.ToArray(typeof(string));
            }
            else if (!StringHelper.bt(StringHelper.aj(directoryPattern), "system volume"))
            {
                // A folder that itself passes the "system volume" test still has its files listed
                // but is not descended into.
                if (StringHelper.bt(StringHelper.aj(folder), "system volume"))
                {
                    recurse = false;
                }
                bool hasDirectoryPattern = directoryPattern != null;
                bool hasFilePatterns = filePatterns != null;
                // An empty pattern becomes "*.*", but null is left alone. A null filePatterns
                // skips this folder's files, and recursion needs a non-null directoryPattern,
                // because Directory.GetDirectories throws ArgumentNullException for a null
                // pattern.
                if (hasDirectoryPattern && directoryPattern.Length == 0)
                {
                    directoryPattern = "*.*";
                }
                if (hasFilePatterns && filePatterns.Length == 0)
                {
                    filePatterns = "*.*";
                }
                // These AppState2 fields and the AppState2.m.dp() call are updated once per folder
                // visited, recursive calls included, with qm derived from folder.
                AppState2.qk = ce.ConfigKeys.al;
                AppState2.ql = ce.ConfigKeys.am;
                AppState2.qm = StringHelper.av(StringHelper.ar(folder, "\\", "/"), "/")[StringHelper.bj(StringHelper.av(StringHelper.ar(folder, "\\", "/"), "/"))];
                AppState2.m.dp();
                if (hasFilePatterns)
                {
                    // StringSplitOptions.None keeps empty entries. For example, "*.png;*.jpg;"
                    // yields three patterns, and the last one, "", is passed to FileCache.a as it
                    // is.
                    string[] patterns = filePatterns.Split(new[] { ';' }, StringSplitOptions.None);
                    for (int i = 0; i < patterns.Length; i++)
                    {
                        string pattern = patterns[i];
                        // The 10 ms sleep before each pattern and each subfolder applies only at
                        // the level where throttle was passed. Recursive calls pass false, so
                        // deeper folders run at full speed.
                        if (throttle)
                        {
                            Thread.Sleep(10);
                        }
                        // Patterns for which StringHelper.af finds "[" take two rewritten forms.
                        // One form is listed through FileCache.a. Each hit is kept only if
                        // StringHelper.bv accepts its text after the StringHelper.ac position
                        // against the other form.
                        if (StringHelper.af(pattern, "[") > 0)
                        {
                            string[] matches = FileCache.a(folder, StringHelper.ar(pattern, "[", "?"));
                            pattern = StringHelper.ar(pattern, "[", "[[]");
                            string[] candidates = matches;
                            for (int j = 0; j < candidates.Length; j++)
                            {
                                string match = candidates[j];
                                if (StringHelper.bv(StringHelper.aj(StringHelper.ao(match, StringHelper.ac(match, FileCache.bqd) + 1)), StringHelper.aj(pattern)))
                                {
                                    files.Add(match);
                                }
                            }
                        }
                        else
                        {
                            files.AddRange(FileCache.a(folder, pattern));
                        }
                    }
                }
                if (recurse)
                {
                    string[] directories = Directory.GetDirectories(folder, directoryPattern);
                    for (int k = 0; k < directories.Length; k++)
                    {
                        string subfolder = directories[k];
                        if (throttle)
                        {
                            Thread.Sleep(10);
                        }
                        files.AddRange(ArtworkResolver.ListFilesRecursive(subfolder, directoryPattern, filePatterns, true, false));
                    }
                }
                result = (string[])files.ToArray(typeof(string));
            }
            return result;
        }
    }

    /// <summary>
    /// Returns File.Exists(path), with any exception turned into false. path is taken by reference
    /// but never assigned here.
    /// </summary>
    public static bool FileExists(ref string path)
    {
        bool result = false;
        try
        {
            if (File.Exists(path))
            {
                result = true;
            }
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// Rejects paths for which StringHelper.ai is below 3, then runs three prefix tests: two
    /// leading backslashes, a colon as second character, or a leading "/" when MediaHelper.f() is
    /// true. A path failing all three goes to NormalizePath by reference, so the caller's variable
    /// can change. It is rejected if NormalizePath throws or if it still fails all three tests
    /// afterwards.
    /// </summary>
    public static bool IsValidPath(ref string path)
    {
        checked
        {
            bool result;
            if (StringHelper.ai(path) < 3)
            {
                result = false;
            }
            else
            {
                // The & operator does not short-circuit, so MediaHelper.f() is evaluated on every
                // run of this test.
                if (TextCompare.a(StringHelper.ap(path, 1, 2), "\\\\", false) != 0 && TextCompare.a(StringHelper.ap(path, 2, 1), ":", false) != 0 && !(MediaHelper.f() & TextCompare.a(StringHelper.ap(path, 1, 1), "/", false) == 0))
                {
                    try
                    {
                        ArtworkResolver.NormalizePath(ref path);
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        return result;
                    }
                    if (TextCompare.a(StringHelper.ap(path, 1, 2), "\\\\", false) != 0 && TextCompare.a(StringHelper.ap(path, 2, 1), ":", false) != 0 && !(MediaHelper.f() & TextCompare.a(StringHelper.ap(path, 1, 1), "/", false) == 0))
                    {
                        result = false;
                        return result;
                    }
                }
                // After the prefix checks, the path is refused when StringHelper.ai exceeds 255,
                // when it holds "|" or "?", or when IsKnownDrive rejects it.
                if (StringHelper.ai(path) > 255)
                {
                    result = false;
                }
                else if (path.Contains("|"))
                {
                    result = false;
                }
                else if (path.Contains("?"))
                {
                    result = false;
                }
                else if (!ArtworkResolver.IsKnownDrive(path))
                {
                    result = false;
                }
                else
                {
                    // FileCache.cgj is tried first. If it is false or throws, TryMapDrive gets one
                    // chance, after which cgj is tried once more. An exception from cgj counts
                    // only as a failed attempt.
                    try
                    {
                        if (FileCache.cgj(path))
                        {
                            result = true;
                            return result;
                        }
                    }
                    catch (Exception ex2)
                    {
                    }
                    if (ArtworkResolver.TryMapDrive(path))
                    {
                        try
                        {
                            if (FileCache.cgj(path))
                            {
                                result = true;
                                return result;
                            }
                        }
                        catch (Exception ex3)
                        {
                        }
                    }
                    result = false;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Follows IsValidPath's prefix and normalization steps, but also accepts a leading
    /// FileCache.bqd on the first pass only. It additionally rejects "*" and paths where
    /// StringHelper.ag(path, ":") exceeds 2. It makes no cgj test: the path passes as soon as
    /// Path.GetDirectoryName accepts it without throwing.
    /// </summary>
    public static bool IsValidFilePath(ref string path)
    {
        checked
        {
            bool result;
            if (StringHelper.ai(path) < 3)
            {
                result = false;
            }
            else
            {
                if (TextCompare.a(StringHelper.ap(path, 1, 2), "\\\\", false) != 0 && TextCompare.a(StringHelper.ap(path, 2, 1), ":", false) != 0 && !(MediaHelper.f() & TextCompare.a(StringHelper.ap(path, 1, 1), "/", false) == 0) && !(MediaHelper.f() & TextCompare.a(StringHelper.ap(path, 1, 1), FileCache.bqd, false) == 0))
                {
                    try
                    {
                        ArtworkResolver.NormalizePath(ref path);
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        return result;
                    }
                    if (TextCompare.a(StringHelper.ap(path, 1, 2), "\\\\", false) != 0 && TextCompare.a(StringHelper.ap(path, 2, 1), ":", false) != 0 && !(MediaHelper.f() & TextCompare.a(StringHelper.ap(path, 1, 1), "/", false) == 0))
                    {
                        result = false;
                        return result;
                    }
                }
                if (StringHelper.ai(path) > 255 || path.Contains("|") || path.Contains("?") || path.Contains("*") || StringHelper.ag(path, ":") > 2 || !ArtworkResolver.IsKnownDrive(path))
                {
                    result = false;
                }
                else
                {
                    try
                    {
                        Path.GetDirectoryName(path);
                        result = true;
                    }
                    catch (Exception)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// The path is used only when StringHelper.ai exceeds 2 and one of the prefix tests holds; the
    /// | and &amp; operators evaluate every test, MediaHelper.f() included. Path.GetDirectoryName
    /// returns null for a root directory, and that null is passed back unchanged. Any exception
    /// gives "".
    /// </summary>
    public static string GetDirectoryOrEmpty(string path)
    {
        checked
        {
            string result;
            try
            {
                if (StringHelper.ai(path) > 2 && (TextCompare.a(StringHelper.ap(path, 2, 2), ":\\", false) == 0 | TextCompare.a(StringHelper.ap(path, 1, 2), "\\\\", false) == 0 | (MediaHelper.f() & TextCompare.a(StringHelper.ap(path, 1, 1), "/", false) == 0)))
                {
                    path = StringHelper.ar(path, "\\", FileCache.bqd);
                    result = Path.GetDirectoryName(path);
                }
                else
                {
                    result = "";
                }
            }
            catch (Exception ex)
            {
                result = "";
            }
            return result;
        }
    }

    /// <summary>
    /// Starts 7za.exe from the AppState2.bpv folder with targetDirectory as working directory, so
    /// extracted files land there, and blocks until the process exits. The x command with -bd and
    /// -y turns off the progress display and answers yes to prompts, so the hidden process does not
    /// stop for input. The archive path is quoted so that spaces survive.
    /// </summary>
    public static void ExtractArchive(string archivePath, string targetDirectory)
    {
        archivePath = StringHelper.ar(archivePath, "\\", FileCache.bqd);
        targetDirectory = StringHelper.ar(targetDirectory, "\\", FileCache.bqd);
        Process process = new Process();
        process.StartInfo.WorkingDirectory = targetDirectory;
        process.StartInfo.Arguments = "x -bd -y \"" + archivePath + "\"";
        process.StartInfo.FileName = AppState2.bpv + "\\7za.exe";
        process.StartInfo.CreateNoWindow = true;
        process.StartInfo.UseShellExecute = true;
        process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
        process.StartInfo.CreateNoWindow = true;
        process.Start();
        process.WaitForExit();
    }

    /// <summary>
    /// The static constructor creates the single shared Instance. Its two parameterless void
    /// methods fit the ThreadStart signature, while StartHandler and StopHandler are ThreadStart
    /// fields not assigned in this class.
    /// </summary>
    [Serializable]
    internal sealed class LaunchHandlers
    {
        public static readonly LaunchHandlers Instance;

        public static ThreadStart StartHandler;

        public static ThreadStart StopHandler;

        public LaunchHandlers()
        {
        }

        static LaunchHandlers()
        {
            Instance = new LaunchHandlers();
        }

        /// <summary>
        /// Both methods make the identical DownloadFileWithFallback call for the GameList.i entry
        /// at AppState2.ok. That index is read when the method runs, so changing AppState2.ok
        /// before a thread starts changes which entry is used.
        /// </summary>
        [SpecialName]
        internal void LaunchCurrentItem()
        {
            ArtworkResolver.DownloadFileWithFallback(GameList.i[AppState2.ok].q, StringHelper.ar(GameList.i[AppState2.ok].l, "\\", FileCache.bqd), AppState2.ok);
        }

        [SpecialName]
        internal void RelaunchCurrentItem()
        {
            ArtworkResolver.DownloadFileWithFallback(GameList.i[AppState2.ok].q, StringHelper.ar(GameList.i[AppState2.ok].l, "\\", FileCache.bqd), AppState2.ok);
        }
    }

    /// <summary>
    /// Because CacheEntry is a struct held in an array, CacheEntries[slot].Files = ... writes the
    /// array element in place; assigning Files on a copied local would be lost.
    /// </summary>
    private struct CacheEntry
    {
        public string[] Files;
    }

    /// <summary>
    /// Fields follow the Win32 NETRESOURCE layout: four unsigned scope, type, display and usage
    /// values, then four strings. LPTStr marshals each string in the platform's default character
    /// width, so this order must be kept for interop.
    /// </summary>
    public struct NetworkResource
    {
        public uint Scope;

        public uint ResourceType;

        public uint DisplayType;

        public uint Usage;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string LocalName;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string RemoteName;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string Comment;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string Provider;
    }
}
