using System;
using System.Text;

#pragma warning disable 162, 164, 219, 414

// Shell folder lookup (SHGetSpecialFolderPath): the CSIDL numbers are Environment.SpecialFolder's values.
partial class ay
{
    public static bool v(IntPtr owner, StringBuilder path, int folder, bool create)
    {
        path.Append(Environment.GetFolderPath((Environment.SpecialFolder)folder));
        return path.Length > 0;
    }
}
