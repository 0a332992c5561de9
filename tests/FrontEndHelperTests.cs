/*
 * Exercises the helper classes directly, without starting the front end: one-based string searches
 * and their results on empty, null or out-of-range input, null-tolerant comparisons, INI reads
 * with defaults and writes that survive a reload, registry read-back, process launching, password
 * round trips and artwork file lookup. Each test that touches the disk works in a temp folder
 * named with a fresh GUID and deletes it at the end. The INI test sets the static
 * AppState.ConfigStore and puts it back to null.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

// The front end's helper layer (006) through the 005 classes it joins: VB string fronts,
// CompareString, the INI file behind AppState.ConfigStore, the registry and Shell.
public class FrontEndHelperTests
{
    [Fact]
    public void StringFrontsAreOneBasedAndSafeOnEmpty()
    {
        Assert.Equal(3, StringUtil.af("abc", "c"));
        Assert.Equal(0, StringUtil.af("", "c"));
        Assert.Equal(0, StringHelper.af(null, "c"));
        // InStrFrom starts at position 2 of "abcb" and reports the "c" at its one-based position
        // 3. A start of 9, past the end of the four-character string, gives 0 rather than an
        // error.
        Assert.Equal(3, StringUtil.InStrFrom(2, "abcb", "c"));
        Assert.Equal(0, StringUtil.InStrFrom(9, "abcb", "c"));
        Assert.Equal(4, StringUtil.ac("abcb", "b"));
        Assert.Equal("ell", StringUtil.ap("hello", 2, 3));
        Assert.Equal("lo", StringHelper.ao("hello", 4));
        // Mid starting at 9 in the five-character "hello" gives the empty string instead of
        // throwing.
        Assert.Equal("", StringUtil.Mid("hello", 9, 2));
        Assert.Equal("ab", StringUtil.al("ab", 70));
        Assert.Equal("lo", StringUtil.@as("hello", 2));
        Assert.Equal("", StringUtil.ar("", "a", "b"));
        Assert.Equal("", StringHelper.ar(null, "a", "b"));
        Assert.Equal("abc", StringUtil.ar("abc", "", "x"));
        Assert.Equal("a-b-c", StringUtil.ar("a b c", " ", "-"));
        Assert.Equal(new[] { "a", "", "b" }, StringUtil.av("a||b", "|"));
        Assert.Equal(-1, StringUtil.bj(new string[0]));
        Assert.True(StringUtil.bv("rom.zip", "*.zip"));
        Assert.True(StringHelper.k("a[1].png", "a[[]1[]].*"));
        Assert.False(StringUtil.bv("rom.7z", "*.zip"));
        Assert.Equal("", ArrayUtil.aq(null, "a", "b"));
    }

    [Fact]
    public void CompareStringTreatsNullAsEmptyAndBinaryIsCaseSensitive()
    {
        Assert.Equal(0, StringCompare.a(null, "", false));
        Assert.Equal(0, TextCompare.a("", null, false));
        Assert.Equal(0, StringCompare.Compare("fav", "fav", false));
        Assert.NotEqual(0, StringCompare.a("fav", "FAV", false));
        Assert.Equal(0, StringCompare.a("fav", "FAV", true));
        Assert.NotEqual(0, TextCompare.a("x", "", false));
    }

    [Fact]
    public void IniFileRoundTripKeepsSectionsAndGivesDefaults()
    {
        string folder = Path.Combine(Path.GetTempPath(), "frontend-helpers-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "test.ini");
        // The file has a key written with spaces around its equals sign ("Volume = 80") and a
        // blank line before the second section, so the reads below check that both still parse.
        File.WriteAllText(path, "[General]\r\nTheme=Arcade\r\nVolume = 80\r\nWindowed=-1\r\n\r\n[VideoCapture]\r\nSeconds=30\r\n", Encoding.UTF8);

        IniFile ini = new IniFile(path);
        Assert.Equal("Arcade", ini.a("general", "THEME", "x"));
        Assert.Equal("Arcade", ini.cfl("Theme", "x"));
        // GetInt returns the stored 30 over the default 45. The next line reads "Volume = 80" as
        // 80, so the spaces around the value are trimmed.
        Assert.Equal(30, ini.GetInt("VideoCapture", "Seconds", 45));
        Assert.Equal(80, ini.GetInt("General", "Volume", 0));
        Assert.Equal("none", ini.a("VideoCapture", "Missing", "none"));
        Assert.Equal(7, ini.a("NoSection", "Count", 7));
        Assert.True(ini.a("NoSection", "Flag", true));
        Assert.True(ProcessLauncher.cgb(ini.a("General", "Windowed", "False")));

        ini.b("VideoCapture", "Seconds", 60);
        // A key new to [General] goes there, not over the next section's first line.
        ini.b("General", "Seconds", 5);
        // The file written above has no [INTERNAL] section, and the reread below asks for it as
        // "Internal".
        ini.b("INTERNAL", "SelectedGame", "12");
        // A save that fails (its folder gone) is made by the next one.
        Directory.Delete(folder, true);
        // Save reports the failed write as false instead of throwing. The folder is then
        // recreated, so the next save can write to the same path.
        Assert.False(ini.Save());
        Directory.CreateDirectory(folder);
        ini.cff();

        // A new IniFile on the same path reads the disk again, so these assertions see only what
        // the save actually wrote.
        IniFile again = new IniFile(path);
        Assert.Equal(60, again.a("videocapture", "seconds", 0));
        Assert.Equal(5, again.a("General", "Seconds", 0));
        Assert.Equal("12", again.ReadValue("Internal", "SelectedGame", ""));
        Assert.Equal("Arcade", again.a("General", "Theme", ""));
        // GetProfileName gives the file's name without its .ini extension: "test" for test.ini.
        Assert.Equal("test", again.GetProfileName());

        // ConfigReader reads through the static AppState.ConfigStore. It is pointed at the reread
        // file here and reset to null before the folder goes. XRESOLUTION is absent, so its
        // default of 640 comes back.
        AppState.ConfigStore = again;
        Assert.Equal("Arcade", ConfigReader.a("Theme", "x"));
        Assert.Equal(640, ConfigReader.a("XRESOLUTION", 640));
        Assert.Equal("12", ConfigReader.ReadValue("INTERNAL", "selectedgame", ""));
        AppState.ConfigStore = null;
        Directory.Delete(folder, true);
    }

    [Fact]
    public void RegistryReadsBackWhatItWritesUnderTheFrontEndsHiveNames()
    {
        CRegistry registry = new CRegistry();
        // The GUID in the key name gives each run a key of its own.
        string key = "Software\\RalveRixTest" + Guid.NewGuid().ToString("N");
        registry.a(cy.CurrentUserHive.a, key, "LastLoginStatus", 2, true);
        Assert.Equal("2", registry.a(RegistryRoots.RegistryHive.CurrentUser, key, "LastLoginStatus", "").ToString());
        // ReadValue and GetValue both return the given default, for a missing value and for a
        // missing subkey alike.
        Assert.Equal("none", registry.ReadValue(RegistryRoots.RegistryHive.a, key, "Missing", "none").ToString());
        Assert.Equal("none", registry.GetValue(RegistryRoots.RegistryHive.a, key + "\\Nope", "x", "none").ToString());
    }

    [Fact]
    public void ShellRunsACommandLineAndReturnsItsProcessId()
    {
        string marker = Path.Combine(Path.GetTempPath(), "frontend-helpers-" + Guid.NewGuid().ToString("N"));
        // The first launch returns a positive id. GetProcessById finds that process while its
        // one-second sleep is still running.
        int id = ProcessLauncher.a("/bin/sh -c \"sleep 1\"", 0, false);
        Assert.True(id > 0);
        Assert.Equal(id, System.Diagnostics.Process.GetProcessById(id).Id);

        // This launch returns 0 rather than an id, and the marker file already exists when it
        // returns, so the echo has finished by then.
        Assert.Equal(0, ProcessLauncher.a("\"/bin/sh\" -c \"echo x > " + marker + "\"", 1, true));
        Assert.True(File.Exists(marker));
        File.Delete(marker);

        Assert.Equal("mame -rompath pac", ProcessLauncher.a("mame -rompath [ROM]", "[rom]", "pac"));
    }

    [Fact]
    public void CipherGivesBackTheSavedPasswordOnlyWithItsKey()
    {
        Cipher cipher = new Cipher();
        cipher.a(Cipher.wc.b);
        // The stored text differs from the password, and a second encryption of the same password
        // differs from the first.
        string stored = cipher.a("s3cret", "key-one");
        Assert.NotEqual("s3cret", stored);
        Assert.NotEqual(stored, cipher.a("s3cret", "key-one"));
        Assert.Equal("s3cret", cipher.b(stored, "key-one"));
        // With the wrong key, Decrypt may throw or may return some other text. In the second case
        // the inner Assert.Equal throws instead, so ThrowsAny passes either way.
        Assert.ThrowsAny<Exception>(() => Assert.Equal("s3cret", cipher.Decrypt(stored, "key-two")));
    }

    [Fact]
    public void ArtworkLookupFindsTheFileUnderTheTitleOrItsShortForm()
    {
        string folder = Path.Combine(Path.GetTempPath(), "frontend-helpers-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "Galaga.png"), "x");
        Assert.True(FileHelper.al(folder + "\\Galaga.png"));
        Assert.False(FileHelper.al(folder + "\\Pacman.png"));
        // The title "Galaga (Namco 1981)" finds Galaga.png, so its parenthesised part is not
        // needed for a match. A missing file gives "" rather than null.
        Assert.EndsWith("Galaga.png", ArtworkResolver.FindExistingFile(folder, "Galaga (Namco 1981)", "png"));
        Assert.Equal("", ArtworkResolver.FindExistingFile(folder, "Pacman", "png"));
        // A title with its article in front or behind finds the file named the other way.
        File.WriteAllText(Path.Combine(folder, "The Simpsons (1991).avi"), "x");
        File.WriteAllText(Path.Combine(folder, "Addams Family, The (1992).avi"), "x");
        // Both sides are lower-cased, so only the file name is checked, not its letter case.
        Assert.EndsWith("the simpsons (1991).avi", ArtworkResolver.ResolveArticleFileUncached(folder, "Simpsons, The", "avi").ToLower());
        Assert.EndsWith("addams family, the (1992).avi", ArtworkResolver.ResolveArticleFileUncached(folder, "The Addams Family", "avi").ToLower());
        Assert.True(FileHelper.t(ref folder));
        Directory.Delete(folder, true);
    }
}
