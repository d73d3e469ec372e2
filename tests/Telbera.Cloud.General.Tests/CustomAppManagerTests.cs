/*
 * Runs CustomAppManager against a throwaway database from TestDatabase, which each test opens and
 * then disposes. The first two tests build their state through NewManager. The third seeds rows
 * through DBAddoAppConfigEntities and only then reads them through the manager. Success and
 * refusal are judged by the IsSuccess flag of each returned result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Collection.Forms;
using Telbera.Cloud.General.Models.DB;
using Telbera.Cloud.General.Models.EntityManager;
using Xunit;

namespace Telbera.Cloud.General.Tests
{
    public class CustomAppManagerTests
    {
        /// <summary>
        /// Tool types are loaded before anything else, and the client is added before
        /// GetDefaultClient is asked for the id that the tests' apps are filed under.
        /// </summary>
        private static CustomAppManager NewManager(TestDatabase database, out int clientId)
        {
            var manager = new CustomAppManager(database.ConnectionString);
            manager.UpdateToolTypes();
            Assert.True(manager.AddNewClient(new ClientItem { ClientName = "Acme" }).IsSuccess);
            clientId = manager.GetDefaultClient();
            return manager;
        }

        [X64Fact]
        public void AppsPagesRowsAndColumnsAreAddedUpdatedListedAndRemoved()
        {
            using (var database = new TestDatabase())
            {
                var manager = NewManager(database, out var clientId);
                // NewManager already added Acme, so a second client with that name is expected to
                // be refused.
                Assert.False(manager.AddNewClient(new ClientItem { ClientName = "Acme" }).IsSuccess);
                var app = new AddoAppItem { ClientId = clientId, AddoAppName = "Orders", MainPageFontSize = 16 };
                Assert.True(manager.AddCustomApplication(app).IsSuccess);
                // Only the first add is accepted, and the later calls rely on it having set
                // app.AddoAppId.
                Assert.False(manager.AddCustomApplication(new AddoAppItem { ClientId = clientId, AddoAppName = "Orders", MainPageFontSize = 16 }).IsSuccess);

                var page = manager.AddPage(new AddoPageItem { AddoAppId = app.AddoAppId, AddoPageName = "Details", AddoPageTitle = "Order", IFSGroups = new List<string>() });
                Assert.True(page.ActionReturn.IsSuccess);
                // The rows live only on the returned page object until UpdateTools stores them.
                // The JSON names the app in ActionAppName, which the rename below has to rewrite.
                page.Rows = new List<AddoRowTool> { new AddoRowTool() };
                page.Rows[0].AddColumn(new AddoColumnTool { AddoToolType = ToolType.AddoLabel, AddoToolProperty = "{\"ToolName\":\"Title\",\"DisplayText\":\"Orders due\",\"ActionAppName\":\"Orders\",\"Visibility\":false}" });
                Assert.True(manager.UpdateTools(page).IsSuccess);
                page.AddoPageTitle = "Order details";
                Assert.True(manager.UpdatePage(page).IsSuccess);
                // A rename reaches the tools that name the app, and no other text.
                app.AddoAppName = "Sales";
                app.AppMainPage = "DefaultPage";
                Assert.True(manager.UpdateApp(app).IsSuccess);
                // A separate context reads the stored column row, so the check sees the saved JSON
                // and not an object the manager hands back.
                using (var db = new DBAddoAppConfigEntities(database.ConnectionString))
                    Assert.Contains("\"ActionAppName\":\"Sales\"", db.AddoColumns.Single().AddoToolProperty);

                var details = manager.GetPageDetails(page.AddoPageId, true);
                // The cast expects the AddoLabel type to come back as an AddoLabelTool filled from
                // the stored JSON.
                var tool = (AddoLabelTool)details.Rows.Single().Columns.Single().AddoTool;
                Assert.Equal("Order details", details.AddoPageTitle);
                Assert.Equal("Title", tool.ToolName);
                Assert.Equal("Orders due", tool.DisplayText);
                Assert.False(tool.Visibility);
                // DefaultPage was created together with the app. Sorting the names keeps the check
                // independent of list order.
                Assert.Equal(new[] { "DefaultPage", "Details" }, manager.GetPagesList(app.AddoAppId).Select(p => p.AddoPageName).OrderBy(n => n));

                Assert.True(manager.RemovePage(page).IsSuccess);
                Assert.Equal("DefaultPage", manager.GetPagesList(app.AddoAppId).Single().AddoPageName);
                Assert.True(manager.RemoveApp(app).IsSuccess);
                // With its only app removed, the client lists no apps.
                Assert.Empty(manager.GetApplicationList(clientId));
            }
        }

        [X64Fact]
        public void IfsUserGroupsAreKeptUniqueAndGivenToAnAppAndItsDefaultPage()
        {
            using (var database = new TestDatabase())
            {
                var manager = NewManager(database, out var clientId);
                Assert.True(manager.AddIfsUserGroup(new IFSUserGroup { IFSUserGroupName = "planners", GroupActive = 1 }).IsSuccess);
                Assert.False(manager.AddIfsUserGroup(new IFSUserGroup { IFSUserGroupName = "planners", GroupActive = 1 }).IsSuccess);
                // This name differs from the stored one only in case, so group names are expected
                // to be unique regardless of case.
                Assert.False(manager.AddIfsUserGroup(new IFSUserGroup { IFSUserGroupName = "Planners", GroupActive = 1 }).IsSuccess);
                // Single also shows that neither refused add left a row behind.
                var group = manager.GetIfsUserGroups(true).Single();
                group.IFSUserGroupName = "schedulers";
                Assert.True(manager.UpdateIfsUserGroup(group).IsSuccess);

                // The app asks for Schedulers with a capital S, while the stored group is
                // schedulers. Both lookups below return the stored spelling.
                var app = new AddoAppItem { ClientId = clientId, AddoAppName = "Orders", SelectedGroups = new List<string> { "Schedulers" } };
                Assert.True(manager.AddCustomApplication(app).IsSuccess);
                // Adding the app is expected to create exactly one page, and the group filter must
                // not hide it.
                var defaultPage = manager.GetPagesList(app.AddoAppId, groups: new List<string> { "schedulers" }).Single();

                Assert.Equal(new[] { "schedulers" }, manager.GetIfsUserGroupsForApp(app.AddoAppId));
                Assert.Equal(new[] { "schedulers" }, manager.GetIfsUserGroupsForPage(defaultPage.AddoPageId));
                Assert.False(defaultPage.IsAccessDenied);
            }
        }

        [X64Fact]
        public void ARiskLibraryAndAnEvaluationsBackEndLogicAreFoundByTheirIds()
        {
            using (var database = new TestDatabase())
            {
                var library = new LIBRARY_TAB { LIBRARY_ID = Guid.NewGuid(), TITLE = "Lifting" };
                // The stored text has ] where the expected query has >, and the lookup below must
                // return it with >.
                var evaluation = new EVALUATION_TAB { EVALUATION_ID = Guid.NewGuid(), SEQ = 1, BackEndLogic = "SELECT risk FROM lifts WHERE load ] 100" };
                library.EVALUATION_TAB.Add(evaluation);
                using (var db = new DBAddoAppConfigEntities(database.ConnectionString))
                {
                    db.LIBRARY_TAB.Add(library);
                    db.SaveChanges();
                }

                var manager = new CustomAppManager(database.ConnectionString);
                Assert.Equal("Lifting", manager.GetLibraryItem(library.LIBRARY_ID).TITLE);
                Assert.Equal("SELECT risk FROM lifts WHERE load > 100", manager.GetLibraryTextBackEndLogicSql(evaluation.EVALUATION_ID.ToString()));
            }
        }
    }
}
