/*
 * Declares an asynchronous Facebook share that takes an API-layer binding model.
 */
using Postcard.Mobile.Api.BindingModels;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces
{
    public interface IShareService
    {
        Task ShareOnFacebookAsync(FacebookSharingBindingModel bindingModel);
    }
}
