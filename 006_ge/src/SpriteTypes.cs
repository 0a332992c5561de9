using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 005's sprite options (SpriteImage.RenderOptions): the size of the image and how it is drawn.
/// </summary>
public class ea
{
	private int width;
	private int height;

	/// <summary>d: made; e/f: flipped horizontally/vertically; j: dynamic texture; l/m: skip clearing; o: locked.</summary>
	public bool d, e, f, g, j, k, l, m, o;

	/// <summary>Screen index; above zero the image draws straight to the screen.</summary>
	public int n;

	public xz bus;

	public struct xz
	{
		/// <summary>b/d: the image is the screen or the back buffer.</summary>
		public bool b, d;
	}

	public int a()
	{
		return width;
	}

	public void a(int value)
	{
		width = value;
	}

	public int b()
	{
		return height;
	}

	public void b(int value)
	{
		height = value;
	}
}

/// <summary>A locked pixel buffer: its address and length.</summary>
public class eb
{
	public IntPtr a;
	public long b;
}

/// <summary>A sprite's transform (SpriteImage.SetTransform).</summary>
public struct ec
{
}

/// <summary>How SpriteImage.BlitTo copies.</summary>
public enum ed
{
	Copy
}

/// <summary>
/// 005's APNG reader: an .apng file without an animation control chunk (acTL) is a plain PNG, read
/// from s; otherwise clh() lists its frames, each with the size and delay of its frame control chunk (fcTL).
/// </summary>
public class dk
{
	public Stream s;
	private readonly List<Frame> frames = new List<Frame>();
	private readonly bool animated;

	public dk(string path, bool loop, RenderHost host)
	{
		byte[] data = File.ReadAllBytes(path);
		// The 8-byte signature, then chunks: length (big-endian), type, data, CRC.
		int pos = 8;
		while (pos + 8 <= data.Length)
		{
			int length = data[pos] << 24 | data[pos + 1] << 16 | data[pos + 2] << 8 | data[pos + 3];
			string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
			int body = pos + 8;
			if (type == "acTL")
			{
				animated = true;
			}
			else if (type == "fcTL" && length >= 26)
			{
				frames.Add(new Frame(new Control(ReadUInt(data, body + 4), ReadUInt(data, body + 8), (ushort)(data[body + 20] << 8 | data[body + 21]), (ushort)(data[body + 22] << 8 | data[body + 23]))));
			}
			pos = body + length + 4;
		}
		s = new MemoryStream(data);
	}

	private static uint ReadUInt(byte[] data, int pos)
	{
		return (uint)(data[pos] << 24 | data[pos + 1] << 16 | data[pos + 2] << 8 | data[pos + 3]);
	}

	/// <summary>True for a plain (not animated) PNG.</summary>
	public bool clf()
	{
		return !animated || frames.Count == 0;
	}

	public Frame[] clh()
	{
		return frames.ToArray();
	}

	public void a(bool disposing)
	{
		if (s != null)
		{
			s.Dispose();
			s = null;
		}
	}

	public class Frame
	{
		private readonly Control control;

		public Frame(Control control)
		{
			this.control = control;
		}

		public Control clu()
		{
			return control;
		}
	}

	/// <summary>A frame control chunk: width, height, and the delay as numerator over denominator seconds.</summary>
	public class Control
	{
		private readonly uint width, height;
		private readonly ushort delayNum, delayDen;

		public Control(uint width, uint height, ushort delayNum, ushort delayDen)
		{
			this.width = width;
			this.height = height;
			this.delayNum = delayNum;
			this.delayDen = delayDen;
		}

		public uint a()
		{
			return width;
		}

		public uint b()
		{
			return height;
		}

		public ushort cln()
		{
			return delayNum;
		}

		public ushort clp()
		{
			return delayDen;
		}
	}
}
