/*
 * Builds the translation for one resource string. LanguageConfigModel reads a stored record,
 * deserializes its language JSON into LanguageText entries, and picks the entry for the requested
 * code or else the one flagged as default; Get then flattens that into a LanguageConfig carrying
 * the default and the chosen text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbera.MobileAction.DAL;

namespace Telbera.Cloud.General.Elements.Cloud
{
    public class LanguageConfig
    {
        public Guid ResourceStringId { get; set; }
        public int CustomerId { get; set; }
        public string DefaultLanguage { get; set; }
        public string SetLanguage { get; set; }
        public string LanguageCode { get; set; }
    }

    public class LanguageConfigModel: LanguageConfig
    {
        public long Id { get; set; }
        public List<LanguageText> LanguageTranslations { get; set; }
        public List<SupportLanguage> Languages { get; set; }
        public LanguageText SelectedLanguage { get; set; }
        /// <summary>
        /// An empty LanguageText with null Text when the list is null or empty, but null when
        /// entries exist and none has IsDefault set.
        /// </summary>
        public LanguageText DefaultLanguageModel => 
            LanguageTranslations?.Count > 0
                ? LanguageTranslations.FirstOrDefault(e=>e.IsDefault)
                : new LanguageText();
        
        public LanguageConfigModel(TranslationText baseModel, List<SupportLanguage> languages, string languageCode)
        {
            Languages = languages;
            LanguageCode = languageCode;
            // With a null record only Languages and LanguageCode are set, so Get later yields
            // empty default and chosen text.
            if (baseModel != null)
            {
                Id = baseModel.Id;
                CustomerId = baseModel.CustomerId;
                ResourceStringId = baseModel.ResourceStringId;
                LanguageTranslations = LanguageProvision.DeserializeLanguages(baseModel.LanguageJson, Languages);
                if (LanguageTranslations?.Count > 0)
                {
                    // Trims the stored code and ignores case, so a stored "EN-US " matches a
                    // requested "en-us"; the requested code itself is not trimmed.
                    SelectedLanguage =
                        LanguageTranslations?.FirstOrDefault(e =>
                            e.LanguageCode.Trim().Equals(languageCode, StringComparison.OrdinalIgnoreCase)) ?? DefaultLanguageModel;
                }
            }
        }

        public LanguageConfig Get()
        {
            LanguageConfig translator = new LanguageConfig()
            {
                ResourceStringId = ResourceStringId,
                CustomerId = CustomerId,
            };
            translator.DefaultLanguage = DefaultLanguageModel?.Text ?? string.Empty;
            // Falls back to the default text, then to empty; a selected entry whose Text is null
            // also takes the default text.
            translator.SetLanguage = SelectedLanguage?.Text ?? DefaultLanguageModel?.Text ?? string.Empty;
            translator.LanguageCode = LanguageCode;
            return translator;
        }
    }

    class LanguageJson
    {
        public string LanguageGuidId { get; set; }
        public string Text { get; set; }
    }
    
    public class LanguageText
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string LanguageName { get; set; } = "English";
        public string LanguageCode { get; set; } = "en-Us";
        /// <summary>
        /// Removes hyphens, so "en-Us" gives "enUs"; a blank code gives "EnUs".
        /// </summary>
        public string LanguageCodeId
        {
            get
            {
                if (string.IsNullOrWhiteSpace(LanguageCode)) 
                    return $"EnUs"; //default
                
                return LanguageCode.Replace("-", "");
            }
        }
        public bool IsDefault { get; set; }
    }
}
