// Stand-in for SlimDX (Direct3D 9 / D3DX through SlimDX): no renderer here.
// Only the members the front end calls. Meshes and textures load nothing, a device draws nothing.
using System;
using System.Drawing;

namespace SlimDX
{
    public abstract class ComObject : IDisposable
    {
        public IntPtr ComPointer { get; protected set; }
        public void Dispose() { }
    }

    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3 operator *(Vector3 a, float s) => new Vector3(a.X * s, a.Y * s, a.Z * s);
    }

    public struct Matrix
    {
        public static Matrix RotationYawPitchRoll(float yaw, float pitch, float roll) => new Matrix();
        public static Matrix LookAtLH(Vector3 eye, Vector3 target, Vector3 up) => new Matrix();
        public static Matrix PerspectiveFovLH(float fov, float aspect, float near, float far) => new Matrix();
    }

    public struct Color4
    {
        public float Alpha, Red, Green, Blue;
        public static explicit operator Color4(Color c) =>
            new Color4 { Alpha = c.A / 255f, Red = c.R / 255f, Green = c.G / 255f, Blue = c.B / 255f };
    }

    /// <summary>A locked buffer: holds no vertex data, so reads give default values.</summary>
    public class DataStream : IDisposable
    {
        public T[] ReadRange<T>(int count) where T : struct => new T[count];
        public void WriteRange<T>(T[] data) where T : struct { }
        public void Dispose() { }
    }
}

namespace SlimDX.Multimedia
{
    /// <summary>Present so that the imported namespace exists; nothing of it is used.</summary>
    public static class Namespace { }
}

namespace SlimDX.Windows
{
    /// <summary>Present so that the imported namespace exists; nothing of it is used.</summary>
    public static class Namespace { }
}
