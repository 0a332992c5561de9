/*
 * Declares data shapes with no behavior of their own: enums, a COM storage interface for interop,
 * a plain record struct, event delegate types and a small hierarchy of read-only track interfaces.
 * Nothing here holds state or calls another member; the interfaces and delegates only fix
 * contracts that implementing or subscribing code must match.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace TagLib.Asf
{
    /// <summary>
    /// Only Unicode has an explicit value and the rest count up by one, so Bytes is 1 and Guid is
    /// 6; inserting or reordering members shifts every later number.
    /// </summary>
    internal enum DataType
    {
        Unicode = 0,
        Bytes,
        Bool,
        DWord,
        QWord,
        Word,
        Guid
    }
}

public enum SwitchState
{
    Off,
    On
}

public enum LogLevel
{
    Trace,
    Debug,
    Info,
    Error
}

/// <summary>
/// Methods are bound by position in the COM vtable after the three IUnknown slots, so their
/// declared order must not change; PreserveSig makes each call return its raw HRESULT as the int
/// instead of throwing on failure.
/// </summary>
[Guid("0000000b-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
internal interface IComStorage
{
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int CreateStream([In][MarshalAs(UnmanagedType.LPWStr)] string name, [In] int mode, [In] int reserved1, [In] int reserved2, out IStream stream);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int OpenStream([In][MarshalAs(UnmanagedType.LPWStr)] string name, [In] IntPtr reserved1, [In] int mode, [In] int reserved2, out IStream stream);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int CreateStorage([In][MarshalAs(UnmanagedType.LPWStr)] string name, [In] int mode, [In] int reserved1, [In] int reserved2, out IComStorage storage);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int OpenStorage([In][MarshalAs(UnmanagedType.LPWStr)] string name, [In] IComStorage priority, [In] int mode, [In] int exclude, [In] int reserved, out IComStorage storage);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int CopyTo([In] int excludeCount, [In] System.Guid[] excludeIds, [In] string[] excludeNames, [In] IComStorage destination);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int CopyElement([In][MarshalAs(UnmanagedType.LPWStr)] string name, [In] IComStorage destination, [In][MarshalAs(UnmanagedType.LPWStr)] string newName, [In] int flags);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int SetFlags([In] int flags);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int Revert();
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int GetSettingObject([In] int reserved1, [In] IntPtr reserved2, [In] int reserved3, [MarshalAs(UnmanagedType.Interface)] out object result);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int DestroyElement([In][MarshalAs(UnmanagedType.LPWStr)] string name);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int RenameElement([In][MarshalAs(UnmanagedType.LPWStr)] string oldName, [In][MarshalAs(UnmanagedType.LPWStr)] string newName);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int SetElementTimes([In][MarshalAs(UnmanagedType.LPWStr)] string name, [In] FILETIME created, [In] FILETIME accessed, [In] FILETIME modified);
    /// <summary>
    /// LPStruct marshals the Guid as a pointer to it rather than by value.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int SetClass([In][MarshalAs(UnmanagedType.LPStruct)] Guid classId);
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int SetStateBits([In] int stateBits, [In] int mask);
    /// <summary>
    /// The STATSTG result is written by the callee through the out parameter.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig)]
    int Stat(out STATSTG statistics, [In] int flags);
}

public enum Alignment
{
    Left,
    Center,
    Right
}

/// <summary>
/// Plain field bag with no constructor, so a default instance holds null strings, zero numbers and
/// IntPtr.Zero for Handle.
/// </summary>
internal struct ItemRecord
{
    public string Name;
    public ushort MajorVersion;
    public ushort MinorVersion;
    public string Path;
    public ushort BuildNumber;
    public string Vendor;
    public string Product;
    public ushort Revision;
    public ushort Flags;
    public int Size;
    public IntPtr Handle;
}

namespace System.Data.Odbc
{
    /// <summary>
    /// Each delegate follows the sender-plus-arguments event pattern, taking an event-args type
    /// from this namespace.
    /// </summary>
    internal delegate void OdbcInfoMessageEventHandler(object sender, OdbcInfoMessageEventArgs e);
    internal delegate void OdbcRowUpdatedEventHandler(object sender, OdbcRowUpdatedEventArgs e);
    internal delegate void OdbcRowUpdatingEventHandler(object sender, OdbcRowUpdatingEventArgs e);
}

/// <summary>
/// Read-only contract shared by video, audio and subtitle tracks; each derived interface adds only
/// getters.
/// </summary>
internal interface ITrack
{
    TimeSpan Duration { get; }
    int Number { get; }
    string Label { get; }
}

internal interface IVideoTrack : ITrack
{
    int Width { get; }
    int Height { get; }
    int Bitrate { get; }
}

internal interface IRankable
{
    int Rank { get; }
}

internal interface IAudioTrack : ITrack
{
    int Channels { get; }
    int SampleRate { get; }
}

internal interface ISubtitleTrack : ITrack
{
    int Offset { get; }
    int Scale { get; }
    int Layer { get; }
}

namespace wiimote
{
    /// <summary>
    /// Values are explicit, so they stay fixed if members are reordered.
    /// </summary>
    public enum WiimoteType
    {
        WIIMOTE = 0,
        WIIMOTEPLUS = 1,
        PROCONTROLLER = 2
    }
}
