/*
 * Abstracts platform authentication for a resource, client and ADFS address, reporting an
 * AuthenticationResultCode, with a separate ClearADFS call.
 */
using Telbera.MobileAction.Code;
using System.Threading.Tasks;

namespace Telbera.MobileAction.DependencyService
{
    public interface IAdalAuthenticator
    {
        Task<AuthenticationResultCode> Authenticate(string resource, string clientId, string returnUri, string adfsUri);

        void ClearADFS();
    }
}
