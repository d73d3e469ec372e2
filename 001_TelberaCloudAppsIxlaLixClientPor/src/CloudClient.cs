using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Models;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    /// <summary>
    /// Talks to the cloud service over HTTP with JSON bodies; the app derives from it.
    /// </summary>
    public abstract class CloudClient
    {
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Text of the last status call; empty when the cloud did not answer.
        /// </summary>
        public static string CloudStatus { get; private set; } = string.Empty;

        public virtual string PlatformName => null;

        public virtual string PlatformVersion => null;

        public virtual string AppVersion => null;

        public virtual string DeviceId => ConnectionInfo?.DeviceId;

        public virtual string AppId => null;

        public virtual string AdfsToken => null;

        public virtual string AadToken => null;

        public virtual string AdfsLoginError => ExceptionHandling.AdfsOnlyMessage;

        public virtual AuthenticationType AuthenticationType { get; set; }

        /// <summary>
        /// When set, the app keeps errors instead of showing each one.
        /// </summary>
        public virtual bool IsAccumulateErrorsEnabled { get; set; }

        public ConnectionInfo ConnectionInfo { get; set; }

        public SessionManager SessionManager { get; set; } = SessionManager.Instance;

        /// <summary>
        /// Outcome of the last call.
        /// </summary>
        public ServiceModeStatus ServiceModeStatus { get; private set; }

        /// <summary>
        /// Called with the user-facing message of each failed call.
        /// </summary>
        protected virtual void OnError(string error, Exception ex)
        {
            System.Diagnostics.Debug.WriteLine(error);
        }

        /// <summary>
        /// Signs in with the connection's user and password, or with the AD FS / Azure AD token, and keeps the session.
        /// </summary>
        public virtual async Task<bool> Authenticate()
        {
            SessionManager.ClearSession();
            var token = AuthenticationType == AuthenticationType.Adfs ? AdfsToken : AuthenticationType == AuthenticationType.AzureActiveDirectory ? AadToken : null;
            if (AuthenticationType == AuthenticationType.Adfs && string.IsNullOrEmpty(token))
            {
                OnError(AdfsLoginError, null);
                return false;
            }
            var session = await SendAsync<JObject>(HttpMethod.Post, "api/session", new
            {
                ConnectionInfo.SystemId,
                UserName = ConnectionInfo.User,
                ConnectionInfo.Password,
                Token = token,
                AuthenticationType = AuthenticationType.ToString(),
                DeviceId,
                AppId,
                AppVersion,
                PlatformName,
                PlatformVersion,
                ConnectionInfo.ConnAction
            });
            SessionManager.SessionId = (string)session?["SessionId"];
            return SessionManager.IsAuthenticate;
        }

        /// <summary>
        /// True when the cloud at the given address answers.
        /// </summary>
        public virtual async Task<bool> CheckCloudStatus(string cloudUrl)
        {
            return await SendAsync<string>(HttpMethod.Get, "api/status", raiseError: false, hostUrl: cloudUrl) != null;
        }

        /// <summary>
        /// Sets <see cref="CloudStatus"/> from the connection's cloud.
        /// </summary>
        public virtual async Task GetCloudStatus()
        {
            CloudStatus = await SendAsync<string>(HttpMethod.Get, "api/status", raiseError: false) ?? string.Empty;
        }

        public virtual async Task<AppConf> GetConfiguration(CancellationToken cancellationToken = default)
        {
            return await SendAsync<AppConf>(HttpMethod.Get, "api/configuration", cancellationToken: cancellationToken) ?? new AppConf();
        }

        /// <summary>
        /// The environment with the apps that are new or updated against the versions in appInfo, and the status of each.
        /// </summary>
        public virtual Task<EnvironmentConfigs> GetEnvironmentInfo(AppInfo appInfo, CancellationToken cancellationToken = default)
        {
            return SendAsync<EnvironmentConfigs>(HttpMethod.Post, "api/environment", appInfo, cancellationToken);
        }

        public virtual Task<ThemeConfigs> GetEnvironmentTheme(AppInfo appInfo, CancellationToken cancellationToken = default, bool raiseError = true)
        {
            return SendAsync<ThemeConfigs>(HttpMethod.Post, "api/theme", appInfo, cancellationToken, raiseError);
        }

        public virtual async Task<List<LanguageConfig>> GetTranslateTexts(LanguageConfig language)
        {
            return await SendAsync<List<LanguageConfig>>(HttpMethod.Post, "api/translations", language) ?? new List<LanguageConfig>();
        }

        public virtual Task<UplinkInfo> GetUplinkInfo(bool raiseError = true)
        {
            return SendAsync<UplinkInfo>(HttpMethod.Get, "api/uplink", raiseError: raiseError);
        }

        /// <summary>
        /// The document with its content; throwError turns a failure into an exception.
        /// </summary>
        public virtual Task<UserDocument> GetUserDocument(UserDocument document, bool raiseError = true, bool throwError = false)
        {
            return SendAsync<UserDocument>(HttpMethod.Post, "api/userdocument", document, raiseError: raiseError, throwError: throwError);
        }

        /// <summary>
        /// With no system id: the AD FS settings "authorizeUri^resource^clientId^returnUri^user^password"; else the AD FS systems, "^"-separated.
        /// </summary>
        public virtual async Task<string> GetAdfs(string systemId)
        {
            return await SendAsync<string>(HttpMethod.Get, "api/adfs?systemId=" + Uri.EscapeDataString(systemId ?? string.Empty)) ?? string.Empty;
        }

        /// <summary>
        /// Azure AD entries "systemId^authProperties^user^password", "|"-separated.
        /// </summary>
        public virtual async Task<string> GetSSOEnvironments(string systemId)
        {
            return await SendAsync<string>(HttpMethod.Get, "api/sso?systemId=" + Uri.EscapeDataString(systemId ?? string.Empty)) ?? string.Empty;
        }

        /// <summary>
        /// Ends the session on the cloud.
        /// </summary>
        public virtual async Task<bool> GetLogOutInfo()
        {
            return await SendAsync<string>(HttpMethod.Delete, "api/session", raiseError: false) != null;
        }

        public virtual async Task<bool> IsClientSessionExpired()
        {
            return !SessionManager.IsAuthenticate || await SendAsync<string>(HttpMethod.Get, "api/session", raiseError: false) == null;
        }

        /// <summary>
        /// Runs a back-end action. With a page size, pages from pageIndex on are fetched until a short page or maxPage pages (0: no limit);
        /// a call that gets no reply is tried again up to totalRetries times.
        /// </summary>
        public virtual async Task<ActionResponse> GetActionResponse(ActionRequest request, int pageSize = 0, int pageIndex = 0, int maxPage = 0, int totalRetries = 0)
        {
            var result = new ActionResponse { IsSuccess = true, Results = new List<ActionReturnResult>() };
            for (var page = pageIndex; ; page++)
            {
                var response = await SendAsync<ActionResponse>(HttpMethod.Post, "api/action", new { Request = request, PageSize = pageSize, PageIndex = page }, raiseError: false, totalRetries: totalRetries);
                if (response == null)
                {
                    return new ActionResponse { ErrorMessage = ServiceModeStatus?.Message };
                }
                if (!response.IsSuccess)
                {
                    return response;
                }
                result.ActionType = response.ActionType;
                result.JsonResults = response.JsonResults;
                result.Results.AddRange(response.Results ?? new List<ActionReturnResult>());
                if (pageSize <= 0 || (response.Results?.Count ?? 0) < pageSize || (maxPage > 0 && page - pageIndex + 1 >= maxPage))
                {
                    return result;
                }
            }
        }

        /// <summary>
        /// The attachment with its file data (base64).
        /// </summary>
        public virtual Task<Attachment> GetAttachmentData(Attachment attachment)
        {
            return SendAsync<Attachment>(HttpMethod.Post, "api/attachment", attachment);
        }

        /// <summary>
        /// Stores the file as a new document; the result carries DOC_NO or ErrorMessage.
        /// </summary>
        public virtual Task<DocumentFileData> CreateAndCheckInDocument(DocumentFileData document)
        {
            return SendAsync<DocumentFileData>(HttpMethod.Post, "api/document", document);
        }

        public virtual Task<Stream> GetDocumentFileData(DocumentFileData document)
        {
            return SendAsync<Stream>(HttpMethod.Post, "api/document/file", document);
        }

        public virtual Task<IFSDocument> GetIFSDocument(IFSDocument document)
        {
            return SendAsync<IFSDocument>(HttpMethod.Post, "api/document/ifs", document);
        }

        /// <summary>
        /// Fills the PDF template the request names; the result carries FileName and FileData (base64).
        /// </summary>
        public virtual async Task<PdfRequest> GetMergedPdfDocument(PdfRequest request, bool raiseError = true, bool throwError = false)
        {
            var result = await SendAsync<PdfRequest>(HttpMethod.Post, "api/pdf", request, raiseError: raiseError, throwError: throwError);
            if (result != null)
            {
                result.ServiceModeStatus = ServiceModeStatus;
            }
            return result;
        }

        /// <summary>
        /// Sends one call with the session, reads the reply as T (string and Stream as they come), and on failure
        /// sets <see cref="ServiceModeStatus"/>, reports the message through OnError and returns default.
        /// </summary>
        protected async Task<T> SendAsync<T>(HttpMethod method, string route, object body = null, CancellationToken cancellationToken = default,
            bool raiseError = true, bool throwError = false, int totalRetries = 0, string hostUrl = null)
        {
            // A call over the network never returns at once: the caller goes on first, also when the cloud is on this machine.
            await Task.Yield();
            HttpResponseMessage response = null;
            Exception error = null;
            for (var attempt = 0; attempt <= totalRetries && response == null; attempt++)
            {
                var message = new HttpRequestMessage(method, (hostUrl ?? ConnectionInfo?.HostUrl)?.TrimEnd('/') + "/" + route);
                message.Headers.Add("X-IFSCloud-SystemId", ConnectionInfo?.SystemId ?? string.Empty);
                message.Headers.Add("X-IFSCloud-Session", SessionManager?.SessionId ?? string.Empty);
                if (body != null)
                {
                    message.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }
                try
                {
                    response = await Http.SendAsync(message, cancellationToken);
                }
                catch (HttpRequestException ex)
                {
                    error = ex;
                }
            }

            var success = response?.IsSuccessStatusCode == true;
            var errorMessage = success ? null : ExceptionHandling.GetMessage(response);
            ServiceModeStatus = new ServiceModeStatus { IsSuccess = success, Message = errorMessage };
            if (!success)
            {
                if (raiseError)
                {
                    OnError(errorMessage, error);
                }
                if (throwError)
                {
                    throw new HttpRequestException(errorMessage, error);
                }
                return default;
            }
            if (typeof(T) == typeof(Stream))
            {
                return (T)(object)await response.Content.ReadAsStreamAsync();
            }
            var text = await response.Content.ReadAsStringAsync();
            return typeof(T) == typeof(string) ? (T)(object)text : JsonConvert.DeserializeObject<T>(text);
        }
    }
}
