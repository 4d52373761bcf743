/*
 * Syncs contacts by posting the local list to api/contacts/Sync and returning the list the server
 * answers with.
 */
using Flurl;
using Postcard.Mobile.Api.BindingModels.Contact;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Api.Client.Http.Resources.Response;

namespace Postcard.Mobile.Api.Client.Http.Resources
{
	public class ContactHttpResource : HttpResource, IContactHttpResource
	{
		public ContactHttpResource(HttpPostcardClient client, string relativeUri) : base(client, relativeUri)
		{
		}

		public Task<List<ContactUpsertBindingModel>> SyncAsync(List<ContactUpsertBindingModel> contacts, DateTimeOffset? lastUpdate = null, CancellationToken cancellationToken = default)
		{
			// The timestamp goes out in the round-trip "o" format, which keeps the offset and
			// sub-second precision.
			return _PostAsync(baseUri => baseUri.AppendPathSegment("Sync").SetQueryParam("lastUpdate", lastUpdate?.ToString("o")), contacts, cancellationToken: cancellationToken).As<List<ContactUpsertBindingModel>>();
		}
	}
}
