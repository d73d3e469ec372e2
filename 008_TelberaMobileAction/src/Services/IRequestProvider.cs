/*
 * Contract that posts string data with client credentials to a URI and returns a typed result.
 */
using System.Threading.Tasks;

namespace Telbera.MobileAction.Services;

public interface IRequestProvider
{
    Task<TResult> Post<TResult>(string uri, string data, string clientId, string clientSecret);
}
