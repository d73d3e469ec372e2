/*
 * Imports applications and pages into the configuration database, rebuilds a page's layout of
 * rows, columns and tool logic, and lists active apps and pages. ImportApp settles a name clash by
 * overwriting or by adding a numeric suffix, adds the app through AddCustomApplication, then
 * passes each page to ImportPage. ImportPage does the same for page names within one app, adds the
 * page through AddPage and hands it to UpdateTools. UpdateTools deletes the page's rows and writes
 * them again from the item, rewriting backend code when importing. Each public method opens its
 * own context from ConnectionString, and several clear ErrorMessage first and set it when an
 * EntityException is caught.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Linq;
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Collection.Forms;
using Telbera.Cloud.General.Models.DB;

namespace Telbera.Cloud.General.Models.EntityManager
{
    /// <summary>
    /// Class for database operations that are interaction with Form object
    /// </summary>
    /// <seealso cref="Telbera.Cloud.General.Models.EntityManager.IDbManager" />
    public partial class CustomAppManager : IDbManager
    {
        /// <summary>
        /// Updates the column.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns></returns>
        public ReturnValue UpdateColumn(AddoColumnTool column)
        {
            // ErrorMessage is cleared so a message from an earlier call does not survive a
            // successful one; only the catch below sets it again.
            this.ErrorMessage = string.Empty;
            try
            {
                if (column != null)
                {
                    using (var db = new DBAddoAppConfigEntities(this.ConnectionString))
                    {
                        // A column with the same id is replaced by deleting it and inserting a new
                        // row, rather than by editing its fields in place.
                        var existingColumn = db.AddoColumns.FirstOrDefault(col => col.AddoColumnId == column.AddoColumnId);
                        if (existingColumn != null)
                        {
                            db.AddoColumns.Remove(existingColumn);
                            db.SaveChanges();
                        }

                        // The sort position is fixed at 1, so the column's earlier position is not
                        // kept. The tool type name is turned into its id by GetToolTypeId.
                        var columnDetail = new AddoColumn
                        {
                            AddoColumnId = column.AddoColumnId,
                            AddoRowId = column.AddoRowId,
                            ToolTypeId = GetToolTypeId(db, column.AddoToolType),
                            AddoToolProperty = column.AddoToolProperty,
                            AddoColumnSort = 1
                        };
                        db.AddoColumns.Add(columnDetail);

                        db.SaveChanges();
                        return new ReturnValue
                        {
                            IsSuccess = true,
                            ErrorMessage = string.Empty
                        };
                    }
                }
                else
                {
                    // A null column is rejected before any database context is opened.
                    return new ReturnValue
                    {
                        IsSuccess = false,
                        ErrorMessage = "Invalid Column Details"
                    };
                }
            }
            catch (EntityException err)
            {
                // Only EntityException is caught here; any other exception reaches the caller.
                this.ErrorMessage = err.Message;
                return new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = err.Message
                };
            }
        }
        
        /// <summary>
        /// Imports the application.
        /// </summary>
        /// <param name="app">The application.</param>
        /// <param name="copyOption">The copy option. 0 : Copy with new name, 1 : Overwrite</param>
        /// <returns></returns>
        public ReturnValue ImportApp(AddoAppItem app, int copyOption = 0)
        {
            // With copyOption 1 an app with the same trimmed name is deleted first. Any other
            // value keeps the existing app and gives the import a new name.
            using (var db = new DBAddoAppConfigEntities(this.ConnectionString))
            {
                if (copyOption == 1)
                {
                    // Both the stored name and the incoming name are trimmed before comparing, so
                    // "Sales " and "Sales" count as the same app.
                    if (db.AddoApps.Any(e => e.AddoAppName.Trim().Equals(app.AddoAppName.Trim())))
                    {
                        var existingApp = db.AddoApps.FirstOrDefault(e => e.AddoAppName.Trim().Equals(app.AddoAppName.Trim()));
                        db.AddoApps.Remove(existingApp);
                        db.SaveChanges();
                    }
                }
                else
                {
                    // Tries the trimmed name, then that name followed by 1, 2, 3 and so on until
                    // no app uses it. If "Sales" and "Sales1" exist, the import becomes "Sales2".
                    // Each suffix is added to the original name, never to the previous candidate.
                    bool isRepeatCheck = true;
                    string newAppName = app.AddoAppName.Trim();
                    int count = 1;
                    while (isRepeatCheck)
                    {
                        if (db.AddoApps.Any(e => e.AddoAppName.Trim().Equals(newAppName)))
                        {
                            newAppName = string.Format("{0}{1}", app.AddoAppName.Trim(), count);
                            count++;
                        }
                        else
                        {
                            isRepeatCheck = false;
                        }
                    }

                    // The free name is written back onto the item so that AddCustomApplication
                    // stores it.
                    app.AddoAppName = newAppName;
                }

                // After this call app.AddoAppId is read for every page, so the pages are linked to
                // whatever id the item holds then.
                var result = this.AddCustomApplication(app, true);
                if (result.IsSuccess)
                {
                    string error = string.Empty;
                    bool isAllCompleted = true;
                    if (app.Pages != null)
                    {
                        foreach (var page in app.Pages)
                        {
                            // Pointing each page at this app makes ImportPage's existence check
                            // and name checks run against the newly added app.
                            page.AddoAppId = app.AddoAppId;
                            // copyOption 0 is passed, so a clashing page name inside the app gets
                            // a suffix instead of replacing a page.
                            result = this.ImportPage(page, 0, true);
                            if (!result.IsSuccess)
                            {
                                // A failed page does not stop the loop. Each failure adds one line
                                // to the error text, and the app stays added even when the overall
                                // result is false.
                                error = !string.IsNullOrEmpty(error) ? error + Environment.NewLine + "Fail to add page " + page.AddoPageName + " due to " + result.ErrorMessage
                                                            : "Fail to add page " + page.AddoPageName + " due to " + result.ErrorMessage;
                                isAllCompleted = false;
                            }
                        }
                    }

                    if (isAllCompleted)
                    {
                        return new ReturnValue { IsSuccess = true };
                    }
                    else
                    {
                        return new ReturnValue { IsSuccess = false, ErrorMessage = error };
                    }
                }

                // When the app itself could not be added, its failure is returned unchanged and no
                // page is imported.
                return result;
            }
        }

        /// <summary>
        /// Imports the page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="copyOption">The copy option. 0 : Copy with new name, 1 : Overwrite</param>
        /// <param name="includeMainPage">The include main page.</param>
        /// <returns>Return value</returns>
        public ReturnValue ImportPage(AddoPageItem page, int copyOption = 0, bool includeMainPage = false)
        {
            using (var db = new DBAddoAppConfigEntities(this.ConnectionString))
            {
                // The page is imported only when its AddoAppId matches an existing app. Otherwise
                // nothing is written.
                if (db.AddoApps.Any(e => e.AddoAppId == page.AddoAppId))
                {
                    if (copyOption == 1)
                    {
                        // Overwriting matches by trimmed name only among pages of the same app, so
                        // a page of that name in another app is left alone.
                        if (db.AddoPages.Any(e => e.AddoAppId == page.AddoAppId && e.AddoPageName.Trim().Equals(page.AddoPageName.Trim())))
                        {
                            var existingPage = db.AddoPages.FirstOrDefault(e => e.AddoAppId == page.AddoAppId && e.AddoPageName.Trim().Equals(page.AddoPageName.Trim()));
                            db.AddoPages.Remove(existingPage);
                            db.SaveChanges();
                        }
                    }
                    else
                    {
                        bool isRepeatCheck = true;
                        string newPageName = page.AddoPageName.Trim();
                        int count = 1;
                        while (isRepeatCheck)
                        {
                            if (db.AddoPages.Any(e => e.AddoAppId == page.AddoAppId && e.AddoPageName.Trim().Equals(newPageName)))
                            {
                                // The suffix is added to page.AddoPageName as given, so "Home"
                                // becomes "Home1", then "Home2", until no page in this app
                                // matches.
                                newPageName = string.Format("{0}{1}", page.AddoPageName, count);
                                count++;
                            }
                            else
                            {
                                isRepeatCheck = false;
                            }
                        }

                        page.AddoPageName = newPageName;
                    }

                    // A page with the default PageType is stored as Regular.
                    page.AddoPageType = page.AddoPageType != default(PageType) ? page.AddoPageType : PageType.Regular;
                    // The id returned by AddPage is copied onto the item, so UpdateTools builds
                    // the rows under the new page.
                    var pageReturn = this.AddPage(page, includeMainPage);
                    if (pageReturn.ActionReturn.IsSuccess)
                    {
                        page.AddoPageId = pageReturn.AddoPageId;
                        // isImportData is true, so backend code inside tool properties is
                        // rewritten while the layout is stored.
                        return this.UpdateTools(page, true);
                    }
                    else
                    {
                        return pageReturn.ActionReturn;
                    }
                }
                else
                {
                    return new ReturnValue { IsSuccess = false, ErrorMessage = "Invalid Application: This applications doesn't exist." };
                }
            }
        }

        /// <summary>
        /// Updates the columns.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="isImportData">Is this update for import data.</param>
        /// <returns>Return value</returns>
        public ReturnValue UpdateTools(AddoPageItem page, bool isImportData = false)
        {
            // The layout is replaced, not merged. All rows of the page are removed and saved
            // before any new row is added.
            this.ErrorMessage = string.Empty;
            try
            {
                using (var db = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // delete the existing Rows/columns first
                    short r = 1, c = 1;
                    // r and c are the row and column sort positions. c is never reset per row, so
                    // two rows of two columns get column sorts 1, 2, 3 and 4.
                    long rowId = 0, columnId = 0;
                    foreach (var row in db.AddoPageRows.Where(rw => rw.AddoPageId == page.AddoPageId))
                    {
                        db.AddoPageRows.Remove(row);
                    }

                    db.SaveChanges();

                    if (page.Rows != null)
                    {
                        foreach (var pageRow in page.Rows)
                        {
                            // Only the first row id comes from the database, as the highest stored
                            // id plus one. Rows added in this loop are not saved yet, so querying
                            // again would return the same id. With a highest id of 40, the rows
                            // get 41, 42 and 43.
                            rowId = rowId > 0 ? rowId + 1 : GetNextRowId(db);
                            var row = new AddoPageRow
                            {
                                AddoRowId = rowId,
                                AddoPageId = page.AddoPageId,
                                RowSort = r
                            };

                            db.AddoPageRows.Add(row);
                            foreach (var columnT in pageRow.Columns)
                            {
                                // Column ids follow the same pattern: fetched once from
                                // GetNextColumnId, then counted up locally until the single save.
                                columnId = columnId > 0 ? columnId + 1 : GetNextColumnId(db);
                                // column refers to the same object as columnT, so rewriting
                                // AddoToolProperty also changes the caller's page item.
                                var column = columnT;
                                var toolLogic = columnT.BackEndItem;
                                var listOfBackend = columnT.ListOfBackEnd;

                                // Replace certain data according to current setup for Data Import.
                                if (isImportData)
                                {
                                    // ReplaceBackendCode takes the logic item by ref and returns
                                    // the rewritten property. The property goes through the main
                                    // logic first, then through each backend entry with non-empty
                                    // logic.
                                    column.AddoToolProperty = QuickAccess.ReplaceBackendCode(column.AddoToolProperty, ref toolLogic);
                                    for (int i = 0; listOfBackend != null && i < listOfBackend.Count; i++)
                                    {
                                        var backend = listOfBackend[i];
                                        if (!string.IsNullOrEmpty(backend.BackEndLogic))
                                        {
                                            column.AddoToolProperty = QuickAccess.ReplaceBackendCode(column.AddoToolProperty, ref backend);
                                            // The ref call only updates the local variable, so the
                                            // possibly replaced item must be stored back into the
                                            // list for the save loop below to use it.
                                            listOfBackend[i] = backend;
                                        }
                                    }
                                }

                                var columnDetail = new AddoColumn
                                {
                                    AddoColumnId = columnId,
                                    AddoRowId = row.AddoRowId,
                                    ToolTypeId = GetToolTypeId(db, columnT.AddoToolType),
                                    AddoToolProperty = column.AddoToolProperty,
                                    AddoColumnSort = c
                                };
                                db.AddoColumns.Add(columnDetail);

                                // A logic record is written only when BackEndLogic is non-empty. A
                                // null BackEndItem is skipped through the null-conditional access.
                                if (!string.IsNullOrEmpty(toolLogic?.BackEndLogic))
                                {
                                    // The link uses the explicit columnId assigned above, which is
                                    // known before anything is saved.
                                    var dbLogic = new AddoToolLogic { AddoColumnId = columnDetail.AddoColumnId, BackEndCode = toolLogic.BackEndCode, BackEndLogic = toolLogic.BackEndLogic };
                                    db.AddoToolLogics.Add(dbLogic);
                                }

                                if (listOfBackend != null)
                                {
                                    foreach (AddoBackEndItem backend in listOfBackend)
                                    {
                                        if (!string.IsNullOrEmpty(backend.BackEndLogic))
                                        {
                                            AddoToolLogic dbLogic = new AddoToolLogic { AddoColumnId = columnDetail.AddoColumnId, BackEndCode = backend.BackEndCode, BackEndLogic = backend.BackEndLogic };
                                            db.AddoToolLogics.Add(dbLogic);
                                        }
                                    }
                                }

                                c++;
                            }

                            r++;
                        }

                        // Rows, columns and logic records are saved together in one call. This and
                        // the version upgrade run only when the item has rows; a page with null
                        // Rows ends up with no rows at all.
                        db.SaveChanges(); // all done then save the entity.
                        // If the page is not found, an empty AddoPage is used, so UpgradeVersion
                        // receives that entity's default app id.
                        var appPage = db.AddoPages.FirstOrDefault(e => e.AddoPageId == page.AddoPageId) ?? new AddoPage();
                        this.UpgradeVersion(db, appPage.AddoAppId);
                    }

                    // Runs even when Rows is null. First throws if the page row is missing, and
                    // that exception is not an EntityException, so the catch below does not handle
                    // it. The app id is returned as text in Value.
                    int appId = db.AddoPages.First(e => e.AddoPageId == page.AddoPageId).AddoAppId;
                    return new ReturnValue
                    {
                        IsSuccess = true,
                        Value = appId.ToString()
                    };
                }
            }
            catch (EntityException err)
            {
                this.ErrorMessage = err.Message;
                return new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = err.Message
                };
            }
        }

        /// <summary>
        /// Retrieves the application pages.
        /// </summary>
        /// <param name="pageId">The page identifier.</param>
        /// <returns>Reurn all the page in this app</returns>
        public List<AddoPageItem> GetAppPages(long pageId)
        {
            var returnValue = new List<AddoPageItem>();
            this.ErrorMessage = string.Empty;
            try
            {
                int appId;
                // PageActive is compared with the byte code that GetActiveCode gives for the
                // active state.
                byte pageActive = AddoToolTypeSet.GetActiveCode(ItemActive.Active);
                using (var db = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // The page must exist because First is used. The result holds every active
                    // page of the same app, including the given page.
                    appId = db.AddoPages.First(i => i.AddoPageId == pageId).AddoAppId;
                    // The query is materialized before projecting, so SafeTrim runs in memory
                    // instead of being translated to SQL.
                    returnValue = db.AddoPages.Where(i => i.AddoAppId == appId && i.PageActive == pageActive).ToList().Select(i => new AddoPageItem
                    {
                        AddoPageName = i.AddoPageName.SafeTrim(),
                        AddoPageId = i.AddoPageId
                    }).ToList();
                }
            }
            catch (EntityException err)
            {
                this.ErrorMessage = err.Message;
            }

            // After an EntityException the list is still empty and ErrorMessage explains why.
            return returnValue;
        }

        /// <summary>
        /// Retrieves the action pages.
        /// </summary>
        /// <returns>A List of string for page containing the ID, name of the page</returns>
        public List<string> GetActionPages()
        {
            List<string> returnValue = new List<string>();
            this.ErrorMessage = string.Empty;
            try
            {
                byte pageActive = AddoToolTypeSet.GetActiveCode(ItemActive.Active);
                using (var db = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // Each entry is "appId:appName:pageId:pageName", for example
                    // "3:Sales:17:Home". Only active pages are listed, and an app's active flag is
                    // not checked here.
                    returnValue = (from page in db.AddoPages
                                   join app in db.AddoApps on page.AddoAppId equals app.AddoAppId
                                   where page.PageActive == pageActive
                                   select new { page, app }).ToList().Select(i => string.Format(
                                                                        "{0}:{1}:{2}:{3}",
                                                                        i.app.AddoAppId,
                                                                        i.app.AddoAppName.SafeTrim(),
                                                                        i.page.AddoPageId,
                                                                        i.page.AddoPageName.SafeTrim())).ToList();
                }
            }
            catch (EntityException err)
            {
                this.ErrorMessage = err.Message;
            }

            return returnValue;
        }

        /// <summary>
        /// Retrieves the action applications.
        /// </summary>
        /// <returns>A list of App for action</returns>
        public List<string> GetActionApps()
        {
            List<string> returnValue = new List<string>();
            this.ErrorMessage = string.Empty;
            try
            {
                byte appActive = AddoToolTypeSet.GetActiveCode(ItemActive.Active);
                using (var db = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // Active apps are ordered by AddoAppsSort and formatted as "id:name", for
                    // example "3:Sales".
                    returnValue = db.AddoApps.Where(i => i.AppActive == appActive).OrderBy(i => i.AddoAppsSort).ToList().Select(i =>
                                                                    string.Format(
                                                                        "{0}:{1}",
                                                                        i.AddoAppId,
                                                                        i.AddoAppName.SafeTrim())).ToList();
                }
            }
            catch (EntityException err)
            {
                this.ErrorMessage = err.Message;
            }

            return returnValue;
        }

        /// <summary>
        /// Retrieves the information pages in the linked App for this page.
        /// </summary>
        /// <param name="pageId">The page identifier.</param>
        /// <returns>a Page list for the pageID given</returns>
        public List<string> GetInfoPages(long pageId)
        {
            var returnValue = new List<string>();
            this.ErrorMessage = string.Empty;
            try
            {
                int? appId;
                byte pageActive = AddoToolTypeSet.GetActiveCode(ItemActive.Active);
                using (var db = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    // FirstOrDefault with ?. gives null for an unknown page id, so the result is
                    // an empty list rather than an exception.
                    appId = db.AddoPages.FirstOrDefault(i => i.AddoPageId == pageId)?.AddoAppId;
                    if (appId.HasValue)
                    {
                        // The page type is stored as text and compared after trimming with the
                        // enum name of PageType.Info. Only trimmed names are returned.
                        returnValue = db.AddoPages.Where(
                                                i => i.AddoAppId == appId
                                                && i.AddoPageType.Trim().Equals(PageType.Info.ToString())
                                                && i.PageActive == pageActive).Select(i => i.AddoPageName.Trim())
                                                .ToList();
                    }
                }
            }
            catch (EntityException err)
            {
                this.ErrorMessage = err.Message;
            }

            return returnValue;
        }

        #region Private Method
        /// <summary>
        /// Casting to long? makes Max return null on an empty table, which becomes 0, so the first
        /// id is 1. With a highest id of 40 the result is 41.
        /// </summary>
        private static long GetNextRowId(DBAddoAppConfigEntities db) => db.AddoPageRows.Select(w => new { maxId = (long?)w.AddoRowId }).Max(e => e.maxId).GetValueOrDefault() + 1;
        #endregion Private Method
    }
}
