/*
 * Shortens file names and titles for display by cutting out the middle and putting "..." in its
 * place.
 */
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Properties;
using System;

namespace Telbera.MobileAction.Extensions
{
    public class NameFormat
    {
        /// <summary>
        /// Default length limits for titles and file names.
        /// </summary>
        public static int MaxTitle = 60;
        public static int MaxFile = 75;
        public static string GetShortName(string fileName, int maxLength)
        {
            string shortName;
            if (!String.IsNullOrEmpty(fileName))
            {
                fileName  = fileName.Replace("Copy of ", string.Empty);
                if (fileName.Length > maxLength)
                {
                    int len = maxLength / 2;

                    if (len > 3)
                    {
                        len = len - 3;
                    }
                    // Example: a 100-character name with maxLength 60 gives len 27 and gap 70, so
                    // 27 leading characters, "..." and the last 30 make exactly 60. For maxLength
                    // 7 or less, len is not reduced, and the result can be longer than maxLength.
                    int gap = fileName.Length - maxLength + (maxLength / 2);
                    shortName = fileName.Substring(0, len)+ "..." + fileName.Substring(gap);
                }
                else
                {
                    shortName = fileName;
                }
            }
            else
            {
                shortName = Resources.UnknownFile;
            }
            return shortName;
        }

    }
}
