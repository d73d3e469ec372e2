/*
 * Reads application configuration for a client through the Entity Framework context and turns it
 * into WelralinAppItem and SMAppVersionInfo objects. GetAppList is the main path: it adds the
 * all-groups role to the user's roles, then asks GetCurrentApplicationVersions to compare the
 * user's reported versions with the client's active apps, then builds full items, with pages, for
 * the apps marked New or Updated. The other public methods look up one app, one app's details and
 * main page, or every app of a client. Each method opens its own short-lived context from
 * ConnectionString. Caught failures are reported through the shared ErrorMessage and
 * InnerExceptionMessage properties, and a fallback value is returned.
 */
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Elements.Static;
using Telbera.Cloud.General.Models.DB;
using Telbera.Cloud.General.Properties;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Linq;

namespace Telbera.Cloud.General.Models.EntityManager
{
    /// <summary>
    /// Applocations database manager
    /// </summary>
    public partial class CustomAppManager : IDbManager
    {
        /// <summary>
        /// Sorts each app version the user reports, and each active app of the user's client, into
        /// Deleted, Active, Updated or New. Apps are kept only when their user groups share a name
        /// with one of the user's roles. Example: the user reports A at 1.0 and B, the active apps
        /// are A at 1.1 and C, and the roles match A and C; the result is A Updated, B Deleted, C
        /// New. Unlike the other methods, it does not clear ErrorMessage first and it catches every
        /// exception type.
        /// </summary>
        public List<SMAppVersionInfo> GetCurrentApplicationVersions(UserProfile userProfile)
        {
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // Only active apps of the user's client are loaded, projected to id, version
                    // and sort key, and ordered by that sort key; this order decides the order of
                    // the New entries added below.
                    var welralinApps = context.AddoApps.Where(e =>
                 e.ClientId == userProfile.ClientId
                && e.AppActive == 1)
                .Select(e => new WelralinAppItem()
                {
                    AddoAppId = e.AddoAppId,
                    AppVersion = e.VersionNumber,
                    AddoAppSort = e.AddoAppsSort
                })
                .OrderBy(e => e.AddoAppSort)?
                     .ToList();
                    List<SMAppVersionInfo> result = new List<SMAppVersionInfo>();
                    if (welralinApps != null)
                    {
                        // Roles are trimmed and lowercased so they compare with group names
                        // normalised the same way; the query is lazy and is evaluated again at
                        // each Intersect call.
                        var myUserRole = userProfile.UserRoles.Select(i => i.Trim().ToLower());

                        if (userProfile?.AppVersions?.Count > 0)
                            foreach (var appVersion in userProfile.AppVersions)
                            {
                                // Deleted is the default, so a reported app that is no longer
                                // active, or that is active but shares no group with the user's
                                // roles, stays Deleted.
                                ApplicationStatus status = ApplicationStatus.Deleted;
                                var app = welralinApps.FirstOrDefault(e => e.AddoAppId == appVersion.ApplicationId);
                                if (app != null)
                                {
                                    // The app's user groups are loaded by a separate query for
                                    // each app, and the group names get the same trim and
                                    // lowercase as the roles. If this chain yields null, Intersect
                                    // throws and the catch below returns an empty list.
                                    var group = context.AddoApps.Include(nameof(AddoApp.IFSUserGroups))?
                                        .FirstOrDefault(e => e.AddoAppId == app.AddoAppId)?
                                        .IFSUserGroups?
                                        .Select(j => j.IFSUserGroupName.Trim().ToLower());
                                    if (myUserRole.Intersect(group).Any())//If the latest version in the database is found
                                        if (appVersion.AppVersion == app.AppVersion)
                                            status = ApplicationStatus.Active;
                                        else
                                            status = ApplicationStatus.Updated;

                                }
                                // The caller's SMAppVersionInfo object is changed in place and
                                // that same reference goes into the result, so
                                // userProfile.AppVersions shows the new statuses too.
                                appVersion.Status = status;
                                result.Add(appVersion);
                            }
                        // Active apps the user did not report are added as New, but only when one
                        // of their groups matches a role; apps already sorted above are skipped by
                        // id.
                        foreach (var app in welralinApps)
                            if (!(result.Any(e => app.AddoAppId == e.ApplicationId)))
                            {
                                var group = context.AddoApps.Include(nameof(AddoApp.IFSUserGroups))?
                                       .FirstOrDefault(e => e.AddoAppId == app.AddoAppId)?
                                       .IFSUserGroups?
                                       .Select(j => j.IFSUserGroupName.Trim().ToLower());
                                if (myUserRole.Intersect(group).Any())//If the latest version in the database is not found in the existing ones
                                    result.Add(new SMAppVersionInfo()
                                    {
                                        ApplicationId = app.AddoAppId,
                                        AppVersion = app.AppVersion,
                                        Status = ApplicationStatus.New
                                    });

                            }

                    }
                    // Installed apps come first in the order they were given, and New apps follow
                    // in WelralinAppsSort order.
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Partial results are dropped and an empty list is returned, so apart from
                // ErrorMessage a failure looks the same as a user with no matching apps.
                ErrorMessage = ex.Message;
                InnerExceptionMessage = ex.InnerException?.Message;
            }
            return new List<SMAppVersionInfo>();
        }

