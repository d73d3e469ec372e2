/*
 * Builds a form tool's view from its tool type and configured properties, and keeps its value in a
 * ToolItem that the view and the view model share. SetTool first clears the layout. It then fills
 * a new ToolItem from settings that many tool classes share, read by name through Property<T>.
 * Next, a switch case for each group of tool types creates the controls, adds a caption where
 * needed and wires control events to the ToolItem or to view-model commands. Values flow both
 * ways: control events write ToolItem values, and ToolItem PropertyChanged handlers update the
 * controls. The button and risk evaluation cases read ViewModel while building, so it must be set
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Controls;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls.CustomControls;
using Telbera.MobileAction.DataModels.DocBox;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Models;
using Xamarin.Forms;
using AutoCompleteView2 = Telbera.MobileAction.Controls.AutoCompleteView;

namespace Telbera.MobileAction.Controls
{
    public partial class CustomTool : StackLayout
    {
        /// <summary>
        /// Whether the tool sits in a list row; it is passed to the image button's command.
        /// </summary>
        private bool listItem;

        /// <summary>
        /// The row index the tool was built for, passed with listItem to the image button's
        /// command.
        /// </summary>
        private int resultNumber;

        /// <summary>
        /// Set only by the FileButton case.
        /// </summary>
        private FileButton fileButton;

        /// <summary>
        /// The field the tool's value is bound to.
        /// </summary>
        public string DbFieldName => CustomToolItem?.BindingName;

        /// <summary>
        /// Builds the tool's view from its type and configured properties, and the ToolItem that
        /// holds its value, and joins the view's events to the view model.
        /// </summary>
        public void SetTool(ToolType type, IAddoTool properties, bool isListItem = false, int rowNumber = 0)
        {
            // Stores the call's arguments on the tool. Children.Clear removes any view from an
            // earlier call, so SetTool can rebuild the tool.
            listItem = isListItem;
            resultNumber = rowNumber;
            Type = type;
            ToolProperties = properties;
            Children.Clear();

            // The ToolItem is built before the switch because the cases and AddCaption read its
            // DisplayText and other values. Shared settings come through Property<T>, so a class
            // lacking one gets null or false. DisplayText falls back to ToolTitle, then to empty.
            // IsAPDFTool is true when IsPDFTool is set or a PDFFieldId is given.
            CustomToolItem = new ToolItem
            {
                Type = type,
                ToolProperties = properties,
                ViewModel = ViewModel,
                IsListItem = isListItem,
                ListIndex = rowNumber,
                ToolId = GetToolName(properties?.ToolName, isListItem, rowNumber, ViewModel?.AppBase?.PageItem?.AddoPageName),
                BindingName = Property<string>("BindingName") ?? string.Empty,
                DisplayText = Property<string>("DisplayText") ?? Property<string>("ToolTitle") ?? string.Empty,
                IsRequired = Property<bool>("IsRequired"),
                ToolVisibility = properties?.Visibility ?? true,
                IsHiddenTool = type == ToolType.HiddenLabel,
                IsAPDFTool = Property<bool>("IsPDFTool") || !string.IsNullOrEmpty(Property<string>("PDFFieldId")),
                IsReadable = true,
            };
            // OriginalText starts empty; only the info label case and the default label case copy
            // the display text into it.
            CustomToolItem.OriginalText = string.Empty;
            var inOut = Property<string>("InOut");
            // InOut is written only when configured, so otherwise the ToolItem keeps its own
            // value.
            if (!string.IsNullOrEmpty(inOut))
            {
                CustomToolItem.InOut = inOut;
            }

            CustomToolItem.IsFreshCopy = Property<bool>("IsFreshCopy");
            CustomToolItem.RefreshAccessPage = Property<bool>("RefreshAccessPage");
            var actionPage = Property<string>("ActionPage");
            // A next page is made only when ActionPage is set. It combines ActionAppName, the
            // page, the current app's name and the fresh-copy flag.
            if (!string.IsNullOrEmpty(actionPage))
            {
                CustomToolItem.NextPage = new NextPage(Property<string>("ActionAppName"), actionPage, ViewModel?.AppBase?.AppItem?.AddoAppName, CustomToolItem.IsFreshCopy);
            }

            SetClearText(Property<string>("ClearText"));
            // Visibility is true when no properties are given; the hidden label case turns it off.
            IsVisible = CustomToolItem.ToolVisibility;

            // Cases that read type-specific settings use a direct cast, so properties must be an
            // instance of the class that case expects. The default case uses as and accepts any
            // class.
            switch (type)
            {
                case ToolType.TextBox:
                case ToolType.Textbox:
                case ToolType.WelralinTextBox:
                case ToolType.WelralinTextBoxTool:
                    // A text box's display text is the text it holds; its placeholder names it.
                    textBox = (AddoTextBoxTool)properties;
                    // The editor grows as its text changes.
                    CustomToolItem.MinLength = textBox.MinLength;
                    var editor = new ExtendedEditor { Placeholder = textBox.PlaceHolderText, AutoSize = EditorAutoSizeOption.TextChanges };
                    entry = editor;
                    editor.TextChanged += Entry_TextChanged;
                    editor.Focused += Entry_Focused;
                    // The ToolItem handler is attached before the first ToolValue is set, so a
                    // change notice from that assignment already reaches it. A null DisplayText
                    // gives an empty value.
                    CustomToolItem.PropertyChanged += Entry_ToolItemPropertyChanged;
                    CustomToolItem.ToolValue = textBox.DisplayText ?? string.Empty;
                    Children.Add(editor);
                    break;
                case ToolType.NumberBox:
                case ToolType.WelralinNumberBox:
                    numberBoxTool = (WelralinNumberBoxTool)properties;
                    AddCaption();
                    numberBox = new NumberPicker();
                    // Each change of the number text is written straight into ToolValue.
                    numberBox.TextChanged += (sender, args) => CustomToolItem.ToolValue = args.NewTextValue;
                    numberBox.Focused += NumberBox_Focused;
                    CustomToolItem.PropertyChanged += NumberBox_PropertyChanged;
                    Children.Add(numberBox);
                    break;
                case ToolType.ComboBox:
                case ToolType.Dropdown:
                case ToolType.Picker:
                    picker = (AddoComboBoxTool)properties;
                    CustomToolItem.ComboOnLoad = picker.ComboBoxAutoLoad.ToString();
                    AddCaption();
                    dataPicker = new ExtendedPicker { Title = picker.ToolTitle };
                    CustomToolItem.PickerControl = dataPicker;
                    // The picker's rows are the keys of PickerItems in order, so an index on the
                    // picker is also an index into PickerItems.
                    CustomToolItem.SetPickerItems(picker);
                    if (CustomToolItem.PickerItems != null)
                    {
                        foreach (var item in CustomToolItem.PickerItems)
                        {
                            dataPicker.Items.Add(item.Key);
                        }
                    }

                    // The first index is set before the handlers are attached, so it does not
                    // raise them. The handlers run in the order added, so the ToolItem holds the
                    // new index before DataPicker_SelectedIndexChanged runs.
                    dataPicker.SelectedIndex = CustomToolItem.SelectedIndex;
                    dataPicker.SelectedIndexChanged += (sender, args) => CustomToolItem.SelectedIndex = dataPicker.SelectedIndex;
                    dataPicker.SelectedIndexChanged += DataPicker_SelectedIndexChanged;
                    CustomToolItem.PropertyChanged += DataPicker_ToolItemPropertyChanged;
                    Children.Add(dataPicker);
                    break;
                case ToolType.SearchBox2:
                case ToolType.WelralinSearchBox2:
                    filterBox = (AddoSearchBox2Tool)properties;
                    isDeviceAndroid = Device.RuntimePlatform == Device.Android;
                    CustomToolItem.SetPickerItems(filterBox);
                    // The search box's DisplayText is the template of its results; its title is the placeholder.
                    var searchEditor = new ExtendedEditor { Placeholder = filterBox.ToolTitle };
                    searchBox2Tool = searchEditor;
                    // Focusing the editor runs BindingSearchBox2Loader; nothing is loaded during
                    // setup.
                    searchEditor.Focused += BindingSearchBox2Loader;
                    // Two ToolItem handlers are attached, and both run on each ToolItem change in
                    // this order.
                    CustomToolItem.PropertyChanged += SearchBox2Tool_ToolItemPropertyChanged;
                    CustomToolItem.PropertyChanged += SearchBox2Tool_ToolValueChanged;
                    Children.Add(searchEditor);
                    break;
                case ToolType.Datepicker:
                case ToolType.WelralinDatePicker:
                    dtProp = (WelralinDatePickerTool)properties;
                    // With CurrentDate set, the date starts at today; otherwise it is empty. The
                    // label shows DateToolValue, and a tap on it runs DatePickerTest_OnTapped.
                    CustomToolItem.DateToolSet = new DateTool { DateValue = dtProp.CurrentDate ? DateTime.Today : (DateTime?)null, DateFormat = dtProp.DateFormat };
                    AddCaption();
                    datePickerTest = new ThemeLabel { Text = CustomToolItem.DateToolSet.DateToolValue };
                    var dateTap = new TapGestureRecognizer();
                    dateTap.Tapped += DatePickerTest_OnTapped;
                    datePickerTest.GestureRecognizers.Add(dateTap);
                    Children.Add(datePickerTest);
                    break;
                case ToolType.CheckBox:
                case ToolType.Checkbox:
                    checkBox = (AddoCheckBoxTool)properties;
                    // The value comes from the configured YesNo text and the check mark from
                    // GetYesNoValue. CheckBox_PropertyChanged is attached only afterwards, so
                    // setting IsChecked here does not run it.
                    checkBoxTool = NewCheckBox();
                    checkBoxTool.LabelText = CustomToolItem.DisplayText;
                    CustomToolItem.ToolValue = checkBox.YesNo ?? string.Empty;
                    checkBoxTool.IsChecked = CustomToolItem.GetYesNoValue();
                    checkBoxTool.PropertyChanged += CheckBox_PropertyChanged;
                    CustomToolItem.PropertyChanged += CheckBox_ToolItemPropertyChanged;
                    Children.Add(checkBoxTool);
                    break;
                case ToolType.Button:
                case ToolType.ActionButton:
                case ToolType.NavigationButton:
                case ToolType.WelralinButtonTool:
                    button = (AddoButtonTool)properties;
                    // Messages are parsed once from the button's settings; later changes to those
                    // settings reach this tool only when SetTool runs again.
                    CustomToolItem.CustomMessages = QuickAccess.GetCustomMessages(button, ViewModel);
                    var submitButton = new ThemeButton { Text = button.DisplayText };
                    submitButton.Clicked += SubmitButton_OnClicked;
                    // Keeps the button's enabled state in step with the ToolItem's IsEnable.
                    CustomToolItem.PropertyChanged += (sender, args) =>
                    {
                        if (args.PropertyName == nameof(ToolItem.IsEnable))
                        {
                            submitButton.IsEnabled = CustomToolItem.IsEnable;
                        }
                    };
                    Children.Add(submitButton);
                    break;
                case ToolType.WelralinScanner:
                case ToolType.WelralinScannerButton:
                case ToolType.QrCodeTool:
                    scannerTool = (WelralinScannerTool)properties;
                    scannerButton = new ThemeButton { Text = scannerTool.DisplayText };
                    // The scanner window gets this ToolItem and the tool's ActionStatus.
                    scannerButton.Clicked += async (sender, args) => await ViewModel.ShowQrCodeWindow(CustomToolItem, scannerTool.ActionStatus);
                    CustomToolItem.PropertyChanged += ScannerTool_PropertyChanged;
                    Children.Add(scannerButton);
                    break;
                case ToolType.WelralinRiskElementControlTool:
                    var riskControl = (WelralinRiskElementControlTool)properties;
                    // Starts from the configured risk controls, or from an empty list when none
                    // are set.
                    CustomToolItem.SelectedRiskControls = riskControl.SelectedRiskControls ?? new List<RiskCategoryItem>();
                    AddCaption();
                    riskElementControlList = new StackLayout();
                    riskElementControlButton = new ThemeButton { Text = Properties.Resources.RiskCategory };
                    riskElementControlButton.Clicked += (sender, args) => ChooseRiskElementControlCommand_ButtonClickedAsync();
                    CustomToolItem.PropertyChanged += RiskElementControlList_PropertyChanged;
                    Children.Add(riskElementControlList);
                    Children.Add(riskElementControlButton);
                    break;
                case ToolType.Attachment:
                case ToolType.FileAttachment:
                case ToolType.WelralinAttachmentTool:
                    // Each setup starts with no selected attachments, and the button opens the
                    // attachment view for this ToolItem.
                    CustomToolItem.SelectedAttachments = new List<Attachment>();
                    AddCaption();
                    attachmentList = new Grid();
                    attachmentButton = new ThemeButton { Text = Properties.Resources.AddAttachment };
                    attachmentButton.Clicked += async (sender, args) => await ViewModel.ShowAttachments(CustomToolItem);
                    CustomToolItem.PropertyChanged += Attachments_ToolItemPropertyChanged;
                    Children.Add(attachmentList);
                    Children.Add(attachmentButton);
                    break;
                case ToolType.FileDownloadTool:
                    fileDownloadTool = (AddoFileDownloadTool)properties;
                    fileDownloadButton = new ThemeButton { Text = fileDownloadTool.DisplayText };
                    fileDownloadButton.Clicked += async (sender, args) => await ViewModel.DownloadFile(fileDownloadTool, CustomToolItem);
                    Children.Add(fileDownloadButton);
                    break;
                case ToolType.FileUpload:
                    fileUploadTool = (WelralinFileUploadTool)properties;
                    fileUploadButton = new ThemeButton { Text = fileUploadTool.DisplayText };
                    fileUploadButton.Clicked += FileUploadButton_OnClicked;
                    Children.Add(fileUploadButton);
                    break;
                case ToolType.ListPanel:
                case ToolType.ListView:
                case ToolType.ScrollableListView:
                    // An existing list panel is kept. ListPanel_Clicked then runs at once, with
                    // this tool as sender and empty event arguments.
                    CustomListPanel = CustomListPanel ?? new ListPanel();
                    ListPanel_Clicked(this, EventArgs.Empty);
                    break;
                case ToolType.YesNo:
                case ToolType.YesNoOption:
                    yesNo = (AddoYesNoOptionTool)properties;
                    AddCaption();
                    checkBoxTool = NewCheckBox();
                    CustomToolItem.ToolValue = yesNo.YesNo ?? string.Empty;
                    checkBoxTool.IsChecked = CustomToolItem.GetYesNoValue();
                    // IsChecked is set before this handler is added, so only later changes write
                    // SelectedYesNo.
                    checkBoxTool.PropertyChanged += (sender, args) =>
                    {
                        if (args.PropertyName == "IsChecked")
                        {
                            CustomToolItem.SelectedYesNo = checkBoxTool.IsChecked;
                        }
                    };
                    CustomToolItem.PropertyChanged += YesNo_ToolItemPropertyChanged;
                    Children.Add(checkBoxTool);
                    break;
                case ToolType.Switch:
                case ToolType.CustomSwitch:
                    addoSwitch = (AddoSwitchTool)properties;
                    // The shown Yes and No texts are the values themselves.
                    switchTool = new SwitchButton { Text = addoSwitch.DisplayText, YesText = addoSwitch.YesValue, YesValue = addoSwitch.YesValue, NoText = addoSwitch.NoValue, NoValue = addoSwitch.NoValue };
                    switchTool.PropertyChanged += Switch_PropertyChanged;
                    CustomToolItem.PropertyChanged += Switch_ToolItemPropertyChanged;
                    Children.Add(switchTool);
                    break;
                case ToolType.RadioButtons:
                    radioButtons = (AddoRadioButtonsTool)properties;
                    radioButtonPanel = new StackLayout();
                    // The handler is attached before SetRadioButtonList, so a change notice from
                    // filling the list reaches it; radioButtonPanel starts empty.
                    CustomToolItem.PropertyChanged += RadioButtons_ToolItemPropertyChanged;
                    CustomToolItem.SetRadioButtonList(radioButtons.ListOfItems);
                    Children.Add(radioButtonPanel);
                    break;
                case ToolType.WelralinEmailSendTo:
                    AddCaption();
                    emailToEntry = new Entry { Placeholder = ((AddoEmailSendToTool)properties).PlaceHolderText };
                    emailToEntry.TextChanged += (sender, args) => CustomToolItem.ToolValue = args.NewTextValue;
                    emailToEntry.Focused += EmailToEntry_Focused;
                    // Starts with no chosen addresses; typed text goes straight into ToolValue.
                    CustomToolItem.SelectedEmails = new List<string>();
                    CustomToolItem.PropertyChanged += EmailTo_ToolItemPropertyChanged;
                    CustomToolItem.PropertyChanged += EmailTo_SelectedEmailsChanged;
                    // The address book button opens the contacts, whose chosen addresses fill the entry.
                    var addressBook = new Telbera.Common.Controls.ImageButton { Text = Properties.Resources.EmailAddress, Source = ImageFunctions.GetImageSource("IconEmail") };
                    var addressBookTap = new TapGestureRecognizer();
                    addressBookTap.Tapped += (sender, args) => ViewModel.ViewAddressBook(CustomToolItem);
                    addressBook.GestureRecognizers.Add(addressBookTap);
                    Children.Add(emailToEntry);
                    Children.Add(addressBook);
                    break;
                case ToolType.SendMail:
                case ToolType.Email:
                    btnMail = new ThemeButton { Text = CustomToolItem.DisplayText };
                    // The tool's id is read when the button is clicked.
                    btnMail.Clicked += (sender, args) => ViewModel.SendEmail(CustomToolItem.ToolId);
                    Children.Add(btnMail);
                    break;
                case ToolType.ImageButton:
                case ToolType.WelralinImageButton:
                    imageButton = (AddoImageButtonTool)properties;
                    var image = new Telbera.Common.Controls.ImageButton { Text = imageButton.DisplayText, Source = imageButton.Picture };
                    var imageTap = new TapGestureRecognizer();
                    imageTap.Tapped += async (sender, args) =>
                    {
                        // CompareExchange lets one tap through at a time. The first tap swaps the
                        // flag from 0 to 1 and runs the command. A second tap while it runs sees 1
                        // and is dropped. The flag returns to 0 when the command completes.
                        if (Interlocked.CompareExchange(ref isImageButtonClicked, 1, 0) == 0)
                        {
                            // listItem and resultNumber are read at tap time, so they hold the
                            // values from the latest SetTool call.
                            await ViewModel.ButtonCommand(CustomToolItem.ToolId, imageButton.ActionPage, listItem, resultNumber, ColumnParameters, true);
                            isImageButtonClicked = 0;
                        }
                    };
                    image.GestureRecognizers.Add(imageTap);
                    Children.Add(image);
                    break;
                case ToolType.Signature:
                case ToolType.ASignatureTool:
                case ToolType.WelralinSignatureTool:
                    AddCaption();
                    SignatureTool = new ExtendedSignaturePadView { HeightRequest = 150 };
                    Children.Add(SignatureTool);
                    break;
                case ToolType.Pdf:
                case ToolType.PdfGeneration:
                    pdfButtonTool = (AddoPdfButtonTool)properties;
                    pdfButton = new ThemeButton { Text = pdfButtonTool.DisplayText };
                    pdfButton.Clicked += async (sender, args) =>
                    {
                        // Uses the same one-at-a-time gate as the image button, with its own flag.
                        if (Interlocked.CompareExchange(ref isPdfButtonClicked, 1, 0) == 0)
                        {
                            await ViewModel.GeneratePdfDocument(pdfButtonTool);
                            isPdfButtonClicked = 0;
                        }
                    };
                    Children.Add(pdfButton);
                    break;
                case ToolType.DetailLabel:
                    AddCaption();
                    detailLabelTool = new ActionDetailsLabel();
                    detailLabelTool.PropertyChanged += DetailLabel_PropertyChanged;
                    CustomToolItem.PropertyChanged += DetailLabel_PropertyChanged;
                    Children.Add(detailLabelTool);
                    break;
                case ToolType.FolderButton:
                    folderButtonTool = (AddoFolderButtonTool)properties;
                    // The folder comes from the app's PROFILE_VALUE parameter, matched without
                    // regard to case and converted into a DocBoxFolder. When the parameter is
                    // missing, folder is null and the button shows the tool's DisplayText.
                    folder = ViewModel?.AppBase?.Parameters?.FirstOrDefault(e => string.Equals(e.FieldName, "PROFILE_VALUE", StringComparison.OrdinalIgnoreCase))?.FieldValue?.ToObject<DocBoxFolder>();
                    folderButton = new FolderButton { Text = folder?.Title ?? folderButtonTool.DisplayText };
                    var folderTap = new TapGestureRecognizer();
                    folderTap.Tapped += async (sender, args) =>
                    {
                        // Uses the same one-at-a-time gate as the image button, with its own flag.
                        if (Interlocked.CompareExchange(ref isFolderButtonClicked, 1, 0) == 0)
                        {
                            // Passes the parent view model when there is one, and otherwise this
                            // tool's own.
                            await ViewModel.FolderCommand(ViewModel.AppBase, ParentViewModel ?? ViewModel, folder, folderButtonTool, CustomToolItem.NextPage);
                            isFolderButtonClicked = 0;
                        }
                    };
                    folderButton.GestureRecognizers.Add(folderTap);
                    Children.Add(folderButton);
                    break;
                case ToolType.FileButton:
                    fileButtonTool = (AddoFileButtonTool)properties;
                    // Falls back to DocTitle when FileName is null.
                    fileButton = new FileButton { Text = fileButtonTool.FileName ?? fileButtonTool.DocTitle };
                    var fileTap = new TapGestureRecognizer();
                    fileTap.Tapped += (sender, args) => OnFileButtonClicked();
                    fileButton.GestureRecognizers.Add(fileTap);
                    Children.Add(fileButton);
                    break;
                case ToolType.RiskQuestion:
                case ToolType.ARiskQuestionTool:
                case ToolType.WelralinRiskQuestionTool:
                    riskQuestion = (AddoRiskQuestionTool)properties;
                    AddCaption();
                    switchQuestion = new SwitchButton { YesText = riskQuestion.YesText, YesValue = riskQuestion.YesValue, NoText = riskQuestion.NoText, NoValue = riskQuestion.NoValue };
                    switchQuestion.PropertyChanged += SwitchQuestion_PropertyChanged;
                    Children.Add(switchQuestion);
                    break;
                case ToolType.RiskEvaluation:
                case ToolType.ARiskEvaluationTool:
                    riskEvaluation = (AddoRiskEvaluationTool)properties;
                    riskEvaluationButton = new RiskEvaluationItem();
                    riskEvaluationButton.Button.Text = riskEvaluation.DisplayText;
                    riskEvaluationButton.Button.Clicked += (sender, args) => ViewModel.ShowEvaluationElement(this);
                    // Subscribes to the view model's event, so from here on the view model holds a
                    // reference to this tool.
                    ViewModel.OnEvaluationSet += RiskEvaluation_ValueChanged;
                    Children.Add(riskEvaluationButton);
                    break;
                case ToolType.Divider:
                    Children.Add(new BoxView { HeightRequest = 1, Color = Color.LightGray });
                    break;
                case ToolType.HiddenLabel:
                    // Forced off regardless of the Visibility setting; no view is added.
                    IsVisible = false;
                    break;
                case ToolType.InfoLabel:
                    infoLabel = (AddoInfoLabelTool)properties;
                    // OriginalText and ToolValue both start as the display text. ToolValue is set
                    // after InfoLabel_PropertyChanged is attached, so a change notice from that
                    // first value reaches the handler.
                    CustomToolItem.OriginalText = CustomToolItem.DisplayText;
                    themeInfoLabel = new ThemeLabel();
                    var infoTap = new TapGestureRecognizer();
                    // A tap sends this tool, the label's backend logic and its DB option to
                    // TapLabelInfo.
                    infoTap.Tapped += async (sender, args) => await ViewModel.TapLabelInfo(this, infoLabel.BackEndLogic, infoLabel.DbOption);
                    themeInfoLabel.GestureRecognizers.Add(infoTap);
                    CustomToolItem.PropertyChanged += InfoLabel_PropertyChanged;
                    CustomToolItem.ToolValue = CustomToolItem.DisplayText;
                    Children.Add(themeInfoLabel);
                    break;
                case ToolType.SearchBox:
                case ToolType.WelralinSearchBox:
                case ToolType.WelralinSearchBoxTool:
                    // A pick runs the box's action with the picked record's value.
                    searchBox = (AddoSearchBoxTool)properties;
                    // The view's Command runs BindingComboBoxLoader, and its DataRequested event
                    // is handled by SearchBox_DataRequested.
                    autoComplete = new AutoCompleteView2 { Placeholder = searchBox.PlaceHolderText, Command = new Command(BindingComboBoxLoader) };
                    autoComplete.DataRequested += SearchBox_DataRequested;
                    autoComplete.Focused += OnSearchFoucus;
                    Children.Add(autoComplete);
                    break;
                case ToolType.SearchBar:
                    // The search button runs the bar's action with the typed text.
                    var searchBar = (AddoSearchBarTool)properties;
                    entrySearch = new Entry { Placeholder = searchBar.PlaceHolderText };
                    // Typed text goes straight into ToolValue; the search button runs
                    // SearchCommand with the tool's id.
                    entrySearch.TextChanged += (sender, args) => CustomToolItem.ToolValue = args.NewTextValue;
                    entrySearch.Focused += OnEntrySearchFocus;
                    CustomToolItem.PropertyChanged += EntrySearch_ToolItemPropertyChanged;
                    searchButton = new Telbera.Common.Controls.ImageButton { Text = Properties.Resources.Search, Source = ImageFunctions.GetImageSource("IconSearch") };
                    var searchTap = new TapGestureRecognizer();
                    searchTap.Tapped += async (sender, args) =>
                    {
                        // Uses the same one-at-a-time gate as the image button, with its own flag.
                        if (Interlocked.CompareExchange(ref isSearchButtonClicked, 1, 0) == 0)
                        {
                            await ViewModel.SearchCommand(CustomToolItem.ToolId);
                            isSearchButtonClicked = 0;
                        }
                    };
                    searchButton.GestureRecognizers.Add(searchTap);
                    Children.Add(entrySearch);
                    Children.Add(searchButton);
                    break;
                default:
                    // Any other type becomes a label. labelDisplayText and OriginalText keep the
                    // display text from before ToolValue can change.
                    label = properties as WelralinLabelTool;
                    labelDisplayText = CustomToolItem.DisplayText;
                    CustomToolItem.OriginalText = CustomToolItem.DisplayText;
                    themeLabel = new ThemeLabel();
                    Children.Add(themeLabel);
                    // Properties that are not a WelralinLabelTool, including null, get a label
                    // bound to ToolValue, so later value changes show without a handler.
                    if (label == null)
                    {
                        // A tool of another kind that has no view of its own shows its text.
                        CustomToolItem.ToolValue = CustomToolItem.DisplayText;
                        themeLabel.SetBinding(Label.TextProperty, new Binding(nameof(ToolItem.ToolValue), source: CustomToolItem));
                        break;
                    }

                    // A label shows its text, cut to its display length when it reads more; a tap
                    // opens the whole text.
                    CustomToolItem.MaxLength = label.DisplayMaxLength;
                    CustomToolItem.ReadMore = label.ReadMore;
                    var labelTap = new TapGestureRecognizer();
                    labelTap.Tapped += async (sender, args) => await ViewModel.TapLabel(CustomToolItem);
                    themeLabel.GestureRecognizers.Add(labelTap);
                    CustomToolItem.PropertyChanged += Label_ToolItemPropertyChanged;
                    CustomToolItem.ToolValue = CustomToolItem.DisplayText;
                    CustomToolItem.GetLargeTextToolValue(CustomToolItem.DisplayText);
                    break;
            }
        }

        /// <summary>
        /// Opens a chosen risk category for a new choice.
        /// </summary>
        private void RiskCategoryGoTap(RiskCategoryItem item)
        {
            ViewModel.ChooseRiskCategoryItem(item, this);
        }

        private void RiskCategoryRemove(RiskCategoryItem item)
        {
            CustomToolItem.RemoveRiskCategoryItem(item);
        }

        /// <summary>
        /// A check box that shows the theme's checked and unchecked images.
        /// </summary>
        private static ExtendedCheckBox NewCheckBox() => new ExtendedCheckBox
        {
            CheckedImageSource = ImageFunctions.GetImageSource("IconCheckBoxChecked"),
            UncheckedImageSource = ImageFunctions.GetImageSource("IconCheckBoxUnchecked"),
        };

        /// <summary>
        /// Shows the tool's display text above it, when it has one.
        /// </summary>
        private void AddCaption()
        {
            // Each case calls this before adding its control, so the caption sits above the
            // control in the stack. An empty display text adds nothing.
            if (!string.IsNullOrEmpty(CustomToolItem.DisplayText))
            {
                Children.Add(new ThemeLabel { Text = CustomToolItem.DisplayText, FontAttributes = FontAttributes.Bold });
            }
        }

        /// <summary>
        /// A configured property that several tool classes share, read by name.
        /// </summary>
        private T Property<T>(string name)
        {
            // Looks up a public property of the runtime class by name. The result is default(T)
            // when ToolProperties is null, the class has no such property, or its value is null or
            // of another type. For example, Property<bool>("IsRequired") on a class without
            // IsRequired gives false.
            var value = ToolProperties?.GetType().GetProperty(name)?.GetValue(ToolProperties);
            return value is T typed ? typed : default;
        }
    }
}
