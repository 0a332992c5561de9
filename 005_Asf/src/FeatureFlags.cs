/*
 * Holds one process-wide switch, IsEnabled, that starts as true.
 */
using System.Runtime.CompilerServices;
using System.Windows;

internal sealed class FeatureFlags
{
    public static bool IsEnabled = true;
}
