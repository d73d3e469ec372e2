/*
 * Turns a tool type plus its JSON property text into a concrete tool object, and decides whether a
 * tool type is available to a given version. GetAddoTool deserializes the JSON with
 * Newtonsoft.Json into the class picked by the type, sends many of the types through
 * GetValueFromGuid, gives the search and combo tools default paging when the JSON never mentions
 * DisablePaging, and finally turns Visibility on when the JSON never mentions Visibility.
 * IsToolSupportVersion starts from the full list of tool type names and, for major version 1,
 * drops the ones whose Tools level is too low.
 */
using System.Collections.Generic;
using System.Linq;
using Telbera.Cloud.General.Collection.Forms;
using Newtonsoft.Json;

namespace Telbera.Cloud.General.Elements.Static
{
    public static class ToolSupport
    {
        /// <summary>
        /// The toolType argument alone chooses the target class, so JSON written for another tool
        /// is read into the chosen class, with fields it lacks ignored under default Newtonsoft
        /// settings. A null prop makes JsonConvert throw before any later step runs; literal null
        /// JSON gives a null tool in the plain cases, which CheckRequired passes through as is.
        /// </summary>
        public static IAddoTool GetAddoTool(ToolType toolType, string prop)
        {
            IAddoTool tool;
            // Each case names its own tool class; a tool type with no case here falls to the
            // default and becomes a blank panel.
            switch (toolType)
            {
                case ToolType.AddoTextBox:
                    tool = JsonConvert.DeserializeObject<AddoTextBoxTool>(prop);
                    break;
                case ToolType.AddoSearchBox:
                {
                    var completeTool= JsonConvert.DeserializeObject<AddoSearchBoxTool>(prop);
                    // GetValueFromGuid hands back the very instance it got, so tool is still the
                    // AddoSearchBoxTool just read.
                    tool = GetValueFromGuid(completeTool, toolType);
                    // Defaults are applied only when the raw JSON text has no DisablePaging
                    // substring at all; if the key is present, even set to false, the paging
                    // values from the JSON are kept. For example {"Name":"x"} ends with
                    // DisablePaging false, PageSize 20 and MaxPage 5.
                    if (!IsPagingSupport(prop))
                    {
                        // The cast cannot fail here, because tool is the object deserialized as
                        // AddoSearchBoxTool two lines above.
                        var pagedTool = tool.ToAddoTool<AddoSearchBoxTool>();
                        // Defaults: paging on, 20 items per page, at most 5 pages.
                        pagedTool.DisablePaging = false;
                        pagedTool.PageSize = 20;
                        pagedTool.MaxPage = 5;
                        tool = pagedTool;
                    }
                    break;
                }
                case ToolType.AddoSearchBox2:
                {
                    // Same paging defaults as the search box case, applied to the
                    // AddoSearchBox2Tool.
                    var completeTool= JsonConvert.DeserializeObject<AddoSearchBox2Tool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    if (!IsPagingSupport(prop))
                    {
                        var pagedTool = tool.ToAddoTool<AddoSearchBox2Tool>();
                        pagedTool.DisablePaging = false;
                        pagedTool.PageSize = 20;
                        pagedTool.MaxPage = 5;
                        tool = pagedTool;
                    }
                    break;
                }
                case ToolType.AddoSearchBar:
                {
                    // Same paging defaults again, for the search bar.
                    var completeTool= JsonConvert.DeserializeObject<AddoSearchBarTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    if (!IsPagingSupport(prop))
                    {
                        var pagedTool = tool.ToAddoTool<AddoSearchBarTool>();
                        pagedTool.DisablePaging = false;
                        pagedTool.PageSize = 20;
                        pagedTool.MaxPage = 5;
                        tool = pagedTool;
                    }
                    break;
                }
                case ToolType.AddoSearchHeader:
                    tool = JsonConvert.DeserializeObject<AddoSearchHeaderTool>(prop);
                    break;
                case ToolType.AddoComboBox:
                {
                    // Combo boxes get the same paging defaults as the search tools when
                    // DisablePaging is absent from the JSON.
                    var completeTool = JsonConvert.DeserializeObject<AddoComboBoxTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    if (!IsPagingSupport(prop))
                    {
                        var pagedTool = tool.ToAddoTool<AddoComboBoxTool>();
                        pagedTool.DisablePaging = false;
                        pagedTool.PageSize = 20;
                        pagedTool.MaxPage = 5;
                        tool = pagedTool;
                    }
                    break;
                }
                case ToolType.AddoNumberBox:
                    tool = JsonConvert.DeserializeObject<AddoNumberBoxTool>(prop);
                    break;
                case ToolType.AddoYesNoOption:
                {
                    // Like the cases that follow it, this one goes through GetValueFromGuid but
                    // gets no paging defaults.
                    var completeTool = JsonConvert.DeserializeObject<AddoYesNoOptionTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoCheckBox:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoCheckBoxTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoSwitch:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoSwitchTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoSignature:
                    tool = JsonConvert.DeserializeObject<AddoSignatureTool>(prop);
                    break;
                case ToolType.AddoLabel:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoLabelTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoDetailLabel:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoDetailLabelTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoHeaderLabel:
                    tool = JsonConvert.DeserializeObject<AddoHeaderLabelTool>(prop);
                    break;
                case ToolType.AddoHeaderImage:
                    tool = JsonConvert.DeserializeObject<AddoHeaderImageTool>(prop);
                    break;
                case ToolType.AddoHiddenLabel:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoHiddenLabelTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoInfoLabel:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoInfoLabelTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoButton:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoButtonTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoListButton:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoListButtonTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoSendMail:
                    tool = JsonConvert.DeserializeObject<AddoSendMailTool>(prop);
                    break;
                case ToolType.AddoGPS:
                    tool = JsonConvert.DeserializeObject<AddoGPSTool>(prop);
                    break;
                case ToolType.AddoAttachment:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoAttachmentTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoScanner:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoScannerTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoOrderBy:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoOrderByTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoDatePicker:
                    tool = JsonConvert.DeserializeObject<AddoDatePickerTool>(prop);
                    break;
                case ToolType.AddoRiskCategoryPicker:
                    tool = JsonConvert.DeserializeObject<AddoRiskCategoryPickerTool>(prop);
                    break;
                case ToolType.AddoRiskElementControl:
                    tool = JsonConvert.DeserializeObject<AddoRiskElementControlTool>(prop);
                    break;
                case ToolType.AddoEmailSendTo:
                    tool = JsonConvert.DeserializeObject<AddoEmailSendToTool>(prop);
                    break;
                case ToolType.AddoPhoneCallButton:
                    tool = JsonConvert.DeserializeObject<AddoPhoneCallButtonTool>(prop);
                    break;
                case ToolType.AddoPictureBox:
                    tool = JsonConvert.DeserializeObject<AddoPictureBoxTool>(prop);
                    break;
                case ToolType.AddoFileTypePicture:
                    tool = JsonConvert.DeserializeObject<AddoFileTypePictureTool>(prop);
                    break;
                case ToolType.AddoRiskQuestion:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoRiskQuestionTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoRiskEvaluation:
                    tool = JsonConvert.DeserializeObject<AddoRiskEvaluationTool>(prop);
                    break;
                case ToolType.AddoListPanel:
                    tool = JsonConvert.DeserializeObject<AddoListPanelTool>(prop);
                    break;
                case ToolType.AddoDetailPanel:
                    // This case targets the class AddoDetailPanel, without the Tool suffix the
                    // other classes carry.
                    tool = JsonConvert.DeserializeObject<AddoDetailPanel>(prop);
                    break;
                case ToolType.AddoAutoFillePanel:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoAutoFillePanelTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoPdfButton:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoPdfButtonTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoFileDownload:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoFileDownloadTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoFolderButton:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoFolderButtonTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoFileButton:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoFileButtonTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoDocBoxPanel:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoDoxBoxPanelTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoAttachmentPanel:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoAttachmentPanelTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoFileUpload:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoFileUploadTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoExpandablePanel:
                    tool = JsonConvert.DeserializeObject<AddoExpandablePanelTool>(prop);
                    break;
                case ToolType.AddoLineSeparator:
                    tool = JsonConvert.DeserializeObject<AddoLineSeparatorTool>(prop);
                    break;
                case ToolType.AddoRadioButtons:
                {
                    var completeTool = JsonConvert.DeserializeObject<AddoRadioButtonsTool>(prop);
                    tool = GetValueFromGuid(completeTool, toolType);
                    break;
                }
                case ToolType.AddoFooterPanel:
                    tool = JsonConvert.DeserializeObject<AddoFooterPanelTool>(prop);
                    break;
                case ToolType.AddoFormat:
                    tool = JsonConvert.DeserializeObject<AddoFormatTool>(prop);
                    break;
                case ToolType.AddoImageButton:
                    tool = JsonConvert.DeserializeObject<AddoImageButtonTool>(prop);
                    break;
                case ToolType.AddoFileExplorerPanel:
                    tool = JsonConvert.DeserializeObject<AddoFileExplorerPanelTool>(prop);
                    break;
                // Any type without a case, including AddoMultipleOption and AddoBlankPanel, is
                // read as an AddoBlankPanelTool.
                default:
                    tool = JsonConvert.DeserializeObject<AddoBlankPanelTool>(prop);
                    break;
            }

            // Runs for every branch, so the Visibility default is applied after any paging
            // defaults.
            return CheckRequired(tool, prop);
        }

        /// <summary>
        /// Returns the same tool instance it receives. Its only other step turns toolType into its
        /// name, converts that through ToEnum with AddoBlankPanel passed in, and hands the result
        /// to QuickAccess.IsActionableTool.
        /// </summary>
        private static IAddoTool GetValueFromGuid(IAddoTool tool, ToolType toolType)
        {
            QuickAccess.IsActionableTool(toolType.ToString().ToEnum(Collection.Forms.ToolType.AddoBlankPanel));
            return tool;
        }

        /// <summary>
        /// A plain, case-sensitive substring test on the raw JSON text. A string value that
        /// contains the word DisablePaging counts as the key; {"disablePaging":true} does not, so
        /// the defaults then set DisablePaging to false even though Newtonsoft's case-insensitive
        /// matching had set it true.
        /// </summary>
        private static bool IsPagingSupport(string prop)
        {
            return prop.Contains("DisablePaging");
        }

        /// <summary>
        /// Sets Visibility to true only when the JSON text has no Visibility substring. When the
        /// key is present, its deserialized value, true or false, is kept; a null tool or null text
        /// returns the tool unchanged.
        /// </summary>
        private static IAddoTool CheckRequired(IAddoTool tool, string property)
        {
            if (tool != null && property != null && !property.Contains("Visibility"))
            {
                tool.Visibility = true;
            }

            return tool;
        }

        /// <summary>
        /// A direct cast, not "as": a tool of another class throws InvalidCastException, while a
        /// null tool gives null.
        /// </summary>
        public static T ToAddoTool<T>(this IAddoTool addoTool) where T : class
        {
            return (T)addoTool;
        }

        /// <summary>
        /// Returns whether the tool type's name is in the list of names supported by the version.
        /// Only Major 1 narrows the list, so any other major version allows every name that
        /// GetEnumAsList returns.
        /// </summary>
        public static bool IsToolSupportVersion(ToolType toolType, VersionInfo versionInfo)
        {
            var versionItems = AddoToolTypeSet.GetEnumAsList<ToolType>();
            // The thresholds add up. With Major 1 and Tools 3, only the Tools < 4 and Tools < 5
            // checks hit, so AddoMultipleOption and AddoSwitch are removed while AddoImageButton,
            // AddoFileExplorerPanel and AddoDetailPanel stay.
            if (versionInfo.Major == 1)
            {
                // Tools 0 or 1 passes this check and every check below it, so all five names are
                // removed.
                if (versionInfo.Tools < 2)
                {
                    versionItems.Remove(ToolType.AddoImageButton.ToString());
                    versionItems.Remove(ToolType.AddoFileExplorerPanel.ToString());
                }

                if (versionInfo.Tools < 3)
                {
                    versionItems.Remove(ToolType.AddoDetailPanel.ToString());
                }

                if (versionInfo.Tools < 4)
                {
                    versionItems.Remove(ToolType.AddoMultipleOption.ToString());
                }

                if (versionInfo.Tools < 5)
                {
                    versionItems.Remove(ToolType.AddoSwitch.ToString());
                }
            }

            // Matching uses the enum name from ToString, the same form used for the removals
            // above.
            return versionItems.Contains(toolType.ToString());
        }
    }
}
