/// <summary>fe-mainform's piece of ActivityLogger: the main loop reports input or a playing video on each
/// pass (c). Nothing in this build keeps an activity log, so the report is taken and dropped.</summary>
internal sealed partial class ActivityLogger
{
    public void c()
    {
    }
}
