// Stand-in for powering off the PC: it only writes the request to the log and never shuts this machine down.
namespace Login
{
    public static class Shutdown
    {
        public static void ShutdownPC()
        {
            LogFile.WriteEntry("ShutdownPC: the PC would be shut down now (stand-in, nothing powered off).");
        }
    }
}
