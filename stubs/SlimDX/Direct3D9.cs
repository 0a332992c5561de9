// Stand-in for SlimDX.Direct3D9 (Direct3D 9 and D3DX meshes through SlimDX): no renderer here.
// Mesh.FromFile and textures load nothing; the device draws nothing.
using System;
using System.IO;

namespace SlimDX.Direct3D9
{
    [Flags]
    public enum VertexFormat { None = 0, Position = 2, Normal = 16, PositionNormal = 18, Texture1 = 256 }

    public enum RenderState { ZWriteEnable = 14, AlphaBlendEnable = 27, CullMode = 22, Lighting = 137, Ambient = 139 }

    public enum TransformState { View = 2, Projection = 3, World = 256 }

    public enum LightType { Point = 1, Spot = 2, Directional = 3 }

    [Flags]
    public enum MeshFlags { SystemMemory = 0x110, Managed = 0x220 }

    [Flags]
    public enum MeshOptimizeFlags { Compact = 0x1000000, AttributeSort = 0x2000000, VertexCache = 0x4000000 }

    [Flags]
    public enum LockFlags { None = 0, ReadOnly = 16 }

    public struct Material
    {
        public Color4 Diffuse, Ambient;
    }

    public struct ExtendedMaterial
    {
        public Material MaterialD3D;
        public string TextureFileName;
    }

    public struct Light
    {
        public LightType Type;
        public Color4 Diffuse, Specular;
        public Vector3 Direction;
    }

    public class Device : ComObject
    {
        public static Device FromPointer(IntPtr pointer) => new Device { ComPointer = pointer };

        public VertexFormat VertexFormat { get; set; }
        public Material Material { get; set; }
        public void SetRenderState(RenderState state, bool value) { }
        public void SetRenderState(RenderState state, int value) { }
        public void SetRenderState<T>(RenderState state, T value) where T : struct { }
        public void SetTransform(TransformState state, Matrix value) { }
        public void SetTexture(int stage, Texture texture) { }
        public void SetLight(int index, Light light) { }
        public void EnableLight(int index, bool enable) { }
    }

    public class Texture : ComObject
    {
        public static Texture FromPointer(IntPtr pointer) => new Texture { ComPointer = pointer };
    }

    public class VertexBuffer : ComObject
    {
        public DataStream Lock(int offset, int size, LockFlags flags) => new DataStream();
        public void Unlock() { }
    }

    /// <summary>A mesh read from an .x file: the stand-in checks that the file is there and holds no
    /// vertices, faces or materials.</summary>
    public class Mesh : ComObject
    {
        public static Mesh FromFile(Device device, string fileName, MeshFlags flags)
        {
            // Only the file's existence is checked; nothing is parsed, so the mesh always has zero
            // vertices and no materials, where SlimDX reads the .x file's geometry.
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Mesh file not found.", fileName);
            return new Mesh { VertexFormat = VertexFormat.PositionNormal };
        }

        public int VertexCount => 0;
        public VertexFormat VertexFormat { get; private set; }
        /// <summary>
        /// Fixed at 24, the size of a position and a normal, even after Clone to another vertex
        /// format; SlimDX reports the stride of the current format.
        /// </summary>
        public int BytesPerVertex => 24;
        public VertexBuffer VertexBuffer => new VertexBuffer();
        public Mesh Clone(Device device, MeshFlags flags, VertexFormat format) => new Mesh { VertexFormat = format };
        public void ComputeNormals() { }
        public void GenerateAdjacency(float epsilon) { }
        public void OptimizeInPlace(MeshOptimizeFlags flags) { }
        public ExtendedMaterial[] GetMaterials() => new ExtendedMaterial[0];
        public void DrawSubset(int subset) { }
    }

    public static class D3DX
    {
        public static Vector3[] GetVectors(DataStream stream, int count, int stride) => new Vector3[count];
    }
}
