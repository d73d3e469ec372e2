/*
 * Turns an HTTP response, or the lack of one, into a single message string for the user.
 * GetMessage branches on the numeric status code. For some codes it reads the first value of a
 * status-specific error header. It passes that value through the private TrimColon and TrimStack
 * extensions, which drop the text up to the first colon and cut everything from the word Stack
 * onward. If no branch produced text, the response's reason phrase is used. GetMessage returns
 * three of the public constants directly.
 */
using System;
using System.Linq;
using System.Net.Http;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public static class ExceptionHandling
    {
        public const string InvalidCredentialsMessage = "Invalid username/password";
        public const string CloudConnectionError = "Could not connect with cloud server. Please check your network connection.";
        public const string AdfsOnlyMessage = "This system requires ADFS authentication";
        public const string CloudUnavailableError = "The cloud is not available";
        public const string SessionTimeoutError = "Session Timeout";

        /// <summary>
        /// serviceName is only used for a 404 that has no application-error header; in that case it
        /// is embedded in the returned text.
        /// </summary>
        public static string GetMessage(HttpResponseMessage response, string serviceName = null)
        {
            var message = string.Empty;

            // A null response means no answer arrived, so the network message is returned without
            // inspecting anything else.
            if (response == null)
            {
                message = CloudConnectionError;
            }
            else
            {
                var statusCode = (int) response.StatusCode;
                switch (statusCode)
                {
                    case 400:
                        // Any content type other than octet-stream gives the environment message,
                        // including a missing body or a missing header; only an octet-stream body
                        // maps to the unavailable text.
                        if (response.Content?.Headers.ContentType?.MediaType != "application/octet-stream")
                        {
                            message = "Environment doesn't exist or invalid.";
                        }
                        else
                        {
                            message = CloudUnavailableError;
                        }
                        break;
                    case 401:
                        if(response.Headers.Contains("X-IFSCloud-AuthorizationError"))
                        {
                            // Only the first header value is used; any further values are ignored.
                            var error = response.Headers.GetValues("X-IFSCloud-AuthorizationError").First();
                            // This appends rather than assigns, so the result keeps the newline
                            // that TrimColon adds. With no header the message stays empty and the
                            // reason-phrase fallback applies.
                            message += error.TrimColon();
                        }
                        break;
                    case 404:
                        if (response.Headers.Contains("X-IFSCloud-AppError"))
                        {
                            var error = response.Headers.GetValues("X-IFSCloud-AppError").First();                            
                            message += error.TrimColon();
                        }
                        else if (!string.IsNullOrEmpty(serviceName))
                        {
                            // This assigns rather than appends. If neither branch runs, the empty
                            // message falls back to the reason phrase.
                            message = $"{serviceName} request failed due to service unavailability or you are using an older version. Please contact your system administrator.";
                        }
                        break;
                    case 500:
                        // The two headers are checked independently. When both are present their
                        // texts are concatenated, and each ends in a newline unless TrimStack cut
                        // it.
                        if(response.Headers.Contains("X-IFSCloud-ResourceError"))
                        {
                            var error = response.Headers.GetValues("X-IFSCloud-ResourceError").First();
                            message += error.TrimColon().TrimStack();
                        }
                        if(response.Headers.Contains("X-IFSCloud-CloudError"))
                        {
                            var error = response.Headers.GetValues("X-IFSCloud-CloudError").First();
                            message += error.TrimColon().TrimStack();
                            // annoiyngly even when authentication is failing due to password being wrong
                            // we get the joys of a kerberos exception. We upgrade it to get something that
                            // makes sense for the user
                            if (message.Contains("Unsupported negotiation mechanism 'NTLM'."))
                            {
                                // The check runs over the whole accumulated message, so it also
                                // fires if the phrase came from the resource-error header. The
                                // entire text is replaced, not just that part.
                                message = InvalidCredentialsMessage;
                            }
                        }
                        break;
                    default:
                        // This always yields text, so unlisted codes never reach the reason-phrase
                        // fallback; for example, 403 gives "Unhandled response code: 403".
                        message += $"Unhandled response code: { statusCode }";
                        break;
                }

                // If user did not handled case for the status code lets take the message Default
                if (string.IsNullOrEmpty(message))
                {
                    message = response.ReasonPhrase;
                }
            }
            return message;
        }

        private static string TrimColon(this string error)
        {
            // Keeps everything after the first colon, including the leading space, and always
            // appends a newline. "Error: Bad token" becomes " Bad token" plus a newline; text with
            // no colon is kept whole.
            return (error.Contains(":") ? error.Substring(error.IndexOf(":") + 1) : error)  + Environment.NewLine;
        }

        private static string TrimStack(this string error)
        {
            if (!error.Contains("Stack"))
            {
                return error;
            }
            // Cuts at the first case-sensitive occurrence, so "Failed Stack trace: ..." becomes
            // "Failed ".
            return error.Remove(error.IndexOf("Stack"));
        }
    }
}
