// Stands in for the device's screen and touch: prints the current page's visible elements, numbered,
// and carries out the commands read from the console on them. As the platform does, it marks the pages
// it shows as platform-enabled and shows their alerts, action sheets and prompts, and those of Acr.UserDialogs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Telbera.MobileAction.Host
{
    public class ConsoleDevice
    {
        public const string Help = "commands: tap N | type N text | pick N index | sign N file | back | quit";

        readonly Application application;
        readonly List<(Element Element, object Item)> shown = new List<(Element, object)>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly List<string> notices = new List<string>();
        TaskCompletionSource<string> answer;
        Page shownMain, shownTop;
        string screen;

        public ConsoleDevice(Application application)
        {
            this.application = application;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => Open(page, new Dialog("alert", alert.Title, alert.Message, alert.Result.Task, () => alert.SetResult(false))
                .Button(alert.Accept, () => alert.SetResult(true)).Button(alert.Cancel, () => alert.SetResult(false))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) =>
            {
                var dialog = new Dialog("action sheet", sheet.Title, null, sheet.Result.Task, () => sheet.SetResult(sheet.Cancel));
                foreach (var button in new[] { sheet.Destruction }.Concat(sheet.Buttons ?? Enumerable.Empty<string>()).Append(sheet.Cancel))
                    dialog.Button(button, () => sheet.SetResult(button));
                Open(page, dialog);
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, prompt) =>
            {
                var dialog = new Dialog("prompt", prompt.Title, prompt.Message, prompt.Result.Task, () => prompt.SetResult(null)) { Text = prompt.InitialValue ?? string.Empty, Placeholder = prompt.Placeholder };
                Open(page, dialog.Button(prompt.Accept, () => prompt.SetResult(dialog.Text)).Button(prompt.Cancel, () => prompt.SetResult(null)));
            });
            UserDialogs.Show = text => Device.BeginInvokeOnMainThread(() => notices.Add(text));
            UserDialogs.ReadAnswer = () => (answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously)).Task;
        }

        /// <summary>
        /// An alert, action sheet or prompt that a page opened: it stays on the screen until a button, the back key or
        /// the app answers it.
        /// </summary>
        class Dialog
        {
            public Dialog(string kind, string title, string message, Task result, Action back)
            {
                Lines = $"== {kind}{(string.IsNullOrEmpty(title) ? "" : " \"" + title + "\"")} ==" + (string.IsNullOrEmpty(message) ? "" : "\n     " + message);
                Result = result;
                Back = back;
            }

            public string Lines { get; }
            public Task Result { get; }
            public Action Back { get; }
            public List<(string Text, Action Press)> Buttons { get; } = new List<(string, Action)>();
            public string Text { get; set; }
            public string Placeholder { get; set; }

            public Dialog Button(string text, Action press)
            {
                if (text != null)
                    Buttons.Add((text, press));
                return this;
            }
        }

        /// <summary>
        /// Shows the dialog of a page of this app; a dialog opened by an app that an earlier start made is left alone.
        /// </summary>
        void Open(Element page, Dialog dialog)
        {
            while (page.Parent != null)
                page = page.Parent;
            if (page == application || !(page is Application))
                dialogs.Add(dialog);
        }

        Dialog OpenDialog
        {
            get
            {
                dialogs.RemoveAll(dialog => dialog.Result.IsCompleted);
                return dialogs.FirstOrDefault();
            }
        }

        public bool Quit { get; set; }

        /// <summary>
        /// The page on top: the last modal page, else the current page of the navigation, flyout or tabs.
        /// </summary>
        public Page CurrentPage => Top(application.MainPage);

        static Page Top(Page page)
        {
            var modal = page?.Navigation.ModalStack.LastOrDefault();
            if (modal != null && modal != page)
                return Top(modal);
            return page switch
            {
                NavigationPage navigation => Top(navigation.CurrentPage),
                MasterDetailPage masterDetail => Top(masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail),
                FlyoutPage flyout => Top(flyout.IsPresented ? flyout.Flyout : flyout.Detail),
                MultiPage<Page> tabs => Top(tabs.CurrentPage),
                _ => page
            };
        }

        /// <summary>
        /// Called when the main thread has nothing to do: shows a new page as the platform does
        /// (appearing, disappearing) and prints the screen when it has changed.
        /// </summary>
        public bool OnIdle()
        {
            if (application.MainPage != shownMain)
            {
                shownMain?.SendDisappearing();
                shownMain = application.MainPage;
                shownMain?.SendAppearing();
            }
            var top = CurrentPage;
            if (top != shownTop)
            {
                shownTop?.SendDisappearing();
                shownTop = top;
                top?.SendAppearing();
            }
            foreach (var page in application.MainPage == null ? new Page[0] : application.MainPage.Navigation.ModalStack.Append(application.MainPage))
                Enable(page);
            var text = Render();
            if (text != screen)
            {
                screen = text;
                Console.WriteLine(text);
            }
            return !Quit;
        }

        /// <summary>
        /// Marks the page and the pages in it as shown by a platform, so that they send their alerts and action sheets.
        /// </summary>
        static void Enable(Page page)
        {
            ((IVisualElementController)page).IsPlatformEnabled = true;
            foreach (var child in page.LogicalChildren.OfType<Page>())
                Enable(child);
        }

        /// <summary>
        /// The screen: the open dialog, else the current page; then the toasts and alerts of Acr.UserDialogs since the last command.
        /// </summary>
        public string Render()
        {
            shown.Clear();
            var builder = new StringBuilder();
            var dialog = OpenDialog;
            if (dialog != null)
            {
                // An open dialog replaces the page in the printout, while on a device the page
                // stays visible behind it; only the first unanswered dialog in the list is shown.
                builder.AppendLine(dialog.Lines);
                if (dialog.Text != null)
                    builder.AppendLine($"  1. entry   [{dialog.Text}] {dialog.Placeholder}");
                var first = dialog.Text != null ? 2 : 1;
                for (var i = 0; i < dialog.Buttons.Count; i++)
                    builder.AppendLine($"{first + i,3}. button  {dialog.Buttons[i].Text}");
            }
            else if (CurrentPage == null)
                builder.AppendLine("(no page)");
            else
                RenderPage(CurrentPage, builder);
            notices.ForEach(notice => builder.AppendLine(notice));
            return builder.ToString().TrimEnd();
        }

        void RenderPage(Page page, StringBuilder builder)
        {
            var background = page.BackgroundColor != Color.Default || !(page is ContentPage content) || content.Content == null ? page.BackgroundColor : content.Content.BackgroundColor;
            builder.AppendLine($"== {page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"")}, background {Hex(background)} ==");
            Walk(page, builder);
        }

        static string Hex(Color color) => color == Color.Default ? "default" : color.ToHex();

        readonly HashSet<ScrollView> scrolls = new HashSet<ScrollView>();
        readonly HashSet<VisualElement> focusables = new HashSet<VisualElement>();
        VisualElement focused;

        void Add(StringBuilder builder, Element element, string text, object item = null)
        {
            shown.Add((element, item));
            builder.AppendLine($"{shown.Count,3}. {text}");
        }

        void Walk(Element element, StringBuilder builder)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            // There is no screen to scroll: a requested scroll is finished at once.
            if (element is ScrollView scroll && scrolls.Add(scroll))
                ((IScrollViewController)scroll).ScrollToRequested += (sender, args) => ((IScrollViewController)scroll).SendScrollFinished();
            // The app's Focus() and Unfocus() ask the platform, which moves the focus.
            if (element is VisualElement focusable && focusables.Add(focusable))
                focusable.FocusChangeRequested += (sender, args) => args.Result = Focus(focusable, args.Focus);
            switch (element)
            {
                case Label label:
                    Add(builder, label, "label   " + TextOf(label));
                    return;
                case Entry entry:
                    Add(builder, entry, $"entry   [{(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}] {entry.Placeholder}{Disabled(entry)}");
                    return;
                case InputView input:
                    Add(builder, input, $"{input.GetType().Name.ToLowerInvariant()}  [{input.Text}]{(string.IsNullOrEmpty(input.Placeholder) ? "" : " " + input.Placeholder)}{Disabled(input)}");
                    return;
                case Button button:
                    Add(builder, button, $"button  {button.Text}{Disabled(button)}");
                    return;
                case ImageButton imageButton:
                    Add(builder, imageButton, $"image button {Describe(imageButton.Source)}{Disabled(imageButton)}");
                    return;
                case Picker picker:
                    var items = string.Join(" | ", picker.Items.Select((text, i) => $"{i}: {text}"));
                    Add(builder, picker, $"picker  {picker.Title}: {picker.SelectedItem ?? "-"}  ({items}){Disabled(picker)}");
                    return;
                case Switch toggle:
                    Add(builder, toggle, $"switch  {(toggle.IsToggled ? "on" : "off")}{Disabled(toggle)}");
                    return;
                case CheckBox check:
                    Add(builder, check, $"check   {(check.IsChecked ? "[x]" : "[ ]")}{Disabled(check)}");
                    return;
                case Image image:
                    Add(builder, image, "image   " + Describe(image.Source));
                    return;
                case WebView web:
                    // The page as text: an HTML page without its tags, else its address.
                    Add(builder, web, "web     " + (web.Source is HtmlWebViewSource html ? Regex.Replace(html.Html ?? "", "<[^>]*>", " ").Trim() : (web.Source as UrlWebViewSource)?.Url));
                    return;
                case SignaturePad.Forms.SignaturePadView pad:
                    Add(builder, pad, "signature " + (pad.ImagePath == null ? "(blank)" : Path.GetFileName(pad.ImagePath)));
                    return;
                case ListView list:
                    var cells = list.TemplatedItems;
                    for (var i = 0; i < cells.Count; i++)
                        Add(builder, list, "item    " + TextOf(cells[i]), i);
                    return;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    Add(builder, view, "tap     " + TextOf(view));
                    // Unlike the cases above, this breaks instead of returning, so the children of
                    // a tappable view are listed and numbered as well.
                    break;
            }
            foreach (var child in element.LogicalChildren)
                Walk(child, builder);
        }

        static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

        static string Describe(ImageSource source) => source switch
        {
            FileImageSource file => file.File,
            UriImageSource uri => uri.Uri?.ToString(),
            null => "(none)",
            _ => ""
        };

        /// <summary>
        /// The texts shown inside an element, joined.
        /// </summary>
        static string TextOf(Element element) => element switch
        {
            Label label => label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(span => span.Text)) : label.Text,
            TextCell cell => string.Join(" ", new[] { cell.Text, cell.Detail }.Where(text => !string.IsNullOrEmpty(text))),
            ViewCell cell => TextOf(cell.View),
            Button button => button.Text,
            null => "",
            _ => string.Join(" ", element.LogicalChildren.Select(TextOf).Where(text => !string.IsNullOrEmpty(text)))
        };

        /// <summary>
        /// Carries out one command typed on the console.
        /// </summary>
        public void Execute(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            notices.Clear();
            if (answer != null && line.Trim() != "quit")
            {
                // A prompt of Acr.UserDialogs takes the whole line as its answer.
                var waiting = answer;
                answer = null;
                waiting.SetResult(line.Trim());
                return;
            }
            if (parts.Length == 0)
                return;
            var dialog = OpenDialog;
            if (dialog != null && parts[0] != "quit")
            {
                Answer(dialog, parts);
                return;
            }
            var element = parts.Length > 1 && int.TryParse(parts[1], out var n) && n >= 1 && n <= shown.Count ? shown[n - 1] : default;
            switch (parts[0])
            {
                case "quit":
                    Quit = true;
                    return;
                case "back":
                    // With no open dialog, back goes to the main page's handler; when nothing
                    // handles it, only a message is printed, where Android would close the
                    // activity.
                    if (!application.MainPage.SendBackButtonPressed())
                        Console.WriteLine("(nothing to go back to)");
                    return;
                case "tap" when element.Element != null:
                    Tap(element.Element, element.Item);
                    return;
                case "type" when element.Element is InputView input:
                    // The whole text is set in one assignment, so TextChanged is raised once
                    // rather than once per keystroke as typing on a device does, and Completed is
                    // never sent because no return key is pressed.
                    input.Text = parts.Length > 2 ? parts[2] : string.Empty;
                    return;
                case "pick" when element.Element is Picker picker && parts.Length > 2 && int.TryParse(parts[2], out var index):
                    // The index is set directly on SelectedIndex; no picker dialog opens as it
                    // does on an Android device.
                    picker.SelectedIndex = index;
                    return;
                case "sign" when element.Element is SignaturePad.Forms.SignaturePadView pad && parts.Length > 2 && File.Exists(DataFile(parts[2])):
                    // A file from the data folder is assigned as the signature image, where a
                    // device takes ink drawn on the pad.
                    pad.ImagePath = DataFile(parts[2]);
                    return;
            }
            Console.WriteLine(Help);
        }

        /// <summary>
        /// A command while a dialog is open: tap one of its buttons, type the prompt's text, or back to dismiss it.
        /// </summary>
        void Answer(Dialog dialog, string[] parts)
        {
            var n = parts.Length > 1 && int.TryParse(parts[1], out var number) ? number - (dialog.Text != null ? 2 : 1) : -2;
            if (parts[0] == "back")
                dialog.Back();
            else if (parts[0] == "tap" && n >= 0 && n < dialog.Buttons.Count)
                dialog.Buttons[n].Press();
            else if (parts[0] == "type" && n == -1)
                dialog.Text = parts.Length > 2 ? parts[2] : string.Empty;
            else
                Console.WriteLine(Help);
        }

        /// <summary>
        /// A file in the data folder, where the signature images are.
        /// </summary>
        static string DataFile(string name) => Path.Combine(Xamarin.Forms.DependencyService.Get<DependencyService.IFileService>().DocumentsPath, name);

        /// <summary>
        /// Gives the element the focus or takes it away; as on a device, one element has the focus at a time.
        /// </summary>
        bool Focus(VisualElement element, bool focus)
        {
            if (focus && focused != null && focused != element)
                Focus(focused, false);
            ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focus);
            focused = focus ? element : focused == element ? null : focused;
            return true;
        }

        void Tap(Element element, object item)
        {
            if (element is VisualElement visual && !visual.IsEnabled)
                return;
            switch (element)
            {
                case Button button:
                    button.SendClicked();
                    return;
                case ImageButton imageButton:
                    imageButton.SendClicked();
                    return;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return;
                case CheckBox check:
                    check.IsChecked = !check.IsChecked;
                    return;
                case ListView list:
                    list.NotifyRowTapped((int)item, list.TemplatedItems[(int)item]);
                    return;
                case InputView input:
                    Focus(input, true);
                    return;
            }
            var view = element as View;
            var taps = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            // On a device only the span under the finger fires; here a label with formatted text
            // fires its own tap recognizers and those of every span, each with the label as
            // sender.
            if (element is Label label && label.FormattedText != null)
                taps.AddRange(label.FormattedText.Spans.SelectMany(span => span.GestureRecognizers.OfType<TapGestureRecognizer>()));
            foreach (var tap in taps)
                tap.SendTapped(view);
        }
    }
}
