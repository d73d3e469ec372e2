/*
 * Builds the OAuth authorization-code flow requests for one client. The constructor validates the
 * client credentials and URLs, derives the token endpoint from the authorization URL, and stores
 * them in fields that every later call reads. Token requests are form strings sent through the
 * injected request provider together with the client id and secret. Logout posts directly with its
 * own HttpClient.
 */
using System.Net;
using System.Net.Http.Headers;
using IdentityModel.Client;
using Telbera.MobileAction.Models;

namespace Telbera.MobileAction.Services;

public class IdentityService : IIdentityService
{
    private readonly IRequestProvider requestProvider;
    private readonly string scope;
    private string authorizationUrl;
    private string tokenUrl;
    private string redirectUrl;
    private string clientId;
    private string clientSecret;
    private string codeVerifier;

    public IdentityService(IRequestProvider requestProvider, string authorizationUrl, string clientId,
        string clientSecret, string scope, string callbackUrl)
    {
        this.requestProvider = requestProvider;
        this.scope = scope;

        SetClientInformation(clientId, clientSecret);
        SetUrls(authorizationUrl, callbackUrl);
    }

    public string CreateAuthorizationRequest()
    {
        var authorizeRequest = new RequestUrl(authorizationUrl);

        var dictionary = new Dictionary<string, string>
        {
            { "client_id", clientId },
            { "response_type", "code" },
            { "scope", scope },
            { "redirect_uri", redirectUrl }
        };

        // Parameters.FromObject appends the dictionary entries to the authorization URL as query
        // parameters: client_id, response_type=code, scope and redirect_uri. The code returned to
        // the redirect URL is what GetTokenAsync later exchanges.
        return authorizeRequest.Create(Parameters.FromObject(dictionary));
    }

    public async Task<UserToken> GetRefreshedTokenAsync(string refreshToken)
    {
        // The form body is built by hand and asks for the offline_access scope alongside the
        // refresh grant; only the redirect URL goes through UrlEncode.
        var data =
            $"grant_type=refresh_token&refresh_token={refreshToken}&redirect_uri={WebUtility.UrlEncode(redirectUrl)}&code_verifier={codeVerifier}&scope=offline_access";

        return await requestProvider.Post<UserToken>(tokenUrl, data, clientId, clientSecret);
    }

    public async Task<UserToken> GetTokenAsync(string code)
    {
        var data =
            $"grant_type=authorization_code&code={code}&redirect_uri={WebUtility.UrlEncode(redirectUrl)}&code_verifier={codeVerifier}";

        return await requestProvider.Post<UserToken>(tokenUrl, data, clientId, clientSecret);
    }

    public async Task<bool> LogoutUser(string ifsAccessToken, string ifsRefreshToken)
    {
        var loggedOut = false;
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", ifsAccessToken);
        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));

        var formData = new Dictionary<string, string>
        {
            { "client_id", clientId },
            { "refresh_token", ifsRefreshToken },
            { "client_secret", clientSecret }
        };
        using var encodedData = new FormUrlEncodedContent(formData);
        using var message = await client.PostAsync(GetLogoutUrl(), encodedData);
        // A success status sets the result to true. Any other status leaves it false instead of
        // throwing.
        if (message.IsSuccessStatusCode || message.StatusCode == HttpStatusCode.NoContent)
        {
            loggedOut = true;
        }

        return loggedOut;
    }

    private void SetUrls(string authorizationUrl, string redirectUrl)
    {
        if (string.IsNullOrEmpty(authorizationUrl))
        {
            // Empty strings also throw ArgumentNullException, not ArgumentException.
            throw new ArgumentNullException(nameof(authorizationUrl));
        }

        if (string.IsNullOrEmpty(redirectUrl))
        {
            throw new ArgumentNullException(nameof(redirectUrl));
        }

        this.authorizationUrl = authorizationUrl;
        this.redirectUrl = redirectUrl;

        // The authority is everything before the last slash, so .../oauth/authorize gives
        // .../oauth and a token URL of .../oauth/token. An authorization URL with no slash makes
        // LastIndexOf return -1 and Substring throw.
        var authority = this.authorizationUrl.Substring(0, this.authorizationUrl.LastIndexOf("/"));
        tokenUrl = authority + "/token";
    }

    private void SetClientInformation(string clientId, string clientSecret)
    {
        if (string.IsNullOrEmpty(clientId))
        {
            throw new ArgumentNullException(nameof(clientId));
        }

        if (string.IsNullOrEmpty(clientSecret))
        {
            throw new ArgumentNullException(nameof(clientSecret));
        }

        this.clientId = clientId;
        this.clientSecret = clientSecret;
    }

    private string GetLogoutUrl()
    {
        // Uses the same authority as the token URL, so .../oauth/authorize yields
        // .../oauth/logout.
        return this.authorizationUrl.Substring(0, this.authorizationUrl.LastIndexOf("/")) + "/logout";
    }
}
