/*
 * Keeps the app's local configuration in an Entity Framework Core store reached through
 * AppsContext: the environment record for the signed-in user, themes, translation texts, app and
 * page definitions, user documents and a single push-notification record. Each method opens and
 * disposes its own context, so any entity it returns is detached; the update methods that first
 * read through another method reattach the entity with Update before saving. Page readers turn the
 * stored JsonRows string into the Rows list. Every method catches exceptions, reports them through
 * QuickAccess.TriggerError and returns a fallback, which may be null, false or an empty object
 * depending on the method.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalEntity;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbera.MobileAction.DataModels
{
    /// <summary>
    /// Stateless static facade; the only shared state is the database behind AppsContext and the
    /// current Application.Instance.AppInfo used to pick the environment.
    /// </summary>
    public class ConfigurationManager
    {
        /// <summary>
        /// Returns the environment whose CloudServer, UserName and SystemId all equal the current
        /// AppInfo values, or null when none matches.
        /// </summary>
        public static EnvironmentModel GetEnvironment()
        {
            try
            {
                using (var context = new AppsContext())
                    return context.EnvironmentModels.FirstOrDefault(i => i.CloudServer == Application.Instance.AppInfo.CloudServer && i.UserName == Application.Instance.AppInfo.UserName && i.SystemId == Application.Instance.AppInfo.SystemId);
            }
            catch (Exception ex)
            {
                // Errors here give null, the same result as no match, so callers cannot tell the
                // two apart.
                QuickAccess.TriggerError(ex, true);
            }
            return null;
        }

        /// <summary>
        /// Creates the current user's environment record from the given configs, or saves the
        /// existing one again, and returns it.
        /// </summary>
        public static EnvironmentModel UpdateEnvironment(EnvironmentConfigs model)
        {
            try
            {
                // The lookup runs in its own context, so an existing record arrives detached and
                // is later attached by Update.
                var environmentModel = GetEnvironment();
                using (var context = new AppsContext())
                {
                    if (environmentModel == null)
                    {
                        // Copies matching members from the incoming configs into a new
                        // EnvironmentModel before the identity fields are filled in.
                        environmentModel = QuickAccess.GetReassignType<EnvironmentConfigs, EnvironmentModel>(model);
                        environmentModel.Id = Guid.NewGuid();
                        environmentModel.UserName = Application.Instance.AppInfo.UserName;
                        environmentModel.CloudServer = Application.Instance.AppInfo.CloudServer;
                        // A new environment starts at language version 0, so any version later
                        // stored by UpdateLanguageVersion is higher than the initial one.
                        environmentModel.LanguageVersion = 0;
                        context.EnvironmentModels.Add(environmentModel);
                        context.SaveChanges();
                    }
                    else
                    {
                        // Keeps a stored CloudServer and only fills it from AppInfo when it is
                        // null or empty; the incoming model is not applied on this path.
                        environmentModel.CloudServer = !string.IsNullOrEmpty(environmentModel.CloudServer) ? environmentModel.CloudServer : Application.Instance.AppInfo.CloudServer;
                        context.EnvironmentModels.Update(environmentModel);
                        context.SaveChanges();
                    }
                }
                // On success a new EnvironmentModel is returned instead of null, so callers always
                // get an object.
                return environmentModel != null ? environmentModel : new EnvironmentModel();
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }

            return new EnvironmentModel();
        }

        /// <summary>
        /// Looks up a theme whose Id equals the given system id; returns null when none exists or
        /// on error.
        /// </summary>
        public static AddoTheme GetThemes(string systemId)
        {
            try
            {
                using (var context = new AppsContext())
                    return context.AddoThemes.FirstOrDefault(i => i.Id.Equals(systemId));
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return null;
        }

        /// <summary>
        /// Inserts or overwrites the theme stored under SystemId with the given XML definition,
        /// name and version.
        /// </summary>
        public static AddoTheme UpdateThemes(string SystemId, string ThemeXMLDefinition, string ThemeName, long ThemeVersionNumber)
        {
            try
            {
                using (var context = new AppsContext())
                {
                    // The read uses a separate context, so an existing theme is detached here and
                    // must be attached with Update below.
                    var addoTheme = GetThemes(SystemId);
                    if (addoTheme == null)
                    {
                        // Themes created here are flagged as custom; an existing theme keeps its
                        // IsCustomTheme value.
                        addoTheme = new AddoTheme() { IsCustomTheme = true };
                        addoTheme.Id = SystemId;
                        addoTheme.ThemeXMLDefinition = ThemeXMLDefinition;
                        addoTheme.ThemeName = ThemeName;
                        addoTheme.ThemeVersionNumber = ThemeVersionNumber;
                        context.AddoThemes.Add(addoTheme);
                    }
                    else
                    {
                        addoTheme.ThemeXMLDefinition = ThemeXMLDefinition;
                        addoTheme.ThemeVersionNumber = ThemeVersionNumber;
                        addoTheme.ThemeName = ThemeName;
                        // Update attaches the detached entity and marks all its properties
                        // modified, so the whole row is written.
                        context.AddoThemes.Update(addoTheme);
                    }

                    context.SaveChanges();
                    return addoTheme;
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }

            return new AddoTheme();
        }

        /// <summary>
        /// Upserts translation rows keyed by ResourceStringId and returns true on success or empty
        /// input, false on error.
        /// </summary>
        public static bool UpdateTranslationTexts(List<LanguageConfig> languages, Guid EnvironmentId)
        {
            try
            {
                // A null or empty list skips the database entirely and still counts as success.
                if (languages?.Count > 0)
                {
                    using (var context = new AppsContext())
                    {
                        var languageConfigs = QuickAccess.GetReassignType<List<LanguageConfig>, List<TranslationTexts>>(languages);
                        foreach (var item in languages)
                        {
                            // Each item triggers its own query on ResourceStringId; EnvironmentId
                            // is not part of the match.
                            var languageConfig = context.TranslationTexts.FirstOrDefault(e => e.ResourceStringId == item.ResourceStringId);

                            // New rows take EnvironmentId from the argument and CustomerId from
                            // the item; existing rows only get their two text values replaced.
                            if (languageConfig == null)
                            {
                                languageConfig = new TranslationTexts();
                                languageConfig.ResourceStringId = item.ResourceStringId;
                                languageConfig.EnvironmentId = EnvironmentId;
                                languageConfig.CustomerId = item.CustomerId;
                                languageConfig.DefaultLanguage = item.DefaultLanguage;
                                languageConfig.SetLanguage = item.SetLanguage;
                                context.TranslationTexts.Add(languageConfig);
                            }
                            else
                            {
                                languageConfig.DefaultLanguage = item.DefaultLanguage;
                                languageConfig.SetLanguage = item.SetLanguage;
                                context.TranslationTexts.Update(languageConfig);
                            }
                        }

                        // All inserts and updates from the loop are saved together in one
                        // SaveChanges call.
                        context.SaveChanges();
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return false;
        }

        /// <summary>
        /// Writes the language code and version onto the environment with the given SystemId and
        /// returns it, null when no environment matches, or an empty model on error.
        /// </summary>
        public static EnvironmentModel UpdateLanguageVersion(string SystemId, string LanguageCode, long LanguageVersion)
        {
            try
            {
                using (var context = new AppsContext())
                {
                    // Matches on SystemId alone, not on user name or cloud server like
                    // GetEnvironment.
                    var addoLanguageVersion = context.EnvironmentModels.FirstOrDefault(e => e.SystemId == SystemId);
                    if (addoLanguageVersion != null)
                    {
                        addoLanguageVersion.LanguageCode = LanguageCode;
                        addoLanguageVersion.LanguageVersion = LanguageVersion;
                        context.EnvironmentModels.Update(addoLanguageVersion);
                        context.SaveChanges();
                    }

                    return addoLanguageVersion;
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }

            return new EnvironmentModel();
        }

        /// <summary>
        /// Returns an environment's apps in ascending AddoAppSort order; an empty list on error.
        /// </summary>
        public static List<AddoAppItem> GetApp(Guid environmentId)
        {
            try
            {
                using (var context = new AppsContext())
                    return context.AddoAppItems.Where(a => a.EnvironmentId == environmentId).OrderBy(a => a.AddoAppSort).ToList();
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return new List<AddoAppItem>();
        }

        /// <summary>
        /// Inserts all given app items in one save and reports success as a boolean.
        /// </summary>
        public static bool AddApplications(List<AddoAppItem> appItems)
        {
            try
            {
                using (var context = new AppsContext())
                {
                    context.AddoAppItems.AddRange(appItems);
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
                return false;
            }
        }

        /// <summary>
        /// Removes the app whose AppGuidId equals appId; an unknown id still saves with no changes
        /// and returns true.
        /// </summary>
        public static bool DeleteApp(Guid appId)
        {
            try
            {
                using (var context = new AppsContext())
                {
                    var localApp = context.AddoAppItems.FirstOrDefault(e => e.AppGuidId == appId);
                    if (localApp != null)
                        context.Remove(localApp);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears pages, apps, environments and translation texts in one save; themes, user
        /// documents and push notifications are left in place.
        /// </summary>
        public static bool DeleteAll()
        {
            try
            {
                using (var context = new AppsContext())
                {
                    //remove tables json data
                    context.AddoPageItems.RemoveRange(context.AddoPageItems);
                    context.AddoAppItems.RemoveRange(context.AddoAppItems);
                    context.EnvironmentModels.RemoveRange(context.EnvironmentModels);
                    context.TranslationTexts.RemoveRange(context.TranslationTexts);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds an app by exact name match; null when none exists or on error.
        /// </summary>
        public static AddoAppItem GetAppByName(string appName)
        {
            try
            {
                using (var context = new AppsContext())
                    return context.AddoAppItems.FirstOrDefault(a => a.AddoAppName.Equals(appName));
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return null;
        }

        /// <summary>
        /// Returns the app with the parsed guid, or null when the guid parses but no app has it.
        /// </summary>
        public static AddoAppItem GetAppByGuidId(string guidId)
        {
            try
            {
                using (var context = new AppsContext())
                {
                    Guid id_;
                    // A string such as "abc" fails to parse, skips the query and falls through to
                    // the empty item below.
                    if(Guid.TryParse(guidId, out id_))
                        return context.AddoAppItems.FirstOrDefault(a => a.AppGuidId == id_);
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            // Both an unparseable id and an error yield a new empty AddoAppItem rather than null.
            return new AddoAppItem();
        }

        /// <summary>
        /// Returns the app's page marked IsMainPage with Rows filled from JsonRows, or null when
        /// there is none.
        /// </summary>
        public static AddoPageItem GetFrontPage(Guid appId)
        {
            try
            {
                using (var context = new AppsContext())
                {
                    var addoPageItem = context.AddoPageItems.FirstOrDefault(e => e.AddoAppId == appId && e.IsMainPage == true);
                    if (addoPageItem != null)
                    {
                        // Rows is reset to an empty list first, so a front page with empty
                        // JsonRows still has a non-null Rows.
                        addoPageItem.Rows = new List<AddoRowTool>();
                        if (!string.IsNullOrEmpty(addoPageItem?.JsonRows))
                        {
                            addoPageItem.Rows = JsonConvert.DeserializeObject<List<AddoRowTool>>(addoPageItem.JsonRows);
                            // The JSON text "null" deserializes to null, which is replaced by an
                            // empty list here.
                            addoPageItem.Rows = addoPageItem.Rows != null ? addoPageItem.Rows : new List<AddoRowTool>();
                        }
                    }
                    return addoPageItem;
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return null;
        }

        /// <summary>
        /// Loads all pages of the app and picks the first whose AddoPageName matches exactly.
        /// </summary>
        public static AddoPageItem GetPage(Guid appId, string pageName)
        {
            try
            {
                using (var context = new AppsContext())
                {
                    var allPages = context.AddoPageItems.Where(a => a.AddoAppId == appId).ToList();
                    if (allPages != null)
                    {
                        var addoPageItem = allPages.FirstOrDefault(e => e.AddoPageName == pageName);

                        // A page is returned only when it exists and has non-empty JsonRows; a
                        // matching page without rows yields null.
                        if (!string.IsNullOrEmpty(addoPageItem?.JsonRows))
                        {
                            addoPageItem.Rows = JsonConvert.DeserializeObject<List<AddoRowTool>>(addoPageItem.JsonRows);
                            addoPageItem.Rows = addoPageItem.Rows != null ? addoPageItem.Rows : new List<AddoRowTool>(); ;
                            return addoPageItem;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return null;
        }

        /// <summary>
        /// Looks up a page by PageGuidId compared as a string with pageId.
        /// </summary>
        public static AddoPageItem GetPage(string pageId)
        {
            try
            {
                using (var context = new AppsContext())
                {
                    // Unlike the name-based overload, a page with empty JsonRows is still
                    // returned, keeping whatever Rows it already had.
                    var addoApage = context.AddoPageItems.FirstOrDefault(a => a.PageGuidId.Equals(pageId));
                    if (!string.IsNullOrEmpty(addoApage?.JsonRows))
                    {
                        addoApage.Rows = JsonConvert.DeserializeObject<List<AddoRowTool>>(addoApage.JsonRows);
                        addoApage.Rows = addoApage.Rows != null ? addoApage.Rows : new List<AddoRowTool>();
                    }
                    return addoApage;
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return null;
        }

        /// <summary>
        /// Converts cloud user documents to local entities and inserts them all in one save.
        /// </summary>
        public static bool AddUserDocuments(List<Cloud.Apps.IxlaLix.Client.Portable.Cloud.UserDocument> userDocs)
        {
            try
            {
                // GetReassignType maps the cloud document list onto the local UserDocument list
                // before the insert.
                var userDocument = QuickAccess.GetReassignType<List<Cloud.Apps.IxlaLix.Client.Portable.Cloud.UserDocument>, List<LocalEntity.UserDocument>>(userDocs);
                using (var context = new AppsContext())
                {
                    context.UserDocuments.AddRange(userDocument);
                    context.SaveChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return false;
        }

        /// <summary>
        /// Deletes every stored user document; the rows are loaded with ToList before being
        /// removed.
        /// </summary>
        public static bool DeleteDocs()
        {
            try
            {
                using (var context = new AppsContext())
                {

                    context.UserDocuments.RemoveRange(context.UserDocuments.ToList() ?? new List<LocalEntity.UserDocument>());
                    context.SaveChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return false;
        }

        /// <summary>
        /// Returns all stored user documents, or an empty list on error.
        /// </summary>
        public static List<LocalEntity.UserDocument> GetDocs()
        {
            try
            {
                using (var context = new AppsContext())
                {

                    return context.UserDocuments.ToList() ?? new List<LocalEntity.UserDocument>();
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return new List<LocalEntity.UserDocument>();
        }

        /// <summary>
        /// Same lookup as GetThemes, but on error returns a new empty AddoTheme instead of null; no
        /// match still gives null.
        /// </summary>
        public static AddoTheme GetTheme(string systemId)
        {
            try
            {
                using (var context = new AppsContext())
                    return context.AddoThemes.FirstOrDefault(a => a.Id.Equals(systemId));
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return new AddoTheme();
        }

        /// <summary>
        /// Returns the environment for SystemId, or null when none matches; an error yields a new
        /// empty model.
        /// </summary>
        public static EnvironmentModel GetLanguageSettings(string SystemId)
        {
            try
            {
                using (var context = new AppsContext())
                    return context.EnvironmentModels.FirstOrDefault(a => a.SystemId.Equals(SystemId));
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return new EnvironmentModel();
        }


        /// <summary>
        /// Returns environments whose AuthType is set and equals MicrosoftAzureActiveDirectory; the
        /// null check keeps records without an auth type out.
        /// </summary>
        public static List<EnvironmentModel> GetSSOEnvironments()
        {
            try
            {
                using (var context = new AppsContext())
                    return context.EnvironmentModels.Where(e => (e.AuthType != null) && (e.AuthType.Equals(Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.AuthenticationType.MicrosoftAzureActiveDirectory))).ToList() ?? new List<EnvironmentModel>();
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return new List<EnvironmentModel>();
        }

        /// <summary>
        /// Returns the text for a resource id, preferring SetLanguage over DefaultLanguage.
        /// </summary>
        public static string GetTranslatedText(Guid resourceId)
        {
            try
            {
                using (var context = new AppsContext())
                {
                    var customer = context.TranslationTexts.Where(e => e.ResourceStringId == resourceId).FirstOrDefault();
                    // Example: SetLanguage "" and DefaultLanguage "Save" returns "Save"; a
                    // non-empty SetLanguage wins over DefaultLanguage.
                    if (customer != null)
                        return !string.IsNullOrEmpty(customer.SetLanguage) ? customer.SetLanguage : customer.DefaultLanguage;
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            // An unknown resource id or an error gives an empty string.
            return string.Empty;
        }



        #region push notifications
        /// <summary>
        ///         Updates Push Notifications
        ///         </summary>
        public static bool UpdatePushNotifications(string AppName, string PageName, string message)
        {
            // The table is used as a single-slot store: the first record is overwritten, so only
            // the latest notification is kept.
            try
            {
                using (var context = new AppsContext())
                {
                    // FirstOrDefault without ordering picks whichever row the database returns
                    // first if more than one exists.
                    var pushNotifications = context.PushNotifications.FirstOrDefault();
                    if (pushNotifications == null)
                    {
                        pushNotifications = new LocalEntity.PushNotifications();
                        // The message id is assigned only when the record is created and stays the
                        // same on later overwrites.
                        pushNotifications.NotificationMessageId = Guid.NewGuid();
                        pushNotifications.NotificationMessage = message;
                        pushNotifications.AppName = AppName;
                        pushNotifications.PageName = PageName;
                        context.PushNotifications.Add(pushNotifications);
                    }
                    else
                    {
                        pushNotifications.NotificationMessage = message;
                        pushNotifications.AppName = AppName;
                        pushNotifications.PageName = PageName;
                        context.PushNotifications.Update(pushNotifications);
                    }

                    context.SaveChanges();
                    return true;
                }
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return false;
        }

        /// <summary>
        ///      Fetch Notification details
        ///      </summary>
        public static PushNotifications GetPushNotifications()
        {
            // Returns the single stored notification, or null when none has been saved or on
            // error.
            try
            {
                using (var context = new AppsContext())
                    return context.PushNotifications.FirstOrDefault();
            }
            catch (Exception ex)
            {
                QuickAccess.TriggerError(ex, true);
            }
            return null;
        }

        #endregion
    }
}
