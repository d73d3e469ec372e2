using System.Linq;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensibility;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// Azure AD sign-in through MSAL: a cached account is used silently, otherwise the user signs
    /// in interactively.
    /// </summary>
    public class MsalAuthentication
    {
        private static MsalAuthentication _instance;

        private IPublicClientApplication _client;

        private string[] _scopes;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static MsalAuthentication Instance => _instance ?? (_instance = new MsalAuthentication());

        /// <summary>
        /// The window (activity or view controller) MSAL shows its sign-in on; set by the platform.
        /// </summary>
        public static object ParentWindow { get; set; }

        /// <summary>
        /// The access token of the last successful sign-in.
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// Sets up the client application for the environment's client id, scopes and authority.
        /// </summary>
        public void InitializeAuthentication(string clientId, string[] scopes, string authority)
        {
            _scopes = scopes;
            _client = PublicClientApplicationBuilder.Create(clientId)
                .WithAuthority(authority)
                .Build();
        }

        /// <summary>
        /// Signs in and keeps the access token; false when the sign-in fails or is canceled.
        /// </summary>
        public async Task<bool> SignInAsync()
        {
            try
            {
                var account = (await _client.GetAccountsAsync()).FirstOrDefault();
                AuthenticationResult result;
                try
                {
                    result = await _client.AcquireTokenSilent(_scopes, account).ExecuteAsync();
                }
                catch (MsalUiRequiredException)
                {
                    var interactive = _client.AcquireTokenInteractive(_scopes).WithParentActivityOrWindow(ParentWindow);
                    // A platform without MSAL's own sign-in window registers the one it has.
                    var webUi = Xamarin.Forms.DependencyService.Get<ICustomWebUi>();
                    if (webUi != null)
                        interactive = interactive.WithCustomWebUi(webUi);
                    result = await interactive.ExecuteAsync();
                }

                AccessToken = result.AccessToken;
                return true;
            }
            catch (MsalException)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the signed-in accounts from the token cache.
        /// </summary>
        public async Task SignOutAsync()
        {
            if (_client == null)
                return;

            foreach (var account in await _client.GetAccountsAsync())
                await _client.RemoveAsync(account);
        }
    }
}
