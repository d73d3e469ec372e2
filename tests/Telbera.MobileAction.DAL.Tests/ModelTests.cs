/*
 * Checks the MobileActionDbEntities model on a throwaway database. Two of the tests write in one
 * context and read in a fresh one, so the reads come from the database and not from tracked
 * objects. The remaining test runs without a database and expects the customer lookup to throw.
 */
using System;
using System.Linq;
using Xunit;

namespace Telbera.MobileAction.DAL.Tests
{
    public class ModelTests
    {
        [X64Fact]
        public void AnEnvironmentsAppConfigurationIsSavedAndReadBackWithItsIncludes()
        {
            using (var db = new TestDatabase())
            {
                var appGuid = Guid.NewGuid();
                // Only the row is added explicitly. The rest of the graph is reached through
                // navigation properties and is saved along with it.
                using (var context = new MobileActionDbEntities(db.ConnectionString))
                {
                    var customer = new Customer { Id = 1, CustomerName = "TelberaDefault", IsActive = 2 };
                    var environment = new Environment { SystemId = "SYS1", Customer = customer, IfsVersion = new IfsVersion { VersionDisplay = "10", VersionEnum = "V10" } };
                    // The same presentation object is linked to both the environment and the app,
                    // so it should be stored once and read back through the app.
                    var all = new PresentationObject { PresObjectId = "All", PresObjectActive = 1 };
                    environment.PresentationObjects.Add(all);
                    var app = new Application { AppGuidId = appGuid, ApplicationName = "Orders", AppVersion = 3, Environment = environment };
                    app.PresentationObjects.Add(all);
                    var page = new ApplicationPage { PageGuidId = Guid.NewGuid(), PageName = "Main", Application = app, PageType = new PageType { PageTypeName = "Input" } };
                    var row = new PageRow { ApplicationPage = page, RowSort = 1 };
                    row.PageColumns.Add(new PageColumn { ToolProperty = "{}", CustomToolType = new CustomToolType { Id = 7, ToolTypeCode = "AddoLabel" } });
                    context.PageRows.Add(row);
                    context.SaveChanges();
                }
                // A new context, so the Include calls must really load the related rows.
                using (var context = new MobileActionDbEntities(db.ConnectionString))
                {
                    var environment = context.Environments.Include("Customer").Include("IfsVersion").Single(e => e.SystemId.Trim().Equals("SYS1"));
                    Assert.Equal("V10", environment.IfsVersion.VersionEnum);
                    // The lookup is lower case while the stored name is TelberaDefault. The test
                    // expects the database comparison to ignore case.
                    Assert.Equal(1, context.Customers.FirstOrDefault(e => e.CustomerName == "telberadefault").Id);
                    var app = context.Applications.Include("PresentationObjects").Single(e => e.AppGuidId == appGuid);
                    Assert.Equal("All", app.PresentationObjects.Single().PresObjectId);
                    // The dotted path loads rows, their columns and each column's tool type in one
                    // query.
                    var page = context.ApplicationPages.Include("PageType").Include("PageRows.PageColumns.CustomToolType").Single(e => e.ApplicationId == app.Id);
                    Assert.Equal("Input", page.PageType.PageTypeName);
                    Assert.Equal("AddoLabel", page.PageRows.Single().PageColumns.Single().CustomToolType.ToolTypeCode);
                }
            }
        }

        [Fact]
        public void ACustomerLookupWithoutItsDatabaseFailsRatherThanFindingNoCustomer()
        {
            // This test program's config file names no MobileActionDbEntities connection.
            Assert.ThrowsAny<Exception>(() => DataManagers.CustomerManager.GetCustomer(1));
        }

        [X64Fact]
        public void RemovingAThemeCategoryRemovesItsToolsAndTheirProperties()
        {
            using (var db = new TestDatabase())
            {
                using (var context = new MobileActionDbEntities(db.ConnectionString))
                {
                    var tool = new ThemeTool { ToolName = "Button" };
                    tool.ThemeProperties.Add(new ThemeProperty { PropertyName = "BackgroundColor", ThemePropertyType = new ThemePropertyType { PropertyTypeName = "Color" } });
                    var category = new ThemeToolCategory { ThemeCategoryName = "Buttons" };
                    category.ThemeTools.Add(tool);
                    context.ThemeToolCategories.Add(category);
                    context.SaveChanges();
                }
                using (var context = new MobileActionDbEntities(db.ConnectionString))
                {
                    // The tools and their properties are loaded so the context knows the dependent
                    // rows it must delete with each category.
                    context.ThemeToolCategories.RemoveRange(context.ThemeToolCategories.Include("ThemeTools").Include("ThemeTools.ThemeProperties").ToList());
                    context.SaveChanges();
                    Assert.Empty(context.ThemeTools);
                    Assert.Empty(context.ThemeProperties);
                    // The property type is only referenced by properties, so it outlives them.
                    Assert.Single(context.ThemePropertyTypes);
                }
            }
        }
    }
}
