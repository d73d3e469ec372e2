/*
 * Static helpers for designer markup and property strings. One group pulls tag content out by
 * regex; the back-end variants first normalize the markup with ModifyBackEnd, and
 * GetOrginalLogicTag, GetOrginalLogicClient and GetOrginalLogicSql turn stored logic back into
 * markup or runnable text. GetBackEndItem creates items whose codes carry a "D-" prefix for
 * declare blocks, which GetActionType and ReplaceBackendCode read later. The rest classify tool
 * types, look up select items, and read or rewrite comma-separated name:value property strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Collection.Forms;
using Newtonsoft.Json;

namespace Telbera.Cloud.General
{
    public static class QuickAccess
    {
        public static string ClientName = "Telbera";

        /// <summary>
        /// Get toolType from column
        /// </summary>
        /// <param name="column">html column</param>
        public static ToolType GetToolType(string column)
        {
            // Tries each ToolType name, lowercased, as a closing tag and returns the first found
            // in enumeration order. The closing '>' keeps "</addosearchbox>" from matching
            // "</addosearchbox2>". Contains is case-sensitive, so tags must be lowercase; null,
            // empty or unmatched input gives AddoBlankPanel.
            if (!string.IsNullOrEmpty(column))
            {
                var toolTypeSet = CustomEnums.GetEnumAsList<ToolType>();
                foreach (var type in toolTypeSet)
                {
                    if (column.Contains("</" + type.ToLower() + ">"))
                    {
                        return type.ToEnum<ToolType>();
                    }
                }
            }

            return ToolType.AddoBlankPanel;
        }

        public static string GetHtmlTagValue(string htmlStr, string tag)
        {
            tag = tag.ToLower();
            // Matches only an opening tag without attributes. The non-greedy .*? stops at the
            // first closing tag, and group 1 holds the tags along with their content for
            // ToHtmlTagValue. The tag text goes into the pattern unescaped.
            tag = "(<" + tag + ">.*?</" + tag + ">)";
            var matches = GetRegex(tag, htmlStr);
            if (matches.Count > 0)
            {
                return matches[0].Groups[1].Value.ToHtmlTagValue();
            }
            return string.Empty;
        }

        public static string GetInnerText(string htmlStr, string tag)
        {
            tag = tag.ToLower();
            // Unlike GetHtmlTagValue, the opening tag may carry attributes. A result that is the
            // literal text "null" or "undefined" counts as absent and gives an empty string.
            tag = "(<" + tag + ".*?>.*?</" + tag + ">)";
            var matches = GetRegex(tag, htmlStr);
            var value = matches.Count > 0 ? matches[0].Groups[1].Value.ToHtmlTagValue() : string.Empty;
            if (value != "null" && value != "undefined")
            {
                return value;
            }

            return string.Empty;
        }

        public static string GetInnerBackLogicText(string htmlStr)
        {
            return GetBackEndText(HtmlProperty.BackEndLogic.ToString().ToLower(), htmlStr);
        }

        public static string GetInnerBackLogicAfterText(string htmlStr)
        {
            return GetBackEndText(HtmlProperty.BackEndLogicAfter.ToString().ToLower(), htmlStr);
        }

        public static string GetInnerClickBackLogicText(string htmlStr)
        {
            return GetBackEndText(HtmlProperty.ClickLogic.ToString().ToLower(), htmlStr);
        }

        public static string GetInnerLongClickBackLogicText(string htmlStr)
        {
            return GetBackEndText(HtmlProperty.LongClickLogic.ToString().ToLower(), htmlStr);
        }

        private static string GetBackEndText(string tag, string htmlStr)
        {
            // The \b stops a shorter tag name from matching a longer one: "<backendlogic" followed
            // by "after" has no word boundary, so BackEndLogic never picks up a BackEndLogicAfter
            // block. Matching runs on the ModifyBackEnd output, so breaks come back as the
            // htmlBreak token.
            tag = "(<" + tag + "\\b.*?>.*?</" + tag + ">)";
            htmlStr = ModifyBackEnd(htmlStr);
            var matches = GetRegex(tag, htmlStr);
            if (matches.Count > 0)
            {
                return matches[0].Groups[1].Value.ToHtmlTagValue();
            }

            return string.Empty;
        }

        public static string ModifyBackEnd(string htmlStr)
        {
            if (string.IsNullOrEmpty(htmlStr))
            {
                return string.Empty;
            }

            // Breaks become the htmlBreak token before the entities are unescaped and the ends
            // trimmed; for example "a<br>b&amp;c " becomes "ahtmlBreakb&c". Null or empty input
            // gives an empty string.
            var newStr = htmlStr.Replace("<br>", "htmlBreak");
            newStr = newStr.Replace("<br />", "htmlBreak");
            newStr = newStr.Replace("&amp;", "&");
            newStr = newStr.Replace("&nbsp;", " ").Trim();
            return newStr;
        }

        public static string GetOrginalLogicTag(string sql)
        {
            // Reverses ModifyBackEnd for storage in markup; every "&" is re-escaped, so text
            // already holding "&amp;" gets double-escaped.
            var newStr = sql.Replace("htmlBreak", "<br>");
            newStr = newStr.Replace("&", "&amp;");
            return newStr.Trim();
        }


        public static string GetOrginalLogicClient(string sql)
        {
            // Square brackets become angle brackets before "#(#" and "#)#" are restored to
            // brackets, so literal brackets survive only in that escaped form: "x [= 1 #(#0#)#"
            // becomes "x <= 1 [0]". Breaks become spaces here, not <br> as in GetOrginalLogicTag.
            var newStr = sql.Replace("htmlBreak", " ");
            newStr = newStr.Replace("&nbsp;", " ");
            newStr = newStr.Replace("[", "<");
            newStr = newStr.Replace("&lt;", "<");
            newStr = newStr.Replace("]", ">");
            newStr = newStr.Replace("&gt;", ">");
            newStr = newStr.Trim();
            newStr = newStr.Replace("#(#", "[");
            newStr = newStr.Replace("#)#", "]");
            return newStr;
        }

        public static string GetOrginalLogicSql(string sql)
        {
            // Runs the same steps in the same order as GetOrginalLogicClient, so both give
            // identical text.
            var newStr = sql.Replace("htmlBreak", " ");
            newStr = newStr.Replace("&nbsp;", " ");
            newStr = newStr.Replace("[", "<");
            newStr = newStr.Replace("&lt;", "<");
            newStr = newStr.Replace("]", ">");
            newStr = newStr.Replace("&gt;", ">");
            newStr = newStr.Trim();
            newStr = newStr.Replace("#(#", "[");
            newStr = newStr.Replace("#)#", "]");
            return newStr;
        }

        public static MatchCollection GetRegex(string tag, string element)
        {
            // The first argument is the pattern and the second the input; Singleline lets '.'
            // match newlines.
            return Regex.Matches(element, tag, RegexOptions.Singleline);
        }

        public static bool IsActionableTool(ToolType toolType)
        {
            switch (toolType)
            {
                case ToolType.AddoLabel:
                case ToolType.AddoDetailLabel:
                case ToolType.AddoHiddenLabel:
                case ToolType.AddoListButton:
                case ToolType.AddoSearchBox:
                case ToolType.AddoYesNoOption:
                case ToolType.AddoScanner:
                case ToolType.AddoActionDetailLabel:
                case ToolType.AddoPdfButton:
                case ToolType.AddoAutoFillePanel:
                case ToolType.AddoAttachmentPanel:
                case ToolType.AddoImageButton:
                case ToolType.AddoFileUpload:
                case ToolType.AddoFileDownload:
                case ToolType.AddoInfoLabel:
                case ToolType.AddoFolderButton:
                case ToolType.AddoFileButton:
                case ToolType.AddoDocBoxPanel:
                case ToolType.AddoRiskQuestion:
                case ToolType.AddoSearchBox2:
                case ToolType.AddoSearchBar:
                case ToolType.AddoComboBox:
                case ToolType.AddoCheckBox:
                case ToolType.AddoAttachment:
                case ToolType.AddoFileExplorerPanel:
                case ToolType.AddoButton:
                case ToolType.AddoRadioButtons:
                case ToolType.AddoSwitch:
                    return true;
                default:
                    return false;
            }
        }

        public static string GetActionType(string backEndCode)
        {
            if (!string.IsNullOrEmpty(backEndCode))
            {
                // Only a first dash-separated segment that is exactly "D" means Declare. A plain
                // GUID code is Simple because its first segment is eight hex digits: "D-1b2c..."
                // is Declare and "1b2c...-..." is Simple. Null or empty code gives None.
                var codes = backEndCode.Split('-');
                if (codes.Length > 0)
                {
                    return codes[0].Equals("D") ? ActionTypes.Declare.ToString() : ActionTypes.Simple.ToString();
                }
            }

            return ActionTypes.None.ToString();
        }

        public static AddoBackEndItem GetBackEndItem(string backLogic, ActionStyle actionStyle = ActionStyle.None)
        {
            if (!string.IsNullOrEmpty(backLogic))
            {
                // Counts as a declare block when "begin" occurs and the first "end" anywhere lies
                // after it, both found ignoring case. "BEGIN x; END;" qualifies, while text whose
                // first "end" precedes "begin" does not. The test also finds these words inside
                // longer ones.
                var beginIndex = backLogic.IndexOf("begin", StringComparison.CurrentCultureIgnoreCase);
                var isDeclare = (beginIndex >= 0) && backLogic.IndexOf("end", StringComparison.CurrentCultureIgnoreCase) > beginIndex;
                var backEndCode = Guid.NewGuid();
                var item = new AddoBackEndItem()
                {
                    BackEndLogic = backLogic.Trim(),
                    BackEndCode = backEndCode.ToString(),
                    ActionStyleCode = actionStyle.ToString()
                };
                // Overwrites the code set above so declare blocks carry the "D-" prefix that
                // GetActionType and ReplaceBackendCode look for. Null or empty logic returns null.
                item.BackEndCode = isDeclare ? $"D-{backEndCode}" : backEndCode.ToString();
                return item;
            }

            return null;
        }

        public static string GetSelectedValue(string selectName, List<SelectItem> items)
        {
            if (!string.IsNullOrEmpty(selectName))
            {
                // Names are compared with ==, so case must match; the first item with that name
                // wins, and no match or an empty name gives an empty string.
                var selectedItem = items.FirstOrDefault(e => e.ItemName == selectName);
                if (selectedItem == null)
                {
                    return string.Empty;
                }

                return selectedItem.ItemValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// replace backEndCode in property
        /// </summary>
        public static string ReplaceBackendCode(string property, ref AddoBackEndItem currentBackend)
        {
            // Fires when any segment mentions BackEndLogic, Click or LongClick. Every occurrence
            // of the current code in the whole string then becomes a fresh GUID, keeping a "D-"
            // prefix, and the item's BackEndCode is updated to match. This happens at most once
            // per call, and the item's code changes even when the string lacked the old code.
            if (!string.IsNullOrWhiteSpace(property) && currentBackend != null)
            {
                var items = property.Split(',');
                foreach (var item in items)
                {
                    if (item.Contains(ActionStyle.BackEndLogic.ToString()) || item.Contains(ActionStyle.Click.ToString()) ||
                        item.Contains(ActionStyle.LongClick.ToString()))
                    {
                        var newGuid = (currentBackend.BackEndCode.StartsWith("D-") ? "D-" : "") + Guid.NewGuid().ToString();
                        property = property.Replace(currentBackend.BackEndCode, newGuid);
                        currentBackend.BackEndCode = newGuid;
                        return property;
                    }
                }
            }

            return property;
        }

        public static string ReplacePropertyAppName(string property, string preValue, string newValue)
        {
            // One segment containing "ActionAppName" is enough to replace preValue across the
            // whole string, not just in that segment.
            if (!string.IsNullOrWhiteSpace(preValue) && !string.IsNullOrWhiteSpace(newValue))
            {
                var items = property.Split(',');
                foreach (var item in items)
                {
                    if (item.Contains("ActionAppName"))
                    {
                        return property.Replace(preValue, newValue);
                    }
                }
            }

            return property;
        }

        public static bool GetDbOption(string property, string optionName)
        {
            // Uses the first segment that contains optionName and a colon, and converts the text
            // between its first and second colon with ToBool. Matching is by substring, so a name
            // also matches longer names containing it; a missing option gives false.
            if (!string.IsNullOrWhiteSpace(optionName))
            {
                var items = property.Split(',');
                foreach (var item in items)
                {
                    if (item.Contains(optionName))
                    {
                        var value = item.Split(':');
                        if (value.Length > 1)
                        {
                            return value[1].ToBool();
                        }
                    }
                }
            }

            return false;
        }

        public static string ReplacePropertyName(string property, string preValue, string newValue)
        {
            if (!string.IsNullOrWhiteSpace(preValue) && !string.IsNullOrWhiteSpace(newValue))
            {
                var items = property.Split(',');
                foreach (var item in items)
                {
                    // Qualifies only when the segment's key, the text before its first colon with
                    // quotes removed, equals preValue ignoring case. The replacement is
                    // case-sensitive and covers the whole string, so a key differing only in case
                    // is found but left unchanged.
                    if (item.Contains(preValue))
                    {
                        var value = item.Split(':');
                        if (value.Length > 1 && value[0].Replace("\"", "")
                                .Equals(preValue, StringComparison.OrdinalIgnoreCase))
                        {
                            return property.Replace(preValue, newValue);
                        }
                    }
                }
            }

            return property;
        }

        public static string ReplacePropertyValue(string property, HtmlProperty propertyName, string preValue, string newValue)
        {
            if (!string.IsNullOrWhiteSpace(preValue) && !string.IsNullOrWhiteSpace(newValue))
            {
                var items = property.Split(',');
                foreach (var item in items)
                {
                    // Replaces preValue throughout the string once any segment holds both the
                    // property name and preValue.
                    if (item.Contains(propertyName.ToString()) && item.Contains(preValue))
                    {
                        return property.Replace(preValue, newValue);
                    }
                }
            }

            return property;
        }

        public static string GetPropertyValue(string property, string propertyName)
        {
            if (!string.IsNullOrEmpty(property))
            {
                var items = property.Split(',');
                foreach (var item in items)
                {
                    // Returns the first matching segment's text between its first and second colon
                    // with quotes removed, so "Text":"a:b" gives "a". A missing name or empty
                    // property gives an empty string.
                    if (item.Contains(propertyName))
                    {
                        var value = item.Split(':');
                        if (value.Length > 1)
                        {
                            return value[1].Replace("\"", "");
                        }
                    }
                }
            }

            return string.Empty;
        }

        public static string ReplacePropertyAppName(string property, string preValue, Guid? preGuidId, Guid? newGuidId)
        {
            if (!string.IsNullOrEmpty(property) && newGuidId != null)
            {
                var items = property.Split(',');
                foreach (var item in items)
                {
                    if (item.Contains("ActionAppName"))
                    {
                        // With a previous GUID, its string form is replaced first and then
                        // preValue, both by the new GUID; without one, only preValue is replaced.
                        // Nothing changes unless newGuidId is set and some segment contains
                        // "ActionAppName".
                        if (preGuidId != null)
                            return property.Replace(preGuidId.ToString(), newGuidId.ToString())
                                .Replace(preValue, newGuidId.ToString());

                        return property.Replace(preValue, newGuidId.ToString());
                    }
                }
            }

            return property;
        }

        public static U GetReassignType<T, U>(T orginalClass)
        {
            // Copies by JSON round trip: members of U take the values of same-named source
            // members, and source members that U lacks are dropped.
            return JsonConvert.DeserializeObject<U>(
                JsonConvert.SerializeObject(orginalClass));
        }

        /// <summary>
        /// Matches the IFSVersion8 entry of IfsVersions.
        /// </summary>
        public static string DefaultIfsVersion = "IFSVersion8";
        public static List<string> IfsVersions = new List<string>() { IFSVersionType.IFSVersion7.ToString(), IFSVersionType.IFSVersion75.ToString(), IFSVersionType.IFSVersion8.ToString(), IFSVersionType.IFSVersion9.ToString() };
    }
}
