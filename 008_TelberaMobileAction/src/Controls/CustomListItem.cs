/*
 * Lays out a list entry as a two-column grid. The entry's content fills the first column, and a
 * fixed 40-wide remove button sits in the second. A tap on the grid runs Command and a click on
 * the button runs RemoveCommand, each with its own parameter. CustomLine draws a one-unit
 * light-gray separator.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// A list entry: its content, tapped to run Command, and a remove button that runs RemoveCommand.
    /// </summary>
    public class CustomListItem : Grid
    {
        private readonly Button removeButton = new Button { Text = "X", WidthRequest = 40, VerticalOptions = LayoutOptions.Center };
        private View customContent;

        public CustomListItem()
        {
            // Column 0 takes the remaining width and column 1 fits the button.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Children.Add(removeButton, 1, 0);
            var tap = new TapGestureRecognizer();
            // When Command is null, a tap does nothing.
            tap.Tapped += (sender, args) => Command?.Execute(CommandParameter);
            GestureRecognizers.Add(tap);
            removeButton.Clicked += (sender, args) => RemoveCommand?.Execute(RemoveCommandParameter);
        }

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public ICommand RemoveCommand { get; set; }

        public object RemoveCommandParameter { get; set; }

        public View CustomContent
        {
            get => customContent;
            set
            {
                // Removes the previous content before adding the new one, so the first column
                // holds one content view at a time.
                if (customContent != null)
                {
                    Children.Remove(customContent);
                }

                customContent = value;
                Children.Add(value, 0, 0);
            }
        }
    }

    /// <summary>
    /// A thin line between list entries.
    /// </summary>
    public class CustomLine : BoxView
    {
        public CustomLine()
        {
            HeightRequest = 1;
            Color = Color.LightGray;
        }
    }
}
