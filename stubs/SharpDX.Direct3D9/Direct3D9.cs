// Stand-in for SharpDX.Direct3D9 (the Direct3D 9 renderer of SharpDX), which is not served and has no
// device here. Only the members the front end calls. The device draws nothing; Direct3D finds no adapter.
using System;
using System.Collections.Generic;
using SharpDX.Mathematics.Interop;

namespace SharpDX.Direct3D9
{
    [Flags]
    public enum ClearFlags { None = 0, Target = 1, ZBuffer = 2, Stencil = 4 }

    public enum RenderState { ZWriteEnable = 14, AlphaBlendEnable = 27, CullMode = 22, Lighting = 137, Ambient = 139 }

    public enum Cull { None = 1, Clockwise = 2, Counterclockwise = 3 }

    public class Direct3D : ComObject
    {
        public Direct3D() : base(IntPtr.Zero) { }

        /// <summary>
        /// A new empty list on each read, where SharpDX lists the system's display adapters.
        /// </summary>
        public IList<AdapterInformation> Adapters => new List<AdapterInformation>();
    }

    public class AdapterInformation
    {
        public AdapterDetails Details { get; } = new AdapterDetails();
    }

    public class AdapterDetails
    {
        public string Description { get; set; } = "";
    }

    public partial class Device : ComObject
    {
        public Device() : base(IntPtr.Zero) { }

        public void Clear(ClearFlags flags, RawColorBGRA color, float z, int stencil) { }
        public void BeginScene() { }
        public void EndScene() { }
        public void SetRenderState(RenderState state, bool value) { }
        public void SetRenderState(RenderState state, int value) { }
        public void SetRenderState<T>(RenderState state, T value) where T : struct { }
        public void EnableLight(int index, bool enable) { }
    }

    public partial class Surface : ComObject
    {
        public Surface() : base(IntPtr.Zero) { }
    }

    public partial class Texture : ComObject
    {
        public Texture() : base(IntPtr.Zero) { }
    }

    public class Effect : ComObject
    {
        public Effect() : base(IntPtr.Zero) { }

        /// <summary>
        /// Always one pass; SharpDX returns the pass count of the effect's technique.
        /// </summary>
        public int Begin() => 1;
        public void BeginPass(int pass) { }
        public void EndPass() { }
        public void End() { }
    }
}
