using Xamarin.Forms;

namespace Telbera.Common.Controls.MarkdownView;

/// <summary>
/// Web view for Markdown text; ExtendedMarkdownView registers its Markdown property under this type.
/// </summary>
public class MarkdownView : WebView
{
}
