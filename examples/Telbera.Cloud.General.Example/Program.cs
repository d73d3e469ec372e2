/*
 * Builds a SQLite configuration database from two embedded SQL scripts, seeds it as an installer
 * would, then calls the data managers as the cloud service and admin tools do and prints what they
 * return. The order of steps matters: the schema must exist before any seeding, and AddEnvironment
 * reads rows that the setup and theme steps write. The exit code is 0 only when initial setup, the
 * first environment lookup and user creation succeed and the evaluation's back-end logic is not
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Telbera.Cloud.General;
using Telbera.Cloud.General.DataAccess;
using Telbera.Cloud.General.Elements.Cloud;
using Telbera.Cloud.General.Models.DB;
using Telbera.Cloud.General.Models.EntityManager;
using Telbera.MobileAction.DAL;
using Telbera.MobileAction.DAL.DataManagers;
using Environment = Telbera.MobileAction.DAL.Environment;

namespace Telbera.Cloud.General.Example
{
    /// <summary>
    /// Sets up a configuration database file and calls the library as the cloud service and the
    /// admin tools do. Usage: dotnet run -- [database file]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Without an argument the file goes in the temp folder; GetFullPath turns a relative
            // argument into an absolute path for the connection string.
            var path = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "telbera-example.db"));
            // File.Delete does nothing when the file is missing, so each run starts from an empty
            // file rather than on top of an earlier run's rows.
            File.Delete(path);
            // Foreign Keys=True turns on SQLite's foreign key checks, which are off per connection
            // by default; BinaryGUID=False stores GUIDs as text instead of blobs.
            var connectionString = "Data Source=" + path + ";Foreign Keys=True;BinaryGUID=False";
            // Both scripts run against the same file; the type only picks the assembly whose
            // embedded script is read.
            CreateDatabase(connectionString, typeof(MobileActionDbEntities), "MobileActionModel.sql");
            CreateDatabase(connectionString, typeof(DBAddoAppConfigEntities), "Models.DB.ServiceMgtModel.sql");
            // From here on, Trace output is also written to the console.
            Trace.Listeners.Add(new ConsoleTraceListener());
            var log = LogHelper.Instance;

            // The installer's steps: default customer, roles, admin user, tool and page types,
            // languages, then the theme catalogue and the default theme.
            ThemeManager.AddDefaultCustomer(connectionString, log);
            var setup = UtilityManager.SetupInitialData(new DataAccessUtility
            {
                DbConnectionString = connectionString,
                WebAdminUser = "admin@telbera.example",
                WebAdminPassword = "Admin#2026"
            }, log, AppVersion.MobileActionVersion);
            Console.WriteLine("Initial data: " + (setup.IsSuccess ? "ok" : setup.Message));
            Console.WriteLine("Theme catalogue: " + (ThemeManager.UpdateTheme(connectionString, log).IsSuccess ? "ok" : "failed"));
            ThemeManager.AddDefaultTheme(connectionString, log);

            // Must follow the setup steps: it takes the first IFS version and looks up the theme,
            // page type and tool type by name, and First throws when nothing matches.
            AddEnvironment(connectionString);

            // What the cloud service does when the app signs in to EXAMPLE.
            var dataManager = new DataManager(connectionString, "EXAMPLE", log);
            var environment = dataManager.GetEnvironment();
            Console.WriteLine($"Environment {environment.SystemId}: {environment.CustomerName}, {environment.IFSVersion}, success {environment.ReturnValue.IsSuccess}");
            // Gives the signing-in user the one presentation object that AddEnvironment links to
            // the Orders app.
            environment.PresentaionObjects = new List<string> { "frmOrders" };
            // An empty version list stands for an app that has nothing installed yet.
            var appInfo = new AppInfo { SystemId = "EXAMPLE", AppVersions = new List<AppVersionInfo>() };
            var versions = dataManager.GetCurrentApplicationVersions(appInfo, environment);
            versions.ForEach(v => Console.WriteLine($"App {v.ApplicationId} version {v.AppVersion}: {v.Status}"));
            // The environment returned here replaces the earlier one, and its ReturnValue is the
            // one checked in the exit code.
            environment = dataManager.SetApplications(environment, versions);
            foreach (var app in environment.Applications)
            {
                Console.WriteLine($"App {app.ApplicationName}");
                foreach (var page in app.Pages)
                {
                    Console.WriteLine($"  Page {page.PageName} ({page.PageTypeName})");
                    // Only the page's top-level columns are printed; tools inside child rows are
                    // not listed.
                    page.Rows.SelectMany(r => r.Columns).ToList().ForEach(c => Console.WriteLine($"    {c.CustomToolType}: {c.ToolProperties}"));
                }
            }

            var theme = dataManager.GetTheme(0, string.Empty);
            Console.WriteLine($"Theme {theme.ThemeName} version {theme.ThemeVersionNumber}, update needed {theme.NeedUpdate}, {theme.ThemeXMLDefinition.Length} characters of XML");

            var userManager = new UserManager(connectionString);
            // The outcome is read from the manager's IsSuccess and ErrorMessage after the call,
            // not from a return value.
            userManager.CreateNewUser("designer@telbera.example", "Designer#2026", "Dana", "Designer");
            Console.WriteLine("New portal user: " + (userManager.IsSuccess ? "created" : userManager.ErrorMessage));

            // The ServiceMgt back end: a risk evaluation's SQL, looked up by the evaluation's id.
            var evaluationId = AddEvaluation(connectionString);
            // The lookup takes the evaluation's id as a string.
            var logic = new CustomAppManager(connectionString).GetLibraryTextBackEndLogicSql(evaluationId.ToString());
            Console.WriteLine("Evaluation " + evaluationId + " back-end logic: " + logic);

            // The app signing in while the environment is in service mode, then once it is suspended.
            ChangeEnvironment(connectionString, e => e.ServiceMode = true);
            // Each ChangeEnvironment saves before the next GetEnvironment, so the sign-in sees the
            // new state; ServiceMode is still true during the second sign-in.
            Console.WriteLine("Sign-in in service mode: " + dataManager.GetEnvironment().ReturnValue.Message);
            ChangeEnvironment(connectionString, e => e.EnvironmentActive = 0);
            Console.WriteLine("Sign-in when suspended: " + dataManager.GetEnvironment().ReturnValue.Message);
            // The later service-mode and suspended sign-ins do not affect the exit code.
            return setup.IsSuccess && environment.ReturnValue.IsSuccess && userManager.IsSuccess && logic.Length > 0 ? 0 : 1;
        }

        /// <summary>
        /// Creates the tables with a script shipped in the data layer or the library.
        /// </summary>
        private static void CreateDatabase(string connectionString, Type typeInAssembly, string scriptName)
        {
            // The resource name must match exactly; an unknown name gives a null stream, and
            // StreamReader throws on it.
            using (var script = new StreamReader(typeInAssembly.Assembly.GetManifestResourceStream(scriptName)))
            using (var connection = new SQLiteConnection(connectionString))
            using (var command = new SQLiteCommand(script.ReadToEnd(), connection))
            {
                connection.Open();
                // The whole script is sent as one command, and SQLite runs each of its statements
                // in turn.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// What the admin portal stores for a customer's environment: one app with one page, row
        /// and label column, shown to users who hold the presentation object frmOrders.
        /// </summary>
        private static void AddEnvironment(string connectionString)
        {
            using (var db = new MobileActionDbEntities(connectionString))
            {
                var presentationObject = new PresentationObject { PresObjectId = "frmOrders", PresObjectDescription = "Orders", PresObjectActive = 1 };
                var environment = new Environment
                {
                    SystemId = "EXAMPLE",
                    Customer = new Customer { Id = 100, CustomerName = "Example Customer", IsActive = 1 },
                    IfsVersion = db.IfsVersions.First(),
                    Theme = db.Themes.First(t => t.ThemeName == "DefaultTheme"),
                    EnvironmentActive = 1,
                    MainTitle = "Example",
                    MenuFontSize = 14,
                    AuthType = AuthenticationType.ORACLE.ToString()
                };
                // New GUIDs on each run, so the keys never repeat a fixed value.
                var app = new Application { AppGuidId = Guid.NewGuid(), ApplicationName = "Orders", AppActive = 1, AppVersion = 1, AppsSort = 1, FontSize = 16, MainPageTitle = "Orders", Environment = environment };
                app.PresentationObjects.Add(presentationObject);
                var page = new ApplicationPage
                {
                    PageGuidId = Guid.NewGuid(),
                    PageName = "Open orders",
                    PageTitle = "Open orders",
                    PageActive = 1,
                    MainPage = true,
                    PageFontSize = 16,
                    PageType = db.PageTypes.First(p => p.PageTypeName == "Regular"),
                    Application = app
                };
                var row = new PageRow { ApplicationPage = page, RowSort = 1 };
                row.PageColumns.Add(new PageColumn
                {
                    ColumnSort = 1,
                    ToolProperty = "{\"ToolName\":\"Title\",\"DisplayText\":\"Open orders\"}",
                    CustomToolType = db.CustomToolTypes.First(t => t.ToolTypeCode == "AddoLabel")
                });
                // Only the row is added explicitly; Entity Framework also inserts the new page,
                // app, environment, customer, presentation object and column it reaches through
                // navigation properties, all in the single SaveChanges call.
                db.PageRows.Add(row);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// A risk library with one evaluation whose back-end logic is stored as the admin tool
        /// stores it (square brackets for angle brackets).
        /// </summary>
        private static Guid AddEvaluation(string connectionString)
        {
            using (var db = new DBAddoAppConfigEntities(connectionString))
            {
                var library = new LIBRARY_TAB { LIBRARY_ID = Guid.NewGuid(), TITLE = "Lifting" };
                var evaluation = new EVALUATION_TAB { EVALUATION_ID = Guid.NewGuid(), SEQ = 1, QUESTION = "Load over 100 kg?", BackEndLogic = "SELECT COUNT(*) FROM lifts WHERE load ] 100" };
                library.EVALUATION_TAB.Add(evaluation);
                db.LIBRARY_TAB.Add(library);
                db.SaveChanges();
                // The id is set before saving, so it is the same value the database holds.
                return evaluation.EVALUATION_ID;
            }
        }

        /// <summary>
        /// Changes the EXAMPLE environment as the admin portal does.
        /// </summary>
        private static void ChangeEnvironment(string connectionString, Action<Environment> change)
        {
            using (var db = new MobileActionDbEntities(connectionString))
            {
                // Single throws when there is no EXAMPLE environment or more than one; the change
                // is made on the tracked entity so SaveChanges writes it.
                change(db.Environments.Single(e => e.SystemId == "EXAMPLE"));
                db.SaveChanges();
            }
        }
    }
}
