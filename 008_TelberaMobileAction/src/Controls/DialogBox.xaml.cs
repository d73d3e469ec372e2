/*
 * A reusable in-page dialog that shows a title, an optional icon, a message and one or two tap
 * targets, and hands the user's answer back as a Task. DisplayDialog fills the layout based on the
 * message kind, and the SetButtons overloads build a native Button on iOS or a tappable ThemeLabel
 * on Android. Each tap target calls OnConfirmationShow or OnDialogShow, which raise the
 * ShowConfirmation or ShowDialog event. ShowConfirmationBox and ShowDialogBox subscribe to those
 * events before showing the dialog. Their handlers complete a TaskCompletionSource and hide the
 * control.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Properties;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DialogBox : ContentView
    {
        /// <summary>
        /// Carries the answer from the No/Yes pair: true for Yes, false for No. Every handler added
        /// by ShowConfirmationBox stays attached, so one raise reaches each earlier subscriber as
        /// well.
        /// </summary>
        public event EventHandler<bool?> ShowConfirmation;

        /// <summary>
        /// Raised by the single acknowledge button. Each ShowDialogBox call adds a handler that
        /// completes that call's task.
        /// </summary>
        public event EventHandler ShowDialog;

        public DialogBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Question and Warning get the two-button layout and the other kinds get a single button.
        /// In every typed case an empty or null title falls back to a localized default. The
        /// default branch checks only for null, so an empty title is shown as empty.
        /// </summary>
        public void DisplayDialog(string title, string message, string? confirmationButton = null, string? cancelButton = null, MessageType messageType = MessageType.Standard)
        {
            DialogText.Text = message ?? string.Empty;

            // SetButtons(confirmation, cancel) appends without clearing, so the panel must be
            // emptied here first.
            ButtonPanel.Children.Clear();

            switch (messageType)
            {
                case MessageType.Question:
                    DialogIcon.Source = ImageFunctions.GetImageSource("question");
                    DialogTitle.Text = !string.IsNullOrEmpty(title) ? title : Properties.Resources.Question;
                    SetButtons(confirmationButton, cancelButton);
                    break;

                case MessageType.Warning:
                    DialogIcon.Source = ImageFunctions.GetImageSource("warning");
                    DialogTitle.Text = !string.IsNullOrEmpty(title) ? title : Properties.Resources.Warning;
                    SetButtons(confirmationButton, cancelButton);
                    break;

                case MessageType.Information:
                    DialogIcon.Source = ImageFunctions.GetImageSource("info");
                    DialogTitle.Text = !string.IsNullOrEmpty(title) ? title : Properties.Resources.Information;
                    SetButtons(cancelButton);
                    break;

                case MessageType.Error:
                    DialogIcon.Source = ImageFunctions.GetImageSource("error");
                    DialogTitle.Text = !string.IsNullOrEmpty(title) ? title : Properties.Resources.Error;
                    SetButtons(cancelButton);
                    break;

                case MessageType.Success:
                    DialogIcon.Source = ImageFunctions.GetImageSource("success");
                    DialogTitle.Text = !string.IsNullOrEmpty(title) ? title : Properties.Resources.Success;
                    SetButtons(cancelButton);
                    break;

                default:
                    // This branch sets no icon source, so the icon keeps whatever source it
                    // already had.
                    DialogTitle.Text = title != null ? title : Properties.Resources.DialogBox;
                    SetButtons(cancelButton);
                    break;
            }

            // The icon is shown only when a source is set. For example, Error with a resolved
            // "error" image makes the icon visible.
            DialogIcon.IsVisible = DialogIcon.Source != null;
            IsVisible = true;
        }

        /// <summary>
        /// Builds the single acknowledge control and labels it with cancelButton, or the localized
        /// OK when that is empty. Only iOS and Android get a control; on any other platform the
        /// panel stays empty.
        /// </summary>
        private void SetButtons(string? cancelButton)
        {
            ButtonPanel.Children.Clear();

            if (Device.RuntimePlatform == Device.iOS)
            {
                var okButton = new Button
                {
                    Text = !string.IsNullOrEmpty(cancelButton) ? cancelButton : Properties.Resources.OK,
                    AutomationId = "Ok",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Command = new Command(() => OnDialogShow()),
                };
                ButtonPanel.Children.Add(okButton);
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android a blue centered ThemeLabel with a Command acts as the button in place
                // of a native Button.
                ButtonPanel.Children.Add(new ThemeLabel
                {
                    TextColor = Color.Blue,
                    Text = !string.IsNullOrEmpty(cancelButton) ? cancelButton : Properties.Resources.OK,
                    AutomationId = "Ok",
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Command = new Command(() => OnDialogShow()),
                    Padding = new Thickness(10),
                });
            }
        }

        /// <summary>
        /// Builds No, then a one-pixel separator, then Yes. The same order and AutomationIds are
        /// used on both platforms. This overload does not clear the panel, so callers must clear it
        /// first.
        /// </summary>
        private void SetButtons(string? confirmationButton, string? cancelButton)
        {
            var separator = new StackLayout
            {
                WidthRequest = 1,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5),
            };
            // A dynamic resource lets the separator colour follow theme changes at runtime.
            separator.SetDynamicResource(VisualElement.BackgroundColorProperty, "MenuSeparatorColor");

            if (Device.RuntimePlatform == Device.iOS)
            {
                var noButton = new Button
                {
                    Text = !string.IsNullOrEmpty(cancelButton) ? cancelButton : Properties.Resources.No,
                    AutomationId = "No",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Command = new Command(() => OnConfirmationShow(false)),
                };
                ButtonPanel.Children.Add(noButton);

                ButtonPanel.Children.Add(separator);

                var yesButton = new Button
                {
                    Text = !string.IsNullOrEmpty(confirmationButton) ? confirmationButton : Properties.Resources.Yes,
                    AutomationId = "Yes",
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Command = new Command(() => OnConfirmationShow(true)),
                };
                ButtonPanel.Children.Add(yesButton);
            }
            if (Device.RuntimePlatform == Device.Android)
            {
                ButtonPanel.Children.Add(new ThemeLabel
                {
                    TextColor = Color.Blue,
                    Text = !string.IsNullOrEmpty(cancelButton) ? cancelButton : Properties.Resources.No,
                    AutomationId = "No",
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Command = new Command(() => OnConfirmationShow(false)),
                    Padding = new Thickness(10),
                });

                ButtonPanel.Children.Add(separator);

                ButtonPanel.Children.Add(new ThemeLabel
                {
                    TextColor = Color.Blue,
                    Text = !string.IsNullOrEmpty(confirmationButton) ? confirmationButton : Properties.Resources.Yes,
                    AutomationId = "Yes",
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Command = new Command(() => OnConfirmationShow(true)),
                    Padding = new Thickness(10),
                });
            }
        }

        /// <summary>
        /// The returned task resolves to true or false once a No/Yes control is tapped. A null
        /// argument is turned into false, so the task never resolves to null through this path.
        /// </summary>
        public Task<bool?> ShowConfirmationBox(string title, string message, string? confirmationButton = null, string? cancelButton = null, MessageType messageType = MessageType.Standard)
        {
            var task = new TaskCompletionSource<bool?>();

            // A TaskCompletionSource task reports WaitingForActivation until it is completed.
            // Handlers left over from earlier calls whose tasks have already finished therefore do
            // nothing. The check also stops SetResult from throwing on a second tap.
            ShowConfirmation += (sender, args) =>
            {
                try
                {
                    if (task?.Task != null && task.Task.Status == TaskStatus.WaitingForActivation)
                    {
                        if (args.HasValue)
                            task.SetResult(args);
                        else
                            task.SetResult(false);

                        IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are reported through QuickAccess instead of escaping the event raise,
                    // which would otherwise reach the tapped control's Command.
                    QuickAccess.TriggerError(ex, true);
                }
            };

            DisplayDialog(title, message, confirmationButton, cancelButton, messageType);

            // A confirmation always needs the No/Yes pair, whatever the message kind.
            if (messageType != MessageType.Question && messageType != MessageType.Warning)
            {
                // DisplayDialog has already added the single OK button for the non-question kinds,
                // and it must go before the pair is appended.
                ButtonPanel.Children.Clear();
                SetButtons(confirmationButton, cancelButton);
            }

            return task.Task;
        }

        /// <summary>
        /// Always resolves to true, because there is only one way to dismiss the dialog. For
        /// Question and Warning, though, DisplayDialog builds the No/Yes pair, and those controls
        /// raise ShowConfirmation rather than ShowDialog.
        /// </summary>
        public Task<bool> ShowDialogBox(string title, string message, string? cancelButton = null, MessageType messageType = MessageType.Standard)
        {
            var task = new TaskCompletionSource<bool>();

            ShowDialog += (sender, args) =>
            {
                try
                {
                    if (task?.Task != null && task.Task.Status == TaskStatus.WaitingForActivation)
                    {
                        task.SetResult(true);

                        IsVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    QuickAccess.TriggerError(ex, true);
                }
            };

            // No confirmation text is passed, so a Question or Warning pair falls back to the
            // localized Yes label.
            DisplayDialog(title, message, null, cancelButton, messageType);

            return task.Task;
        }

        /// <summary>
        /// Virtual so a subclass can intercept or change the answer before subscribers see it.
        /// </summary>
        public virtual void OnConfirmationShow(bool? confirm)
        {
            ShowConfirmation?.Invoke(this, confirm);
        }

        public virtual void OnDialogShow()
        {
            // The event carries no payload, so null is passed as its arguments.
            ShowDialog?.Invoke(this, null);
        }
    }
}
