#pragma warning disable 162, 164, 219, 414

/// <summary>The main form's activity log object (MainForm.aza): the form creates it and reports activity (c).</summary>
internal sealed partial class ActivityLogger
{
    /// <summary>The main loop reports input or a playing video on each pass. Nothing in this build keeps an
    /// activity log, so the report is taken and dropped.</summary>
    public void c()
    {
    }
}
