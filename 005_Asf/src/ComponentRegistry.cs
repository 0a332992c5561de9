/// <summary>
/// Shares a generation counter and one ce instance, created at load, process-wide.
/// </summary>
internal sealed class ComponentRegistry
{
    public static int Generation;

    public static ce Services = new ce();
}
