/*
 * Builds the individual tool views for a CustomTool layout and handles their taps and value
 * changes. Each Create method casts the item's Tool to one concrete tool type and derives the
 * view's image sources and style classes from its icon name and style. Most of them then set
 * IsEnable from the item's DataType and call ViewModel.ChangeToolFormats with the shared listItem
 * and resultNumber. The tap handlers share one pattern: an Interlocked flag field for each kind of
 * tool lets only one tap through at a time, the view-model call is awaited, and the flag is set
 * back to 0. The combobox handler reloads the picker's items through the view model whenever the
 * filter picker's ToolValue changes.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Common.Controls;
using Telbera.MobileAction.Class;
using Telbera.MobileAction.ViewModels;
using Markdig;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// Class containing a custom tool
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomTool : StackLayout
    {
        /// <summary>
        /// Variable for custom combobox tool
        /// </summary>
        private PickerLoader picker = null;

        /// <summary>
        /// Event subscriber for combobox item change value
        /// </summary>
        /// <param name="sender"> Sender object of the event </param>
        /// <param name="args"> Argument object of the event </param>
        private async void FilterComboBox_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // nameof is resolved at compile time, so this compares against the literal property
            // name and does not read the picker field. Changes to any other property are ignored.
            if (args.PropertyName == nameof(picker.ToolValue))
            {
                // The selection is dropped before both lists are emptied. This way no key from the
                // previous filter value stays in the model list or in the visible picker.
                this.CustomToolItem.RemovePickerSelectedItem(this.dataPicker);
                this.CustomToolItem.PickerItems.Clear();
                this.dataPicker.Items.Clear();

                // A fresh request with status New is built for every change, and the filter
                // picker's DbOption is copied onto it. The reload therefore queries with the
                // picker's database option, not the tool's own.
                var actionRequest = await this.ViewModel.GetActionRequest(AdoEnumBase.AdoActionRequestStatus.New, false, 0, false);
                actionRequest.DbOption = this.picker.DbOption;
                // The returned value is discarded. The block below reads
                // CustomToolItem.PickerItems after this await, so it sees whatever the loader left
                // there.
                _ = await this.ViewModel.SetComboBoxLoader(this, this.picker, actionRequest);

                // Items reach the visible picker only when ComboOnLoad equals "true" in any letter
                // case, such as "TRUE" or "True". Any other value, like "1" or "yes", leaves the
                // picker empty even though PickerItems was reloaded.
                if (this.CustomToolItem.PickerItems != null && this.CustomToolItem.ComboOnLoad.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (var item in this.CustomToolItem.PickerItems)
                    {
                        // Entries with a null or empty Key are skipped, so the picker gets no
                        // blank rows. Keys that appear more than once are added each time.
                        if (!string.IsNullOrEmpty(item.Key))
                        {
                            this.dataPicker.Items.Add(item.Key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls the data picker into view
        /// </summary>
        /// <param name="sender"> Sender object of the event </param>
        /// <param name="args"> Argument object of the event </param>
        private async void DataPicker_Focused(object sender, EventArgs args)
        {
            // Scrolling happens only when the page's main content sits directly inside a
            // ScrollView, and otherwise focus changes nothing. Passing false for animation makes
            // the view jump straight to the picker.
            if (this.ViewModel.Page.MainContent.Parent is ScrollView scrollView)
            {
                await scrollView.ScrollToAsync(this.dataPicker, ScrollToPosition.MakeVisible, false);
            }
        }

        /// <summary>
        /// Sets up an image for a custom image tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateImageTool(CustomToolItem customToolItem)
        {
            // This is a direct cast, so it throws InvalidCastException unless the item's Tool
            // really is an ImageTool. Callers must pick this method by tool type.
            var imageButtonTool = (ImageTool)customToolItem.Tool;
            // All three image names come from one icon name. For example "camera" gives
            // "camera-image", "camera-image-complete" and "camera-image-incomplete". The style
            // classes add the ImageStyle name after "short" and "image".
            var imageButton = new ImageButton
            {
                ActionPage = imageButtonTool.ActionPage,
                ToolId = imageButtonTool.LinkID,
                Source = imageButtonTool.IconNameWithFormat + "-image",
                ImageSrcComplete = imageButtonTool.IconNameWithFormat + "-image-complete",
                ImageSrcIncomplete = imageButtonTool.IconNameWithFormat + "-image-incomplete",
                ImageStyle = imageButtonTool.ImageStyle,
                StyleClass = new[] { "short", "image", imageButtonTool.ImageStyle.ToString() }
            };

            // The color is bound as a dynamic resource whose key is the complete-image name. It
            // therefore follows that resource entry and updates when the entry changes.
            imageButton.SetDynamicResource(ImageButton.ColorProperty, imageButton.ImageSrcComplete);

            // The item is enabled only when DataType matches the short-text constant, ignoring
            // case. Every other data type leaves the tool disabled.
            customToolItem.IsEnable = customToolItem.DataType.Equals(CommonStrings.StringShortText, StringComparison.OrdinalIgnoreCase);
            this.ViewModel.ChangeToolFormats(false, this.listItem, this.resultNumber);

            async void ImageBtn_Clicked(object obj, EventArgs eventArgs)
            {
                // CompareExchange swaps the flag from 0 to 1 and returns the old value in one
                // atomic step. Only the tap that saw 0 goes on, and taps made while ButtonCommand
                // is awaited see 1 and fall through.
                if (Interlocked.CompareExchange(ref this.isImageButtonClicked, 1, 0) == 0)
                {
                    // The whole item is disabled while the command runs and enabled again once the
                    // await completes.
                    this.CustomToolItem.IsEnable = false;

                    await this.ViewModel.ButtonCommand(this.CustomToolItem.ToolId, imageButton.ActionPage, listItem, resultNumber, this.ColumnParameters, true);

                    this.CustomToolItem.IsEnable = true;
                    // The flag is cleared last, after the item is enabled again, so the next tap
                    // cannot start before this one is fully done.
                    this.isImageButtonClicked = 0;
                }
            }
        }

        /// <summary>
        /// Sets up an attachment icon tool for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateAttachmentTool(CustomToolItem customToolItem)
        {
            // The attachment tool needs the Tool to be an AttachmentButtonTool, and the cast
            // throws for any other type.
            var attachmentButtonTool = (AttachmentButtonTool)customToolItem.Tool;
            var attachmentButton = new ImageButton
            {
                ToolId = attachmentButtonTool.LinkID,
                Source = attachmentButtonTool.IconNameWithFormat + "-image",
                ImageSrcComplete = attachmentButtonTool.IconNameWithFormat + "-image-complete",
                ImageSrcIncomplete = attachmentButtonTool.IconNameWithFormat + "-image-incomplete",
                ImageStyle = attachmentButtonTool.ImageStyle,
                StyleClass = new[] { "short", "image", attachmentButtonTool.ImageStyle.ToString() }
            };

            attachmentButton.SetDynamicResource(ImageButton.ColorProperty, attachmentButton.ImageSrcComplete);

            customToolItem.IsEnable = customToolItem.DataType.Equals(CommonStrings.StringShortText, StringComparison.OrdinalIgnoreCase);

            this.ViewModel.ChangeToolFormats(false, this.listItem, this.resultNumber);

            async void AttachmentBtn_Clicked(object obj, EventArgs eventArgs)
            {
                if (Interlocked.CompareExchange(ref this.isAttachmentButtonClicked, 1, 0) == 0)
                {
                    // Unlike the image tool, this disables only the button and not the
                    // CustomToolItem while attachments are shown.
                    attachmentButton.IsEnabled = false;

                    await this.ViewModel.ShowAttachments(this.CustomToolItem);

                    attachmentButton.IsEnabled = true;
                    this.isAttachmentButtonClicked = 0;
                }
            }
        }

        /// <summary>
        /// Sets up an file icon tool for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateFileTool(CustomToolItem customToolItem)
        {
            // The file tool casts to the same AttachmentButtonTool type as the attachment tool.
            // The two differ only in the click action, which lists documents to download for this
            // tool.
            var fileButtonTool = (AttachmentButtonTool)customToolItem.Tool;
            var fileButton = new ImageButton
            {
                ToolId = fileButtonTool.LinkID,
                Source = fileButtonTool.IconNameWithFormat + "-image",
                ImageSrcComplete = fileButtonTool.IconNameWithFormat + "-image-complete",
                ImageSrcIncomplete = fileButtonTool.IconNameWithFormat + "-image-incomplete",
                ImageStyle = fileButtonTool.ImageStyle,
                StyleClass = new[] { "short", "image", fileButtonTool.ImageStyle.ToString() }
            };

            fileButton.SetDynamicResource(ImageButton.ColorProperty, fileButton.ImageSrcComplete);
            customToolItem.IsEnable = customToolItem.DataType.Equals(CommonStrings.StringShortText, StringComparison.OrdinalIgnoreCase);

            this.ViewModel.ChangeToolFormats(false, this.listItem, this.resultNumber);

            async void FileBtn_Clicked(object obj, EventArgs eventArgs)
            {
                if (Interlocked.CompareExchange(ref this.isFileButtonClicked, 1, 0) == 0)
                {
                    // ConfigureAwait(true) resumes on the captured context, so the flag reset runs
                    // back on the UI thread. Nothing is disabled here, and only the flag blocks
                    // repeated taps during the download list.
                    await this.ViewModel.ShowDocumentsToDownload(fileButtonTool).ConfigureAwait(true);
                    this.isFileButtonClicked = 0;
                }
            }
        }

        /// <summary>
        /// Sets up a file download tool for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateFileDownloadTool(CustomToolItem customToolItem)
        {
            // No view is built for this kind of tool, only the download handler, which captures
            // the cast FileDownloadTool.
            var fileDownloadTool = (FileDownloadTool)customToolItem.Tool;

            async void FileDownloadBtn_Clicked(object obj, EventArgs eventArgs)
            {
                if (Interlocked.CompareExchange(ref this.isFileDownloadButtonClicked, 1, 0) == 0)
                {
                    // The item is disabled before the download starts, and the download receives
                    // both the tool and the item.
                    this.CustomToolItem.IsEnable = false;

                    await this.ViewModel.DownloadFile(fileDownloadTool, this.CustomToolItem);

                    this.isFileDownloadButtonClicked = 0;
                }
            }
        }

        /// <summary>
        /// Sets up an PDF icon tool for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreatePdfTool(CustomToolItem customToolItem)
        {
            // The cast throws unless Tool is a PdfButtonTool, and the button is set up like the
            // other image tools.
            var pdfButtonTool = (PdfButtonTool)customToolItem.Tool;
            var pdfButton = new ImageButton
            {
                ToolId = pdfButtonTool.LinkID,
                Source = pdfButtonTool.IconNameWithFormat + "-image",
                ImageSrcComplete = pdfButtonTool.IconNameWithFormat + "-image-complete",
                ImageSrcIncomplete = pdfButtonTool.IconNameWithFormat + "-image-incomplete",
                ImageStyle = pdfButtonTool.ImageStyle,
                StyleClass = new[] { "short", "image", pdfButtonTool.ImageStyle.ToString() }
            };

            pdfButton.SetDynamicResource(ImageButton.ColorProperty, pdfButton.ImageSrcComplete);

            customToolItem.IsEnable = customToolItem.DataType.Equals(CommonStrings.StringShortText, StringComparison.OrdinalIgnoreCase);
            this.ViewModel.ChangeToolFormats(false, this.listItem, this.resultNumber);

            async void PdfBtn_Clicked(object obj, EventArgs eventArgs)
            {
                if (Interlocked.CompareExchange(ref this.isPdfButtonClicked, 1, 0) == 0)
                {
                    this.CustomToolItem.IsEnable = false;

                    // CreateAttachment gets the PDF tool itself, and the item stays disabled until
                    // it finishes.
                    await this.ViewModel.CreateAttachment(pdfButtonTool);

                    this.CustomToolItem.IsEnable = true;
                    // ChangeToolFormats runs again after the await, so formatting is recomputed
                    // from whatever state CreateAttachment left.
                    this.ViewModel.ChangeToolFormats(false, this.listItem, this.resultNumber);
                    this.isPdfButtonClicked = 0;
                }
            }
        }

        /// <summary>
        /// Sets up an scanner icon tool for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateScannerTool(CustomToolItem customToolItem)
        {
            var scannerTool = (ScannerTool)customToolItem.Tool;
            // The scanner button's style classes leave out "short", which the other image buttons
            // include, so styles keyed on that class do not apply to it.
            var scannerButton = new ImageButton
            {
                ToolId = scannerTool.LinkID,
                Source = scannerTool.IconNameWithFormat + "-image",
                ImageSrcComplete = scannerTool.IconNameWithFormat + "-image-complete",
                ImageSrcIncomplete = scannerTool.IconNameWithFormat + "-image-incomplete",
                ImageStyle = scannerTool.ImageStyle,
                StyleClass = new[] { "image", scannerTool.ImageStyle.ToString() }
            };

            scannerButton.SetDynamicResource(ImageButton.ColorProperty, scannerButton.ImageSrcComplete);

            customToolItem.IsEnable = customToolItem.DataType.Equals(CommonStrings.StringShortText, StringComparison.OrdinalIgnoreCase);

            this.ViewModel.ChangeToolFormats(false, this.listItem, this.resultNumber);

            async void ScannerBtn_Clicked(object obj, EventArgs eventArgs)
            {
                if (Interlocked.CompareExchange(ref this.isScannerButtonClicked, 1, 0) == 0)
                {
                    scannerButton.IsEnabled = false;

                    // The QR window gets the item together with the tool's ActionStatus. The
                    // button stays disabled until the window call completes.
                    await this.ViewModel.ShowQrCodeWindow(this.CustomToolItem, scannerTool.ActionStatus);

                    scannerButton.IsEnabled = true;
                    this.isScannerButtonClicked = 0;
                }
            }
        }

        /// <summary>
        /// Sets up an folder icon tool with a context menu for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateFolderTool(CustomToolItem customToolItem)
        {
            var folderButtonTool = (FolderButtonTool)customToolItem.Tool;
            // EndAndExpand pushes the folder button to the end of the row, and Center aligns it
            // vertically.
            var folderButton = new ImageButton
            {
                ToolId = folderButtonTool.LinkID,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Source = folderButtonTool.IconNameWithFormat + "-image",
                ImageSrcComplete = folderButtonTool.IconNameWithFormat + "-image-complete",
                ImageSrcIncomplete = folderButtonTool.IconNameWithFormat + "-image-incomplete",
                ImageStyle = folderButtonTool.ImageStyle,
                StyleClass = new[] { "short", "image", folderButtonTool.ImageStyle.ToString() }
            };

            folderButton.SetDynamicResource(ImageButton.ColorProperty, folderButton.ImageSrcComplete);
            customToolItem.IsEnable = customToolItem.DataType.Equals(CommonStrings.StringShortText, StringComparison.OrdinalIgnoreCase);

            this.ViewModel.ChangeToolFormats(false, this.listItem, this.resultNumber);

            async void FolderBtn_Clicked(object obj, EventArgs eventArgs)
            {
                if (Interlocked.CompareExchange(ref this.isFolderButtonClicked, 1, 0) == 0)
                {
                    folderButton.IsEnabled = false;

                    // The context menu is built from the app's current Results, the tool's
                    // ContextMenuPage and this row's listItem and resultNumber.
                    await this.ViewModel.ShowContextMenuForDocBox(this.ViewModel.AppBase.Results, folderButtonTool.ContextMenuPage, this.listItem, this.resultNumber);

                    // After the menu call both the item and the button are enabled again.
                    this.CustomToolItem.IsEnable = true;
                    folderButton.IsEnabled = true;
                    this.isFolderButtonClicked = 0;
                }
            }
        }

        /// <summary>
        /// Sets up a tappable folder tool for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateFolderCMTool(CustomToolItem customToolItem)
        {
            // This variant builds a plain Image and no button. Taps are caught by a recognizer on
            // _HtmlGrid, so the whole grid area responds, not just the icon.
            var folderButtonTool = (FolderButtonTool)customToolItem.Tool;
            var folder = new Image
            {
                Source = folderButtonTool.IconNameWithFormat + "-image",
                StyleClass = new[] { "short", "image", folderButtonTool.ImageStyle.ToString() }
            };

            this.ViewModel.ChangeToolFormats(false, this.listItem, resultNumber);
            var gestureTap = new TapGestureRecognizer();
            gestureTap.Tapped += async (object obj, EventArgs eventArgs) =>
            {
                // This reuses isFolderButtonClicked, the same flag as CreateFolderTool. While a
                // tap on either tool is running, taps on the other are ignored too.
                if (Interlocked.CompareExchange(ref this.isFolderButtonClicked, 1, 0) == 0)
                {
                    this.CustomToolItem.IsEnable = false;

                    // FolderCommand gets the app base, the parent view model, the folder image,
                    // the tool and the item's NextPage. Here only the flag is reset afterwards,
                    // not the item's enabled state.
                    await this.ViewModel.FolderCommand(this.ViewModel.AppBase, this.ParentViewModel, folder, folderButtonTool, this.CustomToolItem.NextPage);

                    this.isFolderButtonClicked = 0;
                }
            };
            this._HtmlGrid.GestureRecognizers.Add(gestureTap);
        }

        /// <summary>
        /// Sets up a PictureBox tool for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreatePictureTool(CustomToolItem customToolItem)
        {
            var pictureTool = (PictureBoxTool)customToolItem.Tool;
            // The picture is start-aligned with a fixed width request of 250, and its source uses
            // the "-picturebox" suffix. BindingContext is the tool, so bindings inside the view
            // resolve against the tool's properties.
            var picturebox = new PictureView
            {
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 250,
                Source = pictureTool.IconNameWithFormat + "-picturebox",
                BindingContext = pictureTool
            };

            async void TappedPictureView(object obj, EventArgs eventArgs)
            {
                // Opens whatever UrlText the picture view holds at the moment of the tap.
                await this.ViewModel.GotoUrl(picturebox.UrlText);
            }
        }

        /// <summary>
        /// Sets up a HTML tool for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateHtmlTool(CustomToolItem customToolItem)
        {
            // Falls back to White and returns false when no background color is set. Otherwise it
            // returns the result of Color.TryParse, so an unparsable value also gives false.
            bool TryGetBackColor(out Xamarin.Forms.Color color)
            {
                color = Colors.White;

                if (string.IsNullOrEmpty(this.ViewModel.InspectionInfo.BackgroundColor))
                {
                    return false;
                }

                return Xamarin.Forms.Color.TryParse(this.ViewModel.InspectionInfo.BackgroundColor, out color);
            }

            (string, Xamarin.Forms.Color) GetHtmlData(HtmlTool scannerTool)
            {
                string html;
                // The markup is chosen by the app's requested theme. The dark version only adds
                // white body text, and both set the same font family and 14px size. Doubled braces
                // in the interpolated verbatim string come out as single CSS braces.
                if (Application.Current.RequestedTheme == OSAppTheme.Dark)
                {
                    html = $@"
                        <html>
                            <head>
                                <style>
                                    body {{
                                        font-family: 'Open Sans Regular', serif;
                                        font-size: 14px;
                                        color: white;
                                    }}
                                </style>
                            </head>
                            <body>
                                {scannerTool.HtmlText}
                            </body>
                        </html>";
                }
                else
                {
                    html = $@"
                        <html>
                            <head>
                                <style>
                                    body {{
                                        font-family: 'Open Sans Regular', serif;
                                        font-size: 14px;
                                    }}
                                </style>
                            </head>
                            <body>
                                {scannerTool.HtmlText}
                            </body>
                        </html>";
                }

                // The returned color is the parsed background color, or White when none is set or
                // parsing fails.
                var hasColor = TryGetBackColor(out var color);
                return (html, color);
            }
        }

        /// <summary>
        /// Sets up a search tool for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateSearchTool(CustomToolItem customToolItem)
        {
            var searchTool = (SearchTool)customToolItem.Tool;
            // The search entry takes its back-end logic, placeholder, link id and database option
            // straight from the SearchTool.
            var searchEntry = new SearchEntry
            {
                BackEndLogic = searchTool.BackEndLogic,
                SearchPlaceholder = searchTool.Placeholder,
                LinkID = searchTool.LinkID,
                DbOption = searchTool.DbOption
            };

            // The variable is declared before it is assigned, so the Command lambda inside its own
            // initializer can capture it. By the time any tap runs, the variable already holds the
            // label.
            Label searchButton = null;
            searchButton = new Label
            {
                Text = "\uf002",
                FontFamily = (string)Application.Current.Resources["FontAwesomeSolid"],
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                StyleClass = new[] { "button_control_padded" },
                GestureRecognizers =
                {
                    new TapGestureRecognizer
                    {
                        Command = new Command(async() =>
                        {
                            // The same one-at-a-time guard as the other tools, using the search
                            // button's own flag.
                            if (Interlocked.CompareExchange(ref this.isSearchButtonClicked, 1, 0) == 0)
                            {
                                searchButton.IsEnabled = false;
                                // While the search runs, the label is disabled and its background
                                // switches to the disabled-button resource. Both are restored
                                // after SearchCommand completes.
                                searchButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "DisabledButtonBackgroundColor");

                                await this.ViewModel.SearchCommand(this.CustomToolItem.ToolId);
                                searchButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "ButtonBackgroundColor");
                                searchButton.IsEnabled = true;
                                this.isSearchButtonClicked = 0;
                            }
                        })
                    },
                }
            };

            async void SearchButton_Tap(object sender, EventArgs args)
            {
                // Brings the search entry, not the button, into view, and only when the main
                // content sits directly inside a ScrollView.
                if (this.ViewModel.Page.MainContent.Parent is ScrollView scrollView)
                {
                    await scrollView.ScrollToAsync(searchEntry, ScrollToPosition.MakeVisible, false);
                }
            }
        }

        /// <summary>
        /// Sets up a info label for a custom tool
        /// </summary>
        /// <param name="customToolItem"> Parent CustomToolItem </param>
        private void CreateInfoLabel(CustomToolItem customToolItem)
        {
            var infoLabelTool = (InfoLabelTool)customToolItem.Tool;
            // The info label is a HandleButton that shows the tool's LabelContent and carries its
            // back-end logic and database option.
            var infoLabel = new HandleButton
            {
                StyleClass = new[] { "info_handle_button_button" },
                Text = infoLabelTool.LabelContent,
                BackEndLogic = infoLabelTool.BackEndLogic,
                DbOption = infoLabelTool.DbOption
            };

            async void InfoLabel_Clicked(object obj, EventArgs eventArgs)
            {
                // The tap passes this control along with the BackEndLogic and DbOption read from
                // the button at tap time.
                await this.ViewModel.TapLabelInfo(this, infoLabel.BackEndLogic, infoLabel.DbOption);
            }
        }
    }
}
