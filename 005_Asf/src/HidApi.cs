/*
 * Declares P/Invoke entry points into the native hidapi library. They cover enumerating devices by
 * vendor and product id, opening a device by path, reading, writing, setting non-blocking mode and
 * closing.
 */
using System;
using System.Runtime.InteropServices;

internal sealed class HidApi
{
	/// <summary>
	/// The returned device list is native memory and is released through hid_free_enumeration.
	/// </summary>
	[DllImport("hidapi")]
	public static extern IntPtr hid_enumerate(ushort vendorId, ushort productId);

	[DllImport("hidapi")]
	public static extern int hid_read(IntPtr device, byte[] data, nuint length);

	[DllImport("hidapi")]
	public static extern void hid_free_enumeration(IntPtr devices);

	[DllImport("hidapi")]
	public static extern void hid_close(IntPtr device);

	[DllImport("hidapi")]
	public static extern IntPtr hid_open_path(string path);

	[DllImport("hidapi")]
	public static extern int hid_set_nonblocking(IntPtr device, int nonblock);

	[DllImport("hidapi")]
	public static extern int hid_write(IntPtr device, byte[] data, nuint length);
}
