/*
 * Shows a header with text and an expander icon above a panel of row items, toggled by the icon's
 * command or a tap on the header layout. Each toggle goes through IsExpanded, which reloads the
 * icon images and then adds or removes the rows with a fade. Icons come from a Theme folder under
 * the user's documents folder when present, otherwise from the bundled image files. The bindable
 * Text value is copied into the header label.
 */
using Telbera.MobileAction.Controls;
using Microsoft.Extensions.Logging;

namespace Telbera.MobileAction.CustomControls;

public partial class ExpandablePanel : ContentView
{
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    private ImageSource _imageSourceExpand;
    private ImageSource _imageSourceCollapsed;
    private bool _isExpanded;
    /// <summary>
    /// The setter refreshes only on a real change, so the constructor calls both refresh methods
    /// itself for the initial false state.
    /// </summary>
    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            if (_isExpanded != value)
            {
                _isExpanded = value;
                RefreshExpanderImage();
                RefreshGrid();
            }
        }
    }
    private readonly List<RowItem> _rowItems;
    public static readonly BindableProperty TextProperty =
    BindableProperty.Create(nameof(Text), typeof(string), typeof(ExpandablePanel), propertyChanged: TextPropertyChanged);

    public ExpandablePanel(List<RowItem> rowItems)
    {
        InitializeComponent();
        // Gives the icon a source at once, since the themed images load asynchronously afterwards.
        Expander.Source = ImageSource.FromFile("expandercollapsed.png");
        // A null list becomes empty, so RefreshGrid can read Count without a null check.
        _rowItems = rowItems ?? new List<RowItem>();
        RefreshExpanderImage();
        RefreshGrid();
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            ExpanderText.FontSize = 15;
        }
        Expander.Command = new Command(() =>
        {
            IsExpanded = !IsExpanded;
        });
        TapGestureRecognizer tapRecognizer = new();
        tapRecognizer.Tapped += new EventHandler<TappedEventArgs>(OnExpanderLayoutTapped);
        ExpanderLayout.GestureRecognizers.Add(tapRecognizer);
    }

    public void OnExpanderLayoutTapped(object sender, EventArgs e)
    {
        IsExpanded = !IsExpanded;
        RefreshExpanderImage();
    }

    /// <summary>
    /// Both images are read again on every call, and the icon is assigned only after both loads
    /// finish. An expanded panel shows the image held in _imageSourceCollapsed, which is loaded
    /// from "expanderexpanded.png".
    /// </summary>
    private async void RefreshExpanderImage()
    {
        await ExpandImageAsync();
        await CollapsedImageAsync();
        Expander.Source = IsExpanded ? _imageSourceCollapsed : _imageSourceExpand;
    }
    private async Task ExpandImageAsync()
    {
        try
        {
            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Theme", "expandercollapsed.png");
            if (File.Exists(filePath))
            {
                {
                    byte[] imageBytes = await File.ReadAllBytesAsync(filePath);
                    // The bytes are captured once, and each stream request gets a new MemoryStream
                    // positioned at the start.
                    _imageSourceExpand = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                    return;
                }
            }
            _imageSourceExpand = ImageSource.FromFile("expandercollapsed.png");
            return;
        }
        catch (Exception Ex)
        {
            App.WelralinLogger.LogError(Ex, "expandercollapsed");
            _imageSourceExpand = ImageSource.FromFile("expandercollapsed.png");
        }
    }

    private async Task CollapsedImageAsync()
    {
        try
        {
            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Theme", "expanderexpanded.png");
            if (File.Exists(filePath))
            {
                {
                    byte[] imageBytes = await File.ReadAllBytesAsync(filePath);
                    _imageSourceCollapsed = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                    return;
                }
            }
            _imageSourceCollapsed = ImageSource.FromFile("expanderexpanded.png");
            return;
        }
        catch (Exception Ex)
        {
            App.WelralinLogger.LogError(Ex, "expanderexpanded");
            _imageSourceCollapsed = ImageSource.FromFile("expanderexpanded.png");
        }
    }
    private void RefreshGrid()
    {
        // Rows are added before the fade-in, but removed only after the fade-out finishes, so they
        // stay visible while fading out.
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            if (IsExpanded && _rowItems.Count > 0)
            {
                foreach (var rowItem in _rowItems)
                {
                    ContentPanel.Children.Add(rowItem);
                }
            }

            await ContentPanel.FadeTo(IsExpanded ? 1 : 0);
            if (!IsExpanded && ContentPanel.Children is not null && ContentPanel.Children.Count > 0)
            {
                ContentPanel.Children.Clear();
            }
        });
    }
    /// <summary>
    /// Runs as a static callback for every Text change and forwards the new value to the header
    /// label.
    /// </summary>
    static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((ExpandablePanel)bindable).ExpanderText.Text = (string)newvalue;
    }
}
