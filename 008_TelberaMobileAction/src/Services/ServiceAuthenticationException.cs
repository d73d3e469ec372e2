/*
 * Exception for authentication failures. The single-string constructor stores its argument in
 * Content, not in Message, so Message keeps the base default.
 */
using System;

namespace Telbera.MobileAction.Services
{
    public class ServiceAuthenticationException : Exception
    {
        public string Content { get; }

        public ServiceAuthenticationException()
        {
        }

        public ServiceAuthenticationException(string content)
        {
            Content = content;
        }

        public ServiceAuthenticationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
