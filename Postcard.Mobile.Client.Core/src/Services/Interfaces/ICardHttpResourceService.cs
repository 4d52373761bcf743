/*
 * Builds multipart form-data HTTP content from a list of card creation binding models, with a
 * required cancellation token.
 */
using Postcard.Mobile.Api.BindingModels;
using System.Net.Http;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface ICardHttpResourceService
    {
        MultipartFormDataContent GetRecipientsMultipartFormDataContent(List<CreateCardBindingModel> cards, CancellationToken cancellationToken);
    }
}
