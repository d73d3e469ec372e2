/*
 * Describes one user profile entry with its section, entry, value and optional modified date, plus
 * a list of entries marked for deletion.
 */
using System;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public class NewUserProfile
    {
        [Field("PROFILE_ID")]
        public string PROFILE_ID { get; set; }
        [Field("PROFILE_SECTION")]
        public string PROFILE_SECTION { get; set; }
        /// <summary>
        /// Nullable, so an entry with no recorded date stays null rather than DateTime.MinValue.
        /// </summary>
        [Field("MODIFIED_DATE")]
        public DateTime? MODIFIED_DATE { get; set; }
        [Field("PROFILE_ENTRY")]
        public string PROFILE_ENTRY { get; set; }
        [Field("PROFILE_VALUE")]
        public string PROFILE_VALUE { get; set; }

        [Field("DELETION_TARGET_ENTRIES")]
        public string[] DELETION_TARGET_ENTRIES { get; set; }
    }

}
