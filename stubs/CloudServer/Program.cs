// Stand-in for the cloud service the mobile app signs in to (the service itself can't be had here).
// It answers each route the client base class (001 CloudClient) calls, from a data folder:
// users.json, and per environment environments/<SystemId>/ with environment.json, configuration.json,
// apps/*.json, theme.xml, translations/<language>.json, userdocuments/*, actions.json (action code -> SQL),
// database.sql (creates data.db, a SQLite database, at start) and documents/<class>/<number>/<file>.
// Start: dotnet run --project stubs/CloudServer -- --urls http://127.0.0.1:5080 --data stubs/CloudServer/SampleData
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// The server with its routes; the data folder comes from --data.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var data = Path.GetFullPath(app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "SampleData"));
            var sessions = new ConcurrentDictionary<string, string[]>();
            foreach (var script in Directory.GetFiles(Path.Combine(data, "environments"), "database.sql", SearchOption.AllDirectories))
            {
                var db = Path.Combine(Path.GetDirectoryName(script), "data.db");
                if (!File.Exists(db))
                {
                    using var connection = Open(db);
                    using var command = connection.CreateCommand();
                    command.CommandText = File.ReadAllText(script);
                    command.ExecuteNonQuery();
                }
            }

            string Env(string systemId) => Path.Combine(data, "environments", systemId ?? string.Empty);
            JObject Read(string path) => File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();

            // Each route but sign-in, status, AD FS, SSO and the push installations runs with the session's environment folder and user.
            void Route(string method, string pattern, Func<HttpContext, JObject, string, string, Task<IResult>> handler, bool open = false)
            {
                app.MapMethods(pattern, new[] { method }, async (HttpContext context) =>
                {
                    var body = context.Request.ContentLength > 0 || context.Request.ContentType != null
                        ? JObject.Parse(await new StreamReader(context.Request.Body).ReadToEndAsync()) : new JObject();
                    if (open)
                    {
                        return await handler(context, body, null, null);
                    }
                    if (!sessions.TryGetValue(context.Request.Headers["X-IFSCloud-Session"].ToString(), out var session))
                    {
                        return Error(context, 401, "X-IFSCloud-AuthorizationError", "AuthorizationError: Session Timeout");
                    }
                    return await handler(context, body, Env(session[0]), session[1]);
                });
            }

            Route("GET", "/api/status", (c, b, e, u) => Task.FromResult(Results.Text("Online")), true);
            Route("POST", "/api/session", (c, b, e, u) =>
            {
                var systemId = (string)b["SystemId"];
                if (string.IsNullOrEmpty(systemId) || !Directory.Exists(Env(systemId)))
                {
                    return Task.FromResult(Results.BadRequest());
                }
                var user = JArray.Parse(File.ReadAllText(Path.Combine(data, "users.json"))).FirstOrDefault(i =>
                    string.Equals((string)i["SystemId"], systemId, StringComparison.OrdinalIgnoreCase)
                    && string.Equals((string)i["UserName"], (string)b["UserName"], StringComparison.OrdinalIgnoreCase)
                    && (string)i["Password"] == (string)b["Password"]);
                if (user == null)
                {
                    return Task.FromResult(Error(c, 401, "X-IFSCloud-AuthorizationError", "AuthorizationError: Invalid username/password"));
                }
                var sessionId = Guid.NewGuid().ToString("N");
                sessions[sessionId] = new[] { systemId, (string)user["UserName"] };
                return Task.FromResult(Json(new { SessionId = sessionId }));
            }, true);
            Route("GET", "/api/session", (c, b, e, u) => Task.FromResult(Results.Text(u)));
            Route("DELETE", "/api/session", (c, b, e, u) => Task.FromResult(Results.Text(sessions.TryRemove(c.Request.Headers["X-IFSCloud-Session"].ToString(), out _) ? u : string.Empty)));
            Route("GET", "/api/adfs", (c, b, e, u) =>
            {
                var adfs = Directory.GetDirectories(Path.Combine(data, "environments")).Select(i => Read(Path.Combine(i, "environment.json")))
                    .Where(i => (string)i["AuthType"] == "Adfs").ToList();
                var systemId = c.Request.Query["systemId"].ToString();
                return Task.FromResult(Results.Text(string.IsNullOrEmpty(systemId)
                    ? (string)adfs.FirstOrDefault()?["AuthProperties"] ?? string.Empty
                    : string.Join("^", adfs.Select(i => (string)i["SystemId"]))));
            }, true);
            Route("GET", "/api/sso", (c, b, e, u) => Task.FromResult(Results.Text(string.Join("|",
                Directory.GetDirectories(Path.Combine(data, "environments")).Select(i => Read(Path.Combine(i, "environment.json")))
                    .Where(i => (string)i["AuthType"] == "AzureActiveDirectory")
                    .Select(i => $"{i["SystemId"]}^{i["AuthProperties"]}^{i["ServiceUser"]}^{i["ServicePassword"]}")))), true);
            Route("GET", "/api/configuration", (c, b, e, u) => Task.FromResult(Json(Read(Path.Combine(e, "configuration.json")))));
            Route("GET", "/api/uplink", (c, b, e, u) => Task.FromResult(Json(Read(Path.Combine(e, "environment.json"))["UplinkInfo"])));
            Route("POST", "/api/environment", (c, b, e, u) =>
            {
                var environment = Read(Path.Combine(e, "environment.json"));
                environment.Remove("ServiceUser");
                environment.Remove("ServicePassword");
                var held = (b["AppVersions"] as JArray ?? new JArray()).ToDictionary(i => (Guid)i["ApplicationId"], i => (long)i["AppVersion"]);
                var apps = Directory.GetFiles(Path.Combine(e, "apps"), "*.json").Select(i => JObject.Parse(File.ReadAllText(i))).ToList();
                // The data folder keeps each tool's properties as an object; the client gets them as JSON text.
                foreach (var tool in apps.SelectMany(i => i.SelectTokens("Pages[*].Rows[*].Columns[*].ToolProperties")).OfType<JObject>().ToList())
                {
                    tool.Replace(tool.ToString(Formatting.None));
                }
                var versions = new JArray();
                var applications = new JArray();
                foreach (var item in apps)
                {
                    var id = (Guid)item["AppGuidId"];
                    var status = !held.ContainsKey(id) ? "New" : held[id] < (long)item["AppVersion"] ? "Update" : "Active";
                    versions.Add(JObject.FromObject(new { ApplicationId = id, AppVersion = (long)item["AppVersion"], Status = status, AllowPageAccessOnly = (bool?)item["AllowPageAccessOnly"] ?? false }));
                    if (status != "Active")
                    {
                        applications.Add(item);
                    }
                }
                foreach (var id in held.Keys.Where(i => !apps.Any(j => (Guid)j["AppGuidId"] == i)))
                {
                    versions.Add(JObject.FromObject(new { ApplicationId = id, AppVersion = held[id], Status = "Removed" }));
                }
                environment["AppVersions"] = versions;
                environment["Applications"] = applications;
                environment["UserDocuments"] = JArray.FromObject(Files(Path.Combine(e, "userdocuments")).Select(i => new
                {
                    Title = Path.GetFileNameWithoutExtension(i),
                    SystemId = Path.GetFileName(e),
                    IsEnvironmentDoc = true,
                    BinaryData = File.ReadAllBytes(i)
                }));
                return Task.FromResult(Json(environment));
            });
            Route("POST", "/api/theme", (c, b, e, u) =>
            {
                var environment = Read(Path.Combine(e, "environment.json"));
                var version = (long?)environment["ThemeVersionNumber"] ?? 0;
                return Task.FromResult(Json(new
                {
                    IsSuccess = true,
                    NeedUpdate = (long?)b["ThemeVersionNumber"] < version || (string)b["ThemeName"] != (string)environment["ThemeName"],
                    SystemId = Path.GetFileName(e),
                    ThemeName = (string)environment["ThemeName"],
                    ThemeVersionNumber = version,
                    ThemeXMLDefinition = File.ReadAllText(Path.Combine(e, "theme.xml"))
                }));
            });
            Route("POST", "/api/translations", (c, b, e, u) =>
            {
                var file = Path.Combine(e, "translations", Path.GetFileName((string)b["LanguageCode"] ?? string.Empty) + ".json");
                return Task.FromResult(Results.Content(File.Exists(file) ? File.ReadAllText(file) : "[]", "application/json"));
            });
            Route("POST", "/api/userdocument", (c, b, e, u) =>
            {
                var file = Files(Path.Combine(e, "userdocuments")).FirstOrDefault(i => Path.GetFileNameWithoutExtension(i) == (string)b["Title"]);
                b["BinaryData"] = file == null ? null : File.ReadAllBytes(file);
                return Task.FromResult(file == null ? NotFound(c, $"User document '{b["Title"]}'") : Json(b));
            });
            // The device registers before it signs in: installations/<InstallationId>.json in the data folder.
            Route("PUT", "/api/notifications/installations", (c, b, e, u) =>
            {
                Directory.CreateDirectory(Path.Combine(data, "installations"));
                File.WriteAllText(Path.Combine(data, "installations", Path.GetFileName((string)b["InstallationId"] ?? "device") + ".json"), b.ToString());
                return Task.FromResult(Results.Text((string)b["InstallationId"]));
            }, true);
            Route("DELETE", "/api/notifications/installations/{id}", (c, b, e, u) =>
            {
                var file = Path.Combine(data, "installations", Path.GetFileName((string)c.Request.RouteValues["id"]) + ".json");
                File.Delete(file);
                return Task.FromResult(Results.Text((string)c.Request.RouteValues["id"]));
            }, true);
            Route("POST", "/api/action", async (c, b, e, u) =>
            {
                var request = b["Request"] as JObject ?? new JObject();
                var code = (string)request["ActionCode"];
                var sql = (string)Read(Path.Combine(e, "actions.json"))[code ?? string.Empty];
                if (sql == null)
                {
                    return NotFound(c, $"Action '{code}'");
                }
                var rows = new List<object>();
                try
                {
                    using var connection = Open(Path.Combine(e, "data.db"));
                    using var command = connection.CreateCommand();
                    command.CommandText = sql;
                    command.Parameters.AddWithValue("@USER", u);
                    foreach (var parameter in request["Parameters"] as JArray ?? new JArray())
                    {
                        var name = "@" + (string)parameter["FieldName"];
                        if (!command.Parameters.Contains(name))
                        {
                            command.Parameters.AddWithValue(name, (object)(string)parameter["FieldValue"] ?? DBNull.Value);
                        }
                    }
                    // A parameter the SQL names that the request does not carry is null.
                    foreach (var name in Regex.Matches(sql, @"@\w+").Select(i => i.Value).Distinct().Where(i => !command.Parameters.Contains(i)).ToList())
                    {
                        command.Parameters.AddWithValue(name, DBNull.Value);
                    }
                    using var reader = await command.ExecuteReaderAsync();
                    while (await reader.ReadAsync())
                    {
                        rows.Add(new { ActionParameters = Enumerable.Range(0, reader.FieldCount).Select(i => new { FieldName = reader.GetName(i), FieldValue = reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i)) }).ToList() });
                    }
                }
                catch (Exception ex) when (ex is SqliteException || ex is InvalidOperationException)
                {
                    return Error(c, 500, "X-IFSCloud-ResourceError", "ResourceError: " + ex.Message);
                }
                var size = (int?)b["PageSize"] ?? 0;
                return Json(new { IsSuccess = true, Results = size > 0 ? rows.Skip(size * ((int?)b["PageIndex"] ?? 0)).Take(size) : rows });
            });
            Route("POST", "/api/attachment", (c, b, e, u) =>
            {
                var file = Files(Path.Combine(e, "documents", Name(b["DOC_CLASS"]), Name(b["DOC_NO"]))).FirstOrDefault();
                if (file == null)
                {
                    return Task.FromResult(NotFound(c, $"Document {b["DOC_CLASS"]} {b["DOC_NO"]}"));
                }
                b["COPY_FILE_NAME"] = Path.GetFileName(file);
                b["FileData"] = Convert.ToBase64String(File.ReadAllBytes(file));
                return Task.FromResult(Json(b));
            });
            Route("POST", "/api/document", (c, b, e, u) =>
            {
                var folder = Path.Combine(e, "documents", Name(b["DOC_CLASS"]));
                Directory.CreateDirectory(folder);
                var number = (Directory.GetDirectories(folder).Length + 1).ToString();
                var name = (string)b["File_Name"] ?? (string)b["ORIGINAL_FILE_NAME"] ?? (string)b["TITLE"] + "." + (string)b["FILE_EXT_ORIGINAL"];
                Directory.CreateDirectory(Path.Combine(folder, number));
                File.WriteAllBytes(Path.Combine(folder, number, Path.GetFileName(name)), Convert.FromBase64String((string)b["FILE_DATA"] ?? string.Empty));
                b["DOC_NO"] = number;
                b["DOC_SHEET"] = "1";
                b["DOC_REV"] = "A1";
                b["FILE_DATA"] = null;
                return Task.FromResult(Json(b));
            });
            Route("POST", "/api/document/file", (c, b, e, u) =>
            {
                var file = Files(Path.Combine(e, "documents", Name(b["DOC_CLASS"]), Name(b["DOC_NO"]))).FirstOrDefault();
                return Task.FromResult(file == null ? NotFound(c, $"Document {b["DOC_CLASS"]} {b["DOC_NO"]}") : Results.File(File.ReadAllBytes(file), "application/octet-stream"));
            });
            Route("POST", "/api/document/ifs", (c, b, e, u) =>
            {
                var file = Files(Path.Combine(e, "documents", Name(b["Class"]), Name(b["No"]))).FirstOrDefault();
                b["IsSuccess"] = file != null;
                b["OriginalFileName"] = file == null ? null : Path.GetFileName(file);
                b["FileData"] = file == null ? null : Convert.ToBase64String(File.ReadAllBytes(file));
                b["ErrorMessage"] = file == null ? $"Document {b["Class"]} {b["No"]} not found" : null;
                return Task.FromResult(Json(b));
            });
            Route("POST", "/api/pdf", (c, b, e, u) =>
            {
                var fields = (b["FieldParameters"] as JArray ?? new JArray()).Select(i => $"{i["FieldName"]}: {i["FieldValue"]}");
                b["FileName"] = (string)b["FileName"] ?? "completed.pdf";
                b["FileData"] = Convert.ToBase64String(Pdf(fields.ToList()));
                b["IsSuccess"] = true;
                return Task.FromResult(Json(b));
            });
            return app;
        }

        private static SqliteConnection Open(string path)
        {
            var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString());
            connection.Open();
            return connection;
        }

        private static IEnumerable<string> Files(string folder) => Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(i => i) : Enumerable.Empty<string>();

        private static string Name(JToken value) => Path.GetFileName((string)value ?? string.Empty);

        private static IResult Json(object value) => Results.Content(JsonConvert.SerializeObject(value), "application/json");

        private static IResult NotFound(HttpContext context, string what) => Error(context, 404, "X-IFSCloud-AppError", $"AppError: {what} not found");

        /// <summary>
        /// A failed call as the client's ExceptionHandling reads it: a status code with the reason in an X-IFSCloud-* header.
        /// </summary>
        private static IResult Error(HttpContext context, int status, string header, string text)
        {
            context.Response.Headers[header] = text;
            return Results.StatusCode(status);
        }

        /// <summary>
        /// A one-page PDF listing the lines, standing in for the filled PDF form.
        /// </summary>
        private static byte[] Pdf(List<string> lines)
        {
            var text = string.Join(" T* ", lines.Select(i => "(" + i.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj"));
            var content = $"BT /F1 11 Tf 14 TL 50 800 Td {text} ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                $"<< /Length {Encoding.Latin1.GetByteCount(content)} >>\nstream\n{content}\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = Encoding.Latin1.GetByteCount(pdf.ToString());
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(i => pdf.Append($"{i:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }
    }
}
