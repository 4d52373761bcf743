/*
 * Passes Facebook sharing requests straight to the share resource of the postcard API client and
 * only awaits the call.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Services
{
    public class ShareService : IShareService
    {
        IPostcardClient Client { get; }

        public ShareService(IPostcardClient client)
        {
            this.Client = client;
        }

        public async Task ShareOnFacebookAsync(FacebookSharingBindingModel bindingModel)
        {
            // Exceptions from the API call are not caught here and reach the caller.
            await Client.Share.ShareFacebookAsync(bindingModel);
        }
    }
}
