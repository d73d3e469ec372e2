/*
 * XAML markup extension that looks up Text as a key in this assembly's embedded Resources, using
 * Properties.Resources.Culture. It returns the key itself when no entry exists, and an empty
 * string for a null Text.
 */
using Telbera.Common;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using System;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Extensions
{
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public const string ResourceId = "Telbera.MobileAction.Properties.Resources";

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            string translation;
            if (Text == null)
                translation = string.Empty;
            else
                translation = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly).
                    GetString(Text, Properties.Resources.Culture) ?? Text;
            return translation;
        }
    }
}
