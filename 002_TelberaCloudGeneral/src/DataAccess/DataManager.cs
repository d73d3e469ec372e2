/*
 * Loads the configuration a mobile client needs for one environment, identified by SystemId, from
 * the MobileActionDbEntities database. Each method opens and disposes its own context from
 * ConnectionString, catches its own exceptions and returns an empty or default result instead of
 * throwing. The application flow works in three steps. GetEnvironment yields an
 * EnvironmentConfigs. GetCurrentApplicationVersions compares the client's reported app versions
 * with the server's and gives each a status. SetApplications then builds the full page, row and
 * column layout, but only for entries marked New, Updated or Hidden. Access rests on presentation
 * object ids held in the environment's PresentaionObjects list, which both application methods
 * first extend with Resources.AllGroups.
 */
using Telbera.Cloud.General.Elements;
using Telbera.Cloud.General.Elements.Static;
using Telbera.Cloud.General.Properties;
using Telbera.MobileAction.DAL;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Environment = Telbera.MobileAction.DAL.Environment;

namespace Telbera.Cloud.General.DataAccess
{
    /// <summary>
    /// Keeps no database context between calls, so each public method sees the database as it is at
    /// the time of the call, and nothing tracked in one call carries into the next.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Passed to every MobileActionDbEntities the instance methods create; the static
        /// UpdateSupportLanguages takes its own connection string instead.
        /// </summary>
        public string ConnectionString { get; set; }
        /// <summary>
        /// Matched against the trimmed SystemId column in most queries, but this value itself is
        /// never trimmed, so surrounding spaces in it make those lookups find nothing.
        /// </summary>
        public string SystemId { get; set; }
        /// <summary>
        /// Optional; among the methods here, only GetUserDocument writes through it, guarded by a
        /// null check, while the SSO methods log through LogHelper.Instance instead.
        /// </summary>
        public LogHelper LogHelper { get; set; }

        /// <summary>
        /// Stores the three values without checking them; an empty systemId makes GetEnvironment
        /// report that the System Id could not be identified.
        /// </summary>
        public DataManager(string connectionSttring, string systemId, LogHelper logHelper = null)
        {
            this.ConnectionString = connectionSttring;
            this.SystemId = systemId;
            this.LogHelper = logHelper;
        }

