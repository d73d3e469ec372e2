using System;

namespace Telbera.Cloud.General
{
    /// <summary>
    /// Outcome of a library call: success flag, error text and the exception that caused it.
    /// </summary>
    public class ReturnValue
    {
        public bool IsSuccess { get; set; } = true;
        public string ErrorMessage { get; set; }
        public object Value { get; set; }
        public Exception Exception { get; set; }

        /// <summary>
        /// The error text, followed by the exception's messages when there is one.
        /// </summary>
        public string Message => Exception != null ? GetException(ErrorMessage, Exception) : ErrorMessage;

        public ReturnValue()
        {
        }

        /// <summary>
        /// A failed result with the given message.
        /// </summary>
        public ReturnValue(string message)
        {
            IsSuccess = false;
            ErrorMessage = message;
        }

        public ReturnValue(string message, Exception ex)
        {
            SetException(message, ex);
        }

        /// <summary>
        /// Sets the message and the success flag and writes the message to the log.
        /// </summary>
        public void SetMessage(string message, LogHelper.LogType logType, bool isSuccess)
        {
            IsSuccess = isSuccess;
            ErrorMessage = message;
            LogHelper.Instance.WriteLog(message, logType);
        }

        /// <summary>
        /// Marks the result as failed by the given exception and logs it as an error.
        /// </summary>
        public void SetException(string message, Exception ex)
        {
            IsSuccess = false;
            Exception = ex;
            ErrorMessage = GetException(message, ex);
            LogHelper.Instance.WriteLog(ErrorMessage, LogHelper.LogType.Error);
        }

        /// <summary>
        /// Joins the message with the messages of the exception and its inner exceptions.
        /// </summary>
        public static string GetException(string message, Exception ex)
        {
            var text = message ?? string.Empty;
            for (var e = ex; e != null; e = e.InnerException)
            {
                text += (text.Length > 0 ? ": " : string.Empty) + e.Message;
            }

            return text;
        }
    }
}
