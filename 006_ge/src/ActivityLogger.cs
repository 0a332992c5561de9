#pragma warning disable 162, 164, 219, 414

/// <summary>The main form's activity log object (MainForm.aza): the form creates it and reports activity (c).</summary>
internal sealed partial class ActivityLogger
{
}
