/*
 * Static module of shared flags and a default label; IsEnabled starts true, every other flag
 * starts false.
 */
using Microsoft.VisualBasic.CompilerServices;

#pragma warning disable 162, 164, 219, 414

[StandardModule]
internal sealed partial class AppOptions
{
    public static bool IsEnabled = true;

    public static bool IsDebug = false;

    public static string DefaultLabel = "";

    public static bool bhi, bhj, OverlayShown, OverlayRequested;
}
