/*
 * Checks the crash-reporting service on the temporary store set up by the TempStore base, reading
 * what it wrote through the inherited Log text. One test shows that calls before Initialize are
 * dropped, and the other shows how connection details join a report.
 */
using System;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.Common.Models;
using Xunit;

namespace Telbera.Common.Tests
{
    public class CrashesServiceTests : TempStore
    {
        [Fact]
        public void NothingIsReportedBeforeInitialize()
        {
            // Without Initialize, each of these calls is expected to write nothing.
            CrashesService.WriteException(new Exception("lost"));
            CrashesService.WriteError("lost");
            CrashesService.WriteEventMobilAction();

            Assert.False(CrashesService.IsInitialized);
            Assert.Equal(string.Empty, Log);
        }

        [Fact]
        public void ConnectionDetailsJoinAReportWithoutClashOrPassword()
        {
            SettingsService.SaveSettings("SystemId", "SYS1");
            // The details include a password; the test expects the dictionary to hold the system
            // id but not the password value.
            var details = new ConnectionInfo("https://cloud.example", "SYS1", "anna", "secret", false, "device-1", "Login").ToDictionary();

            CrashesService.TrackInfo(new Exception("failed"), details, "App", "Page");

            Assert.Equal("SYS1", details["SystemId"]);
            Assert.DoesNotContain("secret", details.Values);
            // The report is expected as an event named after the system id, with no line
            // containing "error ".
            Assert.Contains("event SYS1 - Errors", Log);
            Assert.DoesNotContain("error ", Log);
        }
    }
}
