using Welralin.Fnd.Base;
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Elements.Static;
using Telbera.Cloud.General.Major.EntityManager;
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
        /// Builds the per-app status list for a user. Each installed version in
        /// userProfile.AppVersions comes back as Active (same version), Updated (different version)
        /// or Deleted (app not active for the client, or none of the user's groups match). Then
        /// each active client app the user has no entry for and can reach through a group is added
        /// as New. On any exception the list is empty and ErrorMessage is set.
        /// </summary>
        public List<SMAppVersionInfo> GetCurrentApplicationVersions(UserProfile userProfile)
        {
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    var welralinApps = context.WelralinApps.Where(e =>
                 e.ClientId == userProfile.ClientId
                && e.AppActive == 1)
                .Select(e => new WelralinAppItem()
                {
                    WelralinAppId = e.WelralinAppId,
                    AppVersion = e.VersionNumber,
                    WelralinAppSort = e.WelralinAppsSort
                })
                .OrderBy(e => e.WelralinAppSort)?
                     .ToList();
                    List<SMAppVersionInfo> result = new List<SMAppVersionInfo>();
                    if (welralinApps != null)
                    {
                        // Roles and group names are both trimmed and lower-cased, so the group
                        // match ignores case and padding. UserRoles must not be null here, or the
                        // catch returns an empty list.
                        var myUserRole = userProfile.UserRoles.Select(i => i.Trim().ToLower());

                        // The null checks on userProfile come after UserRoles has already been
                        // read, so a null profile fails earlier and ends in the catch.
                        if (userProfile?.AppVersions?.Count > 0)
                            foreach (var appVersion in userProfile.AppVersions)
                            {
                                // Deleted is the default. An installed app stays Deleted when it
                                // is missing from the active list or when the user shares no group
                                // with it.
                                ApplicationStatus status = ApplicationStatus.Deleted;
                                var app = welralinApps.FirstOrDefault(e => e.WelralinAppId == appVersion.ApplicationId);
                                if (app != null)
                                {
                                    // Each app needs a second query, with its user groups loaded,
                                    // so the cost grows with the number of apps. If the app row or
                                    // its groups are null, Intersect throws and the whole call
                                    // returns an empty list.
                                    var group = context.WelralinApps.Include(nameof(WelralinApp.IFSUserGroups))?
                                        .FirstOrDefault(e => e.WelralinAppId == app.WelralinAppId)?
                                        .IFSUserGroups?
                                        .Select(j => j.IFSUserGroupName.Trim().ToLower());
                                    // An app found in the active list but outside the user's
                                    // groups falls through and keeps the Deleted status.
                                    if (myUserRole.Intersect(group).Any())//If the latest version in the database is found
                                        if (appVersion.AppVersion == app.AppVersion)
                                            status = ApplicationStatus.Active;
                                        else
                                            status = ApplicationStatus.Updated;

                                }
                                // The caller's SMAppVersionInfo objects are changed in place and
                                // then added to the result.
                                appVersion.Status = status;
                                result.Add(appVersion);
                            }
                        // Checking the result, and not the installed list alone, stops an app that
                        // was already given a status from also being added as New.
                        foreach (var app in welralinApps)
                            if (!(result.Any(e => app.WelralinAppId == e.ApplicationId)))
                            {
                                var group = context.WelralinApps.Include(nameof(WelralinApp.IFSUserGroups))?
                                       .FirstOrDefault(e => e.WelralinAppId == app.WelralinAppId)?
                                       .IFSUserGroups?
                                       .Select(j => j.IFSUserGroupName.Trim().ToLower());
                                if (myUserRole.Intersect(group).Any())//If the latest version in the database is not found in the existing ones
                                    result.Add(new SMAppVersionInfo()
                                    {
                                        ApplicationId = app.WelralinAppId,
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
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {

                    //add option to get all
                    userProfile.UserRoles = userProfile.UserRoles ?? new List<string>();
                    // The all-groups entry is put at the front so that apps assigned to everyone
                    // pass the group match. This changes the caller's UserRoles list, so calling
                    // this twice on the same profile inserts the entry twice.
                    userProfile.UserRoles.Insert(0, Resources.AllGroups);
                    welralinAppConfigs.AppVersions = GetCurrentApplicationVersions(userProfile);
                    // AppList is only replaced when there is at least one status. Otherwise the
                    // incoming AppList is left as it was.
                    if (welralinAppConfigs.AppVersions?.Count > 0)
                    {
                        welralinAppConfigs.AppList = new List<WelralinAppItem>();
                        foreach (var appVersion in welralinAppConfigs.AppVersions)
                            if (appVersion.Status == ApplicationStatus.New || appVersion.Status == ApplicationStatus.Updated)
                            {
                                var app = context.WelralinApps.FirstOrDefault(a => a.WelralinAppId == appVersion.ApplicationId);
                                if (app != null)
                                    welralinAppConfigs.AppList.Add(GetWelralinAppItem(app, appActive, false, userProfile.UserRoles));
                            }
                    }
                }
            }
            catch (EntityException ex)
            {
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
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    var app = context.WelralinApps.FirstOrDefault(a => a.WelralinAppId == appId);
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
            // A null return means the app is missing or the query failed. ErrorMessage tells which
            // one.
            return null;
        }
        /// <summary>
        /// Requires app.WelralinClient to be loaded and not null. isActive is true only when
        /// AppActive equals the value passed in, so appActive = 0 marks inactive apps as true.
        /// </summary>
        private WelralinAppItem GetWelralinAppItem(WelralinApp app, byte appActive = 1, bool allDetails = false, List<string> groups = null)
        {
            return new WelralinAppItem()
            {
                WelralinAppId = app.WelralinAppId,
                WelralinAppName = app.WelralinAppName.SafeTrim(),
                IFSUserGroupCode = app.IFSUserGroupCode.SafeTrim(),
                WelralinAppSort = app.WelralinAppsSort,
                ClientId = app.ClientId,
                ClientName = app.WelralinClient.ClientName.SafeTrim(),
                Pages = GetPagesList(app.WelralinAppId, allDetails, groups),
                isActive = (app.AppActive == appActive),
                MainPageFontSize = app.FontSize,
                WelralinAppMainPageTitle = app.WelralinMainPageTitle.SafeTrim(),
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
            List<WelralinAppItem> welralinAppItemList = new List<WelralinAppItem>();
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // No AppActive filter is applied, so inactive apps are included. isActive only
                    // flags them against appActive.
                    var query = context.WelralinApps.Where(a => a.ClientId == clientId)
                                .OrderBy(a => a.WelralinAppsSort);
                    List<WelralinAppItem> itemList = new List<WelralinAppItem>();
                    // Reading WelralinClient inside this loop runs a separate lookup for each app
                    // unless the navigation is already loaded.
                    foreach (WelralinApp app in query)
                    {
                        itemList.Add(new WelralinAppItem()
                        {
                            WelralinAppId = app.WelralinAppId,
                            WelralinAppName = app.WelralinAppName,
                            IFSUserGroupCode = app.IFSUserGroupCode,
                            WelralinAppSort = app.WelralinAppsSort,
                            ClientId = app.ClientId,
                            ClientName = app.WelralinClient.ClientName,
                            isActive = (app.AppActive == appActive),
                            WelralinAppMainPageTitle = app.WelralinMainPageTitle,
                            ParentId = app.ParentId,
                        });
                    }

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
                    // The inner join drops any app whose ClientId has no matching client row, and
                    // then the default item is returned.
                    var app = (from a in context.WelralinApps
                               join c in context.WelralinClients on a.ClientId equals c.ClientId
                               where a.WelralinAppId == appId
                               select new
                               {
                                   WelralinAppName = a.WelralinAppName,
                                   WelralinAppGroup = a.IFSUserGroupCode,
                                   ClientId = a.ClientId,
                                   ClientName = c.ClientName,
                                   WelralinAppSort = a.WelralinAppsSort,
                                   AppActive = a.AppActive,
                                   FontSize = a.FontSize,
                                   MainPageTitle = a.WelralinMainPageTitle,
                                   ParentId = a.ParentId
                               })
                                .FirstOrDefault();
                    if (app != null)
                        return new WelralinAppItem()
                        {
                            WelralinAppId = appId,
                            WelralinAppName = app.WelralinAppName.Trim(),
                            IFSUserGroupCode = app.WelralinAppGroup.Trim(),
                            ClientId = app.ClientId,
                            ClientName = app.ClientName.Trim(),
                            WelralinAppSort = app.WelralinAppSort,
                            isActive = (app.AppActive == appActive),
                            AppMainPage = GetAppMainPage(appId),
                            MainPageFontSize = app.FontSize,
                            WelralinAppMainPageTitle = app.MainPageTitle,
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
                    // Pages are marked as main with MainPage == 1. If more than one page has the
                    // flag, FirstOrDefault takes any one of them, because no order is given.
                    var appPage = (from p in context.WelralinPages
                                   where p.WelralinAppId == appId && p.MainPage == 1
                                   select p.WelralinPageName.Trim())
                        .FirstOrDefault();
                    if (appPage != null)
                        return appPage;
                }
            }
            catch (EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            // An empty string covers both "no main page" and a failed query.
            return string.Empty;
        }
    }
}
