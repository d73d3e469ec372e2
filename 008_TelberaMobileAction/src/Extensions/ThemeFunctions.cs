/*
 * Reads typed style values for a named theme from an XML definition string. SetPropertyValue
 * fetches the element text through GetPropertyValue, which reads a stream built by
 * GenerateStreamFromString. It then picks a converter from the runtime type of the standard value:
 * Color, FontAttributes or Image. Failures are printed through QuickAccess.PrintError and become
 * null text or a default value.
 */
using Telbera.Common.Code;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Models;
using System;
using System.IO;
using System.Xml;
using Xamarin.Forms;

namespace Telbera.MobileAction.Extensions
{
    public static class ThemeFunctions
    {
        #region Theme Properities
        public static Object SetPropertyValue<T>(string xmlThemeDefinition, string theme, string propName, T standardValue)
        {
            string strValue = GetPropertyValue(propName, theme, xmlThemeDefinition);
            // A missing property or failed lookup keeps the caller's standard value.
            if (String.IsNullOrEmpty(strValue))
                return standardValue;
            if (standardValue.GetType() == typeof(Xamarin.Forms.Color))
                return ConvertToColor(strValue);
            if (standardValue.GetType() == typeof(Xamarin.Forms.FontAttributes))
                return ConvertToFontAttribute(strValue);
            if (standardValue.GetType() == typeof(Xamarin.Forms.Image))
                return ConvertToImage(strValue, propName);
            // Any other type of standard value yields null, even when the XML has text for it.
            return null;

        }


        public static string GetPropertyValue(string propName, string theme, string xmlThemeDefinition)
        {
            try
            {
             using (var reader = XmlReader.Create(ThemeFunctions.GenerateStreamFromString(xmlThemeDefinition)))
                {
                    // ReadToFollowing scans forward, so propName is the first element of that name
                    // anywhere after the first theme element, not only inside it. If either
                    // element is missing, ReadElementContentAsString throws, and the catch returns
                    // null.
                    reader.ReadToFollowing(theme.ToString());
                    reader.ReadToFollowing(propName);
                    return reader.ReadElementContentAsString();
                }
            }
            catch (Exception exception)
            {
                QuickAccess.PrintError(exception);
                return null;
            }
        }
        #endregion

        #region Convert
        public static Color ConvertToColor(string str)
        {
            try
            {
                // Accepts forms such as "#FF0000" or "Red"; any other text gives Color.Default.
                return (Color)new ColorTypeConverter().ConvertFromInvariantString(str);
            }
            catch (Exception exception)
            {
                QuickAccess.PrintError(exception);
                return Color.Default;
            }
        }
        public static Xamarin.Forms.Image ConvertToImage(string str, string propName)
        {
            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    // The text is Base64 image data, and invalid data yields an empty Image. The
                    // bytes are saved to Theme/<lower-case propName>.png, for example
                    // Theme/headerlogo.png.
                    var bytes = System.Convert.FromBase64String(str);
                    var localpath = CommonOperations.GetLocalTargetPath(string.Format("Theme/{0}{1}", propName.ToLower(), ".png"));
                    using (var stream = new MemoryStream(bytes))
                        FileService.Instance.Save(localpath, stream);
                    var absoluteFilePath = Path.Combine(FileService.Instance.DocumentsPath, Path.Combine(localpath));
                    var image = new Xamarin.Forms.Image();
                    image.Source = absoluteFilePath;
                    return image;
                }
                else
                    return new Xamarin.Forms.Image();
            }
            catch(Exception exception)
            {
                QuickAccess.PrintError(exception);
                return new Xamarin.Forms.Image();
            }

        }
        public static Xamarin.Forms.FontAttributes ConvertToFontAttribute(string str)
        {
            try
            {
                // Parsing is case-sensitive, so "bold" fails and gives FontAttributes.None.
                return (Xamarin.Forms.FontAttributes)Enum.Parse(typeof(Xamarin.Forms.FontAttributes), str);
            }
            catch (Exception exception)
            {
                QuickAccess.PrintError(exception);
                return new Xamarin.Forms.FontAttributes();
            }

        }

        #endregion
        public static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            // Rewinding lets the XML reader start at the beginning. The writer is not disposed,
            // because that would close the returned stream.
            stream.Position = 0;
            return stream;
        }

    }
}
