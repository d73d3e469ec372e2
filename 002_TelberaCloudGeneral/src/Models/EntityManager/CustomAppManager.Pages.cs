/*
 * Reads and edits an app's page records in the app-config database through Entity Framework, and
 * maps each stored page to an AddoPageItem for callers. It also runs a raw SQL text and returns
 * the result rows as JSON. Each public method clears ErrorMessage on entry and opens its own
 * context or connection on ConnectionString. On an EntityException, or a SqlException in the SQL
 * method, the message goes into ErrorMessage and a failure value is returned instead of throwing.
 * Adding, removing, activating and updating a page call UpgradeVersion for the owning app after
 * saving; removing an app does not.
 */
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Collection.Forms;
using Telbera.Cloud.General.Models.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;

namespace Telbera.Cloud.General.Models.EntityManager
{
    public partial class CustomAppManager: IDbManager
    {

        #region Page Management

        /// <summary>
        /// Returns the app's active pages, ordered by page type. With allDetails false, each page
        /// gets a group check and its rows come from GetPageRows on the same context. With
        /// allDetails true, groups are ignored and each item is built by GetPageDetails from the
        /// page id.
        /// </summary>
        public List<AddoPageItem> GetPagesList(int appId, bool allDetails= false, List<string> groups = null)
        {
            ErrorMessage = string.Empty;
            var pageResults = new List<AddoPageItem>();

            try
            {
                // The active code is computed before the query so the Where clause compares the
                // column against a plain value, not a method call that LINQ to Entities would have
                // to translate.
                var appActive = AddoToolTypeSet.GetActiveCode(ItemActive.Active);
                using (var context = new DBAddoAppConfigEntities(this.ConnectionString))
                {

                    // Unlike the other list methods, this query is not materialized with ToList,
                    // so pages are read while the loop runs and GetPageRows uses the same context.
                    var pages = context.AddoPages.Where(a => a.AddoAppId == appId && a.PageActive == appActive).OrderBy(a=>a.AddoPageType);
                    foreach (var page in pages)
                    {
                        if (!allDetails)
                        {
                            var eligible = true;
                            if (eligible)
                            {
                                // A page is eligible only when one of its IFS user group names
                                // matches a caller group, with case and outer spaces ignored. For
                                // example, a page group "Sales " and a caller group "sales" match.
                                // A null groups list, or a page with no groups, makes the page
                                // ineligible.
                                eligible = page.IFSUserGroups.Select(e => e.IFSUserGroupName).ToList().Where(p => groups != null && groups.Any(k => k.ToLower().Trim().Equals(p.Trim().ToLower()))).Any();
                            }
                            // Ineligible pages are still returned, with an empty Rows list and
                            // IsAccessDenied set, so callers can show the page as denied rather
                            // than hide it.
                            pageResults.Add(new AddoPageItem()
                            {
                                AddoPageId = page.AddoPageId,
                                AddoPageName = page.AddoPageName.SafeTrim(),
                                AddoPageTitle = page.AddoPageTitle.SafeTrim(),
                                AddoPageTitle2 = page.AddoPageTitle2.SafeTrim(),
                                AddoPageHelp = page.AddoPageHelp.SafeTrim(),
                                AddoPageType = CustomEnums.ToEnum<PageType>(page.AddoPageType),
                                BackEndCode =  page.BackEndCode,
                                MainPage = page.MainPage,
                                DbOption =  page.DbOption.GetValueOrDefault(),
                                Rows = eligible ? GetPageRows(context, page.AddoPageId, false, false) : new List<AddoRowTool>(),
                                FontSizeOption = page.FontSizeOption.GetValueOrDefault(),
                                FontSize = page.FontSize.GetValueOrDefault(),
                                IsAccessDenied = !eligible,
                            });

                        }
                        else
                        {
                            // Both flags are passed as true, and any null result is left out of
                            // the list.
                            var pageDetails = GetPageDetails(page.AddoPageId, true, true);
                            if (pageDetails != null)
                            {
                                pageResults.Add(pageDetails);
                            }
                        }

                    }
                }
            }
            catch (EntityException oex)
            {
                // Pages mapped before the failure stay in the returned list, so a partial list can
                // come back with ErrorMessage set.
                this.ErrorMessage = oex.Message;
            }

            return pageResults;
        }

