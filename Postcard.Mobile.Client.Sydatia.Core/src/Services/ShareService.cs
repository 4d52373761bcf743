/*
 * Forwards a ready-made sharing payload to the API client's share endpoint and awaits it, without
 * catching errors.
 */
using System.Threading.Tasks;

using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class ShareService : IShareService
{
    IPostcardClient Client { get; }

    public ShareService(IPostcardClient client)
    {
        Client = client;
    }

    public async Task ShareOnFacebookAsync(FacebookSharingBindingModel bindingModel)
    {
        await Client.Share
            .ShareFacebookAsync(bindingModel);
    }
}
