#pragma warning disable 162, 164, 219, 414

/// <summary>The main form's activity log object (MainForm.aza); the form only creates it.</summary>
internal sealed class ActivityLogger
{
}
