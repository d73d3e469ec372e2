/*
 * Shows a popup with a title, message and icon, and rebuilds its row of buttons whenever the
 * message type or a button text changes. Setting MessageType picks an icon and a fallback title,
 * then fills ButtonPanel with either one close control or a cancel/confirm pair. Each control runs
 * the bound command if there is one; otherwise it runs a built-in command that raises
 * ShowConfirmation with true or false and closes the popup. On iOS the controls are Buttons and on
 * Android they are tappable blue Labels; on other platforms the panel is left empty.
 */
using System.Windows.Input;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Controls;
using Telbera.MobileAction.Properties;
using CommunityToolkit.Maui.Views;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace Telbera.MobileAction.Controls;

public partial class DialogMessage : Popup
{
    public static readonly BindableProperty TitleProperty =
          BindableProperty.Create(nameof(Title), typeof(string), typeof(DialogMessage),
              string.Empty, BindingMode.OneWay);

    public static readonly BindableProperty MessageProperty =
         BindableProperty.Create(nameof(Message), typeof(string), typeof(DialogMessage),
             string.Empty, BindingMode.OneWay);

    public static readonly BindableProperty IconSourceProperty =
        BindableProperty.Create(nameof(IconSource), typeof(ImageSource), typeof(DialogMessage),
            default(ImageSource), BindingMode.OneWay);


    /// <summary>
    /// Defaults to the localized OK text; any change rebuilds the whole button panel through
    /// OnButtonTextChanged.
    /// </summary>
    public static readonly BindableProperty ConfirmationButtonTextProperty =
        BindableProperty.Create(nameof(ConfirmationButtonText), typeof(string), typeof(DialogMessage),
            Resources.OK, BindingMode.OneWay, propertyChanged: OnButtonTextChanged);

    public static readonly BindableProperty CancelButtonTextProperty =
        BindableProperty.Create(nameof(CancelButtonText), typeof(string), typeof(DialogMessage),
            Resources.Cancel, BindingMode.OneWay, propertyChanged: OnButtonTextChanged);

    /// <summary>
    /// When null, the confirm control falls back to a command that closes with true; when set, that
    /// control runs only this command and no longer calls CloseWithResult.
    /// </summary>
    public static readonly BindableProperty ConfirmationCommandProperty =
        BindableProperty.Create(nameof(ConfirmationCommand), typeof(ICommand), typeof(DialogMessage),
            default(ICommand), BindingMode.OneWay);

    public static readonly BindableProperty CancelCommandProperty =
        BindableProperty.Create(nameof(CancelCommand), typeof(ICommand), typeof(DialogMessage),
            default(ICommand), BindingMode.OneWay);

    /// <summary>
    /// The default value does not trigger OnMessageTypeChanged, so the constructor's UpdateButtons
    /// call is what builds the initial single-control layout for Dialogbox.
    /// </summary>
    public static readonly BindableProperty MessageTypeProperty =
        BindableProperty.Create(nameof(MessageType), typeof(MessageType), typeof(DialogMessage),
            MessageType.Dialogbox, BindingMode.OneWay, propertyChanged: OnMessageTypeChanged);

    public DialogMessage()
    {
        // Must run first so that ButtonPanel exists before UpdateButtons touches it.
        InitializeComponent();
        // Makes the popup its own binding source, so the XAML can bind directly to Title, Message
        // and IconSource.
        BindingContext = this;
        UpdateButtons();
    }