        /// <summary>
        /// Runs sqlExpression as command text and fills a DataTable with the result. It serializes
        /// that table as ActionResultInfo JSON: one ActionReturnResult per row, each with one
        /// ActionParameter per column holding the column name and the value as text. For example, a
        /// row with Id 5 and Name A becomes a result with parameters Id "5" and Name "A". On a
        /// SqlException the method returns an empty string and sets ErrorMessage and
        /// InnerExceptionMessage.
        /// </summary>
        public string ExecuteSqlCommand(string sqlExpression)
        {
            this.ErrorMessage = string.Empty;
            String result = string.Empty;
            MemoryStream stream = new MemoryStream();
            StreamReader reader = new StreamReader(stream);
            SqlConnection conn = new SqlConnection(this.ConnectionString);
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter s = new SqlDataAdapter(cmd);
            DataTable argup = new DataTable();
            ActionResultInfo actionResult = new ActionResultInfo();
            DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(ActionResultInfo));
            try
            {
                // The result is marked successful before any work. The IsSuccess false set in the
                // catch is never serialized, so on failure the caller sees only the empty string.
                actionResult = new ActionResultInfo() { IsSuccess = true, ErrorMessage = string.Empty, ActionType = "Simple", JsonResults = string.Empty, Results = new List<ActionReturnResult>() };
                cmd.CommandText = sqlExpression;
                cmd.Connection = conn;
                // The connection is opened before Fill, so the adapter uses it as it is and does
                // not close it; the explicit Close below does that.
                conn.Open();
                // The adapter was built around cmd, so Fill runs whatever text and connection were
                // assigned to cmd above.
                s.Fill(argup);
                for (int ind = 0; ind < argup.Rows.Count; ind++)

                {
                    var result1 = new ActionReturnResult();
                    for (int k = 0; k < argup.Columns.Count; k++)
                    {

                        // Binary columns are Base64 encoded; for example, the bytes 1, 2, 3 become
                        // "AQID". Every other value goes through ToString, so a database null
                        // becomes an empty string.
                        var fieldValue = argup.Rows[ind][k].GetType() == typeof(byte[]) ? Convert.ToBase64String((byte[])argup.Rows[ind][k]) : argup.Rows[ind][k].ToString();
                       
                        result1.ActionParameters.Add(new ActionParameter()
                        {
                            FieldName = argup.Columns[k].ColumnName,
                            FieldValue = fieldValue
                        });
                    }


                    actionResult.Results.Add(result1);


                }

                conn.Close();
                // The JSON is written into the memory stream. The position is then reset to 0 so
                // the reader, which wraps the same stream, reads it from the start.
                jsonSerializer.WriteObject(stream, actionResult);
                stream.Position = 0;
                result = reader.ReadToEnd();
                stream.Close();
                reader.Close();
            }
            catch(SqlException exception)
            {
                ErrorMessage = exception.Message;
                InnerExceptionMessage = exception.InnerException?.Message;
                actionResult.IsSuccess = false;
            }
            finally
            {
                // Runs whether or not the command failed. Disposing the reader also disposes the
                // memory stream under it.
                reader.Dispose();
                s.Dispose();
                cmd.Dispose();
                conn.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Returns the app's active pages with their rows loaded, without any group check or
        /// ordering. Names and titles are not trimmed, and MainPage is not copied.
        /// </summary>
        public List<AddoPageItem> GetActivePages(int appId)
        {
            this.ErrorMessage = string.Empty;
            var pageResults = new List<AddoPageItem>();

            try
            {
                var appActive = AddoToolTypeSet.GetActiveCode(ItemActive.Active);
                using (var context = new DBAddoAppConfigEntities(this.ConnectionString))
                {

                    // ToList reads all pages before the loop, so each GetPageRows call runs after
                    // the page query has finished.
                    var pages = context.AddoPages.Where(a => a.AddoAppId == appId && a.PageActive == appActive).ToList();
                    foreach (var page in pages)
                    {
                        pageResults.Add(new AddoPageItem()
                        {
                            AddoPageId = page.AddoPageId,
                            AddoPageName = page.AddoPageName,
                            AddoPageTitle = page.AddoPageTitle,
                            AddoPageTitle2 = page.AddoPageTitle2,
                            AddoPageHelp = page.AddoPageHelp,
                            AddoPageType = CustomEnums.ToEnum<PageType>(page.AddoPageType),
                            BackEndCode = page.BackEndCode,
                            DbOption = page.DbOption.GetValueOrDefault(),
                            Rows = this.GetPageRows(context, page.AddoPageId, false, false),
                            FontSizeOption = page.FontSizeOption.GetValueOrDefault(),
                            FontSize = page.FontSize.GetValueOrDefault(),


                        });
                    }
                }
            }
            catch (EntityException oex)
            {
                this.ErrorMessage = oex.Message;
            }

            return pageResults;
        }



        /// <summary>
        /// Returns every page of the app, active or not, ordered by page type. No rows or back-end
        /// code are loaded, so the result suits listing and management screens.
        /// </summary>
        public List<AddoPageItem> GetAllPagesList(int appId)
        {
            this.ErrorMessage = string.Empty;
            var pageResults = new List<AddoPageItem>();

            try
            {

                using (var context = new DBAddoAppConfigEntities(this.ConnectionString))
                {

                    var pages = context.AddoPages.Where(a => a.AddoAppId == appId).OrderBy(a=>a.AddoPageType).ToList();
                    foreach (var page in pages)
                    {
                        // IsPageActive is the only activity information here: true when the stored
                        // PageActive equals the active code.
                        pageResults.Add(new AddoPageItem()
                        {
                            AddoPageId = page.AddoPageId,
                            AddoPageName = page.AddoPageName,
                            AddoPageTitle = page.AddoPageTitle,
                            AddoPageTitle2 = page.AddoPageTitle2,
                            AddoPageHelp = page.AddoPageHelp,
                            AddoPageType = CustomEnums.ToEnum<PageType>(page.AddoPageType),
                            DbOption = page.DbOption.GetValueOrDefault(),
                            IsPageActive = page.PageActive== AddoToolTypeSet.GetActiveCode(ItemActive.Active),
                            FontSizeOption = page.FontSizeOption.GetValueOrDefault(),
                            FontSize = page.FontSize.GetValueOrDefault(),
                        });
                    }
                }
            }
            catch (EntityException oex)
            {
                this.ErrorMessage = oex.Message;
            }

            return pageResults;
        }


        /// <summary>
        /// Inserts a page when the app has no page with the same name. It returns the same item
        /// with its new AddoPageId and a successful ActionReturn. A duplicate name returns the item
        /// with a failed ActionReturn and nothing written.
        /// </summary>
        public AddoPageItem AddPage(AddoPageItem page, bool includeMainPage = false)
        {
            this.ErrorMessage = string.Empty;
            try
            {
                using (var context = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    var newpage = new AddoPage();
                    // The name check is an exact database comparison scoped to the app, so the
                    // same name may exist in other apps.
                    if (!context.AddoPages.Any(e => e.AddoAppId == page.AddoAppId && e.AddoPageName == page.AddoPageName))
                    {
                        // The key is assigned here through GetNextPageId on this context rather
                        // than left to the database, so later lines can use newpage.AddoPageId
                        // before saving.
                        newpage.AddoPageId = GetNextPageId(context);
                        newpage.AddoAppId = page.AddoAppId;
                        newpage.AddoPageName = page.AddoPageName;
                        newpage.AddoPageTitle = page.AddoPageTitle;
                        newpage.AddoPageTitle2 = page.AddoPageTitle2;
                        newpage.AddoPageHelp = page.AddoPageHelp;
                        newpage.AddoPageType = page.AddoPageType.ToString();
                        // A missing BackEndItems is replaced with an empty one so the BackEndCode
                        // reads below do not throw. This also changes the caller's object.
                        page.BackEndItems = page.BackEndItems ?? new AddoBackEndItem();
                        newpage.BackEndCode = page.BackEndItems.BackEndCode;
                        newpage.DbOption = page.DbOption;
                        newpage.PageActive = AddoToolTypeSet.GetActiveCode(ItemActive.Active);
                        // MainPage is kept only when includeMainPage is true; otherwise the new
                        // page is stored with 0.
                        newpage.MainPage = includeMainPage ? page.MainPage : (byte)0;
                        newpage.FontSizeOption = page.FontSizeOption;
                        // When FontSizeOption is true the size is fixed at 16. When it is false or
                        // null, the caller's FontSize is stored.
                        newpage.FontSize = newpage.FontSizeOption.GetValueOrDefault() ? 16 : page.FontSize;
                        if (page.IFSGroups?.Count > 0)
                        {
                            foreach (var ifsGroup in page.IFSGroups)
                            {
                                // Group names are matched exactly against stored names. Names with
                                // no matching group are skipped without any error.
                                var ifsGrp = context.IFSUserGroups.FirstOrDefault(e => e.IFSUserGroupName.Equals(ifsGroup));
                                if(ifsGrp != null)
                                {
                                    newpage.IFSUserGroups.Add(ifsGrp);
                                }

                            }
                        }
                        context.AddoPages.Add(newpage);
                        // A page-logic row is created only when back-end code is present. It is
                        // saved together with the page by the single SaveChanges below.
                        if (!string.IsNullOrEmpty(page.BackEndItems.BackEndCode))
                        {
                            var pageLogic = new AddoPageLogic()
                            {
                                AddoPageId = newpage.AddoPageId,
                                BackEndCode = page.BackEndItems.BackEndCode,
                                BackEndLogic = page.BackEndItems.BackEndLogic,
                            };

                            context.AddoPageLogics.Add(pageLogic);
                        }


                        context.SaveChanges();
                        // The version is raised only after the insert has been saved.
                        UpgradeVersion(context, page.AddoAppId);
                        page.AddoPageId = newpage.AddoPageId;
                        page.ActionReturn = new ReturnValue() { IsSuccess = true };
                        

                    }
                    else
                    {
                        page.ActionReturn = new ReturnValue() { IsSuccess = false, ErrorMessage = "This page name is already exists" };
                    }
                }
            }
            catch (EntityException oex)
            {
                this.ErrorMessage = oex.Message;
                // On a database error the caller's item is replaced by a new item that carries
                // only the failure, so its other fields are not returned.
                page = new AddoPageItem() { ActionReturn = new ReturnValue() { IsSuccess = false, ErrorMessage = oex.Message } };
            }
            return page;
        }

        /// <summary>
        /// Deletes the page with the given id and returns "Invalid Page" when none exists.
        /// AddoAppId is read from the removed entity after saving, since it is still in memory.
        /// </summary>
        public ReturnValue RemovePage(AddoPageItem page)
        {
            this.ErrorMessage = string.Empty;
            ReturnValue retVal;
            try
            {
                using (var context = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    var iinPage = context.AddoPages.FirstOrDefault(col => col.AddoPageId == page.AddoPageId);
                    if (iinPage != null)
                    {
                        context.AddoPages.Remove(iinPage);
                        context.SaveChanges();
                        UpgradeVersion(context, iinPage.AddoAppId);
                        retVal = new ReturnValue() { IsSuccess = true };
                    }
                    else
                    {
                        retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid Page" };
                    }
                }
            }
            catch (EntityException oex)
            {
                this.ErrorMessage = oex.Message;
                retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = oex.Message };
            }

            return retVal;
        }

