/*
 * Shows the child menu entries of the page's parent item as a vertical list, themed from stored
 * settings with fallbacks to the current resource set. The constructor binds a new
 * ParentViewModel, fills the list through MainViewModel, starts loading the home image, then
 * applies header colors, the menu color and a full-screen width.
 */
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Code.MOST.Cloud.Appa.Common.Client.CloudObjects;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Services;
using Telbera.MobileAction.ViewModels;
using Microsoft.Maui.Graphics;


namespace Telbera.MobileAction.Views;

public partial class ParentPage : ContentPage
{
    MainViewModel MainViewModel;
    public ParentPage(MasterDetailMainPage page, AddoAppItem app, MainViewModel mainViewModel)
    {
        InitializeComponent();
        BackgroundColor = Code.Application.Instance.CurrentReources.PageBackgroundColor;
        // Must be set before FillMenuList runs, because that method fetches the items through it.
        this.MainViewModel = mainViewModel;
        var viewModel = new ParentViewModel(page);
        BindingContext = viewModel;
        TitleLabel.HorizontalOptions = MainViewModel.SetPageAlignment(app);
        // The menu background set later in the constructor replaces the separator color that
        // FillMenuList assigns.
        FillMenuList(page.ParentId);
        // Not awaited: the constructor continues, and btnHome gets its source once the file read
        // finishes.
        LoadHomeImageAsync();

        var headerColor = Code.Application.Instance.CurrentReources.HeaderBackgroundColor;
        var backgroundColor = Code.Application.Instance.CurrentReources.PageBackgroundColor;
        Shell.SetBackgroundColor(this, headerColor);
        Shell.SetTitleColor(this, Colors.White);
        Shell.SetForegroundColor(this, Colors.White);

        var mainDisplayInfo = DeviceDisplay.Current.MainDisplayInfo;
        // Dividing pixels by density gives device-independent units; for example, 1080 px at
        // density 2.75 is about 393.
        var width = mainDisplayInfo.Width / mainDisplayInfo.Density;

        string value = ThemeSettingsService.Instance.GetSetting("MenuItemBackgroundColor", "");
        Color menuItemBackgroundColor = (string.IsNullOrEmpty(value)) ? Code.Application.Instance.CurrentReources.MenuItemBackgroundColor : FromHexString(value);
        MenuList.BackgroundColor = menuItemBackgroundColor;
        MenuList.WidthRequest = width;

    }

    public void FillMenuList(long? ParentId)
    {
        string value = ThemeSettingsService.Instance.GetSetting("MenuSeparatorColor", "");
        Color separatorMenuItemBackgroundColor = (string.IsNullOrEmpty(value)) ? Code.Application.Instance.CurrentReources.MenuSeparatorColor : FromHexString(value);

       // Clearing first lets a repeat call rebuild the list without duplicates; every item,
       // including the last, is followed by a separator.
       MenuList.Children.Clear();
        var ds = MainViewModel.GetCustomApps(ParentId);
        foreach (var item in ds)
        {
            item.HeightRequest = 58;
            item.DisplayImageCircle = false;
            item.DisplayContentViewImageCircle = false; 
            MenuList.Children.Add(item);
            MenuList.Children.Add(new MenuListSeparator());
            MenuList.BackgroundColor = separatorMenuItemBackgroundColor;
        }
    }
    async Task LoadHomeImageAsync()
    {
        try
        {
            // A menu.png in the Theme folder under the user's documents overrides the bundled
            // menu.png; on any error the error is logged and the bundled image is used.
            var appDataPathFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Theme", "menu.png");
            if (System.IO.File.Exists(appDataPathFile))
            {
                byte[] imageBytes = await System.IO.File.ReadAllBytesAsync(appDataPathFile);
                btnHome.Source = ImageSource.FromStream(() => new MemoryStream(imageBytes));
            }
            else
            {
                string loginLogoFileName = "menu.png";
                btnHome.Source = ImageSource.FromFile(loginLogoFileName);
            }
        }
        catch (Exception ex)
        {
            App.AddoLogger.LogError(ex, "home png");
            string loginLogoFileName = "menu.png";
            btnHome.Source = ImageSource.FromFile(loginLogoFileName);
        }        
    }
    /// <summary>
    /// Accepts only six hex digits after every '#' is removed; for example, "#FF8000" gives bytes
    /// 255, 128 and 0, and channels 1.0, about 0.502 and 0. Empty input or any other length throws
    /// ArgumentException, and a non-hex digit makes Convert.ToByte throw a FormatException.
    /// </summary>
    public static Color FromHexString(string hex)
    {
        if (string.IsNullOrEmpty(hex))
        {
            throw new ArgumentException("Invalid hex string", nameof(hex));
        }

        // Remove any '#' character
        hex = hex.Replace("#", string.Empty);

        // Ensure the hex string is in the correct format
        if (hex.Length != 6)
        {
            throw new ArgumentException("Hex string must be 6 characters long", nameof(hex));
        }

        // Convert the hex string to RGB values
        var r = Convert.ToByte(hex.Substring(0, 2), 16);
        var g = Convert.ToByte(hex.Substring(2, 2), 16);
        var b = Convert.ToByte(hex.Substring(4, 2), 16);

        // Create and return the Color instance
        return new Color(r / 255f, g / 255f, b / 255f);
    }
}
