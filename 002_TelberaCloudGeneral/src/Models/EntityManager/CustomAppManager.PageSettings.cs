/*
 * Loads one page's configuration by joining the page row to its owning app, optionally adds that
 * page's back-end logic record, and maps the result into a WelralinPageItem with trimmed text
 * fields. Each call builds and disposes its own context from ConnectionString and clears the
 * shared ErrorMessage first, so the message only describes this call. Only EntityException is
 * caught; any other exception reaches the caller.
 */
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Models.DB;
using Telbera.Cloud.General.Properties;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Linq;

namespace Telbera.Cloud.General.Models.EntityManager
{
    public partial class CustomAppManager : IDbManager
    {
        /// <summary>
        /// Returns a populated page only when the page id joins to an existing app; otherwise, or
        /// on an EntityException, returns a new empty WelralinPageItem, so callers cannot tell "not
        /// found" from "failed" except through ErrorMessage.
        /// </summary>
        public WelralinPageItem GetPage(long pageId, bool allDetails = true)
        {
            ErrorMessage = string.Empty;

            try
            {
                // The using block disposes the context on every exit path, including the early
                // return from inside it.
                using (var db = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // Projecting into an anonymous type makes the query fetch only these columns
                    // instead of whole entities; FirstOrDefault yields null both for an unknown
                    // page id and for a page whose AddoAppId has no app row.
                    var item =
                        (from page in db.AddoPages
                         join app in db.AddoApps on page.AddoAppId equals app.AddoAppId
                         where page.AddoPageId == pageId
                         select new
                         {
                             app.AddoAppId,
                             app.AddoAppName,
                             app.IFSUserGroupCode,
                             page.AddoPageName,
                             page.AddoPageTitle,
                             page.AddoPageTitle2,
                             page.AddoPageHelp,
                             page.AddoPageType,
                             page.BackEndCode,
                             page.DbOption,
                             page.FontSize,
                             page.FontSizeOption
                         }).FirstOrDefault();

                    if (item != null)
                    {
                        WelralinBackEndItem welralinBackEndItem = new WelralinBackEndItem();

                        // The logic lookup is skipped when allDetails is false or the page has no
                        // BackEndCode; BackEndItems is then an empty WelralinBackEndItem, never
                        // null.
                        if (allDetails && !string.IsNullOrEmpty(item.BackEndCode))
                        {
                            // Takes the first logic row whose code equals the page's untrimmed
                            // BackEndCode; if none matches, the empty item created above stays in
                            // place.
                            var dbBackEnd =
                                db.AddoPageLogics.FirstOrDefault(backEnd => backEnd.BackEndCode == item.BackEndCode);

                            if (dbBackEnd != null)
                            {
                                welralinBackEndItem = new WelralinBackEndItem
                                {
                                    BackEndCode = dbBackEnd.BackEndCode.SafeTrim(),
                                    BackEndLogic = dbBackEnd.BackEndLogic
                                };
                            }
                        }

                        // AddoPageId comes from the argument because it is not projected;
                        // BackEndCode is copied untrimmed while the nested item's copy is trimmed.
                        return new WelralinPageItem
                        {
                            AddoAppId = item.AddoAppId,
                            AddoAppName = item.AddoAppName.SafeTrim(),
                            IFSUserGroupCode = item.IFSUserGroupCode.SafeTrim(),
                            AddoPageName = item.AddoPageName.SafeTrim(),
                            AddoPageTitle = item.AddoPageTitle.SafeTrim(),
                            AddoPageTitle2 = item.AddoPageTitle2.SafeTrim(),
                            AddoPageHelp = item.AddoPageHelp.SafeTrim(),
                            AddoPageType = CustomEnums.ToEnum<PageType>(item.AddoPageType.SafeTrim()),
                            AddoPageId = pageId,
                            BackEndItems = welralinBackEndItem,
                            BackEndCode = item.BackEndCode,
                            DbOption = item.DbOption.GetValueOrDefault(),
                            FontSize = item.FontSize.GetValueOrDefault(),
                            FontSizeOption = item.FontSizeOption.GetValueOrDefault()
                        };
                    }
                }
            }
            catch (EntityException ex)
            {
                // Only the message is kept; the exception itself and its stack trace are dropped.
                ErrorMessage = ex.Message;
            }

            // Reached both when no row matched and after a caught EntityException.
            return new WelralinPageItem();
        }
    }
}
