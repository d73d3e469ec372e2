/*
 * Shows the splash screen at start-up, then hands over to the login page. The constructor
 * initializes the app, applies a theme from saved settings and starts the image load without
 * awaiting it. That task sets the background color and image, waits two seconds, and replaces the
 * application's MainPage with a LoginPage. Hex strings saved as theme colors are turned into
 * colors by FromHex.
 */
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Services;
using System.Threading.Tasks;
using System.Xml.Linq;
using Telbera.Common.Code;
using Microsoft.Maui.Graphics;
using Telbera.MobileAction.Resources.Languages;
using System.Xml.Serialization;

namespace Telbera.MobileAction.Views;
public partial class SplashPage : ContentPage
{
    private Image splashImage;

    public SplashPage()
	{
        try
        {
            InitializeComponent();
            App.Initialize();
            LoadSettings();
            LoadSplashImageAsync();
        }
        catch (Exception)
        {
            // Rethrows unchanged, so a failure in App.Initialize, LoadSettings or theme parsing
            // still stops the page from being built.
            throw;
        }        
	}

    async Task LoadSplashImageAsync()
    {
        try
        {
            var value = ThemeSettingsService.Instance.GetSetting("SplashThemeColor", "");
            Color splashBackGroundColor = (string.IsNullOrEmpty(value)) ? Code.Application.Instance.CurrentReources.SplashScreenBackground : FromHex(value);
            pgSplash.BackgroundColor = splashBackGroundColor;            
            var appDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Theme", "splashscreen.png");
            if (System.IO.File.Exists(appDataPath))
            {
                byte[] imageBytes = await System.IO.File.ReadAllBytesAsync(appDataPath);
                splashImg.Source = ImageSource.FromStream(() => new MemoryStream(imageBytes));
            }
            else
            {
                string loginLogoFileName = "telberanewlogo.png";
                splashImg.Source = ImageSource.FromFile(loginLogoFileName);
            }
        }
        catch (Exception ex)
        {
            App.AddoLogger.LogError(ex, "SplashScreen");
            string loginLogoFileName = "telberanewlogo.png";
            splashImg.Source = ImageSource.FromFile(loginLogoFileName);
        }

        // Placed after the try/catch, so the delay and the switch to the login page happen even
        // when loading the image failed.
        await Task.Delay(2000);
        Application.Current.MainPage = new LoginPage(false);
    }
    private void LoadSettings()
    {
        string ThemeName = string.Empty;
        // Reads the saved values in one call; only the ThemeName and ThemeXmlDefinition keys are
        // looked up below.
        var settings = Telbera.Common.Code.MauiSettingsService.Instance.LoadSettings(
            "CloudUrl",
            "SystemId",
            "Username",
            "Password",
            "RememberMe",
            "IsDemo",
            "Configuration",
            "ThemeName",
            "ThemeXmlDefinition"
        );     

        if(Application.Current != null)
        {
            string tName = ThemeSettingsService.Instance.GetSetting("ThemeName", ""); ;
            string exName = settings["ThemeName"];
            Code.Application.Instance.CustomXMLDefinition = settings["ThemeXmlDefinition"]; 
            // A null definition skips both theme selection and resource replacement. An empty one
            // selects DefaultTheme; otherwise the theme name is the root element's local name, so
            // a root of <Ocean> selects Ocean. Malformed XML makes XDocument.Parse throw out of
            // the constructor.
            if (Code.Application.Instance.CustomXMLDefinition != null)
            {
                if (Code.Application.Instance.CustomXMLDefinition != string.Empty)
                {
                    ThemeName = XDocument.Parse(Code.Application.Instance.CustomXMLDefinition).Root.Name.LocalName.ToString();
                }
                else{
                    ThemeName = "DefaultTheme";
                }
                if (ThemeName == "DefaultTheme")
                {
                    Code.Application.Instance.Configuration.SelectedTheme = "DefaultTheme";
                    
                }
                else
                {
                    Code.Application.Instance.Configuration.SelectedTheme = ThemeName;
                }
            }

            if (Code.Application.Instance.CustomXMLDefinition != null)
            {
                ResourceDictionary themeResourceDictionary = Code.AdjustThemes.AdjustTheme(Code.Application.Instance.CustomXMLDefinition, Code.Application.Instance.Configuration.SelectedTheme);
                // Assigns rather than merges, so the dictionary built by AdjustTheme replaces the
                // application's resources.
                Application.Current.Resources = themeResourceDictionary;
            }
            
        }
    }
    /// <summary>
    /// Accepts six digits as RRGGBB, made opaque by prefixing FF, or eight digits as AARRGGBB; for
    /// example, "#80FF0000" gives alpha 128, red 255, green 0 and blue 0. Fewer digits make
    /// Substring throw, and digits past the eighth are ignored.
    /// </summary>
    public static Color FromHex(string hex)
    {
        // Remove the '#' character, if present
        hex = hex.Replace("#", string.Empty);

        // Ensure the hex string is in the correct format (#RRGGBB or #AARRGGBB)
        if (hex.Length == 6)
        {
            hex = "FF" + hex; // Add alpha component if missing
        }

        // Parse the hex string into RGBA components
        byte a = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte r = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);

        // Create a Maui.Color instance from the parsed components
        return Color.FromRgba(r, g, b, a);
    }

}
