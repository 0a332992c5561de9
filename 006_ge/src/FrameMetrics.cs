/// <summary>
/// Size of a texture or frame (cbn/cbj/DisplayMetrics of a texture, Surface/Metrics of an image
/// frame), and the settings a new frame is made from (DisplayInfo.FrameSettings).
/// </summary>
public sealed class FrameMetrics
{
    private int width;
    private int height;
    /// <summary>Set while the frame is drawn straight, without blending.</summary>
    public bool e;
    public bool UseVideo;

    public FrameMetrics(int width = 0, int height = 0)
    {
        this.width = width;
        this.height = height;
    }

    public int a() => width;

    public int b() => height;

    public int GetWidth() => width;

    public int GetHeight() => height;

    public void SetWidth(int value) => width = value;

    public void SetHeight(int value) => height = value;

    public void Reset()
    {
        width = 0;
        height = 0;
        UseVideo = false;
        e = false;
    }
}
