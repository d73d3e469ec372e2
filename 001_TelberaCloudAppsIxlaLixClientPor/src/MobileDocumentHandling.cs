/*
 * Carries the keys that identify one document file (lu_name, key_ref, class, number, revision,
 * sheet and type) plus its file number and name.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public class MobileDocumentHandling
    {
        /// <summary>
        /// Each Field attribute here has no argument, unlike the named tags in the other classes.
        /// </summary>
        [Field]
        public string lu_name { get; set; }

        [Field]
        public string key_ref { get; set; }

        [Field]
        public string doc_class { get; set; }

        [Field]
        public string doc_no { get; set; }

        [Field]
        public string doc_rev { get; set; }

        [Field]
        public string doc_sheet { get; set; }

        [Field]
        public string doc_type { get; set; }

        [Field]
        public long file_no { get; set; }

        [Field]
        public string file_name { get; set; }
    }
}
