/*
 * Declares building a MultipartFormDataContent for an HTTP request from a list of
 * CreateCardBindingModel. The cancellation token is required.
 */
using Postcard.Mobile.Api.BindingModels;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ICardHttpResourceService
{
    MultipartFormDataContent GetRecipientsMultipartFormDataContent(
        List<CreateCardBindingModel> cards,
        CancellationToken cancellationToken);
}
