/*
 * Part of a StackLayout-based tool control that connects search, file, radio, switch and
 * attachment inputs to the view model. Focus handlers copy the item's IsFocus flag onto the
 * matching entry and scroll the enclosing ScrollView so the focused input sits at the top. A
 * focused search box opens a modal search page whose queries call the view model and then filter
 * PickerItems. A picked entry is written into ToolValue, and ToolValue changes refresh the shown
 * text and the circle colour. The file button uses an interlocked flag so only one context menu
 * opens at a time.
 */
using Telbera.Common;
using Telbera.Common.Controls;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using AutoCompleteView2 = Telbera.MobileAction.Controls.AutoCompleteView;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Controls
{
    public partial class CustomTool : StackLayout
    {
        /// <summary>
        /// 0 means idle and 1 means a context menu is open. It is set by CompareExchange and
        /// cleared only after the awaited menu call returns.
        /// </summary>
        int isFileButtonClicked = 0;
        public async void OnFileButtonClicked()
        {
            // CompareExchange writes 1 only when the flag is 0 and returns the old value. A second
            // tap while the menu is open reads 1 and is ignored.
            if (Interlocked.CompareExchange(ref isFileButtonClicked, 1, 0) == 0)
            {
                fileButton.IsEnabled = false;

                await this.ViewModel.ShowContextMenuForDocBox(this.ViewModel.AppBase.Results, this.fileButtonTool.ContextMenuPage, this.listItem, this.resultNumber);
                // Once the menu closes, the tool item is enabled again before the button and the
                // flag are reset.
                this.CustomToolItem.IsEnable = true;

                fileButton.IsEnabled = true;
                isFileButtonClicked = 0;
            }
        }

        AutoCompleteView2 autoComplete;
        private void BindingComboBoxLoader()
        {
            // Hands the search entry and the autocomplete view to the view model, which does the
            // binding.
            this.ViewModel.AutoCompleteCommand(this.searchBox, autoComplete);
        }
        private async void OnSearchFoucus(object sender, FocusEventArgs args)
        {
            // The scroll target is the parent of the page's main content. If that parent is not a
            // ScrollView, the `as` cast gives null and nothing scrolls.
            var page = ((Element)this.ViewModel.Page.MainContent).Parent as ScrollView;
            if (page != null)
            {
                await page.ScrollToAsync((Element)this.autoComplete, ScrollToPosition.Start, false);
            }
        }

        Xamarin.Forms.Entry entrySearch;
        private void EntrySearch_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only IsFocus changes matter here. True focuses the entry, and any other value
            // unfocuses it.
            if (args.PropertyName == "IsFocus")
            {
                if (this.CustomToolItem.IsFocus)
                {
                    entrySearch.Focus();
                    return;
                }
                entrySearch.Unfocus();
            }
        }
        private async void OnEntrySearchFocus(object sender, FocusEventArgs args)
        {
            var page = ((Element)this.ViewModel.Page.MainContent).Parent as ScrollView;
            if (page != null)
            {
                await page.ScrollToAsync((Element)this.entrySearch, ScrollToPosition.Start, false);
            }
        }

        /// <summary>
        /// isDeviceAndroid picks the platform branch in the search-box handlers. selectedValue
        /// keeps the shown text while the search page is open.
        /// </summary>
        bool isDeviceAndroid;
        string selectedValue;
        Telbera.Common.Controls.IEntry searchBox2Tool;
        AddoSearchBox2Tool filterBox;
        TextAlignment textAlign;

        private void SearchBox2Tool_ToolItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsFocus")
            {
                if (this.CustomToolItem.IsFocus)
                {
                    searchBox2Tool.Focus();
                    return;
                }
                searchBox2Tool.Unfocus();
            }
        }

        private void UpdateSearchBox2Tool()
        {
            // ToolValue holds a picker Value, and the text shows the matching Key. For example,
            // with PickerItems {"Alpha": "1"} and ToolValue "1", the text comes from "Alpha",
            // trimmed with a "..." suffix.
            this.searchBox2Tool.Text = !string.IsNullOrEmpty(this.CustomToolItem.ToolValue)
                ? this.CustomToolItem.TrimByMaxLength(this.CustomToolItem.PickerItems.Where(i => i.Value == this.CustomToolItem.ToolValue).Select(i => i.Key).FirstOrDefault(), "...")
                : string.Empty;

            // When the lookup leaves the text empty and the filter box accepts any value, the raw
            // ToolValue is shown instead. This lets values that are not in PickerItems still
            // appear.
            if (string.IsNullOrEmpty(this.searchBox2Tool.Text) && this.filterBox.AcceptAnyValue)
            {
                this.searchBox2Tool.Text = this.CustomToolItem.ToolValue ?? string.Empty;
            }
        }

        private void SearchBox2Tool_ToolValueChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "ToolValue")
            {
                this.UpdateSearchBox2Tool();

                // A blank or whitespace ToolValue passes true to SetCircleColor, and any other
                // value passes false. All other arguments are the same.
                if (string.IsNullOrWhiteSpace(this.CustomToolItem.ToolValue))
                {
                    this.ViewModel.SetCircleColor(this.CustomToolItem, this.filterBox.RelatedTool, this.filterBox.PDFCircleToolId, this.filterBox.RiskCategoryType, true, this.filterBox.GreenRange, this.filterBox.YellowRange);
                    return;
                }
                this.ViewModel.SetCircleColor(this.CustomToolItem, this.filterBox.RelatedTool, this.filterBox.PDFCircleToolId, this.filterBox.RiskCategoryType, false, this.filterBox.GreenRange, this.filterBox.YellowRange);
            }
        }

        private async void ToolItem_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "ToolValue")
            {
                // Clears the current value and the picker list, and resets the bound result tools.
                // The options are then reloaded, with the action request awaited before the loader
                // runs.
                this.CustomToolItem.ToolValue = string.Empty;

                this.CustomToolItem.PickerItems.Clear();
                this.ViewModel.SetPickerBindingValue(this.filterBox.SearchResultBindingTools, null);

                var actionRequest = await this.ViewModel.GetActionRequest();
                await this.ViewModel.SetComboBoxLoader(this, this.filterBox, actionRequest);
            }
        }

        private void ResetSearchBox2Tool()
        {
            this.CustomToolItem.ToolValue = string.Empty;

            // Only non-Android devices also clear the focus flag and restore the placeholder. The
            // placeholder is the translated tool title, or the default picker text when the title
            // is empty.
            if (!this.isDeviceAndroid)
            {
                this.searchBox2Tool.SetFocus = false;
                this.searchBox2Tool.Placeholder = !string.IsNullOrEmpty(this.filterBox.ToolTitle) ? QuickAccess.GetTranslatedText(this.filterBox.ToolTitle) : Properties.Resources.PickerDefault;
                this.searchBox2Tool.PlaceholderColor = Code.Application.Instance.CurrentReources.PlaceholderTextColor;
            }

            this.ViewModel.SetPickerBindingValue(this.filterBox.SearchResultBindingTools, null);
        }

        private AutoCompleteItem GetAutoCompleteItem(KeyValuePair<string, string> i)
        {
            // The dictionary maps Value to Key, the reverse of PickerItems. This way
            // SelectedObject.Keys.FirstOrDefault() in the search command gives the picker value
            // that ToolValue stores.
            return new AutoCompleteItem(new Dictionary<string, string> { { i.Value, i.Key } }, this.CustomToolItem.FontSize, this.textAlign);
        }

        private async void BindingSearchBox2Loader(object sender, FocusEventArgs args)
        {
            // On non-Android devices the shown text is saved and the text and placeholder are
            // blanked while the page is open. On Android the entry is unfocused before scrolling
            // instead.
            if (!this.isDeviceAndroid)
            {
                this.selectedValue = this.searchBox2Tool.Text;
                this.searchBox2Tool.Text = string.Empty;
                this.searchBox2Tool.Placeholder = string.Empty;

                var page = ((Element)this.ViewModel.Page.MainContent).Parent as ScrollView;
                if (page != null)
                {
                    await page.ScrollToAsync((Element)(this.searchBox2Tool as InputView), ScrollToPosition.Start, false);
                }
            }
            else
            {
                var page = ((Element)this.ViewModel.Page.MainContent).Parent as ScrollView;
                if (page != null)
                {
                    this.searchBox2Tool.Unfocus();
                    await page.ScrollToAsync((Element)(this.searchBox2Tool as InputView), ScrollToPosition.Start, false);
                }
            }

            var searchPage = new SearchPage() { Title = QuickAccess.GetTranslatedText(this.filterBox.ToolTitle) };
            searchPage.SearchViewControl.ItemHeight = this.filterBox.ItemHeight;
            searchPage.SearchViewControl.ResultNotFoundMsg = this.filterBox.CustomMessageFilter;

            searchPage.SearchViewControl.ShowFilterMessage = this.filterBox.ShowFilterMessage;

            searchPage.Command = new Command(() =>
            {
                var selectedItem = searchPage.SelectedObject;

                // Closing with no selection leaves ToolValue unchanged and skips SetTool.
                if (selectedItem != null)
                {
                    this.CustomToolItem.ToolValue = selectedItem.Keys.FirstOrDefault();

                    // 이후 처리를 위해 Command 실행
                    this.ViewModel.SetTool(this);
                }
            });

            searchPage.SearchViewControl.DataRequested += (s, e) =>
            {
                // Each query runs on the thread pool. GetSearchResults is awaited first so
                // PickerItems is filled before it is read.
                e.Result = Task.Run(async () =>
                {
                    await this.ViewModel.GetSearchResults(e.Text, this.filterBox, this);

                    IEnumerable<KeyValuePair<string, string>> query = this.CustomToolItem.PickerItems.AsEnumerable();

                    // Empty text returns every item. Otherwise the match is a case-insensitive
                    // substring of the Key, so "al" matches both "Alpha" and "Total".
                    if (!String.IsNullOrEmpty(e.Text))
                        query = query.Where(i => i.Key.IndexOf(e.Text, StringComparison.OrdinalIgnoreCase) > -1);

                    return new List<AutoCompleteItem>(query.Select(i => this.GetAutoCompleteItem(i)));
                });
            };

            searchPage.SearchViewControl.Text = String.Empty;

            await NavigationManager.Instance.OpenModalPage(searchPage);

            // On non-Android devices, 500 ms after the modal call returns, the translated title
            // comes back as the placeholder and the saved text is written back.
            if (!isDeviceAndroid)
            {
                await Task.Delay(500);
                this.searchBox2Tool.Placeholder = QuickAccess.GetTranslatedText(this.filterBox.ToolTitle);
                this.searchBox2Tool.Text = this.selectedValue;
            }
        }

        public void OnRadioButtonCheckedChanged(object sender1, PropertyChangedEventArgs args1)
        {
            if (args1.PropertyName == "IsChecked")
            {
                // The sender is cast with `as`. Only a change to checked stores the value and runs
                // the action for the ActionType status list, so unchecking does nothing.
                var radioButton = (sender1 as Telbera.Common.Controls.RadioButton);

                if (radioButton.IsChecked)
                {
                    this.CustomToolItem.ToolValue = radioButton.Value;
                    this.ViewModel.TakeRadioButtonAction(QuickAccess.GetRadioButtonStatusList(this.radioButtons.ActionType), radioButton.Value);
                }
            }
        }

        Telbera.Common.Controls.SwitchButton switchQuestion;
        private void SwitchQuestion_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "SwitchText")
            {
                // The text and value are copied onto the item before RiskQuestionCommand runs, so
                // the command sees the new switch state together with SelectedYesNo.
                this.CustomToolItem.ToolValue = switchQuestion.SwitchText;
                this.CustomToolItem.SwitchValue = switchQuestion.SwitchValue;
                this.ViewModel.RiskQuestionCommand(this, this.riskQuestion, this.CustomToolItem.SelectedYesNo);
            }
        }

        private void OpenAttachment(Telbera.MobileAction.Models.Attachment item)
        {
            // Opening an attachment is left entirely to the view model.
            this.ViewModel.OpenAttachment(item);
        }

        private void RemoveAttachment(Telbera.MobileAction.Models.Attachment item)
        {
            // Removal goes through the tool item, which owns the attachment list.
            this.CustomToolItem.RemoveAttachment(item);
        }
    }
}
