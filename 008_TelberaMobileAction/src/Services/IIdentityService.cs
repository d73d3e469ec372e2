/*
 * Contract for building an authorization request, exchanging a code or refresh token for a
 * UserToken, and logging a user out.
 */
using System.Threading.Tasks;


namespace Telbera.MobileAction.Services;

public interface IIdentityService
{
    string CreateAuthorizationRequest();
    Task<Models.UserToken> GetTokenAsync(string code);
    Task<Models.UserToken> GetRefreshedTokenAsync(string refreshToken);
    Task<bool> LogoutUser(string ifsAccessToken, string ifsRefreshToken);
    
}
