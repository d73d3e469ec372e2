/*
 * Checks the app's local store against a live cloud server that runs on loopback over a copy of
 * the sample data. The fixture is created once and shared by every test in the class, so the
 * platform set-up, the settings, the signed-in client and the cloud's data folder carry over from
 * test to test. Store downloads the environment for a given list of held app versions. It then
 * writes that environment through UpdateEnvironmentInfo and UpdateApplications, and asserts that
 * both succeed. The tests then read the stored rows back through LocalLogic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Common.Code;
using Telbera.Common.Models;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Host;
using Xunit;

namespace Telbera.MobileAction.Tests
{
    /// <summary>
    /// The host's platform set-up on a fresh data folder, signed in to the cloud stand-in over a copy of its sample data.
    /// </summary>
    public sealed class LocalStoreFixture : IAsyncLifetime
    {
        private WebApplication _server;

        /// <summary>
        /// Built when the fixture is constructed; the server serves from this folder, so a test
        /// that renames a file here changes what the cloud returns to every later download.
        /// </summary>
        public string CloudData { get; } = Directory.CreateTempSubdirectory().FullName;

        public async Task InitializeAsync()
        {
            var data = Directory.CreateTempSubdirectory().FullName;
            // Each fixture run gets a new temporary folder, so the local database and the settings
            // never start from a previous run's files.
            Platform.Init(new MainLoop(), data);
            SettingsService.Instance = new SettingsService(Path.Combine(data, "settings.json"));
            Xamarin.Forms.DependencyService.RegisterSingleton<IFileService>(new Host.FileService(data));

            var sample = Path.Combine(AppContext.BaseDirectory, "SampleData");
            // Files ending in .db are left out of the copy; every other file keeps its path
            // relative to SampleData under CloudData.
            foreach (var file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories).Where(i => !i.EndsWith(".db")))
            {
                var target = Path.Combine(CloudData, Path.GetRelativePath(sample, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Port 0 lets the operating system choose a free port; the address actually bound is
            // read back from _server.Urls once the server has started.
            _server = CloudServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", CloudData, "--Logging:LogLevel:Default", "Warning" });
            await _server.StartAsync();
            CloudClient.Instance.ConnectionInfo = new ConnectionInfo(_server.Urls.First(), "SAMPLE", "anna", "anna123", false, "device-1", null);
            // If this sign-in fails, the fixture fails and so does every test in the class.
            Assert.True(await CloudClient.Instance.Authenticate());
        }

        public async Task DisposeAsync() => await _server.StopAsync();

        /// <summary>
        /// Downloads the environment against the app versions held, as the main page does.
        /// </summary>
        public Task<EnvironmentConfigs> Download(List<AppVersionInfo> held)
        {
            // GetEnvironmentInfo is given the same AppInfo that was just set on
            // Application.Instance, with the held list as its AppVersions.
            Application.Instance.AppInfo = new AppInfo { CloudServer = CloudClient.Instance.ConnectionInfo.HostUrl, SystemId = "SAMPLE", UserName = "anna", AppVersions = held };
            return CloudClient.Instance.GetEnvironmentInfo(Application.Instance.AppInfo);
        }
    }

    public class LocalStoreTests : IClassFixture<LocalStoreFixture>
    {
        private readonly LocalStoreFixture _cloud;

        public LocalStoreTests(LocalStoreFixture cloud) => _cloud = cloud;

        private async Task<EnvironmentConfigs> Store(List<AppVersionInfo> held)
        {
            var configs = await _cloud.Download(held);
            // The environment that UpdateEnvironmentInfo returns is the first argument of
            // UpdateApplications, so the two calls must run in this order.
            Assert.True(LocalLogic.UpdateApplications(LocalLogic.UpdateEnvironmentInfo(configs), configs));
            return configs;
        }

        [Fact]
        public void TheMigrationChainAppliesToAFreshDatabase()
        {
            using (var context = new AppsContext())
            {
                // GetAppliedMigrations reads the history table of the database, and Assert.Equal
                // needs exactly these four names in this order; a new migration has to be added to
                // the end of the list.
                Assert.Equal(new[] { "20200610133033_InitialMigration", "20200819092951_Version2", "20210913185334_Version4", "20220208061817_Version5" }, context.Database.GetAppliedMigrations());
                Assert.False(context.Database.HasPendingModelChanges());
            }
        }

        [Fact]
        public async Task ADownloadedEnvironmentIsStoredAndReadBack()
        {
            // An empty held list downloads the environment as if no app were held; the main page
            // of Contacts is the reference for what gets stored.
            var sent = (await Store(new List<AppVersionInfo>())).Applications.Single(i => i.ApplicationName == "Contacts").Pages.Single(i => i.MainPage);

            var app = LocalLogic.GetApplications(LocalLogic.GetEnvironment()).Single(i => i.AddoAppName == "Contacts");
            var page = LocalLogic.GetFrontPageDetails(app);
            Assert.Equal(sent.PageName, page.AddoPageName);
            Assert.Equal(sent.PageTypeName, page.AddoPageType.ToString());
            // The stored rows must keep the sort values in the order they were sent, and the first
            // row's columns must keep their tool types.
            Assert.Equal(sent.Rows.Select(i => i.RowSort), page.Rows.Select(i => i.RowSort));
            Assert.Equal(sent.Rows[0].Columns.Select(i => i.CustomToolType), page.Rows[0].Columns.Select(i => i.AddoToolType));
            // Looking the page up by name must give the same stored page as the front-page lookup.
            Assert.Equal(page.AddoPageId, LocalLogic.GetPage(app, sent.PageName).AddoPageId);
        }

        [Fact]
        public async Task AnAppRemovedInTheCloudIsDeletedOnTheNextDownload()
        {
            await Store(new List<AppVersionInfo>());
            var environment = LocalLogic.GetEnvironment();
            // The held list is built from the stored app ids and versions, so the next download is
            // made as if every stored app were already on the device.
            var held = LocalLogic.GetApplications(environment).Select(i => new AppVersionInfo { ApplicationId = i.AppGuidId, AppVersion = i.AppVersion }).ToList();
            var appFile = Path.Combine(_cloud.CloudData, "environments", "SAMPLE", "apps", "contacts.json");
            // Renaming the file takes Contacts out of the cloud; the finally block puts it back,
            // because the data folder is shared with the other tests of the class.
            File.Move(appFile, appFile + ".off");
            try
            {
                await Store(held.ToList());

                // Exactly one app, Contacts, must be gone from the environment that was read
                // before the second download.
                Assert.Equal(held.Count - 1, LocalLogic.GetApplications(environment).Count);
                Assert.Null(LocalLogic.GetAppByName("Contacts"));
            }
            finally
            {
                File.Move(appFile + ".off", appFile);
            }
        }
    }
}
