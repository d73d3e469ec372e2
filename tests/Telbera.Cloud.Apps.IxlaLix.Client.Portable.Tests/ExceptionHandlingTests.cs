using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Xunit;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Tests
{
    public class ExceptionHandlingTests
    {
        private static HttpResponseMessage Response(int code, string header = null, string value = null)
        {
            var response = new HttpResponseMessage((HttpStatusCode)code) { Content = new StringContent("") };
            if (header != null)
            {
                response.Headers.Add(header, value);
            }
            return response;
        }

        [Fact]
        public void NoResponseIsAConnectionError()
        {
            // A null response maps to the connection error.
            Assert.Equal(ExceptionHandling.CloudConnectionError, ExceptionHandling.GetMessage(null));
        }

        [Fact]
        public void BadRequestTellsAnUnavailableCloudFromAnInvalidEnvironment()
        {
            // For a 400, only the octet-stream content type separates an unavailable cloud from an
            // invalid environment, and plain content gives the environment message.
            var octet = Response(400);
            octet.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

            Assert.Equal(ExceptionHandling.CloudUnavailableError, ExceptionHandling.GetMessage(octet));
            Assert.Equal("Environment doesn't exist or invalid.", ExceptionHandling.GetMessage(Response(400)));
        }

        [Fact]
        public void HeadersGiveTheTextAfterTheirFirstColon()
        {
            // Only the text after the first colon is kept, leading space included, and a newline
            // is appended.
            Assert.Equal(" Invalid username/password" + System.Environment.NewLine,
                ExceptionHandling.GetMessage(Response(401, "X-IFSCloud-AuthorizationError", "Auth: Invalid username/password")));
            Assert.Equal(" no app" + System.Environment.NewLine,
                ExceptionHandling.GetMessage(Response(404, "X-IFSCloud-AppError", "App: no app")));
        }

        [Fact]
        public void ServerErrorsAreCutAtTheStackAndNtlmMeansBadCredentials()
        {
            // For a 500 the header text is cut before "Stack trace", so "E: boom Stack trace"
            // gives " boom ".
            Assert.Equal(" boom ", ExceptionHandling.GetMessage(Response(500, "X-IFSCloud-ResourceError", "E: boom Stack trace")));
            // An NTLM negotiation failure in a 500 is reported as bad credentials, not as the
            // header text.
            Assert.Equal(ExceptionHandling.InvalidCredentialsMessage,
                ExceptionHandling.GetMessage(Response(500, "X-IFSCloud-CloudError", "E: Unsupported negotiation mechanism 'NTLM'.")));
        }

        [Fact]
        public void OtherCasesFallBack()
        {
            // A 404 without an app header falls back to a message that starts with the given
            // service name.
            Assert.StartsWith("Svc request failed", ExceptionHandling.GetMessage(Response(404), "Svc"));
            Assert.Equal("Unauthorized", ExceptionHandling.GetMessage(Response(401)));
            Assert.Equal("Unhandled response code: 503", ExceptionHandling.GetMessage(Response(503)));
        }
    }
}
