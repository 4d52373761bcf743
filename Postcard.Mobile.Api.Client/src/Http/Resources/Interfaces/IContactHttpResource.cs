/*
 * Syncs contacts with the server by sending a list of upsert models and receiving a list back;
 * lastUpdate is optional and null when omitted.
 */
using Postcard.Mobile.Api.BindingModels.Contact;
using Postcard.Mobile.Api.Client.Http.Resources.Response;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Api.Client.Http.Resources.Interfaces
{
    public interface IContactHttpResource
    {
        Task<List<ContactUpsertBindingModel>> SyncAsync(List<ContactUpsertBindingModel> contacts, DateTimeOffset? lastUpdate = null, CancellationToken cancellationToken = default);
    }
}
