/*
 * Defines the arguments for an autocomplete data request, which carry the typed text and an
 * optional task that yields a list of items. It also defines an autocomplete item: a string
 * dictionary whose values make up both its display text and its value, with its own font size and
 * alignment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Telbera.Common.Code;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Telbera.MobileAction.Controls
{
    public class DataRequestedEventHandlerArgs : EventArgs
    {
        public string Text { get; set; }
        /// <summary>
        /// Stays null unless something assigns a task.
        /// </summary>
        public Task<List<AutoCompleteItem>> Result { get; set; } = null;

        public DataRequestedEventHandlerArgs(string text)
        {
            Text = text;
        }
    }

    public class AutoCompleteItem : Dictionary<string, string>, IThemeViewModel
    {
        /// <summary>
        /// Values are joined in dictionary enumeration order. For example, values "A" and "B" give
        /// "A" and "B" on separate lines here, while Value gives "A - B".
        /// </summary>
        public string Text => string.Join(Environment.NewLine, Values);

        public string Value => string.Join(" - ", Values);

        public double FontSize { get; set; }

        public TextAlignment TextAlign { get; set; }

        public string UniqueId { get; set; }

        public BaseApplication Application => Telbera.MobileAction.Code.Application.Instance;

        public AutoCompleteItem()
        {
        }

        /// <summary>
        /// The base dictionary constructor fills the entries from the given dictionary; alignment
        /// defaults to Start.
        /// </summary>
        public AutoCompleteItem(IDictionary<string, string> value, double fontSize, TextAlignment textAlign = TextAlignment.Start)
            : base(value)
        {
            FontSize = fontSize;
            TextAlign = textAlign;
        }
    }
}
