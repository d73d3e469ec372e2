using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Telbera.MobileAction.DAL;

namespace Telbera.Cloud.General.Elements.Cloud
{
    /// <summary>
    /// Reads the translations stored with a resource string.
    /// </summary>
    public static class LanguageProvision
    {
        /// <summary>
        /// Parses the stored [{LanguageGuidId, Text}] JSON into one LanguageText per supported
        /// language it names; entries for unknown languages are left out.
        /// </summary>
        public static List<LanguageText> DeserializeLanguages(string languageJson, List<SupportLanguage> languages)
        {
            var items = string.IsNullOrWhiteSpace(languageJson)
                ? new List<LanguageJson>()
                : JsonConvert.DeserializeObject<List<LanguageJson>>(languageJson) ?? new List<LanguageJson>();

            return items
                .Select(item => new { item, language = languages?.FirstOrDefault(l => Guid.TryParse(item.LanguageGuidId, out var id) && l.LanguageGuidId == id) })
                .Where(e => e.language != null)
                .Select(e => new LanguageText
                {
                    Id = e.item.LanguageGuidId,
                    Text = e.item.Text,
                    LanguageName = e.language.LanguageName,
                    LanguageCode = e.language.LanguageCode,
                    IsDefault = e.language.DefaultLanguage
                })
                .ToList();
        }
    }
}
