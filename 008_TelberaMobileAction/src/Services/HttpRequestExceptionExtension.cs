/*
 * HttpRequestException subtype that also carries the HTTP status code. The two shorter
 * constructors chain to the three-argument one, passing null for any omitted message or inner
 * exception.
 */
using System;
using System.Net;
using System.Net.Http;

namespace Telbera.MobileAction.Services;

public class HttpRequestExceptionExtension : HttpRequestException
{
    public HttpStatusCode HttpCode { get; }

    public HttpRequestExceptionExtension(HttpStatusCode code) : this(code, null, null)
    {
    }

    public HttpRequestExceptionExtension(HttpStatusCode code, string message) : this(code, message, null)
    {
    }

    public HttpRequestExceptionExtension(HttpStatusCode code, string message, Exception inner) : base(message, inner)
    {
        HttpCode = code;
    }
}
