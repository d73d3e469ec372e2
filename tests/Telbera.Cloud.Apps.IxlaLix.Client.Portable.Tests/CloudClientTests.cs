using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Models;
using Xunit;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Tests
{
    /// <summary>
    /// The cloud stand-in on a loopback port, over a copy of its sample data.
    /// </summary>
    public sealed class CloudServerFixture : IAsyncLifetime
    {
        /// <summary>
        /// Each fixture gets its own directory, so the server never runs over the sample files in
        /// the build output.
        /// </summary>
        private readonly string _data = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
        private WebApplication _server;

        public string Url { get; private set; }

        public async Task InitializeAsync()
        {
            var sample = Path.Combine(AppContext.BaseDirectory, "SampleData");
            // Files ending in .db are skipped, so no database from the build output is copied into
            // the data directory.
            foreach (var file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories).Where(i => !i.EndsWith(".db")))
            {
                var target = Path.Combine(_data, Path.GetRelativePath(sample, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // Port 0 lets the system pick a free port, and the address actually bound is read back
            // from Urls after start.
            _server = CloudServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", _data, "--Logging:LogLevel:Default", "Warning" });
            await _server.StartAsync();
            Url = _server.Urls.First();
        }

        public async Task DisposeAsync()
        {
            await _server.StopAsync();
            // Pooled SQLite connections can keep database files open, so the pools are cleared
            // before the directory is deleted.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(_data, true);
        }
    }

    public class CloudClientTests : IClassFixture<CloudServerFixture>
    {
        private readonly CloudServerFixture _server;

        public CloudClientTests(CloudServerFixture server) => _server = server;

        private class Client : CloudClient
        {
            public List<string> Errors { get; } = new List<string>();

            /// <summary>
            /// Collects each reported error so tests can assert on what a failed call reported.
            /// </summary>
            protected override void OnError(string error, Exception ex) => Errors.Add(error);
        }

        private async Task<Client> SignIn(string password = "anna123")
        {
            var client = new Client { SessionManager = new SessionManager(), ConnectionInfo = new ConnectionInfo(_server.Url, "SAMPLE", "anna", password, false, "device", "Login") };
            await client.Authenticate();
            return client;
        }

        private static ActionRequest Action(string code, params (string Name, string Value)[] parameters)
        {
            var request = new ActionRequest { ActionCode = code };
            request.AddParameters(parameters.Select(i => new ActionParameter { FieldName = i.Name, FieldValue = i.Value }).ToList());
            return request;
        }

        [Fact]
        public async Task SignInKeepsTheSessionAndAWrongPasswordIsRefused()
        {
            var good = await SignIn();
            var wrong = await SignIn("wrong");

            Assert.True(good.SessionManager.IsAuthenticate);
            Assert.Empty(good.Errors);
            Assert.False(wrong.SessionManager.IsAuthenticate);
            // A refused sign-in reports exactly one error, and that error carries the
            // invalid-credentials text.
            Assert.Contains(ExceptionHandling.InvalidCredentialsMessage, Assert.Single(wrong.Errors));
        }

        [Fact]
        public async Task AnUnknownActionCodeGivesTheCloudsMessage()
        {
            var client = await SignIn();

            var response = await client.GetActionResponse(Action("NO_SUCH_ACTION"));

            Assert.False(response.IsSuccess);
            // The message is compared after Trim, so whitespace around the returned text does not
            // matter.
            Assert.Equal("Action 'NO_SUCH_ACTION' not found", response.ErrorMessage.Trim());
        }
    }
}
