/*
 * Builds the shell from its XAML and logs any load failure as critical instead of crashing.
 */
using Microsoft.Extensions.Logging;

namespace Telbera.MobileAction;

public partial class AppShell : Shell
{
	public AppShell()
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
