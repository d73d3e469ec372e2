using System.Collections.Generic;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// Describes one file source: its source type plus the class names used to bind the file and to
    /// format its result list.
    /// </summary>
    public class FileSupport
    {
        /// <summary>
        /// enum of type FileSourceType
        /// </summary>
        public FileSourceType FileSource { get; set; }

        /// <summary>
        /// name of the class file which is use to bind the file
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// name of the type of file use to format the result list of this type of file source
        /// </summary>
        public string ClassFormat { get; set; }
    }

    public class ButtonCondition
    {
        /// <summary>
        /// Defaults to AND when not set; Conditions stays null until assigned.
        /// </summary>
        public string GroupOperator { get; set; } = "AND";

        public List<string> Conditions { get; set; }
    }
}
