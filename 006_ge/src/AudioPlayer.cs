using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// The plug-in host: plug-ins are classes in PlugIns\*.dll, loaded and initialised at the start,
/// asked before a list opens or a game starts (a false answer stops it), told when a game is
/// selected, exits or a key is pressed, asked to expand command lines, and able to queue commands
/// for the front end. Each plug-in answers through public members of these names; a member that a
/// plug-in lacks is skipped. With no plug-in every hook lets the front end go on.
/// </summary>
public static class AudioPlayer
{
    /// <summary>A game that is about to start, selected or ended, as the plug-ins see it.</summary>
    public struct LaunchRequest
    {
        public struct GameFields
        {
            public string a, b, c, d, e;
        }

        public struct ArtFields
        {
            public string a, b, c;
        }

        public struct GameDetails
        {
            public string Description, Year, Genre, Publisher, RomName;
        }

        /// <summary>Emulator name, game title, emulator path, rom.</summary>
        public string b, c, d, e;
        public GameFields f;
        public ArtFields g;
        public string EmulatorName, GameKey, EmulatorPath, RomPath;
        public GameDetails Details;
    }

    public static object[] PlugIns = new object[0];
    public static double[] PlugInVersions = new double[0];
    /// <summary>Emulator number of the request being sent (bqx, also EmulatorIndex).</summary>
    public static int bqx;
    /// <summary>The plug-ins are told of the front end's state.</summary>
    public static bool bqz;
    private static readonly Queue<string> commands = new Queue<string>();

    public static int EmulatorIndex
    {
        get => bqx;
        set => bqx = value;
    }

    /// <summary>Loads the first plug-in class of a DLL (one with an Initialize method).</summary>
    public static bool LoadPlugIn(string file, ref object plugin)
    {
        try
        {
            foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
            {
                if (type.IsClass && !type.IsAbstract && type.GetMethod("Initialize") != null && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    plugin = Activator.CreateInstance(type);
                    return true;
                }
            }
        }
        catch (Exception)
        {
        }
        return false;
    }

    public static object GetProperty(object plugin, string name) =>
        plugin.GetType().GetProperty(name)?.GetValue(plugin, null) ?? plugin.GetType().GetField(name)?.GetValue(plugin) ?? "";

    public static bool Initialize(object plugin, string version) => Call(plugin, "Initialize", version) is bool ok && ok;

    private static object Call(object plugin, string member, params object[] args)
    {
        MethodInfo method = plugin?.GetType().GetMethod(member);
        return method == null || method.GetParameters().Length != args.Length ? null : method.Invoke(plugin, args);
    }

    /// <summary>Asks every plug-in; false as soon as one answers false.</summary>
    private static bool AskAll(string member, params object[] args)
    {
        foreach (object plugin in PlugIns)
            if (Call(plugin, member, args) is bool answer && !answer)
                return false;
        return true;
    }

    private static void TellAll(string member, params object[] args)
    {
        foreach (object plugin in PlugIns)
            Call(plugin, member, args);
    }

    /// <summary>May the list of this emulator open.</summary>
    public static bool chi(string list) => AskAll("ListOpening", list);

    /// <summary>A game was selected.</summary>
    public static void a(LaunchRequest request) => TellAll("GameSelected", request);

    /// <summary>May the game start.</summary>
    public static bool a(LaunchRequest request, string arguments) => AskAll("GameStarting", request, arguments);

    public static bool Prepare(LaunchRequest request, string arguments) => a(request, arguments);

    /// <summary>The game has ended.</summary>
    public static void a(LaunchRequest request, string arguments, bool background) => TellAll("GameExited", request, background);

    /// <summary>May the front end handle this key.</summary>
    public static bool a(int keyCode, bool up, string command) => AskAll("KeyPressed", keyCode, up, command);

    /// <summary>The command line after every plug-in has expanded it.</summary>
    public static string a(string command, bool background)
    {
        foreach (object plugin in PlugIns)
            if (Call(plugin, "ExpandCommand", command, background) is string expanded)
                command = expanded;
        return command;
    }

    public static string ProcessTemplate(string template, bool background) => a(template, background);

    public static bool IsEmulatorReady(string emulator) => AskAll("EmulatorStarting", emulator);

    /// <summary>The front end is busy (1) or idle (0).</summary>
    public static void SetState(int state) => TellAll("StateChanged", state);

    /// <summary>Collects the commands the plug-ins have queued.</summary>
    public static bool HasCommands()
    {
        foreach (object plugin in PlugIns)
        {
            while (Call(plugin, "NextCommand") is string command && command != "")
                commands.Enqueue(command);
        }
        return commands.Count > 0;
    }

    public static string NextCommand() => commands.Count > 0 ? commands.Dequeue() : "";

    public static void ClearCommands() => commands.Clear();

    /// <summary>The front end is back at its lists.</summary>
    public static void c() => TellAll("MenuShown");
}
