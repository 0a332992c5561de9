using SlimDX;

/// <summary>Device holder of MeshTextureLoader: the display (c) and the Direct3D 9 device over it (e),
/// the same ones as AppHost.c and AppHost.e.</summary>
public static class bm
{
    public static DisplayDevice c
    {
        get => AppHost.c;
        set => AppHost.c = value;
    }

    public static SlimDX.Direct3D9.Device e
    {
        get => AppHost.e;
        set => AppHost.e = value;
    }
}

/// <summary>Vertex layouts of MeshTextureLoader.</summary>
public static class cu
{
    /// <summary>A mesh vertex: position, normal and one texture coordinate (j bytes).</summary>
    public struct a
    {
        public static int j = 32;
        private Vector3 position;
        private Vector3 normal;
        private float tu;
        private float tv;

        public Vector3 bre() => position;

        public void bre(Vector3 value) => position = value;
    }
}

/// <summary>Layout slot of MeshTextureLoader (PrimaryLayout, SecondaryLayout, CurrentLayout).</summary>
public struct ey
{
}

/// <summary>Viewport slot of MeshTextureLoader (Viewport, SavedViewport).</summary>
public struct ez
{
}

/// <summary>Saved render states of MeshTextureLoader (RenderStates).</summary>
public class ew
{
}