        /// <summary>
        /// Get applications for the given user profile
        /// </summary>
        /// <param name="userProfile"></param>
        /// <param name="welralinAppConfigs"></param>
        /// <param name="appActive"></param>
        /// <returns></returns>
        public WelralinAppConfigs GetAppList(UserProfile userProfile, WelralinAppConfigs welralinAppConfigs, byte appActive = 1)
        {
            // ErrorMessage is cleared first, so any message left after the call comes from this
            // call or the calls it makes.
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {

                    //add option to get all
                    userProfile.UserRoles = userProfile.UserRoles ?? new List<string>();
                    // Resources.AllGroups is put in front of the roles so apps assigned to that
                    // group match every user. This changes the caller's UserRoles list, and a
                    // second call on the same profile inserts the value again; Intersect ignores
                    // the duplicate.
                    userProfile.UserRoles.Insert(0, Resources.AllGroups);
                    // The version check opens its own context while this one is still open, and
                    // its list replaces AppVersions on the object passed in.
                    welralinAppConfigs.AppVersions = GetCurrentApplicationVersions(userProfile);
                    // When no versions come back, AppList keeps whatever value it had on the input
                    // object.
                    if (welralinAppConfigs.AppVersions?.Count > 0)
                    {
                        welralinAppConfigs.AppList = new List<WelralinAppItem>();
                        // Only New and Updated entries get a full item, so AppList holds only apps
                        // that are new to the user or whose version differs; Active and Deleted
                        // apps appear only in AppVersions.
                        foreach (var appVersion in welralinAppConfigs.AppVersions)
                            if (appVersion.Status == ApplicationStatus.New || appVersion.Status == ApplicationStatus.Updated)
                            {
                                // The app row is read again by id, and its item requests pages
                                // from GetPagesList with the role list, which still holds
                                // AllGroups and has not been lowercased.
                                var app = context.AddoApps.FirstOrDefault(a => a.AddoAppId == appVersion.ApplicationId);
                                if (app != null)
                                    welralinAppConfigs.AppList.Add(GetWelralinAppItem(app, appActive, false, userProfile.UserRoles));
                            }
                    }
                }
            }
            catch (EntityException ex)
            {
                // Only EntityException is caught here; other exceptions reach the caller. The same
                // object is returned either way, and AppVersions may already be set on it.
                ErrorMessage = ex.Message;
                InnerExceptionMessage = ex.InnerException?.Message;
            }
            return welralinAppConfigs;
        }
        /// <summary>
        /// Get Welralin application by id
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        public WelralinAppItem GetWelralinAppItem(int appId, bool allDetails = false)
        {
            // Returns null in two cases: when the id is unknown, with ErrorMessage set to a fixed
            // text, and on EntityException, with the exception message.
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    var app = context.AddoApps.FirstOrDefault(a => a.AddoAppId == appId);
                    if (app != null)
                        return GetWelralinAppItem(app, allDetails: allDetails);
                    else
                        ErrorMessage = "Application does not exist";
                }
            }
            catch (EntityException ex)
            {
                ErrorMessage = ex.Message;
            }
            return null;
        }
        /// <summary>
        /// Requires app.WelralinClient to be loaded and not null. isActive is true only when
        /// AppActive equals the value passed in, so appActive = 0 marks inactive apps as true.
        /// </summary>
        private WelralinAppItem GetWelralinAppItem(WelralinApp app, byte appActive = 1, bool allDetails = false, List<string> groups = null)
        {
            // Names and titles pass through SafeTrim here, while GetAppListForWeb copies the same
            // columns without trimming.
            return new WelralinAppItem()
            {
                AddoAppId = app.AddoAppId,
                AddoAppName = app.AddoAppName.SafeTrim(),
                IFSUserGroupCode = app.IFSUserGroupCode.SafeTrim(),
                AddoAppSort = app.AddoAppsSort,
                ClientId = app.ClientId,
                ClientName = app.AddoClient.ClientName.SafeTrim(),
                Pages = GetPagesList(app.AddoAppId, allDetails, groups),
                isActive = (app.AppActive == appActive),
                MainPageFontSize = app.FontSize,
                AddoAppMainPageTitle = app.AddoMainPageTitle.SafeTrim(),
                ParentId = app.ParentId,
                AppVersion = app.VersionNumber
            };
        }
        /// <summary>
        /// Get list of applications
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="appActive"></param>
        /// <returns></returns>
        public List<WelralinAppItem> GetAppListForWeb(int clientId, byte appActive = 1)
        {
            // Returns every app of the client whatever its AppActive value, ordered by sort key,
            // with isActive showing which apps match appActive. Pages, version and font size are
            // not filled.
            List<WelralinAppItem> welralinAppItemList = new List<WelralinAppItem>();
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    var query = context.AddoApps.Where(a => a.ClientId == clientId)
                                .OrderBy(a => a.AddoAppsSort);
                    List<WelralinAppItem> itemList = new List<WelralinAppItem>();
                    // Reading WelralinClient inside this loop runs a separate lookup for each app
                    // unless the navigation is already loaded.
                    foreach (WelralinApp app in query)
                    {
                        itemList.Add(new WelralinAppItem()
                        {
                            AddoAppId = app.AddoAppId,
                            AddoAppName = app.AddoAppName,
                            IFSUserGroupCode = app.IFSUserGroupCode,
                            AddoAppSort = app.AddoAppsSort,
                            ClientId = app.ClientId,
                            ClientName = app.AddoClient.ClientName,
                            isActive = (app.AppActive == appActive),
                            AddoAppMainPageTitle = app.AddoMainPageTitle,
                            ParentId = app.ParentId,
                        });
                    }

                    // The result list is swapped in only after the loop ends, so an
                    // EntityException partway through returns an empty list, not a partial one.
                    welralinAppItemList = itemList;
                }
            }
            catch (EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            return welralinAppItemList;
        }
        /// <summary>
        /// Get application details
        /// </summary>
        /// <param name="appId"></param>
        /// <param name="appActive"></param>
        /// <returns></returns>
        public WelralinAppItem GetAppDetails(int appId, byte appActive = 1)
        {
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // The inner join with AddoClients means an app whose ClientId has no client
                    // row is handled like an unknown id.
                    var app = (from a in context.AddoApps
                               join c in context.AddoClients on a.ClientId equals c.ClientId
                               where a.AddoAppId == appId
                               select new
                               {
                                   AddoAppName = a.AddoAppName,
                                   WelralinAppGroup = a.IFSUserGroupCode,
                                   ClientId = a.ClientId,
                                   ClientName = c.ClientName,
                                   AddoAppSort = a.AddoAppsSort,
                                   AppActive = a.AppActive,
                                   FontSize = a.FontSize,
                                   MainPageTitle = a.AddoMainPageTitle,
                                   ParentId = a.ParentId
                               })
                                .FirstOrDefault();
                    // AppMainPage comes from a second context opened by GetAppMainPage, which may
                    // also set ErrorMessage. With the default appActive of 1, an app whose
                    // AppActive is 1 gets isActive true.
                    if (app != null)
                        return new WelralinAppItem()
                        {
                            AddoAppId = appId,
                            AddoAppName = app.AddoAppName.Trim(),
                            IFSUserGroupCode = app.WelralinAppGroup.SafeTrim(),
                            ClientId = app.ClientId,
                            ClientName = app.ClientName.Trim(),
                            AddoAppSort = app.AddoAppSort,
                            isActive = (app.AppActive == appActive),
                            AppMainPage = GetAppMainPage(appId),
                            MainPageFontSize = app.FontSize,
                            AddoAppMainPageTitle = app.MainPageTitle,
                            ParentId = app.ParentId
                        };
                }
            }
            catch (EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            // An empty item, not null, stands for "not found" or "failed". Callers can check
            // WelralinAppId == 0.
            return new WelralinAppItem();
        }
        /// <summary>
        /// Get application main page name
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        public string GetAppMainPage(int appId)
        {
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // Picks a page of the app flagged MainPage = 1 and returns its trimmed name.
                    // When several pages carry the flag, no ordering decides which one is
                    // returned.
                    var appPage = (from p in context.AddoPages
                                   where p.AddoAppId == appId && p.MainPage == 1
                                   select p.AddoPageName.Trim())
                        .FirstOrDefault();
                    if (appPage != null)
                        return appPage;
                }
            }
            catch (EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            // A missing main page and a caught EntityException both give an empty string;
            // ErrorMessage is not cleared beforehand.
            return string.Empty;
        }
    }
}
