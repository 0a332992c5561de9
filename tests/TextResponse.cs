using System;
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

/// <summary>
/// A web request answered in-process: the answer is worked out from the address and the posted text;
/// no answer (null) fails as an unreachable service does.
/// </summary>
sealed class TextRequest : WebRequest
{
	private readonly Uri uri;
	private readonly Func<Uri, string, string> answer;
	private readonly MemoryStream posted = new MemoryStream();

	public TextRequest(Uri uri, Func<Uri, string, string> answer)
	{
		this.uri = uri;
		this.answer = answer;
	}

	public override Uri RequestUri => uri;
	public override string Method { get; set; }
	public override WebHeaderCollection Headers { get; set; } = new WebHeaderCollection();
	public override ICredentials Credentials { get; set; }
	public override IWebProxy Proxy { get; set; }
	public override int Timeout { get; set; }
	public override long ContentLength { get; set; }
	public override string ContentType { get; set; }
	public override Stream GetRequestStream() => posted;

	public override WebResponse GetResponse()
	{
		string text = answer(uri, Encoding.UTF8.GetString(posted.ToArray()));
		if (text == null)
			throw new WebException("no answer from " + uri.Host);
		return new TextResponse(text);
	}
}
