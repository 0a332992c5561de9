/*
 * Appends timestamped lines to the file at FileName, creating its folder first.
 */
using System;
using System.IO;

namespace Login
{
    // LOG\Login.txt: cleared at each start, one line per entry.
    public static class LogFile
    {
        /// <summary>
        /// Must be set before use; ClearLog throws while it is null.
        /// </summary>
        public static string FileName;

        public static void ClearLog()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllText(FileName, string.Empty);
        }

        public static void WriteEntry(string text)
        {
            // Any failure is swallowed, so logging never stops the caller.
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                File.AppendAllText(FileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}\r\n", DateTime.Now, text));
            }
            catch
            {
            }
        }

        public static void WriteEntry(string method, string className, string message, string stackTrace)
        {
            // The stack trace goes on the line after the message, under one timestamp.
            WriteEntry(string.Format("Error in {0}.{1}: {2}\r\n{3}", className, method, message, stackTrace));
        }
    }
}
