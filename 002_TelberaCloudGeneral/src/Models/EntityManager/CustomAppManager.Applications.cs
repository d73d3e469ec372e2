/*
 * Creates, edits, activates and reads custom application records through DBAddoAppConfigEntities,
 * and also loads a client's settings. Each public method opens its own context from
 * ConnectionString and clears the shared ErrorMessage first. It turns any EntityException into
 * both ErrorMessage and a failed result. AddCustomApplication hands out ids and sort positions as
 * max plus one and, unless importing, seeds a default main page through GetNextPageId that
 * inherits the app's groups. UpdateApp rewrites fields, replaces the group set, moves the
 * main-page flag, rewrites tool properties on rename, carries group changes to every page and then
 * calls UpgradeVersion, as AppActivation also does after saving.
 */
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Collection.Forms;
using Telbera.Cloud.General.Models.DB;

namespace Telbera.Cloud.General.Models.EntityManager
{
    public partial class CustomAppManager : IDbManager
    {
        /// <summary>
        /// Add New custom application item
        /// </summary>
        /// <param name="model">custom application model</param>
        public ReturnValue AddCustomApplication(AddoAppItem model, bool isImport = false)
        {
            // ErrorMessage lives on the instance and is set only in the catch, so it is cleared
            // here to avoid reporting an earlier call's error.
            ErrorMessage = string.Empty;
            ReturnValue returnValue;
            try
            {
                using (var ws = new DBAddoAppConfigEntities(ConnectionString))
                {
                    // The entity is built before the duplicate check, but its id, sort position
                    // and active flag are filled in only if that check passes.
                    var addoApp = new AddoApp()
                    {
                        ClientId = model.ClientId,
                        AddoAppName = model.AddoAppName,
                        IFSUserGroupCode = model.IFSUserGroupCode,
                        FontSize = model.MainPageFontSize,
                        AddoMainPageTitle = model.AddoAppMainPageTitle,
                        ParentId = model.ParentId
                    };

                    // A duplicate needs name, client, group code and font size all equal, so the
                    // same name with a different font size is still added as a new app; names are
                    // compared as given, without trimming.
                    if (!ws.AddoApps.Any(e => e.AddoAppName == model.AddoAppName && e.ClientId == model.ClientId &&
                                              e.IFSUserGroupCode == model.IFSUserGroupCode && e.FontSize == model.MainPageFontSize))
                    {
                        // The next id is the table-wide maximum plus one, or 1 on an empty table
                        // (0 incremented); e.g. a highest id of 17 gives 18.
                        var maxId = ws.AddoApps.Select(w => new
                        {
                            w.AddoAppId
                        }).Any()
                            ? ws.AddoApps.Select(w => new
                            {
                                w.AddoAppId
                            }).Max(e => e.AddoAppId)
                            : 0;
                        maxId++;
                        // The id is also written back into the model, so the default page below
                        // and the caller both see it.
                        addoApp.AddoAppId = model.AddoAppId = maxId;

                        // Apps are grouped by client and group code, and only the group matching
                        // the new app supplies its highest sort value.
                        var maxsort = ws.AddoApps.GroupBy(x => new
                        {
                            x.ClientId,
                            x.IFSUserGroupCode
                        })
                            .Select(g => new
                            {
                                ClientId = g.Key.ClientId,
                                IfsGroup = g.Key.IFSUserGroupCode,
                                max = g.Max(x => x.AddoAppsSort)
                            })
                            .FirstOrDefault(e =>
                                    e.ClientId == addoApp.ClientId && e.IfsGroup == addoApp.IFSUserGroupCode
                            );

                        // With sort values 1, 2 and 3 for the same client and group the new app
                        // gets 4; with no such apps it gets 1.
                        addoApp.AddoAppsSort = maxsort != null ? maxsort.max : (short)0;
                        addoApp.AddoAppsSort++;
                        addoApp.AppActive = 1;
                        // Group names match case-insensitively and ignoring surrounding spaces; a
                        // name with no matching row, or a row whose id is not above zero, is
                        // skipped without error.
                        if (model.SelectedGroups != null)
                        {
                            foreach (var groups in model.SelectedGroups)
                            {
                                var selectedGroup = ws.IFSUserGroups.FirstOrDefault(e =>
                                    e.IFSUserGroupName.Trim().ToLower().Equals(groups.Trim().ToLower()));
                                if (selectedGroup != null && selectedGroup.IFSUserGroupId > 0)
                                {
                                    addoApp.IFSUserGroups.Add(selectedGroup);
                                }
                            }
                        }

                        ws.AddoApps.Add(addoApp);
                        // On import no default page is made, so the app is saved without pages.
                        if (!isImport)
                        {
                            // The default page takes the next table-wide page id and MainPage 1,
                            // so the new app has an entry page.
                            var addoPage = new AddoPage()
                            {
                                AddoPageId = GetNextPageId(ws),
                                AddoAppId = model.AddoAppId,
                                AddoPageName = "DefaultPage",
                                AddoPageTitle = "Default Page",
                                AddoPageHelp = string.Empty,
                                AddoPageType = PageType.Regular.ToString(),
                                BackEndCode = string.Empty,
                                PageActive = AddoToolTypeSet.GetActiveCode(ItemActive.Active),
                                MainPage = 1,
                                FontSizeOption = true
                            };
                            // The page receives the same groups that were just attached to the
                            // app.
                            if (addoApp.IFSUserGroups != null)
                            {
                                foreach (var group in addoApp.IFSUserGroups)
                                {
                                    addoPage.IFSUserGroups.Add(group);
                                }
                            }
                            ws.AddoPages.Add(addoPage);

                        }
                        // A single SaveChanges writes the app, its group links and the default
                        // page together.
                        ws.SaveChanges();
                        returnValue = new ReturnValue
                        {
                            IsSuccess = true
                        };
                    }
                    else
                    {
                        // Reached when the duplicate check matched; nothing is saved.
                        returnValue = new ReturnValue
                        {
                            IsSuccess = false,
                            ErrorMessage = "Application name is already exists."
                        };
                    }
                }
            }
            catch (EntityException entityException)
            {
                // Only EntityException is caught here; any other exception leaves the method.
                ErrorMessage = entityException.Message;
                returnValue = new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = entityException.Message
                };
            }
            return returnValue;
        }
        /// <summary>
        /// Update Custom Application Item
        /// </summary>
        public ReturnValue UpdateApp(AddoAppItem model)
        {
            ErrorMessage = string.Empty;
            ReturnValue returnValue;
            // Holds the stored name, trimmed, so a rename can be detected after the new name is
            // assigned.
            string oldname = string.Empty;
            try
            {
                using (var ws = new DBAddoAppConfigEntities(ConnectionString))
                {
                    // Ids of zero or below are rejected before any query runs.
                    if (model.AddoAppId > 0)
                    {
                        // First throws when no app has this id, and that exception is not an
                        // EntityException, so it leaves the method uncaught.
                        var application = ws.AddoApps.First(e => e.AddoAppId == model.AddoAppId);
                        oldname = application.AddoAppName.Trim();
                        application.AddoAppName = model.AddoAppName.Trim();
                        application.IFSUserGroupCode = model.IFSUserGroupCode;
                        // The sort position is taken from the model as is, unlike
                        // AddCustomApplication, which computes it.
                        application.AddoAppsSort = model.AddoAppSort;
                        application.AppActive = (byte)(model.isActive ? 1 : 0);
                        application.FontSize = model.MainPageFontSize;
                        application.AddoMainPageTitle = model.AddoAppMainPageTitle;
                        application.ParentId = model.ParentId;

                        // The groups are copied to a list before removal, because removing items
                        // from the live collection while enumerating it is not allowed;
                        // existingGroup keeps their trimmed names for diffing.
                        var existingGroups = application.IFSUserGroups?.ToList();
                        var existingGroup = existingGroups.Select(e => e.IFSUserGroupName.Trim()).ToList();
                        if (existingGroups != null)
                        {
                            foreach (var ifsUserGroup in existingGroups)
                            {
                                application.IFSUserGroups.Remove(ifsUserGroup);
                            }
                        }

                        // These name diffs drive the page pass below; e.g. existing {A, B} and
                        // selected {B, C} give removed {A} and new {C}, and the app ends with {B,
                        // C}.
                        var removedGroups = new List<string>();
                        var newGroup = new List<string>();
                        if (model.SelectedGroups?.Count > 0)
                        {
                            // Except compares names exactly, with case, while the lookup below
                            // ignores case and spaces.
                            removedGroups = existingGroup?.Except(model.SelectedGroups).ToList();
                            newGroup = model.SelectedGroups.Except(existingGroup).ToList();
                            foreach (var groups in model.SelectedGroups)
                            {
                                var selectedGroup = ws.IFSUserGroups.FirstOrDefault(e =>
                                    e.IFSUserGroupName.Trim().ToLower().Equals(groups.Trim().ToLower()));
                                if (selectedGroup != null && selectedGroup.IFSUserGroupId > 0)
                                {
                                    application.IFSUserGroups.Add(selectedGroup);
                                }
                            }
                        }
                        else
                        {
                            // With no groups selected, every former group counts as removed from
                            // the app and its pages.
                            removedGroups = existingGroup;
                        }

                        // The old main-page flag is cleared first; if AppMainPage names no page of
                        // this app, the app is left with no main page.
                        var oldPage = ws.AddoPages.Where(page =>
                            page.AddoAppId == model.AddoAppId & page.MainPage == 1).FirstOrDefault();
                        if (oldPage != null)
                        {
                            oldPage.MainPage = 0;
                        }

                        var newMainPage = ws.AddoPages.FirstOrDefault(page =>
                            page.AddoPageName == model.AppMainPage && page.AddoAppId == model.AddoAppId);
                        if (newMainPage != null)
                        {
                            newMainPage.MainPage = 1;
                        }

                        // The trimmed stored name is compared with the incoming name, which is
                        // trimmed only when it is stored on the entity.
                        if (oldname != model.AddoAppName)
                        {
                            // Row ids are collected across all of the app's pages, and every
                            // column in those rows has its AddoToolProperty rewritten; this takes
                            // one query per page and one per row.
                            var pages = ws.AddoApps.First(e => e.AddoAppId == model.AddoAppId).AddoPages.ToList();
                            if (pages != null && pages.Count > 0)
                            {
                                var rowsOfPages = new List<long>();
                                foreach (var item in pages)
                                {
                                    var rows = ws.AddoPageRows.Where(x => x.AddoPageId == item.AddoPageId).Select(x => x.AddoRowId).ToList();
                                    if (rows != null && rows.Count > 0)
                                    {
                                        rowsOfPages.AddRange(rows);
                                    }
                                }

                                if (rowsOfPages != null && rowsOfPages.Count > 0)
                                {
                                    foreach (var item in rowsOfPages)
                                    {
                                        var cols = ws.AddoColumns.Where(x => x.AddoRowId == item).ToList();
                                        if (cols != null && cols.Count > 0)
                                        {
                                            foreach (var col in cols)
                                            {
                                                // Only a JSON string value that is the old name
                                                // as a whole, such as an ActionAppName, is swapped,
                                                // so "SalesReport" stays when "Sales" is renamed.
                                                var prop = col.AddoToolProperty.Replace(Newtonsoft.Json.JsonConvert.ToString(oldname), Newtonsoft.Json.JsonConvert.ToString(model.AddoAppName));
                                                col.AddoToolProperty = prop;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // This save commits the field, group, main-page and property changes
                        // before the per-page group pass.
                        ws.SaveChanges();

                        // update groups
                        var pageList = ws.AddoPages.Where(e => e.AddoAppId == model.AddoAppId)?.ToList();
                        if (pageList?.Count > 0)
                        {
                            foreach (var page in pageList)
                            {
                                if (removedGroups?.Count > 0)
                                {
                                    // Page group names are trimmed before being matched exactly
                                    // against the removed names.
                                    var removedGroupsOfPage = page.IFSUserGroups.Select(e => e.IFSUserGroupName.Trim()).Where(p => removedGroups.Any(e => e.Equals(p.Trim()))).ToList();
                                    if (removedGroupsOfPage?.Count > 0)
                                    {
                                        foreach (var group in removedGroupsOfPage)
                                        {
                                            // This lookup matches the name exactly, without
                                            // trimming or case folding, unlike the app-level
                                            // lookup above.
                                            var groupObj = ws.IFSUserGroups.FirstOrDefault(e => e.IFSUserGroupName.Equals(group));
                                            if (groupObj != null)
                                            {
                                                page.IFSUserGroups.Remove(groupObj);
                                            }
                                        }
                                    }
                                }

                                if (newGroup?.Count > 0)
                                {
                                    // Only groups the page does not already hold are added, so no
                                    // link is added twice.
                                    var missingGroup = newGroup.Except(page.IFSUserGroups.Select(e => e.IFSUserGroupName.Trim()))?.ToList();

                                    if (missingGroup?.Count > 0)
                                    {
                                        foreach (var group in missingGroup)
                                        {
                                            var groupObj = ws.IFSUserGroups.FirstOrDefault(e => e.IFSUserGroupName.Equals(group));
                                            if (groupObj != null)
                                            {
                                                page.IFSUserGroups.Add(groupObj);
                                            }
                                        }
                                    }
                                }

                                // Changes are saved once for each page.
                                ws.SaveChanges();
                            }
                        }


                        // UpgradeVersion runs after all saves and uses the same context.
                        UpgradeVersion(ws, model.AddoAppId);
                        returnValue = new ReturnValue
                        {
                            IsSuccess = true
                        };
                    }
                    else
                    {
                        returnValue = new ReturnValue
                        {
                            IsSuccess = false,
                            ErrorMessage = "Invalid Application Details"
                        };
                    }
                }
            }
            catch (EntityException entityException)
            {
                ErrorMessage = entityException.Message;
                returnValue = new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = entityException.Message
                };
            }

            return returnValue;
        }

        /// <summary>
        /// App activation
        /// </summary>
        public ReturnValue AppActivation(AddoAppItem model, byte activation)
        {
            // The activation byte is stored as given; an id with no app still returns success but
            // changes nothing and skips UpgradeVersion.
            ErrorMessage = string.Empty;
            ReturnValue returnValue;
            try
            {
                using (var ws = new DBAddoAppConfigEntities(ConnectionString))
                {
                    if (model.AddoAppId > 0)
                    {
                        var application = ws.AddoApps
                            .FirstOrDefault(e => e.AddoAppId == model.AddoAppId);
                        if (application != null)
                        {
                            application.AppActive = activation;
                            ws.SaveChanges();
                            UpgradeVersion(ws, model.AddoAppId);
                        }
                        returnValue = new ReturnValue
                        {
                            IsSuccess = true
                        };
                    }
                    else
                    {
                        returnValue = new ReturnValue
                        {
                            IsSuccess = false,
                            ErrorMessage = "Invalid Application Details"
                        };
                    }
                }
            }
            catch (EntityException entityException)
            {
                ErrorMessage = entityException.Message;
                returnValue = new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = entityException.Message
                };
            }

            return returnValue;
        }


        /// <summary>
        /// Returns null when no app has the id (through ?.), and an empty string when appId is zero
        /// or below or an EntityException occurs.
        /// </summary>
        public string GetAppName(int appId)
        {
            ErrorMessage = string.Empty;
            try
            {
                using (var ws = new DBAddoAppConfigEntities(ConnectionString))
                {
                    if (appId > 0)
                    {
                        return ws.AddoApps
                            .FirstOrDefault(e => e.AddoAppId == appId)?.AddoAppName;
                    }
                }
            }
            catch (EntityException entityException)
            {
                ErrorMessage = entityException.Message;
            }

            return string.Empty;
        }


        /// <summary>
        /// Page ids use the same max-plus-one rule over the whole AddoPages table, e.g. a highest
        /// id of 41 gives 42 and an empty table gives 1; it reads only saved rows, so pages added
        /// but not yet saved are not counted.
        /// </summary>
        private static long GetNextPageId(DBAddoAppConfigEntities db)
        {
            var maxId = db.AddoPages.Select(w => new
            {
                w.AddoPageId
            }).Any()
                ? db.AddoPages.Select(w => new
                {
                    w.AddoPageId
                }).Max(e => e.AddoPageId)
                : 0;

            maxId++;

            return maxId;
        }

        /// <summary>
        /// The stored ClientName is trimmed and compared with the profile name as given. If nothing
        /// matches or an EntityException occurs, an empty ClientItem is returned. Missing
        /// HideSettings and HideSSO become false, and a missing menu font size becomes 12.
        /// </summary>
        public ClientItem GetClientItem(UserProfile userProfile)
        {
            var clientItem = new ClientItem();
            ErrorMessage = string.Empty;
            try
            {
                using (var ws = new DBAddoAppConfigEntities(ConnectionString))
                {
                    var client = ws.AddoClients.FirstOrDefault(a => a.ClientName.Trim() == userProfile.ClientName);
                    if (client != null)
                    {
                        clientItem = new ClientItem
                        {
                            ClientName = client.ClientName,
                            ClientId = client.ClientId,
                            IfsVersion = client.IFSVersion,
                            MainTitle = client.MainTitle,
                            HideSettings = client.HideSettings ?? false,
                            HideSSO = client.HideSSO ?? false,
                            AppOwner = client.AppOwner,
                            MenuFontSize = client.MenuFontSize != null ? (int)client.MenuFontSize : 12
                        };
                    }
                }
            }
            catch (EntityException entityException)
            {
                ErrorMessage = entityException.Message;
                // The inner exception's message is kept as well; it is null when there is no inner
                // exception.
                InnerExceptionMessage = entityException.InnerException?.Message;
            }
            return clientItem;
        }
    }
}
