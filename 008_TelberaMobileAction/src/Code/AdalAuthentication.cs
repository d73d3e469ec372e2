using System;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Telbera.MobileAction.DependencyService;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// AD FS sign-in through ADAL; the platform's IAdalAuthenticator sets the sign-in window and
    /// calls Authenticate.
    /// </summary>
    public class AdalAuthentication
    {
        private static AdalAuthentication _instance;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static AdalAuthentication Instance => _instance ?? (_instance = new AdalAuthentication());

        /// <summary>
        /// The platform's sign-in service.
        /// </summary>
        public static IAdalAuthenticator Authenticator => Xamarin.Forms.DependencyService.Get<IAdalAuthenticator>();

        /// <summary>
        /// Where ADAL shows its sign-in window; set by the platform before each sign-in.
        /// </summary>
        public IPlatformParameters PlatformParameters { get; set; }

        /// <summary>
        /// The access token of the last successful sign-in, sent to the cloud as the user.
        /// </summary>
        public string AdfsTokenData { get; set; }

        /// <summary>
        /// Signs in at the AD FS authority for the resource and keeps the token.
        /// </summary>
        public async Task<AuthenticationResultCode> Authenticate(string resource, string clientId, string returnUri, string adfsUri)
        {
            try
            {
                var context = new AuthenticationContext(adfsUri, false);
                var result = await context.AcquireTokenAsync(resource, clientId, new Uri(returnUri), PlatformParameters);
                AdfsTokenData = result.AccessToken;
                return AuthenticationResultCode.Successful;
            }
            catch (AdalException ex) when (ex.ErrorCode == AdalError.AuthenticationCanceled)
            {
                return AuthenticationResultCode.Canceled;
            }
            catch (AdalServiceException)
            {
                return AuthenticationResultCode.Denied;
            }
            catch (AdalException)
            {
                return AuthenticationResultCode.Unknown;
            }
        }
    }
}
