/*
 * Builds the main page from its XAML and logs any load failure as critical instead of crashing.
 */
using Microsoft.Extensions.Logging;

namespace Telbera.MobileAction;

public partial class MainPage : ContentPage
{
	public MainPage()
    {
        try
        {
            InitializeComponent();
        }
        catch (Exception ex)
        {
            App.AddoLogger.LogCritical(ex, ex.Message);
        }
     }

}
