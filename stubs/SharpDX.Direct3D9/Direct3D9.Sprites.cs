// Stand-in for SharpDX.Direct3D9 (continued): the texture, sprite and line members that 005's SpriteImage
// calls. Textures and surfaces keep their size and a pixel buffer for locking; sprites and lines draw nothing.
using System;
using System.Runtime.InteropServices;
using SharpDX.Mathematics.Interop;

namespace SharpDX.Direct3D9
{
    [Flags]
    public enum Usage { None = 0, RenderTarget = 1, SoftwareProcessing = 16, Dynamic = 512 }

    public enum Format { A8R8G8B8 = 21, X8R8G8B8 = 22 }

    public enum Pool { Default = 0, Managed = 1, SystemMemory = 2 }

    [Flags]
    public enum LockFlags { None = 0 }

    [Flags]
    public enum SpriteFlags { None = 0, AlphaBlend = 16 }

    public struct SurfaceDescription
    {
        public int Width;
        public int Height;
    }

    public partial class Device
    {
        public void ColorFill(Surface surface, RawColorBGRA color) { }
    }

    public partial class Texture
    {
        private readonly Surface level;

        public Texture(Device device, int width, int height, int levelCount, Usage usage, Format format, Pool pool) : base(IntPtr.Zero)
        {
            level = new Surface(width, height);
        }

        /// <summary>
        /// Any index returns the one surface built in the constructor; SharpDX gives each mip level
        /// its own surface.
        /// </summary>
        public Surface GetSurfaceLevel(int index) => level;
    }

    public partial class Surface
    {
        private IntPtr pixels;

        public Surface(int width, int height) : base(IntPtr.Zero)
        {
            Description = new SurfaceDescription { Width = width, Height = height };
        }

        public SurfaceDescription Description { get; }

        /// <summary>The pixels as 32-bit rows.</summary>
        public DataRectangle LockRectangle(LockFlags flags)
        {
            if (pixels == IntPtr.Zero)
            {
                // Allocated on first lock and reused; the pitch below is fixed at width times 4,
                // whereas Direct3D's driver may pad rows.
                pixels = Marshal.AllocHGlobal(Math.Max(Description.Width * Description.Height * 4, 4));
            }
            return new DataRectangle(pixels, Description.Width * 4);
        }

        public void UnlockRectangle() { }

        /// <summary>No GDI device context over the surface here.</summary>
        public IntPtr GetDC() => IntPtr.Zero;

        public void ReleaseDC(IntPtr hdc) { }
    }

    public class Sprite : ComObject
    {
        public Sprite(Device device) : base(IntPtr.Zero) { }

        public void Begin(SpriteFlags flags) { }

        public void End() { }
    }

    public class Line : ComObject
    {
        public Line(Device device) : base(IntPtr.Zero) { }

        public float Width { get; set; }

        public void Begin() { }

        public void Draw(RawVector2[] vertices, RawColorBGRA color) { }

        public void End() { }
    }
}
