/*
 * WebClient subclass whose request hook forces UTF-8, stamps a fixed User-Agent on every HTTP
 * request, and, when the form-field collection holds entries, turns the request into a URL-encoded
 * POST. It writes that body to the request stream before returning the request to WebClient.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

internal sealed class FormPostClient : WebClient
{
  private NameValueCollection formFields;

  public NameValueCollection GetFormFields()
  {
    return this.formFields;
  }

  /// <summary>
  /// Runs each time WebClient builds a request, so the encoding and User-Agent are applied on every
  /// call, not once per client.
  /// </summary>
  protected override WebRequest GetWebRequest(Uri address)
  {
    this.Encoding = Encoding.UTF8;
    WebRequest webRequest = base.GetWebRequest(address);
    HttpWebRequest httpWebRequest = webRequest as HttpWebRequest;
    httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;) RalveRix APP_ID_PLACEHOLDER";
    if (httpWebRequest != null && this.GetFormFields() != null && this.GetFormFields().Count > 0)
    {
      StringBuilder stringBuilder = new StringBuilder();
      httpWebRequest.Method = "POST";
      int count = this.GetFormFields().Count;
      int last = checked (count - 1);
      // Pairs are joined as key=value with '&' between them and none after the last; fields a→"1"
      // and b→"x y" give the body a=1&b=x%20y.
      for (int index = 0; index <= last; ++index)
      {
        stringBuilder.AppendFormat("{0}={1}", Uri.EscapeDataString(this.GetFormFields().GetKey(index)), Uri.EscapeDataString(this.GetFormFields().Get(index)));
        if (index < checked (this.GetFormFields().Count - 1))
          stringBuilder.Append("&");
      }
      // ASCII is enough because Uri.EscapeDataString leaves only unreserved ASCII characters and
      // percent escapes. ContentLength must equal the number of bytes written below.
      byte[] bytes = Encoding.ASCII.GetBytes(stringBuilder.ToString());
      httpWebRequest.ContentLength = (long) bytes.Length;
      httpWebRequest.ContentType = "application/x-www-form-urlencoded";
      Stream requestStream = httpWebRequest.GetRequestStream();
      requestStream.Write(bytes, 0, bytes.Length);
      requestStream.Close();
      requestStream.Dispose();
    }

    return webRequest;
  }
}
