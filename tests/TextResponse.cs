using System.IO;
using System.Net;
using System.Text;

/// <summary>A web answer with a fixed text body, for the tests that answer the front end's requests in-process.</summary>
sealed class TextResponse : WebResponse
{
	private readonly byte[] body;

	public TextResponse(string body)
	{
		this.body = Encoding.UTF8.GetBytes(body);
	}

	public override long ContentLength { get => body.Length; set { } }
	public override WebHeaderCollection Headers => new WebHeaderCollection();
	public override Stream GetResponseStream() => new MemoryStream(body);
}
