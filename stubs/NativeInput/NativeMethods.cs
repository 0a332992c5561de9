// Stand-in for the front end's network-drive imports (mpr WNetGetConnection, WNetAddConnection2): no
// Windows network drives here, so no drive is a network drive and none can be connected.
using System.Text;

public static class NativeMethods
{
    public const int ErrorNotConnected = 2250;
    public const uint ErrorNoNetwork = 1222;

    public struct NetResource
    {
        public int Scope;
        public int ResourceType;
        public int DisplayType;
        public int Usage;
        public string LocalName;
        public string RemoteName;
        public string Comment;
        public string Provider;
    }

    public static int WNetGetConnection(string localName, StringBuilder remoteName, ref int length) => ErrorNotConnected;

    public static uint WNetAddConnection2(ref NetResource resource, string password, string userName, uint flags) => ErrorNoNetwork;
}
