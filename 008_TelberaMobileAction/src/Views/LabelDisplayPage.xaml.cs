/*
 * Renders the given text as Markdown in a view whose scale follows a slider, and rebuilds that
 * view when the host page changes size. The constructor subscribes a resize handler only while
 * this layout has a parent, and SetMarkdownView turns newlines into HTML breaks and replaces the
 * displayed content.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Text.RegularExpressions;
using Telbera.MobileAction.ViewModels;
using Xamarin.Essentials;
using System.Threading.Tasks;
using Markdig;
using Telbera.MobileAction.Controls;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabelDisplayPage : StackLayout
    {
        public LabelDisplayPage(MasterDetailMainPage page, string displayText)
        {
            InitializeComponent();
            var viewModel = new LabelDisplayViewModel(page);

            EventHandler sizeHandler = (sender, args) => {
                SetMarkdownView(displayText);
            };
            page.SizeChanged += sizeHandler;
            // Removing before re-adding keeps at most one subscription; when Parent becomes null
            // the handler stays removed.
            PropertyChanged += (sender, args) => {
                if (args.PropertyName != nameof(Parent))
                    return;
                page.SizeChanged -= sizeHandler;
                if (Parent != null)
                    page.SizeChanged += sizeHandler;
            };

            SetMarkdownView(displayText);
            BindingContext = viewModel;
        }

        private async void SetMarkdownView(string displayText)
        {
            await Task.Delay(500);

            // The first pattern matches real newline characters, the second the two-character
            // sequence backslash plus n.
            var rawMarkdown = Regex.Replace(displayText, "\\n", "<br>");
            rawMarkdown = Regex.Replace(rawMarkdown, "\\\\n", "<br>");
            var htmlWebView = new ExtendedMarkdownView
            {
                Markdown = rawMarkdown,
                AnchorX = 0,
                AnchorY = 0,
                WidthRequest = 0,
                HeightRequest = 0,
                Margin = 5,
                BindingContext = MarkdownSlider

            };

            // The scale follows the slider's Value because BindingContext is the slider.
            htmlWebView.SetBinding(ExtendedMarkdownView.MarkdownScaleProperty, new Binding("Value"));

            // Each call, including every resize, swaps in a new view after a 500 ms delay.
            MarkdownContentView.Content = htmlWebView;
        }
    }
}
