/*
 * Holds the state of one form control on a custom page: its value, formatting, visibility, picker
 * and radio items, attachments, risk selections and nested child rows. Every write to ToolValue
 * raises a change notification and then runs SetToolValue, which reacts by Type: display
 * formatting, height estimates, yes/no sync, list-button shortening or switch status. Unless the
 * _setToolValue flag is cleared, the setter then asks the view model to re-evaluate formats.
 * Internal rewrites clear that flag around their own ToolValue writes so they neither loop nor
 * call back into the view model. ToolActionParameters and GetPdfParameters walk this item and its
 * ChildElements recursively to build action fields and PDF fields.
 */
namespace Telbera.MobileAction.Code
{
    using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
    using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
    using Telbera.Common.Code;
    using Telbera.Common.Controls;
    using Telbera.Common.Extensions;
    using Telbera.MobileAction.Controls;
    using Telbera.MobileAction.DataModels.DocBox;
    using Telbera.MobileAction.DataModels.LocalConfigs;
    using Telbera.MobileAction.Extensions;
    using Telbera.MobileAction.Models;
    using Telbera.MobileAction.Properties;
    using Telbera.MobileAction.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    /// <summary>
    /// Setters call NotificationObject.OnPropertyChanged with hard-coded property names, so
    /// renaming a property also requires changing its string.
    /// </summary>
    public class ToolItem : NotificationObject
    {
        private string _toolId;
        private string _toolBinding;
        private WelralinFontFormat _fontFormat;
        private string _toolValue;
        private string _toolSecondValue;
        private string _toolFontSize;
        private bool _toolBooleanValue;
        private bool _enableOrderBy;
        private bool _visibility;
        private bool _imageVisibility;
        private bool _isFreshCopy;
        private bool _isFocus;
        private SwitchValueType _switchValue;
        private bool _sortDescending;
        private List<string> _selectedEmails;
        private List<Attachment> _selectedAttachments;
        private List<RiskCategoryItem> _selectedRiskControls;
        private bool _isReadable;
        private ImageSource _imageName;
        private List<RadioButtonItem> _radioButtonItems;
        private string _urlText;
        private Color _leftCircleColor;
        private Color _rightCircleColor;
        /// <summary>
        /// Re-entrancy guard. It is true in normal use and cleared only while an internal step
        /// writes ToolValue itself. While it is false, the ToolValue setter skips
        /// ViewModel.ChangeToolFormats, and the date and list-button formatting steps do nothing.
        /// Every step that clears it sets it back to true afterwards, so an exception in between
        /// would leave it false.
        /// </summary>
        private bool _setToolValue = true;
        /// <summary>
        /// Default font size. Both height estimates scale character width and line height from this
        /// value.
        /// </summary>
        private double _fontSize = 14;
        private bool _comboBoxAutoSelectData = true;
        private bool _isEnable = true;
        private string _bindingName = string.Empty;
        private string _inout = InOutType.In.ToString();
        /// <summary>
        /// ToolWidth is used as a percentage of the page width by both height estimates, so the
        /// default of 100 means full width.
        /// </summary>
        private int _toolHeight = 100;
        private int _toolWidth = 100;
        /// <summary>
        /// PageSize and MaxPage fall back to 20 when the stored value is zero or negative.
        /// </summary>
        private int _pageSize = 20;
        private int _maxPage = 20;

        public ToolItem()
        {
        }

        public bool IsDoubleColumns { get; set; }

        /// <summary>
        /// TrimByMaxLength uses 30 in place of this limit when it is zero or negative.
        /// </summary>
        public int MaxLength { get; set; } = 250;

        public IWelralinTool ToolProperties { get; set; }

        public string CheckStatus { get; set; }

        public bool CheckStatusValue { get; set; }

        public string ComboOnLoad { get; set; }

        public DateTool DateToolSet { get; set; }

        public GpsTool GpsToolSet { get; set; }

        public CustomSpecificTool SpecialTool { get; set; }

        public Dictionary<string, string> PickerItems { get; set; }

        /// <summary>
        /// Created lazily by AddPickerBindingItem.
        /// </summary>
        public ThreadSafeList<PickerBindingItem> PickerBindingItems { get; set; }

        public byte[] ImageData { get; set; }

        /// <summary>
        /// Selects the branch taken in GetToolValue, SetToolValue and GetPdfParameters.
        /// </summary>
        public ToolType Type { get; set; } = ToolType.Label;

        public bool IsRequired { get; set; }

        public int MinLength { get; set; }

        public int ItemsCount { get; set; }

        public bool SearchOnLoad { get; set; }

        public string HeaderIcon { get; set; } = string.Empty;

        public string ButtonType { get; set; } = string.Empty;

        public string ClickedButton { get; set; } = string.Empty;

        public string ExecutionPanel { get; set; } = string.Empty;

        public bool IsListItem { get; set; }

        public int ListIndex { get; set; }

        public string ScannerType { get; set; } = "Barcode";

        public bool DisplayAsText { get; set; }

        public bool CurrencyFormat { get; set; }

        public bool DisplayAsCurrency { get; set; }

        public DisplayFormat DisplayFormat { get; set; }

        public PDFCheckBoxTypes PdfCheckboxType { get; set; }

        public bool ShowFullLegnth { get; set; }

        public DocBoxFile DocBoxFile { get; set; }

        /// <summary>
        /// Supplies page width, format re-evaluation, signature fields and circle colours. The
        /// Switch, signature and related-circle paths call it directly, so those tool types need it
        /// set.
        /// </summary>
        public CustomPageViewModel ViewModel { get; set; }

        public NextPage NextPage { get; set; }

        public List<SubmitActionCondition> SubmitActionConditions { get; set; }

        public string FontColor { get; set; } = "#000000";

        public string BackGroundColor { get; set; } = "#FFFFFF";

        public string PdfTextColor { get; set; } = string.Empty;

        public double PdfTextSize { get; set; } = 14;

        public string FontAttribute { get; set; } = string.Empty;

        public double LeftMargin { get; set; } = 15;

        public string FontFamily { get; set; } = string.Empty;

        public string DisplayText { get; set; } = string.Empty;

        public string CustomText { get; set; } = string.Empty;

        public string BindableText { get; set; } = string.Empty;

        public bool IsImageVisible { get; set; }

        public bool ReadMore { get; set; }

        /// <summary>
        /// Holds the full text when GetLargeTextToolValue has shortened ToolValue.
        /// ToolActionParameters sends it in place of the value for Slider tools.
        /// </summary>
        public string OriginalText { get; set; }

        public Picker PickerControl { get; set; }

        public FontAttributes ToolFontAttributes { get; set; }

        public bool IsVisibleColorBox { get; set; }

        public bool ExecuteMultiTimes { get; set; }

        public bool ChooseMultipleRows { get; set; }

        public bool RefreshAccessPage { get; set; }

        public ConfirmationMessageItem ConfirmationMsg { get; set; }

        public CustomMessages CustomMessages { get; set; }

        public bool IsHiddenTool { get; set; }

        public int EnableButtonAt { get; set; }

        /// <summary>
        /// WebToolId and InnerToolId are recomputed from this value on every read.
        /// </summary>
        public string ToolId
        {
            get => _toolId;

            set
            {
                _toolId = value;
                OnPropertyChanged("ToolId");
            }
        }

