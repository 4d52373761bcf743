/*
 * Shares a Facebook sharing binding model; the call is awaitable and returns no result.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Client.Resources.Localizer;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IShareService
    {
        Task ShareOnFacebookAsync(FacebookSharingBindingModel bindingModel);
    }
}
