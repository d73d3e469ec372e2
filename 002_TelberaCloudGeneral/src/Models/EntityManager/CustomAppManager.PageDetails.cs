/*
 * Builds a page's configuration as a tree: the page row joined to its app, then the page's rows in
 * RowSort order, then each row's columns in AddoColumnSort order, each with its tool type
 * resolved. GetPageDetails opens one context and passes it to GetPageRows, which passes it to
 * GetColumns, so every query runs on that context while it is open. Each method clears the shared
 * ErrorMessage on entry and stores the message of any EntityException instead of throwing. Because
 * every nested call clears it again, the value left afterwards comes from whichever method ran
 * last.
 */
using Telbera.Cloud.General.Collection;
using Telbera.MobileAction.DAL;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.EntityClient;
using System.Linq;
using Telbera.Cloud.General.Models.DB;
using Telbera.Cloud.General.Collection.Forms;

namespace Telbera.Cloud.General.Models.EntityManager
{
   public partial class CustomAppManager : IDbManager
   {
       /// <summary>
       /// Returns an empty AddoPageItem both when no page has this id and when an EntityException
       /// is caught; only ErrorMessage, which stays empty when the page is simply not found, tells
       /// the two apart.
       /// </summary>
       public AddoPageItem GetPageDetails(long pageId, bool isWebAccess = false, bool isExportPage = false)
       {
           ErrorMessage = string.Empty;
           try
           {
               using (var db = new DBAddoAppConfigEntities(ConnectionString))
               {
                   // The inner join drops a page whose AddoAppId matches no app, and the
                   // projection fetches only the listed fields. FirstOrDefault yields null when
                   // nothing matches.
                   var data = db.AddoPages.Join(db.AddoApps,
                           page => page.AddoAppId, app => app.AddoAppId,
                           (page, app) => new { page, app })
                       .Where(h => h.page.AddoPageId == pageId)
                       .Select(p => new { p.app.AddoAppId, p.app.AddoAppName, p.app.IFSUserGroupCode, p.page.AddoPageName, p.page.AddoPageTitle, p.page.AddoPageTitle2, p.page.AddoPageHelp, p.page.AddoPageType, p.page.DbOption, p.page.FontSize, p.page.FontSizeOption, p.page.BackEndCode, p.page.MainPage }).FirstOrDefault();
                   if (data != null)
                   {
                       // Null DbOption and FontSizeOption become false and a null FontSize becomes
                       // 0. Rows are loaded here, inside the using block, because they need the
                       // open context.
                       return new AddoPageItem
                       {
                           AddoAppId = data.AddoAppId,
                           AddoAppName = data.AddoAppName.SafeTrim(),
                           IFSUserGroupCode = data.IFSUserGroupCode.SafeTrim(),
                           AddoPageName = data.AddoPageName.SafeTrim(),
                           AddoPageTitle = data.AddoPageTitle.SafeTrim(),
                           AddoPageTitle2 = data.AddoPageTitle2.SafeTrim(),
                           AddoPageHelp = data.AddoPageHelp.SafeTrim(),
                           AddoPageType = CustomEnums.ToEnum<PageType>(data.AddoPageType.SafeTrim()),
                           BackEndItems = GetPageBackEndLogic(data.BackEndCode.SafeTrim()),
                           Rows = GetPageRows(db, pageId, isWebAccess, isExportPage),
                           AddoPageId = pageId,
                           DbOption = data.DbOption ?? false,
                           FontSize = data.FontSize ?? 0,
                           FontSizeOption = data.FontSizeOption ?? false,
                           MainPage = data.MainPage
                       };
                   }
               }
           }
           catch (EntityException ex)
           {
               ErrorMessage = ex.Message;
           }
           // Reached when the page was not found or the query failed.
           return new AddoPageItem();
       }


       public List<AddoRowTool> GetPageRows(DBAddoAppConfigEntities db, long pageId, bool isWebAccess, bool isExportPage = false)
       {
           var rows = new List<AddoRowTool>();
           ErrorMessage = string.Empty;
           try
           {
               // ToList loads every row of the page before the loop starts issuing column queries
               // on the same context.
               var data = db.AddoPageRows.Where(row => row.AddoPageId == pageId).OrderBy(row => row.RowSort).ToList();
               var dynRows = new List<AddoRowTool>();
               foreach (var row in data)
               {
                   // Queries run per row and per column. For example, a page with 3 rows of 4
                   // columns each costs 1 row query, 3 column queries and 12 tool-type lookups.
                   dynRows.Add(new AddoRowTool { AddoRowId = row.AddoRowId, AddoPageId = pageId, AddoAppSort = row.RowSort, Columns = GetColumns(db, row.AddoRowId, isWebAccess, isExportPage) });
               }
               // On an exception the rows built so far are dropped, and the list returned stays
               // empty.
               rows = dynRows;
           }
           catch (EntityException ex)
           {
               ErrorMessage = ex.Message;
           }
           return rows;
       }


       public List<AddoColumnTool> GetColumns(DBAddoAppConfigEntities db, long rowId, bool isWebAccess, bool isExportPage = false)
       {
           var columns = new List<AddoColumnTool>();
           ErrorMessage = string.Empty;
           try
           {
               var data = db.AddoColumns.Where(col => col.AddoRowId == rowId).OrderBy(col => col.AddoColumnSort);
               var dynColumns = new List<AddoColumnTool>();
               foreach (var col in data)
               {
                   // A column whose ToolTypeId matches no tool type gets null and is skipped. More
                   // than one match makes SingleOrDefault throw InvalidOperationException, which
                   // the EntityException handler does not catch.
                   var toolTypeCode = db.AddoToolTypes.Where(ttype => ttype.ToolTypeId == col.ToolTypeId).Select(ttype => ttype.ToolTypeCode).SingleOrDefault();
                   if (toolTypeCode != null)
                   {
                       var toolType = CustomEnums.ToEnum<ToolType>(toolTypeCode);
                       // Web access adds the back-end logic list and the resolved tool. Export
                       // pages still call GetAddoTool but store null for it. Other callers get
                       // only the id, property and type.
                       if (isWebAccess)
                       {
                           var addoTool = GetAddoTool(db, toolType, col.AddoToolProperty);
                           dynColumns.Add(new AddoColumnTool { AddoColumnId = col.AddoColumnId, AddoToolProperty = col.AddoToolProperty, ListOfBackEnd = GetBackEndLogicList(col.AddoColumnId, false), AddoToolType = toolType, AddoTool = (!isExportPage) ? addoTool : null });
                       }
                       else
                           dynColumns.Add(new AddoColumnTool { AddoColumnId = col.AddoColumnId, AddoToolProperty = col.AddoToolProperty, AddoToolType = toolType });
                   }
               }
               // As with rows, an exception discards any partly built columns, so an empty list is
               // returned.
               columns = dynColumns;
           }
           catch (EntityException ex)
           {
               ErrorMessage = ex.Message;
           }
           return columns;
       }
   }
}
