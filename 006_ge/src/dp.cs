using System.Windows.Forms;

/// <summary>The mouse pointer, shown (cip) when the mouse moves and hidden (ciq) when it rests.</summary>
internal static class dp
{
    public static void cip() => Cursor.Show();

    public static void ciq() => Cursor.Hide();
}
