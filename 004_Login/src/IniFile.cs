using System;

namespace Login
{
    // An INI file read and edited through 008's inireader; what was written is saved on Dispose.
    public class IniFile : UpgradeConfig.inireader, IDisposable
    {
        public IniFile(string path) : base(path)
        {
        }

        public void Dispose()
        {
            Flush();
        }
    }
}
