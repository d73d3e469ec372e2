/*
 * Event handlers for one custom form tool, each driving a different kind of input. Number and date
 * values are read through prompts from the view model, normalised, and written back to the bound
 * CustomToolItem and the visible control. Focus and tap handlers scroll the enclosing ScrollView
 * so the touched control is on screen. Submit, tap-image and upload buttons use Interlocked flags
 * so only one action runs at a time. Property-change handlers rebuild the risk-control list,
 * restyle themed buttons when they are enabled or disabled, and refresh QR-code bindings when a
 * scanned value changes.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Telbera.Common.Code;
using Telbera.MobileAction.Controls.CustomControls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Controls
{
    public partial class CustomTool : StackLayout
    {
        /// <summary>
        /// Reacts only to the "IsFocus" property: when CustomToolItem gains focus it opens the
        /// number prompt, and when it loses focus it takes keyboard focus away from numberBox so
        /// the control matches the model.
        /// </summary>
        private async void NumberBox_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsFocus")
            {
                if (this.CustomToolItem.IsFocus)
                {
                    // A cancelled prompt (Ok false) leaves both the displayed number and ToolValue
                    // unchanged.
                    var promptResult = await this.ViewModel.GetNumberValue(numberBoxTool);
                    if (promptResult.Ok)
                    {
                        // Blank input clears the stored value, so ToolValue becomes null rather
                        // than an empty string.
                        var resultText = promptResult.Text;
                        
                        // Convert empty string to null
                        if (string.IsNullOrWhiteSpace(resultText))
                            { resultText = null; }
                        
                        // Starts at 0, so when the result is blank the control shows 0 while
                        // ToolValue stays null.
                        double value = 0;
                        // Text is parsed with the current culture and rewritten from the parsed
                        // double, so "12.50" is stored as "12.5". Text that fails to parse leaves
                        // value at 0, and it is stored as "0".
                        if (!string.IsNullOrWhiteSpace(resultText))
                            { double.TryParse(resultText, out value); resultText = value.ToString(); numberBoxTool.DisplayNumber = value;}
                        numberBoxTool.DisplayNumber = value;
                        // ToolValue holds the normalised text, not the raw prompt text, so later
                        // readers see the same form the control displays.
                        this.CustomToolItem.ToolValue = resultText;
                    }
                }
                else
                {
                    // Focus was removed in the model, so the on-screen box is unfocused to match.
                    numberBox.Unfocus();
                }
            }
        }

        /// <summary>
        /// Only scrolls when the page's main content sits directly inside a ScrollView. Any other
        /// layout makes this a no-op.
        /// </summary>
        private async void NumberBox_Focused(object sender, EventArgs e)
        {
            // The `as` cast returns null instead of throwing when the parent is some other
            // container.
            var scrollView = ViewModel.Page.MainContent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(element: this.numberBox,
                    position: ScrollToPosition.MakeVisible, animated: false);
            }
        }

        /// <summary>
        /// Tapping opens the same prompt and applies the same normalisation as the focus path in
        /// NumberBox_PropertyChanged. Both paths must stay in step so the stored value looks the
        /// same whichever way it was entered.
        /// </summary>
        private async void NumberBox_OnTapped(object sender, EventArgs e)
        {
            var promptResult = await this.ViewModel.GetNumberValue(numberBoxTool);
            if (promptResult.Ok)
            {
                var resultText = promptResult.Text;

                // Convert empty string to null
                if (string.IsNullOrWhiteSpace(resultText))
                    { resultText = null; }

                // Blank result: the display shows 0 and ToolValue is set to null. Unparsable text:
                // both become 0 and "0".
                double value = 0;
                if (!string.IsNullOrWhiteSpace(resultText))
                    { double.TryParse(resultText, out value); resultText = value.ToString(); numberBoxTool.DisplayNumber = value;}
                numberBoxTool.DisplayNumber = value;
                this.CustomToolItem.ToolValue = resultText;
            }
        }

        /// <summary>
        /// Brings the date picker into view without animation when it gains focus.
        /// </summary>
        private async void DatePicker_Focused(object sender, EventArgs e)
        {
            var scrollView = ViewModel.Page.MainContent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(element: this.datePicker,
                    position: ScrollToPosition.MakeVisible, animated: false);
            }
        }

        /// <summary>
        /// Uses a text box and a prompt in place of a native picker. The current text seeds the
        /// prompt, and the chosen date is written back to both the model and the box.
        /// </summary>
        private async void DatePickerTest_OnTapped(object sender, EventArgs e)
        {
            DateTime date;
            // Seeds the prompt with the box's date if it parses, re-formatted by LocaleService.
            // Blank or unparsable text falls back to today, so the prompt always opens on a valid
            // date.
            string dateText = !string.IsNullOrWhiteSpace(datePickerTest.Text)
                ? (DateTime.TryParse(datePickerTest.Text, out date)
                    ? LocaleService.ToDateString(date)
                    : LocaleService.ToDateString(DateTime.Today))
                : LocaleService.ToDateString(DateTime.Today);

            // dtProp.ToolTitle is passed along with the seed text; it is presumably shown as the
            // prompt's title. Cancelling leaves DateValue and the text untouched.
            var promptResult = await this.ViewModel.GetDateForTest(dateText, dtProp.ToolTitle);
            if (promptResult.Ok)
            {
                var resultText = promptResult.Text;

                // Convert empty string to null
                if (string.IsNullOrWhiteSpace(resultText))
                    { resultText = null; }

                // The box shows the prompt's text exactly as returned, while DateValue holds the
                // parsed DateTime.
                if (!string.IsNullOrWhiteSpace(resultText) && DateTime.TryParse(resultText, out date))
                {
                    this.CustomToolItem.DateToolSet.DateValue = date;
                    datePickerTest.Text = resultText;
                }
                else
                {
                    // Blank or unparsable input clears the date. DateValue becomes null and the
                    // box empties, so the two never disagree.
                    this.CustomToolItem.DateToolSet.DateValue = null;
                    datePickerTest.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// The cast to InputView gives ScrollToAsync an Element whatever concrete type entry is
        /// declared as.
        /// </summary>
        private async void Entry_Focused(object sender, EventArgs e)
        {
            var scrollView = ViewModel.Page.MainContent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(element: this.entry as InputView,
                    position: ScrollToPosition.MakeVisible, animated: false);
            }
        }

        /// <summary>
        /// Same scroll-into-view behaviour as the other focus handlers, applied to the email
        /// recipient entry.
        /// </summary>
        private async void EmailToEntry_Focused(object sender, EventArgs e)
        {
            var scrollView = ViewModel.Page.MainContent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(element: this.emailToEntry,
                    position: ScrollToPosition.MakeVisible, animated: false);
            }
        }

        /// <summary>
        /// Runs the button's action through the view model, then re-formats the tools for this list
        /// item and result number.
        /// </summary>
        private async void SubmitButton_OnClicked(object sender, EventArgs e)
        {
            // Atomically sets isSubmitButtonClicked from 0 to 1. A second tap that arrives while
            // the command is still awaited sees 1 and is ignored.
            if (Interlocked.CompareExchange(ref isSubmitButtonClicked, 1, 0) == 0)
            {
                // Disables the tool while the action runs, which gives visible feedback on top of
                // the flag guard.
                this.CustomToolItem.IsEnable = false;
                await this.ViewModel.ButtonCommand(this.CustomToolItem.ToolId, button.ActionPage, listItem, resultNumber, this.ColumnParameters, true);
                this.CustomToolItem.IsEnable = true;
                // Runs only after ButtonCommand completes, so formats are recalculated from the
                // state the command left behind.
                this.ViewModel.ChangeToolFormats(false, listItem, resultNumber);
                // Resetting the flag last re-arms the button only once the whole sequence has
                // finished.
                isSubmitButtonClicked = 0;
            }
        }

        /// <summary>
        /// Same guarded sequence as SubmitButton_OnClicked, but it takes its target from
        /// tapImageButton.ActionPage and uses its own flag, so the two buttons do not block each
        /// other.
        /// </summary>
        private async void TapImageButton_OnTapped(object sender, EventArgs e)
        {
            if (Interlocked.CompareExchange(ref isTapButtonClicked, 1, 0) == 0)
            {
                this.CustomToolItem.IsEnable = false;
                await this.ViewModel.ButtonCommand(this.CustomToolItem.ToolId, tapImageButton.ActionPage, listItem, resultNumber, this.ColumnParameters, true);
                this.CustomToolItem.IsEnable = true;
                this.ViewModel.ChangeToolFormats(false, listItem, resultNumber);
                isTapButtonClicked = 0;
            }
        }

        /// <summary>
        /// Rebuilds the risk-control list view from CustomToolItem.SelectedRiskControls whenever
        /// that property is raised. It re-renders the whole list each time instead of updating it
        /// item by item.
        /// </summary>
        private void RiskElementControlList_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "SelectedRiskControls")
            {
                // Clearing first keeps the view in step with the collection. Without it, each
                // change would append duplicates.
                this.riskElementControlList.Children.Clear();
                // One instance of each command is shared by all rows; the CommandParameter tells
                // them apart, so handlers receive the RiskCategoryItem that was tapped or removed.
                Command<RiskCategoryItem> goTapCommand = new(RiskCategoryGoTap);
                Command<RiskCategoryItem> removeCommand = new(RiskCategoryRemove);
                // Each item adds two children, a row and a separator, so three selected items
                // produce six children. An empty selection leaves the list empty.
                foreach (var item in this.CustomToolItem.SelectedRiskControls)
                {
                    ThemeLabel tagLbl = new()
                    {
                        FontAttributes = FontAttributes.Bold,
                        Text = item.Text,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    ThemeLabel issueTagLbl = new()
                    {
                        FontAttributes = FontAttributes.Bold,
                        Text = Properties.Resources.RiskCategory,
                        HorizontalOptions = LayoutOptions.Start,
                    };
                    ThemeLabel nameLbl = new()
                    {
                        Text = item.Value,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    // Row layout: the item's Text on top in bold, with a bold RiskCategory caption
                    // and the item's Value beside it. The row's background comes from the item's
                    // BgColor.
                    CustomListItem customListItem = new()
                    {
                        Command = goTapCommand,
                        CommandParameter = item,
                        RemoveCommand = removeCommand,
                        RemoveCommandParameter = item,
                        CustomContent =
                            new StackLayout()
                            {
                                Orientation = StackOrientation.Vertical,
                                Spacing = 0,
                                Children =
                                {
                                    tagLbl,
                                    new StackLayout
                                    {
                                        Orientation = StackOrientation.Horizontal,
                                        Children =
                                        {
                                            issueTagLbl,
                                            nameLbl,
                                        }
                                    }
                                }
                            },
                        BackgroundColor = item.BgColor
                    };
                    // A separator line follows every row, including the last one.
                    CustomLine customLine = new();
                    this.riskElementControlList.Children.Add(customListItem);
                    this.riskElementControlList.Children.Add(customLine);
                }
            }
        }

        /// <summary>
        /// Restyles the risk-control button on any property change, not just IsEnabled. It reads
        /// the current IsEnabled state and applies the disabled colours or the normal theme
        /// colours.
        /// </summary>
        private void RiskElementControlButton_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The sender is cast directly to ThemeButton, so this handler expects to be attached
            // only to themed buttons.
            if (!((ThemeButton)sender).IsEnabled)
            {
                this.riskElementControlButton.TextColor = disableButtonTextColor;
                this.riskElementControlButton.BackgroundColor = disableButtonBgColour;
            }
            else
            {
                this.riskElementControlButton.TextColor = ButtonTextColor;
                this.riskElementControlButton.BackgroundColor = ButtonBgColor;
            }
        }
        /// <summary>
        /// Scrolls the risk-control button into view with animation when the add button is tapped.
        /// </summary>
        private async void RiskCategoryAddButton_Tapped(object sender, EventArgs e)
        {
            var scrollView = ViewModel.Page.MainContent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(element: this.riskElementControlButton,
                    position: ScrollToPosition.MakeVisible, animated: true);
            }
        }
        /// <summary>
        /// Same enabled/disabled recolouring as the risk-control button, applied to scannerButton.
        /// </summary>
        private void ThemeScannerButton_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (!((ThemeButton)sender).IsEnabled)
            {
                this.scannerButton.TextColor = disableButtonTextColor;
                this.scannerButton.BackgroundColor = disableButtonBgColour;
            }
            else
            {
                this.scannerButton.TextColor = ButtonTextColor;
                this.scannerButton.BackgroundColor = ButtonBgColor;
            }
        }

        /// <summary>
        /// Reacts to ToolValue changes on the scanner tool; other property changes are ignored.
        /// </summary>
        private void ScannerTool_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Passes the item and the scanner's QrCodeBindingTools to the view model, so scanned
            // values flow into the tools they are bound to.
            if (args.PropertyName == "ToolValue")
            {
                // Binding the qrcode for each item in CustomToolItem
                this.ViewModel.GetQrCodeBindingTools(this.CustomToolItem, this.scannerTool.QrCodeBindingTools);
            }
        }
        /// <summary>
        /// Animated scroll that keeps the scanner button visible after it is tapped.
        /// </summary>
        private async void ScannerButton_Tapped(object sender, EventArgs e)
        {
            var scrollView = ViewModel.Page.MainContent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(element: this.scannerButton,
                    position: ScrollToPosition.MakeVisible, animated: true);
            }
        }

        /// <summary>
        /// Same recolouring rule for the PDF button: disabled colours when IsEnabled is false,
        /// theme colours otherwise.
        /// </summary>
        private void ThemePdfButton_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (!((ThemeButton)sender).IsEnabled)
            {
                this.pdfButton.TextColor = disableButtonTextColor;
                this.pdfButton.BackgroundColor = disableButtonBgColour;
            }
            else
            {
                this.pdfButton.TextColor = ButtonTextColor;
                this.pdfButton.BackgroundColor = ButtonBgColor;
            }
        }

        /// <summary>
        /// Animated scroll bringing the PDF button into view on tap.
        /// </summary>
        private async void PdfButton_Tapped(object sender, EventArgs e)
        {
            var scrollView = ViewModel.Page.MainContent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(element: this.pdfButton,
                    position: ScrollToPosition.MakeVisible, animated: true);
            }
        }

        /// <summary>
        /// Same recolouring rule for the file-download button.
        /// </summary>
        private void ThemeFileDownloadButton_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (!((ThemeButton)sender).IsEnabled)
            {
                this.fileDownloadButton.TextColor = disableButtonTextColor;
                this.fileDownloadButton.BackgroundColor = disableButtonBgColour;
            }
            else
            {
                this.fileDownloadButton.TextColor = ButtonTextColor;
                this.fileDownloadButton.BackgroundColor = ButtonBgColor;
            }
        }
        /// <summary>
        /// Animated scroll bringing the file-download button into view on tap.
        /// </summary>
        private async void FileDownloadButton_Tapped(object sender, EventArgs e)
        {
            var scrollView = ViewModel.Page.MainContent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(element: this.fileDownloadButton,
                    position: ScrollToPosition.MakeVisible, animated: true);
            }
        }

        /// <summary>
        /// Same recolouring rule for the file-upload button.
        /// </summary>
        private void ThemeFileUploadButton_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (!((ThemeButton)sender).IsEnabled)
            {
                this.fileUploadButton.TextColor = disableButtonTextColor;
                this.fileUploadButton.BackgroundColor = disableButtonBgColour;
            }
            else
            {
                this.fileUploadButton.TextColor = ButtonTextColor;
                this.fileUploadButton.BackgroundColor = ButtonBgColor;
            }
        }

        /// <summary>
        /// Animated scroll bringing the file-upload button into view on tap.
        /// </summary>
        private async void FileUploadButton_Tapped(object sender, EventArgs e)
        {
            var scrollView = ViewModel.Page.MainContent.Parent as ScrollView;
            if (scrollView != null)
            {
                await scrollView.ScrollToAsync(element: this.fileUploadButton,
                    position: ScrollToPosition.MakeVisible, animated: true);
            }
        }

        /// <summary>
        /// Starts a file upload for this tool through the view model, guarded by its own
        /// isFileUploadButtonClicked flag.
        /// </summary>
        private void FileUploadButton_OnClicked(object sender, EventArgs e)
        {
            // The compare-exchange lets only one caller through while the flag is 1; any other
            // click at that moment falls to the empty else branch.
            if (Interlocked.CompareExchange(ref isFileUploadButtonClicked, 1, 0) == 0)
            {
                this.CustomToolItem.IsEnable = false;

                // The tool is disabled before this call. Nothing in this handler turns IsEnable
                // back on, so that is left to code outside it.
                this.ViewModel.UploadFile(this.CustomToolItem, fileUploadTool);
                isFileUploadButtonClicked = 0;
            }
            else
            {
                // Button already clicked. Do nothing.
            }
        }

    }
}
