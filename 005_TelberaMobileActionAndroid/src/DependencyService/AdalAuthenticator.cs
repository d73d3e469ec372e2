using System.Threading.Tasks;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Code.Constant;
using Telbera.MobileAction.DependencyService;
using Android.Webkit;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using PlatformContext = Android.Content.Context;

namespace Telbera.MobileAction.Android.DependencyService
{
    ///<inheritdoc/>
    public class AdalAuthenticator : IAdalAuthenticator
    {
        /// <summary>
        /// Authenticates to cloud back end using ADFS credentials and returns authentication result
        /// </summary>
        /// <param name="resource">Cloud Resource We want to Access</param>
        /// <param name="clientId">OAuth Client ID</param>
        /// <param name="returnUri">OAuth return URI</param>
        /// <param name="adfsUri">ADFS Uri</param>
        /// <returns>Authentication result</returns>
        public Task<AuthenticationResultCode> Authenticate(string resource, string clientId, string returnUri, string adfsUri)
        {
            // The current activity must be set as the login host before each sign-in, because the
            // login UI is shown on top of it.
            AdalAuthentication.Instance.PlatformParameters = new PlatformParameters(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity);
            return AdalAuthentication.Instance.Authenticate(resource, clientId, returnUri, adfsUri);
        }
        /// <summary>
        /// Clear ADFS cookies
        /// </summary>
        public void ClearADFS()
        {
            // All WebView cookies are cleared, not only the sign-in ones.
            CookieManager.Instance.RemoveAllCookie();
        }
    }
}
