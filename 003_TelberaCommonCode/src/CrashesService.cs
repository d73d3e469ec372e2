/*
 * Reports errors and usage events to App Center through static methods. Initialize starts App
 * Center with the Analytics and Crashes services and sets IsInitialized, which gates every crash
 * report sent afterwards. The MobilAction methods read SystemId, CloudUrl, Username and
 * IsAnalytics from SettingsService, send an analytics event built from them, and then switch
 * analytics on or off from the IsAnalytics setting. TrackInfo fills in page and tool properties
 * and sends them down either the error path or the event path. IsInitialized and the UserName
 * override are shared by every method.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;

namespace Telbera.Common.Code
{
    public static class CrashesService
    {
        #region Properties

        public static bool IsInitialized { get; private set; }


        /// <summary>
        /// When non-empty, this replaces the stored "Username" setting in every report.
        /// </summary>
        public static string UserName { get; set; }

        #endregion

        #region Methods


        public static void Initialize(string appSecretKey)
        {
            // The flag is set before AppCenter.Start, so the Write methods report to Crashes from
            // here on.
            IsInitialized = true;

            AppCenter.Start(appSecretKey,
                 typeof(Analytics), typeof(Crashes));
        }

        /// <summary>
        /// Writes the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public static void WriteExceptionMobilAction(Exception exception, Dictionary<string, string> extraData = null)
        {
            if (extraData == null)
                extraData = new Dictionary<string, string>();

            Dictionary<string, string> setting = SettingsService.Instance.

                               LoadSettings(new String[] { "SystemId", "CloudUrl", "Username", "IsAnalytics" });

            // The event is named from SystemId, for example "S1 - Errors". ApplicationName is
            // always "Mobile Action", whatever the caller passed in extraData.
            Analytics.TrackEvent(setting["SystemId"] + " - Errors", new Dictionary<string, string>
            {
                { "CloudURL", setting["CloudUrl"] },
                { "UserName", string.IsNullOrEmpty(UserName) ? setting["Username"] : UserName },
                {  "ApplicationName" , "Mobile Action" },
                { "PageName", extraData.GetValueOrDefault("PageName") },
                { "ToolDisplayText", extraData.GetValueOrDefault("ToolDisplayText") },
                { "ToolType", extraData.GetValueOrDefault("ToolType") },
            });
            // Dictionary.Add throws ArgumentException if the caller's extraData already has Error,
            // CloudURL or UserName.
            extraData.Add("Error", setting["SystemId"] + " - Errors");
            extraData.Add("CloudURL", setting["CloudUrl"]?.ToString());
            extraData.Add("UserName", string.IsNullOrEmpty(UserName) ? setting["Username"]?.ToString() : UserName);
            // A null or empty IsAnalytics counts as "True". Any other value must be "True" or
            // "False" (any case), or Convert.ToBoolean throws FormatException. The returned task
            // is not awaited.
            Analytics.SetEnabledAsync(Convert.ToBoolean(string.IsNullOrEmpty(setting["IsAnalytics"]) ? "True" : setting["IsAnalytics"]));


            // Only the crash report checks the flag. The analytics event above is sent either way.
            if (IsInitialized)
            {
                var code = exception?.StackTrace;
                var message = exception?.Message;
                // String concatenation treats null as empty, so a null exception gives an
                // attachment of blank lines.
                var typename = exception?.TargetSite?.DeclaringType?.FullName;
                var logs = new ErrorAttachmentLog[]
                {
                    ErrorAttachmentLog.AttachmentWithText (message+ Environment.NewLine +typename+ Environment.NewLine +code, "attachement.txt"),
                };
                Crashes.TrackError(exception, extraData, logs);


            }
        }

        public static void WriteException(Exception exception, Dictionary<string, string> extraData = null)
        {

            if (IsInitialized)
            {


                Crashes.TrackError(exception, extraData, Array.Empty<ErrorAttachmentLog>());
            }

        }




        public static void WriteError(String error, Dictionary<string, string> extraData = null)
        {


            // The wrapped exception is never thrown, so it has no stack trace.
            WriteExceptionCloud(new Exception(error), extraData);
        }

        public static void WriteExceptionCloud(Exception exception, Dictionary<string, string> extraData = null)
        {
            if (IsInitialized)
            {

                Crashes.TrackError(exception, extraData, Array.Empty<ErrorAttachmentLog>());
            }

        }


        /// <summary>
        /// The four keys are added with Add, so a properties dictionary that already holds any of
        /// them throws. With isError false, ex is ignored.
        /// </summary>
        public static void TrackInfo(Exception ex = null, Dictionary<string, string> properties = null, string appName = null, string pageName = null, string toolDisplayText = null, string toolType =null, bool isError = true)
        {
            if (properties == null)
                properties = new Dictionary<string, string>();

            properties.Add("ApplicationName", appName);
            properties.Add("PageName", pageName);
            properties.Add("ToolDisplayText", toolDisplayText);
            properties.Add("ToolType", toolType);

            if (isError)
                WriteExceptionMobilAction(ex, properties);
            else
                WriteEventMobilAction(properties);
        }

        public static void WriteEventMobilAction(Dictionary<string, string> extraData = null)
        {
            // Unlike the error path, this method does nothing at all until Initialize has run.
            if (IsInitialized)
            {
                if (extraData == null)
                    extraData = new Dictionary<string, string>();

                Dictionary<string, string> setting = SettingsService.Instance.

                                   LoadSettings(new String[] { "SystemId", "CloudUrl", "Username", "IsAnalytics" });

                // The event name is SystemId alone, with no " - Errors" suffix, which keeps usage
                // events apart from error events.
                Analytics.TrackEvent(setting["SystemId"], new Dictionary<string, string>
            {
                { "CloudURL", setting["CloudUrl"] },
                { "UserName", string.IsNullOrEmpty(UserName) ? setting["Username"] : UserName },
                {  "ApplicationName" , "Mobile Action" },
                { "PageName", extraData.GetValueOrDefault("PageName") },
                { "ToolDisplayText", extraData.GetValueOrDefault("ToolDisplayText") },
                { "ToolType", extraData.GetValueOrDefault("ToolType") },
            });


                Analytics.SetEnabledAsync(Convert.ToBoolean(string.IsNullOrEmpty(setting["IsAnalytics"]) ? "True" : setting["IsAnalytics"]));
            }
        }
    }

    #endregion
}