        /// <summary>
        /// Picks a segment from the underscore-separated id. Three segments return the middle one
        /// and two return the first. Any other count returns empty. For example, "p_t_3" gives "t",
        /// "t_3" gives "t" and "t" gives "".
        /// </summary>
        public string WebToolId
        {
            get
            {
                if (!string.IsNullOrEmpty(_toolId))
                {
                    var splits = _toolId.Split('_');
                    if (splits.Length == 3)
                    {
                        return splits[1];
                    }
                    else if (splits.Length == 2)
                    {
                        return splits[0];
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// With three segments, returns the first two joined, so "p_t_3" gives "p_t". Any other
        /// segment count returns the whole id. It is used only by IsSameToolId when matching inner
        /// children.
        /// </summary>
        private string InnerToolId
        {
            get
            {
                if (!string.IsNullOrEmpty(_toolId))
                {
                    var splits = _toolId.Split('_');
                    if (splits.Length == 3)
                    {
                        return $"{splits[0]}_{splits[1]}";
                    }

                    return _toolId;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Trims on every read, so a value must be set before the first read: the backing field
        /// starts as null, and Trim on null throws.
        /// </summary>
        public string ToolBinding
        {
            get => _toolBinding.Trim();

            set => _toolBinding = value;
        }

        public string AssignVariable { get; set; }

        public WelralinFontFormat FontFormat
        {
            get => _fontFormat;

            set
            {
                _fontFormat = value;
                OnPropertyChanged("FontFormat");
            }
        }

        /// <summary>
        /// Reads go through GetToolValue, so Datepicker and CaptureGpsLocation tools report their
        /// value from DateToolSet or GpsToolSet rather than from the stored string.
        /// </summary>
        public string ToolValue
        {
            get { return GetToolValue(); }
            set
            {
                _toolValue = value;
                OnPropertyChanged("ToolValue");

                // Type-specific reaction. It may write ToolValue again, for example a reformatted
                // currency or date; those nested writes run with _setToolValue cleared.
                SetToolValue();

                // Checked after SetToolValue, because a nested formatting write has already
                // restored the flag by this point. The outer write therefore still triggers one
                // re-evaluation of formats on the view model.
                if (_setToolValue)
                {
                    ViewModel?.ChangeToolFormats(false, IsListItem, ListIndex);
                }
            }
        }

        public string ToolSecondValue
        {
            get => _toolSecondValue;

            set
            {
                _toolSecondValue = value;
                OnPropertyChanged("ToolSecondValue");
            }
        }

        public string ToolFontSize
        {
            get => _toolFontSize;

            set
            {
                _toolFontSize = value;
                OnPropertyChanged("ToolFontSize");
            }
        }

        /// <summary>
        /// Changing the font size re-estimates ToolHeight from the current value. SetToolHeight
        /// does nothing when the value is null.
        /// </summary>
        public double FontSize
        {
            get => _fontSize;
            set
            {
                _fontSize = value;
                OnPropertyChanged("FontSize");

                SetToolHeight(ToolValue);
            }
        }

        /// <summary>
        /// Also writes ToolValue as "True" or "False" (bool.ToString), which runs the whole
        /// ToolValue pipeline before this property's own notification.
        /// </summary>
        public bool ToolBooleanValue
        {
            get => _toolBooleanValue;

            set
            {
                _toolBooleanValue = value;
                ToolValue = value.ToString();
                OnPropertyChanged("ToolBooleanValue");
            }
        }

        public bool EnableOrderBy
        {
            get => _enableOrderBy;

            set
            {
                _enableOrderBy = value;
                OnPropertyChanged("EnableOrderBy");
            }
        }

        public bool ToolVisibility
        {
            get => _visibility;

            set
            {
                _visibility = value;
                OnPropertyChanged("ToolVisibility");
            }
        }

        public bool ToolImageVisibility
        {
            get => _imageVisibility;

            set
            {
                _imageVisibility = value;
                OnPropertyChanged("ToolImageVisibility");
            }
        }

        public bool ToolComboBoxAutoSelectData
        {
            get => _comboBoxAutoSelectData;

            set
            {
                _comboBoxAutoSelectData = value;
                OnPropertyChanged("ToolComboBoxAutoSelectData");
            }
        }

        public bool IsEnable
        {
            get => _isEnable;

            set
            {
                _isEnable = value;
                OnPropertyChanged("IsEnable");
            }
        }

        public bool IsFreshCopy
        {
            get => _isFreshCopy;

            set
            {
                _isFreshCopy = value;
                OnPropertyChanged("IsFreshCopy");
            }
        }

        public bool IsFocus
        {
            get => _isFocus;

            set
            {
                _isFocus = value;
                OnPropertyChanged("IsFocus");
            }
        }

        public string DefaultValue { get; set; }

        public bool UseAsTool { get; set; }

        public SwitchValueType SwitchValue
        {
            get => _switchValue;

            set
            {
                _switchValue = value;
                OnPropertyChanged("SwitchValue");
            }
        }

        /// <summary>
        /// Toggles ToolValue within the vocabulary it already uses. True turns "false"/"False" into
        /// "True", "F" into "T", "No" into "Yes", "N" into "Y" and "0" into "1"; false does the
        /// reverse for the capitalised forms. A value already in the requested state, or one
        /// outside these pairs (including null), is left unchanged, but the notification is still
        /// raised.
        /// </summary>
        public bool SelectedYesNo
        {
            get
            {
                return GetYesNoValue();
            }

            set
            {
                if (value)
                {
                    switch (ToolValue)
                    {
                        case "false":
                            ToolValue = "True";
                            break;

                        case "False":
                            ToolValue = "True";
                            break;

                        case "F":
                            ToolValue = "T";
                            break;

                        case "No":
                            ToolValue = "Yes";
                            break;

                        case "N":
                            ToolValue = "Y";
                            break;

                        case "0":
                            ToolValue = "1";
                            break;
                    }
                }
                else
                {
                    switch (ToolValue)
                    {
                        case "True":
                            ToolValue = "False";
                            break;

                        case "T":
                            ToolValue = "F";
                            break;

                        case "Yes":
                            ToolValue = "No";
                            break;

                        case "Y":
                            ToolValue = "N";
                            break;

                        case "1":
                            ToolValue = "0";
                            break;
                    }
                }

                OnPropertyChanged("SelectedYesNo");
            }
        }

        public bool SortDescending
        {
            get => _sortDescending;

            set
            {
                _sortDescending = value;
                OnPropertyChanged("SortDescending");
            }
        }

        /// <summary>
        /// Position of ToolValue among the picker values, in the dictionary's enumeration order. It
        /// is -1 when PickerItems is null or the value is absent. For example, with
        /// {"Red":"R","Blue":"B"} and ToolValue "B" it returns 1.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return PickerItems?.Values.ToList().IndexOf(ToolValue) ?? -1;
            }

            // Any negative index clears the value to empty. A non-negative index selects that
            // entry's value through the full ToolValue pipeline; an index past the end makes
            // ElementAt throw, and a null PickerItems yields a null value.
            set
            {
                ToolValue = value > -1 ? PickerItems?.ElementAt(value).Value : string.Empty;
            }
        }

        public List<string> SelectedEmails
        {
            get => _selectedEmails;

            set
            {
                _selectedEmails = value;
                OnPropertyChanged("SelectedEmails");
            }
        }

        public List<Attachment> SelectedAttachments
        {
            get => _selectedAttachments;

            set
            {
                _selectedAttachments = value;
                OnPropertyChanged("SelectedAttachments");
            }
        }

        public List<RiskCategoryItem> SelectedRiskControls
        {
            get => _selectedRiskControls;

            set
            {
                _selectedRiskControls = value;
                OnPropertyChanged("SelectedRiskControls");
            }
        }

        /// <summary>
        /// Trimmed on read. The field starts as the empty string, so a read before any set returns
        /// empty.
        /// </summary>
        public string BindingName
        {
            get => _bindingName.Trim();
            set
            {
                _bindingName = value;
                OnPropertyChanged("BindingName");
            }
        }

        public string InOut
        {
            get => _inout;
            set
            {
                _inout = value;
                OnPropertyChanged("InOut");
            }
        }

        public bool IsReadable
        {
            get => _isReadable;
            set
            {
                _isReadable = value;
                OnPropertyChanged("IsReadable");
            }
        }

        public int ToolHeight
        {
            get => _toolHeight;
            set
            {
                _toolHeight = value;
                OnPropertyChanged("ToolHeight");
            }
        }

        /// <summary>
        /// Row height for list buttons. SetListButtonLabelHeight resets it to 20 before
        /// recomputing.
        /// </summary>
        public double CustomHeight { get; set; } = 20;

        public ImageSource ImageName
        {
            get => _imageName;
            set
            {
                _imageName = value;
                OnPropertyChanged("ImageName");
            }
        }

        public int ToolWidth
        {
            get => _toolWidth;
            set
            {
                _toolWidth = value;
                OnPropertyChanged("ToolWidth");
            }
        }

        public List<RadioButtonItem> RadioButtonItems
        {
            get => _radioButtonItems;
            set
            {
                _radioButtonItems = value;
                OnPropertyChanged("RadioButtonItems");
            }
        }

        public List<FormatStatus> FormatStatusList { get; set; }

        public FormatStatus FormatStatus { get; set; }

        public string UrlText
        {
            get => _urlText;
            set
            {
                _urlText = value;
                OnPropertyChanged("UrlText");
            }
        }

        public Color LeftCircleColor
        {
            get => _leftCircleColor;
            set
            {
                _leftCircleColor = value;
                OnPropertyChanged("LeftCircleColor");
            }
        }

        public Color RightCircleColor
        {
            get => _rightCircleColor;
            set
            {
                _rightCircleColor = value;
                OnPropertyChanged("RightCircleColor");
            }
        }

        public List<RowItem> ChildElements { get; set; }

        /// <summary>
        /// Nullable; only an explicit true hides the children.
        /// </summary>
        public bool? HideChildElements { get; set; } = false;

        public bool HasChildElements => ChildElements != null && ChildElements.Count > 0 && !(HideChildElements == true);

        /// <summary>
        /// Builds the action fields for this tool and all nested tools. The tool's own field is
        /// added only when BindingName is not blank and IsReadable is true. Children follow in row
        /// order, then column order, each contributing its own recursive list.
        /// </summary>
        public List<ActionParameter> ToolActionParameters
        {
            get
            {
                List<ActionParameter> actionParameters = new List<ActionParameter>();
                if (!string.IsNullOrWhiteSpace(BindingName) && IsReadable)
                {
                    if (Type == ToolType.Slider)
                    {
                        var actionParameter = new ActionParameter
                            { FieldName = BindingName, FieldValue = ToolValue ?? string.Empty };
                        // For a Slider that holds a shortened display value, the untrimmed
                        // OriginalText is sent instead of ToolValue.
                        if (!string.IsNullOrEmpty(OriginalText))
                        {
                            actionParameter.FieldValue = OriginalText;
                        }

                        actionParameters.Add(actionParameter);
                    }
                    else
                    {
                        // Newlines are sent as the two characters backslash and n, so "a\nb"
                        // becomes "a\\nb"; a null value becomes empty.
                        actionParameters.Add(new ActionParameter
                        { FieldName = BindingName ?? string.Empty, FieldValue = ToolValue?.Replace("\n", "\\n") ?? string.Empty });
                    }
                }

                if (HasChildElements)
                {
                    foreach (var childElement in ChildElements)
                    {
                        if (childElement.Columns?.Count > 0)
                        {
                            foreach (var customTool in childElement.Columns)
                            {
                                var childTools = customTool?.CustomToolItem?.ToolActionParameters ??
                                                 new List<ActionParameter>();
                                actionParameters.AddRange(childTools);
                            }
                        }
                    }
                }

                return actionParameters ?? new List<ActionParameter>();
            }
        }

        /// <summary>
        /// Ordinal, case-sensitive match against the full id, then against WebToolId, then against
        /// InnerToolId when isAnInnerChild is set. For _toolId "p_t_3": "p_t_3" and "t" always
        /// match, and "p_t" matches only for inner children. An empty id on either side never
        /// matches.
        /// </summary>
        public bool IsSameToolId(string toolId, bool isAnInnerChild = false)
        {
            if (!string.IsNullOrEmpty(toolId) && !string.IsNullOrEmpty(_toolId))
            {
                if (toolId.Equals(_toolId))
                {
                    return true;
                }

                if (toolId.Equals(WebToolId))
                {
                    return true;
                }

                if (isAnInnerChild && toolId.Equals(InnerToolId))
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsAPDFTool { get; set; }

        public bool DisablePaging { get; set; }

        /// <summary>
        /// Returns 0 when paging is disabled, otherwise the stored size, or 20 when the stored size
        /// is not positive.
        /// </summary>
        public int PageSize
        {
            get
            {
                if (DisablePaging)
                {
                    return 0;
                }

                return _pageSize <= 0 ? 20 : _pageSize;
            }

            set => _pageSize = value;
        }

        public int PageIndexSize { get; set; }

        public string ListPanelName { get; set; } = string.Empty;

        /// <summary>
        /// Builds the PDF fields for this tool and then for every nested child. The tool's own
        /// fields are produced only when IsAPDFTool is set, but children are always visited. A null
        /// from a signature lookup or from any child is passed up as null rather than an empty
        /// list, so callers must treat null as an aborted build.
        /// </summary>
        public async Task<List<PdfParameter>> GetPdfParameters(
            WelralinPdfButtonTool pdfButton,
            bool validate)
        {
            List<PdfParameter> pdfParameters = new List<PdfParameter>();

            if (IsAPDFTool)
            {
                switch (Type)
                {
                    case ToolType.ARiskEvaluationTool:
                        // When ToolProperties is not a WelralinRiskEvaluationTool, this tool adds
                        // nothing.
                        if (ToolProperties is WelralinRiskEvaluationTool prop)
                        {
                            // The question text gets its own field, named by QuestionId, ahead of
                            // the answer field.
                            if (!string.IsNullOrEmpty(prop.QuestionId))
                            {
                                pdfParameters.Add(new PdfParameter()
                                {
                                    FieldName = prop.QuestionId,
                                    FieldValue = prop.DisplayText,
                                    TextSize = prop.TextSize,
                                    IsValid = true,
                                });
                            }

                            switch (prop.EvaluationType.ToCustomEnum(AutoFillTool.Risk))
                            {
                                case AutoFillTool.Risk:
                                    pdfParameters.Add(new PdfParameter()
                                    {
                                        FieldName = ToolId,
                                        FieldValue = ToolValue,
                                        TextSize = prop.TextSize,
                                        IsValid = true,
                                    });
                                    break;
                                case AutoFillTool.Signature:
                                    // Synchronous overload that returns a collection, unlike the
                                    // awaited single-parameter overload used for signature tools
                                    // below.
                                    var signatureParameter = ViewModel.GetSignatureParameters(this, pdfButton, validate);
                                    if (signatureParameter != null)
                                    {
                                        pdfParameters.AddRange(signatureParameter);
                                    }
                                    else
                                    {
                                        return null;
                                    }

                                    break;
                                case AutoFillTool.Activity:
                                    if (SelectedRiskControls != null)
                                    {
                                        // One numbered pair of fields per selected risk control,
                                        // starting at 1. With PDFActivityId "act" and two
                                        // controls, this adds "act_1" and "act_2". The counter
                                        // advances even when neither id is set.
                                        int count = 1;

                                        foreach (RiskCategoryItem riskCategoryItem in SelectedRiskControls)
                                        {
                                            if (!string.IsNullOrEmpty(prop.PDFActivityId))
                                            {
                                                pdfParameters.Add(new PdfParameter()
                                                {
                                                    FieldName = $"{prop.PDFActivityId}_{count}",
                                                    FieldValue = riskCategoryItem.Text,
                                                    TextSize = prop.TextSize,
                                                    IsValid = true,
                                                });
                                            }

                                            if (!string.IsNullOrEmpty(prop.PDFRiskLevelId))
                                            {
                                                pdfParameters.Add(new PdfParameter()
                                                {
                                                    FieldName = $"{prop.PDFRiskLevelId}_{count}",
                                                    FieldValue = riskCategoryItem.Value,
                                                    TextSize = prop.TextSize,
                                                    IsValid = true,
                                                });
                                            }

                                            count++;
                                        }
                                    }

                                    break;
                                case AutoFillTool.YesNo:
                                    // A null value is written back as "False", which runs the
                                    // ToolValue setter pipeline. Any casing of "false" then maps
                                    // to RiskOptionNo or the localized No, and every other value
                                    // maps to RiskOptionYes or the localized Yes.
                                    ToolValue = ToolValue ?? bool.FalseString;
                                    var selectedYesNoValue =
                                            ToolValue.Equals(bool.FalseString, StringComparison.OrdinalIgnoreCase)
                                                ? (!string.IsNullOrEmpty(prop.RiskOptionNo)
                                                    ? prop.RiskOptionNo
                                                    : Resources.No)
                                                : (!string.IsNullOrEmpty(prop.RiskOptionYes)
                                                    ? prop.RiskOptionYes
                                                    : Resources.Yes);
                                    pdfParameters.Add(new PdfParameter()
                                    {
                                        FieldName = ToolId,
                                        FieldValue = selectedYesNoValue,
                                        TextSize = prop.TextSize,
                                        IsValid = true,
                                    });
                                    break;
                            }
                        }

                        break;

                    case ToolType.ARiskQuestionTool:
                        var imageYesNoValue = ToolSecondValue;
                        // Cast with as and then dereferenced, so ToolProperties must be a
                        // WelralinRiskQuestionTool for this tool type.
                        var prop1 = ToolProperties as WelralinRiskQuestionTool;
                        if (!string.IsNullOrEmpty(prop1.QuestionId))
                        {
                            pdfParameters.Add(new PdfParameter()
                            {
                                FieldName = prop1.QuestionId,
                                FieldValue = prop1.DisplayText,
                                TextSize = prop1.TextSize,
                                IsValid = true,
                            });
                        }

                        // The image answer wins. Without one, a missing value counts as "false",
                        // and the value is read case-insensitively, so anything other than "false"
                        // shows as Yes.
                        if (string.IsNullOrEmpty(imageYesNoValue))
                        {
                            imageYesNoValue = (ToolValue ?? bool.FalseString).Equals(bool.FalseString, StringComparison.OrdinalIgnoreCase)
                                ? Resources.No
                                : Resources.Yes;
                        }

                        pdfParameters.Add(new PdfParameter()
                        {
                            FieldName = ToolId,
                            FieldValue = imageYesNoValue,
                            TextSize = prop1.TextSize,
                            IsValid = true,
                        });

                        break;

                    case ToolType.Signature:
                    case ToolType.ASignatureTool:
                        // prop2 is null when ToolProperties is another type; it is passed on to
                        // the view model as is. A null result aborts the whole build.
                        var prop2 = ToolProperties as WelralinSignatureTool;
                        var signaturePdfParameter = await ViewModel.GetSignatureParameters(this, prop2, pdfButton, validate);
                        if (signaturePdfParameter != null)
                        {
                            pdfParameters.Add(signaturePdfParameter);
                        }
                        else
                        {
                            return null;
                        }

                        break;

                    // English mode forces the literal words Yes and No; otherwise the localized
                    // resources are used. ToolValue is compared to "True" ignoring case and must
                    // not be null here.
                    case ToolType.Checkbox:
                        string yesText = Resources.Yes;
                        string noText = Resources.No;
                        if (PdfCheckboxType == PDFCheckBoxTypes.English)
                        {
                            yesText = "Yes";
                            noText = "No";
                        }

                        pdfParameters.Add(new PdfParameter()
                        {
                            FieldName = ToolId,
                            FieldValue = ToolValue.Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase) ? yesText : noText,
                            TextColor = PdfTextColor,
                            TextSize = PdfTextSize.ToString(),
                            IsValid = true,
                        });
                        break;
                    case ToolType.CustomSwitch:
                        // English mode reports the SwitchValue enum as Yes or No; otherwise the
                        // raw ToolValue string is sent.
                        if (PdfCheckboxType == PDFCheckBoxTypes.English)
                        {
                            pdfParameters.Add(new PdfParameter()
                            {
                                FieldName = ToolId,
                                FieldValue = SwitchValue == SwitchValueType.True ? "Yes" : "No",
                                TextColor = PdfTextColor,
                                TextSize = PdfTextSize.ToString(),
                                IsValid = true,
                            });
                        }
                        else
                        {
                            pdfParameters.Add(new PdfParameter()
                            {
                                FieldName = ToolId,
                                FieldValue = ToolValue,
                                TextColor = PdfTextColor,
                                TextSize = PdfTextSize.ToString(),
                                IsValid = true,
                            });
                        }

                        break;
                    case ToolType.Dropdown:

                        pdfParameters.Add(new PdfParameter()
                        {
                            FieldName = ToolId,
                            FieldValue = ToolValue,
                            TextColor = PdfTextColor,
                            TextSize = PdfTextSize.ToString(),
                            IsValid = true,
                        });
                        WelralinComboBoxTool comboBoxTool = ToolProperties as WelralinComboBoxTool;
                        // Adds a coloured circle field after the value field. When the cast fails,
                        // every argument is null and MapRelatedCircle adds nothing.
                        MapRelatedCircle(pdfParameters, comboBoxTool?.RelatedTool, comboBoxTool?.PDFCircleId, comboBoxTool?.RiskCategoryType, comboBoxTool?.GreenRange, comboBoxTool?.YellowRange);
                        break;
                    case ToolType.SearchBox2:
                        pdfParameters.Add(new PdfParameter()
                        {
                            FieldName = ToolId,
                            FieldValue = ToolValue,
                            TextColor = PdfTextColor,
                            TextSize = PdfTextSize.ToString(),
                            IsValid = true,
                        });
                        WelralinSearchBox2Tool searchBoxTool = ToolProperties as WelralinSearchBox2Tool;
                        MapRelatedCircle(pdfParameters, searchBoxTool?.RelatedTool, searchBoxTool?.PDFCircleId, searchBoxTool?.RiskCategoryType, searchBoxTool?.GreenRange, searchBoxTool?.YellowRange);
                        break;
                    default:
                        pdfParameters.Add(new PdfParameter()
                        {
                            FieldName = ToolId,
                            FieldValue = ToolValue,
                            TextColor = PdfTextColor,
                            TextSize = PdfTextSize.ToString(),
                            IsValid = true,
                        });

                        break;
                }
            }

            // Children are visited even when this tool itself is not a PDF tool. Order follows
            // rows, then columns.
            if (HasChildElements)
            {
                foreach (var childElement in ChildElements)
                {
                    if (childElement.Columns?.Count > 0)
                    {
                        foreach (var customTool in childElement.Columns)
                        {
                            if (customTool?.CustomToolItem != null)
                            {
                                var childTools = await customTool.CustomToolItem?.GetPdfParameters(
                                    pdfButton,
                                    validate);
                                if (childTools != null)
                                {
                                    pdfParameters.AddRange(childTools);
                                }
                                else
                                {
                                    // One child's failure discards all fields gathered so far.
                                    return null;
                                }
                            }
                        }
                    }
                }
            }

            return pdfParameters ?? new List<PdfParameter>();
        }

        /// <summary>
        /// Cuts to the limit and appends the postfix, so the result can be longer than the limit.
        /// With MaxLength 5, "abcdefg" becomes "abcde...". Null, empty and short values come back
        /// unchanged.
        /// </summary>
        public string TrimByMaxLength(string value, string posfix = "...")
        {
            int maxLength = MaxLength > 0 ? MaxLength : 30;
            if (!string.IsNullOrEmpty(value) && value.Length > maxLength)
            {
                value = value.Substring(0, maxLength) + posfix;
            }

            return value;
        }

        /// <summary>
        /// The key is the text shown in the picker and the value is what ToolValue stores. Both are
        /// trimmed, and the key is optionally shortened. Entries with an empty key or value are
        /// skipped, and a repeated key overwrites the earlier value. Shortening can merge two long
        /// texts that share their first MaxLength characters into one entry.
        /// </summary>
        public void AddPickerItem(string key, string value, bool trimByMaxLength = false)
        {
            try
            {
                key = key.SafeTrim();
                value = value.SafeTrim();
                if (PickerItems == null)
                {
                    PickerItems = new Dictionary<string, string>();
                }

                if (trimByMaxLength)
                {
                    key = TrimByMaxLength(key);
                }

                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                {
                    PickerItems[key] = value;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged through CrashesService and swallowed, so a failed add
                // leaves PickerItems as it was.
                CrashesService.TrackInfo(ex, null, "ToolItems", "AddPickerItem", "AddPickerItem", "AddPickerItem", true);
            }
        }

        public void AddPickerBindingItem(PickerBindingItem pickerBindingItem, string bindingText)
        {
            // The list is created even when the item is then rejected.
            PickerBindingItems = PickerBindingItems ?? new ThreadSafeList<PickerBindingItem>();

            // Accepted only with at least one binding value and a non-empty text. The text is
            // stamped onto the item before it is stored.
            if (pickerBindingItem?.BindingValues?.Count > 0 && !string.IsNullOrEmpty(bindingText))
            {
                pickerBindingItem.BindingText = bindingText;
                PickerBindingItems.Add(pickerBindingItem);
            }
        }

        /// <summary>
        /// Replaces all picker items. Static items are parsed only when there is no BackEndLogic.
        /// ListOfItems is '='-separated, each entry being "value^text", so "1^One=2^Two" gives
        /// {"One":"1","Two":"2"}. Entries without '^' are skipped, and texts are shortened to
        /// MaxLength.
        /// </summary>
        public void SetPickerItems(WelralinComboBoxTool prop)
        {
            PickerItems = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(prop.BackEndLogic))
            {
                var itemList = prop.ListOfItems;
                if (!string.IsNullOrEmpty(itemList))
                {
                    var list = itemList.Split('=');
                    if (list.Length > 0)
                    {
                        foreach (var item in list)
                        {
                            var splits = item.Split('^');
                            if (splits.Length > 1)
                            {
                                AddPickerItem(splits[1], splits[0], trimByMaxLength: true);
                            }
                        }
                    }
                }
            }

            // Runs even when no items were parsed, which clears the value through SelectedIndex
            // -1.
            SetSelectedIndex(prop.DefaultValue);
        }

        /// <summary>
        /// Same format as the combo-box overload, but texts go through translation and are not
        /// shortened.
        /// </summary>
        public void SetPickerItems(WelralinSearchBox2Tool prop)
        {
            PickerItems = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(prop.BackEndLogic))
            {
                var itemList = prop.ListOfItems;
                if (!string.IsNullOrEmpty(itemList))
                {
                    var list = itemList.Split('=');
                    if (list.Length > 0)
                    {
                        foreach (var item in list)
                        {
                            var splits = item.Split('^');
                            if (splits.Length > 1)
                            {
                                AddPickerItem(QuickAccess.GetTranslatedText(splits[1]), splits[0], false);
                            }
                        }
                    }
                }
            }

            SetSelectedIndex(prop.DefaultValue);
        }

        /// <summary>
        /// Selects the first entry whose value equals the default. When nothing matches,
        /// FirstOrDefault returns an empty pair that IndexOf cannot find, so the index is -1 and
        /// ToolValue becomes empty. The same happens when auto-select is off or there is no
        /// default. Either outcome writes ToolValue through its full setter.
        /// </summary>
        public void SetSelectedIndex(string defaultValue)
        {
            if (!string.IsNullOrEmpty(defaultValue) && PickerItems != null && PickerItems.Count > 0 && ToolComboBoxAutoSelectData)
            {
                var selectedItem = PickerItems.FirstOrDefault(i => i.Value == defaultValue);
                SelectedIndex = PickerItems.ToList().IndexOf(selectedItem);
            }
            else
            {
                SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same '='- and '^'-separated format as the picker lists. Entries without '^' use the same
        /// string for value and text, so "A^Alpha=B" gives (A, Alpha) and (B, B). Blank entries are
        /// skipped, and a new list is always assigned, empty when the input is empty.
        /// </summary>
        public void SetRadioButtonList(string itemList)
        {
            List<RadioButtonItem> items = new List<RadioButtonItem>();

            if (!string.IsNullOrEmpty(itemList))
            {
                var list = itemList.Split('=');
                if (list.Length > 0)
                {
                    foreach (var item in list)
                    {
                        if (!string.IsNullOrWhiteSpace(item))
                        {
                            var splits = item.Split('^');
                            if (splits.Length > 1)
                            {
                                items.Add(new RadioButtonItem() { Value = splits[0], Text = splits[1] });
                            }
                            else if (splits.Length > 0)
                            {
                                items.Add(new RadioButtonItem() { Value = splits[0], Text = splits[0] });
                            }
                        }
                    }
                }
            }

            RadioButtonItems = items;
        }

        /// <summary>
        /// The list is changed in place, which does not go through the property setter, so the
        /// notification is raised explicitly.
        /// </summary>
        public void RemoveAttachment(Attachment attachment)
        {
            if (SelectedAttachments != null)
            {
                SelectedAttachments.Remove(attachment);

                RefreshAttachments();
            }
        }

        public void RemoveAttachmentAll()
        {
            if (SelectedAttachments != null)
            {
                SelectedAttachments.Clear();

                RefreshAttachments();
            }
        }

        public void RemoveRiskCategoryItem(RiskCategoryItem riskCategoryItem)
        {
            if (SelectedRiskControls != null)
            {
                SelectedRiskControls.Remove(riskCategoryItem);

                OnPropertyChanged("SelectedRiskControls");
            }
        }

        /// <summary>
        /// Does not create the list; adding to a null list is silently skipped.
        /// </summary>
        public void AddRiskCategoryItem(RiskCategoryItem riskCategoryItem)
        {
            if (riskCategoryItem != null && SelectedRiskControls != null)
            {
                SelectedRiskControls.Add(riskCategoryItem);

                OnPropertyChanged("SelectedRiskControls");
            }
        }

        /// <summary>
        /// Replaces the first occurrence in place. For example, [a,b,c] with b replaced by x
        /// becomes [a,x,b,c] after the insert, then [a,x,c] after removing the shifted b. A missing
        /// old item or a null new item changes nothing.
        /// </summary>
        public void ReplaceRiskCategoryItem(RiskCategoryItem oldRiskCategoryItem, RiskCategoryItem newRiskCategoryItem)
        {
            if (newRiskCategoryItem != null && SelectedRiskControls != null)
            {
                var index = SelectedRiskControls.IndexOf(oldRiskCategoryItem);
                if (index > -1)
                {
                    SelectedRiskControls.Insert(index, newRiskCategoryItem);
                    SelectedRiskControls.RemoveAt(index + 1);
                    OnPropertyChanged("SelectedRiskControls");
                }
            }
        }

        /// <summary>
        /// Called by the ToolValue setter after every write. Writes made from here back into
        /// ToolValue re-enter this method, so each branch either checks _setToolValue or only
        /// writes when the value actually changes.
        /// </summary>
        public void SetToolValue()
        {
            switch (Type)
            {
                case ToolType.Label:
                case ToolType.CharacterCount:
                case ToolType.Location:
                    SetDispayFormat();

                    // Set Tool Height
                    SetToolHeight(ToolValue);
                    // Runs after formatting and height, so format conditions are tested against
                    // the displayed value.
                    SetLabelStatus();

                    break;

                case ToolType.Textbox:
                    SetDispayFormat();
                    break;

                case ToolType.ARiskQuestionTool:
                case ToolType.Checkbox:
                    // GetYesNoValue already reflects ToolValue, so the SelectedYesNo setter finds
                    // nothing to toggle. This call only raises the SelectedYesNo notification and
                    // does not recurse.
                    SelectedYesNo = GetYesNoValue();
                    break;

                case ToolType.ListButton:
                    // Set Tool Height
                    SetListButtonLabelHeight();
                    break;

                case ToolType.Switch:
                    // The status list returned by the view model is handed straight back together
                    // with the new value.
                    var listStatus = ViewModel.SetStatuscheckWhenChange(ToolId, ToolValue);
                    ViewModel.SetValueList(listStatus, ToolValue);
                    break;
            }
        }

        /// <summary>
        /// Datepicker reads create a DateTool on first access, so this getter can change state. GPS
        /// tools report a position only when it was captured and the tool is bound; otherwise they
        /// report empty.
        /// </summary>
        private string GetToolValue()
        {
            switch (Type)
            {
                case ToolType.Datepicker:
                    DateToolSet = DateToolSet ?? new DateTool();
                    return DateToolSet.DateToolValue;

                case ToolType.CaptureGpsLocation:
                    if (GpsToolSet?.IsSelected == true && !string.IsNullOrEmpty(BindingName))
                    {
                        return GpsToolSet.GpsPosition;
                    }

                    return string.Empty;
            }

            return _toolValue;
        }

        /// <summary>
        /// Nothing is formatted when the value is empty. A DisplayAsCurrency tool with an Amount
        /// format passes through SetCurrencyFormat twice, and the second pass finds the value
        /// already formatted.
        /// </summary>
        private void SetDispayFormat()
        {
            if (!string.IsNullOrEmpty(ToolValue))
            {
                switch (DisplayFormat)
                {
                    case DisplayFormat.Amount:
                        SetCurrencyFormat();
                        break;

                    case DisplayFormat.Date:
                        SetDateFormat();
                        break;

                    case DisplayFormat.DateTime:
                        SetDateTimeFormat();
                        break;
                }

                if (DisplayAsCurrency)
                {
                    SetCurrencyFormat();
                }
            }
        }

        /// <summary>
        /// Spaces are stripped and the value is parsed with any number style under the current
        /// culture. The value is rewritten only when the formatted text differs, which stops the
        /// nested write from formatting again. Unlike the date steps, this runs even inside a
        /// guarded write. Text that does not parse is left as it is.
        /// </summary>
        private void SetCurrencyFormat()
        {
            if (DisplayAsCurrency || DisplayFormat == DisplayFormat.Amount)
            {
                CultureInfo myCultureInfo = new CultureInfo(LocaleService.GetCurrentCultureName());
                if (double.TryParse(ToolValue.Replace(" ", string.Empty), NumberStyles.Any, myCultureInfo.NumberFormat, out double result))
                {
                    var value = LocaleService.ToCurrencyString(result);
                    if (!value.Equals(ToolValue))
                    {
                        _setToolValue = false;
                        ToolValue = value;
                        _setToolValue = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only in an unguarded write. The nested write re-enters SetToolValue with the guard
        /// cleared, so the display conversion is applied once.
        /// </summary>
        private void SetDateFormat()
        {
            if (DisplayFormat == DisplayFormat.Date && _setToolValue)
            {
                _setToolValue = false;
                ToolValue = QuickAccess.DisplayDate(ToolValue);
                _setToolValue = true;
            }
        }

        private void SetDateTimeFormat()
        {
            if (DisplayFormat == DisplayFormat.DateTime && _setToolValue)
            {
                _setToolValue = false;
                ToolValue = QuickAccess.DisplayDateTime(ToolValue);
                _setToolValue = true;
            }
        }

        /// <summary>
        /// When ReadMore is set, line breaks are normalized and the text is shortened with a Read
        /// More suffix. Each "\r\n" becomes "\n" and each non-overlapping "\n\n" becomes "\n", so
        /// three newlines become two. If shortening changed the text, the full text goes to
        /// OriginalText and the short text to ToolValue. The return is always the current
        /// ToolValue, not the parameter.
        /// </summary>
        public string GetLargeTextToolValue(string parameterText)
        {
            var newToolValue = parameterText;
            var trimValue = ReadMore ? TrimByMaxLength(newToolValue?.Replace("\r\n", "\n")?.Replace("\n\n", "\n"), " " + Resources.ReadMore) : newToolValue;
            if (trimValue != newToolValue)
            {
                OriginalText = newToolValue;
                ToolValue = trimValue;
            }

            return ToolValue ?? string.Empty;
        }

        /// <summary>
        /// Splits text on "**" pairs: text between a pair becomes a bold span at fontSize, and text
        /// outside becomes plain spans. For example, "a **b** c" gives "a ", bold "b", then " c".
        /// The loop stops when the remainder is blank, so trailing whitespace is dropped. An
        /// unmatched "**" makes Substring throw, and the catch then returns an empty
        /// FormattedString, discarding earlier spans.
        /// </summary>
        public FormattedString GetBoldTextValue(string parameterText, double fontSize)
        {
            var TextForSplitBy = "**";
            FormattedString formatedString = new FormattedString();

            while (!string.IsNullOrWhiteSpace(parameterText))
            {
                try
                {
                    int firstIndex = parameterText.IndexOf(TextForSplitBy);
                    if (firstIndex >= 0)
                    {
                        if (firstIndex > 0)
                        {
                            var normalText = parameterText.Substring(0, firstIndex);
                            formatedString.Spans.Add(new Span()
                            {
                                Text = normalText,
                            });
                        }

                        parameterText = parameterText.Substring(firstIndex + 2);

                        int secondIndex = parameterText.IndexOf(TextForSplitBy);
                        var boldText = parameterText.Substring(0, secondIndex);

                        formatedString.Spans.Add(new Span()
                        {
                            Text = boldText,
                            FontAttributes = FontAttributes.Bold,
                            FontSize = fontSize,
                        });

                        parameterText = parameterText.Substring(secondIndex + 2);
                    }
                    else
                    {
                        formatedString.Spans.Add(new Span()
                        {
                            Text = parameterText,
                        });
                        break;
                    }
                }
                catch (Exception)
                {
                    formatedString = new FormattedString();
                    break;
                }
            }

            return formatedString;
        }

        /// <summary>
        /// Estimates label height from character count. A character is taken as 0.6 × FontSize wide
        /// and a line as 1.2 × FontSize high. For example, with FontSize 14, a 400-wide page and
        /// ToolWidth 100, a 100-character line measures 840/400 = 2.1 screen widths. That gives 2
        /// full lines plus 1 for the fraction, so the height is ceil(3 × 16.8) = 51.
        /// </summary>
        public void SetToolHeight(string value, bool addExtraLine = false)
        {
            if (value != null)
            {
                var splittedValues = value.Split(new[] { Environment.NewLine }, System.StringSplitOptions.None);

                // When the text contains carriage returns it is split on "\r" instead;
                // GetLineWidth strips any leftover "\r".
                if (value.Contains("\r"))
                {
                    splittedValues = value.Split(new[] { "\r" }, System.StringSplitOptions.None);
                }

                var averageCharacterWidth = 0.6 * FontSize;
                var screenWidth = ViewModel?.Page?.Width ?? 400;
                if (IsDoubleColumns)
                {
                    screenWidth /= 2;
                }

                // A ToolWidth above 100 leaves the full width; double columns ignore ToolWidth.
                if (!IsDoubleColumns && ToolWidth <= 100)
                {
                    screenWidth = (screenWidth / 100) * ToolWidth;
                }

                // A width of zero or less, as on a page not yet laid out, falls back to 400.
                screenWidth = screenWidth <= 0 ? 400 : screenWidth;

                var lineHeight = FontSize * 1.2;
                var extraLine = 0;
                double totalTextWidthLength = 0;
                foreach (var line in splittedValues)
                {
                    var lineWidth = GetLineWidth(line, screenWidth, averageCharacterWidth);
                    // A fractional width adds one partial line. A 10-character line at the sizes
                    // above measures 0.21 screen widths, which contributes 0 full lines and 1
                    // extra line.
                    if (lineWidth % 1 != 0)
                    {
                        extraLine++;
                    }

                    totalTextWidthLength += Math.Truncate(lineWidth);
                }

                var calculatedTotalLines = (int)Math.Ceiling(totalTextWidthLength) + extraLine;
                // At least one line per text line, so a block of short lines is never estimated
                // smaller than its line count.
                totalTextWidthLength = calculatedTotalLines < splittedValues.Count() ? splittedValues.Count() : calculatedTotalLines;

                if (addExtraLine)
                {
                    totalTextWidthLength += 1;
                }

                ToolHeight = (int)Math.Ceiling(totalTextWidthLength * lineHeight);
            }
        }

        /// <summary>
        /// Width of one line in units of the available width. An empty line returns exactly 1, so
        /// it counts as one full line.
        /// </summary>
        private static double GetLineWidth(string line, double screenWidth, double averageCharacterWidth)
        {
            line = line.Replace("\r", string.Empty);
            var lineWidth = (averageCharacterWidth * line.Length) / screenWidth;

            return lineWidth > 0 ? lineWidth : 1;
        }

        /// <summary>
        /// Returns 0 when paging is disabled, otherwise the stored value, or 20 when the stored
        /// value is not positive.
        /// </summary>
        public int MaxPage
        {
            get
            {
                if (DisablePaging)
                {
                    return 0;
                }

                return _maxPage <= 0 ? 20 : _maxPage;
            }

            set => _maxPage = value;
        }

        /// <summary>
        /// Reshapes a list-button caption and sizes its row. Literal "\n" sequences become
        /// newlines, blank lines are dropped and continuation lines are left-trimmed. Unless
        /// ShowFullLegnth is set, the caption is then shortened to fit one or two lines. The
        /// shortened text replaces ToolValue, so the full caption is not kept on this item.
        /// </summary>
        private void SetListButtonLabelHeight()
        {
            // Set before the guard check, so every nested ToolValue write below resets the height
            // to 20. The final height must therefore be assigned after the last write.
            CustomHeight = 20;
            // Only the outer, unguarded pass reshapes the text; nested writes return here.
            if (!string.IsNullOrEmpty(ToolValue) && _setToolValue)
            {
                _setToolValue = false;

                // Update as multi lines text
                ToolValue = ToolValue.Replace("\\n", Environment.NewLine);
                var splittedValue = ToolValue.Split(new[] { Environment.NewLine }, System.StringSplitOptions.None).ToList();

                if (splittedValue?.Count > 0)
                {
                    ToolValue = string.Empty;

                    foreach (var value in splittedValue)
                    {
                        if (!string.IsNullOrEmpty(value.Trim()))
                        {
                            ToolValue = !string.IsNullOrEmpty(ToolValue) ? ToolValue + Environment.NewLine + value.TrimStart() : value;
                        }
                    }
                }

                if (!ShowFullLegnth)
                {
                    // Characters are taken as 0.4 × FontSize wide and a line as FontSize × 1.4,
                    // rounded to an integer. The available width is the page width scaled by
                    // ToolWidth percent, then by 40% beside an image or 70% without one.
                    var averageCharacterWidth = 0.4 * FontSize;
                    var lineHeight = Convert.ToInt32(FontSize * 1.4);

                    double textWidth = averageCharacterWidth * ToolValue.Length;
                    double setWidth = IsImageVisible ? 40 : 70;
                    var screenWidth = ViewModel?.Page?.Width ?? 400;
                    screenWidth *= Convert.ToDouble(ToolWidth) / 100;
                    screenWidth = screenWidth <= 0 ? 400 : screenWidth;
                    screenWidth *= setWidth;
                    screenWidth /= 100;
                    var calculatedLine = textWidth / screenWidth;

                    double totalLines = calculatedLine;
                    // Text that still spans several lines after cleanup counts by its line count
                    // instead of by its estimated width.
                    if (splittedValue?.Count > 1)
                    {
                        totalLines = splittedValue.Count;
                    }

                    // Overflowing captions get a two-line row. For example, FontSize 14, a
                    // 400-wide page, no image and 100 characters give 560/280 = 2.0 lines. The
                    // line height is 20, doubled to 40. The multiplier is 18/14 ≈ 1.29, so
                    // maxLength = round(50 × 1.29 − 3) = 61, and the caption becomes 61 characters
                    // plus "...".
                    if (totalLines > 1)
                    {
                        lineHeight *= 2;
                        double multiplier = 18 / FontSize;
                        multiplier = multiplier > 1 ? multiplier : 1;
                        var maxLength = Convert.ToInt32(((ToolValue.Length / calculatedLine) * multiplier) - 3);
                        maxLength = maxLength > ToolValue.Length ? ToolValue.Length : maxLength;

                        // Equal only when the count came from width, meaning a single long line,
                        // which is simply cut. Otherwise the first lines are merged and cut.
                        if (totalLines == calculatedLine)
                        {
                            ToolValue = ToolValue.Substring(0, maxLength) + "...";
                        }
                        else
                        {
                            // Always 2 here, because lineHeight was just doubled from the same
                            // rounded base.
                            var actualLinesInOneHeight = lineHeight / Convert.ToInt32(FontSize * 1.4);

                            string mergedValue = string.Empty;
                            int count = 0;
                            foreach (var value in splittedValue)
                            {
                                if (!string.IsNullOrEmpty(value.Trim()))
                                {
                                    mergedValue = !string.IsNullOrEmpty(mergedValue) ? mergedValue + Environment.NewLine + value.TrimStart() : value.TrimStart();
                                    count++;

                                    if (count >= actualLinesInOneHeight)
                                    {
                                        break;
                                    }
                                }
                            }

                            maxLength = maxLength > mergedValue.Length ? mergedValue.Length : maxLength;
                            ToolValue = mergedValue.Substring(0, maxLength) + "...";
                        }

                        // Assigned after the final ToolValue write, because that write's nested
                        // call resets CustomHeight to 20.
                        CustomHeight = lineHeight;
                    }
                    else if (FontSize > 12)
                    {
                        var extraWidth = FontSize - 12;
                        CustomHeight = 20 + (extraWidth * 2);
                    }
                    else
                    {
                        CustomHeight = 20;
                    }
                }

                _setToolValue = true;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match, so "true", "yes" and null all count as false.
        /// </summary>
        public bool GetYesNoValue()
        {
            return ToolValue == "True" || ToolValue == "T" || ToolValue == "Yes" || ToolValue == "Y" || ToolValue == "1";
        }

        /// <summary>
        /// Goes through the full ToolValue setter, including formatting and format re-evaluation.
        /// </summary>
        public void SetDefault()
        {
            ToolValue = DefaultValue;
        }

        public void RefreshAttachments()
        {
            OnPropertyChanged("SelectedAttachments");
        }

        /// <summary>
        /// Clears both the stored value and the on-screen picker, so neither keeps the old
        /// selection.
        /// </summary>
        public void RemovePickerSelectedItem(Picker picker)
        {
            SelectedIndex = -1;
            picker.SelectedIndex = -1;
        }

        /// <summary>
        /// Restores the saved defaults after a format change. Self-assigning ToolVisibility only
        /// raises its notification. The previous value is restored with the guard cleared, so that
        /// write does not trigger another format pass in the view model. Without stored defaults,
        /// the tool is just enabled and shown.
        /// </summary>
        public void SetDefaultFormats()
        {
            if (FontFormat?.Default != null)
            {
                FontSize = FontFormat.Default.DefaultFontSize;
                FontFormat.FontColor = FontFormat.Default.DefaultFontColor;
                FontFormat.FontAttribute = FontFormat.Default.DefaultFontAttributes;
                FontFormat.BackgroundColor = FontFormat.Default.DefaultBgColor;
                IsEnable = FontFormat.Default.IsEnable;
                ToolVisibility = ToolVisibility;

                _setToolValue = false;
                ToolValue = FontFormat.Default.PreviousValue;
                _setToolValue = true;
            }
            else
            {
                IsEnable = true;
                ToolVisibility = true;
            }
        }

        /// <summary>
        /// A matching condition applies toolFormat.Setting, and a non-matching one reverts the
        /// aspect. Colours, size and font attribute revert to their stored defaults; Visible and
        /// Enabled take the opposite of the setting. For example, Visible "true" shows the tool on
        /// a match and hides it otherwise. An empty setting does nothing, and an unknown type
        /// restores all defaults.
        /// </summary>
        public void ChangeFormats(ToolFormat toolFormat, bool isMatch)
        {
            if (!string.IsNullOrEmpty(toolFormat?.Setting))
            {
                switch (toolFormat.FormatType)
                {
                    case WelralinFormatType.FontSize:
                        // Reads FontFormat.Default without a null check, so font-size formats need
                        // default formats loaded.
                        FontSize = isMatch ? toolFormat.Setting.ToDouble() : FontFormat.Default.DefaultFontSize;
                        break;

                    case WelralinFormatType.FontColor:
                        if (FontFormat != null)
                        {
                            FontFormat.FontColor = isMatch ? Xamarin.Forms.Color.FromHex(toolFormat.Setting) : FontFormat.Default.DefaultFontColor;
                        }

                        break;

                    case WelralinFormatType.FontAttribute:
                        if (FontFormat != null)
                        {
                            var fontAttribute = FontFormat.Default.DefaultFontAttributes;

                            if (isMatch)
                            {
                                // Unrecognized attribute names fall back to no attribute, the same
                                // as Regular.
                                switch (QuickAccess.GetWelralinFontAttributes(toolFormat.Setting))
                                {
                                    case WelralinFontAttributes.Bold:
                                        fontAttribute = FontAttributes.Bold;
                                        break;
                                    case WelralinFontAttributes.Italic:
                                        fontAttribute = FontAttributes.Italic;
                                        break;
                                    case WelralinFontAttributes.Regular:
                                        fontAttribute = FontAttributes.None;
                                        break;
                                    default:
                                        fontAttribute = FontAttributes.None;
                                        break;
                                }
                            }

                            FontFormat.FontAttribute = fontAttribute;
                        }

                        break;

                    case WelralinFormatType.BackGroundColor:
                        if (FontFormat != null)
                        {
                            FontFormat.BackgroundColor = isMatch ? Xamarin.Forms.Color.FromHex(toolFormat.Setting) : FontFormat.Default.DefaultBgColor;
                        }

                        break;

                    case WelralinFormatType.Visible:
                        ToolVisibility = isMatch ? toolFormat.Setting.ToBool() : !toolFormat.Setting.ToBool();
                        break;

                    case WelralinFormatType.Enabled:
                        IsEnable = isMatch ? toolFormat.Setting.ToBool() : !toolFormat.Setting.ToBool();
                        break;

                    case WelralinFormatType.ClearText:
                        // Acts only when the setting is true, whatever isMatch is. The current
                        // value is saved to Default.PreviousValue so SetDefaultFormats can restore
                        // it. An already-empty value is not saved, so clearing twice keeps the
                        // earlier text.
                        if (toolFormat.Setting.ToBool())
                        {
                            _setToolValue = false;
                            if (FontFormat?.Default != null && !string.IsNullOrEmpty(ToolValue))
                            {
                                FontFormat.Default.PreviousValue = ToolValue;
                            }

                            ToolValue = string.Empty;
                            _setToolValue = true;
                        }

                        break;

                    default:
                        SetDefaultFormats();
                        break;
                }
            }
        }

        /// <summary>
        /// Applies every matching status in list order, so later matches override earlier ones of
        /// the same format type. Non-matching entries are not reverted here.
        /// </summary>
        private void SetLabelStatus()
        {
            if (FormatStatusList != null)
            {
                foreach (var item in FormatStatusList)
                {
                    if (QuickAccess.IsConditionMatch(item, ToolValue))
                    {
                        ChangeFormats(item.ToolFormat, true);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a "circle" field coloured by the view model's risk colour for the related tool. It
        /// needs both the related tool id and the circle id. A null range counts as 0, and a
        /// transparent result adds no field. The field carries only a hex colour and no value.
        /// </summary>
        private void MapRelatedCircle(List<PdfParameter> pdfTools, string relatedToolId, string pdfCircleId, string riskType, int? greenRange = 0, int? yellowRange = 0)
        {
            if (!string.IsNullOrEmpty(relatedToolId) && !string.IsNullOrEmpty(pdfCircleId))
            {
                var circleColor = ViewModel.GetCircleColor(this, relatedToolId, riskType.ToCustomEnum(RiskCategoryType.Likelihood), greenRange ?? 0, yellowRange ?? 0);
                if (circleColor != Color.Transparent)
                {
                    pdfTools.Add(new PdfParameter
                    {
                        FieldName = pdfCircleId,
                        TextColor = circleColor.ToHex(),
                        FieldType = "circle",
                    });
                }
            }
        }
    }
}