    /// <summary>
    /// The built-in commands raise this with true for confirm and false for cancel; the nullable
    /// type only matters to callers of OnConfirmationShow.
    /// </summary>
    public event EventHandler<bool?>? ShowConfirmation;

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set
        {
            // Null, empty or whitespace values are ignored, so a title can be changed but never
            // cleared; for example, setting "  " keeps the previous title.
            if (!string.IsNullOrWhiteSpace(value))
            {
                SetValue(TitleProperty, value);
            }
        }
    }

    public string Message
    {
        get => (string)GetValue(MessageProperty);
        set => SetValue(MessageProperty, value);
    }

    public ImageSource? IconSource
    {
        get => (ImageSource?)GetValue(IconSourceProperty);
        set => SetValue(IconSourceProperty, value);
    }

    public string ConfirmationButtonText
    {
        get => (string)GetValue(ConfirmationButtonTextProperty);
        set => SetValue(ConfirmationButtonTextProperty, value);
    }

    public string CancelButtonText
    {
        get => (string)GetValue(CancelButtonTextProperty);
        set => SetValue(CancelButtonTextProperty, value);
    }

    public ICommand? ConfirmationCommand
    {
        get => (ICommand?)GetValue(ConfirmationCommandProperty);
        set => SetValue(ConfirmationCommandProperty, value);
    }

    public ICommand? CancelCommand
    {
        get => (ICommand?)GetValue(CancelCommandProperty);
        set => SetValue(CancelCommandProperty, value);
    }

    public MessageType MessageType
    {
        get => (MessageType)GetValue(MessageTypeProperty);
        set => SetValue(MessageTypeProperty, value);
    }

    /// <summary>
    /// Icon and title are updated first, then the buttons are rebuilt for the new type.
    /// </summary>
    private static void OnMessageTypeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is DialogMessage dialog)
        {
            dialog.UpdateMessageType();
            dialog.UpdateButtons();
        }
    }

    private void UpdateMessageType()
    {
        // Question and Warning get a cancel/confirm pair, while Information, Error and Success get
        // one control labelled with CancelButtonText. A non-empty title is kept; otherwise the
        // localized type name is used. For example, Error with an empty title becomes
        // Resources.Error.
        switch (MessageType)
        {
            case MessageType.Question:
                IconSource = ImageSource.FromFile("question.png");
                Title = !string.IsNullOrEmpty(Title) ? Title : Resources.Question;
                SetButtons(ConfirmationButtonText, CancelButtonText);
                break;

            case MessageType.Warning:
                IconSource = ImageSource.FromFile("warning.png");
                Title = !string.IsNullOrEmpty(Title) ? Title : Resources.Warning;
                SetButtons(ConfirmationButtonText, CancelButtonText);
                break;

            case MessageType.Information:
                IconSource = ImageSource.FromFile("info.png");
                Title = !string.IsNullOrEmpty(Title) ? Title : Resources.Information;
                SetButtons(CancelButtonText);
                break;

            case MessageType.Error:
                IconSource = ImageSource.FromFile("error.png");
                Title = !string.IsNullOrEmpty(Title) ? Title : Resources.Error;
                SetButtons(CancelButtonText);
                break;

            case MessageType.Success:
                IconSource = ImageSource.FromFile("success.png");
                Title = !string.IsNullOrEmpty(Title) ? Title : Resources.Success;
                SetButtons(CancelButtonText);
                break;

            // No icon is assigned here, so IconSource keeps whatever an earlier type or caller
            // set.
            case MessageType.Dialogbox:
            default:
                Title = Title ?? Resources.DialogBox;
                SetButtons(CancelButtonText);
                break;
        }
    }

    /// <summary>
    /// Builds the single-control layout, whose label falls back to the localized OK text when
    /// cancelButton is empty.
    /// </summary>
    private void SetButtons(string cancelButton)
    {
        ButtonPanel.Children.Clear();

        // A bound CancelCommand takes priority; otherwise tapping reports false and closes.
        ICommand closeCommand = CancelCommand ?? new Command(() => CloseWithResult(false));

        // Only iOS and Android add a control, so on any other platform the cleared panel stays
        // empty.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            ButtonPanel.Children.Add(new Button()
            {
                Text = !string.IsNullOrEmpty(cancelButton) ? cancelButton : Resources.OK,
                AutomationId= "Ok",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Command = closeCommand,
            });
        }
        else if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            ButtonPanel.Children.Add(new Label()
            {
                Text = !string.IsNullOrEmpty(cancelButton) ? cancelButton : Resources.OK,
                AutomationId= "Ok",
                TextColor = Colors.Blue,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                GestureRecognizers =
                {
                    new TapGestureRecognizer
                    {
                        Command = closeCommand
                    }
                }
            });
        }
    }
    
    /// <summary>
    /// Builds the two-control layout in the order cancel, separator, confirm. Empty texts fall back
    /// to the localized No and Yes.
    /// </summary>
    private void SetButtons(string confirmationButton, string cancelButton)
    {
        ButtonPanel.Children.Clear();

        ICommand confirmCommand = ConfirmationCommand ?? new Command(() => CloseWithResult(true));
        ICommand cancelCommand = CancelCommand ?? new Command(() => CloseWithResult(false));

        // A new separator is created on each rebuild, because a view can only sit in one layout at
        // a time.
        StackLayout verticalSeparator = new StackLayout()
        {
            WidthRequest = 1,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 5),
        };

        // A dynamic resource keeps the separator colour in step if the MenuSeparatorColor resource
        // is replaced later, for example by a theme switch.
        verticalSeparator.SetDynamicResource(VisualElement.BackgroundColorProperty, "MenuSeparatorColor");
        
        // Both branches add the same three children in the same order and differ only in control
        // type and styling.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            ButtonPanel.Children.Add(new Button()
            {
                Text = !string.IsNullOrEmpty(cancelButton) ? cancelButton : Resources.No,
                AutomationId= "No",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Command = cancelCommand,
            });

            ButtonPanel.Children.Add(verticalSeparator);

            ButtonPanel.Children.Add(new Button()
            {
                Text = !string.IsNullOrEmpty(confirmationButton) ? confirmationButton : Resources.Yes,
                AutomationId= "Yes",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Command = confirmCommand,
            });
        }
        else if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            ButtonPanel.Children.Add(new Label()
            {
                Text = !string.IsNullOrEmpty(cancelButton) ? cancelButton : Resources.No,
                AutomationId= "No",
                TextColor = Colors.Blue,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                GestureRecognizers =
                {
                    new TapGestureRecognizer
                    {
                        Command = cancelCommand
                    }
                }
            });
            ButtonPanel.Children.Add(verticalSeparator);
            
            ButtonPanel.Children.Add(new Label()
            {
                Text = !string.IsNullOrEmpty(confirmationButton) ? confirmationButton : Resources.Yes,
                AutomationId= "Yes",
                TextColor = Colors.Blue,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                GestureRecognizers =
                {
                    new TapGestureRecognizer
                    {
                        Command = confirmCommand
                    }
                }
            });
        }
    }

    /// <summary>
    /// One handler serves both button-text properties and rebuilds the whole panel, because the
    /// texts are baked into newly created controls.
    /// </summary>
    private static void OnButtonTextChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is DialogMessage dialog)
        {
            dialog.UpdateButtons();
        }
    }

    private void UpdateButtons()
    {
        // Uses the same split as UpdateMessageType: only Question and Warning ask for a decision.
        if (MessageType == MessageType.Question || MessageType == MessageType.Warning)
        {
            SetButtons(ConfirmationButtonText, CancelButtonText);
        }
        else
        {
            SetButtons(CancelButtonText);
        }
    }

    /// <summary>
    /// The event is raised before Close, so handlers run while the popup is still open.
    /// </summary>
    private void CloseWithResult(bool? result)
    {
        OnConfirmationShow(result);
        Close();
    }

    /// <summary>
    /// Subclasses can override this to react to the result; an override that skips the base call
    /// stops ShowConfirmation from being raised.
    /// </summary>
    public virtual void OnConfirmationShow(bool? confirm)
    {
        ShowConfirmation?.Invoke(this, confirm);
    }
}
