/*
 * Static helpers shared across the mobile app for the following jobs: filling {name} placeholders
 * in text from ActionParameter lists, parsing configuration strings packed with the delimiters
 * '=', '^', ':', ',', '%' and '@' into model objects, handling numbers and dates by culture,
 * computing colours for a consequence-by-probability risk grid, and building single-column form
 * rows whose tool settings are stored as JSON. Text binding starts at SetBindText, passes through
 * GetBindableString and GetTextBindVariables, and ends in ReplaceTextBindVariable. Conditional
 * formatting is parsed by the GetFormatStatusList overloads into BindingStatus lists through
 * GetConditionList. IsCriteriaMatch then evaluates those lists against parameters, using
 * FirstOrDefault and IsConditionMatch. Error alerts go through TriggerError, which posts to the
 * main thread. The shared state is the public static fields, the settings store and
 * Application.Instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.IO;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Xamarin.Essentials;
using System.ComponentModel;
using Telbera.Common.Extensions;
using Telbera.MobileAction.DataModels.DocBox;
using Telbera.MobileAction.Extensions;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Threading.Tasks;
using Telbera.MobileAction.DataModels;
using Telbera.Common.Controls;

namespace Telbera.MobileAction.Code
{
    public static partial class QuickAccess
    {
        /// <summary>
        /// Public static fields that are not readonly, so any caller can reassign them and every
        /// later reader sees the new value.
        /// </summary>
        public static string DisconnectImage = "CloudDisconnected";

        public static string CancelImage = "Cancel";

        /// <summary>
        /// Field name that GetAutoFillRow looks up in an element's parameters; its value is
        /// converted to a bool and becomes PlaceHolderShow on risk evaluation tools.
        /// </summary>
        public static string PlaceHolderShowField = "PlaceHolderShow";

        public static string Demo = "Demo";

        /// <summary>
        /// Evaluated again on every read from the local clock, giving a 14-digit year-to-second
        /// string. Two reads within the same second return equal values, so it does not give a
        /// unique code for calls that come fast.
        /// </summary>
        public static string ObjectCode => DateTime.Now.ToString("yyyyMMddHHmmss");

        /// <summary>
        /// Expression-bodied, but it always returns the same literal, so it acts like a constant.
        /// </summary>
        public static string CloudError => "CloudError";

        /// <summary>
        /// Copies an object into another type through a Newtonsoft JSON round trip. Members are
        /// matched by serialized name. Members of U with no matching key keep their defaults, and
        /// extra keys from T are dropped. The result is a new object graph rather than a cast of
        /// the original.
        /// </summary>
        public static U GetReassignType<T, U>(T orginalClass)
        {
            return JsonConvert.DeserializeObject<U>(JsonConvert.SerializeObject(orginalClass));
        }

        /// <summary>
        /// Passes showError as false, so TriggerError builds the message and reads the current page
        /// but shows no alert.
        /// </summary>
        public static void PrintError(this Exception ex)
        {
            TriggerError(ex, false);
        }

        /// <summary>
        /// Returns false for null or empty input. Otherwise the regex decides whether the string is
        /// accepted.
        /// </summary>
        public static bool IsValidateUrl(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                // The pattern has no ^ or $ anchors, so IsMatch succeeds if any substring fits.
                // The scheme is optional, but at least one dotted segment is required.
                // "example.com" and "see example.com now" both pass; "localhost" fails because it
                // has no dot.
                Regex appString = new Regex(@"(http(s)?://)?([\w-]+\.)+[\w-]+(/[\w- ;,./?%&=]*)?");
                return appString.IsMatch(url); ;
            }

            return false;
        }

        /// <summary>
        /// Turns a back-end code into an ActionTypes name. Automatic means the first '-'-separated
        /// segment is exactly "D" (case-sensitive). Any other first segment means NonAutomatic.
        /// Null or empty input means NotSet. For example, "D-12" gives Automatic, "d-12" gives
        /// NonAutomatic and "D" gives Automatic.
        /// </summary>
        public static string GetActionType(string backEndCode)
        {
            if (!string.IsNullOrEmpty(backEndCode))
            {
                // Split always returns at least one element, so the Length check below cannot fail
                // for a non-empty string.
                var codes = backEndCode.Split('-');
                if (codes.Length > 0)
                {
                    if (!codes[0].Equals("D"))
                    {
                        return ActionTypes.NonAutomatic.ToString();
                    }
                    else
                    {
                        return ActionTypes.Automatic.ToString();
                    }
                }
            }

            return ActionTypes.NotSet.ToString();
        }

        /// <summary>
        /// Collects placeholder names in order of appearance. Duplicates are kept, each name is
        /// trimmed, and an empty list is returned for null or empty text.
        /// </summary>
        public static List<string> GetTextBindVariables(string text)
        {
            List<string> bindVariables = new List<string>();

            if (!string.IsNullOrEmpty(text))
            {
                // Every piece after a '{' contributes the text before its first '}'. For example,
                // "Hi {Name}, id { ID }" gives ["Name", "ID"] and "{}" gives one empty name. The
                // piece before the first '{' is checked too, so "x}{y}" gives ["x", "y"].
                var seeds = text.Split('{');
                foreach (var seed in seeds)
                {
                    if (seed.Contains("}"))
                    {
                        var values = seed.Split('}');
                        if (values.Length > 0)
                        {
                            bindVariables.Add(values[0].Trim());
                        }
                    }
                }
            }

            return bindVariables;
        }

        /// <summary>
        /// Returns the DescriptionAttribute text of an enum member, or its name when it has none.
        /// For example, Languages.Swedish gives "sv-SE". The field is found by ToString(), so the
        /// value must be a single defined member: for a combined or undefined value GetField finds
        /// nothing and fi is null.
        /// </summary>
        public static string GetEnumDescription(this Enum enumValue)
        {
            var fi = enumValue.GetType().GetField(enumValue.ToString());
            var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            else
            {
                return enumValue.ToString();
            }
        }

        /// <summary>
        /// When text, name and value are all non-empty, every "{bindName}" is replaced by the
        /// trimmed value, using ordinal, case-sensitive matching. In every other case the
        /// placeholder is removed. For example, ("Hi {Name}", "Name", " Ann ") gives "Hi Ann", and
        /// an empty value gives "Hi ". Null text always reaches the else branch, so text must not
        /// be null.
        /// </summary>
        public static string ReplaceTextBindVariable(string text, string bindName, string value)
        {
            if (!string.IsNullOrEmpty(bindName) && !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(value))
            {
                bindName = "{" + bindName + "}";
                return text.Replace(bindName, value.Trim());
            }
            else
            {
                return text.Replace("{" + bindName + "}", string.Empty);
            }
        }

        /// <summary>
        /// Adds TITLE, DOC_CLASS and DOC_FORMAT entries taken from the attachment to
        /// toolParameters, then resolves the text. A non-null list passed in is changed in place
        /// and grows on every call. Lookups take the first match, so an entry the caller already
        /// has with one of these names wins over the added one. A null attachment fails on its
        /// first property read.
        /// </summary>
        public static string GetAttachmentBindingString(string originalText, List<ActionParameter> toolParameters, List<ActionParameter> returnParameters, FileAttachment attachment, string luName)
        {
            // A null list is replaced by a new one so that the three attachment entries can always
            // be appended.
            toolParameters = toolParameters ?? new List<ActionParameter>();
            toolParameters.Add(new ActionParameter
            {
                FieldName = "TITLE",
                FieldValue = attachment.FileTitle
            });
            toolParameters.Add(new ActionParameter
            {
                FieldName = "DOC_CLASS",
                FieldValue = attachment.FileClass
            });
            toolParameters.Add(new ActionParameter
            {
                FieldName = "DOC_FORMAT",
                FieldValue = attachment.FileFormat
            });
            return GetBindableString(originalText, toolParameters, returnParameters);
        }

        /// <summary>
        /// Null or empty text gives an empty string. Text without both brace characters is returned
        /// unchanged. Any other text goes through GetBindableString, which gives an empty string if
        /// any placeholder is left unresolved.
        /// </summary>
        public static string SetBindText(this string originalText, List<ActionParameter> parameters, List<ActionParameter> returnParameters = null)
        {
            if (string.IsNullOrEmpty(originalText))
            {
                return string.Empty;
            }

            if (!IsBindableString(originalText))
            {
                return originalText;
            }

            return GetBindableString(originalText, parameters, returnParameters);
        }

        /// <summary>
        /// Resolves placeholders in two passes: returnParameters first, then parameters. Each pass
        /// works on the same name list taken from the original text, so a name provided by both
        /// lists takes its value from returnParameters. When both lists are null the result is an
        /// empty string.
        /// </summary>
        public static string GetBindableString(string originalText, List<ActionParameter> parameters, List<ActionParameter> returnParameters = null)
        {
            if (!string.IsNullOrEmpty(originalText))
            {
                // Names come from the trimmed text, but replacement runs on the untrimmed
                // originalText, so leading and trailing whitespace is kept in the output.
                var bindingNames = GetTextBindVariables(originalText.Trim());
                string translatedText = string.Empty;
                // The inner overload returns an empty string when its output still holds braces. A
                // return pass that leaves any placeholder unfilled therefore drops its work, and
                // the parameters pass starts again from originalText.
                if (returnParameters != null)
                {
                    translatedText = GetBindableString(originalText, returnParameters, bindingNames);
                }

                if (parameters != null)
                {
                    // Example: "{A}-{B}" with return A=1 and parameters A=1, B=2. The return pass
                    // gives "1-{B}", still bindable, so it yields empty. This pass restarts from
                    // the original and gives "1-2".
                    translatedText = GetBindableString(string.IsNullOrEmpty(translatedText) ? originalText : translatedText, parameters, bindingNames);
                }

                return translatedText;
            }

            return string.Empty;
        }

        /// <summary>
        /// True only when the text holds at least one '{' and at least one '}'. Their order is not
        /// checked, so "}{" counts as bindable.
        /// </summary>
        public static bool IsBindableString(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            return text.Contains("{") && text.Contains("}");
        }

        /// <summary>
        /// Replaces each listed placeholder with the value of the parameter whose FieldName
        /// matches, ignoring case. After the loop, it returns the text only if no '{' and '}' pair
        /// is left. Otherwise it returns an empty string. With null parameters or fieldNames no
        /// replacement happens, and only the final brace check decides the result.
        /// </summary>
        public static string GetBindableString(string originalText, List<ActionParameter> parameters, List<string> fieldNames)
        {
            if (parameters != null && fieldNames != null)
            {
                foreach (var fieldName in fieldNames)
                {
                    var searchField = fieldName.Trim();
                    // Only the first parameter with a matching name is used. A match whose value
                    // is null or empty counts as missing and leads to the underscore fallback
                    // below.
                    var parameter = parameters.FirstOrDefault(i => searchField.Equals(i.FieldName, StringComparison.OrdinalIgnoreCase));
                    if (!string.IsNullOrEmpty(parameter?.FieldValue))
                    {
                        originalText = ReplaceTextBindVariable(originalText, fieldName, parameter.FieldValue);
                    }
                    else
                    {
                        // Fallback lookup under the name with a trailing underscore. For example,
                        // "{Qty}" with no usable "Qty" entry but a parameter "QTY_" = "5" becomes
                        // "5", because matching ignores case.
                        var newFieldName = searchField + "_";
                        parameter = parameters.FirstOrDefault(i => newFieldName.Equals(i.FieldName, StringComparison.OrdinalIgnoreCase));
                        if (!string.IsNullOrEmpty(parameter?.FieldValue))
                        {
                            originalText = ReplaceTextBindVariable(originalText, fieldName, parameter.FieldValue);
                        }
                    }
                }
            }

            // A placeholder with no usable value stays in the text. So does a brace pair inside a
            // substituted value. Either case makes the result an empty string.
            if (!IsBindableString(originalText))
            {
                return originalText;
            }

            return string.Empty;
        }

        /// <summary>
        /// Parsing uses the current thread culture, so the same string can be a date on one device
        /// and not on another.
        /// </summary>
        public static bool IsADate(this string strDate)
        {
            return DateTime.TryParse(strDate, out DateTime outDate);
        }

        /// <summary>
        /// Null, blank or unparsable input gives today's date at midnight rather than an error, so
        /// callers cannot tell a bad value from today.
        /// </summary>
        public static DateTime ToDate(this string strDate)
        {
            if (!string.IsNullOrWhiteSpace(strDate) && DateTime.TryParse(strDate, out DateTime date))
            {
                return date;
            }
            else
            {
                return DateTime.Today;
            }
        }

        /// <summary>
        /// Reads hours and minutes from "H:M". For example, "08:30" gives 8h30m and "08:30:15" also
        /// gives 8h30m, because anything after the second part is ignored. Input without a colon
        /// gives TimeSpan.Zero. "25:00" becomes one day and one hour. Non-numeric parts make
        /// Convert.ToInt32 throw, and null input throws on Split.
        /// </summary>
        public static TimeSpan SetTimeSpan(this string time)
        {
            var times = time.Split(':');
            if (times.Length > 1)
            {
                return new TimeSpan(Convert.ToInt32(times[0]), Convert.ToInt32(times[1]), 0);
            }
            else
            {
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Entries are separated by '=' and fields by '^', in the form source^class^format, for
        /// example "Documents^CLS^FMT". Entries with fewer than three fields are skipped, and
        /// fields past the third are ignored.
        /// </summary>
        public static List<FileSupport> GetFileSupport(string supportString)
        {
            if (!string.IsNullOrEmpty(supportString))
            {
                var fileSupportLst = new List<FileSupport>();
                var splitStrings = supportString.Split('=');
                if (splitStrings.Length > 0)
                {
                    foreach (var fileType in splitStrings)
                    {
                        var values = fileType.Split('^');
                        if (values.Length > 2)
                        {
                            // The source field is converted with ToEnum into FileSourceType, and
                            // the class and format are stored as written.
                            fileSupportLst.Add(new FileSupport { FileSource = values[0].ToEnum<FileSourceType>(), ClassName = values[1], ClassFormat = values[2] });
                        }
                    }
                }

                if (fileSupportLst.Count > 0)
                {
                    return fileSupportLst;
                }
            }

            // Gives null rather than an empty list both for empty input and when no entry had
            // three fields, so callers must check for null.
            return null;
        }

        /// <summary>
        /// Splits on '=' and drops empty entries and any entry equal to "none" in any letter case.
        /// For example, "A==none=B" gives ["A", "B"]. Null or empty input gives an empty list,
        /// never null.
        /// </summary>
        public static List<string> GetQrScanToolList(string listString)
        {
            if (!string.IsNullOrEmpty(listString))
            {
                var splitStrings = listString.Split('=');
                if (splitStrings.Length > 0)
                {
                    return splitStrings.Where(e => !string.IsNullOrEmpty(e) && e.ToLower() != "none").ToList();
                }
            }

            return new List<string>();
        }

        /// <summary>
        /// Builds a single Documents entry from the class and format. Gives null when either is
        /// null or empty, which matches GetFileSupport's convention for an empty result.
        /// </summary>
        public static List<FileSupport> GetPdfFileSupport(string attachmentClass, string attachmentFormat)
        {
            if (!string.IsNullOrEmpty(attachmentClass) && !string.IsNullOrEmpty(attachmentFormat))
            {
                var fileList = new List<FileSupport>
                {
                    new FileSupport
                    {
                        FileSource = FileSourceType.Documents,
                        ClassName = attachmentClass,
                        ClassFormat = attachmentFormat,
                    }
                };

                if (fileList.Count > 0)
                {
                    return fileList;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a message and, when showError is true and a current page exists, shows it as an
        /// alert. A null exception or empty message uses the GeneralError resource, or "" when that
        /// resource is null. Otherwise the text is "Error : message", with the first inner
        /// exception's message on a new line when it has one. Deeper inner exceptions are not
        /// included.
        /// </summary>
        public static void TriggerError(Exception ex, bool showError = true)
        {
            var msg = string.IsNullOrEmpty(ex?.Message) ? (Properties.Resources.GeneralError ?? "") : !string.IsNullOrEmpty(ex.InnerException?.Message) ? Properties.Resources.Error + " : " + ex.Message + Environment.NewLine + ex.InnerException.Message : Properties.Resources.Error + " : " + ex.Message;
            var page = Application.Instance.Page;
            if (page != null)
            {
                if (showError)
                {
                    // Posting to the main thread lets this be called from background threads. The
                    // method returns before the alert appears, and nothing waits on DisplayAlert.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        page.DisplayAlert(Properties.Resources.Error, msg, Properties.Resources.Cancel);
                    });
                }
            }
        }

        /// <summary>
        /// Groups ':'-separated tokens into ButtonCondition objects. An "AND" or "OR" token, in any
        /// case, closes the current group and stamps that operator on it. Other non-empty tokens
        /// are added to the current group. Null input throws on Split.
        /// </summary>
        public static List<ButtonCondition> GetButtonConditions(string conditionString)
        {
            var conditions = new List<ButtonCondition>();
            var ss = conditionString.Split(':');
            if (ss.Length > 0)
            {
                var condition = new ButtonCondition();
                foreach (var s in ss)
                {
                    condition.Conditions = condition.Conditions ?? new List<string>();
                    if (!string.IsNullOrEmpty(s))
                    {
                        // Example: "a:b:OR:c" gives [{Conditions [a, b], GroupOperator "OR"},
                        // {Conditions [c]}]. A leading "AND" yields a group with an empty
                        // Conditions list, because the list is created at the top of every
                        // iteration.
                        if (s.ToUpper().Equals("AND") || s.ToUpper().Equals("OR"))
                        {
                            condition.GroupOperator = s.ToUpper();
                            conditions.Add(condition);
                            condition = new ButtonCondition();
                        }
                        else
                        {
                            condition.Conditions.Add(s);
                        }
                    }
                }

                // The last group is kept only if it has conditions, and it has no GroupOperator
                // because no operator token followed it.
                if (condition.Conditions?.Count > 0)
                {
                    conditions.Add(condition);
                }
            }

            return conditions;
        }

        /// <summary>
        /// Accepts only strings that contain a comma, dot or space and consist of digits once those
        /// are removed. A plain "123" or a signed "-1.5" returns false. On success the value comes
        /// from GetNumberValue using currentCulture; on failure decimalValue is 0. Null input
        /// throws.
        /// </summary>
        public static bool IsANumber(string value, out decimal decimalValue, string currentCulture)
        {
            decimalValue = default;
            if (value.Contains(",") || value.Contains(".") || value.Contains(" "))
            {
                if (Regex.IsMatch(value.Replace(" ", "").Replace(",", "").Replace(".", ""), "^\\d+$"))
                {
                    decimalValue = GetNumberValue(value, currentCulture);
                    return true;
                }
            }

            return false;
        }

        public static bool IsANumber(this string value)
        {
            // Unlike the overload above, stripping non-digits through NormalizeWithSplitAndJoin
            // lets other characters through. "1a.2" and "-1.5" return true here, while "abc."
            // returns false because no digits remain. A separator character is still required, and
            // null input throws.
            return (value.Contains(",") || value.Contains(".") || value.Contains(" ")) && Regex.IsMatch(NormalizeWithSplitAndJoin(value.Replace(" ", "").Replace(",", "").Replace(".", "")), "^\\d+$");
        }

        /// <summary>
        /// Keeps only the characters the regex \d accepts, which in .NET includes Unicode decimal
        /// digits as well as 0-9. When none are found the input is returned unchanged, so a string
        /// with no digits never becomes empty here.
        /// </summary>
        private static string NormalizeWithSplitAndJoin(string input)
        {
            string normalizedInput = string.Empty;
            foreach (char c in input)
            {
                if (Regex.IsMatch(c.ToString(), "^\\d+$"))
                {
                    normalizedInput = string.Format("{0}{1}", normalizedInput, c);
                }
            }

            return !string.IsNullOrEmpty(normalizedInput) ? normalizedInput : input;
        }

        /// <summary>
        /// Splits the string at the culture's separator character, strips commas, spaces and dots
        /// from the first two parts, and rejoins them with the other separator before parsing.
        /// Parts after the second are dropped. For example, "1,2,3" gives "1.2".
        /// </summary>
        public static decimal GetNumberValue(this string value, string currentCulture)
        {
            char splitChar;
            string splitString;
            // Culture names are matched exactly and case-sensitively. For these Nordic names
            // "12.5" becomes "12,5"; for every other name "12,5" becomes "12.5".
            if (new string[] { "no", "nb-NO", "nn-NO", "sv", "sv-FI", "sv-SE" }.Contains(currentCulture))
            {
                splitChar = '.';
                splitString = ",";
            }
            else
            {
                splitChar = ',';
                splitString = ".";
            }

            var ss = value.Split(splitChar);
            ss[0] = ss[0].Replace(",", "").Replace(" ", "").Replace(".", "");
            var temp = ss[0];
            if (ss.Length > 1)
            {
                ss[1] = ss[1].Replace(",", "").Replace(" ", "").Replace(".", "");
                temp = temp + splitString + ss[1];
            }

            // decimal.TryParse uses the thread's current culture, not currentCulture. A failed
            // parse leaves number at 0, so invalid input returns 0 instead of throwing.
            _ = decimal.TryParse(temp, out var number);
            return number;
        }

        /// <summary>
        /// Maps a culture name to a fixed date pattern. Only three names are recognised, and any
        /// other value, including null, gives "MM/dd/yyyy". en-US uses unpadded month and day, so 5
        /// March gives "3/5/yyyy"-style output rather than "03/05/yyyy".
        /// </summary>
        public static string GetDateFormat(string format)
        {
            switch (format)
            {
                case "en-US":
                    return "M/d/yyyy";
                case "nb-NO":
                    return "dd.MM.yyyy";
                case "sv-SE":
                    return "yyyy-MM-dd";
                default:
                    return "MM/dd/yyyy";
            }
        }

        public static string DisplayDate(string value)
        {
            // The "CurrentDateFormat" setting holds a culture name that GetDateFormat turns into a
            // pattern. A '/' in a .NET custom pattern stands for the current culture's date
            // separator, so the separator shown can differ from the one in the pattern.
            var format = GetDateFormat(Common.Code.SettingsService.LoadSettings("CurrentDateFormat"));
            // An unparsable value is shown as today's date, because ToDate falls back to
            // DateTime.Today.
            return value.ToDate().ToString(format);
        }

        public static string DisplayDateTime(string value)
        {
            // Adds 24-hour time to the date pattern. A ':' in a .NET custom pattern stands for the
            // current culture's time separator.
            var format = GetDateFormat(Common.Code.SettingsService.LoadSettings("CurrentDateFormat")) + " HH:mm:ss";
            return value.ToDate().ToString(format);
        }

        /// <summary>
        /// Chooses a traffic-light colour for a grid cell given zero-based consequence and
        /// probability indexes. Explicit ranges are used when 0 &lt; greenRange &lt; yellowRange.
        /// Otherwise the colour comes from the cell's position as a share of all cells.
        /// </summary>
        public static Color GetSimpleColorOf(int consequence, int probability, int consequenceLength, int probabilityLength, int greenRange, int yellowRange)
        {
            if (greenRange > 0 && yellowRange > 0 && greenRange < yellowRange)
            {
                // Range mode uses the 1-based product of the two indexes. For example, consequence
                // 1 and probability 2 give 2*3=6. With greenRange 4 and yellowRange 9 that is
                // Yellow, because 6 > 4 and 6 <= 9.
                var value = (consequence + 1) * (probability + 1);
                if (value <= greenRange)
                {
                    return Color.Green;
                }
                else if (value <= yellowRange)
                {
                    return Color.Yellow;
                }
                else if (value > yellowRange)
                {
                    return Color.Red;
                }
            }
            else
            {
                // GetSelectedValue numbers the cells row by row. For example, on a 3x3 grid, cell
                // (1,0) gives 4 and cell (2,2) gives 9.
                double selectedValue = GetSelectedValue(consequence, probability, consequenceLength, probabilityLength);
                if (selectedValue >= 0)
                {
                    double cellLength = consequenceLength * probabilityLength;
                    // Worked on a 3x3 grid: cell (1,0) gives 4/9 = 44.4%, which is Yellow; (2,2)
                    // gives 100%, which is Red; (0,0) gives 0%, which is Green. Zero lengths give
                    // infinity or NaN from the double division, and neither passes any test, so
                    // the result is Gray.
                    var percentValue = selectedValue / cellLength * 100.00;
                    if (percentValue < 34.0)
                    {
                        return Color.Green;
                    }
                    else if (percentValue < 67.0)
                    {
                        return Color.Yellow;
                    }
                    else if (percentValue <= 100.0)
                    {
                        return Color.Red;
                    }
                }
            }

            return Color.Gray;
        }

        /// <summary>
        /// Maps a cell to a smooth colour from green through yellow to red. GetColorValue gives a
        /// score, which is clamped to -700..3500 and then scaled into RGB components with integer
        /// division.
        /// </summary>
        public static Color GetColorOf(int consequence, int probability, int consequenceLength, int probabilityLength)
        {
            var rgbValue = GetColorValue(consequence, probability, consequenceLength, probabilityLength);
            var rangeMin = -700;
            var rangeMax = 3500;
            var rangeYellow = 2600;
            // A score of 0 is moved to 10 so that it falls on the yellow side of the sign test
            // below rather than the red side.
            rgbValue = rgbValue == 0 ? 10 : rgbValue;
            rgbValue = rgbValue > rangeMax ? rangeMax : rgbValue;
            rgbValue = rgbValue < rangeMin ? rangeMin : rgbValue;
            var greenVal = (240 * rgbValue) / rangeMax;
            var redVal = (240 * rgbValue) / rangeMin;
            var yellowVal = (240 * rgbValue) / rangeYellow;

            if (rgbValue > 0)
            {
                if (rgbValue > 1500)
                {
                    // Green band for scores above 1500. At 3500, greenVal is 240, giving (0, 155,
                    // 0). At 1501, greenVal is 240*1501/3500 = 102, giving (138, 213, 138).
                    return Color.FromRgb(240 - greenVal, 255 - (int)(greenVal * 0.4166666666666667), 240 - greenVal);
                }
                else
                {
                    // Yellow band for scores from 1 to 1500. The blue component falls as the score
                    // rises. At 10 it is about (255, 255, 240); at 1500 yellowVal is 138, giving
                    // (255, 255, 102).
                    return Color.FromRgb(255, 255, 240 - yellowVal);
                }
            }
            else
            {
                // Red band for negative scores. Dividing by the negative rangeMin makes redVal
                // positive. At -700, redVal is 240, giving (230, 0, 0). At -350, redVal is 120,
                // giving (243, 120, 120).
                return Color.FromRgb(255 - (int)(redVal * 0.10416666666666667), 240 - redVal, 240 -redVal);
            }
        }

        /// <summary>
        /// Turns a cell's position into a score between about -700 (worst) and 3500 (best) for
        /// GetColorOf. A non-positive cell count gives 3500. With a single consequence row the
        /// score falls linearly by 4200/cellLength per cell. Larger grids use the split scale
        /// below.
        /// </summary>
        private static int GetColorValue(int consequence, int probability, int consequenceLength, int probabilityLength)
        {
            var cellLength = consequenceLength * probabilityLength;
            if (cellLength > 0)
            {
                var selectedCellValue = GetSelectedValue(consequence, probability, consequenceLength, probabilityLength);
                var excRange = 4200 / cellLength;
                var rgbValue = 3500 - (selectedCellValue * excRange);
                if (consequenceLength > 1)
                {
                    double yellowRange;
                    // Integer percentage of the cell position within the grid. Cells above 75% are
                    // placed on the red scale, and all others on the green-to-yellow scale.
                    var percentValue = (selectedCellValue * 100) / cellLength;
                    if (percentValue > 75)
                    {
                        yellowRange = (cellLength * 25 / 100) + 1;
                        excRange = (int)(700 / yellowRange);
                        // Red scale on a 3x3 grid, cell (2,2): selected value 9 and 100%,
                        // yellowRange = 9*25/100 + 1 = 3, step (int)(700/3) = 233, index 9-9 = 0.
                        // The score is -700, the deepest red.
                        var yellowIndex = cellLength - selectedCellValue;
                        rgbValue = -700 + (excRange * yellowIndex);
                    }
                    else
                    {
                        // cellLength*75/100 is integer division before it becomes a double. On a
                        // 3x3 grid, cell (1,0) gives yellowRange 6, step 583 and score 3500 -
                        // 583*4 = 1168, which falls in the yellow band.
                        yellowRange = cellLength * 75 / 100;
                        excRange = (int)(3500 / yellowRange);
                        rgbValue = 3500 - (excRange * selectedCellValue);
                        rgbValue = rgbValue == 0 ? 10 : rgbValue;
                    }
                }

                return rgbValue;
            }

            return 3500;
        }

        /// <summary>
        /// Both branches reduce to consequence*probabilityLength + probability, which is a
        /// row-major index with probabilityLength as the row width. It is then shifted up by one
        /// when positive. For example, consequence 1 and probability 2 with probabilityLength 5
        /// give 7, then 8. Cell (0,0) stays 0.
        /// </summary>
        private static int GetSelectedValue(int consequence, int probability, int consequenceLength, int probabilityLength)
        {
            var selectedCellValue = consequence * consequenceLength;
            selectedCellValue += probability;
            if (consequenceLength > probabilityLength)
            {
                selectedCellValue -= consequence * (consequenceLength - probabilityLength);
            }
            else
            {
                selectedCellValue += consequence * (probabilityLength - consequenceLength);
            }

            if (selectedCellValue > 0)
            {
                selectedCellValue++;
            }

            return selectedCellValue;
        }

        /// <summary>
        /// Builds a one-column form row from an auto-fill element. Values are read from
        /// element.ActionParameters by exact, case-sensitive FieldName match, using the binding
        /// names passed in. The element type picks which tool object is filled; that object is then
        /// serialized to JSON as the column's property. Returns null when the element is null or
        /// when the element type or form name is blank.
        /// </summary>
        public static WelralinRowTool GetAutoFillRow(WelralinAutoFillePanelTool properties, ActionReturnResult element, string toolBindName, string displayBindName, string elementTypeBindName, string questionIdBindName, int colId)
        {
            WelralinRowTool row = new WelralinRowTool();
            if (element != null)
            {
                var elementType = element.ActionParameters?.FirstOrDefault(e => e.FieldName == elementTypeBindName)?.FieldValue;
                var formName = element.ActionParameters?.FirstOrDefault(e => e.FieldName == toolBindName)?.FieldValue;
                var displayText = element.ActionParameters?.FirstOrDefault(e => e.FieldName == displayBindName)?.FieldValue;
                // Convert.ToBoolean gives false for null and accepts "True" or "False" in any
                // letter case. Any other text throws FormatException, so this parameter must hold
                // a bool string or be absent.
                var skipError = Convert.ToBoolean(element.ActionParameters?.FirstOrDefault(e => e.FieldName == PlaceHolderShowField)?.FieldValue);
                var bindedQuestionId = element.ActionParameters?.FirstOrDefault(e => e.FieldName == questionIdBindName)?.FieldValue;
                var bindedTextBind = element.ActionParameters?.FirstOrDefault(e => e.FieldName == properties.TextBind)?.FieldValue;
                string textBindValue = string.Empty;
                // The TextBind value is kept only when properties.TextBind names a field.
                // Otherwise textBindValue stays empty, whatever the lookup returned.
                if (!string.IsNullOrEmpty(properties.TextBind))
                {
                    textBindValue = bindedTextBind;
                }

                if (!string.IsNullOrWhiteSpace(elementType) && !string.IsNullOrWhiteSpace(formName))
                {
                    elementType = string.IsNullOrWhiteSpace(elementType) ? AutoFillTool.EvaluationResult.ToString() : elementType;
                    // The element type text is converted with ToCustomEnum, with EvaluationResult
                    // as the fallback value passed in.
                    var type = elementType.ToCustomEnum<AutoFillTool>(AutoFillTool.EvaluationResult);
                    //App logic colud be merge to one line in below switch case. but for debuging purpose using separate case blocks
                    WelralinColumnTool column = new WelralinColumnTool();
                    switch (type)
                    {
                        // Each case sets the column id, a tool type name and the serialized tool,
                        // and replaces row.Columns with a single column. Readers of
                        // AddoToolProperty must expect the JSON shape of the tool class used in
                        // that case.
                        case AutoFillTool.EvaluationResult:
                            var evaluate = new WelralinRiskEvaluationTool();
                            evaluate.ActionResultTextBind = properties.ActionResultTextBind;
                            evaluate.ToolName = formName;
                            evaluate.QuestionId = bindedQuestionId;
                            evaluate.DisplayText = displayText;
                            evaluate.ToolHeight = 120;
                            evaluate.EvaluationType = AutoFillTool.EvaluationResult.ToString();
                            evaluate.PlaceHolderShow = skipError;
                            evaluate.TextSize = properties.TextSize;
                            evaluate.TextFormat = properties.TextFormat;
                            evaluate.TextBind = textBindValue;
                            evaluate.FontSize = properties.RiskPanelFontSize.ToString();
                            evaluate.FontColor = properties.RiskPanelFontColor;
                            column.AddoColumnId = colId;
                            column.AddoToolType = ToolType.RiskPanel.ToString();
                            // The evaluation result panel has a fixed ToolHeight of 120 and takes
                            // its text styling from the panel properties. Font size is stored as
                            // text.
                            column.AddoToolProperty = JsonConvert.SerializeObject(evaluate);
                            row.Columns = new List<WelralinColumnTool>() { column };
                            break;

                        case AutoFillTool.Signature:
                            var signature = new WelralinRiskEvaluationTool();
                            signature.ToolName = formName;
                            signature.QuestionId = bindedQuestionId;
                            signature.EvaluationType = AutoFillTool.Signature.ToString();
                            signature.DisplayText = displayText;
                            signature.SignatureLineWidth = properties.SignatureLineWidth;
                            signature.SignatureCount = properties.SignatureCount;
                            signature.IsSignatureRequired = properties.IsSignatureRequired;
                            // Signature panels get ToolHeight 0, while the evaluation result panel
                            // gets 120.
                            signature.ToolHeight = 0;
                            column.AddoColumnId = colId;
                            column.AddoToolType = ToolType.RiskPanel.ToString();
                            column.AddoToolProperty = JsonConvert.SerializeObject(signature);
                            row.Columns = new List<WelralinColumnTool>() { column };
                            break;
                        case AutoFillTool.RiskEvaluation:
                            var riskEvaluation = new WelralinRiskEvaluationTool();
                            var evaluation = string.Empty;
                            if (!string.IsNullOrWhiteSpace(properties.DefaultText))
                            {
                                // properties.DefaultText is used as a field name, and the matching
                                // parameter's value becomes the default evaluation. If there is no
                                // match the result is null, not empty.
                                evaluation = element.ActionParameters?.FirstOrDefault(e => e.FieldName == properties.DefaultText)?.FieldValue;
                            }

                            riskEvaluation.ToolName = formName;
                            riskEvaluation.QuestionId = bindedQuestionId;
                            riskEvaluation.DisplayText = displayText;
                            riskEvaluation.EvaluationType = AutoFillTool.RiskEvaluation.ToString();
                            riskEvaluation.DefaultText = evaluation;
                            riskEvaluation.ConsequenceList = properties.ConsequenceList;
                            riskEvaluation.ProbabilityList = properties.ProbabilityList;
                            riskEvaluation.PDFActivityId = properties.PDFActivityId;
                            riskEvaluation.PDFRiskLevelId = properties.PDFRiskLevelId;
                            riskEvaluation.GreenRange = properties.GreenRange;
                            riskEvaluation.YellowRange = properties.YellowRange;
                            column.AddoColumnId = colId;
                            column.AddoToolType = ToolType.RiskPanel.ToString();
                            column.AddoToolProperty = JsonConvert.SerializeObject(riskEvaluation);
                            row.Columns = new List<WelralinColumnTool>() { column };
                            break;

                        case AutoFillTool.QuestionOne:
                            {
                                var yesNo = new WelralinRiskEvaluationTool();
                                var yesOption = string.Empty;
                                var noOption = string.Empty;
                                if (!string.IsNullOrEmpty(formName))
                                {
                                    if (!string.IsNullOrWhiteSpace(properties.YesOption))
                                    {
                                        yesOption = element.ActionParameters?.FirstOrDefault(e => e.FieldName == properties.YesOption)?.FieldValue;
                                    }

                                    if (!string.IsNullOrWhiteSpace(properties.NoOption))
                                    {
                                        noOption = element.ActionParameters?.FirstOrDefault(e => e.FieldName == properties.NoOption)?.FieldValue;
                                    }

                                    yesOption = yesOption ?? string.Empty;
                                    noOption = noOption ?? string.Empty;
                                    yesNo.ToolName = formName;
                                    yesNo.QuestionId = bindedQuestionId;
                                    yesNo.DisplayText = displayText;
                                    // Stored as the text "False", which is what bool.ToString
                                    // produces, so it starts unanswered in serialized form.
                                    yesNo.YesNo = false.ToString();
                                    yesNo.RiskOptionYes = yesOption;
                                    yesNo.RiskOptionNo = noOption;
                                    yesNo.EvaluationType = AutoFillTool.QuestionOne.ToString();
                                    column.AddoColumnId = colId;
                                    column.AddoToolType = ToolType.RiskPanel.ToString();
                                    column.AddoToolProperty = JsonConvert.SerializeObject(yesNo);
                                    row.Columns = new List<WelralinColumnTool>() { column };
                                }
                                else
                                {
                                    row = null;
                                }
                            }

                            break;

                        case AutoFillTool.QuestionFive:
                            {
                                var question = new WelralinRiskQuestionTool();
                                var yesOption = string.Empty;
                                var noOption = string.Empty;
                                if (!string.IsNullOrEmpty(formName))
                                {
                                    if (!string.IsNullOrWhiteSpace(properties.YesOption))
                                    {
                                        yesOption = element.ActionParameters?.FirstOrDefault(e => e.FieldName == properties.YesOption)?.FieldValue;
                                    }

                                    if (!string.IsNullOrWhiteSpace(properties.NoOption))
                                    {
                                        noOption = element.ActionParameters?.FirstOrDefault(e => e.FieldName == properties.NoOption)?.FieldValue;
                                    }

                                    noOption = noOption ?? string.Empty;
                                    question.ToolName = formName;
                                    question.QuestionToolType = properties.QuestionToolType;
                                    question.QuestionId = bindedQuestionId;
                                    question.DisplayText = displayText;
                                    question.YesNo = false.ToString();
                                    question.RiskOptionYes = yesOption;
                                    question.RiskOptionNo = noOption;
                                    question.AnswerCountTool = properties.AnswerCountTool;
                                    question.AnswerOption = properties.AnswerOption;
                                    question.DefaultValue = properties.DefaultValue;
                                    question.YesText = properties.YesText;
                                    question.NoText = properties.NoText;
                                    question.NeutralText = properties.NeutralText;
                                    question.YesColor = properties.YesColor;
                                    question.NoColor = properties.NoColor;
                                    question.NeutralColor = properties.NeutralColor;
                                    question.YesTextColor = properties.YesTextColor;
                                    question.NoTextColor = properties.NoTextColor;
                                    question.NeutralTextColor = properties.NeutralTextColor;
                                    question.ShowValue = properties.ShowValue;
                                    column.AddoColumnId = colId;
                                    // Unlike the other cases, this one stores
                                    // ToolType.RiskQuestion and uses WelralinRiskQuestionTool, so
                                    // the JSON shape differs from the RiskPanel tools.
                                    column.AddoToolType = ToolType.RiskQuestion.ToString();
                                    column.AddoToolProperty = JsonConvert.SerializeObject(question);
                                    row.Columns = new List<WelralinColumnTool>() { column };
                                }
                                else
                                {
                                    row = null;
                                }
                            }

                            break;

                        // Other tool types leave row.Columns as WelralinRowTool's default, and a
                        // row is still returned.
                        default:
                            break;
                    }

                    return row;
                }
            }

            return null;
        }

        /// <summary>
        /// Wraps a display text and binding name in a hidden label tool and returns it as a
        /// one-column row. The column id is always 1 and the tool name is always
        /// "CustomHiddenLabel".
        /// </summary>
        public static WelralinRowTool GetCustomHiddenLabel(this string dispplayText, string bindingName)
        {
            WelralinRowTool row = new WelralinRowTool();
            var labelTool = new WelralinHiddenLabelTool() { ToolName = "CustomHiddenLabel", DisplayText = dispplayText, BindingName = bindingName };
            WelralinColumnTool column = new WelralinColumnTool()
            {
                AddoColumnId = 1,
                AddoToolType = ToolType.Label.ToString(),
                AddoToolProperty = JsonConvert.SerializeObject(labelTool)
            };
            row.Columns = new List<WelralinColumnTool>() { column };
            return row;
        }

        /// <summary>
        /// Splits on commas and drops empty entries without trimming. For example, "a, b,,c" gives
        /// ["a", " b", "c"]. Null input throws.
        /// </summary>
        public static List<string> GetListProperty(string listString)
        {
            return listString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static bool IncreaseLevel(double value)
        {
            // The double is formatted with the current culture, and a comma decimal mark is
            // normalised to '.'. The result is true only when both the whole part and the
            // fractional part convert with ToDecimal to values above 0. For example, 2.5 gives
            // true; 0.5 gives false; 3.0 gives false because it prints as "3"; -2.5 gives false.
            if (value.ToString().Replace(',', '.').Split('.') is var parts && parts.Length > 1 && parts[0].ToDecimal() > 0 && parts[1].ToDecimal() > 0)
            {
                return true;
            }

            return false;
        }

        public static void SaveFileAsAndOpen(Models.Attachment attachment, string fileName, bool option)
        {
            // The file goes into a "files/Temp" folder resolved by FileService. The folder is
            // created before saving so that the save has a target directory.
            var tempDir = FileService.ToAbsolutePath("files/Temp");
            FileService.Instance.CreateDirectory(tempDir);
            var tempLocation = Path.Combine(tempDir, fileName);
            FileService.Save(tempLocation, attachment.Content);
            // When option is true the file is only saved. When it is false it is also opened with
            // FileService.
            if (!option)
            {
                FileService.Instance.Open(tempLocation);
            }
        }

        /// <summary>
        /// Exposes the current user environment as ActionParameters named AO, AppUser and SystemId,
        /// so they can fill placeholders like any other field. UserEnvironment must be set and
        /// SystemId non-null, because SystemId is lower-cased.
        /// </summary>
        public static List<ActionParameter> GetSystemData()
        {
            var fields = new List<ActionParameter>
            {
                new ActionParameter
                {
                    FieldName = "AO",
                    FieldValue = Application.Instance.UserEnvironment.AppOwner
                },
                new ActionParameter
                {
                    FieldName = "AppUser",
                    FieldValue = Application.Instance.UserEnvironment.UserName
                },
                new ActionParameter
                {
                    FieldName = "SystemId",
                    FieldValue = Application.Instance.UserEnvironment.SystemId.ToLower()
                }
            };

            return fields;
        }

        /// <summary>
        /// This methos use to return the list of commands by converting the defined conditions (validValue^toolId^Visible | Invisible | Enable | Disable) or (validValue^toolId^Visible: validValue^toolId^Invisible...)
        /// </summary>
        /// <param name="actionList">string - list of commands seprated by ':'</param>
        /// <returns>List<RadioButtonStatus>
        public static List<RadioButtonStatus> GetRadioButtonStatusList(string actionList)
        {
            // Always returns a list, which is empty for null or empty input.
            var radioButtonStatusList = new List<RadioButtonStatus>();
            if (!string.IsNullOrEmpty(actionList))
            {
                // Example: "Yes^t1^Disable:No^t2^Visible" gives {Yes, t1, Enable, false} and {No,
                // t2, Visible, true}. Entries without '^' or with fewer than three fields are
                // skipped, and fields past the third are ignored.
                var statusList = actionList.Split(':');
                foreach (var number in statusList)
                {
                    if (number.Contains("^"))
                    {
                        var ss = number.Split('^');
                        if (ss.Length >= 3)
                        {
                            ActionType type;
                            bool status;
                            // Action words are matched case-sensitively. Any unrecognised word
                            // falls back to Visible with status true, so a misspelt "Hide" shows
                            // the tool.
                            switch (ss[2])
                            {
                                case "Visible":
                                    type = ActionType.Visible;
                                    status = true;
                                    break;
                                case "Invisible":
                                    type = ActionType.Visible;
                                    status = false;
                                    break;
                                case "Enable":
                                    type = ActionType.Enable;
                                    status = true;
                                    break;
                                case "Disable":
                                    type = ActionType.Enable;
                                    status = false;
                                    break;
                                default:
                                    type = ActionType.Visible;
                                    status = true;
                                    break;
                            }

                            radioButtonStatusList.Add(new RadioButtonStatus { Value = ss[0], ToolId = ss[1], ActionType = type, Action = status });
                        }
                    }
                }
            }

            return radioButtonStatusList;
        }

        public static DocBoxFile GetDocument(List<ActionParameter> parameters, WelralinFileButtonTool fileButton)
        {
            // Each DocBoxFile field is filled from the parameter whose FieldName equals the name
            // configured on the file button, ignoring case under the current culture. A field with
            // no match, or whose button name is null, gets null. parameters must be non-null, and
            // every entry needs a non-null FieldName because Equals is called on it.
            var attachment = new DocBoxFile
            {
                LUName = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.LuName, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                KeyRefCn = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.KeyRef, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                DocumentClass = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.DocClass, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                DocumentNumber = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.DocNumber, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                DocumentSheet = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.DocSheet, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                DocumentRevision = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.DocRev, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                DocumentFormat = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.DocFormat, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                DocumentState = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.DocState, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                Title = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.DocTitle, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                Extension = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.FileExtension, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                DocumentType = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.DocType, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
                FileName = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.FileName, StringComparison.CurrentCultureIgnoreCase))?.FieldValue,
            };

            var fav = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.FavoriteCount, StringComparison.CurrentCultureIgnoreCase))?.FieldValue;
            var size = parameters.FirstOrDefault(e => e.FieldName.Equals(fileButton.OriginalFileSize, StringComparison.CurrentCultureIgnoreCase))?.FieldValue;
            attachment.IsFavorite = fav.ToInt() > 0;
            attachment.OriginalFileSize = size.ToDouble();
            return attachment;
        }

        /// <summary>
        /// Converts with ToCustomEnum, with NotSet passed as the fallback.
        /// </summary>
        public static WelralinDataType GetWelralinDataType(string dataType)
        {
            return dataType.ToCustomEnum<WelralinDataType>(WelralinDataType.NotSet);
        }

        public static WelralinFormatType GetWelralinFormatType(string formatType)
        {
            // Matches spaced phrases in any letter case, for example "Font Color" gives FontColor.
            // Unrecognised text gives NotSet. Null input throws on ToLower.
            switch (formatType.ToLower())
            {
                case "font size":
                    return WelralinFormatType.FontSize;
                case "font color":
                    return WelralinFormatType.FontColor;
                case "font style":
                    return WelralinFormatType.FontStyle;
                case "background color":
                    return WelralinFormatType.BackgroundColor;
                case "visibility":
                    return WelralinFormatType.Visibility;
                case "clear value":
                    return WelralinFormatType.ClearValue;
                case "enable":
                    return WelralinFormatType.Enable;
                default:
                    return WelralinFormatType.NotSet;
            }
        }

        /// <summary>
        /// The symbols are exact: "=" is Equal, "[" is LessThan, "]" is GreaterThan and "[]" is
        /// NotEqual. Anything else, including spaced or reversed forms, gives NotSet, which
        /// IsConditionMatch always treats as no match.
        /// </summary>
        public static WelralinCondition GetWelralinOperator(string welralinOperator)
        {
            switch (welralinOperator)
            {
                case "=":
                    return WelralinCondition.Equal;
                case "[":
                    return WelralinCondition.LessThan;
                case "]":
                    return WelralinCondition.GreaterThan;
                case "[]":
                    return WelralinCondition.NotEqual;
                default:
                    return WelralinCondition.NotSet;
            }
        }

        public static WelralinFontAttributes GetWelralinFontAttributes(string attributes)
        {
            return attributes.ToCustomEnum<WelralinFontAttributes>(WelralinFontAttributes.NotSet);
        }

        /// <summary>
        /// Only Italic and Bold are mapped, each on its own. Every other value, including NotSet,
        /// gives FontAttributes.None.
        /// </summary>
        public static FontAttributes GetFontAttributes(string textFormat)
        {
            switch (GetWelralinFontAttributes(textFormat))
            {
                case WelralinFontAttributes.Italic:
                    return FontAttributes.Italic;
                case WelralinFontAttributes.Bold:
                    return FontAttributes.Bold;
                default:
                    return FontAttributes.None;
            }
        }

        public static List<FormatStatus> GetLabelFormatStatus(string formats, string toolName)
        {
            var fs = new List<FormatStatus>();

            if (!string.IsNullOrEmpty(formats))
            {
                var listOfFormats = formats.Split(':').ToList();
                foreach (var format in listOfFormats)
                {
                    if (!string.IsNullOrEmpty(format))
                    {
                        var formatProrerties = format.Split('^');
                        // Each ':'-separated entry must have exactly five '^' fields:
                        // operator^value^dataType^formatType^setting. For example,
                        // "=^Yes^Text^Font Color^Red" gives Equal, "Yes", Text, FontColor and
                        // "Red". Entries with any other field count are skipped, and every result
                        // is given the same toolName.
                        if (formatProrerties.Length == 5)
                        {
                            fs.Add(new FormatStatus
                            {
                                Condition = GetWelralinOperator(formatProrerties[0]),
                                Value = formatProrerties[1],
                                DataType = GetWelralinDataType(formatProrerties[2]),
                                ToolFormat = new ToolFormat
                                {
                                    ToolName = toolName,
                                    FormatType = GetWelralinFormatType(formatProrerties[3]),
                                    Setting = formatProrerties[4],
                                }
                            });
                        }
                    }
                }
            }

            return fs;
        }

        /// <summary>
        /// This method will return the list of formatting status in this format [%Format1@fieldName@condition:value:DataType:Operator:Bracket@toolName^formatSetting^isActionPerformed]
        /// </summary>
        /// <param name="listOfStatus">string</param>
        /// <param name="toolName">string</param>
        /// <param name="bindingName">string</param>
        /// <returns>List<FormattingStatus></returns>
        public static List<FormattingStatus> GetFormatStatusList(string listOfStatus, string toolName, string bindingName)
        {
            var conditionalStatus = string.Empty;
            if (!string.IsNullOrEmpty(listOfStatus) && !string.IsNullOrEmpty(toolName) && !string.IsNullOrEmpty(bindingName))
            {
                // Returns an empty list when any argument is null or empty.
                var list = listOfStatus.Split(':')?.ToList();
                if (list?.Count > 0)
                {
                    var count = 1;
                    foreach (var value in list)
                    {
                        var values = value.Split('^')?.ToList();
                        // Each entry with at least five '^' fields becomes its own numbered format
                        // with one condition on bindingName, joined by And. For example,
                        // "=^5^Integer^Visibility^false" with binding "Qty" and tool "lbl" gives
                        // "%Format1@Qty:=:5:Integer:And@lbl^Visibility^false". Short entries are
                        // skipped without using up a number.
                        if (values.Count >= 5)
                        {
                            // Values are inserted as written, so any '%', '@', ',' or ':' inside
                            // them shifts the fields when the string is parsed again below.
                            conditionalStatus = $"{conditionalStatus}%Format{count}@{bindingName}:{values[0]}:{values[1]}:{values[2]}:And@{toolName}^{values[3]}^{values[4]}";
                            count++;
                        }
                    }

                    return GetFormatStatusList(conditionalStatus);
                }
            }

            return new List<FormattingStatus>();
        }

        public static List<FormattingStatus> GetFormatStatusList(string listOfStatus, string toolName, bool action)
        {
            var conditionalStatus = string.Empty;
            if (!string.IsNullOrEmpty(listOfStatus))
            {
                // The input is already a list of conditions, with ':' between conditions and '^'
                // between fields. Swapping the delimiters gives the comma-and-colon condition
                // syntax. For example, "Qty^=^5^Integer^None" becomes "Qty:=:5:Integer:None".
                var list = listOfStatus.Replace(':', ',');
                list = list.Replace('^', ':');
                // All conditions share one format that sets the Enable format of toolName to
                // "true" or "false". Unlike the overload above, toolName is not checked for
                // emptiness.
                conditionalStatus = $"%Format1@{list}@{toolName}^Enable^{action.ToString().ToLower()}";
                return GetFormatStatusList(conditionalStatus);
            }

            return new List<FormattingStatus>();
        }

        /// <summary>
        /// This method will return the list of formatting status in this format [%Format1@fieldName@condition:value:DataType:Operator:Bracket@toolName^formatSetting^isActionPerformed]
        /// Bracket (None=0, Start=1, End=2)
        /// </summary>
        /// <param name="formatsStirng">string</param>
        /// <returns>List<FormattingStatus></returns>
        public static List<FormattingStatus> GetFormatStatusList(string formatsStirng)
        {
            var formattingStatusList = new List<FormattingStatus>();
            if (!string.IsNullOrEmpty(formatsStirng))
            {
                // The text before the first '%', which is normally empty, forms a piece that fails
                // the part-count test below and is skipped.
                var formatStrings = formatsStirng.Split('%');
                if (formatStrings.Length > 0)
                {
                    foreach (var formatString in formatStrings)
                    {
                        FormattingStatus param = new FormattingStatus
                        {
                            Tools = new List<ToolFormat>(),
                            Bindings = new List<BindingStatus>()
                        };

                        // A piece such as "Format1@conditions@tools" splits into three parts. The
                        // first part is only a label and is never read.
                        var formatProperties = formatString.Split('@')?.ToList();
                        // A piece with an extra empty leading part, such as "@Format1@c@t", is
                        // accepted after dropping that part. Any piece that does not end up with
                        // three parts is ignored entirely.
                        if (formatProperties?.Count == 4 && string.IsNullOrEmpty(formatProperties[0]))
                        {
                            formatProperties.RemoveAt(0);
                        }

                        if (formatProperties?.Count == 3)
                        {
                            param.Bindings.AddRange(GetConditionList(formatProperties[1]));
                            // Tools are comma-separated triples of tool^formatType^setting.
                            // Triples with fewer than three fields are skipped, so a setting that
                            // contains a comma breaks its tool entry.
                            var toolsWithFormats = formatProperties[2].Split(',');
                            if (toolsWithFormats.Length > 0)
                            {
                                foreach (var toolWithFormat in toolsWithFormats)
                                {
                                    var tool = toolWithFormat.Split('^');
                                    // Fields past the third are ignored, so a trailing flag on a
                                    // tool is not stored on ToolFormat.
                                    if (tool.Length > 2)
                                    {
                                        param.Tools.Add(new ToolFormat
                                        {
                                            ToolName = tool[0],
                                            FormatType = GetWelralinFormatType(tool[1]),
                                            Setting = tool[2],
                                        });
                                    }
                                }
                            }

                            formattingStatusList.Add(param);
                        }
                    }
                }
            }

            return formattingStatusList;
        }

        /// <summary>
        /// Parses comma-separated seeds into a flat list for IsCriteriaMatch. Five-field seeds, in
        /// the form name:op:value:type:joinOp, become conditions. A seed whose first field is an
        /// operator word becomes a group marker with Bracket Start. The list always ends with a
        /// Start marker.
        /// </summary>
        public static List<BindingStatus> GetConditionList(string value)
        {
            var binds = new List<BindingStatus>();
            if (!string.IsNullOrEmpty(value))
            {
                var seeds = value.Split(',');
                if (seeds.Length > 0)
                {
                    // Each group's first condition gets Bracket None, and later conditions in the
                    // group get End. IsCriteriaMatch uses None to begin a fresh running result for
                    // the group.
                    var bracket = WelralinBracketType.None;
                    foreach (var seed in seeds)
                    {
                        var values = seed.Split(':');
                        // The last field is the operator joining this condition to the next one.
                        // It defaults to And through ToCustomEnum when unrecognised.
                        if (values.Length == 5)
                        {
                            /// <summary>
                            /// None=0, Start=1, End=2
                            /// </summary>
                            binds.Add(new BindingStatus { BindingName = values[0].Trim(), Condition = GetWelralinOperator(values[1].Trim()), Value = values[2].Trim(), DataType = GetWelralinDataType(values[3].Trim()), Operator = values[4].Trim().ToCustomEnum<WelralinOperator>(WelralinOperator.And), IsGroup = false, Bracket = bracket });
                            bracket = WelralinBracketType.End;
                        }
                        else if (!string.IsNullOrEmpty(values[0]) && values[0].ToLower() != nameof(WelralinOperator.None).ToLower())
                        {
                            /// <summary>
                            /// None=0, Start=1, End=2
                            /// </summary>
                            binds.Add(new BindingStatus { BindingName = string.Empty, Condition = WelralinCondition.NotSet, Value = string.Empty, DataType = WelralinDataType.Text, Operator = values[0].ToCustomEnum<WelralinOperator>(WelralinOperator.And), IsGroup = true, Bracket = WelralinBracketType.Start });
                            // A group marker resets the bracket state so that the next condition
                            // starts a new group. Seeds that are empty or equal to "none" in any
                            // case are ignored completely and do not reset it.
                            bracket = WelralinBracketType.None;
                        }
                    }

                    // Example: "A:=:1:Integer:And,B:=:2:Integer:Or" gives [A (None, And), B (End,
                    // Or), closing Start marker with operator None]. The closing marker is what
                    // makes the last group's result count in IsCriteriaMatch.
                    if (binds?.Count > 0)
                    {
                        if (binds.Last().Bracket != WelralinBracketType.Start)
                        {
                            /// <summary>
                            /// None=0, Start=1, End=2
                            /// </summary>
                            binds.Add(new BindingStatus { BindingName = string.Empty, Condition = WelralinCondition.NotSet, Value = string.Empty, DataType = WelralinDataType.Text, Operator = WelralinOperator.None, IsGroup = true, Bracket = WelralinBracketType.Start });
                        }
                    }
                }
            }

            return binds;
        }

        /// <summary>
        /// This method will evaulate bindings and it return true for a successful case
        /// </summary>
        /// <param name="bindings">List<BindingStatus></param>
        /// <param name="actionParameters">List<ActionParameter></param>
        /// <returns>bool</returns>

        public static bool IsCriteriaMatch(List<BindingStatus> bindings, List<ActionParameter> actionParameters)
        {
            // Returns true for a null or empty list. Otherwise the result is only assigned at
            // Start markers, so a list without any Start marker evaluates to false.
            var status = false;
            if (bindings?.Count > 0)
            {
                // previousValue holds the running result of the current group. currentOperator is
                // the join operator of the last condition read. status holds the combined result
                // of the groups already closed.
                var previousValue = false;
                var conditionValue = false;
                var previousOperator = WelralinOperator.None;
                var currentOperator = WelralinOperator.None;
                foreach (var item in bindings)
                {
                    if (item.Bracket != WelralinBracketType.Start)
                    {
                        // The field is looked up through FirstOrDefault, so matching ignores case
                        // and falls back to declare-variable names.
                        var bindingValue = FirstOrDefault(actionParameters, item.BindingName);
                        if (bindingValue != null)
                        {
                            conditionValue = IsConditionMatch(item, bindingValue.FieldValue);
                            // A group's first condition sets the running result directly. For
                            // example, with A (None, And), a matching A sets previousValue to true
                            // and currentOperator to And.
                            if (item.Bracket == WelralinBracketType.None)
                            {
                                currentOperator = item.Operator;
                                previousValue = conditionValue;
                            }
                            else
                            {
                                // Later conditions combine with the running result using the
                                // operator of the condition before them. With And, a false
                                // condition clears the result. With Or, a true condition sets it
                                // and a false one leaves it unchanged.
                                if (conditionValue)
                                {
                                    previousValue = (previousValue == false && currentOperator == WelralinOperator.Or) || previousValue;
                                }
                                else
                                {
                                    previousValue = currentOperator == WelralinOperator.Or ? previousValue : false;
                                }

                                currentOperator = item.Operator;
                            }
                        }
                        else
                        {
                            // A binding whose field is missing from actionParameters resets the
                            // group's running result to false, whatever operator joins it.
                            previousValue = false;
                        }
                    }
                    else if (previousOperator == WelralinOperator.None)
                    {
                        // The first Start marker closes the first group. Its operator becomes the
                        // join used when later group results are folded into status.
                        status = previousValue;
                        previousOperator = item.Operator;
                    }
                    else
                    {
                        // Later markers fold in the group result: status is previousValue AND
                        // status under And, or previousValue OR status under Or. For example,
                        // status true with a group result of false gives false under And and true
                        // under Or.
                        status = status ? previousValue || previousOperator == WelralinOperator.Or : previousOperator == WelralinOperator.Or ? previousValue : false;
                    }
                }
            }
            else
            {
                return true;
            }

            return status;
        }

        public static bool IsConditionMatch(BindingStatus bindingStatus, string value)
        {
            // Copies the fields into a new FormatStatus, so the empty-quote rewrite in the
            // overload below changes the copy rather than the BindingStatus.
            return IsConditionMatch(new FormatStatus
            {
                BindingName = bindingStatus.BindingName,
                Condition = bindingStatus.Condition,
                Value = bindingStatus.Value,
                DataType = bindingStatus.DataType,
            }, value);
        }

        /// <summary>
        /// Compares an actual value against a FormatStatus condition according to its data type. A
        /// null expected value or null actual value gives false. An operator or data type not
        /// handled below also gives false.
        /// </summary>
        public static bool IsConditionMatch(FormatStatus formatStatus, string value)
        {
            if (formatStatus?.Value != null && value != null)
            {
                // A configured value of two double-quote characters means an empty string. The
                // rewrite changes the caller's FormatStatus in place, so later calls see ""
                // directly.
                if (formatStatus.Value == "\"\"")
                {
                    formatStatus.Value = string.Empty;
                }

                switch (formatStatus.Condition)
                {
                    case WelralinCondition.Equal:
                        switch (formatStatus.DataType)
                        {
                            // Text equality trims both sides and compares ordinally and
                            // case-sensitively. Other types compare after conversion through the
                            // To* extensions.
                            case WelralinDataType.Text: return formatStatus.Value.Trim() == value.Trim();
                            case WelralinDataType.Integer: return formatStatus.Value.ToInt() == value.ToInt();
                            case WelralinDataType.Numeric: return formatStatus.Value.ToDecimal() == value.ToDecimal();
                            case WelralinDataType.Date: return formatStatus.Value.ToDateValue() == value.ToDateValue();
                            case WelralinDataType.DateTime: return formatStatus.Value.ToDateTime() == value.ToDateTime();
                            case WelralinDataType.Time: return formatStatus.Value.ToTime() == value.ToTime();
                            case WelralinDataType.YesNo: return formatStatus.Value.ToBool() == value.ToBool();
                        }

                        break;

                    case WelralinCondition.LessThan:
                        switch (formatStatus.DataType)
                        {
                            case WelralinDataType.Text: return formatStatus.Value.Trim() == value.Trim();
                            // Order conditions compare the actual value against the configured
                            // one. For example, with a configured "10", an actual "7" under
                            // LessThan and Integer gives 7 < 10, which is true.
                            case WelralinDataType.Integer: return value.ToInt() < formatStatus.Value.ToInt();
                            case WelralinDataType.Numeric: return value.ToDecimal() < formatStatus.Value.ToDecimal();
                            case WelralinDataType.Date: return value.ToDateValue() < formatStatus.Value.ToDateValue();
                            case WelralinDataType.DateTime: return value.ToDateTime() < formatStatus.Value.ToDateTime();
                            case WelralinDataType.Time: return value.ToTime() < formatStatus.Value.ToTime();
                            case WelralinDataType.YesNo: return formatStatus.Value.ToBool() == value.ToBool();
                        }

                        break;

                    case WelralinCondition.GreaterThan:
                        switch (formatStatus.DataType)
                        {
                            case WelralinDataType.Text: return formatStatus.Value.Trim() == value.Trim();
                            case WelralinDataType.Integer: return value.ToInt() > formatStatus.Value.ToInt();
                            case WelralinDataType.Numeric: return value.ToDecimal() > formatStatus.Value.ToDecimal();
                            case WelralinDataType.Date: return value.ToDateValue() > formatStatus.Value.ToDateValue();
                            case WelralinDataType.DateTime: return value.ToDateTime() > formatStatus.Value.ToDateTime();
                            case WelralinDataType.Time: return value.ToTime() > formatStatus.Value.ToTime();
                            case WelralinDataType.YesNo: return formatStatus.Value.ToBool() == value.ToBool();
                        }

                        break;

                    case WelralinCondition.NotEqual:
                        switch (formatStatus.DataType)
                        {
                            case WelralinDataType.Text: return formatStatus.Value.Trim() != value.Trim();
                            case WelralinDataType.Integer: return formatStatus.Value.ToInt() != value.ToInt();
                            case WelralinDataType.Numeric: return formatStatus.Value.ToDecimal() != value.ToDecimal();
                            case WelralinDataType.Date: return formatStatus.Value.ToDateValue() != value.ToDateValue();
                            case WelralinDataType.DateTime: return formatStatus.Value.ToDateTime() != value.ToDateTime();
                            case WelralinDataType.Time: return formatStatus.Value.ToTime() != value.ToTime();
                            case WelralinDataType.YesNo: return formatStatus.Value.ToBool() != value.ToBool();
                        }

                        break;

                    default:
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Turns a '='-separated list of property^targetField pairs into ActionParameters holding
        /// the folder's values as text. For example, "Title^T=Is Root^R" gives T = the folder title
        /// and R = "True" or "False". Property names must match exactly, including case and spaces,
        /// and unknown names are skipped.
        /// </summary>
        public static List<ActionParameter> GetDocBoxFolderValues(string folderPropertyList, DocBoxFolder docBoxFolder)
        {
            var actionParameters = new List<ActionParameter>();
            if (!string.IsNullOrEmpty(folderPropertyList))
            {
                var properties = folderPropertyList.Split('=').ToList();
                if (properties.Count > 0)
                {
                    foreach (var property in properties)
                    {
                        var values = property.Split('^').ToList();
                        // Pairs with fewer than two fields or an empty field are skipped.
                        // docBoxFolder is only dereferenced for recognised names, but it must then
                        // be non-null.
                        if (values.Count > 1 && !string.IsNullOrEmpty(values[0]) && !string.IsNullOrEmpty(values[1]))
                        {
                            switch (values[0])
                            {
                                case "Is Synchronizable":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.IsSynchronizable.ToString() });
                                    break;
                                case "Unique Identifier":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.UniqueIdentifier.ToString() });
                                    break;
                                case "Is Released":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.IsReleased.ToString() });
                                    break;
                                case "Is Approved":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.IsApproved.ToString() });
                                    break;
                                case "Time Synced":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.TimeSynced.ToString() });
                                    break;
                                case "Is Preliminary":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.IsPreliminary.ToString() });
                                    break;
                                case "Document Class":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.DocumentClass });
                                    break;
                                // "LU Name" and "Default Object Type" both read DefaultObjectType,
                                // and "Key Ref" and "Default Object Key" both read
                                // DefaultObjectKey.
                                case "LU Name":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.DefaultObjectType });
                                    break;
                                case "Key Ref":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.DefaultObjectKey });
                                    break;
                                case "Is Root":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.IsRoot.ToString() });
                                    break;
                                case "Folder Description":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.FolderDescription });
                                    break;
                                case "Default Object Key":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.DefaultObjectKey });
                                    break;
                                case "Is Created By Me":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.IsCreatedByMe.ToString() });
                                    break;
                                case "Document Format":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.DocumentFormat });
                                    break;
                                case "Newer Than":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.NewerThan.ToString() });
                                    break;
                                case "New Document Default Class":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.NewDocumentDefaultClass });
                                    break;
                                case "New Document Default Format":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.NewDocumentDefaultFormat });
                                    break;
                                case "Default Object Type":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.DefaultObjectType });
                                    break;
                                case "Parent Unique Identifier":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.ParentUniqueIdentifier.ToString() });
                                    break;
                                case "Title":
                                    actionParameters.Add(new ActionParameter { FieldName = values[1], FieldValue = docBoxFolder.Title });
                                    break;
                            }
                        }
                    }
                }
            }

            return actionParameters;
        }

        /// <summary>
        /// Returns the image binding name for picture boxes and image buttons, and an empty string
        /// for other tool types or a null tool. toolType must match the tool's concrete class,
        /// because the cast is unchecked and throws InvalidCastException otherwise.
        /// </summary>
        private static string GetMediaName(ToolType toolType, IWelralinTool tool)
        {
            if (tool != null)
            {
                switch (toolType)
                {
                    case ToolType.PictureBox:
                        return ((WelralinPictureBoxTool)tool).ImageBindingName;
                    case ToolType.ImageButton:
                        return ((WelralinImageButtonTool)tool).ImageBindingName;
                    default:
                        break;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// This method will return true when value or condition switch type is Either
        /// </summary>
        /// <param name="value">SwitchValueType</param>
        /// <param name="condition">SwitchValueType</param>
        /// <returns></returns>
        public static bool IsSwitchMatch(SwitchValueType value, SwitchValueType condition)
        {
            if (condition == SwitchValueType.Either)
            {
                // An Either condition accepts only On or Off. For example, (On, Either) is true,
                // but (Either, Either) is false, as is (Either, On), which falls to the equality
                // check.
                return value == SwitchValueType.On || value == SwitchValueType.Off;
            }

            return value == condition;
        }

        public static List<PdfParameter> MergePdfFields(List<PdfParameter> existingPdfFields, List<PdfParameter> newPdfFields)
        {
            // The result is always a new, non-null list. Existing fields come first, followed by
            // the new ones, with duplicates kept and the same element objects shared. Null inputs
            // are treated as empty.
            var mergedPdfFields = new List<PdfParameter>();
            if (existingPdfFields != null)
            {
                mergedPdfFields.AddRange(existingPdfFields);
            }

            if (newPdfFields != null)
            {
                mergedPdfFields.AddRange(newPdfFields);
            }

            return mergedPdfFields;
        }

        public static List<SubmitActionCondition> GetSubmitActionConditions(string listOfActions)
        {
            // Returns null, not an empty list, for null or empty input. Otherwise each non-empty
            // ':'-separated entry goes through SubmitActionCondition.Parse.
            List<SubmitActionCondition> actions = null;

            if (!string.IsNullOrEmpty(listOfActions))
            {
                actions = listOfActions.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries).Select(SubmitActionCondition.Parse).ToList();
            }

            return actions;
        }

        public static ActionParameter FirstOrDefault(List<ActionParameter> parameters, string searchCriteria, bool searchForDeclare = true)
        {
            if (parameters?.Count > 0 && (!string.IsNullOrEmpty(searchCriteria)))
            {
                // Three lookups in order, the first hit winning: FieldName equal to the criteria
                // ignoring case; FieldName equal to the criteria's ToDeclareString form; and, when
                // searchForDeclare is set, DecalreVariable equal to that form. Entries with an
                // empty name are skipped. A null or empty list or criteria gives null.
                return parameters.FirstOrDefault(a => !string.IsNullOrEmpty(a.FieldName) && a.FieldName.Equals(searchCriteria, StringComparison.OrdinalIgnoreCase)) ??
                    parameters.FirstOrDefault(a => !string.IsNullOrEmpty(a.FieldName) && a.FieldName.Equals(searchCriteria.ToDeclareString(), StringComparison.OrdinalIgnoreCase)) ??
                    (searchForDeclare ? parameters.FirstOrDefault(a => !string.IsNullOrEmpty(a.DecalreVariable) && a.DecalreVariable.Equals(searchCriteria.ToDeclareString(), StringComparison.OrdinalIgnoreCase)) : null);
            }

            return null;
        }

        public static PickerBindingValue GetPickerBindingValue(string field, string value, string bindingText)
        {
            if (!string.IsNullOrEmpty(field))
            {
                // Returns null when field is null or empty. IsKeyValue compares bindingText with
                // the untrimmed field, ignoring case.
                return new PickerBindingValue
                {
                    Field = field.SafeTrimAll(),
                    Value = value.SafeTrimAll(),
                    IsKeyValue = !string.IsNullOrEmpty(bindingText) && bindingText.Equals(field, StringComparison.OrdinalIgnoreCase)
                };
            }

            return null;
        }

        public static string GetTranslatedText(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // Finds every "[...]" token. Only tokens whose contents parse as a Guid are
                // replaced with the text from LocalLogic. For example, "[abc]" is left as it is.
                var articletopic = new Regex(@"\[([^]]*)\]");
                foreach (Match m in articletopic.Matches(text))
                {
                    if (Guid.TryParse(m.Value.Replace("[", string.Empty).Replace("]", string.Empty), out var variableId))
                    {
                        var variableValue = LocalLogic.GetTranslatedText(variableId);
                        // string.Replace swaps every occurrence of the token at once, and a null
                        // translation removes it. The matches were collected from the text as it
                        // was before any replacement.
                        text = text.Replace(m.Value.ToString(), variableValue);
                    }
                }
            }

            // Null input gives an empty string, so callers always get a non-null result.
            return text ?? string.Empty;
        }

        /// <summary>
        /// Each member's Description is a culture name, read through GetEnumDescription. For
        /// example, Languages.Norwegian gives "nb-NO". These are the three names that GetDateFormat
        /// maps to specific patterns.
        /// </summary>
        public enum Languages
        {
            [Description("en-US")]
            English,

            [Description("nb-NO")]
            Norwegian,

            [Description("sv-SE")]
            Swedish
        }
    }
}
