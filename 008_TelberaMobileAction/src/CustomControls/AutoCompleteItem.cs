/*
 * Wraps a string dictionary as one autocomplete entry, exposing its values in two joined forms
 * along with font size and alignment; for values A and B, Text gives "A" and "B" on separate
 * lines.
 */
using Telbera.Common.Code;
using Telbera.MobileAction.Code;

namespace Telbera.MobileAction.CustomControls;

public class AutoCompleteItem : Dictionary<string, string>, IThemeViewModel
{
    public AutoCompleteItem() { }

    public AutoCompleteItem(IDictionary<string, string> value, double fontSize, TextAlignment textAlign = TextAlignment.Start) : base(value)
    {
        FontSize = fontSize;
        TextAlign = textAlign;
    }

    public string Text => string.Join(Environment.NewLine, Values);

    /// <summary>
    /// The same values as Text on one line: A and B give "A - B", in the dictionary's enumeration
    /// order.
    /// </summary>
    public string Value => string.Join(" - ", Values);

    public double FontSize { get; set; }

    public TextAlignment TextAlign { get; set; }

    public string UniqueId { get; set; }

    public BaseApplication Application => Code.Application.Instance;
}