        /// <summary>
        /// Deletes the app with the given id. Unlike the page methods, it does not call
        /// UpgradeVersion.
        /// </summary>
        public ReturnValue RemoveApp(AddoAppItem app)
        {
            this.ErrorMessage = string.Empty;
            ReturnValue retVal;
            try
            {
                using (var context = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    var iinApp = context.AddoApps.FirstOrDefault(col => col.AddoAppId == app.AddoAppId);
                    if (iinApp != null)
                    {
                        context.AddoApps.Remove(iinApp);
                        context.SaveChanges();
                        retVal = new ReturnValue() { IsSuccess = true };
                    }
                    else
                    {
                        retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid App" };
                    }
                }
            }
            catch (EntityException oex)
            {
                this.ErrorMessage = oex.Message;
                retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = oex.Message };
            }

            return retVal;
        }

        /// <summary>
        /// Stores the caller's PageActive value on the page, so the same call can activate or
        /// deactivate. Pages stored as Main cannot be changed either way.
        /// </summary>
        public ReturnValue PageActivate(AddoPageItem page)
        {
            this.ErrorMessage = string.Empty;
            ReturnValue retVal;
            try
            {
                using (var context = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    var iinPage = context.AddoPages.FirstOrDefault(col => col.AddoPageId == page.AddoPageId);
                    if (iinPage != null)
                    {
                        // The stored type is trimmed before it is compared with the enum name, so
                        // a padded value still counts as Main.
                        if (iinPage.AddoPageType.Trim() != PageType.Main.ToString())
                        {
                            iinPage.PageActive = page.PageActive;
                            context.SaveChanges();
                            UpgradeVersion(context, iinPage.AddoAppId);
                            retVal = new ReturnValue() { IsSuccess = true };
                        }
                        else
                        {
                            retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = "You cannot deactivate main page" };
                        }
                    }
                    else
                    {
                        retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid Page" };
                    }
                }
            }
            catch (EntityException oex)
            {
                this.ErrorMessage = oex.Message;
                retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = oex.Message };
            }

            return retVal;
        }

        /// <summary>
        /// Needs positive page and app ids. Inside one transaction it removes the page's group
        /// links and its logic row, then writes the new fields, logic row and groups. It commits
        /// and then raises the app version.
        /// </summary>
        public ReturnValue UpdatePage(AddoPageItem model)
        {
            this.ErrorMessage = string.Empty;
            ReturnValue retVal;
            try
            {
                using (var context = new DBAddoAppConfigEntities(this.ConnectionString))
                {
                    if (model.AddoPageId > 0 && model.AddoAppId > 0)
                    {
                        var newpage = context.AddoPages.First(e => e.AddoPageId == model.AddoPageId);
                        if (newpage != null)
                        {
                            // Both SaveChanges calls below run inside this transaction. If an
                            // exception stops the method before Commit, neither the removals nor
                            // the new values are committed.
                            var transaction = context.Database.BeginTransaction();
                            // The group list is copied first so links can be removed from the live
                            // collection without changing the sequence being looped over.
                            var dpg = newpage.IFSUserGroups?.ToList();
                            if(dpg != null)
                            {
                                foreach (var dp in dpg)
                                {
                                    newpage.IFSUserGroups.Remove(dp);
                                }
                            }
                            
                            var bePage = context.AddoPageLogics.FirstOrDefault(e => e.AddoPageId == model.AddoPageId);
                            if(bePage != null)
                            {
                                context.AddoPageLogics.Remove(bePage);
                            }
                            // This first save deletes the old logic row before a new row with the
                            // same AddoPageId is added further down.
                            context.SaveChanges();
                            // Making a page Main demotes the app's current Main page to Regular,
                            // so the app keeps a single main page. For example, if page 7 becomes
                            // Main while page 3 is Main, page 3 becomes Regular. Nothing is
                            // demoted when this page is already Main.
                            if(model.AddoPageType == PageType.Main)
                            {
                                if(newpage.AddoPageType != PageType.Main.ToString())
                                {
                                    var oldMainPage = context.AddoPages.FirstOrDefault(x => x.AddoPageType == PageType.Main.ToString() && x.AddoAppId == model.AddoAppId);
                                    if(oldMainPage !=null)
                                        oldMainPage.AddoPageType = PageType.Regular.ToString();
                                }
                                
                            }
                            newpage.AddoAppId = model.AddoAppId;
                            newpage.AddoPageId = model.AddoPageId;
                            newpage.AddoPageName = model.AddoPageName;
                            newpage.AddoPageTitle = model.AddoPageTitle;
                            newpage.AddoPageTitle2 = model.AddoPageTitle2;
                            newpage.AddoPageHelp = model.AddoPageHelp;
                            newpage.AddoPageType = model.AddoPageType.ToString();
                            // As in AddPage, a missing BackEndItems is replaced on the caller's
                            // model before its code is read.
                            model.BackEndItems = model.BackEndItems ?? new AddoBackEndItem();
                            newpage.BackEndCode = model.BackEndItems.BackEndCode;
                            newpage.DbOption = model.DbOption;
                            newpage.FontSizeOption = model.FontSizeOption;
                            // The same font rule as AddPage applies: FontSizeOption true forces
                            // 16, otherwise the model's size is used.
                            newpage.FontSize = newpage.FontSizeOption.GetValueOrDefault() ? 16 : model.FontSize;
                            if (!string.IsNullOrEmpty(model.BackEndItems.BackEndCode))
                            {
                                var pageLogic = new AddoPageLogic()
                                {
                                    AddoPageId = model.AddoPageId,
                                    BackEndCode = model.BackEndItems.BackEndCode,
                                    BackEndLogic = model.BackEndItems.BackEndLogic,
                                };

                                context.AddoPageLogics.Add(pageLogic);
                            }
                            if (model.IFSGroups != null)
                            foreach (var ifsGroup in model.IFSGroups)
                            {
                                // Here the stored group name is trimmed before the exact
                                // comparison; AddPage compares it untrimmed.
                                var ifsGrp = context.IFSUserGroups.FirstOrDefault(e => e.IFSUserGroupName.Trim().Equals(ifsGroup));
                                if (ifsGrp != null)
                                {
                                    newpage.IFSUserGroups.Add(ifsGrp);
                                }
                            }
                            context.SaveChanges();
                            transaction.Commit();
                            // The version is raised only after the transaction has been committed.
                            UpgradeVersion(context, model.AddoAppId);
                            retVal = new ReturnValue() { IsSuccess = true };
                        }
                        else
                        {
                            retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid Page Details" };
                        }
                    }
                    else
                    {
                        retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid Page Details" };
                    }

                }
            }
            catch (EntityException oex)
            {
                this.ErrorMessage = oex.Message;
                retVal = new ReturnValue() { IsSuccess = false, ErrorMessage = oex.Message };
            }
            return retVal;
        }


        #endregion
    }
}
