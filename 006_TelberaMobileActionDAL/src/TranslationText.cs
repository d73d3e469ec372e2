/*
 * Holds one resource string's text as LanguageJson for one customer, keyed by a Guid, with an
 * active byte.
 */
using System;

namespace Telbera.MobileAction.DAL
{
    public partial class TranslationText
    {
        public long Id { get; set; }
        public int CustomerId { get; set; }
        public System.Guid ResourceStringId { get; set; }
        public string LanguageJson { get; set; }
        public byte IsActive { get; set; }

        public virtual Customer Customer { get; set; }
    }
}
