/*
 * Reads and writes the client, application, page and tool type rows of the custom app
 * configuration database through the Entity Framework context DBAddoAppConfigEntities. Almost
 * every method opens its own context from ConnectionString and disposes it before returning;
 * UpgradeVersion instead works on a context the caller passes in. The instance state shared
 * between calls is ErrorMessage, which most methods clear on entry and fill when an
 * EntityException is caught, plus InnerExceptionMessage, which only some of them set. Failures
 * come back as empty lists, null, 0, the default IFS version or a ReturnValue with IsSuccess
 * false, so callers read ErrorMessage to tell a failure from an empty result. New client and tool
 * type ids are computed in code as the current maximum plus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Telbera.Cloud.General.Collection.Forms;
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Models.DB;
using EntityState = System.Data.Entity.EntityState;

namespace Telbera.Cloud.General.Models.EntityManager
{
    /// <summary>
    /// Methods which deal with clients, applications and pages of the custom app configuration
    /// </summary>
    public partial class CustomAppManager : IDbManager
    {
        /// <summary>
        /// Connection string built from app.config
        /// </summary>
        public readonly string ConnectionString;

        /// <summary>
        /// Error message which supply information of error occurd
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Inner error message which supply information of error occurd in higher lever
        /// </summary>
        public string InnerExceptionMessage { get; set; }

        /// <summary>
        /// Constructor not supplied with connection string
        /// </summary>
        public CustomAppManager()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionString">Connection string used to connect to the database</param>
        public CustomAppManager(string connectionString)
        {
            // This is the only place ConnectionString is assigned, because the field is readonly;
            // an instance built with the parameterless constructor keeps it null for every later
            // context it opens.
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// Return database version info
        /// </summary>
        /// <returns>AppVersion.DefaultVersionInfo</returns>
        public VersionInfo GetDatabaseVersion()
        {
            // Returns the static default without opening a context, so the database is never
            // queried here.
            return AppVersion.DefaultVersionInfo;
        }



        /// <summary>
        /// This function updates the table AddoUserPages with user groups
        /// </summary>
        /// <returns>The default IFS version</returns>
        public string UpdatePageGroups()
        {
            // InnerExceptionMessage is not cleared here or in any other method, so it can still
            // hold text from an earlier failed call.
            this.ErrorMessage = string.Empty;

            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {

                    // ToList loads every app, with its user group and page collections, in a
                    // single pass before any page is changed.
                    var rbacRulesInAddoApp = dbContext.AddoApps.Select(e => new { e.AddoAppId, e.IFSUserGroups, e.AddoPages }).ToList();
                    // A null list makes the lifted comparison false, so null and empty are both
                    // skipped.
                    if (rbacRulesInAddoApp?.Count > 0)
                    {
                        foreach (var @group in rbacRulesInAddoApp)
                        {
                            if (@group.IFSUserGroups?.Count > 0)
                            {
                                if (@group.AddoPages?.Count > 0)
                                {

                                    foreach (var page in @group.AddoPages)
                                    {
                                        // Each page is read again by id from the same context, and
                                        // its group collection is the one that gets modified.
                                        var pageRelatedUserGroups = dbContext.AddoPages.FirstOrDefault(e => e.AddoPageId == page.AddoPageId);
                                        // Only pages with no groups at all receive the app's
                                        // groups; a page that already has one or more keeps
                                        // exactly what it has. For example, with app groups A and
                                        // B, page P1 with none ends with A and B, while page P2
                                        // with group C keeps only C.
                                        if (pageRelatedUserGroups?.IFSUserGroups == null || pageRelatedUserGroups.IFSUserGroups.Count == 0)
                                        {
                                            foreach (var item in @group.IFSUserGroups)
                                            {
                                                pageRelatedUserGroups.IFSUserGroups.Add(item);
                                            }
                                            // Changes are saved once for each page that was
                                            // updated, not once at the end, so pages handled
                                            // before an exception stay saved.
                                            dbContext.SaveChanges();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                // Only EntityException is caught here; any other exception type reaches the
                // caller.
                this.ErrorMessage = ex.Message;
            }
            // The same default version comes back whether the update succeeded, changed nothing or
            // failed, so only ErrorMessage shows the outcome.
            return QuickAccess.DefaultIfsVersion;
        }

        /// <summary>
        /// This function updates the table AddoToolType with AddoToolTypes
        /// </summary>
        public void UpdateToolTypes()
        {
            // There is no try/catch and ErrorMessage is left untouched, so database errors from
            // this method go straight to the caller.
            using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
            {

                // The full set of ToolType enum members, built by AddoToolTypeSet, is the target
                // list the table is brought up to.
                var toolTypeList = AddoToolTypeSet.GetEnumAsList<ToolType>();
                var storedToolTypeList = dbContext.AddoToolTypes.Select(i => i.ToolTypeCode).ToList();
                // Any() guards Max, which would fail on an empty table; with no rows, numbering
                // starts from 0 so the first id given out is 1.
                var maxKeyId = dbContext.AddoToolTypes.Any() ? dbContext.AddoToolTypes.Select(w => new { maxId = w.ToolTypeId }).Max(e => e.maxId) : 0;

                foreach (var toolType in toolTypeList)
                {
                    // Codes already stored are skipped, so repeated calls insert only the members
                    // that are missing and never duplicate one.
                    if (!storedToolTypeList.Contains(toolType))
                    {
                        // Ids follow on from the largest stored id: if the largest is 3 and two
                        // types are missing, they get 4 and 5 in enum order.
                        maxKeyId++;
                        var item = new AddoToolType()
                        {
                            ToolTypeId = maxKeyId,
                            ToolTypeCode = toolType
                        };
                        dbContext.AddoToolTypes.Add(item);

                    }
                }
                // All inserts are committed together by one save; if nothing was missing, nothing
                // is written.
                dbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Get detail of company name
        /// </summary>
        /// <returns></returns>
        public int GetDefaultClient()
        {
            // The query has no ordering, so which row counts as the first client is left to the
            // database.
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    var setting = dbContext.AddoClients.FirstOrDefault();
                    if (setting != null)
                        return setting.ClientId;
                    // On an empty table the message is set and execution falls through to return
                    // 0.
                    this.ErrorMessage = "No client records found. Please add the client name and continue";
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
                this.InnerExceptionMessage = ex.InnerException?.Message;
            }
            // 0 is returned both when no client exists and when the query failed; ErrorMessage
            // distinguishes these from a real id.
            return 0;
        }

        /// <summary>
        /// Get default client by Id
        /// </summary>
        /// <returns>Client Name</returns>
        public string GetDefaultClientName()
        {
            // Picks the same unordered first row as GetDefaultClient but returns the name;
            // GetSettings calls this when it is given no client.
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    var setting = dbContext.AddoClients.FirstOrDefault();
                    if (setting != null)
                        return setting.ClientName;
                    this.ErrorMessage = "No client records found. Please add the client name and continue";
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
                this.InnerExceptionMessage = ex.InnerException?.Message;
            }
            // An empty string is the result for both an empty table and a failure.
            return string.Empty;
        }

        /// <summary>
        /// Get IFS Version of selected client
        /// </summary>
        /// <param name="clienName">Client Name</param>
        /// <returns>IFS version</returns>
        public string GetIfsVserion(string clienName)
        {
            // Unlike the other readers, this one does not set InnerExceptionMessage on failure.
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // Stored names are trimmed but the argument is not, so a stored "X  " matches
                    // "X", while an argument of "X " matches nothing.
                    var ifsVersion =
                        dbContext.AddoClients.Where(i => i.ClientName.Trim() == clienName)
                            .Select(i => i.IFSVersion)
                            .FirstOrDefault();
                    // A matching client with a null or empty version is treated the same as no
                    // match.
                    if (!string.IsNullOrEmpty(ifsVersion))
                        return ifsVersion;
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            // The default version covers no match, an empty stored version and a failure; only a
            // failure sets ErrorMessage.
            return QuickAccess.DefaultIfsVersion;
        }

        /// <summary>
        /// Get Client details by id. if id is not specified setting with first client is returned
        /// </summary>
        /// <param name="versionInfo">Version info</param>
        /// <param name="clientId">Client id</param>
        /// <returns>CompanySetting</returns>
        public ClientItem GetSettings(VersionInfo versionInfo, string clientId = null)
        {
            this.ErrorMessage = string.Empty;
            try
            {
                // The clientId argument is compared with client names, not ids. When it is empty,
                // the default client name is used; if that lookup failed it returns an empty
                // string and its own ErrorMessage, and the search below then only finds a client
                // whose trimmed name is empty.
                clientId = !string.IsNullOrEmpty(clientId) ? clientId : GetDefaultClientName();
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    var setting = dbContext.AddoClients.FirstOrDefault(i => i.ClientName.Trim() == clientId);
                    if (setting != null)
                    {
                        // Null flags read as false and a null font size reads as 12, so callers
                        // never see nulls for these three settings.
                        return new ClientItem
                        {
                            MainTitle = setting.MainTitle,
                            HideSettings = setting.HideSettings ?? false,
                            HideSSO = setting.HideSSO ?? false,
                            AppOwner = setting.AppOwner.SafeTrim(),
                            MenuFontSize = setting.MenuFontSize ?? 12

                        };
                    }
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
                this.InnerExceptionMessage = ex.InnerException?.Message;
            }
            // Null means the name matched no client or the query failed.
            return null;
        }

        /// <summary>
        /// Saving new client
        /// </summary>
        /// <param name="model">New client object</param>
        /// <returns></returns>
        public ReturnValue AddNewClient(ClientItem model)
        {
            // Returns its result in a ReturnValue and also copies any failure message into
            // ErrorMessage.
            this.ErrorMessage = string.Empty;

            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // The entity is built before the duplicate check but is only added when the
                    // name is new.
                    var entity = new AddoClient { ClientName = model.ClientName };
                    // A duplicate is detected when the name matches an existing row, whatever id
                    // the model carries, so the same name is not added again as a new client.
                    if (!dbContext.AddoClients.Any(e => e.ClientName == model.ClientName))
                    {
                        // The new id is the largest existing ClientId plus one, or 1 for an empty
                        // table: with ids 1, 2 and 5 the new client gets 6.
                        var maxKeyId = dbContext.AddoClients.Any() ? dbContext.AddoClients.Select(w => new { maxId = w.ClientId }).Max(e => e.maxId) : 0;
                        maxKeyId++;
                        // The id is written back into the caller's model as well, so the caller
                        // can use it after a successful add.
                        entity.ClientId = model.ClientId = maxKeyId;
                        dbContext.AddoClients.Add(entity);
                        dbContext.SaveChanges();
                        return new ReturnValue
                        {
                            IsSuccess = true
                        };
                    }
                    // The exact-name check compares untrimmed values, while lookups elsewhere trim
                    // the stored name, so names that differ only by trailing spaces are both
                    // accepted here.
                    return new ReturnValue
                    {
                        IsSuccess = false,
                        ErrorMessage = "Client name is already exists."
                    };
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                // The same message goes both into the property and into the returned result.
                this.ErrorMessage = ex.Message;
                return new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = ex.Message
                };
            }
        }

        /// <summary>
        /// Save IFS Version
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns></returns>
        public ReturnValue UpdateIfsVersion(ClientItem model)
        {
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // An empty or null name is rejected before any query runs.
                    if (!string.IsNullOrEmpty(model.ClientName))
                    {
                        var setting = dbContext.AddoClients.FirstOrDefault(i => i.ClientName.Trim() == model.ClientName);
                        // A name with no matching row changes nothing, yet the result below still
                        // reports success.
                        if (setting != null)
                        {
                            // Only the version column is written; the other client settings are
                            // left as stored.
                            setting.IFSVersion = model.IfsVersion;
                            dbContext.SaveChanges();
                        }
                        return new ReturnValue
                        {
                            IsSuccess = true
                        };
                    }
                    return new ReturnValue
                    {
                        IsSuccess = false,
                        ErrorMessage = "Invalid Application Details"
                    };
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
                return new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = ex.Message
                };
            }
        }

        /// <summary>
        /// Update Main page settings
        /// </summary>
        /// <param name="model">The model</param>
        /// <returns></returns>
        public ReturnValue UpdateMainPage(ClientItem model)
        {
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // As in UpdateIfsVersion, only an empty name produces a failure result, and an
                    // unknown name still returns success.
                    if (!string.IsNullOrEmpty(model.ClientName))
                    {
                        var setting = dbContext.AddoClients.FirstOrDefault(i => i.ClientName.Trim() == model.ClientName);
                        if (setting != null)
                        {
                            // All five main page settings are overwritten from the model in one
                            // save; GetSettings later reads the flags back as false and the font
                            // size as 12 wherever the stored values are null.
                            setting.MainTitle = model.MainTitle;
                            setting.HideSettings = model.HideSettings;
                            setting.HideSSO = model.HideSSO;
                            setting.AppOwner = model.AppOwner;
                            setting.MenuFontSize = model.MenuFontSize;
                            dbContext.SaveChanges();
                        }
                        return new ReturnValue
                        {
                            IsSuccess = true
                        };
                    }
                    return new ReturnValue
                    {
                        IsSuccess = false,
                        ErrorMessage = "Invalid Application Details"
                    };
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
                return new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = ex.Message
                };
            }
        }

        /// <summary>
        /// Get available client list as a grid collection
        /// </summary>
        /// <returns>List</returns>
        public List<ClientItem> GetClientList()
        {
            // Starting with an empty list means a failure returns an empty list, not null.
            var result = new List<ClientItem>();
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // Every client row is read, and only the name and id are copied into each
                    // item.
                    var queryResult = dbContext.AddoClients.Select(i => i);
                    var list = new List<ClientItem>();
                    foreach (var item in queryResult)
                    {
                        list.Add(new ClientItem
                        {
                            ClientName = item.ClientName,
                            ClientId = item.ClientId
                        });
                    }
                    // The result is replaced only after the whole enumeration completes, so a
                    // failure partway through returns the empty list, never a partial one.
                    result = list;
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Get dropdown list of Application List
        /// </summary>
        /// <returns>List</returns>
        public List<MainMenuItem> GetApplicationList()
        {
            // This overload lists active apps across all clients; the overload that takes a client
            // id narrows the list to a single client.
            var result = new List<MainMenuItem>();
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // Only rows with AppActive equal to 1 are included, ordered by their sort
                    // value for display.
                    var queryResult = dbContext.AddoApps.Where(a => a.AppActive == 1).OrderBy(i => i.AddoAppsSort);
                    var list = new List<MainMenuItem>();
                    foreach (var item in queryResult)
                    {
                        // Ids become strings and names are trimmed so each item can be used
                        // directly as a dropdown entry.
                        list.Add(new MainMenuItem
                        {
                            MenuItemId = item.AddoAppId.ToString(),
                            MenuItemName = item.AddoAppName.Trim()
                        });
                    }
                    result = list;
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Get information of AddoApps
        /// </summary>
        /// <returns>List</returns>
        public List<AddoAppItem> GetApplicationList(int clientId)
        {
            // Returns fuller app details than the parameterless overload, still limited to active
            // apps.
            var result = new List<AddoAppItem>();
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // Both conditions must hold, so inactive apps of the client are left out, and
                    // results keep the stored sort order.
                    var queryResult = dbContext.AddoApps.Where(a => a.ClientId == clientId && a.AppActive == 1).OrderBy(a => a.AddoAppsSort);
                    var list = new List<AddoAppItem>();
                    foreach (var item in queryResult)
                    {
                        // The stored names are copied as they are; this overload does not trim
                        // them.
                        list.Add(new AddoAppItem
                        {
                            AddoAppId = item.AddoAppId,
                            AddoAppName = item.AddoAppName,
                            AddoAppSort = item.AddoAppsSort,
                            AddoAppMainPageTitle = item.AddoMainPageTitle,
                            ParentId = item.ParentId
                        });
                    }
                    result = list;
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Get dropdown list of main pages
        /// </summary>
        /// <returns>List</returns>
        public List<MainMenuItem> GetMainPagesList(int appId)
        {
            // Returns every page of the app regardless of page type; GetListPanels is the filtered
            // variant.
            List<MainMenuItem> result = new List<MainMenuItem>();
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // There is no ordering, so page order is whatever the database returns.
                    var queryResult = dbContext.AddoPages.Where(page => page.AddoAppId == appId);
                    var list = new List<MainMenuItem>();
                    foreach (var item in queryResult)
                    {
                        list.Add(new MainMenuItem
                        {
                            MenuItemId = item.AddoPageId.ToString(),
                            MenuItemName = item.AddoPageName.Trim()
                        });
                    }
                    result = list;
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            return result;
        }


        /// <summary>
        /// Get only ListPanels to define AppBuilder items
        /// </summary>
        /// <param name="appId">Selected App Id</param>
        /// <returns>List of Main Pages as a List Panel</returns>
        public List<MainMenuItem> GetListPanels(int appId)
        {
            // Has the same shape as GetMainPagesList but keeps only list panel pages.
            List<MainMenuItem> result = new List<MainMenuItem>();
            this.ErrorMessage = string.Empty;
            try
            {
                using (DBAddoAppConfigEntities dbContext = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // Stored page types are compared with the ListPanel enum member's name, so a
                    // row must hold exactly that text to be included.
                    var queryResult = dbContext.AddoPages.Where(page => page.AddoAppId == appId && page.AddoPageType == PageType.ListPanel.ToString());
                    var list = new List<MainMenuItem>();
                    foreach (var item in queryResult)
                    {
                        list.Add(new MainMenuItem
                        {
                            MenuItemId = item.AddoPageId.ToString(),
                            MenuItemName = item.AddoPageName.Trim()
                        });
                    }
                    result = list;
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                this.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Upgrade Application version to identify the modifications in a future time.
        /// </summary>
        /// <param name="dbContext">Instance Of DbContext</param>
        /// <param name="appId">Id of the AddoApp</param>
        public void UpgradeVersion(DBAddoAppConfigEntities dbContext, int appId)
        {
            // A null context or an id of zero or less does nothing and saves nothing.
            if (dbContext != null && appId > 0)
            {
                // An id with no matching app is also ignored without any error.
                var app = dbContext.AddoApps.FirstOrDefault(e => e.AddoAppId == appId);
                if (app != null)
                {
                    // Each call raises the stored version number by exactly one.
                    app.VersionNumber++;
                    // SaveChanges runs on the caller's context, so any other pending changes that
                    // context tracks are committed in the same save; there is no catch, so a
                    // failure propagates to the caller.
                    dbContext.SaveChanges();
                }
            }
        }
    }
}
