/*
 * Provides a footer panel built on a StackLayout that exposes a two-way bindable Text string and
 * stacks added views in its XAML-defined grid, one auto-height row per view.
 */
namespace Telbera.MobileAction.CustomControls;

public partial class FooterPanel : StackLayout
{
    public static readonly BindableProperty TextProperty =
    BindableProperty.Create(nameof(Text), typeof(string), typeof(FooterPanel), default(string),
                            BindingMode.TwoWay);

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public Microsoft.Maui.Controls.Grid Grid
    {
        get => footgrid;
        set => footgrid = value;
    }

    public FooterPanel()
    {
        InitializeComponent();
    }

    public void AddRow(Microsoft.Maui.IView view)
    {
        footgrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
        // The new row is the last definition, so the third AddRow call places its view in row 2.
        Grid.SetRow(view, footgrid.RowDefinitions.Count - 1);
        Grid.SetColumn(view, 0);
        Grid.SetRowSpan(view, 1);
        Grid.SetColumnSpan(view, 1);
        footgrid.Children.Add(view);
    }
}
