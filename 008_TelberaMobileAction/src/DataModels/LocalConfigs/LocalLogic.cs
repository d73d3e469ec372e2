/*
 * Maps configuration received from the cloud (the environment, and applications with their pages,
 * rows and columns) into local models, passes them to ConfigurationManager for storage, and
 * forwards read and update calls to it. UpdateApplications is the main sync path: it deletes and
 * rebuilds stored apps according to each AppVersionInfo status, or, when no version list is given,
 * clears everything and rebuilds from the full Applications list. An app is built through
 * UpdateApplication, GetPages, GetRows and GetColumns, with each page's rows stored as a JSON
 * string. Most other members are one-line pass-throughs.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using CloudUserDocument = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud.UserDocument;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public static class LocalLogic
    {
        /// <summary>
        /// Mapping the information of environment from cloud to local storage
        /// </summary>
        /// <param name="envConfig"></param>
        /// <returns></returns>
        public static EnvironmentModel UpdateEnvironmentInfo(EnvironmentConfigs envConfig)
        {
            // Sets the global user environment first, with fallbacks for empty values: the
            // resource title, a fixed owner name, AuthenticationType.None and an empty auth
            // string. The returned model comes from ConfigurationManager.UpdateEnvironment, which
            // receives the raw envConfig rather than this trimmed model.
            Code.Application.Instance.UserEnvironment = new EnvironmentModel()
            {
                IFSVersion = envConfig.IFSVersion.SafeTrimAll(),
                MainTitle = !string.IsNullOrEmpty(envConfig.MainTitle) ? envConfig.MainTitle.SafeTrimAll() : Resources.MobileAction,
                AppOwner = !string.IsNullOrEmpty(envConfig.AppOwner) ? envConfig.AppOwner.SafeTrimAll() : "IFSAPP",
                AuthType = !string.IsNullOrEmpty(envConfig.AuthType) ? envConfig.AuthType : AuthenticationType.None.ToString(),
                AuthProperties = !string.IsNullOrEmpty(envConfig.AuthProperties) ? envConfig.AuthProperties : string.Empty
            };
            return ConfigurationManager.UpdateEnvironment(envConfig);
        }
        public static bool UpdateApplications(EnvironmentModel model, EnvironmentConfigs configs)
        {
            // Becomes false on any failed DeleteApp; when apps were queued, it is then replaced by
            // the outcome of AddApplications.
            bool result = true;
            var apps = new List<AddoAppItem>();
            // The per-status path runs when at least one version entry exists; otherwise the else
            // branch performs a full reset.
            if (configs != null && configs.AppVersions?.Count > 0)
            {
                // This value stays null when Applications is empty, so the New, Update and
                // DeleteSecurity entries are skipped.
                ApplicationConfigs resultApplicationConfig = null;
                foreach (AppVersionInfo appVersion in configs.AppVersions.ToList())
                {
                    if (configs.Applications?.Count > 0)
                    {
                        // Matches a config whose AppGuidId equals the version's ApplicationId.
                        // AllowPageAccessOnly is only switched on here, never off, and
                        // UpdateApplication copies that flag into HideApp.
                        resultApplicationConfig = configs.Applications.FirstOrDefault(e => e.AppGuidId == appVersion.ApplicationId);
                        if (appVersion.AllowPageAccessOnly && resultApplicationConfig != null)
                        {
                            resultApplicationConfig.AllowPageAccessOnly = true;
                        }
                    }

                    switch (appVersion.Status)
                    {
                        // The stored app is deleted, and a freshly built one is queued for
                        // AddApplications; a failed delete queues nothing and marks the result
                        // false.
                        case ApplicationStatus.New:
                            if (resultApplicationConfig == null) continue;
                            if (ConfigurationManager.DeleteApp(resultApplicationConfig.AppGuidId.GetValueOrDefault()))
                            {
                                apps.Add(UpdateApplication(resultApplicationConfig, model));
                            }
                            else result = false;
                            break;

                        // Same delete-then-rebuild as New.
                        case ApplicationStatus.Update:
                            if (resultApplicationConfig == null) continue;
                            if (ConfigurationManager.DeleteApp(resultApplicationConfig.AppGuidId.GetValueOrDefault()))
                            {
                                apps.Add(UpdateApplication(resultApplicationConfig, model));
                            }
                            else result = false;
                            break;

                        // UnAssign and Removed delete by the version's ApplicationId and need no
                        // matching config; on success every matching entry is also dropped from
                        // the in-memory AppInfo.AppVersions.
                        case ApplicationStatus.UnAssign:
                        case ApplicationStatus.Removed:
                            if (ConfigurationManager.DeleteApp(appVersion.ApplicationId))
                            {
#pragma warning disable S3267 // Loops should be simplified with "LINQ" expressions
                                // Loops over a copy so that removing from AppVersions does not
                                // break the enumeration; app?. lets null entries pass.
                                foreach (var app in Application.Instance.AppInfo.AppVersions.ToList())
                                {
                                    if (app?.ApplicationId == appVersion.ApplicationId)
                                    {
                                        Application.Instance.AppInfo.AppVersions.Remove(app);
                                    }
                                }
#pragma warning restore S3267 // Loops should be simplified with "LINQ" expressions
                            }
                            else result = false;
                            break;

                        // DeleteSecurity also deletes the app and rebuilds it from its config, the
                        // same as Update.
                        case ApplicationStatus.DeleteSecurity:
                            if (resultApplicationConfig == null) continue;
                            if (ConfigurationManager.DeleteApp(resultApplicationConfig.AppGuidId.GetValueOrDefault()))
                            {
                                apps.Add(UpdateApplication(resultApplicationConfig, model));
                            }
                            else result = false;
                            break;

                        // Any other status leaves the stored app unchanged.
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Without version info, all stored configuration is wiped first and then every
                // supplied application is rebuilt; with null configs or no applications nothing is
                // added and result stays true.
                ConfigurationManager.DeleteAll();
                if (configs != null && configs.Applications?.Count > 0)
                {
                    foreach (ApplicationConfigs id in configs.Applications)
                    {
                        apps.Add(UpdateApplication(id, model));
                    }
                }
            }

            // AddApplications runs once for all queued apps together.
            if (apps?.Count > 0)
            {
                result = ConfigurationManager.AddApplications(apps);
            }

            return result;
        }

        /// <summary>
        /// Mapping the information of applications and pages from cloud to local storage
        /// </summary>
        /// <param name="applicationConfigs"></param>
        /// <param name="environment"></param>
        /// <returns></returns>
        public static AddoAppItem UpdateApplication(ApplicationConfigs applicationConfigs, EnvironmentModel environment)
        {
            // AppGuidId falls back to Guid.Empty when null. HideApp copies AllowPageAccessOnly, so
            // every page-access-only app is also marked hidden.
            return new AddoAppItem()
            {
                AddoAppId = applicationConfigs.ApplicationId,
                EnvironmentId = environment.Id,
                AddoAppName = applicationConfigs.ApplicationName.SafeTrimAll(),
                Pages = GetPages(applicationConfigs),
                AddoAppSort = applicationConfigs.AppsSort,
                MainPageFontSize = applicationConfigs.FontSize,
                AddoAppMainPageTitle = applicationConfigs.MainPageTitle,
                AppGuidId = applicationConfigs.AppGuidId.GetValueOrDefault(),
                ParentId = applicationConfigs.ParentId,
                AppVersion = applicationConfigs.AppVersion,
                PageTitleAlignment = applicationConfigs.PageTitleAlignment,
                AllowPageAccessOnly = applicationConfigs.AllowPageAccessOnly,
                HideApp = applicationConfigs.AllowPageAccessOnly
            };
        }

        public static List<AddoPageItem> GetPages(ApplicationConfigs applicationConfigs)
        {
            List<AddoPageItem> addoPages = new List<AddoPageItem>();
            // Pages must not be null; an empty list gives an empty result. PageTypeName is
            // converted with PageType.Normal passed as the default.
            foreach (PageConfigs pageItem in applicationConfigs.Pages)
            {
                addoPages.Add(new AddoPageItem()
                {
                    PageGuidId = pageItem.PageGuidId.ToString(),
                    AddoAppId = pageItem.ApplicationId,
                    AddoPageName = pageItem.PageName.SafeTrimAll(),
                    AddoPageTitle = pageItem.PageTitle.SafeTrimAll(),
                    AddoPageTitle2 = pageItem.PageTitle2.SafeTrimAll(),
                    AddoPageHelp = pageItem.PageHelp.SafeTrimAll(),
                    BackEndCode = pageItem.BackendCode,
                    IsMainPage = pageItem.MainPage,
                    DbOption = pageItem.DbOption,
                    JsonRows = GetRows(pageItem),
                    AddoPageType = pageItem.PageTypeName.ToCustomEnum(PageType.Normal),
                    FontSizeOption = pageItem.FontSizeOption,
                    FontSize = pageItem.FontSize,
                    PageJsonProperties = pageItem.PageJsonProperties,
                    IsAccessDenied = pageItem.IsAccessDenied,
                });
            }

            return addoPages;
        }

        /// <summary>
        /// Builds the row list and serializes it for AddoPageItem.JsonRows; a page with no rows
        /// yields an empty string rather than an empty JSON array.
        /// </summary>
        public static string GetRows(PageConfigs pageItem)
        {
            List<AddoRowTool> addoRows = new List<AddoRowTool>();
            foreach (RowConfigs rowItem in pageItem.Rows)
            {
                addoRows.Add(new AddoRowTool()
                {
                    AddoPageId = pageItem.PageId,
                    AddoRowId = rowItem.RowId,
                    Columns = GetColumns(rowItem),
                    RowSort = rowItem.RowSort
                });
            }

            if (addoRows?.Count > 0)
            {
                return JsonConvert.SerializeObject(addoRows); ;
            }

            return string.Empty;
        }

        public static List<AddoColumnTool> GetColumns(RowConfigs rowItem)
        {
            List<AddoColumnTool> addoColumns = new List<AddoColumnTool>();
            foreach (ColumnConfigs columnItem in rowItem.Columns)
            {
                // The column's tool type is converted from CustomToolType, with
                // ToolType.AddoPlaceHolder passed as the default.
                addoColumns.Add(new AddoColumnTool(columnItem.CustomToolType.ToCustomEnum(ToolType.AddoPlaceHolder))
                {
                    AddoRowId = rowItem.RowId,
                    AddoColumnId = columnItem.ColumnId,
                    AddoToolProperty = columnItem.ToolProperties,
                    ColumnSort = columnItem.ColumnSort
                });
            }

            return addoColumns;
        }

        public static EnvironmentModel GetEnvironment()
        {
            return ConfigurationManager.GetEnvironment();
        }

        public static List<AddoAppItem> GetApplications(EnvironmentModel environment)
        {
            // A null environment wipes all local configuration and returns an empty list; a null
            // from GetApp also becomes an empty list, so this method never returns null.
            if (environment != null)
            {
                return ConfigurationManager.GetApp(environment.Id) ?? new List<AddoAppItem>();
            }
            else
            {
                ConfigurationManager.DeleteAll();
                return new List<AddoAppItem>();
            }
        }

        public static AddoAppItem GetAppByName(string appName)
        {
            return ConfigurationManager.GetAppByName(appName);
        }

        public static AddoAppItem GetAppByGuidId(string guidId)
        {
            return ConfigurationManager.GetAppByGuidId(guidId);
        }

        public static AddoPageItem GetFrontPageDetails(AddoAppItem app)
        {
            // app must not be null; the front page is looked up by its AppGuidId.
            return ConfigurationManager.GetFrontPage(app.AppGuidId);
        }

        public static AddoPageItem GetPage(AddoAppItem app, string pageName)
        {
            return ConfigurationManager.GetPage(app.AppGuidId, pageName);
        }

        public static AddoPageItem GetPage(string pageId)
        {
            return ConfigurationManager.GetPage(pageId);
        }

        /// <summary>
        /// Reading the translated text of a resource from local storage
        /// </summary>
        /// <param name="resourceId"></param>
        /// <returns></returns>
        public static string GetTranslatedText(Guid resourceId)
        {
            return ConfigurationManager.GetTranslatedText(resourceId);
        }

        public static bool AddUserDocs(List<CloudUserDocument> userDocs)
        {
            return ConfigurationManager.AddUserDocuments(userDocs);
        }

        public static bool DeleteDocs()
        {
            return ConfigurationManager.DeleteDocs();
        }

        public static List<LocalEntity.UserDocument> GetDocs()
        {
            return ConfigurationManager.GetDocs();
        }

        public static byte[] GetUserDocumentContent(List<LocalEntity.UserDocument> userDocs)
        {
            // Returns only the first document's bytes, or null for a null or empty list.
            return userDocs?.FirstOrDefault()?.BinaryData;
        }

        public static AddoTheme UpdateTheme(string SystemId, string ThemeXMLDefinition, string ThemeName, long ThemeVersionNumber)
        {
            return ConfigurationManager.UpdateThemes(SystemId, ThemeXMLDefinition, ThemeName, ThemeVersionNumber);
        }

        public static bool UpdateTranslationTexts(List<LanguageConfig> languages, Guid EnvironmentId)
        {
            return ConfigurationManager.UpdateTranslationTexts(languages, EnvironmentId);
        }

        public static AddoTheme GetTheme(string SystemId)
        {
            return ConfigurationManager.GetTheme(SystemId);
        }

        public static bool DeleteAll()
        {
            return ConfigurationManager.DeleteAll();
        }

        public static EnvironmentModel GetLanguageSettings(string SystemId)
        {
            return ConfigurationManager.GetLanguageSettings(SystemId);
        }

        public static List<SSOEnvironment> GetSSOEnvironments()
        {
            List<EnvironmentModel> ssoEnvironment = ConfigurationManager.GetSSOEnvironments();

            if (ssoEnvironment?.Count > 0)
            {

                // Keeps only environments with non-empty AuthProperties and parses each value as
                // JSON into AuthProperty; for two environments where one has empty AuthProperties,
                // the result has one item. Malformed JSON makes JsonConvert throw.
                return ssoEnvironment.Where(e => !string.IsNullOrEmpty(e.AuthProperties))?.Select(s => new SSOEnvironment()
                {
                    SystemId = s.SystemId.SafeTrimAll(),
                    AuthProperty = JsonConvert.DeserializeObject<AuthProperty>(s.AuthProperties)
                })?.ToList() ?? new List<SSOEnvironment>();
            }
            return new List<SSOEnvironment>();
        }

        public static EnvironmentModel UpdateLanguageVersion(string SystemId, string LanguageCode, long LanguageVersion)
        {
            return ConfigurationManager.UpdateLanguageVersion(SystemId, LanguageCode, LanguageVersion);
        }
    }
}
