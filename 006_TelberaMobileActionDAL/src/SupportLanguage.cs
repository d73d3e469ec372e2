/*
 * One supported language entry: code, name, Guid, active byte and a DefaultLanguage flag, with no
 * links to other entities.
 */
using System;

namespace Telbera.MobileAction.DAL
{
    public partial class SupportLanguage
    {
        public int Id { get; set; }
        public System.Guid LanguageGuidId { get; set; }
        public string LanguageCode { get; set; }
        public string LanguageName { get; set; }
        public bool DefaultLanguage { get; set; }
        public byte IsActive { get; set; }
    }
}
