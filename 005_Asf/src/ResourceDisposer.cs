/*
 * Static helpers that dispose one GDI+, I/O or data object through a ref parameter and then set
 * the caller's variable to null, so a repeat call on the same variable finds null and does
 * nothing. Every Dispose call sits in a try whose exception is swallowed. DisposeBitmap and
 * DisposeGraphics clear the variable even when Dispose throws, while the other object helpers
 * leave it set in that case. ReleaseHandles works on integer handles instead of objects.
 */
using SlimDX.Multimedia;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal sealed class ResourceDisposer
{
    /// <summary>
    /// The ref parameter is what lets the null assignment reach the caller's variable.
    /// </summary>
    public static void DisposeBitmap(ref Bitmap bitmap)
    {
        if (!(bitmap == null))
        {
            try
            {
                bitmap.Dispose();
                bitmap = null;
            }
            catch (Exception ex)
            {
                bitmap = null;
            }
        }
    }

    public static void DisposeSolidBrush(ref SolidBrush brush)
    {
        if (!(brush == null))
        {
            try
            {
                brush.Dispose();
                brush = null;
            }
            catch (Exception ex)
            {
            }
        }
    }

    public static void DisposeGraphics(ref Graphics graphics)
    {
        if (!(graphics == null))
        {
            try
            {
                graphics.Dispose();
                graphics = null;
            }
            catch (Exception ex)
            {
                graphics = null;
            }
        }
    }

    public static void DisposeImage(ref Image image)
    {
        if (!(image == null))
        {
            try
            {
                image.Dispose();
                image = null;
            }
            catch (Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// Makes two calls on secondaryHandle and then two on handle, each in its own try, so a failure
    /// in one still lets the rest run. A zero value skips that handle's calls. Only handle is
    /// passed by ref, so only the caller's handle variable is reset to 0.
    /// </summary>
    public static void ReleaseHandles(ref int handle, int secondaryHandle)
    {
        if (secondaryHandle != 0)
        {
            try
            {
                global::a.hj(secondaryHandle);
            }
            catch (Exception)
            {
            }
            try
            {
                global::a.gk(secondaryHandle);
            }
            catch (Exception)
            {
            }
            secondaryHandle = 0;
        }
        if (handle != 0)
        {
            try
            {
                global::a.ge(handle);
            }
            catch (Exception)
            {
            }
            try
            {
                global::a.fx(handle);
            }
            catch (Exception)
            {
            }
            handle = 0;
        }
    }

    public static void DisposeTextWriter(ref TextWriter textWriter)
    {
        if (textWriter != null)
        {
            try
            {
                textWriter.Dispose();
                textWriter = null;
            }
            catch (Exception ex)
            {
            }
        }
    }

    public static void DisposeStreamWriter(ref StreamWriter streamWriter)
    {
        if (streamWriter != null)
        {
            try
            {
                streamWriter.Dispose();
                streamWriter = null;
            }
            catch (Exception ex)
            {
            }
        }
    }

    public static void DisposeStreamReader(ref StreamReader streamReader)
    {
        if (streamReader != null)
        {
            try
            {
                streamReader.Dispose();
                streamReader = null;
            }
            catch (Exception ex)
            {
            }
        }
    }

    public static void DisposeDataTable(ref DataTable dataTable)
    {
        if (dataTable != null)
        {
            try
            {
                dataTable.Dispose();
                dataTable = null;
            }
            catch (Exception ex)
            {
            }
        }
    }
}
