/*
 * Exposes the single base URL that authorization requests are built on.
 */
namespace Postcard.Mobile.Api.Client.Authorization
{
    public interface IAuthorizationServiceConfiguration
    {
        string BaseUrl { get; }
    }
}
