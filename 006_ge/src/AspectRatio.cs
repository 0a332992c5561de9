/// <summary>Width (a) and height (b) of a picture, read and set while it is fitted.</summary>
public class AspectRatio
{
    private int width;
    private int height;

    public int a() => width;

    public void a(int value) => width = value;

    public int b() => height;

    public void b(int value) => height = value;
}
