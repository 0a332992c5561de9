using System;

#pragma warning disable 162, 164, 219, 414

/// <summary>Disposes a bitmap, graphics or table held in a variable and sets the variable to null.</summary>
internal class GraphicsUtil
{
    public static void a<T>(ref T item) where T : class, IDisposable
    {
        if (item != null)
        {
            item.Dispose();
        }
        item = null;
    }

    public static void Release<T>(ref T item) where T : class, IDisposable => a(ref item);

    public static void DisposeTable<T>(ref T item) where T : class, IDisposable => a(ref item);
}

/// <summary>GraphicsUtil under the name the artwork files use.</summary>
internal class ImageTools : GraphicsUtil
{
}