        /// <summary>
        /// Returns the full configuration only when the environment exists, has a customer, both it
        /// and its customer are active, and service mode is off; every other outcome returns an
        /// object holding just a ReturnValue that explains why.
        /// </summary>
        public Elements.Cloud.EnvironmentConfigs GetEnvironment()
        {
            var returnValue = new ReturnValue();
            try
            {
                using (var db = new MobileActionDbEntities(this.ConnectionString))
                {
                    if (!string.IsNullOrEmpty(this.SystemId))
                    {
                        // Customer and IfsVersion are eagerly loaded here because the result below
                        // reads both after the lookup; the stored SystemId is trimmed before the
                        // comparison, but the instance's SystemId is not.
                        var environment = db.Environments.Include("Customer").Include("IfsVersion").FirstOrDefault(e => e.SystemId.Trim().Equals(this.SystemId));
                        // A missing environment or one without a customer skips both messages
                        // below and ends at the "Could not identify" check.
                        if (environment?.Customer != null)
                        {
                            // Both active flags are numeric and only the value 1 counts as active;
                            // any other value, including 0 or 2, is treated as suspended.
                            if (environment.EnvironmentActive == 1 && environment.Customer.IsActive == 1)
                            {
                                if (!environment.ServiceMode)
                                {
                                    // The AppOwner column is trimmed and falls back to "IFSAPP"
                                    // when empty; FontName is looked up by FontId in
                                    // Default.DefaultFontTypes, giving an empty string when no
                                    // entry matches. ServiceModeMessage is always empty here,
                                    // because GetServiceModeMessage returns an empty string
                                    // whenever ServiceMode is false, which this branch has already
                                    // established.
                                    return new Elements.Cloud.EnvironmentConfigs()
                                    {
                                        EnvironmentId = environment.Id,
                                        SystemId = environment.SystemId.SafeTrimAll(),
                                        CustomerName = environment.Customer.CustomerName.SafeTrimAll(),
                                        IFSVersion = environment.IfsVersion?.VersionDisplay.SafeTrimAll(),
                                        FontName = Default.DefaultFontTypes.Values.FirstOrDefault(i => i.FontId == environment.FontId)?.FontName ?? string.Empty,
                                        HideSSO = environment.HideSSO,
                                        AppOwner = !string.IsNullOrEmpty(environment.AppOwner.SafeTrimAll()) ? environment.AppOwner.SafeTrimAll() : "IFSAPP",
                                        HideSettings = environment.HideSettings,
                                        MainTitle = environment.MainTitle,
                                        IsServiceMode = environment.ServiceMode,
                                        ServiceModeMessage = this.GetServiceModeMessage(environment),
                                        MenuFontSize = environment.MenuFontSize,
                                        IsEnvironmentActive = environment.EnvironmentActive,
                                        DatabaseVersion = AppVersion.GetVersionInfo().VersionNumber,
                                        CloudVersion = AppVersion.MobileActionVersion.VersionNumber,
                                        XMLTheme = environment.Theme?.XmlDefinition,
                                        LandscapeModeMenuVisible = environment.LandscapeModeMenuVisible,
                                        AuthType = environment.AuthType,
                                        AuthProperties = environment.AuthProperties,
                                        CustomerId = environment.Customer.Id,
                                        ReturnValue = returnValue
                                    };
                                }
                                else
                                {
                                    returnValue.SetMessage("Service Mode is activated for system Id : " + this.SystemId, LogHelper.LogType.Warning, false);
                                }
                            }

                            else
                            {
                                returnValue.SetMessage("This System Id (" + this.SystemId + ") is suspended", LogHelper.LogType.Warning, false);
                            }
                        }
                    }

                    // Only reached when no configuration was returned. The check relies on
                    // IsSuccess to tell whether a service-mode or suspension message was already
                    // set; if it still reads success, the cause is taken to be an empty or
                    // unmatched SystemId.
                    if (returnValue.IsSuccess)
                    {
                        returnValue.SetMessage("Could not identify System Id " + this.SystemId + " to fetch configuration", LogHelper.LogType.Error, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any database or mapping exception is recorded on returnValue under the System
                // Id, and the method then falls through to the failure result below.
                returnValue.SetException("Fail to get System Id details for " + this.SystemId, ex);
            }

            // On every failure path the result has only ReturnValue filled; fields such as
            // EnvironmentId and SystemId keep their default values.
            return new Elements.Cloud.EnvironmentConfigs()
            {
                ReturnValue = returnValue
            };
        }

        /// <summary>
        /// Produces one status per application for the client. Each reported entry is returned with
        /// its Status and AllowPageAccessOnly rewritten, followed by a New entry for each active
        /// server app the client did not report that this environment can reach through a menu or
        /// page presentation object.
        /// </summary>
        public List<Elements.Cloud.AppVersionInfo> GetCurrentApplicationVersions(Elements.Cloud.AppInfo appInfo, Elements.Cloud.EnvironmentConfigs environment)
        {
            try
            {
                // A null appInfo or environment skips all work and yields the empty list at the
                // end.
                if (appInfo != null && environment != null)
                {
                    using (var db = new MobileActionDbEntities(this.ConnectionString))
                    {
                        // This mutates the caller's environment object. Because AllGroups always
                        // ends up in the list, any presentation object whose id equals AllGroups
                        // also satisfies the Contains checks below.
                        environment.PresentaionObjects = environment.PresentaionObjects ?? new List<string>();

                        if (!environment.PresentaionObjects.Contains(Resources.AllGroups))
                        {
                            environment.PresentaionObjects.Insert(0, Resources.AllGroups);
                        }

                        // Only active apps of this environment are considered, ordered by
                        // AppsSort; the app-level PresentationObjects collection is carried along
                        // as the menu access list.
                        var apps = db.Applications.Include("PresentationObjects")
                            .Where(e => e.EnvironmentId == environment.EnvironmentId && e.AppActive == 1)
                            .Select(e => new Elements.Cloud.ApplicationConfigs()
                            {
                                AppGuidId = e.AppGuidId,
                                AppVersion = e.AppVersion,
                                AppsSort = e.AppsSort,
                                ApplicationId = e.Id,
                                PresentationObjects = e.PresentationObjects
                            })
                            .OrderBy(e => e.AppsSort)
                            .ToList();
                        var presentationObjs = new List<Elements.Cloud.PageConfigs>();
                        var updatedApps = new List<Elements.Cloud.ApplicationConfigs>();

                        // Attaches the page GUIDs of every page of each app to Pages; the status
                        // rules below read presentation objects directly from the database and do
                        // not use these Pages.
                        foreach (var app in apps)
                        {
                            var pageIds = db.ApplicationPages
                                .Where(e => e.ApplicationId == app.ApplicationId)
                                .Select(e => new Elements.Cloud.PageConfigs()
                                {
                                    PageGuidId = e.PageGuidId
                                })
                                .ToList();
                                
                            presentationObjs = pageIds;
                            app.Pages = presentationObjs;
                            updatedApps.Add(app);
                        }

                        apps = updatedApps;

                        var return_object = new List<Elements.Cloud.AppVersionInfo>();
                        var restricted = false;

                        if (apps != null)
                        {
                            // When the client reports no versions, this loop is skipped and only
                            // the New entries from the second pass are returned.
                            if (appInfo?.AppVersions?.Count > 0)
                            {
                                foreach (var appVersion in appInfo.AppVersions)
                                {
                                    // Deleted is the starting value, so a reported app that is no
                                    // longer active on the server, or that the environment cannot
                                    // reach, comes back as Deleted.
                                    var state = Elements.Static.ApplicationStatus.Deleted;

                                    if (apps.Any(e => e.AppGuidId?.Equals(appVersion.ApplicationId) ?? false))
                                    {
                                        foreach (var app in apps)
                                        {
                                            if (appVersion.ApplicationId == app.AppGuidId)
                                            {
                                                // Menu objects are the app's own presentation
                                                // objects, and page objects are collected from all
                                                // of the app's pages regardless of PageActive; both
                                                // lists are de-duplicated by PresObjectId.
                                                var menuPresObjToClent = new Collection<PresentationObject>();
                                                var pagesPresObjToClent = new Collection<PresentationObject>();

                                                foreach (var appPresObj in app.PresentationObjects)
                                                {
                                                    if (!menuPresObjToClent.Any(x => x.PresObjectId == appPresObj.PresObjectId))
                                                    {
                                                        menuPresObjToClent.Add(appPresObj);
                                                    }
                                                }

                                                foreach (var pageId in db.ApplicationPages
                                                    .Include("PresentationObjects")
                                                    .Where(e => e.ApplicationId == app.ApplicationId)
                                                    .ToList())
                                                {
                                                    foreach (var pagePresObj in pageId.PresentationObjects)
                                                    {
                                                        if (!pagesPresObjToClent.Any(x => x.PresObjectId == pagePresObj.PresObjectId))
                                                        {
                                                            pagesPresObjToClent.Add(pagePresObj);
                                                        }
                                                    }
                                                }

                                                // No menu or page object matches the environment and
                                                // none is AllGroups, so the environment has no
                                                // access; continue skips the remaining checks for
                                                // this app and the entry keeps Deleted.
                                                if (!menuPresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)))
                                                {
                                                    if (!menuPresObjToClent.Any(j => j.PresObjectId == Resources.AllGroups) &&
                                                        (!pagesPresObjToClent.Any(i => environment.PresentaionObjects.Contains(i.PresObjectId)) &&
                                                         !pagesPresObjToClent.Any(f => f.PresObjectId == Resources.AllGroups)))
                                                    {
                                                        state = Elements.Static.ApplicationStatus.Deleted;
                                                        continue;
                                                    }
                                                }

                                                // Access comes only through page objects, so the
                                                // client may open pages but not show the app in its
                                                // menu.
                                                if (pagesPresObjToClent.Any(i => environment.PresentaionObjects.Contains(i.PresObjectId)) &&
                                                    !menuPresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)) &&
                                                    !menuPresObjToClent.Any(j => j.PresObjectId == Resources.AllGroups) &&
                                                    !pagesPresObjToClent.Any(f => f.PresObjectId == Resources.AllGroups)
                                                    )
                                                {
                                                    restricted = true;

                                                    // The first time an app becomes page-only for a
                                                    // client that had it as a full app, the entry is
                                                    // flagged and marked Hidden. If the client already
                                                    // had the flag set, it falls through to the version
                                                    // comparison instead.
                                                    if (!appVersion.AllowPageAccessOnly)
                                                    {
                                                        appVersion.AllowPageAccessOnly = restricted;
                                                        state = Elements.Static.ApplicationStatus.Hidden;
                                                        continue;
                                                    }
                                                }

                                                // A menu object now matches, so page-only mode ends;
                                                // a client still flagged as page-only is switched
                                                // back and marked Updated, so it reloads the full
                                                // app.
                                                if (menuPresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)))
                                                {
                                                    restricted = false;

                                                    if (appVersion.AllowPageAccessOnly)
                                                    {
                                                        appVersion.AllowPageAccessOnly = restricted;
                                                        state = Elements.Static.ApplicationStatus.Updated;
                                                    }
                                                }

                                                // Example: the client reports version 4, the server
                                                // app is at 4, and a menu object matches, so the
                                                // entry is Active. If the server is at 5, or the
                                                // step above already set Updated, it becomes Updated
                                                // instead.
                                                if (menuPresObjToClent != null && menuPresObjToClent.Count > 0 && menuPresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)) ||
                                                    pagesPresObjToClent != null && pagesPresObjToClent.Count > 0 && pagesPresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)))
                                                {
                                                    if (appVersion.ApplicationId == app.AppGuidId && state != Elements.Static.ApplicationStatus.Hidden)
                                                    {
                                                        if (appVersion.AppVersion == app.AppVersion && state != Elements.Static.ApplicationStatus.Updated)
                                                        {
                                                            state = Elements.Static.ApplicationStatus.Active;
                                                        }

                                                        else
                                                        {
                                                            state = Elements.Static.ApplicationStatus.Updated;
                                                        }
                                                    }
                                                }

                                                else
                                                {
                                                    appVersion.Status = Elements.Static.ApplicationStatus.Deleted;
                                                }
                                            }
                                        }
                                    }

