using System;

namespace Telbera.MobileAction.DataModels.LocalEntity
{
    /// <summary>
    /// One translated resource string: its default text and the text in the set language.
    /// </summary>
    public class TranslationTexts
    {
        public Guid ResourceStringId { get; set; }
        public int CustomerId { get; set; }
        public string DefaultLanguage { get; set; }
        public Guid EnvironmentId { get; set; }
        public string SetLanguage { get; set; }
    }
}
