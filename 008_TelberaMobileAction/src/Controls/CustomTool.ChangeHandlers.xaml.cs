/*
 * Keeps the controls inside a CustomTool layout in step with its shared CustomToolItem and
 * forwards user input to the shared ViewModel. Data runs both ways: control events write the
 * item's ToolValue, SelectedYesNo or SwitchValue and then call a ViewModel command, while item
 * PropertyChanged handlers push ToolValue, IsFocus, RadioButtonItems, SelectedEmails and
 * SelectedAttachments back into the controls. Enable handlers swap text and background colours
 * between the stored enabled and disabled colours. The int "is…Clicked" fields serve as
 * Interlocked flags that stop a button action from starting again while it is still running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Controls;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls.CustomControls;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.DocBox;
using Xamarin.Forms;
using Telbera.Common.Code;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// Defines the <see cref="CustomTool" />.
    /// </summary>
    public partial class CustomTool : StackLayout
    {
        /// <summary>
        /// Defines the assignText.
        /// </summary>
        private string assignText;

        /// <summary>
        /// Defines the disableButtonTextColor.
        /// </summary>
        private Color disableButtonTextColor;

        /// <summary>
        /// Defines the disableButtonBgColour.
        /// </summary>
        private Color disableButtonBgColour;

        /// <summary>
        /// Defines the ButtonTextColor.
        /// </summary>
        private Color ButtonTextColor;

        /// <summary>
        /// Defines the ButtonBgColor.
        /// </summary>
        private Color ButtonBgColor;

        /// <summary>
        /// Defines the entry.
        /// </summary>
        private IEntry entry;

        /// <summary>
        /// Defines the textBox.
        /// </summary>
        private AddoTextBoxTool textBox;

        /// <summary>
        /// Defines the searchBox.
        /// </summary>
        private AddoSearchBoxTool searchBox;

        /// <summary>
        /// Defines the searchEntry.
        /// </summary>
        private Entry searchEntry;

        /// <summary>
        /// Defines the isSearchButtonClicked.
        /// </summary>
        private int isSearchButtonClicked;

        /// <summary>
        /// Defines the searchButton.
        /// </summary>
        private Telbera.Common.Controls.ImageButton searchButton;

        /// <summary>
        /// Defines the dataPicker.
        /// </summary>
        private ExtendedPicker dataPicker;

        /// <summary>
        /// Defines the picker.
        /// </summary>
        private AddoComboBoxTool picker;

        /// <summary>
        /// Defines the numberBoxTool.
        /// </summary>
        private AddoNumberBoxTool numberBoxTool;

        /// <summary>
        /// Defines the numberBox.
        /// </summary>
        private NumberPicker numberBox;

        /// <summary>
        /// Defines the datePicker.
        /// </summary>
        private DatePicker datePicker;

        /// <summary>
        /// Defines the datePickerTest.
        /// </summary>
        private ThemeLabel datePickerTest;

        /// <summary>
        /// Defines the dtProp.
        /// </summary>
        private AddoDatePickerTool dtProp;

        /// <summary>
        /// Defines the yesNo.
        /// </summary>
        private AddoYesNoOptionTool yesNo;

        /// <summary>
        /// Defines the checkBoxTool.
        /// </summary>
        private ExtendedCheckBox checkBoxTool;

        /// <summary>
        /// Defines the checkBox.
        /// </summary>
        private AddoCheckBoxTool checkBox;

        /// <summary>
        /// Defines the switchTool.
        /// </summary>
        private SwitchButton switchTool;

        /// <summary>
        /// Defines the addoSwitch.
        /// </summary>
        private AddoSwitchTool addoSwitch;

        /// <summary>
        /// Defines the radioButtonPanel.
        /// </summary>
        private StackLayout radioButtonPanel;

        /// <summary>
        /// Defines the radioButtons.
        /// </summary>
        private AddoRadioButtonsTool radioButtons;

        /// <summary>
        /// Defines the riskQuestion.
        /// </summary>
        private AddoRiskQuestionTool riskQuestion;

        /// <summary>
        /// Defines the riskEvaluation.
        /// </summary>
        private AddoRiskEvaluationTool riskEvaluation;

        /// <summary>
        /// Defines the riskEvaluationButton.
        /// </summary>
        private RiskEvaluationItem riskEvaluationButton;

        /// <summary>
        /// Defines the emailToEntry.
        /// </summary>
        private Entry emailToEntry;

        /// <summary>
        /// Defines the labelParameterText.
        /// </summary>
        private string labelParameterText;

        /// <summary>
        /// Defines the label.
        /// </summary>
        private AddoLabelTool label;

        /// <summary>
        /// Defines the labelDisplayText.
        /// </summary>
        private string labelDisplayText;

        /// <summary>
        /// Defines the themeLabel.
        /// </summary>
        private ThemeLabel themeLabel;

        /// <summary>
        /// Defines the detailLabelTool.
        /// </summary>
        private ActionDetailsLabel detailLabelTool;

        /// <summary>
        /// Defines the infoLabel.
        /// </summary>
        private AddoInfoLabelTool infoLabel;

        /// <summary>
        /// Defines the themeInfoLabel.
        /// </summary>
        private ThemeLabel themeInfoLabel;

        /// <summary>
        /// Defines the isSubmitButtonClicked.
        /// </summary>
        private int isSubmitButtonClicked;

        /// <summary>
        /// Defines the button.
        /// </summary>
        private AddoButtonTool button;

        /// <summary>
        /// Defines the InitialFontColor.
        /// </summary>
        private Color InitialFontColor;

        /// <summary>
        /// Defines the InitialBgColor.
        /// </summary>
        private Color InitialBgColor;

        /// <summary>
        /// Defines the picturebox.
        /// </summary>
        private AddoPictureBoxTool picturebox;

        /// <summary>
        /// Defines the isTapButtonClicked.
        /// </summary>
        private int isTapButtonClicked;

        /// <summary>
        /// Defines the tapImageButton.
        /// </summary>
        private AddoButtonTool tapImageButton;

        /// <summary>
        /// Defines the btnMail.
        /// </summary>
        private ThemeButton btnMail;

        /// <summary>
        /// Defines the phoneCallButtonTool.
        /// </summary>
        private AddoPhoneCallButtonTool phoneCallButtonTool;

        /// <summary>
        /// Defines the isAttachmentButtonClicked.
        /// </summary>
        private int isAttachmentButtonClicked;

        /// <summary>
        /// Defines the attachmentButton.
        /// </summary>
        private ThemeButton attachmentButton;

        /// <summary>
        /// Defines the attachmentList.
        /// </summary>
        private Grid attachmentList;

        /// <summary>
        /// Defines the isRiskElementControlButtonClicked.
        /// </summary>
        private int isRiskElementControlButtonClicked;

        /// <summary>
        /// Defines the riskElementControlButton.
        /// </summary>
        private ThemeButton riskElementControlButton;

        /// <summary>
        /// Defines the riskElementControlList.
        /// </summary>
        private StackLayout riskElementControlList;

        /// <summary>
        /// Defines the isScannerButtonClicked.
        /// </summary>
        private int isScannerButtonClicked;

        /// <summary>
        /// Defines the scannerButton.
        /// </summary>
        private ThemeButton scannerButton;

        /// <summary>
        /// Defines the scannerTool.
        /// </summary>
        private AddoScannerTool scannerTool;

        /// <summary>
        /// Defines the isPdfButtonClicked.
        /// </summary>
        private int isPdfButtonClicked;

        /// <summary>
        /// Defines the pdfButtonTool.
        /// </summary>
        private AddoPdfButtonTool pdfButtonTool;

        /// <summary>
        /// Defines the pdfButton.
        /// </summary>
        private ThemeButton pdfButton;

        /// <summary>
        /// Defines the isFileDownloadButtonClicked.
        /// </summary>
        private int isFileDownloadButtonClicked;

        /// <summary>
        /// Defines the fileDownloadTool.
        /// </summary>
        private AddoFileDownloadTool fileDownloadTool;

        /// <summary>
        /// Defines the fileDownloadButton.
        /// </summary>
        private ThemeButton fileDownloadButton;

        /// <summary>
        /// Defines the isFolderButtonClicked.
        /// </summary>
        private int isFolderButtonClicked;

        /// <summary>
        /// Defines the folder.
        /// </summary>
        private DocBoxFolder folder;

        /// <summary>
        /// Defines the folderButtonTool.
        /// </summary>
        private AddoFolderButtonTool folderButtonTool;

        /// <summary>
        /// Defines the folderButton.
        /// </summary>
        private Telbera.Common.Controls.ImageButton folderButton;

        /// <summary>
        /// Defines the fileButtonTool.
        /// </summary>
        private AddoFileButtonTool fileButtonTool;

        /// <summary>
        /// Defines the isFileUploadButtonClicked.
        /// </summary>
        private int isFileUploadButtonClicked;

        /// <summary>
        /// Defines the fileUploadTool.
        /// </summary>
        private AddoFileUploadTool fileUploadTool;

        /// <summary>
        /// Defines the fileUploadButton.
        /// </summary>
        private ThemeButton fileUploadButton;

        /// <summary>
        /// Defines the isImageButtonClicked.
        /// </summary>
        private int isImageButtonClicked;

        /// <summary>
        /// Defines the imageButton.
        /// </summary>
        private AddoImageButtonTool imageButton;

        /// <summary>
        /// The Entry_TextChanged.
        /// </summary>
        private void Entry_TextChanged(object sender, TextChangedEventArgs args)
        {
            // On iOS, text equal to the entry's Placeholder is stored as an empty ToolValue, so
            // the placeholder string is never saved as a value. Every other text goes through
            // FormattingText before it is stored.
            if (Device.RuntimePlatform == "iOS" && args.NewTextValue == this.entry.Placeholder)
            {
                this.CustomToolItem.ToolValue = string.Empty;
            }
            else
            {
                this.CustomToolItem.ToolValue = this.FormattingText(args.NewTextValue);
            }

            // ToolValue can be null, for example when FormattingText returns null, so it is read
            // through ?? to keep the Length check from throwing.
            string value = this.CustomToolItem.ToolValue ?? string.Empty;
            // Only the last character is cut, so one keystroke past the limit is undone. For
            // example, with MaxLength 10, typing an eleventh character gives length 11; Remove(10)
            // drops it and stores the ten characters again.
            if (value.Length > this.textBox.MaxLength)
            {
                value = value.Remove(value.Length - 1);
                // Writing the trimmed value back raises a ToolValue change. If
                // Entry_ToolItemPropertyChanged listens to this item, that change also puts the
                // shorter text back into the entry.
                this.CustomToolItem.ToolValue = value;
            }
        }

        /// <summary>
        /// The Entry_ToolItemPropertyChanged.
        /// </summary>
        private void Entry_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // This is the item-to-control direction. A new ToolValue is formatted and shown in the
            // entry. Xamarin.Forms bindable properties raise change events only when the value
            // actually changes, which ends the round trip with Entry_TextChanged once the text
            // stops changing.
            if (args.PropertyName == "ToolValue")
            {
                string text = this.FormattingText(this.CustomToolItem.ToolValue);
                this.entry.Text = text;
            }

            // IsFocus on the item moves real keyboard focus: true focuses the entry and returns
            // early, and false unfocuses it.
            if (args.PropertyName == "IsFocus")
            {
                if (this.CustomToolItem.IsFocus)
                {
                    // The entry's SetFocus flag is raised before Focus() is called, so it is
                    // already set when the focus request runs.
                    this.entry.SetFocus = true;
                    this.entry.Focus();
                    return;
                }

                this.entry.Unfocus();
            }
        }

        /// <summary>
        /// The Entry_EnableChanged.
        /// </summary>
        private void Entry_EnableChanged(object sender, PropertyChangedEventArgs args)
        {
            // The sender must be a ToolItem, or the cast throws. A disabled item shows its text in
            // LightGray no matter what the configured font colour is.
            if (!((ToolItem)sender).IsEnable)
            {
                this.entry.TextColor = Color.LightGray;
                return;
            }

            // Re-enabling binds TextColor again, to FontColor, with CustomToolItem.FontFormat as
            // the binding source. This brings back the configured colour after the direct
            // LightGray assignment replaced it.
            this.entry.SetBinding(Entry.TextColorProperty, new Binding("FontColor", BindingMode.Default, null, null, null, this.CustomToolItem.FontFormat));
        }

        /// <summary>
        /// The SearchBox_DataRequested.
        /// </summary>
        private void SearchBox_DataRequested(object sender, DataRequestedEventHandlerArgs args)
        {
            // Results are produced synchronously from the typed text and the searchBox definition
            // and handed back through args.Result for the search control to show.
            args.Result = this.ViewModel.GetSearchResults(args.Text, this.searchBox);
        }

        /// <summary>
        /// The SearchBox_ToolItemPropertyChanged.
        /// </summary>
        private void SearchBox_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The search box reacts only to IsFocus; its value is not synced from ToolValue here.
            if (args.PropertyName == "IsFocus")
            {
                if (this.CustomToolItem.IsFocus)
                {
                    this.searchEntry.Focus();
                    return;
                }

                this.searchEntry.Unfocus();
            }
        }

        /// <summary>
        /// The DataPicker_SelectedIndexChanged.
        /// </summary>
        private void DataPicker_SelectedIndexChanged(object sender, EventArgs args)
        {
            // A SelectedIndex of -1 means nothing is selected. With a selection, ComboBoxCommand
            // runs first and then SetCircleColor is called with false. With no selection, only
            // SetCircleColor runs, with true. Both calls pass the picker's related tool, circle
            // tool id, risk category and green and yellow ranges.
            if (this.dataPicker.SelectedIndex > -1)
            {
                this.ViewModel.ComboBoxCommand(this);
                this.ViewModel.SetCircleColor(this.CustomToolItem, this.picker.RelatedTool, this.picker.PDFCircleToolId, this.picker.RiskCategoryType, false, this.picker.GreenRange, this.picker.YellowRange);
                return;
            }

            this.ViewModel.SetCircleColor(this.CustomToolItem, this.picker.RelatedTool, this.picker.PDFCircleToolId, this.picker.RiskCategoryType, true, this.picker.GreenRange, this.picker.YellowRange);
        }

        /// <summary>
        /// The DataPicker_ToolItemPropertyChanged.
        /// </summary>
        private void DataPicker_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Focus requests from the item are passed on to the data picker, the same way as for
            // the other focusable controls.
            if (args.PropertyName == "IsFocus")
            {
                if (this.CustomToolItem.IsFocus)
                {
                    this.dataPicker.Focus();
                    return;
                }

                this.dataPicker.Unfocus();
            }
        }

        /// <summary>
        /// The ClearDataPickerSelection.
        /// </summary>
        private void ClearDataPickerSelection()
        {
            // The item's stored selection is removed first. Then every tool listed in
            // SearchResultBindingTools gets a null binding value, so the values those tools got
            // from the old selection are cleared as well.
            this.CustomToolItem.RemovePickerSelectedItem(this.dataPicker);
            this.ViewModel.SetPickerBindingValue(this.picker.SearchResultBindingTools, null);
        }

        /// <summary>
        /// The DatePicker_ToolItemPropertyChanged.
        /// </summary>
        private void DatePicker_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Same focus forwarding as for the other controls, here for the date picker.
            if (args.PropertyName == "IsFocus")
            {
                if (this.CustomToolItem.IsFocus)
                {
                    this.datePicker.Focus();
                    return;
                }

                this.datePicker.Unfocus();
            }
        }

        /// <summary>
        /// The YesNo_ToolItemPropertyChanged.
        /// </summary>
        private void YesNo_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // A yes/no answer reaches the ViewModel only through a ToolValue change. The command
            // receives the current SelectedYesNo, together with listItem and resultNumber, so it
            // can act on the matching row.
            if (args.PropertyName == "ToolValue")
            {
                this.ViewModel.YesNoButtonCommand(this, this.yesNo, this.CustomToolItem.SelectedYesNo, this.listItem, this.resultNumber);
            }
        }

        /// <summary>
        /// The CheckBox_PropertyChanged.
        /// </summary>
        private void CheckBox_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsChecked")
            {
                // SelectedYesNo is updated before the command runs, so the item already holds the
                // new checked state when CheckBoxButtonCommand reads it.
                this.CustomToolItem.SelectedYesNo = this.checkBoxTool.IsChecked;
                this.ViewModel.CheckBoxButtonCommand(this, this.checkBox, this.checkBoxTool.IsChecked, this.listItem, this.resultNumber);
            }
        }

        /// <summary>
        /// The CheckBox_ToolItemPropertyChanged.
        /// </summary>
        private void CheckBox_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // In the other direction, a new ToolValue is turned into a bool by GetYesNoValue and
            // used to set the check box. This raises IsChecked only when the state really changes.
            if (args.PropertyName == "ToolValue")
            {
                this.checkBoxTool.IsChecked = this.CustomToolItem.GetYesNoValue();
            }
        }

        /// <summary>
        /// The Switch_PropertyChanged.
        /// </summary>
        private void Switch_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The handler fires on SwitchText rather than SwitchValue. The switch's text becomes
            // ToolValue and its enum state becomes SwitchValue, and both are stored before
            // SwitchButtonCommand runs with the new value.
            if (args.PropertyName == "SwitchText")
            {
                this.CustomToolItem.ToolValue = this.switchTool.SwitchText;
                this.CustomToolItem.SwitchValue = this.switchTool.SwitchValue;
                this.ViewModel.SwitchButtonCommand(this, this.addoSwitch, this.switchTool.SwitchValue, this.listItem, this.resultNumber);
            }
        }

        /// <summary>
        /// The Switch_ToolItemPropertyChanged.
        /// </summary>
        private void Switch_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // ToolValue is mapped back to a switch state with case-sensitive string.Equals. For
            // example, a value equal to YesValue gives Yes, one equal to NoValue gives No, and any
            // other value, including null or empty, gives None.
            if (args.PropertyName == "ToolValue")
            {
                if (!string.IsNullOrEmpty(this.CustomToolItem.ToolValue))
                {
                    if (this.CustomToolItem.ToolValue.Equals(this.switchTool.YesValue))
                    {
                        this.switchTool.SwitchValue = SwitchValueType.Yes;
                    }
                    else if (this.CustomToolItem.ToolValue.Equals(this.switchTool.NoValue))
                    {
                        this.switchTool.SwitchValue = SwitchValueType.No;
                    }
                    else
                    {
                        this.switchTool.SwitchValue = SwitchValueType.None;
                    }
                }
                else
                {
                    this.switchTool.SwitchValue = SwitchValueType.None;
                }

                // The item's SwitchValue is copied from whatever state the mapping chose, so the
                // item and the control agree, even for None.
                this.CustomToolItem.SwitchValue = this.switchTool.SwitchValue;
            }
        }

        /// <summary>
        /// The RadioButtons_ToolItemPropertyChanged.
        /// </summary>
        private void RadioButtons_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The buttons are rebuilt every time the RadioButtonItems list changes. The panel is
            // cleared first so old buttons do not pile up, and a null list leaves the panel empty.
            if (args.PropertyName == "RadioButtonItems")
            {
                this.radioButtonPanel.Children.Clear();
                if (this.CustomToolItem.RadioButtonItems != null)
                {
                    foreach (RadioButtonItem item in this.CustomToolItem.RadioButtonItems)
                    {
                        // A button starts checked only if DefaultValue is non-empty and equals the
                        // item's Value. ButtonSize is clamped to 10–100: for example 150 becomes
                        // 100, 5 becomes 10 and 40 stays 40. FontSize uses the page-wide FontSize
                        // when FontSizeOption is on; otherwise it uses the tool's TextSize, or 14
                        // when TextSize is NaN.
                        var radioButton = new Telbera.Common.Controls.RadioButton
                        {
                            IsChecked = !string.IsNullOrEmpty(this.radioButtons.DefaultValue) && item.Value.Equals(this.radioButtons.DefaultValue),
                            Text = item.Text,
                            Value = item.Value,
                            CheckedSource = ImageFunctions.GetImageSource("IconRadioChecked"),
                            UncheckedSource = ImageFunctions.GetImageSource("IconRadioUnchecked"),
                            ButtonSize = this.radioButtons.ButtonSize > 100d ? 100d : this.radioButtons.ButtonSize < 10d ? 10d : this.radioButtons.ButtonSize,
                            FontSize = this.ViewModel.AppBase.PageItem.FontSizeOption
                                ? this.ViewModel.AppBase.PageItem.FontSize
                                : !double.IsNaN(this.radioButtons.TextSize) ? this.radioButtons.TextSize : 14d
                        };

                        // The handler is attached after the initializer has set IsChecked, so a
                        // button checked by default does not write ToolValue or start an action.
                        // Only a change to checked counts; the button being unchecked triggers
                        // nothing. Each lambda captures its own radioButton, so it reports that
                        // button's Value.
                        radioButton.PropertyChanged += (s, e) =>
                        {
                            if (e.PropertyName == "IsChecked" && radioButton.IsChecked)
                            {
                                this.CustomToolItem.ToolValue = radioButton.Value;
                                this.ViewModel.TakeRadioButtonAction(QuickAccess.GetRadioButtonStatusList(this.radioButtons.ActionType), radioButton.Value);
                            }
                        };

                        this.radioButtonPanel.Children.Add(radioButton);
                    }
                }
            }
        }

        /// <summary>
        /// The RiskQuestion_ToolItemPropertyChanged.
        /// </summary>
        private void RiskQuestion_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Like yes/no, a risk question answer is passed on only when ToolValue changes, using
            // the item's SelectedYesNo.
            if (args.PropertyName == "ToolValue")
            {
                this.ViewModel.RiskQuestionCommand(this, this.riskQuestion, this.CustomToolItem.SelectedYesNo);
            }
        }

        /// <summary>
        /// The IsRiskEvaluationParameter.
        /// </summary>
        private bool IsRiskEvaluationParameter(ActionParameter parameter)
        {
            // FieldName is trimmed and then compared with EvaluationType, ignoring case; for
            // example " Severity " matches "severity". FieldName must not be null, because Trim is
            // called on it.
            return string.Equals(parameter.FieldName.Trim(), this.riskEvaluation.EvaluationType, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The RiskEvaluation_ValueChanged.
        /// </summary>
        private void RiskEvaluation_ValueChanged(string toolId, bool hasValue)
        {
            // Notifications carry a tool id. Any id other than this tool's ToolName is ignored, so
            // only this button's image visibility changes.
            if (toolId == this.riskEvaluation.ToolName)
            {
                this.riskEvaluationButton.SetImageVisibility(hasValue);
            }
        }

        /// <summary>
        /// The EmailTo_ToolItemPropertyChanged.
        /// </summary>
        private void EmailTo_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The email entry follows the item's IsFocus, the same way as the other controls.
            if (args.PropertyName == "IsFocus")
            {
                if (this.CustomToolItem.IsFocus)
                {
                    this.emailToEntry.Focus();
                    return;
                }

                this.emailToEntry.Unfocus();
            }
        }

        /// <summary>
        /// The EmailTo_SelectedEmailsChanged.
        /// </summary>
        private void EmailTo_SelectedEmailsChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "SelectedEmails")
            {
                // The selected emails are shown as one string joined with ", "; for example, items
                // "first" and "second" become "first, second". The cast picks the
                // IEnumerable<string> overload of string.Join. SelectedEmails must not be null, or
                // Join throws.
                this.emailToEntry.Text = string.Join(", ", (IEnumerable<string>)this.CustomToolItem.SelectedEmails);
            }
        }

        /// <summary>
        /// The Label_ToolItemPropertyChanged.
        /// </summary>
        private void Label_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // With an empty ToolValue, the label falls back to text from GetParameterText, built
            // from BindingName, the app parameters and BindSystemData. labelDisplayText is passed
            // only while assignText is null or empty; otherwise an empty string is passed. The
            // result is kept in labelParameterText and goes through GetLargeTextToolValue and
            // FormattingText before it is shown.
            if (args.PropertyName == "ToolValue")
            {
                if (string.IsNullOrEmpty(this.CustomToolItem.ToolValue))
                {
                    this.labelParameterText = GetParameterText(this.label.BindingName, string.IsNullOrEmpty(this.assignText) ? this.labelDisplayText : string.Empty, this.ViewModel.AppBase.Parameters, this.ViewModel, this.label.BindSystemData, false);
                    string largeText = this.CustomToolItem.GetLargeTextToolValue(this.labelParameterText);
                    this.themeLabel.Text = this.FormattingText(largeText);
                    return;
                }

                // With a value present, the formatted text is set as plain Text first. Then
                // FormattedText is built from that same text at the label's current FontSize, so
                // the bold markup works on the formatted text.
                string text = this.FormattingText(this.CustomToolItem.ToolValue);
                this.themeLabel.Text = text;
                this.themeLabel.FormattedText = this.CustomToolItem.GetBoldTextValue(text, this.themeLabel.FontSize);
            }
        }

        /// <summary>
        /// The DetailLabel_PropertyChanged.
        /// </summary>
        private void DetailLabel_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Both a change to the control's ValueText and a new ToolValue rewrite ValueText from
            // ToolValue, so the item's value always wins. Writing the same text again raises no
            // further change, which ends the loop.
            if (args.PropertyName == ActionDetailsLabel.ValueTextProperty.PropertyName || args.PropertyName == "ToolValue")
            {
                this.detailLabelTool.ValueText = this.FormattingText(this.CustomToolItem.ToolValue);
            }
        }

        /// <summary>
        /// The InfoLabel_PropertyChanged.
        /// </summary>
        private void InfoLabel_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Same pattern for the info label: a change to its Text or to ToolValue resets the
            // text from the formatted ToolValue.
            if (args.PropertyName == Label.TextProperty.PropertyName || args.PropertyName == "ToolValue")
            {
                this.themeInfoLabel.Text = this.FormattingText(this.CustomToolItem.ToolValue);
            }
        }

        /// <summary>
        /// The Button_EnableChanged.
        /// </summary>
        private void Button_EnableChanged(object sender, PropertyChangedEventArgs args)
        {
            // This handler changes the item's FontFormat instead of the control, so anything that
            // reads FontFormat picks up the colours. InitialFontColor and InitialBgColor must hold
            // the enabled colours before the first disable, because they are the only record used
            // to restore them.
            if (!((ToolItem)sender).IsEnable)
            {
                this.CustomToolItem.FontFormat.FontColor = this.disableButtonTextColor;
                this.CustomToolItem.FontFormat.BackgroundColor = this.disableButtonBgColour;
                return;
            }

            this.CustomToolItem.FontFormat.FontColor = this.InitialFontColor;
            this.CustomToolItem.FontFormat.BackgroundColor = this.InitialBgColor;
        }

        /// <summary>
        /// The MailButton_PropertyChanged.
        /// </summary>
        private void MailButton_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The handler reads IsEnabled on every property change, not one filtered by name. If
            // it listens to btnMail, the colour writes below come back to it once; that second
            // pass assigns the same colours and raises nothing more.
            if (!((ThemeButton)sender).IsEnabled)
            {
                this.btnMail.TextColor = this.disableButtonTextColor;
                this.btnMail.BackgroundColor = this.disableButtonBgColour;
                return;
            }

            // Enabled mail buttons use the shared ButtonTextColor and ButtonBgColor, not the
            // Initial colours that Button_EnableChanged restores.
            this.btnMail.TextColor = this.ButtonTextColor;
            this.btnMail.BackgroundColor = this.ButtonBgColor;
        }

        /// <summary>
        /// The PhoneCallButton_Clicked.
        /// </summary>
        private void PhoneCallButton_Clicked()
        {
            // The configured number is passed straight to the device service; nothing here checks
            // or reformats it.
            Telbera.Common.Code.DeviceService.Instance.MakeCall(this.phoneCallButtonTool.PhoneNumber);
        }

        /// <summary>
        /// The Attachments_ToolItemPropertyChanged.
        /// </summary>
        private void Attachments_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The attachment grid is rebuilt from scratch on each SelectedAttachments change.
            // Children and rows are both cleared so row indexes start at 0 again.
            // SelectedAttachments must not be null, or the foreach throws.
            if (args.PropertyName == "SelectedAttachments")
            {
                this.attachmentList.Children.Clear();
                this.attachmentList.RowDefinitions.Clear();
                // The remove icon is loaded once and shared by every row's remove button.
                ImageSource removeImage = ImageFunctions.GetImageSource("Remove");

                foreach (Models.Attachment attachment in this.CustomToolItem.SelectedAttachments)
                {
                    // Both commands ignore their parameter and use the attachment captured in this
                    // iteration. A foreach variable is new for each pass, so every row opens or
                    // removes its own file.
                    var openCommand = new Command<Models.Attachment>(i => this.ViewModel.OpenAttachment(attachment));
                    var removeCommand = new Command<Models.Attachment>(i => this.CustomToolItem.RemoveAttachment(attachment));

                    // Each attachment adds one auto-height row, and its index is the new row count
                    // minus one; for example, the third attachment goes into row 2. The columns
                    // are 0 for the file icon, 1 for the details and 2 for the remove button.
                    this.attachmentList.RowDefinitions.Add(new RowDefinition { Height = Xamarin.Forms.GridLength.Auto });
                    int row = this.attachmentList.RowDefinitions.Count - 1;

                    var fileImageButton = new Telbera.Common.Controls.ImageButton
                    {
                        Source = CommonOperations.GetImageFile(attachment.FileName),
                        Command = openCommand,
                        CommandParameter = attachment,
                        HeightRequest = 24d,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Padding = new Thickness(10d)
                    };
                    // On Android the icon also gets a width of 24, making it square. Other
                    // platforms keep only the 24 height set above.
                    if (Device.RuntimePlatform == "Android")
                    {
                        fileImageButton.HeightRequest = 24d;
                        fileImageButton.WidthRequest = 24d;
                    }

                    var fileNameLabel = new Label { Text = attachment.FileName, LineBreakMode = LineBreakMode.MiddleTruncation };
                    // The second line shows the size text from ToFileSize, then the content type
                    // in parentheses, for example "<size> (application/pdf)". Tail truncation
                    // keeps it to one line.
                    var fileInfoLabel = new Label
                    {
                        Text = string.Concat(Telbera.Common.Extensions.Functions.ToFileSize(attachment.ContentLength), " (", attachment.ContentType, ")"),
                        FontSize = Telbera.Common.Extensions.Functions.MicroOrSmallFontSize,
                        LineBreakMode = LineBreakMode.TailTruncation
                    };

                    var fileDetails = new StackLayout { Orientation = StackOrientation.Vertical, VerticalOptions = LayoutOptions.CenterAndExpand, Spacing = 0d };
                    fileDetails.Children.Add(fileNameLabel);
                    fileDetails.Children.Add(fileInfoLabel);
                    // Tapping the name and details opens the file with the same command as the
                    // icon, so the whole middle column can be tapped.
                    fileDetails.GestureRecognizers.Add(new TapGestureRecognizer { Command = openCommand, CommandParameter = attachment });

                    var removeButton = new Telbera.Common.Controls.ImageButton
                    {
                        Source = removeImage,
                        Command = removeCommand,
                        CommandParameter = attachment,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Padding = new Thickness(10d),
                        HeightRequest = 18d,
                        WidthRequest = 18d
                    };

                    // The three views take columns 0, 1 and 2 of the row just added.
                    this.attachmentList.Children.Add(fileImageButton, 0, row);
                    this.attachmentList.Children.Add(fileDetails, 1, row);
                    this.attachmentList.Children.Add(removeButton, 2, row);
                }
            }
        }

        /// <summary>
        /// The AttachmentButton_PropertyChanged.
        /// </summary>
        private void AttachmentButton_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Same enabled and disabled colour swap as the mail button, here for the attachment
            // button.
            if (!((ThemeButton)sender).IsEnabled)
            {
                this.attachmentButton.TextColor = this.disableButtonTextColor;
                this.attachmentButton.BackgroundColor = this.disableButtonBgColour;
                return;
            }

            this.attachmentButton.TextColor = this.ButtonTextColor;
            this.attachmentButton.BackgroundColor = this.ButtonBgColor;
        }

        /// <summary>
        /// The ChooseRiskElementControlCommand_ButtonClickedAsync.
        /// </summary>
        private void ChooseRiskElementControlCommand_ButtonClickedAsync()
        {
            // CompareExchange sets the flag to 1 only while it is 0 and returns the old value. A
            // second tap while the flag is 1 gets 1 back and does nothing. The button stays
            // disabled while ChooseRiskCategoryItem runs; then it is enabled again and the flag is
            // reset to 0, so the next tap works.
            if (Interlocked.CompareExchange(ref this.isRiskElementControlButtonClicked, 1, 0) == 0)
            {
                this.riskElementControlButton.IsEnabled = false;
                this.ViewModel.ChooseRiskCategoryItem(null, this);
                this.riskElementControlButton.IsEnabled = true;
                this.isRiskElementControlButtonClicked = 0;
            }
        }
    }
}
