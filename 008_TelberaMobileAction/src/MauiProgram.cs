/*
 * Builds the MAUI app by registering libraries, fonts, handlers and Application Insights logging.
 * It also adjusts the native mappings of the custom entry, editor and search bar controls, and
 * routes iOS universal-link activity into the app's link handling. An exception during
 * configuration is logged and the builder is still built. The app then starts with whatever was
 * registered before the failure.
 */
using Telbera.MobileAction.Common_Features;
using Telbera.MobileAction.CustomControls;
using Telbera.MobileAction.Platforms.iOS.CustomControls;
using Telbera.MobileAction.Platforms.iOS.DependencyService;
using Telbera.MobileAction.Templates;
using CommunityToolkit.Maui;
using Foundation;
using Maui.NullableDateTimePicker;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Compatibility.Hosting;
using Microsoft.Maui.LifecycleEvents;
using Microsoft.Maui.Platform;
using Mopups.Hosting;
using UIKit;
using ZXing.Net.Maui.Controls;

namespace Telbera.MobileAction;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder(useAppHost: true);
        try
        {
            builder
                .UseMauiApp<App>()
                .UseMauiCommunityToolkit()
                .ConfigureNullableDateTimePicker()
                .UseBarcodeReader()
                .ConfigureMopups()
                .ConfigureMauiHandlers((handlers) =>
                {
                    // Shell is rendered by the iOS custom handler instead of the default one.
                    handlers.AddHandler(typeof(Shell), typeof(Platforms.iOS.CustomControls.CustomShellHandler));
                })
                .UseMauiCompatibility()
                .ConfigureFonts(fonts =>
                {
                    fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                    fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
                    fonts.AddFont("Pacifico.ttf", "Pacifico");
                    fonts.AddFont("glyphicons-halflings-regular.ttf", "GlyphiconsHalflings");
                    fonts.AddFont("micra-bold-scan3.ttf", "MicraBold");
                })
                .ConfigureMauiHandlers(handlers => handlers.AddHandler(typeof(LogoLabel), typeof(LogoLabelHandler)))
                .ConfigureLifecycleEvents(lifecycle =>
                {
                    // Universal links arrive as continued user activities, and the returned value
                    // tells iOS whether the activity was handled.
                    lifecycle.AddiOS(ios => ios.ContinueUserActivity((app, userActivity, handler) =>
                    {
                        var result = HandleAppLinkiOSContinueUserActivity(userActivity);
                        return result;
                    }));
                });

            var logging =builder.Logging.AddApplicationInsights(configuration =>
            {
                // The telemetry initializer is created inside the configuration callback and also
                // stored on App, so App holds the same instance that enriches outgoing telemetry.
                var ApplicationInitializer = new ApplicationInitializer();
                App.ApplicationInitializer = ApplicationInitializer;
                configuration.TelemetryInitializers.Add(ApplicationInitializer);
                configuration.ConnectionString = "InstrumentationKey=00000000-0000-0000-0000-000000000000;IngestionEndpoint=https://eastus-8.in.applicationinsights.azure.com/;LiveEndpoint=https://eastus.livediagnostics.monitor.azure.com/;ApplicationId=00000000-0000-0000-0000-000000000000";

            }, options =>
            {
                // Log scopes are attached to telemetry, so values from BeginScope appear with each
                // entry.
                options.IncludeScopes = true;
            });




            // The mapping runs for every element, and the type checks send only the four custom
            // controls to their mappers while other elements pass through. The first matching
            // branch wins, so a control matching two of these types gets only the earlier mapper.
            Microsoft.Maui.Handlers.ElementHandler.ElementMapper.AppendToMapping("Classic", (handler, view) =>
            {
                if (view is CustomEntry)
                {
                    CustomEntryMapper.Map(handler, view);
                }
                else if (view is ExtendedCustomEntry)
                {
                    ExtendedCustomEntryMapper.Map(handler, view);
                }
                else if (view is ExtendedCustomSearchBar)
                {
                    ExtendedCustomSearchBarMapper.Map(handler, view);
                }
                else if (view is ExtendedCustomEditor)
                {
                    ExtendedCustomEditorMapper.Map(handler, view);
                }
            });

            Microsoft.Maui.Handlers.SearchBarHandler.Mapper.AppendToMapping("CancelButtonColor", (handler, view) => {
                var searchBar = handler.PlatformView;
                // This hides the native cancel button on every search bar without animation,
                // despite the mapping's name.
                searchBar.SetShowsCancelButton(false, false);
            });
        }
        catch (Exception ex)
        {
            App.AddoLogger.LogCritical(ex, ex.Message);
        }
        return builder.Build();
    }

    private static bool HandleAppLinkiOSContinueUserActivity(NSUserActivity userActivity)
    {
        Uri uri = null;
        try
        {
            // A null or malformed web page URL throws here, and the empty catch leaves uri null so
            // no link handling happens.
            uri = new Uri(userActivity.WebPageUrl.ToString());
        }
        catch { }

        // Only a parsed URI reaches App.HandleAppLink, yet true is returned even when parsing
        // failed.
        if (uri is not null)
        {
            App.HandleAppLink(uri);
        }
        // Always return true to indicate the link was handled
        return true;
    }
}