                                    // Whatever the loop decided overwrites Status here, and each
                                    // reported entry is returned whether or not its app still
                                    // exists.
                                    appVersion.Status = state;
                                    return_object.Add(appVersion);
                                }
                            }

                            // Second pass: active apps the client did not report are offered as
                            // New, provided the environment can reach them.
                            foreach (var app in apps)
                            {
                                if (!return_object.Any(e => app.AppGuidId?.Equals(e.ApplicationId) ?? false))
                                {
                                    var menuPresObjToClent = new Collection<PresentationObject>();
                                    var pagesPresObjToClent = new Collection<PresentationObject>();

                                    foreach (var appPresObj in app.PresentationObjects)
                                    {
                                        if (!menuPresObjToClent.Any(x => x.PresObjectId == appPresObj.PresObjectId))
                                        {
                                            menuPresObjToClent.Add(appPresObj);
                                        }
                                    }

                                    foreach (var pageId in db.ApplicationPages
                                        .Include("PresentationObjects")
                                        .Where(e => e.ApplicationId == app.ApplicationId)
                                        .ToList())
                                    {
                                        foreach (var pagePresObj in pageId.PresentationObjects)
                                        {
                                            if (!pagesPresObjToClent.Any(x => x.PresObjectId == pagePresObj.PresObjectId))
                                            {
                                                pagesPresObjToClent.Add(pagePresObj);
                                            }
                                        }
                                    }

                                    // Uses the same page-only rule as above, so a new app
                                    // reachable only through page objects arrives with
                                    // AllowPageAccessOnly set.
                                    var pageRestricted = false;

                                    if (pagesPresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)) &&
                                        !menuPresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)) &&
                                        !menuPresObjToClent.Any(j => j.PresObjectId == Resources.AllGroups) &&
                                        !pagesPresObjToClent.Any(f => f.PresObjectId == Resources.AllGroups)
                                        )
                                    {
                                        pageRestricted = true;
                                    }

                                    // An app with no matching menu or page object is left out
                                    // entirely rather than being reported as New.
                                    if ((menuPresObjToClent != null && menuPresObjToClent.Count > 0 &&
                                        (menuPresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)))) ||
                                        (pagesPresObjToClent != null && pagesPresObjToClent.Count > 0 &&
                                        pagesPresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)))
                                        )
                                    {
                                        return_object.Add(new Elements.Cloud.AppVersionInfo()
                                        {
                                            ApplicationId = app.AppGuidId.GetValueOrDefault(),
                                            AppVersion = app.AppVersion,
                                            Status = Elements.Static.ApplicationStatus.New,
                                            AllowPageAccessOnly = pageRestricted
                                        });
                                    }
                                }
                            }
                        }

                        return return_object;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure yields the same empty list as null input.
                var returnValue = new ReturnValue();
                returnValue.SetException("Application validation fail for " + this.SystemId, ex);
            }

            return new List<Elements.Cloud.AppVersionInfo>();
        }

        /// <summary>
        /// Fills environment.Applications with the complete layout of each app marked New, Updated
        /// or Hidden, and copies every entry into environment.AppVersions. environment must not be
        /// null, since the lines below dereference it before the try block.
        /// </summary>
        public Elements.Cloud.EnvironmentConfigs SetApplications(Elements.Cloud.EnvironmentConfigs environment, List<Elements.Cloud.AppVersionInfo> appVersions)
        {
            // Results from any earlier call on the same environment object are discarded, so the
            // method can be called repeatedly.
            environment.ReturnValue = new ReturnValue();
            environment.AppVersions = new List<Elements.Cloud.AppVersionInfo>();
            environment.Applications = new List<Elements.Cloud.ApplicationConfigs>();
            environment.PresentaionObjects = environment.PresentaionObjects ?? new List<string>();

            // Ensures AllGroups is in the list, as GetCurrentApplicationVersions does, so the page
            // access test below uses the same rule.
            if (!environment.PresentaionObjects.Contains(Resources.AllGroups))
            {
                environment.PresentaionObjects.Insert(0, Resources.AllGroups);
            }

            try
            {
                using (var db = new MobileActionDbEntities(this.ConnectionString))
                {
                    if (appVersions?.Count > 0)
                    {
                        foreach (var appVersion in appVersions)
                        {
                            // Active and Deleted entries need no layout; they skip this block and
                            // are only appended to AppVersions with their status unchanged.
                            if (appVersion.Status == Elements.Static.ApplicationStatus.New ||
                                appVersion.Status == Elements.Static.ApplicationStatus.Updated ||
                                appVersion.Status == Elements.Static.ApplicationStatus.Hidden)
                            {
                                var appStatus = appVersion.Status;
                                // The app is looked up by AppGuidId alone, without filtering on
                                // environment or AppActive.
                                var app = db.Applications.Include("PresentationObjects").FirstOrDefault(e => e.AppGuidId == appVersion.ApplicationId);

                                if (app != null)
                                {
                                    Elements.Cloud.ApplicationConfigs applications = new Elements.Cloud.ApplicationConfigs()
                                    {
                                        ApplicationId = app.Id,
                                        AppGuidId = app.AppGuidId,
                                        ApplicationName = app.ApplicationName.SafeTrimAll(),
                                        FontSize = app.FontSize,
                                        MainPageTitle = app.MainPageTitle.SafeTrimAll(),
                                        Pages = new List<Elements.Cloud.PageConfigs>(),
                                        AppsSort = app.AppsSort,
                                        ParentId = app.ParentId,
                                        AppVersion = app.AppVersion,
                                        PageTitleAlignment = app.PageTitleAlignment
                                    };

                                    // Declared once per app and changed only when
                                    // AllowPageAccessOnly is set, so for a full-access app every
                                    // page keeps the value false.
                                    bool isAccessDenied = false;

                                    // Only active pages are loaded, with their rows, columns and
                                    // tool types in the same query, because the mapping below
                                    // reads all of them.
                                    var pages = db.ApplicationPages
                                        .Include("PresentationObjects")
                                        .Include("PageType")
                                        .Include("PageRows")
                                        .Include("PageRows.PageColumns")
                                        .Include("PageRows.PageColumns.CustomToolType")
                                        .Where(e => e.ApplicationId == app.Id && e.PageActive == 1).ToList();

                                    if (pages?.Count > 0)
                                    {
                                        foreach (var page in pages)
                                        {
                                            // In page-only mode a page is allowed only when one of
                                            // its own objects is in the environment list; a page
                                            // with no presentation objects is always denied.
                                            if (appVersion.AllowPageAccessOnly)
                                            {
                                                ICollection<PresentationObject> pagePresObjToClent = new Collection<PresentationObject>();

                                                foreach (var pagePresObj in page.PresentationObjects)
                                                {
                                                    if (!pagePresObjToClent.Any(x => x.PresObjectId == pagePresObj.PresObjectId))
                                                    {
                                                        pagePresObjToClent.Add(pagePresObj);
                                                    }
                                                }

                                                if (pagePresObjToClent != null && pagePresObjToClent.Count > 0)
                                                {
                                                    if (pagePresObjToClent.Any(e => environment.PresentaionObjects.Contains(e.PresObjectId)))
                                                    {
                                                        isAccessDenied = false;
                                                    }

                                                    else
                                                    {
                                                        isAccessDenied = true;
                                                    }
                                                }

                                                else
                                                {
                                                    isAccessDenied = true;
                                                }
                                            }

                                            // BackendCode carries the page GUID as a string, never
                                            // the BackEndLogic text; it is empty when the page has
                                            // no backend logic.
                                            Elements.Cloud.PageConfigs pageConfig = new Elements.Cloud.PageConfigs()
                                            {
                                                ApplicationId = app.AppGuidId,
                                                PageId = page.Id,
                                                PageGuidId = page.PageGuidId,
                                                PageName = page.PageName.SafeTrimAll(),
                                                PageTypeName = page.PageType?.PageTypeName.SafeTrimAll(),
                                                PageTitle = page.PageTitle.SafeTrimAll(),
                                                PageTitle2 = page.PageTitle2.SafeTrimAll(),
                                                PageHelp = page.PageHelp.SafeTrimAll(),
                                                BackendCode = !string.IsNullOrEmpty(page.BackEndLogic) ? page.PageGuidId.ToString() : string.Empty,
                                                DbOption = page.DbOption,
                                                MainPage = page.MainPage,
                                                FontSize = page.PageFontSize,
                                                FontSizeOption = page.FontSizeOption,
                                                IsAccessDenied = isAccessDenied,
                                                PageJsonProperties = page.PageProperty,
                                                Rows = new List<Elements.Cloud.RowConfigs>()
                                            };

                                            if (page.PageRows?.Count > 0)
                                            {
                                                foreach (var pageRow in page.PageRows)
                                                {
                                                    // A new GUID is made for each row on every call, so
                                                    // RowGuidId and ColumnGuidId differ between calls;
                                                    // the row's GUID is also stored in each of its
                                                    // columns' RowId to link them.
                                                    Guid rowId = Guid.NewGuid();

                                                    Elements.Cloud.RowConfigs rowConfig = new Elements.Cloud.RowConfigs()
                                                    {
                                                        PageId = page.PageGuidId,
                                                        RowId = pageRow.Id,
                                                        RowGuidId = rowId,
                                                        RowSort = pageRow.RowSort,
                                                        Columns = pageRow.PageColumns?.Select(e => new Elements.Cloud.ColumnConfigs()
                                                        {
                                                            RowId = rowId,
                                                            ColumnId = e.Id,
                                                            ColumnGuidId = Guid.NewGuid(),
                                                            CustomToolType = e.CustomToolType.ToolTypeCode,
                                                            ToolProperties = e.ToolProperty,
                                                            ColumnSort = e.ColumnSort
                                                        })
                                                        .OrderBy(e => e.ColumnSort)
                                                        .ToList() ?? new List<Elements.Cloud.ColumnConfigs>()
                                                    };

                                                    pageConfig.Rows.Add(rowConfig);
                                                }
                                            }

                                            // A denied page is still built but is not added, so
                                            // the client never receives its layout.
                                            if (!isAccessDenied)
                                            {
                                                applications.Pages.Add(pageConfig);
                                            }
                                        }
                                    }

                                    environment.Applications.Add(applications);
                                }

                                else
                                {
                                    // A GUID with no matching application produces no
                                    // configuration and is reported as Inactive.
                                    appStatus = Elements.Static.ApplicationStatus.Inactive;
                                }

                                appVersion.Status = appStatus;
                            }

                            // Every incoming entry is appended, whatever its status, so
                            // AppVersions mirrors the input list.
                            environment.AppVersions.Add(appVersion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Apps added before the exception stay in environment.Applications, and the error
                // is carried on environment.ReturnValue.
                environment.ReturnValue.SetException("Fail to get applications for " + this.SystemId, ex);
            }

            // Runs even after an exception, so callers always receive the applications in AppsSort
            // order.
            environment.Applications = environment.Applications.OrderBy(e => e.AppsSort).ToList();
            return environment;
        }

        /// <summary>
        /// Tells the client whether it must replace its cached theme. It compares the client's
        /// theme name and version number with the environment's theme, and sends the XML definition
        /// only when an update is needed.
        /// </summary>
        public Elements.Cloud.ThemeConfigs GetTheme(long themeVersionNumber, string themeName)
        {
            var returnValue = new ReturnValue();
            try
            {
                using (var db = new MobileActionDbEntities(this.ConnectionString))
                {
                    // The lookup is not restricted to active environments, unlike GetEnvironment.
                    var environment = db.Environments.Include("Theme").FirstOrDefault(e => e.SystemId.Trim().Equals(this.SystemId));

                    if (environment != null)
                    {
                        if (!environment.ServiceMode)
                        {
                            if (environment.Theme != null)
                            {
                                var IsNeedUpdate = true;

                                var theme = environment.Theme;
                                // A null version number is treated as 0. This only changes the
                                // in-memory entity, since this method never calls SaveChanges.
                                theme.ThemeVersionNumber = environment.Theme.ThemeVersionNumber ?? 0;

                                // Example: the client holds "Dark" at version 5. A server "Dark"
                                // at 5 gives NeedUpdate false, while a server at 6 gives true. A
                                // different theme name keeps NeedUpdate true whatever the numbers.
                                if (theme.ThemeName.SafeTrimAll().Equals(themeName.SafeTrimAll()))
                                {
                                    IsNeedUpdate = theme.ThemeVersionNumber > themeVersionNumber;
                                }

                                return new Elements.Cloud.ThemeConfigs
                                {
                                    SystemId = this.SystemId,
                                    ThemeName = theme.ThemeName,
                                    ThemeXMLDefinition = IsNeedUpdate ? theme.XmlDefinition ?? string.Empty : string.Empty,
                                    IsCustomTheme = !string.IsNullOrEmpty(theme.XmlDefinition),
                                    IsSuccess = true,
                                    ThemeVersionNumber = theme.ThemeVersionNumber ?? 0,
                                    NeedUpdate = IsNeedUpdate
                                };
                            }
                        }

                        else
                        {
                            // During service mode no theme is sent, and the message comes from
                            // GetServiceModeMessage, which supplies a default text when none is
                            // stored.
                            return new Elements.Cloud.ThemeConfigs
                            {
                                IsSuccess = false,
                                Message = this.GetServiceModeMessage(environment),
                                IsServiceModeOn = true
                            };
                        }
                    }

                    else
                    {
                        // An unknown SystemId is reported only through IsSuccess false, with no
                        // message.
                        return new Elements.Cloud.ThemeConfigs
                        {
                            IsCustomTheme = false,
                            IsSuccess = false
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is formatted by ReturnValue, and its message is passed back to the
                // caller on the result.
                returnValue.SetException("Fail to get theme configuration details for " + this.SystemId, ex);

                return new Elements.Cloud.ThemeConfigs
                {
                    IsCustomTheme = false,
                    IsSuccess = false,
                    NeedUpdate = false,
                    Message = returnValue.Message
                };
            }

            // Reached when the environment exists and is not in service mode but has no theme
            // assigned.
            return new Elements.Cloud.ThemeConfigs
            {
                IsCustomTheme = false,
                IsSuccess = false,
                NeedUpdate = false
            };
        }

        /// <summary>
        /// Returns the title and binary content of one guide document, or an empty UserDocument
        /// when SystemId is empty, no document matches, or an exception occurs.
        /// </summary>
        public Elements.Cloud.UserDocument GetUserDocument(Elements.Cloud.UserDocument userDocument)
        {
            try
            {
                using (var db = new MobileActionDbEntities(this.ConnectionString))
                {
                    if (!string.IsNullOrEmpty(this.SystemId))
                    {
                        GuideDoc guideDoc = new GuideDoc();

                        // Environment documents are matched by Title among this environment's
                        // GuideDocs. Otherwise any GuideDoc in the database is matched by
                        // comparing its FileName with the requested Title.
                        if (userDocument.IsEnvironmentDoc)
                        {
                            guideDoc = db.Environments.Include("GuideDocs")
                                .Where(e => e.SystemId.Trim().Equals(this.SystemId))?.FirstOrDefault()?.GuideDocs.FirstOrDefault(d => d.Title == userDocument.Title);
                        }
                        else
                        {
                            guideDoc = db.GuideDocs.FirstOrDefault(e => e.FileName.Equals(userDocument.Title));
                        }

                        if (guideDoc != null)
                        {
                            return new Elements.Cloud.UserDocument
                            {
                                Title = guideDoc.Title,
                                BinaryData = guideDoc.Binary
                            };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is obtained by wrapping the exception in a ReturnValue;
                // nothing is logged when no LogHelper was supplied.
                this.LogHelper?.WriteLog(new ReturnValue() { Exception = ex }.Message, LogHelper.LogType.Error);
            }

            return new Elements.Cloud.UserDocument();
        }

        /// <summary>
        /// Lists the titles of this environment's guide documents that have binary content, each
        /// tagged with the current SystemId. GetUserDocument can then fetch a document by one of
        /// these titles.
        /// </summary>
        public List<Elements.Cloud.UserDocument> GetUserDocumentsNames()
        {
            var returnValue = new ReturnValue();
            var userDocNames = new List<Elements.Cloud.UserDocument>();

            try
            {
                using (var db = new MobileActionDbEntities(this.ConnectionString))
                {
                    if (!string.IsNullOrEmpty(this.SystemId))
                    {
                        // Documents whose Binary is null are left out, so the list only names
                        // documents that can be downloaded.
                        List<GuideDoc> userDocs = db.Environments.Where(e => e.SystemId.Trim().Equals(this.SystemId)).FirstOrDefault().GuideDocs.Where(d => d.Binary != null).ToList();

                        if (userDocs?.Count > 0)
                        {
                            foreach (var userDoc in userDocs)
                            {
                                Elements.Cloud.UserDocument userDocName = new Elements.Cloud.UserDocument();
                                userDocName.SystemId = this.SystemId;
                                userDocName.Title = userDoc.Title;
                                userDocNames.Add(userDocName);
                            }
                        }

                        return userDocNames;
                    }

                    return userDocNames;
                }
            }
            catch (Exception ex)
            {
                // The error is recorded on a local ReturnValue and the caller receives whatever
                // names were gathered, usually none.
                returnValue.SetException("Fail to get System Id details for " + SystemId, ex);
            }

            return userDocNames;
        }

        /// <summary>
        /// Returns an empty string for a null environment or when service mode is off. When service
        /// mode is on, a blank stored message is replaced by a default maintenance text.
        /// </summary>
        public string GetServiceModeMessage(Environment environment)
        {
            return environment?.ServiceMode ?? false ? (string.IsNullOrWhiteSpace(environment.ServiceModeMessage) ? "Service is unavailable due to maintenance" : environment.ServiceModeMessage) : string.Empty;
        }

        /// <summary>
        /// Static, so it uses the given connection string rather than an instance. It only inserts
        /// languages whose LanguageCode is not yet stored and never updates existing rows; the
        /// returned ReturnValue carries any exception.
        /// </summary>
        public static ReturnValue UpdateSupportLanguages(string connectionString, List<SupportLanguage> languages)
        {
            var returnValue = new ReturnValue();

            try
            {
                if (languages?.Count > 0)
                {
                    using (var db = new MobileActionDbEntities(connectionString))
                    {
                        foreach (var language in languages)
                        {
                            // The check queries the stored rows, not pending additions, so two
                            // entries with the same code in one call are both added.
                            if (!db.SupportLanguages.Any(e => e.LanguageCode.Equals(language.LanguageCode)))
                            {
                                language.LanguageGuidId = Guid.NewGuid();
                                db.SupportLanguages.Add(language);
                            }
                        }

                        // All additions are written by a single SaveChanges, so a failure there
                        // leaves none of this call's languages stored.
                        db.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                returnValue.SetException("Fail to update language support details", ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Resolves the customer from SystemId, fills in the language code if the caller left it
        /// null, and maps every translation text of that customer. languageSettings is modified in
        /// place with CustomerId and LanguageCode.
        /// </summary>
        public List<Elements.Cloud.LanguageConfig> GetTranslationText(Elements.Cloud.LanguageConfig languageSettings)
        {
            var returnValue = new ReturnValue();

            try
            {
                using (var db = new MobileActionDbEntities(this.ConnectionString))
                {
                    // CustomerId becomes 0 when no environment matches, which stops the method at
                    // the check below.
                    languageSettings.CustomerId = db.Environments.FirstOrDefault(e =>
                        e.SystemId.Trim().Equals(this.SystemId, StringComparison.OrdinalIgnoreCase))?.CustomerId ?? 0;

                    if (languageSettings.CustomerId > 0)
                    {
                        var languages = db.SupportLanguages.ToList();

                        if (languages?.Count > 0)
                        {
                            // The fallback chain goes: the caller's code, then the code of the
                            // language flagged DefaultLanguage, trimmed, then "en-Us".
                            languageSettings.LanguageCode = languageSettings.LanguageCode
                                                            ?? languages.FirstOrDefault(e => e.DefaultLanguage)?.LanguageCode.Trim() ?? "en-Us";

                            var trans = db.TranslationTexts.Where(e => e.CustomerId == languageSettings.CustomerId)?.ToList();

                            if (trans?.Count > 0)
                            {
                                // Each translation row is converted by LanguageConfigModel with
                                // the full language list and the trimmed code; the conversion
                                // itself happens in that model.
                                return trans.Select(e => new Elements.Cloud.LanguageConfigModel(e, languages, languageSettings.LanguageCode.Trim()).Get())?.ToList() ?? new List<Elements.Cloud.LanguageConfig>();
                            }
                        }

                        // Returned when no languages or no translations exist for a known
                        // customer.
                        return new List<Elements.Cloud.LanguageConfig>();
                    }

                    returnValue = new ReturnValue("Invalid Cutomer details. Please contact your system administrator");
                }
            }
            catch (Exception ex)
            {
                returnValue.SetException("Fail to get language settings details", ex);
            }

            return new List<Elements.Cloud.LanguageConfig>();
        }

        /// <summary>
        /// Lists every active environment of an active customer whose AuthType equals the SSO enum
        /// name, returning only SystemId and AuthProperties for each.
        /// </summary>
        public List<Elements.Cloud.EnvironmentConfigs> GetSSOEnvironments()
        {
            try
            {
                using (var db = new MobileActionDbEntities(this.ConnectionString))
                {
                    var environments = db.Environments.Include("Customer")
                                                            .Where(e => e.EnvironmentActive == 1 &&
                                                                        e.Customer.IsActive == 1 &&
                                                                        e.AuthType.Equals(AuthenticationType.SSO.ToString()))
                                                            ?.ToList();

                    if (environments?.Count > 0)
                    {
                        return environments.Select(s => new Elements.Cloud.EnvironmentConfigs()
                        {
                            SystemId = s.SystemId,
                            AuthProperties = s.AuthProperties
                        })
                        ?.ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs through the shared LogHelper.Instance rather than this instance's optional
                // LogHelper.
                LogHelper.Instance.WriteLog(ReturnValue.GetException("Fail to get SSO environments for", ex), LogHelper.LogType.Error);
            }

            return new List<Elements.Cloud.EnvironmentConfigs>();
        }

        /// <summary>
        /// Returns the stored AuthProperties for the given systemId, or an empty string when they
        /// are empty or the lookup fails.
        /// </summary>
        public string GetSSOEnvironments(string systemId)
        {
            try
            {
                using (var db = new MobileActionDbEntities(this.ConnectionString))
                {
                    // This overload uses its argument rather than the instance's SystemId and
                    // compares it without trimming, unlike the other lookups here.
                    var environment = db.Environments.FirstOrDefault(e => e.SystemId.Equals(systemId));

                    if (!string.IsNullOrEmpty(environment.AuthProperties))
                    {
                        return environment.AuthProperties;
                    }
                }
            }
            catch (Exception ex)
            {
                // The systemId is passed to the logger as well, so the entry can be traced to that
                // system.
                LogHelper.Instance.WriteLog(ReturnValue.GetException("Fail to get SSO environments for System Id " + systemId, ex), LogHelper.LogType.Error, systemId);
            }

            return string.Empty;
        }
    }
}
