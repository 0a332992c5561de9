using System.Drawing;

// The rest of 005's SpriteImage: the fields its file uses and does not declare.
public sealed partial class SpriteImage
{
	/// <summary>
	/// The source bitmap that the texture is made from (kept for GDI drawing and reloads).
	/// </summary>
	private Bitmap bzc;

	private Graphics bzl;

	/// <summary>
	/// The colour of drawn lines and outlines.
	/// </summary>
	private Color bzp = Color.White;

	private System.IDisposable bzn;

	private System.IDisposable byo;

	private System.IDisposable byp;
}
