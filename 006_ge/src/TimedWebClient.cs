using System;
using System.Net;

#pragma warning disable 162, 164, 219, 414

/// <summary>The web client the upload posts go through: a WebClient whose requests time out.</summary>
public class TimedWebClient : WebClient
{
    /// <summary>Milliseconds a request may take.</summary>
    public int Timeout = 30000;

    protected override WebRequest GetWebRequest(Uri address)
    {
        WebRequest request = base.GetWebRequest(address);
        request.Timeout = Timeout;
        return request;
    }
}
