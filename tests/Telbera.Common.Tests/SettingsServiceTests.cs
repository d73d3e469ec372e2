/*
 * Checks that the static and instance forms of SettingsService write to one store. A new instance
 * over the settings file in the test folder is then expected to read back what both wrote.
 */
using System.Collections.Generic;
using System.IO;
using Telbera.Common.Code;
using Xunit;

namespace Telbera.Common.Tests
{
    public class SettingsServiceTests : TempStore
    {
        [Fact]
        public void BothShapesShareOneStoreThatOutlivesTheInstance()
        {
            SettingsService.SaveSettings("CurrentCulture", "nb-NO");
            SettingsService.Instance.SaveSettings(new Dictionary<string, string> { { "SystemId", "SYS1" }, { "Username", "anna" } });

            // Replacing the instance means the values are only found if they were written to the
            // file.
            SettingsService.Instance = new SettingsService(Path.Combine(Folder, "settings.json"));
            var settings = SettingsService.Instance.LoadSettings("CurrentCulture", "SystemId", "DeviceId");

            Assert.Equal("nb-NO", settings["CurrentCulture"]);
            Assert.Equal("SYS1", settings["SystemId"]);
            // A key that was never saved is expected back as null, not as a missing entry.
            Assert.Null(settings["DeviceId"]);
            Assert.Equal("anna", SettingsService.LoadSettings("Username"));
        }
    }
}
