/*
 * Seeds a temporary SQLite database through the entity model, then drives a DataManager bound to a
 * system id against it. The tests check how client app versions are compared and delivered with
 * their pages, and how an inactive, service-mode or unknown system is refused. They also check
 * when a theme is sent, and how translations and user documents are read. Each test builds its
 * rows with AddEnvironment, saves them in one context and disposes that context before the manager
 * is made, so the rows are committed before the manager reads them. In the first test the
 * manager's results feed its next calls: GetEnvironment's result goes into
 * GetCurrentApplicationVersions, and both go into SetApplications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbera.Cloud.General.DataAccess;
using Telbera.Cloud.General.Elements.Cloud;
using Telbera.Cloud.General.Elements.Static;
using Telbera.MobileAction.DAL;
using Xunit;
using Environment = Telbera.MobileAction.DAL.Environment;

namespace Telbera.Cloud.General.Tests
{
    public class DataManagerTests
    {
        /// <summary>
        /// Shared by AddEnvironment, which gives them to the two seeded apps, and by the assertions
        /// that look those apps up; Guid.NewGuid gives new values on each run.
        /// </summary>
        private static readonly Guid Orders = Guid.NewGuid(), Stock = Guid.NewGuid();

        /// <summary>
        /// An active environment SYS1 whose apps Orders (version 2) and Stock (version 1) are shown
        /// to holders of the presentation object frmOrders.
        /// </summary>
        private static Environment AddEnvironment(MobileActionDbEntities db)
        {
            // One presentation object is linked to both apps, so a client that lists frmOrders is
            // offered both Orders and Stock.
            var presentationObject = new PresentationObject { PresObjectId = "frmOrders", PresObjectActive = 1 };
            // The customer name and the system id here are what the tests read back through
            // GetEnvironment and in the refusal messages.
            var environment = new Environment
            {
                SystemId = "SYS1", EnvironmentActive = 1,
                Customer = new Customer { Id = 1, CustomerName = "Acme", IsActive = 1 },
                IfsVersion = new IfsVersion { VersionDisplay = "IFS version 10", VersionEnum = "IFSVersion10" }
            };
            // The tool type and the page type are single instances, shared by both apps' columns
            // and pages rather than created for each app.
            var label = new CustomToolType { Id = 1, ToolTypeCode = "AddoLabel" };
            var pageType = new MobileAction.DAL.PageType { PageTypeName = "Regular", PageTypeActive = true };
            // Each tuple is (guid, name, version), and the version also sets AppsSort; Stock (1)
            // therefore sorts ahead of Orders (2), which matches the Stock-then-Orders order the
            // first test expects.
            foreach (var (guid, name, version) in new[] { (Orders, "Orders", 2L), (Stock, "Stock", 1L) })
            {
                var app = new Application { AppGuidId = guid, ApplicationName = name, AppVersion = version, AppActive = 1, AppsSort = (short)version, Environment = environment };
                app.PresentationObjects.Add(presentationObject);
                var page = new ApplicationPage { PageGuidId = Guid.NewGuid(), PageName = name + " list", PageActive = 1, PageType = pageType, Application = app };
                var row = new PageRow { ApplicationPage = page, RowSort = 1 };
                // The ToolProperty JSON carries the app's name, so the test can tell the Orders
                // column from the Stock one.
                row.PageColumns.Add(new PageColumn { ColumnSort = 1, ToolProperty = "{\"ToolName\":\"" + name + "\"}", CustomToolType = label });
                // Only the row is added to the context; the page, app, environment, customer and
                // tool type are reached through its navigation properties and saved with it.
                db.PageRows.Add(row);
            }

            // The environment is returned so a test can change it (service mode, theme, documents)
            // before SaveChanges.
            return environment;
        }

        /// <summary>
        /// Skipped off x64, where TestDatabase's SQLite cannot load its native part.
        /// </summary>
        [X64Fact]
        public void ClientAppVersionsAreComparedAndNewOrUpdatedAppsAreDeliveredWithTheirPages()
        {
            using (var database = new TestDatabase())
            {
                using (var db = new MobileActionDbEntities(database.ConnectionString))
                {
                    AddEnvironment(db);
                    db.SaveChanges();
                }

                var manager = new DataManager(database.ConnectionString, "SYS1");
                var environment = manager.GetEnvironment();
                Assert.Equal("Acme", environment.CustomerName);
                // The client's presentation objects are set on the environment object that
                // GetCurrentApplicationVersions receives next; frmOrders is the one both seeded
                // apps share.
                environment.PresentaionObjects = new List<string> { "frmOrders" };
                // An app the client claims to hold but the database has no row for.
                var removed = Guid.NewGuid();
                // The client holds Orders at version 1 while the server has 2, holds the unknown
                // app, and lacks Stock; the expected statuses are Updated, Deleted and New.
                var appInfo = new AppInfo
                {
                    AppVersions = new List<AppVersionInfo>
                    {
                        new AppVersionInfo { ApplicationId = Orders, AppVersion = 1 },
                        new AppVersionInfo { ApplicationId = removed, AppVersion = 1 }
                    }
                };

                var versions = manager.GetCurrentApplicationVersions(appInfo, environment);

                Assert.Equal(ApplicationStatus.Updated, versions.Single(v => v.ApplicationId == Orders).Status);
                Assert.Equal(ApplicationStatus.Deleted, versions.Single(v => v.ApplicationId == removed).Status);
                Assert.Equal(ApplicationStatus.New, versions.Single(v => v.ApplicationId == Stock).Status);

                // The test expects the new and updated apps (Stock, Orders) back with their pages,
                // and the deleted one left out.
                environment = manager.SetApplications(environment, versions);

                Assert.Equal(new[] { "Stock", "Orders" }, environment.Applications.Select(a => a.ApplicationName));
                // Each seeded app has one page, one row and one column, so the Single calls walk
                // straight down to the label column.
                var column = environment.Applications.Single(a => a.ApplicationName == "Orders").Pages.Single().Rows.Single().Columns.Single();
                Assert.Equal("AddoLabel", column.CustomToolType);
                Assert.Equal("{\"ToolName\":\"Orders\"}", column.ToolProperties);
            }
        }

        [X64Fact]
        public void AnEnvironmentInServiceModeOrSuspendedOrUnknownIsRefusedWithItsReason()
        {
            using (var database = new TestDatabase())
            {
                using (var db = new MobileActionDbEntities(database.ConnectionString))
                {
                    // Service mode is set while the environment is still active, and the first
                    // check expects the service-mode message.
                    AddEnvironment(db).ServiceMode = true;
                    db.SaveChanges();
                }

                // The same manager is asked again after the row changes, so the test expects
                // GetEnvironment to see each change.
                var manager = new DataManager(database.ConnectionString, "SYS1");
                Assert.Equal("Service Mode is activated for system Id : SYS1", manager.GetEnvironment().ReturnValue.ErrorMessage);
                using (var db = new MobileActionDbEntities(database.ConnectionString))
                {
                    // Service mode stays on here; the suspended message expected next shows that
                    // suspension is reported ahead of service mode when both hold.
                    db.Environments.Single().EnvironmentActive = 0;
                    db.SaveChanges();
                }

                Assert.Equal("This System Id (SYS1) is suspended", manager.GetEnvironment().ReturnValue.ErrorMessage);
                // A system id with no row gives the third message.
                Assert.Equal("Could not identify System Id SYS2 to fetch configuration", new DataManager(database.ConnectionString, "SYS2").GetEnvironment().ReturnValue.ErrorMessage);
            }
        }

        [X64Fact]
        public void TheThemeIsSentOnlyWhenTheClientsCopyIsOlder()
        {
            using (var database = new TestDatabase())
            {
                using (var db = new MobileActionDbEntities(database.ConnectionString))
                {
                    var environment = AddEnvironment(db);
                    // Version 3 is the server's copy of the theme; the name matches what the
                    // client sends.
                    environment.Theme = new Theme { Id = 5, ThemeName = "Blue", XmlDefinition = "<DefaultTheme />", ThemeVersionNumber = 3, Customer = environment.Customer };
                    db.SaveChanges();
                }

                var manager = new DataManager(database.ConnectionString, "SYS1");
                // Client version 2 is older than 3, so the XML comes back with NeedUpdate set; at
                // version 3 the flag is off and the definition is empty.
                var older = manager.GetTheme(2, "Blue");
                var current = manager.GetTheme(3, "Blue");

                Assert.True(older.NeedUpdate);
                Assert.Equal("<DefaultTheme />", older.ThemeXMLDefinition);
                Assert.False(current.NeedUpdate);
                Assert.Equal(string.Empty, current.ThemeXMLDefinition);
            }
        }

        [X64Fact]
        public void TranslationsAndUserDocumentsAreReadForTheEnvironment()
        {
            using (var database = new TestDatabase())
            {
                // Both language ids are written into the translation's JSON, which ties each text
                // to its language.
                var english = Guid.NewGuid();
                var norwegian = Guid.NewGuid();
                using (var db = new MobileActionDbEntities(database.ConnectionString))
                {
                    var environment = AddEnvironment(db);
                    environment.GuideDocs.Add(new GuideDoc { Title = "Guide", FileName = "guide.pdf", Binary = new byte[] { 1, 2, 3 } });
                    // English is the default language, so its text comes back as DefaultLanguage,
                    // while the requested nb-NO text comes back as SetLanguage.
                    db.SupportLanguages.Add(new SupportLanguage { LanguageGuidId = english, LanguageCode = "en-US", LanguageName = "English", DefaultLanguage = true, IsActive = 1 });
                    db.SupportLanguages.Add(new SupportLanguage { LanguageGuidId = norwegian, LanguageCode = "nb-NO", LanguageName = "Norwegian", IsActive = 1 });
                    db.TranslationTexts.Add(new TranslationText
                    {
                        Customer = environment.Customer, ResourceStringId = Guid.NewGuid(), IsActive = 1,
                        LanguageJson = "[{\"LanguageGuidId\":\"" + english + "\",\"Text\":\"Orders\"},{\"LanguageGuidId\":\"" + norwegian + "\",\"Text\":\"Ordrer\"}]"
                    });
                    db.SaveChanges();
                }

                var manager = new DataManager(database.ConnectionString, "SYS1");
                // Only one translation row exists, so Single holds.
                var text = manager.GetTranslationText(new LanguageConfig { LanguageCode = "nb-NO" }).Single();
                // The document is looked up by title among the environment's documents.
                var document = manager.GetUserDocument(new UserDocument { Title = "Guide", IsEnvironmentDoc = true });

                Assert.Equal("Ordrer", text.SetLanguage);
                Assert.Equal("Orders", text.DefaultLanguage);
                Assert.Equal(new byte[] { 1, 2, 3 }, document.BinaryData);
                Assert.Equal("Guide", manager.GetUserDocumentsNames().Single().Title);
            }
        }
    }
}
