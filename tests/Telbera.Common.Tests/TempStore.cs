/*
 * Gives each test its own temporary folder for the settings file and the App Center log. These are
 * static, shared settings, which is why the assembly turns off parallel tests.
 */
using System;
using System.IO;
using Microsoft.AppCenter;
using Telbera.Common.Code;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telbera.Common.Tests
{
    /// <summary>
    /// Points the settings and the App Center log at a new temporary folder for one test.
    /// </summary>
    public abstract class TempStore : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, so no two tests share files.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        protected TempStore()
        {
            SettingsService.Instance = new SettingsService(Path.Combine(Folder, "settings.json"));
            AppCenter.LogPath = Path.Combine(Folder, "appcenter.log");
        }

        /// <summary>
        /// Empty when nothing has been logged yet.
        /// </summary>
        protected string Log => File.Exists(AppCenter.LogPath) ? File.ReadAllText(AppCenter.LogPath) : string.Empty;

        public void Dispose()
        {
            // The folder is only created if something was written, so it may not exist.
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }
    }
}
