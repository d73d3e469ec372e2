// Stands in for the device's screen and touch: prints the current page's visible elements, numbered,
// and carries out the commands read from the console on them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace Telbera.MobileAction.Host
{
    public class ConsoleDevice
    {
        public const string Help = "commands: tap N | type N text | pick N index | back | quit";

        readonly Application application;
        readonly List<(Element Element, object Item)> shown = new List<(Element, object)>();
        Page shownMain, shownTop;
        string screen;

        public ConsoleDevice(Application application) => this.application = application;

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
            var text = Render();
            if (text != screen)
            {
                screen = text;
                Console.WriteLine(text);
            }
            return !Quit;
        }

        public string Render()
        {
            shown.Clear();
            var page = CurrentPage;
            if (page == null)
                return "(no page)";
            var builder = new StringBuilder();
            var background = page.BackgroundColor != Color.Default || !(page is ContentPage content) || content.Content == null ? page.BackgroundColor : content.Content.BackgroundColor;
            builder.AppendLine($"== {page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"")}, background {Hex(background)} ==");
            Walk(page, builder);
            return builder.ToString().TrimEnd();
        }

        static string Hex(Color color) => color == Color.Default ? "default" : color.ToHex();

        readonly HashSet<ScrollView> scrolls = new HashSet<ScrollView>();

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
            switch (element)
            {
                case Label label:
                    Add(builder, label, "label   " + TextOf(label));
                    return;
                case Entry entry:
                    Add(builder, entry, $"entry   [{(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}] {entry.Placeholder}{Disabled(entry)}");
                    return;
                case InputView input:
                    Add(builder, input, $"{input.GetType().Name.ToLowerInvariant()}  [{input.Text}]{Disabled(input)}");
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
                case ListView list:
                    var cells = list.TemplatedItems;
                    for (var i = 0; i < cells.Count; i++)
                        Add(builder, list, "item    " + TextOf(cells[i]), i);
                    return;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    Add(builder, view, "tap     " + TextOf(view));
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
            if (parts.Length == 0)
                return;
            var element = parts.Length > 1 && int.TryParse(parts[1], out var n) && n >= 1 && n <= shown.Count ? shown[n - 1] : default;
            switch (parts[0])
            {
                case "quit":
                    Quit = true;
                    return;
                case "back":
                    if (!application.MainPage.SendBackButtonPressed())
                        Console.WriteLine("(nothing to go back to)");
                    return;
                case "tap" when element.Element != null:
                    Tap(element.Element, element.Item);
                    return;
                case "type" when element.Element is InputView input:
                    input.Text = parts.Length > 2 ? parts[2] : string.Empty;
                    return;
                case "pick" when element.Element is Picker picker && parts.Length > 2 && int.TryParse(parts[2], out var index):
                    picker.SelectedIndex = index;
                    return;
            }
            Console.WriteLine(Help);
        }

        static void Tap(Element element, object item)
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
                    ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    return;
            }
            var view = element as View;
            var taps = view?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            if (element is Label label && label.FormattedText != null)
                taps.AddRange(label.FormattedText.Spans.SelectMany(span => span.GestureRecognizers.OfType<TapGestureRecognizer>()));
            foreach (var tap in taps)
                tap.SendTapped(view);
        }
    }
}
