/*
 * Reports a recording's file path; a null or empty path means the recording was cancelled.
 */
using System;

namespace Telbera.MobileAction.Models
{
    public class AudioRecorderResult
    {
        public string FilePath { get; set; }
        public bool IsCancelled { get { return String.IsNullOrEmpty(FilePath); } }
    }
}
