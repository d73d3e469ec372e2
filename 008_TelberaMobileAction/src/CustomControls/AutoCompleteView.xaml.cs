/*
 * Combines a search bar with a drop-down results list. Typing raises DataRequested, awaits the
 * task the handler puts in the args, and fills ResultsListView with the items it returns. Tapping
 * a row sets SelectedItem, which runs Command. The bindable properties copy their values into the
 * inner SearchBar, LoadingLabel and ResultsListView through static change callbacks. IsLoading and
 * IsExpanded switch the loading overlay and the results panel on and off. The constructor picks
 * the search bar background from the theme settings or from the app resources.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Telbera.Common.Code;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Telbera.Common.Controls;
using System.Diagnostics.CodeAnalysis;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Services;

namespace Telbera.MobileAction.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AutoCompleteView : StackLayout
{
    /// <summary>
    /// Executed with the new SelectedItem whenever it changes, including with null when a new
    /// search clears the selection.
    /// </summary>
    public ICommand Command { get; set; }

    public object CommandParameter { get; set; }

    public string Text
    {
        get { return (string)GetValue(TextProperty); }
        set { SetValue(TextProperty, value); }
    }

    public string Placeholder
    {
        get { return (string)GetValue(PlaceholderProperty); }
        set { SetValue(PlaceholderProperty, value); }
    }

    public string LoadingText
    {
        get { return (string)GetValue(LoadingTextProperty); }
        set { SetValue(LoadingTextProperty, value); }
    }

    /// <summary>
    /// When true and a search returns no items, a label showing ResultNotFoundMsg is placed under
    /// the empty list.
    /// </summary>
    public bool ShowFilterMessage {get; set; }
    public Keyboard Keyboard
    {
        get { return (Keyboard)GetValue(KeyboardProperty); }
        set { SetValue(KeyboardProperty, value); }
    }

    public int ItemHeight
    {
        get { return (int)GetValue(ItemHeightProperty); }
        set { SetValue(ItemHeightProperty, value); }
    }

    private AutoCompleteItem _selectedItem;

    /// <summary>
    /// The setter only runs Command on a real change, so assigning the same item again does not
    /// execute it twice.
    /// </summary>
    public AutoCompleteItem SelectedItem
    {
        get { return _selectedItem; }
        protected set
        {
            if (_selectedItem != value)
            {
                _selectedItem = value;
                if (Command != null)
                    Command.Execute(value);
            }
        }
    }

    /// <summary>
    /// While true, the list is dimmed to 0.2 opacity and the loading content and spinner are shown;
    /// controls are touched only when the value actually changes.
    /// </summary>
    public bool IsLoading { get { return _isLoading; } protected set { if (_isLoading != value) { _isLoading = value; ResultsListView.Opacity = value ? 0.2 : 1; LoadingContentView.IsVisible = value; LoadingIndicator.IsRunning = value; } } }

    public bool IsExpanded { get { return _isExpanded; } protected set { if (_isExpanded != value) { _isExpanded = value; ResultsPanel.IsVisible = value; } } }

    public event DataRequestedEventHandler DataRequested;
    
    /// <summary>
    /// Acts as a busy flag: it is true while a request is pending, text changes during that time
    /// return early, and it is reset after completion or failure.
    /// </summary>
    public bool IsDataRetrieved {get; set; } 
    
    /// <summary>
    /// When true, tapping a row leaves the search text unchanged and no new search is started.
    /// </summary>
    public bool DisableOnSelectSearch { get; set; }
    public string ResultNotFoundMsg { get; set; } = string.Empty;

    public AutoCompleteView()
    {
        InitializeComponent();
        // Goes through the bindable property, so LoadingTextPropertyChanged copies the text into
        // LoadingLabel.
        LoadingText = Properties.Resources.Loading;
        SearchBar.CancelButtonColor = Color.Black;
        SearchBar.TextChanged += OnDataRequested;
        ResultsListView.ItemTapped += OnItemSelected;
        var theme = Xamarin.Forms.Application.Current.RequestedTheme;
        // A non-empty theme setting overrides the resource color, but only outside dark mode,
        // where DarkGray is always used.
        string alternateBoxColor = ThemeSettingsService.Instance.GetSetting("TextBoxBackgroundColor","");
        Color BoxColor ;
        if(!string.IsNullOrEmpty(alternateBoxColor))
        {
            BoxColor = FromHexString(alternateBoxColor);
        }
        else
        {
            BoxColor  = Telbera.MobileAction.Code.Application.Instance.CurrentReources.TextBoxBackgroundColor;
        }

        if (theme == OSAppTheme.Dark)
        {
            SearchBar.BackgroundColor = Color.DarkGray;
        }
        else
        {
            SearchBar.BackgroundColor = BoxColor;
        }
    }

    /// <summary>
    /// Accepts only RRGGBB, with every '#' removed first. For example, "#1A2B3C" gives r=26, g=43
    /// and b=60, which become 26/255, 43/255 and 60/255. Convert.ToByte with base 16 throws
    /// FormatException on non-hex digits.
    /// </summary>
    public static Color FromHexString(string hex)
    {
        if (string.IsNullOrEmpty(hex))
        {
            throw new ArgumentException("Invalid hex string", nameof(hex));
        }

        // Remove '#' if present
        hex = hex.Replace("#", string.Empty);

        // Three-digit and eight-digit alpha forms are rejected.
        if (hex.Length != 6)
        {
            throw new ArgumentException("Hex string must be 6 characters long", nameof(hex));
        }

        byte r = System.Convert.ToByte(hex.Substring(0, 2), 16);
        byte g = System.Convert.ToByte(hex.Substring(2, 2), 16);
        byte b = System.Convert.ToByte(hex.Substring(4, 2), 16);

        return new Color(r / 255f, g / 255f, b / 255f);
    }

    public void SetFocus()
    {
        SearchBar.Focus();
    }

    public void SetHeightRequest( double height)
    {
        ResultsPanel.HeightRequest = height;
    }
    private void OnItemSelected(object sender, ItemTappedEventArgs e)
    {
        AutoCompleteItem item =   (AutoCompleteItem)e.Item;
        if(!DisableOnSelectSearch)
        {
            // Writing the text raises TextChanged, so a search starts and clears SelectedItem
            // before the tapped item is assigned on the next line. That search later sees a
            // non-null SelectedItem and keeps the panel closed.
            SearchBar.Text = item?.Value;
        }
        SelectedItem = item;
        IsExpanded = false;
    }

    /// <summary>
    /// Async void, so failures cannot reach the caller. They are caught below and reported through
    /// CrashesService.
    /// </summary>
    private async void OnDataRequested(object sender, TextChangedEventArgs e)
    {
        try
        {
            // A change that arrives while a request is pending is dropped here. It is picked up by
            // the re-check after completion.
            if (DataRequested != null && IsDataRetrieved)
                return;
            // Resets the view before searching: clears the selection (running Command with null if
            // one was set), empties the list, shows the loading state and opens the panel.
            SelectedItem = null;
            ResultsListView.ItemsSource = null;
            IsLoading = true;
            IsExpanded = true;
            if (DataRequested != null && IsDataRetrieved == false)
                {
                IsDataRetrieved = true;
                    
                // Null text becomes an empty string, so handlers always receive a non-null search
                // term.
                var args = new DataRequestedEventHandlerArgs(e.NewTextValue ?? string.Empty);
                DataRequested(this, args);
                // The handler must have set args.Result during the synchronous DataRequested call;
                // it is awaited here and materialized once so it can be counted and enumerated.
                var filteredItems = (await args.Result).ToList();
                if (filteredItems.Count == 0 && ShowFilterMessage == true)
                {
                    ThemeLabel RelatedStock = new ThemeLabel {Text = ResultNotFoundMsg};
                    ResultsListView.ItemsSource = null;
                    // The panel's children are rebuilt so the not-found label sits below the list.
                    // The else branch rebuilds the panel without the label, which removes it
                    // again.
                    ResultsPanel.Children.Clear();
                    ResultsPanel.Children.Add(ResultsListView);
                    ResultsPanel.Children.Add(RelatedStock);
                }
                else
                {
                    ResultsPanel.Children.Clear();
                    ResultsPanel.Children.Add(ResultsListView);
                    if (filteredItems.Count != 0)
                    {
                        foreach (AutoCompleteItem obj in filteredItems)
                        {
                            // Strips spaces from Value, e.g. "New York" becomes "NewYork". An item
                            // with a null Value throws here and lands in the catch below.
                            obj.UniqueId =  obj.Value.Replace(" ", string.Empty);
                        }
                    }
                    
                    ResultsListView.ItemsSource = filteredItems;
                    // An item picked while the search ran keeps the panel closed.
                    IsExpanded = filteredItems.Count > 0 && SelectedItem == null;
                }
            }
            IsDataRetrieved = false;
            IsLoading = false;
            // Text typed while the request was pending is searched once the request completes.
            if (DataRequested != null && (SearchBar.Text ?? string.Empty) != (e.NewTextValue ?? string.Empty))
                OnDataRequested(sender, new TextChangedEventArgs(e.NewTextValue, SearchBar.Text));
        }
        catch(Exception ex)
        {
            // Clears both flags so the next keystroke can search again; the panel is left as it
            // was.
            IsDataRetrieved = false;
            IsLoading = false;
            CrashesService.TrackInfo(ex, null, null, null, "Error In Handling AutoCompleteView", "OnDataRequested", true);
        }
        
    }

    /// <summary>
    /// Assigning SearchBar.Text raises TextChanged, so setting Text also starts a search.
    /// </summary>
    private static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((AutoCompleteView)bindable).SearchBar.Text = (string)newvalue;
    }

    private static void PlaceholderPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((AutoCompleteView)bindable).SearchBar.Placeholder = (string)newvalue;
    }

    private static void LoadingTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((AutoCompleteView)bindable).LoadingLabel.Text = (string)newvalue;
    }

    private static void KeyboardPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((AutoCompleteView)bindable).SearchBar.Keyboard = (Keyboard)newvalue;
    }

    private static void ItemHeightPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var obj = (AutoCompleteView)bindable;
        var val = (int)newvalue;
        obj.ResultsListView.HasUnevenRows = false;
        // A positive height gives fixed rows of that size. Zero or a negative value gives -1, the
        // list view's default row height.
        obj.ResultsListView.RowHeight = val > 0 ? val : -1;
    }

    public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(AutoCompleteView), null, BindingMode.TwoWay, null, TextPropertyChanged);

    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create("Placeholder", typeof(string), typeof(AutoCompleteView), null, BindingMode.TwoWay, null, PlaceholderPropertyChanged);

    public static readonly BindableProperty LoadingTextProperty = BindableProperty.Create("LoadingText", typeof(string), typeof(AutoCompleteView), null, BindingMode.TwoWay, null, LoadingTextPropertyChanged);

    public static readonly BindableProperty KeyboardProperty = BindableProperty.Create("Keyboard", typeof(Keyboard), typeof(AutoCompleteView), Keyboard.Default, BindingMode.TwoWay, null, KeyboardPropertyChanged);

    /// <summary>
    /// Defaults to 0, which ItemHeightPropertyChanged maps to the default row height.
    /// </summary>
    public static readonly BindableProperty ItemHeightProperty = BindableProperty.Create("ItemHeight", typeof(int), typeof(AutoCompleteView), 0, BindingMode.TwoWay, null, ItemHeightPropertyChanged);

    public static readonly BindableProperty ResultNotFoundMsgProperty;

    public static readonly BindableProperty ShowFilterMessageProperty;

    private bool _isLoading;

    private bool _isExpanded;
}
