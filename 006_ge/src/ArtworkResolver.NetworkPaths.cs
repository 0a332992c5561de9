/*
 * Finds which drive letters and network paths are reachable, maps network shares back onto drive
 * letters on demand, strips listed characters from names, and lists or deletes folder trees. Win32
 * network enumeration feeds sorted arrays of drive letters that are built lazily, once, and
 * IsKnownDrive, IsConnectedDrive and IsRememberedDrive answer by binary search over them. The
 * Check*PathAccessible methods and IsPathAccessible rewrite the caller's path, reject unknown
 * drives and test existence through FileCache. On failure they ask TryMapDrive to reconnect the
 * letter, then test once more. Three of them also memoize the last path and its answer in shared
 * static fields and keep a short list of paths that failed.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

internal sealed partial class ArtworkResolver
{
    #region "Network drive handling"
    /// <summary>
    /// Opens a Win32 network enumeration with fixed scope, type and usage values, reads results in
    /// 16 KB batches and collects each entry's LocalName. Returns null when WNetOpenEnum fails.
    /// Otherwise it returns the list, which may hold null or empty names and may be partial,
    /// because any exception ends the walk silently. Entries whose Usage has the 2 bit set are also
    /// passed to a recursive call.
    /// </summary>
    public static global::System.Collections.ArrayList EnumerateConnectedResources (object aNetResource)
	{
		
		global::System.Collections.ArrayList EnumerateConnectedResources = default(global::System.Collections.ArrayList);
		
		
		global::System.Collections.ArrayList netDrives = new global::System.Collections.ArrayList();
		int Result;
		global::System.IntPtr hEnum;
		hEnum = default(global::System.IntPtr);
		try
		{
			// The first argument is the only difference from EnumerateRememberedResources (3 here,
			// 1 there); the rest of the two methods is the same.
			Result = global::ArtworkResolver.WNetOpenEnum(3, 1, 19, aNetResource, out hEnum);
			if (Result != 0)
			{
				return null;
			}
			// The enumeration writes back how many entries it placed in the buffer and may change
			// bufSize, so both are set before the first call and reset before every later one.
			int cEntries = -1;
			int bufSize = 16384;
			global::System.IntPtr buffer = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(bufSize);
			Result = global::ArtworkResolver.WNetEnumResource(hEnum, ref cEntries, buffer, ref bufSize);
			// Keeps reading batches while the last call succeeded or still reported entries; hEnum
			// holds the position, so the same buffer is reused for every batch.
			while (Result == 0 || cEntries > 0)
			{
				// Entries sit back to back in the buffer: each is marshalled from the current
				// address, then the address advances by the managed size of NetworkResource.
				long ptr = buffer.ToInt64();
				for (int ctr = 0, loopTo = cEntries - 1; ctr <= loopTo; ctr++)
				{
					global::ArtworkResolver.NetworkResource netres = (global::ArtworkResolver.NetworkResource)global::System.Runtime.InteropServices.Marshal.PtrToStructure(new global::System.IntPtr(ptr), typeof(global::ArtworkResolver.NetworkResource));
					if ((unchecked(2U) == (netres.Usage & 2U)))
					{
						global::ArtworkResolver.EnumerateConnectedResources(netres);
					}
					ptr = ptr + global::System.Runtime.InteropServices.Marshal.SizeOf<global::ArtworkResolver.NetworkResource>(netres);
					// The name is added even when it is empty or null, so callers must skip blank
					// entries, as the drive-list builders do with their length check.
					netDrives.Add(netres.LocalName);
				}
				cEntries = -1;
				bufSize = 16384;
				Result = global::ArtworkResolver.WNetEnumResource(hEnum, ref cEntries, buffer, ref bufSize);
			}
			global::System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
			Result = global::ArtworkResolver.WNetCloseEnum(hEnum);
		}
		catch (global::System.Exception)
		{
		}
		EnumerateConnectedResources = netDrives;
		return EnumerateConnectedResources;
	} // EnumerateConnectedResources
    /// <summary>
    /// Same walk as EnumerateConnectedResources with a different scope value passed to
    /// WNetOpenEnum. It returns null when the enumeration cannot be opened, otherwise a list of
    /// LocalName values that may include blanks.
    /// </summary>
    public static global::System.Collections.ArrayList EnumerateRememberedResources (object aNetResource)
	{
		
		global::System.Collections.ArrayList EnumerateRememberedResources = default(global::System.Collections.ArrayList);
		
		
		global::System.Collections.ArrayList netDrives = new global::System.Collections.ArrayList();
		int Result;
		global::System.IntPtr hEnum;
		hEnum = default(global::System.IntPtr);
		try
		{
			Result = global::ArtworkResolver.WNetOpenEnum(1, 1, 19, aNetResource, out hEnum);
			if (Result != 0)
			{
				return null;
			}
			int cEntries = -1;
			int bufSize = 16384;
			global::System.IntPtr buffer = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(bufSize);
			Result = global::ArtworkResolver.WNetEnumResource(hEnum, ref cEntries, buffer, ref bufSize);
			while (Result == 0 || cEntries > 0)
			{
				long ptr = buffer.ToInt64();
				for (int ctr = 0, loopTo = cEntries - 1; ctr <= loopTo; ctr++)
				{
					global::ArtworkResolver.NetworkResource netres = (global::ArtworkResolver.NetworkResource)global::System.Runtime.InteropServices.Marshal.PtrToStructure(new global::System.IntPtr(ptr), typeof(global::ArtworkResolver.NetworkResource));
					if ((unchecked(2U) == (netres.Usage & 2U)))
					{
						global::ArtworkResolver.EnumerateRememberedResources(netres);
					}
					ptr = ptr + global::System.Runtime.InteropServices.Marshal.SizeOf<global::ArtworkResolver.NetworkResource>(netres);
					netDrives.Add(netres.LocalName);
				}
				cEntries = -1;
				bufSize = 16384;
				Result = global::ArtworkResolver.WNetEnumResource(hEnum, ref cEntries, buffer, ref bufSize);
			}
			global::System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
			Result = global::ArtworkResolver.WNetCloseEnum(hEnum);
		}
		catch (global::System.Exception)
		{
		}
		EnumerateRememberedResources = netDrives;
		return EnumerateRememberedResources;
	} // EnumerateRememberedResources
    /// <summary>
    /// Starts the connected enumeration with a null container and passes its result through
    /// unchanged, so callers must handle a null return.
    /// </summary>
    public static global::System.Collections.ArrayList GetConnectedResources ()
	{
		
		global::System.Collections.ArrayList GetConnectedResources = default(global::System.Collections.ArrayList);
		
		global::System.Collections.ArrayList a = global::ArtworkResolver.EnumerateConnectedResources(null);
		
		GetConnectedResources = a;
		return GetConnectedResources;
	} // GetConnectedResources
    /// <summary>
    /// Same as GetConnectedResources for the remembered enumeration; it may return null too.
    /// </summary>
    public static global::System.Collections.ArrayList GetRememberedResources ()
	{
		
		global::System.Collections.ArrayList GetRememberedResources = default(global::System.Collections.ArrayList);
		
		global::System.Collections.ArrayList a = global::ArtworkResolver.EnumerateRememberedResources(null);
		
		GetRememberedResources = a;
		return GetRememberedResources;
	} // GetRememberedResources
	
	
	/// <summary>
	/// Thin wrapper over Path.GetFileName: returns the part after the last directory separator, for
	/// example cover.jpg from c:\art\cover.jpg.
	/// </summary>
	public static string GetFileName(string path)
	{
		return Path.GetFileName(path);
	}
	
	/// <summary>
	/// Deletes every occurrence of each single character in InvalidNameChars, positions 0 through
	/// InvalidNameCharsLastIndex, with one Replace pass per character. A null path yields an empty
	/// string rather than null.
	/// </summary>
	public static string RemoveReservedChars(string path)
	{
		
		string RemoveReservedChars = default(string);
		
		if (path == null)
		{
			RemoveReservedChars = "";
		}
		else
		{
			int loopTo = global::ArtworkResolver.InvalidNameCharsLastIndex;
			// The loop counter is the shared static RetryCount. After the call it holds
			// InvalidNameCharsLastIndex + 1, and any other code using RetryCount at the same time
			// will see it change.
			for (global::ArtworkResolver.RetryCount = 0; global::ArtworkResolver.RetryCount <= loopTo; global::ArtworkResolver.RetryCount++)
			{
				path = path.Replace(global::ArtworkResolver.InvalidNameChars.Substring(global::ArtworkResolver.RetryCount, 1), "");
			}
			RemoveReservedChars = path;
		}
		return RemoveReservedChars;
	}
	
	/// <summary>
	/// Same pass as RemoveReservedChars but over ForbiddenPathChars up to
	/// ForbiddenPathCharsLastIndex; null gives an empty string.
	/// </summary>
	public static string RemoveUnsafeChars(string path)
	{
		
		string RemoveUnsafeChars = default(string);
		
		if (path == null)
		{
			RemoveUnsafeChars = "";
		}
		else
		{
			int loopTo = global::ArtworkResolver.ForbiddenPathCharsLastIndex;
			// Uses the shared static ErrorCount as the counter and leaves it at
			// ForbiddenPathCharsLastIndex + 1, as ReplaceUnsafeChars also does.
			for (global::ArtworkResolver.ErrorCount = 0; global::ArtworkResolver.ErrorCount <= loopTo; global::ArtworkResolver.ErrorCount++)
			{
				path = path.Replace(global::ArtworkResolver.ForbiddenPathChars.Substring(global::ArtworkResolver.ErrorCount, 1), "");
			}
			RemoveUnsafeChars = path;
		}
		return RemoveUnsafeChars;
	}
	
	/// <summary>
	/// Like RemoveUnsafeChars but puts RepChr in place of each forbidden character. RepChr may be
	/// longer than one character, and an empty RepChr makes this behave like RemoveUnsafeChars.
	/// Passes run in list order, so a RepChr that contains a later forbidden character is replaced
	/// again in that later pass.
	/// </summary>
	public static string ReplaceUnsafeChars(string path, string RepChr)
	{
		
		string ReplaceUnsafeChars = default(string);
		
		if (path == null)
		{
			ReplaceUnsafeChars = "";
		}
		else
		{
			int loopTo = global::ArtworkResolver.ForbiddenPathCharsLastIndex;
			for (global::ArtworkResolver.ErrorCount = 0; global::ArtworkResolver.ErrorCount <= loopTo; global::ArtworkResolver.ErrorCount++)
			{
				path = path.Replace(global::ArtworkResolver.ForbiddenPathChars.Substring(global::ArtworkResolver.ErrorCount, 1), RepChr);
			}
			ReplaceUnsafeChars = path;
		}
		return ReplaceUnsafeChars;
	}
	#endregion
	
	#region "Checking for existence of disks or resources"
	/// <summary>
	/// Answers from the first character of DrWord, lowercased. A leading dot, slash or backslash
	/// always counts as known; anything else is looked up by binary search in KnownDrives. An empty
	/// DrWord reduces to an empty string, and the letters added below are never empty, so it
	/// returns false.
	/// </summary>
	public static bool IsKnownDrive (string DrWord)
	{
		DrWord = Strings.LCase(Strings.Left(DrWord, 1));
		
		bool IsKnownDrive = default(bool);
		
		if ((global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, ".", false) == 0) | (global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, @"/", false) == 0) | (global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, @"\", false) == 0) | (global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, "J", false) == 0) | (global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, "j", false) == 0))
		{
			IsKnownDrive = true;
		}
		else
		{

			// The list is built on the first call that needs it and is not rebuilt anywhere in
			// this code, so drives that appear later are not seen.
			if (global::ArtworkResolver.DriveListLoaded == false)
			{
				// These two calls only fill the caches behind IsConnectedDrive and
				// IsRememberedDrive; their answers for a are not used.
				global::ArtworkResolver.IsConnectedDrive("a");
				global::ArtworkResolver.IsRememberedDrive("a");
				global::ArtworkResolver.DriveListLoaded = true;
				DriveInfo[] d1 = DriveInfo.GetDrives();
				// Starts from the first letter of each drive the system reports, lowercased and
				// then sorted; for example, drives C:\ and D:\ give c and d.
				global::ArtworkResolver.KnownDrives = new string[Information.UBound(d1) + 1];
				for (int ctr = 0, loopTo = Information.UBound(d1); ctr <= loopTo; ctr++)
				{
					global::ArtworkResolver.KnownDrives[ctr] = Strings.LCase(Strings.Left(d1[ctr].Name, 1));
				}
				Array.Sort(global::ArtworkResolver.KnownDrives);

				global::System.Collections.ArrayList c = global::ArtworkResolver.GetConnectedResources();
				if (c != null)
				{
					global::System.Collections.IEnumerator d = c.GetEnumerator();
					try
					{
						while (d.MoveNext())
						{
							string drive = Conversions.ToString(d.Current);
							if (Strings.Len(drive) >= 1)
							{
								string Drletter = Strings.LCase(Strings.Left(drive, 1));
								// KnownDrives must stay sorted for BinarySearch to work, so a new
								// letter is appended by growing the array by one and sorting the
								// whole array again. Example: c, d plus a mapped Z: becomes c, d,
								// z. A letter already present is skipped, so there are no
								// duplicates.
								if (Array.BinarySearch(global::ArtworkResolver.KnownDrives, Drletter) < 0)
								{
									global::ArtworkResolver.KnownDrives = (string[])Utils.CopyArray(global::ArtworkResolver.KnownDrives, new string[Information.UBound(global::ArtworkResolver.KnownDrives) + 1 + 1]);
									global::ArtworkResolver.KnownDrives[Information.UBound(global::ArtworkResolver.KnownDrives)] = Drletter;
									Array.Sort(global::ArtworkResolver.KnownDrives);
								}
							}
						}
					}
					finally
					{
						if (d is global::System.IDisposable)
						{
							(d as global::System.IDisposable).Dispose();
						}
					}
				}

				// Remembered connections are merged the same way, so a letter that is remembered
				// but not currently connected still counts as known.
				global::System.Collections.ArrayList c1 = global::ArtworkResolver.GetRememberedResources();
				if (c1 != null)
				{
					global::System.Collections.IEnumerator d = c1.GetEnumerator();
					try
					{
						while (d.MoveNext())
						{
							string drive = Conversions.ToString(d.Current);
							if (Strings.Len(drive) >= 1)
							{
								string Drletter = Strings.LCase(Strings.Left(drive, 1));
								if (Array.BinarySearch(global::ArtworkResolver.KnownDrives, Drletter) < 0)
								{
									global::ArtworkResolver.KnownDrives = (string[])Utils.CopyArray(global::ArtworkResolver.KnownDrives, new string[Information.UBound(global::ArtworkResolver.KnownDrives) + 1 + 1]);
									global::ArtworkResolver.KnownDrives[Information.UBound(global::ArtworkResolver.KnownDrives)] = Drletter;
									Array.Sort(global::ArtworkResolver.KnownDrives);
								}
							}
						}
					}
					finally
					{
						if (d is global::System.IDisposable)
						{
							(d as global::System.IDisposable).Dispose();
						}
					}
				}
			}
			if (Array.BinarySearch(global::ArtworkResolver.KnownDrives, DrWord) >= 0)
			{
				IsKnownDrive = true;
			}
			else
			{
				IsKnownDrive = false;
			}
		}
		return IsKnownDrive;
	} // IsKnownDrive
	/// <summary>
	/// Returns true when the lowercased first letter of DrWord is in CachedFiles; a leading dot,
	/// slash or backslash gives false. CachedFiles is filled once, guarded by ConnectedListLoaded,
	/// from both the connected and the remembered enumerations, and kept sorted and free of
	/// duplicates for BinarySearch.
	/// </summary>
	public static bool IsConnectedDrive (string DrWord)
	{
		DrWord = Strings.LCase(Strings.Left(DrWord, 1));
		
		bool IsConnectedDrive = default(bool);
		
		if ((global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, ".", false) == 0) | (global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, @"/", false) == 0) | (global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, @"\", false) == 0))
		{
			IsConnectedDrive = false;
		}
		else
		{

			if (global::ArtworkResolver.ConnectedListLoaded == false)
			{
				global::ArtworkResolver.ConnectedListLoaded = true;
				global::ArtworkResolver.CachedFiles = new string[0];
				global::System.Collections.ArrayList c = global::ArtworkResolver.GetConnectedResources();
				if (c != null)
				{
					global::System.Collections.IEnumerator d = c.GetEnumerator();
					try
					{
						while (d.MoveNext())
						{
							string drive = Conversions.ToString(d.Current);
							if (Strings.Len(drive) >= 1)
							{
								string Drletter = Strings.LCase(Strings.Left(drive, 1));
								if (Array.BinarySearch(global::ArtworkResolver.CachedFiles, Drletter) < 0)
								{
									// With the empty starting array UBound is -1, so the new array
									// has -1 + 1 + 1 = 1 slot and the letter goes to index 0.
									// After that, each append adds one slot at the end before the
									// re-sort.
									global::ArtworkResolver.CachedFiles = (string[])Utils.CopyArray(global::ArtworkResolver.CachedFiles, new string[Information.UBound(global::ArtworkResolver.CachedFiles) + 1 + 1]);
									global::ArtworkResolver.CachedFiles[Information.UBound(global::ArtworkResolver.CachedFiles)] = Drletter;
									Array.Sort(global::ArtworkResolver.CachedFiles);
								}
							}
						}
					}
					finally
					{
						if (d is global::System.IDisposable)
						{
							(d as global::System.IDisposable).Dispose();
						}
					}
				}

				global::System.Collections.ArrayList c1 = global::ArtworkResolver.GetRememberedResources();
				if (c1 != null)
				{
					global::System.Collections.IEnumerator d = c1.GetEnumerator();
					try
					{
						while (d.MoveNext())
						{
							string drive = Conversions.ToString(d.Current);
							if (Strings.Len(drive) >= 1)
							{
								string Drletter = Strings.LCase(Strings.Left(drive, 1));
								if (Array.BinarySearch(global::ArtworkResolver.CachedFiles, Drletter) < 0)
								{
									global::ArtworkResolver.CachedFiles = (string[])Utils.CopyArray(global::ArtworkResolver.CachedFiles, new string[Information.UBound(global::ArtworkResolver.CachedFiles) + 1 + 1]);
									global::ArtworkResolver.CachedFiles[Information.UBound(global::ArtworkResolver.CachedFiles)] = Drletter;
									Array.Sort(global::ArtworkResolver.CachedFiles);
								}
							}
						}
					}
					finally
					{
						if (d is global::System.IDisposable)
						{
							(d as global::System.IDisposable).Dispose();
						}
					}
				}
			}
			if (Array.BinarySearch(global::ArtworkResolver.CachedFiles, DrWord) >= 0)
			{
				IsConnectedDrive = true;
			}
			else
			{
				IsConnectedDrive = false;
			}
		}
		return IsConnectedDrive;
	} // IsConnectedDrive
	/// <summary>
	/// Same lookup as IsConnectedDrive but over SkippedPaths, filled only from the remembered
	/// enumeration. The one-time fill is guarded by the DebugLogging flag, so anything else that
	/// reads or sets DebugLogging also decides whether this list gets built.
	/// </summary>
	public static bool IsRememberedDrive (string DrWord)
	{
		DrWord = Strings.LCase(Strings.Left(DrWord, 1));
		
		bool IsRememberedDrive = default(bool);
		
		if ((global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, ".", false) == 0) | (global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, @"/", false) == 0) | (global::Microsoft.VisualBasic.CompilerServices.Operators.CompareString(DrWord, @"\", false) == 0))
		{
			IsRememberedDrive = false;
		}
		else
		{

			if (global::ArtworkResolver.DebugLogging == false)
			{
				global::ArtworkResolver.DebugLogging = true;
				global::ArtworkResolver.SkippedPaths = new string[0];
				global::System.Collections.ArrayList c = global::ArtworkResolver.GetRememberedResources();
				if (c != null)
				{
					global::System.Collections.IEnumerator d = c.GetEnumerator();
					try
					{
						while (d.MoveNext())
						{
							string drive = Conversions.ToString(d.Current);
							if (Strings.Len(drive) >= 1)
							{
								string Drletter = Strings.LCase(Strings.Left(drive, 1));
								if (Array.BinarySearch(global::ArtworkResolver.SkippedPaths, Drletter) < 0)
								{
									global::ArtworkResolver.SkippedPaths = (string[])Utils.CopyArray(global::ArtworkResolver.SkippedPaths, new string[Information.UBound(global::ArtworkResolver.SkippedPaths) + 1 + 1]);
									global::ArtworkResolver.SkippedPaths[Information.UBound(global::ArtworkResolver.SkippedPaths)] = Drletter;
									Array.Sort(global::ArtworkResolver.SkippedPaths);
								}
							}
						}
					}
					finally
					{
						if (d is global::System.IDisposable)
						{
							(d as global::System.IDisposable).Dispose();
						}
					}
				}
			}
			if (Array.BinarySearch(global::ArtworkResolver.SkippedPaths, DrWord) >= 0)
			{
				IsRememberedDrive = true;
			}
			else
			{
				IsRememberedDrive = false;
			}
		}
		return IsRememberedDrive;
	} // IsRememberedDrive
	/// <summary>
	/// Rewrites curdir in place; paths of two characters or fewer are left alone. Without
	/// forward-slash paths, a path starting with a single backslash and containing \DATA\ in any
	/// case gets AppState2.subst_path prefixed and nothing more is done. With forward-slash paths,
	/// a leading / gets the prefix only if the prefixed file exists in FileCache. Otherwise a path
	/// with no drive colon that does not start with FileCache.PathSeparator goes through
	/// Path.GetFullPath, which can throw; every caller shown here catches that.
	/// </summary>
	public static void NormalizePath (ref string curdir)
	{
		
		if (Strings.Len(curdir) > 2)
		{
			if (!MediaHelper.UsesForwardSlashPaths())
			{
				// Example: \music\Data\a.jpg becomes subst_path + \music\Data\a.jpg, since UCase
				// makes the DATA test case-insensitive, while \\server\DATA\x is left to the later
				// steps.
				if (Operators.CompareString(Strings.Left(curdir, 1), @"\", false) == 0 & Operators.CompareString(Strings.Mid(curdir, 2, 1), @"\", false) != 0 && Strings.InStr(Strings.UCase(curdir), @"\DATA\") > 0)
				{
					// if start with \ and not with 2 \
					curdir = AppState2.subst_path + curdir;
					return;
				}
			}
			else if (Operators.CompareString(Strings.Left(curdir, 1), "/", false) == 0 && FileCache.FileExists(AppState2.subst_path + curdir))
			{
				curdir = AppState2.subst_path + curdir;
				return;
			}
			// Example: with c:\app as current directory, art\a.jpg becomes c:\app\art\a.jpg; c:\x
			// and paths starting with the separator are kept as they are.
			if (Operators.CompareString(Strings.Mid(curdir, 2, 1), ":", false) != 0 && Operators.CompareString(Strings.Left(curdir, 1), FileCache.PathSeparator, false) != 0)
			{
				string parent = Path.GetFullPath(curdir);
				curdir = parent;
			}
		}
	}
	/// <summary>
	/// Tells whether a path can be reached and caches the answer for the most recent path in
	/// StatusText and IsBusy, so a repeat call for the same trimmed, lowercased path returns
	/// without touching the file system. aDrive is passed by ref and comes back with backslashes
	/// replaced by FileCache.PathSeparator and possibly normalized. Paths that fail every check go
	/// into PendingItems, and later calls for them return false without probing.
	/// </summary>
	public static bool CheckUncPathAccessible (ref string aDrive)
	{
		global::System.Collections.IEnumerator v = default(global::System.Collections.IEnumerator);
		
		bool CheckUncPathAccessible = default(bool);
		
		// The replacement happens before any test, so the memo key and the \\ and \ prefix checks
		// below all see the rewritten form.
		aDrive = Strings.Replace(aDrive, @"\", FileCache.PathSeparator);
		// A path of zero or one character is memoized as unreachable.
		if (Strings.Len(aDrive) < 2)
		{
			StatusText = Strings.Trim(Strings.LCase(aDrive));
			IsBusy = false;
			CheckUncPathAccessible = IsBusy;
			return CheckUncPathAccessible;
		}
		else
		{
			// Memo hit: the stored flag is returned. The key is stored before NormalizePath runs,
			// so a relative path and its full form are cached under different keys.
			if (Operators.CompareString(StatusText, Strings.Trim(Strings.LCase(aDrive)), false) == 0)
			{
				CheckUncPathAccessible = IsBusy;
				return CheckUncPathAccessible;
			}
			else
			{
				StatusText = Strings.Trim(Strings.LCase(aDrive));
				// A path that is not UNC, has no drive colon and is not one of the forms allowed
				// when GetGlbArg_BSILE is true (a leading /, \ or j) is normalized and tested
				// again. If it still fits none of these forms, the answer is false.
				if (Operators.CompareString(Strings.Left(aDrive, 2), @"\\", false) != 0 && Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), @"\", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
				{
					try
					{
						NormalizePath(ref aDrive);
					}
					catch (Exception)
					{
						IsBusy = false;
						CheckUncPathAccessible = false;
						return CheckUncPathAccessible;
					}
					if (Operators.CompareString(Strings.Left(aDrive, 2), @"\\", false) != 0 && Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), @"\", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
					{
						IsBusy = false;
						CheckUncPathAccessible = false;
						return CheckUncPathAccessible;
					}
				}
				// A colon at zero-based index 6 or later, as in abcdef:x, makes the path
				// unreachable; a drive colon sits at index 1, and a path with no colon (-1)
				// passes.
				if (aDrive.IndexOf(":") > 5)
				{
					IsBusy = false;
					CheckUncPathAccessible = false;
					return CheckUncPathAccessible;
				}
				else
				{
					try
					{
						// Paths that already failed are listed in PendingItems. The lookup
						// compares against StatusText, so it uses the key from before
						// normalization.
						v = PendingItems.GetEnumerator();
						while (v.MoveNext())
						{
							if (Operators.CompareString(Conversions.ToString(v.Current), StatusText, false) == 0)
							{
								IsBusy = false;
								CheckUncPathAccessible = false;
								return CheckUncPathAccessible;
							}
						}
					}
					finally
					{
						if (v is global::System.IDisposable)
						{
							(v as global::System.IDisposable).Dispose();
						}
					}
					// The unknown-drive return clears IsBusy, so the next call with the same
					// path also returns false.
					if (IsKnownDrive(aDrive) == false)
					{
						IsBusy = false;
						CheckUncPathAccessible = false;
						return CheckUncPathAccessible;
					}
					else
					{
						try
						{
							// First probe; an exception counts as not found and falls through to
							// the mapping attempt.
							if (FileCache.IsExists(aDrive))
							{
								IsBusy = true;
								CheckUncPathAccessible = true;
								return CheckUncPathAccessible;
							}
						}
						catch (Exception)
						{
						}
						try
						{
							// TryMapDrive returns false for anything but a drive-letter path and
							// for any letter it has already tried, so this second probe runs only
							// after a fresh reconnection attempt.
							if (TryMapDrive(aDrive))
							{
								try
								{
									if (FileCache.IsExists(aDrive))
									{
										IsBusy = true;
										CheckUncPathAccessible = true;
										return CheckUncPathAccessible;
									}
								}
								catch (Exception)
								{
								}
							}
						}
						catch (Exception)
						{
						}
						// The failed-path list keeps the 40 most recent entries: the add that
						// makes 41 drops the oldest at index 0.
						PendingItems.Add(StatusText);
						if (PendingItems.Count > 40)
							PendingItems.RemoveAt(0);
						IsBusy = false;
						CheckUncPathAccessible = false;// here i can confirm it is not Resolving
						return CheckUncPathAccessible;
					}
				}
			}
		}
	} // CheckUncPathAccessible
	/// <summary>
	/// Same procedure as CheckUncPathAccessible but with its own memo (ServerFilter and UseCache)
	/// and its own failed-path list (CompletedItems, at most 30 entries), so the two methods never
	/// share cached answers. Under GetGlbArg_BSILE only a leading / or j is exempt from
	/// normalization here; a leading backslash is not.
	/// </summary>
	public static bool CheckNetPathAccessible (ref string aDrive)
	{
		global::System.Collections.IEnumerator v = default(global::System.Collections.IEnumerator);
		
		bool CheckNetPathAccessible = default(bool);
		
		
		aDrive = Strings.Replace(aDrive, @"\", FileCache.PathSeparator);
		if (Strings.Len(aDrive) < 2)
		{
			ServerFilter = Strings.Trim(Strings.LCase(aDrive));
			UseCache = false;
			CheckNetPathAccessible = UseCache;
			return CheckNetPathAccessible;
		}
		else
		{
			if (Operators.CompareString(ServerFilter, Strings.Trim(Strings.LCase(aDrive)), false) == 0)
			{
				CheckNetPathAccessible = UseCache;
				return CheckNetPathAccessible;
			}
			else
			{
				ServerFilter = Strings.Trim(Strings.LCase(aDrive));
				if (Operators.CompareString(Strings.Left(aDrive, 2), @"\\", false) != 0 && Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
				{
					try
					{
						NormalizePath(ref aDrive);
					}
					catch (Exception)
					{
						UseCache = false;
						CheckNetPathAccessible = false;
						return CheckNetPathAccessible;
					}
					if (Operators.CompareString(Strings.Left(aDrive, 2), @"\\", false) != 0 && Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
					{
						// Unlike CheckUncPathAccessible, this branch stores the normalized path as
						// the memo key, so a repeat call with that normalized form hits the memo
						// and returns false.
						ServerFilter = Strings.Trim(Strings.LCase(aDrive));
						UseCache = false;
						CheckNetPathAccessible = false;
						return CheckNetPathAccessible;
					}
				}
				try
				{
					// A path already in CompletedItems returns false at once; the key is
					// ServerFilter as set before normalization.
					v = CompletedItems.GetEnumerator();
					while (v.MoveNext())
					{
						if (Operators.CompareString(Conversions.ToString(v.Current), ServerFilter, false) == 0)
						{
							UseCache = false;
							CheckNetPathAccessible = false;
							return CheckNetPathAccessible;
						}
					}
				}
				finally
				{
					if (v is global::System.IDisposable)
					{
						(v as global::System.IDisposable).Dispose();
					}
				}
				if (IsKnownDrive(aDrive) == false)
				{
					UseCache = false;
					CheckNetPathAccessible = false;
					return CheckNetPathAccessible;
				}
				else
				{
					try
					{
						if (FileCache.IsExists(aDrive))
						{
							UseCache = true;
							CheckNetPathAccessible = true;
							return CheckNetPathAccessible;
						}
					}
					catch (Exception)
					{
					}
					try
					{
						if (TryMapDrive(aDrive))
						{
							try
							{
								if (FileCache.IsExists(aDrive))
								{
									UseCache = true;
									CheckNetPathAccessible = true;
									return CheckNetPathAccessible;
								}
							}
							catch (Exception)
							{
							}
						}
					}
					catch (Exception)
					{
					}
					// Keeps at most 30 failed paths, dropping the oldest first.
					CompletedItems.Add(ServerFilter);
					if (CompletedItems.Count > 30)
						CompletedItems.RemoveAt(0);
					UseCache = false;
					CheckNetPathAccessible = false;// here i can confirm it is not Resolving
					return CheckNetPathAccessible;
				}
			}
		}
	} // CheckNetPathAccessible
	/// <summary>
	/// A third copy of the same check, with its own memo (UserName and ReadOnlyMode) and its own
	/// failed-path list, FailedItems, capped at 30. Under GetGlbArg_BSILE a leading / or j is
	/// exempt from normalization, as in CheckNetPathAccessible.
	/// </summary>
	public static bool CheckRemotePathAccessible (ref string aDrive)
	{
		global::System.Collections.IEnumerator v = default(global::System.Collections.IEnumerator);
		
		bool CheckRemotePathAccessible = default(bool);
		
		
		aDrive = Strings.Replace(aDrive, @"\", FileCache.PathSeparator);
		if (Strings.Len(aDrive) < 2)
		{
			UserName = Strings.Trim(Strings.LCase(aDrive));
			ReadOnlyMode = false;
			CheckRemotePathAccessible = ReadOnlyMode;
			return CheckRemotePathAccessible;
		}
		else
		{
			if (Operators.CompareString(UserName, Strings.Trim(Strings.LCase(aDrive)), false) == 0)
			{
				CheckRemotePathAccessible = ReadOnlyMode;
				return CheckRemotePathAccessible;
			}
			else
			{
				UserName = Strings.Trim(Strings.LCase(aDrive));
				if (Operators.CompareString(Strings.Left(aDrive, 2), @"\\", false) != 0 && Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
				{
					try
					{
						NormalizePath(ref aDrive);
					}
					catch (Exception)
					{
						ReadOnlyMode = false;
						CheckRemotePathAccessible = false;
						return CheckRemotePathAccessible;
					}
					if (Operators.CompareString(Strings.Left(aDrive, 2), @"\\", false) != 0 && Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
					{
						// As in CheckNetPathAccessible, a path still unusable after normalization
						// is memoized under its normalized form.
						UserName = Strings.Trim(Strings.LCase(aDrive));
						ReadOnlyMode = false;
						CheckRemotePathAccessible = false;
						return CheckRemotePathAccessible;
					}
				}
				try
				{
					v = FailedItems.GetEnumerator();
					while (v.MoveNext())
					{
						if (Operators.CompareString(Conversions.ToString(v.Current), UserName, false) == 0)
						{
							ReadOnlyMode = false;
							CheckRemotePathAccessible = false;
							return CheckRemotePathAccessible;
						}
					}
				}
				finally
				{
					if (v is global::System.IDisposable)
					{
						(v as global::System.IDisposable).Dispose();
					}
				}
				if (IsKnownDrive(aDrive) == false)
				{
					ReadOnlyMode = false;
					CheckRemotePathAccessible = false;
					return CheckRemotePathAccessible;
				}
				else
				{
					try
					{
						if (FileCache.IsExists(aDrive))
						{
							ReadOnlyMode = true;
							CheckRemotePathAccessible = true;
							return CheckRemotePathAccessible;
						}
					}
					catch (Exception)
					{
					}
					try
					{
						if (TryMapDrive(aDrive))
						{
							try
							{
								if (FileCache.IsExists(aDrive))
								{
									ReadOnlyMode = true;
									CheckRemotePathAccessible = true;
									return CheckRemotePathAccessible;
								}
							}
							catch (Exception)
							{
							}
						}
					}
					catch (Exception)
					{
					}
					// FailedItems holds at most 30 paths; the oldest is removed first.
					FailedItems.Add(UserName);
					if (FailedItems.Count > 30)
						FailedItems.RemoveAt(0);
					ReadOnlyMode = false;
					CheckRemotePathAccessible = false;// here i can confirm it is not Resolving
					return CheckRemotePathAccessible;
				}
			}
		}
	} // CheckRemotePathAccessible
	/// <summary>
	/// Variant with no memo and no failed-path list, so every call probes again. An empty path or
	/// one made only of spaces counts as accessible; a one-character path counts as not accessible.
	/// Like the memoizing checks, it may rewrite aDrive through the separator replacement and
	/// NormalizePath.
	/// </summary>
	public static bool IsPathAccessible (ref string aDrive)
	{
		
		bool IsPathAccessible = default(bool);
		
		if (Strings.Len(Strings.Replace(aDrive, " ", "")) == 0)
		{
			IsPathAccessible = true;
		}
		else if (Strings.Len(aDrive) < 2)
		{
			IsPathAccessible = false;
			return IsPathAccessible;
		}
		else
		{
			aDrive = Strings.Replace(aDrive, @"\", FileCache.PathSeparator);
			if (Operators.CompareString(Strings.Left(aDrive, 2), @"\\", false) != 0 && Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
			{
				try
				{
					NormalizePath(ref aDrive);
				}
				catch (Exception)
				{
					IsPathAccessible = false;
					return IsPathAccessible;
				}
				if (Operators.CompareString(Strings.Left(aDrive, 2), @"\\", false) != 0 && Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
				{
					IsPathAccessible = false;
					return IsPathAccessible;
				}
			}
			// IsKnownDrive looks only at the first character, so any path starting with a dot or /
			// passes this test and is decided by FileCache.IsExists.
			if (IsKnownDrive(aDrive) == false)
			{
				IsPathAccessible = false;
				return IsPathAccessible;
			}
			else
			{
				try
				{
					if (FileCache.IsExists(aDrive))
					{
						IsPathAccessible = true;
						return IsPathAccessible;
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (TryMapDrive(aDrive))
					{
						try
						{
							if (FileCache.IsExists(aDrive))
							{
								IsPathAccessible = true;
								return IsPathAccessible;
							}
						}
						catch (Exception)
						{
						}
					}
				}
				catch (Exception)
				{
				}
				IsPathAccessible = false;
				return IsPathAccessible;
			}
		}
		return IsPathAccessible;
	} // IsPathAccessible
	/// <summary>
	/// Same probe-then-map sequence as IsPathAccessible, but aDrive is passed by value, so the
	/// caller's string is never changed. There is no \\ exemption: a UNC path must go through
	/// NormalizePath and then show a drive colon or an allowed leading / or j, or the answer is
	/// false. Anything shorter than two characters, including an empty string, gives false.
	/// </summary>
	public static bool IsDriveRootAccessible (string aDrive)
	{
		
		bool IsDriveRootAccessible = default(bool);
		
		if (Strings.Len(aDrive) < 2)
		{
			IsDriveRootAccessible = false;
			return IsDriveRootAccessible;
		}
		else
		{
			aDrive = Strings.Replace(aDrive, @"\", FileCache.PathSeparator);
			if (Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
			{
				try
				{
					NormalizePath(ref aDrive);
				}
				catch (Exception)
				{
					IsDriveRootAccessible = false;
					return IsDriveRootAccessible;
				}
				if (Operators.CompareString(Strings.Mid(aDrive, 2, 1), ":", false) != 0 && !(MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(aDrive, 1), "/", false) == 0 | MediaHelper.GetGlbArg_BSILE() & Operators.CompareString(Strings.Left(Strings.LCase(aDrive), 1), "j", false) == 0))
				{
					IsDriveRootAccessible = false;
					return IsDriveRootAccessible;
				}
			}
			if (IsKnownDrive(aDrive) == false)
			{
				IsDriveRootAccessible = false;
				return IsDriveRootAccessible;
			}
			else
			{
				try
				{
					if (FileCache.IsExists(aDrive))
					{
						IsDriveRootAccessible = true;
						return IsDriveRootAccessible;
					}
				}
				catch (Exception)
				{
				}
				try
				{
					if (TryMapDrive(aDrive))
					{
						try
						{
							if (FileCache.IsExists(aDrive))
							{
								IsDriveRootAccessible = true;
								return IsDriveRootAccessible;
							}
						}
						catch (Exception)
						{
						}
					}
				}
				catch (Exception)
				{
				}
				IsDriveRootAccessible = false;
				return IsDriveRootAccessible;
			}
		}
	} // IsDriveRootAccessible
	/// <summary>
	/// For a path whose first character is an ASCII letter followed by a colon, asks
	/// WNetGetConnection for the remote name behind that drive, using a 512-character buffer. The
	/// name is returned only when the call returns 1201; otherwise the result is an empty string.
	/// Any other path, UNC included, is returned unchanged, and a null path throws
	/// NullReferenceException at the Length check.
	/// </summary>
	public static string GetNetworkConnectionName (string path)
	{
		
		string GetNetworkConnectionName = default(string);
		
		StringBuilder builder = new StringBuilder(512);
		int BufferSize = builder.Capacity;
		// Check if it's a drive letter based path, and not a network path
		if ((path.Length > 1) && (path[1] == ':') && (((path[0] >= 'a') && (path[0] <= 'z')) || ((path[0] >= 'A') && (path[0] <= 'Z'))))
		{
			if (NativeMethods.WNetGetConnection(path.Substring(0, 2), builder, ref BufferSize) == 1201)
			{
				GetNetworkConnectionName = builder.ToString();
			}
			else
			{
				GetNetworkConnectionName = "";
			}
		}
		else
		{
			GetNetworkConnectionName = path;
		}
		return GetNetworkConnectionName;
	}
	/// <summary>
	/// Tries to reconnect a drive letter that the connected lists report but that is not a
	/// remembered one. Returns false for paths shorter than two characters, paths without a colon
	/// at index 1, letters IsConnectedDrive does not report, and letters IsRememberedDrive does
	/// report.
	/// </summary>
	public static bool TryMapDrive (string aUrl)
	{
		
		bool TryMapDrive = default(bool);
		
		if (Strings.Len(aUrl) < 2)
		{
			TryMapDrive = false;
		}
		else if (Operators.CompareString(Strings.Mid(aUrl, 2, 1), ":", false) != 0)
		{
			TryMapDrive = false;
		}
		else if (!IsConnectedDrive(aUrl))
		{
			TryMapDrive = false;
		}
		else if (IsRememberedDrive(aUrl))
		{
			TryMapDrive = false;
		}
		else
		{
			// From here on only the letter counts; for example, z:\art\a.jpg reduces to z.
			aUrl = Strings.Left(aUrl, 1);

			// ExportFolder records every letter already tried, each wrapped in ---0-| markers, so
			// a letter is attempted at most once while ExportFolder keeps its value. Example:
			// after z is tried, ExportFolder contains ---0-|z---0-|, and a later call for z:
			// returns false here.
			if (Strings.InStr(global::ArtworkResolver.ExportFolder, "---0-|" + Strings.LCase(aUrl) + "---0-|") > 0)
			{
				TryMapDrive = false;
				return TryMapDrive;
			}
			else
			{
				// The letter is recorded before the attempt, so a letter that is skipped or fails
				// below is not tried again either.
				global::ArtworkResolver.ExportFolder = global::ArtworkResolver.ExportFolder + "---0-|" + Strings.LCase(aUrl) + "---0-|";
				// The drive letter that AppState2.subst_path starts with is never remapped.
				if (Operators.CompareString(Strings.LCase(aUrl), Strings.Left(Strings.LCase(AppState2.subst_path), 1), false) == 0)
				{
					TryMapDrive = false;
					return TryMapDrive;
				}
				else
				{
					// Looks up the remote name for the letter. If one comes back,
					// AddDriveConnection is asked to connect it without restore at logon, and true
					// here means a remote name was found and a connection was requested.
					string Drive = global::ArtworkResolver.GetNetworkConnectionName(aUrl + ":");
					if (Operators.CompareString(Drive, "", false) != 0)
					{
						AddDriveConnection(Drive, Conversions.ToChar(aUrl), false);
						TryMapDrive = true;
					}
					else
					{
						TryMapDrive = false;
					}
				}
			}
		}
		return TryMapDrive;
	} // TryMapDrive
	/// <summary>
	/// Connects DriveLetter to UncPath through WNetAddConnection2, with LocalName built as the
	/// letter plus a colon, for example Z:. Throws ArgumentException for a null or empty UncPath,
	/// returns false when the call returns non-zero or throws, and true otherwise. RestoreAtLogon
	/// selects connect flag 1 instead of 0; provider and AccountId go to the call as given, null by
	/// default.
	/// </summary>
	public static bool AddDriveConnection (string UncPath, char DriveLetter, bool RestoreAtLogon, string provider = null, string AccountId = null)
	{
		
		bool AddDriveConnection = default(bool);
		
		if (string.IsNullOrEmpty(UncPath))
		{
			throw new ArgumentException("No UNC path specified", "UncPath");
		}
		else
		{
			NativeMethods.NetResource NetResource = new NativeMethods.NetResource();
			NetResource.ResourceType = 1;
			NetResource.LocalName = Conversions.ToString(DriveLetter) + ":";
			NetResource.RemoteName = UncPath;
			uint CONNECT_FLAGS = 0U;
			if (RestoreAtLogon)
				CONNECT_FLAGS = 1U;
			try
			{
				uint result = NativeMethods.WNetAddConnection2(ref NetResource, AccountId, provider, CONNECT_FLAGS);
				if (result != 0U)
				{
					AddDriveConnection = false;
					return AddDriveConnection;
				}
			}
			catch (Exception)
			{
				AddDriveConnection = false;
				return AddDriveConnection;
			}
			AddDriveConnection = true;
		}
		return AddDriveConnection;
	} // AddDriveConnection
	/// <summary>
	/// Returns a working directory path ending in a backslash, computed once and cached in
	/// ExportHeader; later calls return the cached string without checking that the folder still
	/// exists. When the MediaHelper test below is true it is subst_path plus \TEMP, otherwise
	/// Path.GetTempPath().
	/// </summary>
	public static string GetTempWorkingDirectory ()
	{
		
		string GetTempWorkingDirectory = default(string);
		
		if (Strings.Len(global::ArtworkResolver.ExportHeader) != 0)
		{
			GetTempWorkingDirectory = global::ArtworkResolver.ExportHeader;
		}
		else
		{
			string TmpFile;
			if (MediaHelper.IsThisBoxee())
			{
				TmpFile = AppState2.subst_path + @"\TEMP";
				
			}
			else
			{
				TmpFile = Path.GetTempPath();
			}
			// Calling CheckUncPathAccessible also overwrites its StatusText and IsBusy memo, and
			// may rewrite TmpFile's separators and normalize it before the folder is created and
			// cached.
			bool testval_1 = CheckUncPathAccessible(ref TmpFile);
			
			if (testval_1 == false)
			{
				AppState2.FolderUtility.CreatedirPlain(TmpFile);
			}
			// Example: subst_path + \TEMP gains a trailing backslash, while a temp path that
			// already ends in one is kept as is.
			if (Operators.CompareString(Strings.Right(TmpFile, 1), @"\", false) != 0)
				TmpFile = TmpFile + @"\";
			global::ArtworkResolver.ExportHeader = TmpFile;
			GetTempWorkingDirectory = TmpFile;
		}
		return GetTempWorkingDirectory;
	} // GetTempWorkingDirectory
	#endregion

	#region "Listing and deleting folders"
	/// <summary>
	/// Deletes a folder tree as far as it can and swallows every error, so the caller cannot tell
	/// whether anything remains. Files in each folder are first set to Normal attributes so
	/// read-only files can be deleted, then removed through FileCache.DeleteFile. Subfolders are
	/// handled recursively before the folder itself.
	/// </summary>
	public static void DeleteDirectoryTree (string folderPath)
	{
		folderPath = Strings.Replace(folderPath, @"\", FileCache.PathSeparator);
		try
		{
			if (FileCache.IsExists(folderPath))
			{
				string[] files = FileCache.GetFiles(folderPath, "*.*");
				for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
				{
					string file = files[fileIndex];
					try
					{
						File.SetAttributes(file, FileAttributes.Normal);
					}
					catch (Exception)
					{
					}
					try
					{
						FileCache.DeleteFile(file);
					}
					catch (Exception)
					{
					}
				}
				// After each subfolder is processed, the folder is listed again and every
				// subfolder still present is processed again, so folders that survived an earlier
				// pass get further attempts.
				string[] subFolders = Directory.GetDirectories(folderPath);
				for (int folderIndex = 0; folderIndex < subFolders.Length; folderIndex++)
				{
					DeleteDirectoryTree(subFolders[folderIndex]);
					string[] remainingFolders = Directory.GetDirectories(folderPath);
					for (int remainingIndex = 0; remainingIndex < remainingFolders.Length; remainingIndex++)
					{
						DeleteDirectoryTree(remainingFolders[remainingIndex]);
					}
				}
				// The folder is removed only when no subfolders are left. Directory.Delete here is
				// non-recursive, so leftover files make it throw and the folder stays.
				if (Information.UBound(Directory.GetDirectories(folderPath)) < 0)
				{
					try
					{
						Directory.Delete(folderPath);
					}
					catch (Exception)
					{
					}
				}
			}
		}
		catch (Exception)
		{
		}
	} // DeleteDirectoryTree
	/// <summary>
	/// Wraps folderPath in a DirectoryInfo and collects through CollectMatchingEntries; recursion
	/// is on by default.
	/// </summary>
	public static FileSystemInfo[] GetMatchingEntries (string folderPath, string folderPattern, string filePattern, bool recursive = true)
	{
		return CollectMatchingEntries(new DirectoryInfo(folderPath), folderPattern, filePattern, recursive);
	} // GetMatchingEntries
	/// <summary>
	/// Returns this folder's files matching filePattern, then, for each subfolder, the subfolder
	/// itself if it matches folderPattern, followed by its own results when recursive is set. A
	/// null pattern turns that kind of match off, and an empty one means *.*. If folderPattern
	/// contains system volume in any case, the method returns null; a folder whose path contains
	/// system volume is listed but not descended into.
	/// </summary>
	public static FileSystemInfo[] CollectMatchingEntries (DirectoryInfo folder, string folderPattern, string filePattern, bool recursive = true)
	{
		
		FileSystemInfo[] CollectMatchingEntries = default(FileSystemInfo[]);
		
		if (Strings.InStr(Strings.LCase(folderPattern), "system volume") == 0)
		{
			if (Strings.InStr(Strings.LCase(folder.FullName), "system volume") > 0)
			{
				recursive = false;
			}
			bool hasFolderPattern = folderPattern != null;
			bool hasFilePattern = filePattern != null;
			if (hasFolderPattern && folderPattern.Length == 0)
			{
				folderPattern = "*.*";
			}
			if (hasFilePattern && filePattern.Length == 0)
			{
				filePattern = "*.*";
			}
			ArrayList entries = new ArrayList();
			ArrayList matchedFolders = new ArrayList();
			// Publishes the last segment of the folder path as the current scan folder, for
			// example Album from C:\Music\Album; a path ending in a separator, such as C:\, gives
			// an empty segment.
			AppState2.CurrentScanFolder = Strings.Split(Strings.Replace(folder.FullName, @"\", "/"), "/")[Information.UBound(Strings.Split(Strings.Replace(folder.FullName, @"\", "/"), "/"))];
			if (hasFilePattern)
			{
				// Patterns are split on semicolons and each runs separately, so a file matching
				// two patterns, as with *.jpg;cover.*, is listed twice. A pattern that throws is
				// skipped and the rest still run.
				string[] patterns = filePattern.Split(new[] { ';' }, StringSplitOptions.None);
				for (int patternIndex = 0; patternIndex < patterns.Length; patternIndex++)
				{
					string pattern = patterns[patternIndex];
					try
					{
						entries.AddRange(folder.GetFiles(pattern));
					}
					catch (Exception)
					{
					}
				}
			}
			AppState2.FolderUtility.DoEvents();
			if (hasFolderPattern)
			{
				try
				{
					// Folder matches are kept as full paths so each subfolder can be checked
					// against them while iterating GetDirectories below; a failure here only means
					// no folder entries are added.
					DirectoryInfo[] matches = folder.GetDirectories(folderPattern);
					for (int matchIndex = 0; matchIndex < matches.Length; matchIndex++)
					{
						matchedFolders.Add(matches[matchIndex].FullName);
					}
				}
				catch (Exception)
				{
				}
			}
			try
			{
				DirectoryInfo[] subFolders = folder.GetDirectories();
				for (int folderIndex = 0; folderIndex < subFolders.Length; folderIndex++)
				{
					DirectoryInfo subFolder = subFolders[folderIndex];
					// Recursion happens for every subfolder whether or not it matched
					// folderPattern, so matching subfolders deeper in the tree are still found.
					if (matchedFolders.Contains(subFolder.FullName))
					{
						entries.Add(subFolder);
					}
					if (recursive)
					{
						try
						{
							// A failing subfolder is skipped without losing the entries already
							// collected for this folder.
							entries.AddRange(global::ArtworkResolver.CollectMatchingEntries(subFolder, folderPattern, filePattern, true));
						}
						catch (Exception)
						{
						}
					}
				}
			}
			catch (Exception)
			{
			}
			CollectMatchingEntries = (FileSystemInfo[])entries.ToArray(typeof(FileSystemInfo));
		}
		return CollectMatchingEntries;
	} // CollectMatchingEntries
	/// <summary>
	/// Wraps folderPath in a DirectoryInfo; totalSize carries the running byte total in and out and
	/// is shared by every level of the walk.
	/// </summary>
	public static FileSystemInfo[] GetSizeLimitedEntries (string folderPath, string folderPattern, string filePattern, ref long totalSize)
	{
		return CollectSizeLimitedEntries(new DirectoryInfo(folderPath), folderPattern, filePattern, ref totalSize);
	} // GetSizeLimitedEntries
	/// <summary>
	/// Like CollectMatchingEntries but always recursive, with no null-pattern or error handling,
	/// and capped at 5,242,880 bytes (5 MiB) of file content across the whole walk through the
	/// shared totalSize. Any exception from GetFiles or GetDirectories reaches the caller, and a
	/// null filePattern throws at the Split.
	/// </summary>
	public static FileSystemInfo[] CollectSizeLimitedEntries (DirectoryInfo folder, string folderPattern, string filePattern, ref long totalSize)
	{
		
		FileSystemInfo[] CollectSizeLimitedEntries = default(FileSystemInfo[]);
		
		ArrayList entries = new ArrayList();
		// Once the budget is spent, every later folder, sibling subtrees included, returns an
		// empty array without being read.
		if (totalSize > 5242880L)
		{
			CollectSizeLimitedEntries = (FileSystemInfo[])entries.ToArray(typeof(FileSystemInfo));
		}
		else
		{
			ArrayList matchedFolders = new ArrayList();
			AppState2.CurrentScanFolder = Strings.Split(Strings.Replace(folder.FullName, @"\", "/"), "/")[Information.UBound(Strings.Split(Strings.Replace(folder.FullName, @"\", "/"), "/"))];
			string[] patterns = filePattern.Split(new[] { ';' }, StringSplitOptions.None);
			for (int patternIndex = 0; patternIndex < patterns.Length; patternIndex++)
			{
				entries.AddRange(folder.GetFiles(patterns[patternIndex]));
			}
			int ownFileCount = entries.Count;
			DirectoryInfo[] matches = folder.GetDirectories(folderPattern);
			for (int matchIndex = 0; matchIndex < matches.Length; matchIndex++)
			{
				matchedFolders.Add(matches[matchIndex].FullName);
			}
			DirectoryInfo[] subFolders = folder.GetDirectories();
			for (int folderIndex = 0; folderIndex < subFolders.Length; folderIndex++)
			{
				DirectoryInfo subFolder = subFolders[folderIndex];
				if (matchedFolders.Contains(subFolder.FullName))
				{
					entries.Add(subFolder);
				}
				// Subfolders are walked, and add their own file sizes, before this folder's files
				// are counted.
				entries.AddRange(global::ArtworkResolver.CollectSizeLimitedEntries(subFolder, folderPattern, filePattern, ref totalSize));
			}
			FileSystemInfo[] found = (FileSystemInfo[])entries.ToArray(typeof(FileSystemInfo));
			// Only files add to the total; folders are listed but cost nothing. Only this
			// folder's own files are counted here, since entries from subfolders were already
			// counted in the recursive call.
			for (int entryIndex = 0; entryIndex < ownFileCount; entryIndex++)
			{
				if (found[entryIndex] is FileInfo)
				{
					totalSize = totalSize + ((FileInfo)found[entryIndex]).Length;
					if (totalSize > 5242880L)
					{
						// Stopping early is enough: the total is already over the limit, so the
						// list is cleared below.
						break;
					}
				}
			}
			// Clearing here empties this level, and since totalSize only grows, every enclosing
			// level clears too, so an over-budget walk returns nothing. Example: a subfolder with
			// 3,000,000 bytes returns its file with totalSize at 3,000,000. The parent's own
			// 3,000,000 bytes then bring it to 6,000,000, over 5,242,880, so the parent returns an
			// empty array.
			if (totalSize > 5242880L)
			{
				entries.Clear();
			}
			CollectSizeLimitedEntries = (FileSystemInfo[])entries.ToArray(typeof(FileSystemInfo));
		}
		return CollectSizeLimitedEntries;
	} // CollectSizeLimitedEntries
	#endregion
}
